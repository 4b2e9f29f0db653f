/*
 * Shows each IDataEditor a subclass adds in AddEditorPages as a tab and drives their edit cycle.
 * On the first Load every editor gets Data and each Control editor gets a tab; leaving a tab calls
 * EndEdit on the visible editor, entering one calls BeginEdit, and Apply also raises
 * ApplyDataChanges. Cancel, Escape and user closes go through ExitForm, which asks before dropping
 * changes, and four click flags tell FormClosing whether that check already ran.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using NLog;

namespace BelveTro.Common.UI
{
    public class PagedFormBase : DataEntryBaseForm, IPageController, IApplyDataChanges, IReadOnlyForm
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        protected bool _readOnly;
        private System.ComponentModel.IContainer components;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        protected Infragistics.Win.UltraWinTabControl.UltraTabControl tabovi;
        protected Infragistics.Win.Misc.UltraButton cmdCancel;
        protected Infragistics.Win.Misc.UltraButton cmdOK;
        protected Infragistics.Win.Misc.UltraButton cmdApply;
        /// <summary>
        /// These flags record which action started a close or apply, so FormClosing skips ExitForm
        /// when a button or Escape already ran it.
        /// </summary>
        private bool _cmdCancelClicked;
        private bool _cmdOKClicked;
        private bool _cmdESCClicked;
        private bool _cmdApplyClicked;
        /// <summary>
        /// Filled by AddEditorPages overrides; the loops below cast each entry to Control, so every
        /// editor must be one.
        /// </summary>
        protected List<IDataEditor> _editors;
        /// <summary>
        /// Keys are only the editors given a tab in Load; SetVisible and SetEnabled throw
        /// KeyNotFoundException for any other editor.
        /// </summary>
        private Dictionary<IDataEditor, UltraTab> _tabByEditor;
        private bool _pagesCreated;


        public PagedFormBase()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _editors = new List<IDataEditor>();
            _tabByEditor = new Dictionary<IDataEditor, UltraTab>();
            // Runs inside the base constructor, before any derived constructor body, so overrides
            // cannot rely on state that body sets.
            AddEditorPages();
        }


        /// <summary>
        /// Subclasses override this to supply the DataSet; the base logs and returns null, which
        /// editors and ApplyDataChanges would then receive.
        /// </summary>
        public virtual DataSet Data
        {
            get
            {
                Logger.Info("moras overrideati Data i uvaliti svoj dataset u njega");
                return null;
            }
        }

        public bool ReadOnly
        {
            set
            {
                _readOnly = value;
                // Cancel stays enabled so a read-only form can still be left.
                this.cmdApply.Enabled = this.cmdOK.Enabled = !value;
            }
            get { return _readOnly; }
        }

        protected virtual void AddEditorPages()
        {
        }

        public void SetEditID(int ObjectID)
        {
            foreach (IDataEditor Editor in _editors)
            {
                Editor.SetEditID(ObjectID);
            }
        }

        public void OnClose()
        {
            foreach (IDataEditor Editor in _editors)
            {
                Editor.OnClose(this.DialogResult);
            }
        }

        private void PagedFormBase_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before the focused control; an editor on the
            // shown page that sets Handled suppresses the Escape and Ctrl+Enter handling below.
            foreach (IDataEditor Editor in _editors)
            {
                if (((Control)Editor).Visible)
                {
                    Editor.KeyDownHandler(e);
                }
            }

            if (!e.Handled)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    _cmdESCClicked = true;
                    // On false, ExitForm has already set DialogResult back to None, so the form
                    // stays open.
                    if (!this.ExitForm())
                        e.Handled = true;

                    return;
                }
                else if (e.KeyCode == Keys.Enter && e.Control)
                {
                    // Same as OK: pull the visible page's edits, then DialogResult OK closes a
                    // modal form, and _cmdOKClicked makes FormClosing skip the prompt.
                    this.cmdOK_Click(null, new EventArgs());
                    this.DialogResult = DialogResult.OK;
                }

            }

        }

        private bool ExitForm()
        {
            if (this.ReadOnly)
            {
                this.DialogResult = DialogResult.Cancel;
                return true;
            }

            // Pulls the visible page's edits so HasChanges sees them. This is skipped when
            // DialogResult is already Cancel, unless the Cancel button started the exit.
            if (this.DialogResult != DialogResult.Cancel || this._cmdCancelClicked)
                this.UpdateDataFromVisiblePage(false);


            // HasChanges must be overridden: the base version throws.
            if (this.HasChanges() == false)
            {
                this.DialogResult = DialogResult.Cancel;
                return true;
            }

            // Button2 (No) is the default, so pressing Enter keeps the form open.
            DialogResult result = MessageBox.Show(this.FindForm(), "Želite li napustiti izmjene bez snimanja?",
                                                  "Obustava", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                  MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Cancel;
                return true;
            }

            // Answering No abandons the close: the flags clear and DialogResult None keeps the
            // form open, so the next attempt is checked again.
            this._cmdCancelClicked = false;
            this._cmdESCClicked = false;
            this.DialogResult = DialogResult.None;

            return false;
        }

        private void PagedFormBase_KeyUp(object sender, KeyEventArgs e)
        {
            foreach (IDataEditor Editor in _editors)
            {
                if (((Control)Editor).Visible)
                {
                    Editor.KeyUpHandler(e);
                }
            }
        }

        private void tabovi_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // Runs after the switch, so BeginEdit reaches the newly shown page.
            foreach (IDataEditor Editor in _editors)
            {
                if (((Control)Editor).Visible)
                {
                    Editor.BeginEdit();
                }
            }
        }


        private void tabovi_SelectedTabChanging(object sender, SelectedTabChangingEventArgs e)
        {
            // Runs before the switch while the old page is still visible, so its edits are pulled
            // before it hides.
            UpdateDataFromVisiblePage(false);
        }


        public bool ApplyChanges()
        {
            // The flag stays set, so the next user close skips ExitForm until FormClosing clears
            // it.
            _cmdApplyClicked = true;
            return UpdateDataFromVisiblePage(true);
        }


        private bool UpdateDataFromVisiblePage(bool Apply)
        {
            // False when Apply is false or no editor is visible; otherwise the last visible
            // editor's OnApply result.
            bool success = false;
            foreach (IDataEditor Editor in _editors)
            {
                if (((Control)Editor).Visible)
                {
                    Editor.EndEdit();
                    if (Apply)
                    {
                        DataApplyEventArgs args = new DataApplyEventArgs(true, this.Data);
                        success = OnApply(args);
                        Editor.BeginEdit();
                    }
                }
            }

            return success;
        }


        private void cmdOK_Click(object sender, EventArgs e)
        {
            _cmdOKClicked = true;
            // Only pulls edits; the button's DialogResult OK closes the form and the flag stops
            // FormClosing from prompting.
            UpdateDataFromVisiblePage(false);
        }

        private void PagedFormBase_Load(object sender, EventArgs e)
        {
            if (!_pagesCreated)
            {
                try
                {
                    foreach (IDataEditor Editor in _editors)
                    {
                        // Every editor gets the DataSet, even ones that are not Controls and get
                        // no tab.
                        Editor.Data = this.Data;
                        if (Editor is Control)
                        {
                            Control TabControl = (Control)Editor;
                            string Value;
                            // Empty Text falls back to the type's full name, e.g. a page of type
                            // App.PageA gets the key and caption App.PageA.
                            if (TabControl.Text == "")
                            {
                                Logger.Info(TabControl.GetType().ToString() + " nema Text");
                                Value = TabControl.GetType().ToString();
                            }
                            else
                            {
                                Value = TabControl.Text;
                            }

                            UltraTab Tab = this.tabovi.Tabs.Add(Value, Value);
                            Tab.TabPage.Controls.Add(TabControl);
                            TabControl.Dock = DockStyle.Fill;
                            // Lets the editor hide or disable its own tab through this form.
                            Editor.SetPageController(this);
                            _tabByEditor[Editor] = Tab;
                        }
                    }
                }
                catch (Exception x)
                {
                    throw x;
                }

                if (this.tabovi.ActiveTab != null && this.tabovi.ActiveTab.TabPage.Controls.Count > 0)
                {
                    this.tabovi.ActiveTab.TabPage.Controls[0].Focus();
                }
                _pagesCreated = true;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            _cmdCancelClicked = true;
            // The button's DialogResult Cancel would close the form; when the user keeps editing,
            // ExitForm resets it to None.
            this.ExitForm();
        }

        public void SetVisible(IDataEditor Editor, bool Visible)
        {
            _tabByEditor[Editor].Visible = Visible;
        }

        public void SetEnabled(IDataEditor Editor, bool Enabled)
        {
            _tabByEditor[Editor].Enabled = Enabled;
        }

        private void PagedFormBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as Windows shutting down, pass without a prompt.
            if (e.CloseReason != CloseReason.UserClosing)
                return;

            if (this.ReadOnly)
            {
                // Returns before the reset below, so flags set earlier stay set on read-only
                // forms.
                return;
            }

            // Nothing else began this close, e.g. the title-bar close box, so the change check
            // runs here and a false result cancels the close.
            if (!_cmdCancelClicked && !_cmdOKClicked && !_cmdESCClicked && !_cmdApplyClicked)
            {
                e.Cancel = !ExitForm();
            }

            _cmdCancelClicked = false;
            _cmdESCClicked = false;
            _cmdOKClicked = false;
            _cmdApplyClicked = false;
        }

        private void cmdApply_Click(object sender, EventArgs e)
        {
            // Unlike ApplyChanges, the flag is cleared right after applying, so later closes are
            // still checked.
            _cmdApplyClicked = true;
            UpdateDataFromVisiblePage(true);
            _cmdApplyClicked = false;
        }

        [CategoryAttribute("Window Style")]
        public bool ShowApply
        {
            get { return cmdApply.Visible; }
            set { cmdApply.Visible = value; }
        }

        private bool OnApply(DataApplyEventArgs e)
        {
            bool success = false;
            if (ApplyDataChanges != null)
                success = ApplyDataChanges(e);

            return success;
        }

        #region IApplyDataChanges Members

        /// <summary>
        /// Handlers receive the form's Data in DataApplyEventArgs; with several subscribers only
        /// the last handler's bool becomes the apply result.
        /// </summary>
        public event ApplyHandler ApplyDataChanges;

        public virtual bool HasChanges()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.tabovi = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.cmdApply = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.tabovi)).BeginInit();
            this.tabovi.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabovi
            // 
            this.tabovi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabovi.BackColorInternal = System.Drawing.Color.Transparent;
            this.tabovi.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabovi.Location = new System.Drawing.Point(12, 12);
            this.tabovi.Name = "tabovi";
            this.tabovi.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabovi.Size = new System.Drawing.Size(565, 415);
            this.tabovi.TabIndex = 0;
            this.tabovi.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this.tabovi_SelectedTabChanging);
            this.tabovi.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabovi_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(561, 392);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance21.BackColor = System.Drawing.Color.Transparent;
            appearance21.Image = global::BelveTro.Common.Properties.Resources.delete2;
            appearance21.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCancel.Appearance = appearance21;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.ImageSize = new System.Drawing.Size(14, 14);
            this.cmdCancel.Location = new System.Drawing.Point(499, 433);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Odustani";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.Image = global::BelveTro.Common.Properties.Resources.SaveClose;
            this.cmdOK.Appearance = appearance1;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.ImageSize = new System.Drawing.Size(14, 14);
            this.cmdOK.Location = new System.Drawing.Point(337, 433);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "Snimi";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdApply
            // 
            this.cmdApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.Image = global::BelveTro.Common.Properties.Resources.Save;
            this.cmdApply.Appearance = appearance2;
            this.cmdApply.ImageSize = new System.Drawing.Size(14, 14);
            this.cmdApply.Location = new System.Drawing.Point(418, 433);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(75, 23);
            this.cmdApply.TabIndex = 3;
            this.cmdApply.Text = "Primjeni";
            this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
            // 
            // PagedFormBase
            // 
            this.AcceptButton = this.cmdOK;
            this.BackgroundColor1 = System.Drawing.Color.LightSteelBlue;
            this.BackgroundColor2 = System.Drawing.Color.LightBlue;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(589, 468);
            this.Controls.Add(this.cmdApply);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.tabovi);
            this.KeyPreview = true;
            this.MinimizeBox = true;
            this.Name = "PagedFormBase";
            this.Load += new System.EventHandler(this.PagedFormBase_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PagedFormBase_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PagedFormBase_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PagedFormBase_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.tabovi)).EndInit();
            this.tabovi.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
