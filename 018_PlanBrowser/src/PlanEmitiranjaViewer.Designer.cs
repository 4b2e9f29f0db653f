namespace PlanBrowser {
    partial class PlanEmitiranjaViewer {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanEmitiranjaViewer));
            this.insideMover1 = new BelveTro.UI.InsideMover(this.components);
            this.cmdTerminiDown = new System.Windows.Forms.Button();
            this.cmdTerminiUp = new System.Windows.Forms.Button();
            this.timerShutDownCheck = new System.Windows.Forms.Timer(this.components);
            this.lblWarn = new System.Windows.Forms.Label();
            this.ultraLabel1 = new System.Windows.Forms.Label();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.cmdNow = new System.Windows.Forms.Button();
            this.cmdStopReset = new System.Windows.Forms.Button();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.osvjeziToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sakrijToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gasiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblRefreshing = new System.Windows.Forms.Label();
            this.blokContainer = new BlokContainer();
            this.terminContainer = new TerminContainer();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // insideMover1
            // 
            this.insideMover1.ControlToMove = this;
            // 
            // cmdTerminiDown
            // 
            this.cmdTerminiDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdTerminiDown.FlatAppearance.BorderSize = 0;
            this.cmdTerminiDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdTerminiDown.Location = new System.Drawing.Point(12, 470);
            this.cmdTerminiDown.Name = "cmdTerminiDown";
            this.cmdTerminiDown.Size = new System.Drawing.Size(65, 58);
            this.cmdTerminiDown.TabIndex = 0;
            this.cmdTerminiDown.UseVisualStyleBackColor = true;
            this.cmdTerminiDown.Click += new System.EventHandler(this.cmdTerminiDown_Click);
            // 
            // cmdTerminiUp
            // 
            this.cmdTerminiUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdTerminiUp.FlatAppearance.BorderSize = 0;
            this.cmdTerminiUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdTerminiUp.Location = new System.Drawing.Point(83, 470);
            this.cmdTerminiUp.Name = "cmdTerminiUp";
            this.cmdTerminiUp.Size = new System.Drawing.Size(65, 58);
            this.cmdTerminiUp.TabIndex = 1;
            this.cmdTerminiUp.UseVisualStyleBackColor = true;
            this.cmdTerminiUp.Click += new System.EventHandler(this.cmdTerminiUp_Click);
            // 
            // timerShutDownCheck
            // 
            this.timerShutDownCheck.Enabled = true;
            this.timerShutDownCheck.Interval = 1000;
            this.timerShutDownCheck.Tick += new System.EventHandler(this.timerShutDownCheck_Tick);
            // 
            // lblWarn
            // 
            this.lblWarn.AutoSize = true;
            this.lblWarn.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblWarn.ForeColor = System.Drawing.Color.DarkRed;
            this.lblWarn.Location = new System.Drawing.Point(717, 489);
            this.lblWarn.Name = "lblWarn";
            this.lblWarn.Size = new System.Drawing.Size(239, 27);
            this.lblWarn.TabIndex = 4;
            this.lblWarn.Text = "Nema plana emitiranja!";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.ForeColor = System.Drawing.Color.DarkRed;
            this.ultraLabel1.Location = new System.Drawing.Point(54, 28);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(106, 27);
            this.ultraLabel1.TabIndex = 5;
            this.ultraLabel1.Text = "FireAdder";
            this.ultraLabel1.Visible = false;
            // 
            // pbLogo
            // 
            this.pbLogo.Location = new System.Drawing.Point(857, 1);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLogo.Size = new System.Drawing.Size(165, 77);
            this.pbLogo.TabIndex = 7;
            this.pbLogo.TabStop = false;
            this.pbLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // cmdNow
            // 
            this.cmdNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdNow.FlatAppearance.BorderSize = 0;
            this.cmdNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdNow.Location = new System.Drawing.Point(154, 470);
            this.cmdNow.Name = "cmdNow";
            this.cmdNow.Size = new System.Drawing.Size(65, 58);
            this.cmdNow.TabIndex = 8;
            this.cmdNow.UseVisualStyleBackColor = true;
            this.cmdNow.Click += new System.EventHandler(this.cmdNow_Click);
            // 
            // cmdStopReset
            // 
            this.cmdStopReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdStopReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdStopReset.FlatAppearance.BorderSize = 0;
            this.cmdStopReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStopReset.Location = new System.Drawing.Point(225, 470);
            this.cmdStopReset.Name = "cmdStopReset";
            this.cmdStopReset.Size = new System.Drawing.Size(65, 58);
            this.cmdStopReset.TabIndex = 9;
            this.cmdStopReset.UseVisualStyleBackColor = true;
            this.cmdStopReset.Click += new System.EventHandler(this.cmdStopReset_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "FireAdder";
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.osvjeziToolStripMenuItem,
            this.sakrijToolStripMenuItem,
            this.gasiToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(121, 92);
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.startToolStripMenuItem.Text = "Pauza";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // osvjeziToolStripMenuItem
            // 
            this.osvjeziToolStripMenuItem.Name = "osvjeziToolStripMenuItem";
            this.osvjeziToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.osvjeziToolStripMenuItem.Text = "Osvježi";
            this.osvjeziToolStripMenuItem.Click += new System.EventHandler(this.osvjeziToolStripMenuItem_Click);
            // 
            // sakrijToolStripMenuItem
            // 
            this.sakrijToolStripMenuItem.Enabled = false;
            this.sakrijToolStripMenuItem.Name = "sakrijToolStripMenuItem";
            this.sakrijToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.sakrijToolStripMenuItem.Text = "Sakrij";
            this.sakrijToolStripMenuItem.Click += new System.EventHandler(this.sakrijToolStripMenuItem_Click);
            // 
            // gasiToolStripMenuItem
            // 
            this.gasiToolStripMenuItem.Name = "gasiToolStripMenuItem";
            this.gasiToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.gasiToolStripMenuItem.Text = "Zatvori";
            this.gasiToolStripMenuItem.Click += new System.EventHandler(this.gasiToolStripMenuItem_Click);
            // 
            // lblRefreshing
            // 
            this.lblRefreshing.AutoSize = true;
            this.lblRefreshing.BackColor = System.Drawing.Color.Transparent;
            this.lblRefreshing.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblRefreshing.ForeColor = System.Drawing.Color.DarkRed;
            this.lblRefreshing.Location = new System.Drawing.Point(712, 489);
            this.lblRefreshing.Name = "lblRefreshing";
            this.lblRefreshing.Size = new System.Drawing.Size(279, 25);
            this.lblRefreshing.TabIndex = 10;
            this.lblRefreshing.Text = "Učitavam nove podatke...";
            this.lblRefreshing.Visible = false;
            // 
            // blokContainer
            // 
            this.blokContainer.BackColor = System.Drawing.Color.Transparent;
            this.blokContainer.Location = new System.Drawing.Point(203, 83);
            this.blokContainer.Name = "blokContainer";
            this.blokContainer.Size = new System.Drawing.Size(819, 376);
            this.blokContainer.TabIndex = 3;
            // 
            // terminContainer
            // 
            this.terminContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.terminContainer.BackColor = System.Drawing.Color.Transparent;
            this.terminContainer.Location = new System.Drawing.Point(3, 83);
            this.terminContainer.Name = "terminContainer";
            this.terminContainer.Size = new System.Drawing.Size(200, 376);
            this.terminContainer.TabIndex = 2;
            // 
            // PlanEmitiranjaViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.BackgroundBitmap")));
            this.BottomBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.BottomBitmap")));
            this.BottomLeftBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.BottomLeftBitmap")));
            this.BottomRightBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.BottomRightBitmap")));
            this.ClientSize = new System.Drawing.Size(1024, 540);
            this.Controls.Add(this.lblRefreshing);
            this.Controls.Add(this.cmdStopReset);
            this.Controls.Add(this.cmdNow);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.blokContainer);
            this.Controls.Add(this.terminContainer);
            this.Controls.Add(this.cmdTerminiUp);
            this.Controls.Add(this.cmdTerminiDown);
            this.Controls.Add(this.lblWarn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LeftBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.LeftBitmap")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1024, 540);
            this.Name = "PlanEmitiranjaViewer";
            this.RightBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.RightBitmap")));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FireAdder - pregled reklama";
            this.TopBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.TopBitmap")));
            this.TopLeftBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.TopLeftBitmap")));
            this.TopRightBitmap = ((System.Drawing.Bitmap)(resources.GetObject("$this.TopRightBitmap")));
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.VisibleChanged += new System.EventHandler(this.PlanEmitiranjaViewer_VisibleChanged);
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BelveTro.UI.InsideMover insideMover1;
        private System.Windows.Forms.Button cmdTerminiDown;
        private System.Windows.Forms.Button cmdTerminiUp;
        private TerminContainer terminContainer;
        private BlokContainer blokContainer;
        private System.Windows.Forms.Timer timerShutDownCheck;
        private System.Windows.Forms.Label lblWarn;
        private System.Windows.Forms.Label ultraLabel1;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Button cmdNow;
        private System.Windows.Forms.Button cmdStopReset;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem osvjeziToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sakrijToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gasiToolStripMenuItem;
        private System.Windows.Forms.Label lblRefreshing;
    }
}
