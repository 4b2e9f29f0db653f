/*
 * Base form for control panel pages. Designer setup builds a title label, a "Quick info" group
 * box, two typed datasets and a format painter. On Load the form localizes its own text and its
 * fields by reflection, copies that text into the title label, and then calls the virtual
 * BindControls hook that derived pages override. UpdateData commits pending edits on every
 * dsSettings table, and the helpers snap slider values to step multiples and fill combos from
 * tables.
 */
using System;
using System.Windows.Forms;
using BelveTro.Common;
using LanguageManager = BelveTro.Common.LanguageManager;
using System.Reflection;
using BelveTro.UI;
using Infragistics.Win.UltraWinScrollBar;

namespace BelveTro.ControlPanel
{
    public class PanelBaseForm : FormTiled
    {
        
        protected internal Infragistics.Win.Misc.UltraLabel lblTitle;
        protected internal Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        public dsValues dsValues;

        public dsSettings dsSettings;
        protected Components.FormatPainter formatPainter;
        private System.ComponentModel.IContainer components;

        public PanelBaseForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelBaseForm));
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.dsValues = new BelveTro.ControlPanel.dsValues();
            this.dsSettings = new BelveTro.ControlPanel.dsSettings();
            this.formatPainter = new BelveTro.ControlPanel.Components.FormatPainter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(99)))), ((int)(((byte)(120)))));
            this.lblTitle.Appearance = appearance1;
            this.lblTitle.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Myriad Web", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.Location = new System.Drawing.Point(4, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(608, 28);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "lblTitle";
            this.lblTitle.UseMnemonic = false;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(161)))), ((int)(((byte)(167)))), ((int)(((byte)(180)))));
            this.ultraGroupBox1.Appearance = appearance8;
            this.ultraGroupBox1.BackColorInternal = System.Drawing.Color.Transparent;
            appearance25.BackColor = System.Drawing.Color.White;
            this.ultraGroupBox1.ContentAreaAppearance = appearance25;
            this.ultraGroupBox1.ForeColor = System.Drawing.Color.LightGray;
            appearance60.FontData.BoldAsString = "True";
            appearance60.FontData.SizeInPoints = 12F;
            appearance60.ForeColor = System.Drawing.Color.White;
            this.ultraGroupBox1.HeaderAppearance = appearance60;
            this.ultraGroupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOutsideBorder;
            this.ultraGroupBox1.Location = new System.Drawing.Point(4, 420);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(616, 118);
            this.ultraGroupBox1.TabIndex = 5;
            this.ultraGroupBox1.Text = "Quick info";
            // 
            // dsValues
            // 
            this.dsValues.DataSetName = "dsValues";
            this.dsValues.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsValues.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // dsSettings
            // 
            this.dsSettings.DataSetName = "dsSettings";
            this.dsSettings.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsSettings.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // PanelBaseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(88)))), ((int)(((byte)(131)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.lblTitle);
            this.Font = new System.Drawing.Font("Myriad Web", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "PanelBaseForm";
            this.Text = "";
            this.Load += new System.EventHandler(this.PanelBaseForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Returns false and changes nothing while no language is loaded. Keys use the runtime
        /// type's name, so a derived page looks up "PageName" for its caption and
        /// "PageName.fieldName" for each non-null field that has a Text property. Fields are
        /// skipped when their declared type's short name is TextBox, UltraTextEditor or PictureBox,
        /// and an empty lookup leaves the existing text as it is.
        /// </summary>
        protected virtual bool UpdateLocalizedText()
        {
            if (!LanguageManager.LM.Loaded)
                return false;

            this.Text = LanguageManager.LM.Text(GetType().Name);

            foreach (MemberInfo i in GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (i.MemberType == MemberTypes.Field)
                {
                    FieldInfo fi = (FieldInfo)i;
                    object obj = fi.GetValue(this);
                    if (obj != null)
                    {
                        string fieldType = fi.FieldType.Name;
                        if (fieldType != "TextBox" && fieldType != "UltraTextEditor" && fieldType != "PictureBox")
                        {
                            PropertyInfo pi = obj.GetType().GetProperty("Text");
                            if (pi != null)
                            {
                                string text = LanguageManager.LM.Text(GetType().Name + "." + i.Name);
                                if (!string.IsNullOrEmpty(text))
                                    pi.SetValue(obj, text, null);
                            }
                        }
                    }
                }
            }
            return true;
        }

        private void PanelBaseForm_Load(object sender, EventArgs e)
        {
            UpdateLocalizedText();
            // Runs after UpdateLocalizedText so the title shows the localized caption rather than
            // the designer text.
            lblTitle.Text = this.Text;
            BindControls();
        }

        public virtual void BindControls()
        {
        }

        /// <summary>
        /// EndCurrentEdit pushes values still held by bound controls into the dsSettings rows, so
        /// call this before the dataset is saved.
        /// </summary>
        public virtual void UpdateData()
        {
            foreach (System.Data.DataTable dt in dsSettings.Tables)
            {
                ((CurrencyManager)BindingContext[dsSettings, dt.TableName]).EndCurrentEdit();
            }
        }

        protected void EnsureSteps(UltraScrollBar ScrollBar)
        {
            // Rounds up to the next multiple of SmallChange with integer division: a Value of 7
            // with a SmallChange of 5 gives (7+4)/5 = 2, then 2*5 = 10, while 10 stays 10.
            long value = ((ScrollBar.Value + ScrollBar.SmallChange - 1) / ScrollBar.SmallChange) * ScrollBar.SmallChange;
            ScrollBar.Value = (int)value;
        }

        protected void EnsureSteps(UI.TrackerControl.Tracker ScrollBar)
        {
            // Same rounding as the scroll bar overload, using Step, so a Value of 12 with a Step
            // of 4 stays 12 and 13 becomes 16.
            long value = ((ScrollBar.Value + ScrollBar.Step - 1) / ScrollBar.Step) * ScrollBar.Step;
            ScrollBar.Value = (int)value;
        }

        /// <summary>
        /// Appends items without clearing the combo first: each item's data value is the raw cell
        /// from valueColumn and its display text is the ToString of textColumn.
        /// </summary>
        protected static void FillCombo(Infragistics.Win.UltraWinEditors.UltraComboEditor combo, System.Data.DataTable table, string valueColumn, string textColumn)
        {
            foreach (System.Data.DataRow row in table.Rows)
                combo.Items.Add(new Infragistics.Win.ValueListItem(row[valueColumn], row[textColumn].ToString()));
        }
    }
}
