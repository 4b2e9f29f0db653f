/*
 * Lets the user assign up to four playback channels to audio output devices by dragging entries
 * from a device list onto four slot labels, and writes the result into the shared settings
 * dataset. On load it enumerates devices, reads the saved assignments and channel play order from
 * dsSettings, fills the cue-device combo and picks a renderer backend from the first saved channel
 * spec. Assignments are held in assignedDeviceSpecs (spec strings) or assignedDevices (list
 * indices), chosen by IsNewModeEnabled. Every change is followed by ShowAudioDevicesUsage and
 * SetAvailableDevices, which redraw the slots and the device icons. Slots fill strictly in order,
 * a slot is removed by dropping it onto the recycle label, and four number boxes let the user
 * permute the play order among filled slots.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;

namespace BelveTro.ControlPanel.Audio {
  /// <summary>
  /// Settings page built on PanelBaseForm, which supplies the dsSettings, dsValues, ultraGroupBox1,
  /// lblTitle and formatPainter members used here. Edits are pushed into dsSettings as they happen,
  /// except the cue device name, which UpdateData copies.
  /// </summary>
  public class KanaliForm : PanelBaseForm {
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
    private System.Windows.Forms.Label labelDevice4;
    private System.Windows.Forms.Label labelDevice3;
    private System.Windows.Forms.Label labelDevice2;
    private System.Windows.Forms.Label labelDevice1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel5;
    private Infragistics.Win.Misc.UltraLabel lblRecycle;
    /// <summary>
    /// The four slot labels are told apart by the last character of their Name, which the handlers
    /// parse as the slot number 1-4, so renaming them to end in anything but that digit breaks drag
    /// and drop.
    /// </summary>
    private Infragistics.Win.Misc.UltraLabel lblPlayer4;
    private Infragistics.Win.Misc.UltraLabel lblPlayer3;
    private Infragistics.Win.Misc.UltraLabel lblPlayer2;
    private Infragistics.Win.Misc.UltraLabel lblPlayer1;
    /// <summary>
    /// Device pool. In spec mode each item's Tag holds the device spec string; in index mode it
    /// holds "" or "NO", and "NO" blocks dragging that item.
    /// </summary>
    private System.Windows.Forms.ListView lstAudioDevices;
    private System.Windows.Forms.PictureBox pictureBox8;
    private System.Windows.Forms.ImageList ilOstalo;
    private Infragistics.Win.UltraWinGrid.UltraCombo cmbCueDevice;
    private System.Windows.Forms.ImageList ilChannels;
    /// <summary>
    /// Play-order boxes, one under each slot; their text mirrors channelOrder.
    /// </summary>
    private System.Windows.Forms.TextBox txtChanNum1;
    private System.Windows.Forms.TextBox txtChanNum2;
    private System.Windows.Forms.TextBox txtChanNum3;
    private System.Windows.Forms.TextBox txtChanNum4;

    /// <summary>
    /// Play position of each slot: channelOrder[i] is the number shown in box i+1 and is saved as a
    /// four-digit string, so {2,1,3,4} is stored as "2134".
    /// </summary>
    private int[] channelOrder = new int[] {1, 2, 3, 4};
    /// <summary>
    /// Set while UpdateChanNumber writes the boxes, so the TextChanged handlers ignore those
    /// programmatic edits instead of validating them and calling SetChanNumber again.
    /// </summary>
    private bool updateChanNumber = false;

    // List of assigned audio devices
    ArrayList assignedDevices = new ArrayList();

    // Under new mode, store the saved device spec strings in the CURRENT
    // displayed order.
    ArrayList assignedDeviceSpecs = new ArrayList();

    // Needed to prevent players removing when dragging across them
    string dragSender = "";
    /// <summary>
    /// Owns the two image lists created with it, so disposing it in Dispose releases them too.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    private Infragistics.Win.Misc.UltraLabel ultraLabel3;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDefaultFadeout;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkNewMode;
    private Infragistics.Win.UltraWinEditors.UltraOptionSet optRenderer;
    private Infragistics.Win.Misc.UltraLabel lblRenderer;
    private Infragistics.Win.Misc.UltraButton btnMakniSve;

    public KanaliForm() {
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if( components != null ) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KanaliForm));
      Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
      Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("CueDevice", -1);
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Text");
      Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
      this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
      this.txtDefaultFadeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.lblRenderer = new Infragistics.Win.Misc.UltraLabel();
      this.btnMakniSve = new Infragistics.Win.Misc.UltraButton();
      this.optRenderer = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
      this.txtChanNum4 = new System.Windows.Forms.TextBox();
      this.txtChanNum3 = new System.Windows.Forms.TextBox();
      this.txtChanNum2 = new System.Windows.Forms.TextBox();
      this.txtChanNum1 = new System.Windows.Forms.TextBox();
      this.labelDevice4 = new System.Windows.Forms.Label();
      this.labelDevice3 = new System.Windows.Forms.Label();
      this.labelDevice2 = new System.Windows.Forms.Label();
      this.labelDevice1 = new System.Windows.Forms.Label();
      this.lblRecycle = new Infragistics.Win.Misc.UltraLabel();
      this.ilOstalo = new System.Windows.Forms.ImageList(this.components);
      this.lblPlayer4 = new Infragistics.Win.Misc.UltraLabel();
      this.ilChannels = new System.Windows.Forms.ImageList(this.components);
      this.lblPlayer3 = new Infragistics.Win.Misc.UltraLabel();
      this.lblPlayer2 = new Infragistics.Win.Misc.UltraLabel();
      this.lblPlayer1 = new Infragistics.Win.Misc.UltraLabel();
      this.lstAudioDevices = new System.Windows.Forms.ListView();
      this.pictureBox8 = new System.Windows.Forms.PictureBox();
      this.cmbCueDevice = new Infragistics.Win.UltraWinGrid.UltraCombo();
      this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
      this.chkNewMode = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
      this.ultraGroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
      this.ultraGroupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtDefaultFadeout)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.optRenderer)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbCueDevice)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkNewMode)).BeginInit();
      this.SuspendLayout();
      // 
      // lblTitle
      // 
      this.lblTitle.Text = "";
      // 
      // ultraGroupBox1
      // 
      appearance26.BackColor = System.Drawing.Color.White;
      this.ultraGroupBox1.ContentAreaAppearance = appearance26;
      this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
      this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
      this.ultraGroupBox1.Location = new System.Drawing.Point(4, 412);
      this.ultraGroupBox1.Size = new System.Drawing.Size(616, 128);
      // 
      // ultraLabel1
      // 
      appearance1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(56)), ((System.Byte)(95)));
      this.ultraLabel1.Appearance = appearance1;
      this.ultraLabel1.BackColorInternal = System.Drawing.Color.Transparent;
      this.ultraLabel1.Font = new System.Drawing.Font("Myriad Web", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.ultraLabel1.Location = new System.Drawing.Point(8, 32);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(600, 45);
      this.ultraLabel1.TabIndex = 2;
      this.ultraLabel1.Text = resources.GetString("ultraLabel1.Text");
      // 
      // ultraLabel2
      // 
      appearance16.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(56)), ((System.Byte)(95)));
      this.ultraLabel2.Appearance = appearance16;
      this.ultraLabel2.BackColorInternal = System.Drawing.Color.Transparent;
      this.ultraLabel2.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.ultraLabel2.Location = new System.Drawing.Point(8, 80);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(600, 32);
      this.ultraLabel2.TabIndex = 3;
      this.ultraLabel2.Text = "Bitno je da primijetite da istu zvučnu karticu možete koristiti više puta, ali sa" +
        "mo ako je na kanale postavljena jedna za drugom.";
      // 
      // ultraGroupBox2
      // 
      this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
      this.ultraGroupBox2.Controls.Add(this.ultraLabel4);
      this.ultraGroupBox2.Controls.Add(this.ultraLabel3);
      this.ultraGroupBox2.Controls.Add(this.txtDefaultFadeout);
      this.ultraGroupBox2.Controls.Add(this.lblRenderer);
      this.ultraGroupBox2.Controls.Add(this.btnMakniSve);
      this.ultraGroupBox2.Controls.Add(this.optRenderer);
      this.ultraGroupBox2.Controls.Add(this.txtChanNum4);
      this.ultraGroupBox2.Controls.Add(this.txtChanNum3);
      this.ultraGroupBox2.Controls.Add(this.txtChanNum2);
      this.ultraGroupBox2.Controls.Add(this.txtChanNum1);
      this.ultraGroupBox2.Controls.Add(this.labelDevice4);
      this.ultraGroupBox2.Controls.Add(this.labelDevice3);
      this.ultraGroupBox2.Controls.Add(this.labelDevice2);
      this.ultraGroupBox2.Controls.Add(this.labelDevice1);
      this.ultraGroupBox2.Controls.Add(this.lblRecycle);
      this.ultraGroupBox2.Controls.Add(this.lblPlayer4);
      this.ultraGroupBox2.Controls.Add(this.lblPlayer3);
      this.ultraGroupBox2.Controls.Add(this.lblPlayer2);
      this.ultraGroupBox2.Controls.Add(this.lblPlayer1);
      this.ultraGroupBox2.Controls.Add(this.lstAudioDevices);
      this.ultraGroupBox2.Controls.Add(this.pictureBox8);
      this.ultraGroupBox2.Controls.Add(this.cmbCueDevice);
      this.ultraGroupBox2.Controls.Add(this.ultraLabel5);
      this.ultraGroupBox2.Controls.Add(this.chkNewMode);
      this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
      this.ultraGroupBox2.Name = "ultraGroupBox2";
      this.ultraGroupBox2.Size = new System.Drawing.Size(624, 367);
      this.ultraGroupBox2.TabIndex = 11;
      // 
      // ultraLabel4
      // 
      appearance21.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(56)), ((System.Byte)(95)));
      this.ultraLabel4.Appearance = appearance21;
      this.ultraLabel4.BackColorInternal = System.Drawing.Color.Transparent;
      this.ultraLabel4.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.ultraLabel4.Location = new System.Drawing.Point(73, 321);
      this.ultraLabel4.Name = "ultraLabel4";
      this.ultraLabel4.Size = new System.Drawing.Size(76, 18);
      this.ultraLabel4.TabIndex = 58;
      this.ultraLabel4.Text = "milisekundi";
      // 
      // ultraLabel3
      // 
      appearance17.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(56)), ((System.Byte)(95)));
      appearance17.TextVAlignAsString = "Middle";
      this.ultraLabel3.Appearance = appearance17;
      this.ultraLabel3.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.ultraLabel3.Location = new System.Drawing.Point(17, 292);
      this.ultraLabel3.Name = "ultraLabel3";
      this.ultraLabel3.Size = new System.Drawing.Size(128, 16);
      this.ultraLabel3.TabIndex = 56;
      this.ultraLabel3.Text = "Defaultni fade out:";
      // 
      // txtDefaultFadeout
      // 
      this.txtDefaultFadeout.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.formatPainter.SetFormatType(this.txtDefaultFadeout, null);
      this.txtDefaultFadeout.Location = new System.Drawing.Point(17, 316);
      this.txtDefaultFadeout.Name = "txtDefaultFadeout";
      this.txtDefaultFadeout.Size = new System.Drawing.Size(52, 24);
      this.txtDefaultFadeout.TabIndex = 57;
      this.txtDefaultFadeout.Text = "5500";
      // 
      // lblRenderer
      // 
      appearance18.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(56)), ((System.Byte)(95)));
      appearance18.TextVAlignAsString = "Middle";
      this.lblRenderer.Appearance = appearance18;
      this.lblRenderer.Font = new System.Drawing.Font("Myriad Web", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.lblRenderer.Location = new System.Drawing.Point(292, 205);
      this.lblRenderer.Name = "lblRenderer";
      this.lblRenderer.Size = new System.Drawing.Size(255, 21);
      this.lblRenderer.TabIndex = 62;
      this.lblRenderer.Text = "Prikaži kartice:";
      // 
      // btnMakniSve
      // 
      this.btnMakniSve.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btnMakniSve.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.formatPainter.SetFormatType(this.btnMakniSve, "CommandButton");
      this.btnMakniSve.Location = new System.Drawing.Point(544, 136);
      this.btnMakniSve.Name = "btnMakniSve";
      this.btnMakniSve.Size = new System.Drawing.Size(66, 24);
      this.btnMakniSve.TabIndex = 63;
      this.btnMakniSve.Text = "Makni sve";
      this.btnMakniSve.Click += new System.EventHandler(this.btnMakniSve_Click);
      // 
      // optRenderer
      // 
      appearance2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(56)), ((System.Byte)(95)));
      appearance2.TextVAlignAsString = "Middle";
      this.optRenderer.Appearance = appearance2;
      this.optRenderer.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      this.optRenderer.CheckedIndex = 0;
      valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
      valueListItem1.DataValue = "waveOut";
      valueListItem1.DisplayText = "waveOut";
      valueListItem2.DataValue = "wasapi";
      valueListItem2.DisplayText = "wasapi";
      valueListItem3.DataValue = "realtime";
      valueListItem3.DisplayText = "realtime PCM";
      this.optRenderer.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
      this.optRenderer.Location = new System.Drawing.Point(292, 226);
      this.optRenderer.Name = "optRenderer";
      this.optRenderer.Size = new System.Drawing.Size(255, 17);
      this.optRenderer.TabIndex = 61;
      this.optRenderer.Text = "waveOut";
      this.optRenderer.Visible = false;
      this.optRenderer.ValueChanged += new System.EventHandler(this.optRenderer_ValueChanged);
      // 
      // txtChanNum4
      // 
      this.txtChanNum4.Location = new System.Drawing.Point(460, 180);
      this.txtChanNum4.Name = "txtChanNum4";
      this.txtChanNum4.Size = new System.Drawing.Size(20, 20);
      this.txtChanNum4.TabIndex = 49;
      this.txtChanNum4.Text = "4";
      this.txtChanNum4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtChanNum4.TextChanged += new System.EventHandler(this.txtChanNum4_TextChanged);
      this.txtChanNum4.Enter += new System.EventHandler(this.txtChanNum4_Enter);
      this.txtChanNum4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtChanNum4_MouseDown);
      // 
      // txtChanNum3
      // 
      this.txtChanNum3.Location = new System.Drawing.Point(324, 180);
      this.txtChanNum3.Name = "txtChanNum3";
      this.txtChanNum3.Size = new System.Drawing.Size(20, 20);
      this.txtChanNum3.TabIndex = 48;
      this.txtChanNum3.Text = "3";
      this.txtChanNum3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtChanNum3.TextChanged += new System.EventHandler(this.txtChanNum3_TextChanged);
      this.txtChanNum3.Enter += new System.EventHandler(this.txtChanNum3_Enter);
      this.txtChanNum3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtChanNum3_MouseDown);
      // 
      // txtChanNum2
      // 
      this.txtChanNum2.Location = new System.Drawing.Point(208, 180);
      this.txtChanNum2.Name = "txtChanNum2";
      this.txtChanNum2.Size = new System.Drawing.Size(20, 20);
      this.txtChanNum2.TabIndex = 47;
      this.txtChanNum2.Text = "2";
      this.txtChanNum2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtChanNum2.TextChanged += new System.EventHandler(this.txtChanNum2_TextChanged);
      this.txtChanNum2.Enter += new System.EventHandler(this.txtChanNum2_Enter);
      this.txtChanNum2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtChanNum2_MouseDown);
      // 
      // txtChanNum1
      // 
      this.txtChanNum1.Location = new System.Drawing.Point(80, 180);
      this.txtChanNum1.Name = "txtChanNum1";
      this.txtChanNum1.Size = new System.Drawing.Size(20, 20);
      this.txtChanNum1.TabIndex = 46;
      this.txtChanNum1.Text = "1";
      this.txtChanNum1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtChanNum1.TextChanged += new System.EventHandler(this.txtChanNum1_TextChanged);
      this.txtChanNum1.Enter += new System.EventHandler(this.txtChanNum1_Enter);
      this.txtChanNum1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtChanNum1_MouseDown);
      // 
      // labelDevice4
      // 
      this.labelDevice4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
      this.labelDevice4.Location = new System.Drawing.Point(422, 140);
      this.labelDevice4.Name = "labelDevice4";
      this.labelDevice4.Size = new System.Drawing.Size(120, 36);
      this.labelDevice4.TabIndex = 45;
      // 
      // labelDevice3
      // 
      this.labelDevice3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
      this.labelDevice3.Location = new System.Drawing.Point(288, 140);
      this.labelDevice3.Name = "labelDevice3";
      this.labelDevice3.Size = new System.Drawing.Size(120, 36);
      this.labelDevice3.TabIndex = 44;
      // 
      // labelDevice2
      // 
      this.labelDevice2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
      this.labelDevice2.Location = new System.Drawing.Point(170, 140);
      this.labelDevice2.Name = "labelDevice2";
      this.labelDevice2.Size = new System.Drawing.Size(120, 36);
      this.labelDevice2.TabIndex = 43;
      // 
      // labelDevice1
      // 
      this.labelDevice1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
      this.labelDevice1.Location = new System.Drawing.Point(42, 140);
      this.labelDevice1.Name = "labelDevice1";
      this.labelDevice1.Size = new System.Drawing.Size(120, 36);
      this.labelDevice1.TabIndex = 42;
      // 
      // lblRecycle
      // 
      this.lblRecycle.AllowDrop = true;
      this.lblRecycle.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      appearance27.BorderColor = System.Drawing.Color.Red;
      appearance27.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
      appearance27.Image = 1;
      appearance27.TextHAlignAsString = "Center";
      this.lblRecycle.Appearance = appearance27;
      this.lblRecycle.BackColorInternal = System.Drawing.Color.Transparent;
      this.lblRecycle.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      this.lblRecycle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
      this.lblRecycle.ImageList = this.ilOstalo;
      this.lblRecycle.ImageSize = new System.Drawing.Size(32, 32);
      this.lblRecycle.Location = new System.Drawing.Point(557, 57);
      this.lblRecycle.Name = "lblRecycle";
      this.lblRecycle.Size = new System.Drawing.Size(32, 32);
      this.lblRecycle.TabIndex = 39;
      this.lblRecycle.Text = "14";
      this.lblRecycle.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblRecycle_DragDrop);
      this.lblRecycle.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblRecycle_DragEnter);
      this.lblRecycle.DragLeave += new System.EventHandler(this.lblRecycle_DragLeave);
      // 
      // ilOstalo
      // 
      this.ilOstalo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilOstalo.ImageStream")));
      this.ilOstalo.TransparentColor = System.Drawing.Color.White;
      this.ilOstalo.Images.SetKeyName(0, "");
      this.ilOstalo.Images.SetKeyName(1, "");
      this.ilOstalo.Images.SetKeyName(2, "");
      // 
      // lblPlayer4
      // 
      this.lblPlayer4.AllowDrop = true;
      this.lblPlayer4.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      appearance28.BorderColor = System.Drawing.Color.Lime;
      appearance28.FontData.BoldAsString = "True";
      appearance28.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
      appearance28.Image = 0;
      appearance28.TextHAlignAsString = "Left";
      appearance28.TextVAlignAsString = "Top";
      this.lblPlayer4.Appearance = appearance28;
      this.lblPlayer4.BackColorInternal = System.Drawing.Color.White;
      this.lblPlayer4.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      this.lblPlayer4.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
      this.lblPlayer4.ImageList = this.ilChannels;
      this.lblPlayer4.ImageSize = new System.Drawing.Size(105, 78);
      this.lblPlayer4.Location = new System.Drawing.Point(414, 22);
      this.lblPlayer4.Name = "lblPlayer4";
      this.lblPlayer4.Padding = new System.Drawing.Size(0, 4);
      this.lblPlayer4.Size = new System.Drawing.Size(100, 78);
      this.lblPlayer4.TabIndex = 38;
      this.lblPlayer4.Tag = "12";
      this.lblPlayer4.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblPlayer_DragDrop);
      this.lblPlayer4.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblPlayer_DragEnter);
      this.lblPlayer4.DragLeave += new System.EventHandler(this.lblPlayer_DragLeave);
      this.lblPlayer4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPlayer_MouseDown);
      // 
      // ilChannels
      // 
      this.ilChannels.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilChannels.ImageStream")));
      this.ilChannels.TransparentColor = System.Drawing.Color.Transparent;
      this.ilChannels.Images.SetKeyName(0, "");
      this.ilChannels.Images.SetKeyName(1, "");
      this.ilChannels.Images.SetKeyName(2, "");
      // 
      // lblPlayer3
      // 
      this.lblPlayer3.AllowDrop = true;
      this.lblPlayer3.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      appearance19.BorderColor = System.Drawing.Color.Lime;
      appearance19.FontData.BoldAsString = "True";
      appearance19.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
      appearance19.Image = 0;
      appearance19.TextHAlignAsString = "Left";
      appearance19.TextVAlignAsString = "Top";
      this.lblPlayer3.Appearance = appearance19;
      this.lblPlayer3.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      this.lblPlayer3.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
      this.lblPlayer3.ImageList = this.ilChannels;
      this.lblPlayer3.ImageSize = new System.Drawing.Size(105, 78);
      this.lblPlayer3.Location = new System.Drawing.Point(290, 22);
      this.lblPlayer3.Name = "lblPlayer3";
      this.lblPlayer3.Padding = new System.Drawing.Size(0, 4);
      this.lblPlayer3.Size = new System.Drawing.Size(100, 78);
      this.lblPlayer3.TabIndex = 37;
      this.lblPlayer3.Tag = "12";
      this.lblPlayer3.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblPlayer_DragDrop);
      this.lblPlayer3.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblPlayer_DragEnter);
      this.lblPlayer3.DragLeave += new System.EventHandler(this.lblPlayer_DragLeave);
      this.lblPlayer3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPlayer_MouseDown);
      // 
      // lblPlayer2
      // 
      this.lblPlayer2.AllowDrop = true;
      this.lblPlayer2.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      appearance20.BorderColor = System.Drawing.Color.Lime;
      appearance20.FontData.BoldAsString = "True";
      appearance20.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
      appearance20.Image = 0;
      appearance20.TextHAlignAsString = "Left";
      appearance20.TextVAlignAsString = "Top";
      this.lblPlayer2.Appearance = appearance20;
      this.lblPlayer2.BackColorInternal = System.Drawing.Color.White;
      this.lblPlayer2.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      this.lblPlayer2.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
      this.lblPlayer2.ImageList = this.ilChannels;
      this.lblPlayer2.ImageSize = new System.Drawing.Size(105, 78);
      this.lblPlayer2.Location = new System.Drawing.Point(166, 22);
      this.lblPlayer2.Name = "lblPlayer2";
      this.lblPlayer2.Padding = new System.Drawing.Size(0, 4);
      this.lblPlayer2.Size = new System.Drawing.Size(100, 78);
      this.lblPlayer2.TabIndex = 36;
      this.lblPlayer2.Tag = "12";
      this.lblPlayer2.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblPlayer_DragDrop);
      this.lblPlayer2.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblPlayer_DragEnter);
      this.lblPlayer2.DragLeave += new System.EventHandler(this.lblPlayer_DragLeave);
      this.lblPlayer2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPlayer_MouseDown);
      // 
      // lblPlayer1
      // 
      this.lblPlayer1.AllowDrop = true;
      this.lblPlayer1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      appearance22.BackColor = System.Drawing.Color.Transparent;
      appearance22.BorderColor = System.Drawing.Color.Lime;
      appearance22.FontData.BoldAsString = "True";
      appearance22.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
      appearance22.Image = 0;
      appearance22.TextHAlignAsString = "Left";
      appearance22.TextVAlignAsString = "Top";
      this.lblPlayer1.Appearance = appearance22;
      this.lblPlayer1.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      this.lblPlayer1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
      this.lblPlayer1.ImageList = this.ilChannels;
      this.lblPlayer1.ImageSize = new System.Drawing.Size(105, 78);
      this.lblPlayer1.Location = new System.Drawing.Point(38, 22);
      this.lblPlayer1.Name = "lblPlayer1";
      this.lblPlayer1.Size = new System.Drawing.Size(105, 78);
      this.lblPlayer1.TabIndex = 35;
      this.lblPlayer1.Tag = "12";
      this.lblPlayer1.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblPlayer_DragDrop);
      this.lblPlayer1.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblPlayer_DragEnter);
      this.lblPlayer1.DragLeave += new System.EventHandler(this.lblPlayer_DragLeave);
      this.lblPlayer1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblPlayer_MouseDown);
      // 
      // lstAudioDevices
      // 
      this.lstAudioDevices.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.lstAudioDevices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lstAudioDevices.HideSelection = false;
      this.lstAudioDevices.LargeImageList = this.ilOstalo;
      this.lstAudioDevices.Location = new System.Drawing.Point(292, 240);
      this.lstAudioDevices.Name = "lstAudioDevices";
      this.lstAudioDevices.Size = new System.Drawing.Size(322, 116);
      this.lstAudioDevices.TabIndex = 34;
      this.lstAudioDevices.Tag = "11";
      this.lstAudioDevices.UseCompatibleStateImageBehavior = false;
      this.lstAudioDevices.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstAudioDevices_ItemDrag);
      // 
      // pictureBox8
      // 
      this.pictureBox8.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox8.Image")));
      this.pictureBox8.Location = new System.Drawing.Point(29, 12);
      this.pictureBox8.Name = "pictureBox8";
      this.pictureBox8.Size = new System.Drawing.Size(522, 119);
      this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.pictureBox8.TabIndex = 41;
      this.pictureBox8.TabStop = false;
      // 
      // cmbCueDevice
      // 
      appearance25.TextHAlignAsString = "Left";
      this.cmbCueDevice.Appearance = appearance25;
      this.cmbCueDevice.Cursor = System.Windows.Forms.Cursors.Default;
      this.cmbCueDevice.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      this.cmbCueDevice.DisplayMember = "Text";
      this.cmbCueDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.formatPainter.SetFormatType(this.cmbCueDevice, "SimpleCombo");
      this.cmbCueDevice.Location = new System.Drawing.Point(16, 252);
      this.cmbCueDevice.Name = "cmbCueDevice";
      this.cmbCueDevice.Size = new System.Drawing.Size(255, 22);
      this.cmbCueDevice.TabIndex = 19;
      this.cmbCueDevice.Tag = "13";
      this.cmbCueDevice.ValueMember = "Value";
      // 
      // ultraLabel5
      // 
      appearance23.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(56)), ((System.Byte)(95)));
      appearance23.TextVAlignAsString = "Middle";
      this.ultraLabel5.Appearance = appearance23;
      this.ultraLabel5.Font = new System.Drawing.Font("Myriad Web", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.ultraLabel5.Location = new System.Drawing.Point(16, 228);
      this.ultraLabel5.Name = "ultraLabel5";
      this.ultraLabel5.Size = new System.Drawing.Size(224, 21);
      this.ultraLabel5.TabIndex = 17;
      this.ultraLabel5.Text = "Audio uredjaj za preslušavanje:";
      // 
      // chkNewMode
      // 
      appearance24.FontData.SizeInPoints = 9.75F;
      appearance24.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(56)), ((System.Byte)(95)));
      this.chkNewMode.Appearance = appearance24;
      this.chkNewMode.BackColor = System.Drawing.Color.Transparent;
      this.chkNewMode.BackColorInternal = System.Drawing.Color.Transparent;
      this.chkNewMode.Location = new System.Drawing.Point(292, 197);
      this.chkNewMode.Name = "chkNewMode";
      this.chkNewMode.Size = new System.Drawing.Size(160, 31);
      this.chkNewMode.TabIndex = 60;
      this.chkNewMode.Text = "New mode:";
      this.chkNewMode.Visible = false;
      this.chkNewMode.CheckedChanged += new System.EventHandler(this.chkNewMode_CheckedChanged);
      // 
      // KanaliForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(624, 544);
      this.Controls.Add(this.ultraGroupBox2);
      this.Name = "KanaliForm";
      this.Text = "Audio - Kanali";
      this.Load += new System.EventHandler(this.KanaliForm_Load);
      this.Controls.SetChildIndex(this.lblTitle, 0);
      this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
      this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
      this.ultraGroupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
      this.ultraGroupBox2.ResumeLayout(false);
      this.ultraGroupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtDefaultFadeout)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.optRenderer)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cmbCueDevice)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkNewMode)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private void KanaliForm_Load(object sender, System.EventArgs e) {
      // Fills lstAudioDevices with the index-mode pool first, because LoadAudioDeviceSettings and
      // ShowAudioDevicesUsage read item text by list index.
      Tools.EnumAudioDevices(dsValues, lstAudioDevices);

      LoadAudioDeviceSettings();
      // Makes sure row 0 and the string columns exist before any code below indexes Rows[0] by
      // those column names.
      EnsureAudioStringColumns();

      channelOrder = new int[4];
      // Each character of the saved play order is one digit, so "2134" becomes {2,1,3,4};
      // channelOrder was just replaced by a zeroed array.
      for (int i = 0; i < dsSettings.Options[0].ChannelPlayOrder.Length; i ++) {
        channelOrder[i] = int.Parse(dsSettings.Options[0].ChannelPlayOrder[i].ToString());
      }

      SetAvailableDevices();
      UpdateChanNumber();
      // The cue list must be built before LoadCueDeviceSetting, which casts the combo's DataSource
      // to a DataTable.
      PopulateCueDevices();
      LoadCueDeviceSetting();

      txtDefaultFadeout.DataBindings.Add (new Binding ("Value", dsSettings, "Audio.DefaultFadeOut"));

      optRenderer.Visible = true;
      EnsureAudioStringColumns();
      string sampleChannelSpec = "";
      // The backend is inferred from the prefix of channel 0's saved spec; an empty or
      // unrecognised value falls back to waveOut.
      object sampleChannelValue = dsSettings.Audio.Rows[0]["ChannelDeviceName0"];
      if (sampleChannelValue != null && sampleChannelValue != DBNull.Value) {
        sampleChannelSpec = sampleChannelValue.ToString();
      }
      string rendererName = sampleChannelSpec.StartsWith("wasapi:") ? "wasapi" :
                            (sampleChannelSpec.StartsWith("realtime:") ? "realtime" : "waveOut");
      optRenderer.Value = rendererName;
      // Called directly as well, so the pool is filled for the chosen backend even if setting
      // optRenderer.Value above raised no change event.
      PopulateNewModeDevicePool();
      LoadNewModeDeviceSettings();
    }

    /// <summary>
    /// Starts a drag from the device pool. Items tagged "NO" cannot be dragged. In spec mode the
    /// payload is the item's spec string, in index mode its list index. dragSender records that the
    /// drag came from the list, so the recycle label rejects it.
    /// </summary>
    private void lstAudioDevices_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e) {
      if (e.Button == System.Windows.Forms.MouseButtons.Left) {
        ListViewItem item = (ListViewItem)e.Item;
        if (item.Tag != null && item.Tag.ToString() == "NO") {
          return;
        }

        dragSender = "lstAudioDevices";
        if (IsNewModeEnabled()) {
          string deviceSpec = item.Tag as string;
          if (!string.IsNullOrEmpty(deviceSpec)) {
            DoDragDrop(deviceSpec, DragDropEffects.Move);
          }
        } else {
          DoDragDrop(item.Index, DragDropEffects.Move);
        }
      }
    }

    /// <summary>
    /// Starts dragging a filled slot, carrying its slot number parsed from the name's last
    /// character (lblPlayer3 gives 3). Because dragSender becomes "lblPlayer" and slot DragEnter
    /// refuses that sender, only the recycle label accepts this drag.
    /// </summary>
    private void lblPlayer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (e.Button == MouseButtons.Left) {
        Infragistics.Win.Misc.UltraLabel pl = (Infragistics.Win.Misc.UltraLabel)sender;
        if (pl.Text != "") {
          dragSender = "lblPlayer";
          pl.DoDragDrop(int.Parse(pl.Name.Substring(pl.Name.Length - 1, 1)), DragDropEffects.Move);
        }
      }
    }

    /// <summary>
    /// Accepts a drop only onto the next free slot. With two slots filled, assignedCount + 1 is 3,
    /// so only lblPlayer3 highlights. The payload type must match the mode: a string spec or an int
    /// index.
    /// </summary>
    private void lblPlayer_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
      Infragistics.Win.Misc.UltraLabel pl = (Infragistics.Win.Misc.UltraLabel)sender;
      int plOrder = int.Parse(pl.Name.Substring(pl.Name.Length - 1, 1));
      int assignedCount = GetAssignedCount();

      bool accept = false;
      if (!IsNewModeEnabled()) {
        accept = (e.Data.GetDataPresent(typeof(int)) && assignedCount + 1 == plOrder && dragSender != "lblPlayer");
      } else {
        accept = (e.Data.GetDataPresent(typeof(string)) && assignedCount + 1 == plOrder && dragSender != "lblPlayer");
      }

      if (accept) {
        e.Effect = DragDropEffects.Move;
        pl.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
        pl.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
      }
      else {
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Clears the highlight set by lblPlayer_DragEnter when the drag moves away.
    /// </summary>
    private void lblPlayer_DragLeave(object sender, System.EventArgs e) {
      Infragistics.Win.Misc.UltraLabel pl = (Infragistics.Win.Misc.UltraLabel)sender;
      pl.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      pl.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
    }

    /// <summary>
    /// Appends the dropped device to the end of the assignment list. DragEnter has already ensured
    /// the target is the next free slot, so the list position and the slot number agree.
    /// </summary>
    private void lblPlayer_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
      Infragistics.Win.Misc.UltraLabel source = (Infragistics.Win.Misc.UltraLabel)sender;
      if (!IsNewModeEnabled()) {
        int deviceIndex = int.Parse(e.Data.GetData(typeof(int)).ToString());

        if (e.Data.GetDataPresent(typeof(int))) {
          assignedDevices.Add(deviceIndex);
          source.AllowDrop = false;
          ShowAudioDevicesUsage();
          SetAvailableDevices();
        }
      } else if (e.Data.GetDataPresent(typeof(string))) {
        EnsureAudioStringColumns();
        string deviceSpec = (string)e.Data.GetData(typeof(string));
        // In spec mode the new assignment is written to the ChannelDeviceName columns at once.
        assignedDeviceSpecs.Add(deviceSpec);
        SyncNewModeSettingsFromAssignedSpecs();

        // Stop dragging to this "target"
        source.AllowDrop = false;

        // Update GUI
        ShowAudioDevicesUsage();
        SetAvailableDevices();
      }
      // Cosmetic changes
      source.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      source.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
    }

    /// <summary>
    /// Empties all spec assignments, restores the default play order 1-2-3-4, blanks the four saved
    /// channel columns and redraws.
    /// </summary>
    private void btnMakniSve_Click(object sender, System.EventArgs e) {
      assignedDeviceSpecs.Clear();
      channelOrder = new int[] {1, 2, 3, 4};
      SyncNewModeSettingsFromAssignedSpecs();
      ShowAudioDevicesUsage();
      SetAvailableDevices();
    }

    /// <summary>
    /// Only int payloads qualify, and a list-index drag, which is also an int, is excluded by
    /// dragSender. Only a slot dragged through lblPlayer_MouseDown can be dropped here.
    /// </summary>
    private void lblRecycle_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
      if (e.Data.GetDataPresent(typeof(int)) && dragSender != "lstAudioDevices") {
        e.Effect = DragDropEffects.Move;
        lblRecycle.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
        lblRecycle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
      }
      else {
        e.Effect = DragDropEffects.None;
      }
    }

    private void lblRecycle_DragLeave(object sender, System.EventArgs e) {
      lblRecycle.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      lblRecycle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
    }

    /// <summary>
    /// Removes the assignment of the dropped slot. Later slots shift down: with specs [A, B, C],
    /// dropping slot 2 leaves [A, C], and the redraw then shows C in slot 2 and frees slot 3.
    /// </summary>
    private void lblRecycle_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
      Infragistics.Win.Misc.UltraLabel pl = FindPlayer(int.Parse(e.Data.GetData(typeof(int)).ToString()));
      if (e.Data.GetDataPresent(typeof(int))) {
        pl.AllowDrop = true;

        // Get the index of the audio device in the list and remove it
        int ord = int.Parse(pl.Name.Substring(pl.Name.Length - 1, 1)) - 1;
        if (!IsNewModeEnabled()) {
          assignedDevices.RemoveAt(ord);
        } else {
          EnsureAudioStringColumns();
          assignedDeviceSpecs.RemoveAt(ord);
          SyncNewModeSettingsFromAssignedSpecs();
        }

        // Update GUI
        ShowAudioDevicesUsage();
        SetAvailableDevices();
      }
      // Cosmetic changes
      lblRecycle.AllowDrop = true;
      lblRecycle.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
      lblRecycle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
    }

    /// <summary>
    /// Maps a slot number 1-4 to its label; any other number gives null.
    /// </summary>
    private Infragistics.Win.Misc.UltraLabel FindPlayer(int id) {
      switch (id) {
        case 1: return lblPlayer1;
        case 2: return lblPlayer2;
        case 3: return lblPlayer3;
        case 4: return lblPlayer4;
      }
      return null;
    }

    /// <summary>
    /// Every mode check in the form goes through this method; its result picks the spec-string path
    /// over the index path.
    /// </summary>
    private bool IsNewModeEnabled() {
      return true;
    }

    /// <summary>
    /// Number of filled slots in the active mode; the next free slot is this value plus one.
    /// </summary>
    private int GetAssignedCount() {
      return IsNewModeEnabled() ? assignedDeviceSpecs.Count : assignedDevices.Count;
    }

    /// <summary>
    /// Makes sure Audio has a row 0 and that the four channel spec columns and CuerDeviceName exist
    /// as string columns. Any missing column is added with "" in row 0. Once everything exists,
    /// repeated calls change nothing, and the method returns at once if dsSettings or its Audio
    /// table is null.
    /// </summary>
    private void EnsureAudioStringColumns() {
      if (dsSettings == null || dsSettings.Audio == null) {
        return;
      }

      if (dsSettings.Audio.Rows.Count == 0) {
        dsSettings.Audio.Rows.Add(dsSettings.Audio.NewRow());
      }

      string[] columns = new string[] {
        "ChannelDeviceName0",
        "ChannelDeviceName1",
        "ChannelDeviceName2",
        "ChannelDeviceName3",
        "CuerDeviceName"
      };

      for (int i = 0; i < columns.Length; i++) {
        string columnName = columns[i];
        if (!dsSettings.Audio.Columns.Contains(columnName)) {
          dsSettings.Audio.Columns.Add(columnName, typeof(string));
          if (dsSettings.Audio.Rows.Count > 0) {
            dsSettings.Audio.Rows[0][columnName] = "";
          }
        }
      }
    }

    /// <summary>
    /// Writes assignedDeviceSpecs into ChannelDeviceName0-3 and fills unused slots with "". With
    /// two specs, columns 2 and 3 become empty, which LoadNewModeDeviceSettings reads as the end of
    /// the list.
    /// </summary>
    private void SyncNewModeSettingsFromAssignedSpecs() {
      EnsureAudioStringColumns();
      for (int i = 0; i < 4; i++) {
        string spec = i < assignedDeviceSpecs.Count ? assignedDeviceSpecs[i] as string : "";
        dsSettings.Audio.Rows[0]["ChannelDeviceName" + i.ToString()] = spec ?? "";
      }
    }

    /// <summary>
    /// Turns a spec into a slot caption with a short backend tag. A wasapi spec keeps only the text
    /// before the first " | ". A realtime spec has " | rate=" rewritten to " @ " and " | udp=" to "
    /// -&gt; ", so " | rate=48000" shows as " @ 48000". A spec with no known prefix is shown as it
    /// is, and null gives "".
    /// </summary>
    private string GetDisplayNameFromSpec(string spec) {
      if (spec == null) {
        return "";
      }

      if (spec.StartsWith("waveOut: ")) {
        return "[wo] " + spec.Substring("waveOut: ".Length);
      }

      if (spec.StartsWith("wasapi: ")) {
        string value = spec.Substring("wasapi: ".Length);
        int pipeIndex = value.IndexOf(" | ");
        if (pipeIndex >= 0) {
          return "[ws] " + value.Substring(0, pipeIndex);
        }
        return "[ws] " + value;
      }

      if (spec.StartsWith("realtime: ")) {
        string value = spec.Substring("realtime: ".Length);
        return "[rt] " + value.Replace(" | rate=", " @ ").Replace(" | udp=", " -> ");
      }

      return spec;
    }

    /// <summary>
    /// Rebuilds the spec list from the saved columns and stops at the first empty one, so slots
    /// stay contiguous. With columns A, "", C, D only A is loaded, and the sync below then
    /// overwrites C and D with "".
    /// </summary>
    private void LoadNewModeDeviceSettings() {
      EnsureAudioStringColumns();
      assignedDeviceSpecs.Clear();

      for (int i = 0; i < 4; i++) {
        string columnName = "ChannelDeviceName" + i.ToString();
        object value = dsSettings.Audio.Rows[0][columnName];
        string spec = value == null || value == DBNull.Value ? "" : value.ToString();
        if (string.IsNullOrEmpty(spec)) {
          break;
        }

        assignedDeviceSpecs.Add(spec);
      }

      SyncNewModeSettingsFromAssignedSpecs();
      ShowAudioDevicesUsage();
      SetAvailableDevices();
    }

    /// <summary>
    /// Refills the pool for the backend selected in optRenderer. Each item's text is what the user
    /// sees and its Tag is the spec that gets saved. Any value other than wasapi or realtime uses
    /// waveOut.
    /// </summary>
    private void PopulateNewModeDevicePool() {
      lstAudioDevices.Items.Clear();

      string rendererBackend = optRenderer.Value as string;
      if (rendererBackend == "wasapi") {
        Tools.WasapiDeviceInfo[] wasapiDevices = Tools.GetWasapiDevices().ToArray();
        for (int i = 0; i < wasapiDevices.Length; i++) {
          Tools.WasapiDeviceInfo deviceInfo = wasapiDevices[i];
          ListViewItem item = lstAudioDevices.Items.Add(deviceInfo.FriendlyName, 0);
          item.Tag = Tools.MakeWasapiSpec(deviceInfo.FriendlyName, deviceInfo.DeviceId);
        }
        return;
      }

      if (rendererBackend == "realtime") {
        // Realtime entries are generated, not enumerated: 3 sample rates times 4 instances give 12
        // items. Instance i always targets local port 39000 + i, so "Realtime 2" uses 39001 at
        // every rate.
        string[] instanceNames = new string[] { "Realtime 1", "Realtime 2", "Realtime 3", "Realtime 4" };
        int[] sampleRates = new int[] { 48000, 44100, 22050 };
        for (int rate = 0; rate < sampleRates.Length; rate++) {
          for (int i = 0; i < instanceNames.Length; i++) {
            string spec = Tools.MakeRealtimeSpec(instanceNames[i], sampleRates[rate], "127.0.0.1", 39000 + i);
            ListViewItem item = lstAudioDevices.Items.Add(instanceNames[i] + " @ " + sampleRates[rate].ToString() + " Hz", 0);
            item.Tag = spec;
          }
        }
        return;
      }

      // Enumerate is called before Tools.WaveOutDevices is read; PopulateCueDevices follows the
      // same order.
      Tools.Enumerate();
      for (int i = 0; i < Tools.WaveOutDevices.Count; i++) {
        string deviceName = (string)Tools.WaveOutDevices[i];
        ListViewItem item = lstAudioDevices.Items.Add(deviceName, 0);
        item.Tag = Tools.MakeWaveOutSpec(deviceName);
      }
    }

    /// <summary>
    /// On the spec path this resets the backend to waveOut and reloads the pool and the
    /// assignments. Otherwise it rebuilds the index pool while keeping the current cue selection.
    /// </summary>
    private void chkNewMode_CheckedChanged(object sender, System.EventArgs e) {
      if (IsNewModeEnabled()) {
        optRenderer.Visible = true;
        optRenderer.Value = "waveOut";
        PopulateNewModeDevicePool();
        LoadNewModeDeviceSettings();
      }
      else {
        // Preserve the currently selected CuerDevice value across mode swap.
        object preservedCuerDevice = null;
        // If row 0 or the CuerDevice column is missing, the indexer throws and 0 is kept instead.
        try { preservedCuerDevice = dsSettings.Audio.Rows[0]["CuerDevice"]; } catch { preservedCuerDevice = 0; }

        // Remove the existing "Value" binding while we rebuild the list.
        System.Windows.Forms.Binding cueValueBinding = null;
        // The Value binding is detached during the rebuild and re-added afterwards. If there was
        // none, a new one to Audio.CuerDevice is created.
        foreach (System.Windows.Forms.Binding b in cmbCueDevice.DataBindings) {
          if (b != null && b.PropertyName == "Value") {
            cueValueBinding = b;
            break;
          }
        }
        if (cueValueBinding != null) {
          cmbCueDevice.DataBindings.Remove(cueValueBinding);
        }

        optRenderer.Visible = false;
        lstAudioDevices.Items.Clear();
        Tools.EnumAudioDevices(dsValues, lstAudioDevices);

        // Restore binding
        if (cueValueBinding != null) {
          cmbCueDevice.DataBindings.Add(cueValueBinding);
        }
        else {
          cmbCueDevice.DataBindings.Add(new Binding("Value", dsSettings, "Audio.CuerDevice"));
        }

        // Restore the selection
        try {
          // Errors while restoring the selection are swallowed, so the mode switch still ends with
          // a redraw.
          dsSettings.Audio.Rows[0]["CuerDevice"] = preservedCuerDevice;
          cmbCueDevice.Value = preservedCuerDevice;
        } catch { /* ignore */ }

        ShowAudioDevicesUsage();
        SetAvailableDevices();
      }
    }

    /// <summary>
    /// A backend change only swaps the pool; existing assignments keep their saved specs and slots.
    /// </summary>
    private void optRenderer_ValueChanged(object sender, System.EventArgs e) {
      if (!IsNewModeEnabled()) {
        return;
      }

      PopulateNewModeDevicePool();
      SetAvailableDevices();
    }

    /// <summary>
    /// Expands the per-card counts Device0Active..Device15Active into one list index per slot, in
    /// card order. Device0Active = 2 and Device3Active = 1 give [0, 0, 3]. Reading stops as soon as
    /// four slots are filled.
    /// </summary>
    private void LoadAudioDeviceSettings() {
      for (int i = 0; i <= 15; i ++) {
        int audiodeviceActive = int.Parse(dsSettings.Audio.Rows[0]["Device" + i.ToString () + "Active"].ToString ());
        if (audiodeviceActive > 0) {
          for (int j = 1; j <= audiodeviceActive; j ++) {
            assignedDevices.Add(i);
            if (assignedDevices.Count == 4) {
              ShowAudioDevicesUsage();
              return;
            }
          }
        }
      }
      ShowAudioDevicesUsage();
    }

    /// <summary>
    /// Redraws all four slots from the active assignment list. Everything is first reset to empty
    /// and non-droppable. Each filled slot then gets its caption and the full image, and only the
    /// slot right after the last filled one is made droppable, or slot 1 when none is filled. With
    /// four slots filled, no slot accepts drops.
    /// </summary>
    private void ShowAudioDevicesUsage() {
      // Clear everything at first
      labelDevice1.Text = "";
      labelDevice2.Text = "";
      labelDevice3.Text = "";
      labelDevice4.Text = "";

      // Image 0 of ilChannels is the empty-slot picture and image 1 the filled one.
      Image emptyImage = lblPlayer1.ImageList.Images[0];
      Image fullImage = lblPlayer1.ImageList.Images[1];

      lblPlayer1.Text = "";
      lblPlayer1.Appearance.Image = emptyImage;
      lblPlayer1.AllowDrop = false;

      lblPlayer2.Text = "";
      lblPlayer2.Appearance.Image = emptyImage;
      lblPlayer2.AllowDrop = false;

      lblPlayer3.Text = "";
      lblPlayer3.Appearance.Image = emptyImage;
      lblPlayer3.AllowDrop = false;

      lblPlayer4.Text = "";
      lblPlayer4.Appearance.Image = emptyImage;
      lblPlayer4.AllowDrop = false;

      if (IsNewModeEnabled()) {
        for (int i = 0; i <= assignedDeviceSpecs.Count - 1; i++) {
          string deviceSpec = (string)assignedDeviceSpecs[i];
          string displayName = GetDisplayNameFromSpec(deviceSpec);

          switch (i) {
            case 0:
              labelDevice1.Text = displayName;
              lblPlayer1.Text = displayName;
              lblPlayer1.Appearance.Image = fullImage;
              lblPlayer2.AllowDrop = true;
              break;
            case 1:
              labelDevice2.Text = displayName;
              lblPlayer2.Text = displayName;
              lblPlayer2.Appearance.Image = fullImage;
              lblPlayer1.AllowDrop = false;
              lblPlayer3.AllowDrop = true;
              break;
            case 2:
              labelDevice3.Text = displayName;
              lblPlayer3.Text = displayName;
              lblPlayer3.Appearance.Image = fullImage;
              lblPlayer2.AllowDrop = false;
              lblPlayer4.AllowDrop = true;
              break;
            case 3:
              labelDevice4.Text = displayName;
              lblPlayer4.Text = displayName;
              lblPlayer4.Appearance.Image = fullImage;
              lblPlayer3.AllowDrop = false;
              break;
          }
        }

        if (assignedDeviceSpecs.Count == 0) {
          lblPlayer1.AllowDrop = true;
        }
        return;
      }

      // Index mode needs the pool to turn indices into names; with an empty pool the slots stay
      // blank.
      if (lstAudioDevices.Items.Count == 0) {
        return;
      }

      for (int i = 0; i <= assignedDevices.Count - 1; i ++) {
        int assignDevice = (int)assignedDevices[i];
        // A saved index past the end of the pool discards every index assignment.
        if(assignDevice >= lstAudioDevices.Items.Count) { // out of range
          assignedDevices.Clear();
          break;
        }

        string deviceName = lstAudioDevices.Items[assignDevice].Text;

        // Status of players
        switch (i) {
          case 0:
            labelDevice1.Text = deviceName;
            lblPlayer1.Text = deviceName;
            lblPlayer1.Appearance.Image = fullImage;
            lblPlayer2.AllowDrop = true;
            break;
          case 1:
            labelDevice2.Text = deviceName;
            lblPlayer2.Text = deviceName;
            lblPlayer2.Appearance.Image = fullImage;
            lblPlayer1.AllowDrop = false;
            lblPlayer3.AllowDrop = true;
            break;
          case 2:
            labelDevice3.Text = deviceName;
            lblPlayer3.Text = deviceName;
            lblPlayer3.Appearance.Image = fullImage;
            lblPlayer2.AllowDrop = false;
            lblPlayer4.AllowDrop = true;
            break;
          case 3:
            labelDevice4.Text = deviceName;
            lblPlayer4.Text = deviceName;
            lblPlayer4.Appearance.Image = fullImage;
            lblPlayer3.AllowDrop = false;
            break;
        }
      }

      if (assignedDevices.Count == 0)
        lblPlayer1.AllowDrop = true;

      // Pushes the redrawn assignment back into the DeviceNActive columns.
      UpdateAudioDevicesUsage();
    }

    /// <summary>
    /// Inverse of LoadAudioDeviceSettings: it counts how often each of the 16 card indices occurs,
    /// so [0, 0, 3] stores 2 in Device0Active, 1 in Device3Active and 0 elsewhere. It is skipped in
    /// spec mode, where the ChannelDeviceName columns hold the assignments.
    /// </summary>
    private void UpdateAudioDevicesUsage() {
      if (IsNewModeEnabled()) {
        return;
      }

      for (int i = 0; i <= 15; i++) {
        int activeCount = 0;
        foreach (int index in assignedDevices) {
          if (index == i) {
            activeCount ++;
          }
        }
        dsSettings.Audio.Rows[0]["Device" + i.ToString() + "Active"] = activeCount;
      }
    }

    /// <summary>
    /// Refreshes the pool icons and resets the play numbers of free slots. In spec mode only the
    /// icons are reset, because Tag holds the spec and must not be overwritten.
    /// </summary>
    private void SetAvailableDevices() {
      if (IsNewModeEnabled()) {
        foreach (ListViewItem item in lstAudioDevices.Items) {
          item.ImageIndex = 0;
        }

        UpdateDisabledChanNumber();
        return;
      }

      if (assignedDevices.Count == 0) {
        foreach (ListViewItem item in lstAudioDevices.Items) {
          item.Tag = "";
          item.ImageIndex = 0;
        }
      } else {
        // In index mode, items before the highest assigned card index are tagged "NO" and drawn
        // with image 2, and ItemDrag then refuses to drag them.
        int maxUsedDevice = -1;
        foreach (int deviceIndex in assignedDevices) {
          if (deviceIndex >= assignedDevices.Count) { // out of range
            break;
          }
          if(deviceIndex > maxUsedDevice) maxUsedDevice = deviceIndex;
        }

        foreach (ListViewItem item in lstAudioDevices.Items) {
          if (item.Index < maxUsedDevice) {
            item.Tag = "NO";
            item.ImageIndex = 2;
          } else {
            item.Tag = "";
            item.ImageIndex = 0;
          }
        }
      }

      UpdateDisabledChanNumber();
    }

    /// <summary>
    /// Gives each free slot, from 4 down to count + 1, its own number back. With two filled slots
    /// and order {1,3,2,4}, slot 4 keeps 4; for slot 3, SetChanNumber(3, 3) finds 3 in slot 2 and
    /// swaps, giving {1,2,3,4}.
    /// </summary>
    private void UpdateDisabledChanNumber() {
      int maxChanUsed = GetAssignedCount();
      for (int i = 4; i > 0 && i > maxChanUsed; i --) {
        SetChanNumber(i, i);
      }
    }

    public override void BindControls() {
    }

    /// <summary>
    /// Gives slot index the play number chanOrder by swapping with whichever filled slot holds it
    /// now. With {1,2,3,4}, three slots filled and 3 typed into box 1, slot 3 takes slot 1's old 1
    /// and slot 1 gets 3, giving {3,2,1,4}. Only filled slots are searched, so the order is left as
    /// it was when the number sits in a free slot.
    /// </summary>
    private void SetChanNumber(int index, int chanOrder) {
      dsSettings.Options[0].ChannelPlayOrder = "";

      for (int i = 0; i < GetAssignedCount(); i ++) {
        if (channelOrder[i] == chanOrder) {
          channelOrder[i] = channelOrder[index - 1];
          channelOrder[index - 1] = chanOrder;
        }
      }

      UpdateChanNumber();
    }

    /// <summary>
    /// Copies channelOrder into the four boxes under the updateChanNumber guard, then rebuilds the
    /// saved string digit by digit, for example "3214".
    /// </summary>
    private void UpdateChanNumber() {
      this.updateChanNumber = true;
      txtChanNum1.Text = channelOrder[0].ToString();
      txtChanNum2.Text = channelOrder[1].ToString();
      txtChanNum3.Text = channelOrder[2].ToString();
      txtChanNum4.Text = channelOrder[3].ToString();
      this.updateChanNumber = false;

      dsSettings.Options[0].ChannelPlayOrder = "";
      for (int i = 0; i < 4; i ++) {
        dsSettings.Options[0].ChannelPlayOrder += channelOrder[i].ToString();
      }
    }

    /// <summary>
    /// Checks a typed play number. It must lie between 1 and the filled-slot count, and this box's
    /// slot must itself be filled. Otherwise, including non-numeric text, the box reverts to its
    /// current value.
    /// </summary>
    private void txtChanNum1_TextChanged(object sender, System.EventArgs e) {
      if (updateChanNumber) return;

      int chanOrder = 0;
      try {
        chanOrder = int.Parse(txtChanNum1.Text);
      } catch (FormatException) {
        chanOrder = 0;
      }

      int maxChanUsed = GetAssignedCount();
      if (chanOrder < 1 || chanOrder > maxChanUsed || maxChanUsed < 1) {
        txtChanNum1.Text = channelOrder[0].ToString();
      } else {
        SetChanNumber(1, chanOrder);
      }
      txtChanNum1.SelectAll();
    }

    /// <summary>
    /// Same rule as box 1, but at least two slots must be filled.
    /// </summary>
    private void txtChanNum2_TextChanged(object sender, System.EventArgs e) {
      if (updateChanNumber) return;

      int chanOrder = 0;
      try {
        chanOrder = int.Parse(txtChanNum2.Text);
      } catch (FormatException) {
        chanOrder = 0;
      }

      int maxChanUsed = GetAssignedCount();
      if (chanOrder < 1 || chanOrder > maxChanUsed || maxChanUsed < 2) {
        txtChanNum2.Text = channelOrder[1].ToString();
      } else {
        SetChanNumber(2, chanOrder);
      }
      txtChanNum2.SelectAll();
    }

    /// <summary>
    /// Same rule as box 1, but at least three slots must be filled.
    /// </summary>
    private void txtChanNum3_TextChanged(object sender, System.EventArgs e) {
      if (updateChanNumber) return;

      int chanOrder = 0;
      try {
        chanOrder = int.Parse(txtChanNum3.Text);
      } catch (FormatException) {
        chanOrder = 0;
      }

      int maxChanUsed = GetAssignedCount();
      if (chanOrder < 1 || chanOrder > maxChanUsed || maxChanUsed < 3) {
        txtChanNum3.Text = channelOrder[2].ToString();
      } else {
        SetChanNumber(3, chanOrder);
      }
      txtChanNum3.SelectAll();
    }

    /// <summary>
    /// Same rule as box 1, but all four slots must be filled.
    /// </summary>
    private void txtChanNum4_TextChanged(object sender, System.EventArgs e) {
      if (updateChanNumber) return;

      int chanOrder = 0;
      try {
        chanOrder = int.Parse(txtChanNum4.Text);
      } catch (FormatException) {
        chanOrder = 0;
      }

      int maxChanUsed = GetAssignedCount();
      if (chanOrder < 1 || chanOrder > maxChanUsed || maxChanUsed < 4) {
        txtChanNum4.Text = channelOrder[3].ToString();
      } else {
        SetChanNumber(4, chanOrder);
      }
      txtChanNum4.SelectAll();
    }

    /// <summary>
    /// Selecting the whole text on focus and on click lets a typed digit replace the old one
    /// instead of being appended; "3" followed by "1" would give "31" and fail the check.
    /// </summary>
    private void txtChanNum1_Enter(object sender, System.EventArgs e) {
      txtChanNum1.SelectAll();
    }

    private void txtChanNum2_Enter(object sender, System.EventArgs e) {
      txtChanNum2.SelectAll();
    }

    private void txtChanNum3_Enter(object sender, System.EventArgs e) {
      txtChanNum3.SelectAll();
    }

    private void txtChanNum4_Enter(object sender, System.EventArgs e) {
      txtChanNum4.SelectAll();
    }

    private void txtChanNum1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      txtChanNum1.SelectAll();
    }

    private void txtChanNum2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      txtChanNum2.SelectAll();
    }

    private void txtChanNum3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      txtChanNum3.SelectAll();
    }

    private void txtChanNum4_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      txtChanNum4.SelectAll();
    }

    /// <summary>
    /// Builds the cue-device list from waveOut devices and then wasapi devices, with the spec as
    /// Value and a tagged name as Text; realtime specs are not listed here. The data source and
    /// member are cleared before the new table is assigned.
    /// </summary>
    private void PopulateCueDevices() {
      cmbCueDevice.DataSource = null;
      cmbCueDevice.DataMember = "";

      DataTable dt = new DataTable("CueDeviceList");
      dt.Columns.Add("Value", typeof(string));
      dt.Columns.Add("Text", typeof(string));

      Tools.Enumerate();
      for (int i = 0; i < Tools.WaveOutDevices.Count; i++) {
        string deviceName = (string)Tools.WaveOutDevices[i];
        string deviceSpec = Tools.MakeWaveOutSpec(deviceName);
        dt.Rows.Add(new object[] { deviceSpec, "[wo] " + deviceName });
      }

      Tools.WasapiDeviceInfo[] wasapiDevices = Tools.GetWasapiDevices().ToArray();
      for (int i = 0; i < wasapiDevices.Length; i++) {
        Tools.WasapiDeviceInfo deviceInfo = wasapiDevices[i];
        string deviceSpec = Tools.MakeWasapiSpec(deviceInfo.FriendlyName, deviceInfo.DeviceId);
        dt.Rows.Add(new object[] { deviceSpec, "[ws] " + deviceInfo.FriendlyName });
      }

      cmbCueDevice.DataSource = dt;
      cmbCueDevice.DisplayMember = "Text";
      cmbCueDevice.ValueMember = "Value";

      // The spec column is hidden, so the drop-down shows only the tagged names.
      cmbCueDevice.DisplayLayout.Bands[0].Columns["Value"].Hidden = true;
      cmbCueDevice.DisplayLayout.Bands[0].ColHeadersVisible = false;
      cmbCueDevice.DisplayLayout.Bands[0].Columns["Text"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
      cmbCueDevice.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
      cmbCueDevice.DropDownWidth = 300;
    }

    /// <summary>
    /// Selects the saved cue spec. If the current devices do not include it, a row labelled with
    /// the saved spec is inserted at the top, so the setting still shows and UpdateData writes it
    /// back unchanged. An empty saved value leaves the combo untouched.
    /// </summary>
    private void LoadCueDeviceSetting() {
      EnsureAudioStringColumns();
      object savedValue = dsSettings.Audio.Rows[0]["CuerDeviceName"];
      string savedName = savedValue == null || savedValue == DBNull.Value ? "" : savedValue.ToString();
      if (string.IsNullOrEmpty(savedName))
        return;
      DataTable dt = (DataTable)cmbCueDevice.DataSource;
      bool exists = false;
      foreach (DataRow row in dt.Rows) {
        exists = exists || string.Equals(row["Value"].ToString(), savedName, StringComparison.Ordinal);
      }

      if (!exists) {
        DataRow missingRow = dt.NewRow();
        missingRow["Value"] = savedName;
        missingRow["Text"] = "[spremljeno] " + savedName;
        dt.Rows.InsertAt(missingRow, 0);
      }

      cmbCueDevice.Value = savedName;
    }

    /// <summary>
    /// Stores the combo's spec in CuerDeviceName after the base class update; with no selection it
    /// stores "".
    /// </summary>
    public override void UpdateData() {
      base.UpdateData();

      EnsureAudioStringColumns();
      string cueValue = "";
      if (cmbCueDevice.Value != null) {
        cueValue = cmbCueDevice.Value.ToString();
      }
      dsSettings.Audio.Rows[0]["CuerDeviceName"] = cueValue;
    }
  }
}
