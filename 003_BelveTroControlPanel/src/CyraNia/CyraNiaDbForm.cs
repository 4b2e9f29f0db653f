/*
 * Edits the CyraNia connection and logging settings: each editor is bound to a column of the
 * CyraNia table in dsSettings. From the server, database, user and password boxes the form builds
 * a SQL Server connection string and stores it in ConnString.Value. This happens once when the
 * form is first shown and again on each click of btnTest, which then also calls
 * ConnString.Provjeri(true). Ticking the real-time checkbox disables the log folder editor.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.ControlPanel.CyraNia
{
    /// <summary>
    /// Settings page for the CyraNia database connection, real-time logging and the log folder.
    /// </summary>
    public class CyraNiaDbForm : PanelBaseForm
    {
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox8;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor cbRealtimeUpdate;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDatabase;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtUserID;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPassword;
        private Infragistics.Win.Misc.UltraLabel lab1;
        private Infragistics.Win.Misc.UltraLabel lab2;
        private Infragistics.Win.Misc.UltraLabel lab3;
        private Infragistics.Win.Misc.UltraLabel lab4;
        private Infragistics.Win.Misc.UltraLabel q1;
        private Infragistics.Win.Misc.UltraLabel q2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraLabel lab5;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMapaLog;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox7;
        private Infragistics.Win.Misc.UltraButton btnTest;
        private System.ComponentModel.IContainer components;

        public CyraNiaDbForm()
        {
            InitializeComponent();
            // Shown fires once, on first display, so ConnString.Value starts out matching whatever
            // the text boxes hold at that moment rather than staying unset until the button is
            // clicked.
            this.Shown += new EventHandler(CyraNiaDbForm_Shown);
        }

        private void CyraNiaDbForm_Shown(object sender, EventArgs e)
        {
            // Same building steps as btnTest_Click; change both together so the string stored on
            // show and the one tested agree.
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = txtServer.Text;
            csb.InitialCatalog = txtDatabase.Text;
            // An empty user ID selects Windows authentication and leaves the password box unused.
            // For example, server "srv", database "db" and no user give "Data Source=srv;Initial
            // Catalog=db;Integrated Security=True".
            if (txtUserID.Text != "")
            {
                csb.UserID = txtUserID.Text;
                csb.Password = txtPassword.Text;
                csb.IntegratedSecurity = false;
            }
            else
                csb.IntegratedSecurity = true;

            // The builder's ToString output, not the raw box texts, is what ConnString receives.
            ConnString.Value = csb.ToString();
        
        }

        #region Component Designer generated code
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbRealtimeUpdate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox8 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lab1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lab2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtDatabase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.q1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lab3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtUserID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lab4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.q2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lab5 = new Infragistics.Win.Misc.UltraLabel();
            this.txtMapaLog = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox7 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnTest = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).BeginInit();
            this.ultraGroupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).BeginInit();
            this.ultraGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMapaLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).BeginInit();
            this.ultraGroupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "";
            // 
            // ultraGroupBox1
            // 
            appearance84.BackColor = System.Drawing.Color.White;
            this.ultraGroupBox1.ContentAreaAppearance = appearance84;
            this.ultraGroupBox1.Controls.Add(this.q1);
            this.ultraGroupBox1.Controls.Add(this.q2);
            this.ultraGroupBox1.Location = new System.Drawing.Point(4, 444);
            this.ultraGroupBox1.Size = new System.Drawing.Size(616, 92);
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox4.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorderSolid;
            this.ultraGroupBox4.Controls.Add(this.cbRealtimeUpdate);
            this.ultraGroupBox4.Location = new System.Drawing.Point(0, 40);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(624, 40);
            this.ultraGroupBox4.TabIndex = 15;
            // 
            // cbRealtimeUpdate
            // 
            appearance3.FontData.SizeInPoints = 10F;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.cbRealtimeUpdate.Appearance = appearance3;
            this.cbRealtimeUpdate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRealtimeUpdate.Location = new System.Drawing.Point(64, 8);
            this.cbRealtimeUpdate.Name = "cbRealtimeUpdate";
            this.cbRealtimeUpdate.Size = new System.Drawing.Size(224, 20);
            this.cbRealtimeUpdate.TabIndex = 0;
            this.cbRealtimeUpdate.Text = "Ažuriranje u realnom vremenu";
            this.cbRealtimeUpdate.CheckedChanged += new System.EventHandler(this.cbRealtimeUpdate_CheckedChanged);
            // 
            // ultraGroupBox8
            // 
            this.ultraGroupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox8.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox8.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorderSolid;
            this.ultraGroupBox8.Controls.Add(this.lab1);
            this.ultraGroupBox8.Controls.Add(this.txtServer);
            this.ultraGroupBox8.Location = new System.Drawing.Point(0, 72);
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Size = new System.Drawing.Size(624, 40);
            this.ultraGroupBox8.TabIndex = 64;
            // 
            // lab1
            // 
            appearance85.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance85.TextVAlignAsString = "Middle";
            this.lab1.Appearance = appearance85;
            this.lab1.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lab1.Location = new System.Drawing.Point(64, 12);
            this.lab1.Name = "lab1";
            this.lab1.Size = new System.Drawing.Size(208, 16);
            this.lab1.TabIndex = 63;
            this.lab1.Text = "Naziv servera:";
            // 
            // txtServer
            // 
            this.txtServer.AutoSize = true;
            this.txtServer.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtServer, null);
            this.txtServer.Location = new System.Drawing.Point(272, 8);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(260, 24);
            this.txtServer.TabIndex = 64;
            this.txtServer.Text = "2";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorderSolid;
            this.ultraGroupBox2.Controls.Add(this.lab2);
            this.ultraGroupBox2.Controls.Add(this.txtDatabase);
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 108);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(624, 40);
            this.ultraGroupBox2.TabIndex = 65;
            // 
            // lab2
            // 
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance1.TextVAlignAsString = "Middle";
            this.lab2.Appearance = appearance1;
            this.lab2.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lab2.Location = new System.Drawing.Point(64, 12);
            this.lab2.Name = "lab2";
            this.lab2.Size = new System.Drawing.Size(192, 16);
            this.lab2.TabIndex = 65;
            this.lab2.Text = "Naziv baze podataka:";
            // 
            // txtDatabase
            // 
            this.txtDatabase.AutoSize = true;
            this.txtDatabase.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtDatabase, null);
            this.txtDatabase.Location = new System.Drawing.Point(272, 8);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(260, 24);
            this.txtDatabase.TabIndex = 66;
            this.txtDatabase.Text = "4";
            // 
            // q1
            // 
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.q1.Appearance = appearance2;
            this.q1.BackColorInternal = System.Drawing.Color.Transparent;
            this.q1.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.q1.Location = new System.Drawing.Point(8, 32);
            this.q1.Name = "q1";
            this.q1.Size = new System.Drawing.Size(600, 36);
            this.q1.TabIndex = 3;
            this.q1.Text = "Ukoliko imate CyraNia, OnAir modul je u stanju u realnom vremenu registrirati koje" +
                " su reklame odsvirane direktno u CyraNia bazu podataka.";
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox5.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorderSolid;
            this.ultraGroupBox5.Controls.Add(this.lab3);
            this.ultraGroupBox5.Controls.Add(this.txtUserID);
            this.ultraGroupBox5.Location = new System.Drawing.Point(0, 144);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(624, 40);
            this.ultraGroupBox5.TabIndex = 67;
            // 
            // lab3
            // 
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance5.TextVAlignAsString = "Middle";
            this.lab3.Appearance = appearance5;
            this.lab3.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lab3.Location = new System.Drawing.Point(64, 12);
            this.lab3.Name = "lab3";
            this.lab3.Size = new System.Drawing.Size(208, 16);
            this.lab3.TabIndex = 65;
            this.lab3.Text = "Korisnik:";
            // 
            // txtUserID
            // 
            this.txtUserID.AutoSize = true;
            this.txtUserID.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtUserID, null);
            this.txtUserID.Location = new System.Drawing.Point(272, 8);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(260, 24);
            this.txtUserID.TabIndex = 66;
            this.txtUserID.Text = "4";
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox6.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox6.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorderSolid;
            this.ultraGroupBox6.Controls.Add(this.lab4);
            this.ultraGroupBox6.Controls.Add(this.txtPassword);
            this.ultraGroupBox6.Location = new System.Drawing.Point(0, 180);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(624, 40);
            this.ultraGroupBox6.TabIndex = 68;
            // 
            // lab4
            // 
            appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance7.TextVAlignAsString = "Middle";
            this.lab4.Appearance = appearance7;
            this.lab4.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lab4.Location = new System.Drawing.Point(64, 12);
            this.lab4.Name = "lab4";
            this.lab4.Size = new System.Drawing.Size(208, 16);
            this.lab4.TabIndex = 65;
            this.lab4.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.AutoSize = true;
            this.txtPassword.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtPassword, null);
            this.txtPassword.Location = new System.Drawing.Point(272, 8);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(260, 24);
            this.txtPassword.TabIndex = 66;
            this.txtPassword.Text = "4";
            // 
            // q2
            // 
            appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            this.q2.Appearance = appearance12;
            this.q2.BackColorInternal = System.Drawing.Color.Transparent;
            this.q2.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.q2.Location = new System.Drawing.Point(8, 68);
            this.q2.Name = "q2";
            this.q2.Size = new System.Drawing.Size(600, 20);
            this.q2.TabIndex = 3;
            this.q2.Text = "Ovdje imate priliku podesiti parametre za spajanje na CyraNia bazu podataka.";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox3.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorderSolid;
            this.ultraGroupBox3.Controls.Add(this.lab5);
            this.ultraGroupBox3.Controls.Add(this.txtMapaLog);
            this.ultraGroupBox3.Location = new System.Drawing.Point(0, 252);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(624, 40);
            this.ultraGroupBox3.TabIndex = 72;
            // 
            // lab5
            // 
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(56)))), ((int)(((byte)(95)))));
            appearance8.TextVAlignAsString = "Middle";
            this.lab5.Appearance = appearance8;
            this.lab5.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lab5.Location = new System.Drawing.Point(64, 12);
            this.lab5.Name = "lab5";
            this.lab5.Size = new System.Drawing.Size(208, 16);
            this.lab5.TabIndex = 65;
            this.lab5.Text = "Mapa za logove:";
            // 
            // txtMapaLog
            // 
            this.txtMapaLog.AutoSize = true;
            this.txtMapaLog.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.txtMapaLog, null);
            this.txtMapaLog.Location = new System.Drawing.Point(272, 8);
            this.txtMapaLog.Name = "txtMapaLog";
            this.txtMapaLog.Size = new System.Drawing.Size(260, 24);
            this.txtMapaLog.TabIndex = 66;
            this.txtMapaLog.Text = "4";
            // 
            // ultraGroupBox7
            // 
            this.ultraGroupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox7.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraGroupBox7.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangleBorderSolid;
            this.ultraGroupBox7.Controls.Add(this.btnTest);
            this.ultraGroupBox7.Location = new System.Drawing.Point(0, 216);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(624, 40);
            this.ultraGroupBox7.TabIndex = 70;
            // 
            // btnTest
            // 
            this.btnTest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnTest.Font = new System.Drawing.Font("Myriad Web", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.formatPainter.SetFormatType(this.btnTest, null);
            this.btnTest.Location = new System.Drawing.Point(272, 10);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(72, 23);
            this.btnTest.TabIndex = 71;
            this.btnTest.Text = "Provjera";
            this.btnTest.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // CyraNiaDbForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(624, 544);
            this.Controls.Add(this.ultraGroupBox7);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.ultraGroupBox6);
            this.Controls.Add(this.ultraGroupBox5);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox8);
            this.Controls.Add(this.ultraGroupBox4);
            this.Name = "CyraNiaDbForm";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox4, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox8, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox5, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox6, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox3, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox7, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).EndInit();
            this.ultraGroupBox8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtUserID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
            this.ultraGroupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMapaLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).EndInit();
            this.ultraGroupBox7.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Each editor is bound to a column of the CyraNia table in dsSettings, so edits go straight
        /// back into the settings.
        /// </summary>
        public override void BindControls()
        {
            // Each path names a table and column in dsSettings as "CyraNia.Column", and the first
            // part must match that table's name.
            cbRealtimeUpdate.DataBindings.Add("Checked", dsSettings,
                                                "CyraNia.RealtimeUpdate");

            txtServer.DataBindings.Add("Text", dsSettings,
                                                "CyraNia.ServerName");

            txtDatabase.DataBindings.Add("Text", dsSettings,
                                                "CyraNia.Database");

            txtUserID.DataBindings.Add("Text", dsSettings,
                                                "CyraNia.UserID");

            txtPassword.DataBindings.Add("Text", dsSettings,
                                                "CyraNia.Password");

            txtMapaLog.DataBindings.Add("Text", dsSettings,
                                                "CyraNia.LogDir");

        }

        /// <summary>
        /// When the check state changes, including a change pushed in by the data binding, the log
        /// folder editor is disabled while real-time update is on and enabled while it is off.
        /// </summary>
        private void cbRealtimeUpdate_CheckedChanged(object sender, EventArgs e)
        {
            txtMapaLog.Enabled = !cbRealtimeUpdate.Checked;
        }

        /// <summary>
        /// The string is rebuilt from the current box texts, so edits made after the form was shown
        /// are the ones tested.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = txtServer.Text;
            csb.InitialCatalog = txtDatabase.Text;
            if (txtUserID.Text != "")
            {
                csb.UserID = txtUserID.Text;
                csb.Password = txtPassword.Text;
                csb.IntegratedSecurity = false;
            }
            else
                csb.IntegratedSecurity = true;

            ConnString.Value = csb.ToString();
            // Called after Value is assigned, so the check runs against the newly built string.
            ConnString.Provjeri(true);
        }
    }
}
