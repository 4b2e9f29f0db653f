/*
 * Shows a panel where the user names up to four audio input channels, each in a text editor under
 * a banner image. BindControls ties each editor's Text to a channel-name column of the inherited
 * dsSettings. The Load handler lists recording devices into dsValues, then pre-fills each editor
 * with its saved name, or the matching device's name if that is empty. Editors with no matching
 * device are disabled.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.ControlPanel.Audio
{
    public class UlazniKanaliForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private PictureBox pictureBox8;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Editors channel1 to channel4 map to WaveInput Channel0Name to Channel3Name and to
        /// WaveInDevices rows 0 to 3, so each control number is one higher than its column and row
        /// index.
        /// </summary>
        private UltraTextEditor channel1;
        private UltraTextEditor channel2;
        private UltraTextEditor channel3;
        private UltraTextEditor channel4;

        public UlazniKanaliForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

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
            // Base disposal runs after the components container is released, and it runs whether
            // or not disposing is true.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UlazniKanaliForm));
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.channel1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.channel2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.channel3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.channel4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.channel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channel4)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            appearance8.BackColor = System.Drawing.Color.White;
            this.ultraGroupBox1.ContentAreaAppearance = appearance8;
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopCenter;
            this.ultraGroupBox1.Location = new System.Drawing.Point(4, 464);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(616, 72);
            // 
            // ultraLabel1
            // 
            appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.ultraLabel1.Appearance = appearance12;
            this.ultraLabel1.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraLabel1.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel1.Location = new System.Drawing.Point(8, 32);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(600, 40);
            this.ultraLabel1.TabIndex = 2;
            this.ultraLabel1.Text = "Svakom ulaznom kanalu dajte neko ime koje će vam dati do znanja što je na njega pr" +
    "iključeno kako bi kasnije mogli koristiti taj kanal.";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded7Square;
            this.ultraGroupBox2.Controls.Add(this.channel1);
            this.ultraGroupBox2.Controls.Add(this.pictureBox8);
            this.ultraGroupBox2.Controls.Add(this.channel2);
            this.ultraGroupBox2.Controls.Add(this.channel3);
            this.ultraGroupBox2.Controls.Add(this.channel4);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 36);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 380);
            this.ultraGroupBox2.TabIndex = 11;
            // 
            // channel1
            // 
            this.formatPainter.SetFormatType(this.channel1, null);
            this.channel1.Location = new System.Drawing.Point(32, 144);
            this.channel1.Name = "channel1";
            this.channel1.Size = new System.Drawing.Size(120, 21);
            this.channel1.TabIndex = 42;
            // 
            // pictureBox8
            // 
            this.pictureBox8.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox8.Image")));
            this.pictureBox8.Location = new System.Drawing.Point(29, 20);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(522, 119);
            this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox8.TabIndex = 41;
            this.pictureBox8.TabStop = false;
            // 
            // channel2
            // 
            this.formatPainter.SetFormatType(this.channel2, null);
            this.channel2.Location = new System.Drawing.Point(160, 144);
            this.channel2.Name = "channel2";
            this.channel2.Size = new System.Drawing.Size(120, 21);
            this.channel2.TabIndex = 42;
            // 
            // channel3
            // 
            this.formatPainter.SetFormatType(this.channel3, null);
            this.channel3.Location = new System.Drawing.Point(288, 144);
            this.channel3.Name = "channel3";
            this.channel3.Size = new System.Drawing.Size(120, 21);
            this.channel3.TabIndex = 42;
            // 
            // channel4
            // 
            this.formatPainter.SetFormatType(this.channel4, null);
            this.channel4.Location = new System.Drawing.Point(416, 144);
            this.channel4.Name = "channel4";
            this.channel4.Size = new System.Drawing.Size(120, 21);
            this.channel4.TabIndex = 42;
            // 
            // UlazniKanaliForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox2);
            this.Name = "UlazniKanaliForm";
            this.Text = "Audio - Kanali";
            this.Load += new System.EventHandler(this.UlazniKanaliForm_Load);
            this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.channel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channel4)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Adds a two-way binding from each editor's Text to a WaveInput column path in dsSettings.
		/// WinForms rejects a second binding on the same property, so this must run only once per
		/// form instance.
		/// </summary>
		public override void BindControls()
		{
			this.channel1.DataBindings.Add("Text", this.dsSettings, "WaveInput.Channel0Name");
			this.channel2.DataBindings.Add("Text", this.dsSettings, "WaveInput.Channel1Name");
			this.channel3.DataBindings.Add("Text", this.dsSettings, "WaveInput.Channel2Name");
			this.channel4.DataBindings.Add("Text", this.dsSettings, "WaveInput.Channel3Name");
		}

		private void UlazniKanaliForm_Load(object sender, System.EventArgs e)
		{
			// Refills dsValues.WaveInDevices, so the counts below reflect the recording devices
			// present when the form loads. The rows merged in from an earlier visit are dropped
			// first, because EnumWaveInDevices only appends.
			this.dsValues.WaveInDevices.Clear();
			Tools.EnumWaveInDevices(this.dsValues);
			// i serves as both the device row index and the count threshold, so channel k is
			// filled only when more than k-1 devices exist. With two devices, channel1 and
			// channel2 get names, while channel3 and channel4 are disabled.
			int i = 0;
			if (this.dsValues.WaveInDevices.Count > i)
			{
				// Only row 0 of WaveInput is read. An empty saved name falls back to the device
				// name, so an unconfigured channel shows what is plugged in.
				if (this.dsSettings.WaveInput[0].Channel0Name != "")
				{
					this.channel1.Text = this.dsSettings.WaveInput[0].Channel0Name;
				}
				else
				{
					this.channel1.Text = this.dsValues.WaveInDevices[i].DeviceName;
				}
			}
			else
			{
				// The first two channels show "n/a" when no device exists.
				this.channel1.Text = "n/a";
				this.channel1.Enabled = false;
			}
			i++;
			if (this.dsValues.WaveInDevices.Count > i)
			{
				if (this.dsSettings.WaveInput[0].Channel1Name != "")
				{
					this.channel2.Text = this.dsSettings.WaveInput[0].Channel1Name;
				}
				else
				{
					this.channel2.Text = this.dsValues.WaveInDevices[i].DeviceName;
				}
			}
			else
			{
				this.channel2.Text = "n/a";
				this.channel2.Enabled = false;
			}
			i++;
			if (this.dsValues.WaveInDevices.Count > i)
			{
				if (this.dsSettings.WaveInput[0].Channel2Name != "")
				{
					this.channel3.Text = this.dsSettings.WaveInput[0].Channel2Name;
				}
				else
				{
					this.channel3.Text = this.dsValues.WaveInDevices[i].DeviceName;
				}
			}
			else
			{
				// Unlike the first two channels, the last two are cleared to empty text when no
				// device exists.
				this.channel3.Text = "";
				this.channel3.Enabled = false;
			}
			i++;
			if (this.dsValues.WaveInDevices.Count > i)
			{
				if (this.dsSettings.WaveInput[0].Channel3Name != "")
				{
					this.channel4.Text = this.dsSettings.WaveInput[0].Channel3Name;
				}
				else
				{
					this.channel4.Text = this.dsValues.WaveInDevices[i].DeviceName;
				}
			}
			else
			{
				this.channel4.Text = "";
				this.channel4.Enabled = false;
			}
		}
	}
}
