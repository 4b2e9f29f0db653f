/*
 * A borderless form serves as a design surface for an async grid. It holds a SQL command, a
 * dataset and an UltraGrid whose DisplayLayout is set up in the designer, plus text boxes for
 * column names and filters. Through IAsyncGridLayout it exposes these values, and each property
 * reads its control when it is called, so the current text is always what callers get.
 * ColumnsSuitableForInteraction combines the grid's first band with HiddenColumns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BelveTro.Common.UI
{
    public class AsyncGridTemplate : System.Windows.Forms.Form, BelveTro.Common.UI.IAsyncGridLayout
	{
        public Infragistics.Win.UltraWinGrid.UltraGrid gridBrowseDjelo;
        private BelveTro.Common.UI.SchemaFetcher schemaFetcher1;
        protected System.Data.DataSet dataSet;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// The connection and command are protected so derived forms can replace them; the command
        /// is bound to this connection in InitializeComponent.
        /// </summary>
        protected System.Data.SqlClient.SqlConnection connection;
        protected System.Data.SqlClient.SqlCommand command;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        protected System.Windows.Forms.TextBox txtObjectID;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox1;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox2;
        protected System.Windows.Forms.TextBox txtSortColumn;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox3;
        protected System.Windows.Forms.TextBox txtUsageCount;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox4;
        protected System.Windows.Forms.TextBox txtWhereClause;
        private System.Windows.Forms.Label label6;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox5;
        protected System.Windows.Forms.TextBox txtSortColumns;
        private System.Windows.Forms.Label label7;
        protected System.Windows.Forms.TextBox txtSearchColumn;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private BelveTro.UI.RoundedGroupBox roundedGroupBox7;
        protected System.Windows.Forms.TextBox txtHiddenColumns;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips disposing it.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public AsyncGridTemplate()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance("UnDeletable", 8261829);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.gridBrowseDjelo = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dataSet = new System.Data.DataSet();
            this.connection = new System.Data.SqlClient.SqlConnection();
            this.command = new System.Data.SqlClient.SqlCommand();
            this.schemaFetcher1 = new BelveTro.Common.UI.SchemaFetcher();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtObjectID = new System.Windows.Forms.TextBox();
            this.roundedGroupBox1 = new BelveTro.UI.RoundedGroupBox();
            this.roundedGroupBox2 = new BelveTro.UI.RoundedGroupBox();
            this.txtSortColumn = new System.Windows.Forms.TextBox();
            this.roundedGroupBox3 = new BelveTro.UI.RoundedGroupBox();
            this.txtUsageCount = new System.Windows.Forms.TextBox();
            this.roundedGroupBox4 = new BelveTro.UI.RoundedGroupBox();
            this.txtWhereClause = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.roundedGroupBox5 = new BelveTro.UI.RoundedGroupBox();
            this.txtSortColumns = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtSearchColumn = new System.Windows.Forms.TextBox();
            this.roundedGroupBox6 = new BelveTro.UI.RoundedGroupBox();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.roundedGroupBox7 = new BelveTro.UI.RoundedGroupBox();
            this.txtHiddenColumns = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridBrowseDjelo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            this.roundedGroupBox1.SuspendLayout();
            this.roundedGroupBox2.SuspendLayout();
            this.roundedGroupBox3.SuspendLayout();
            this.roundedGroupBox4.SuspendLayout();
            this.roundedGroupBox5.SuspendLayout();
            this.roundedGroupBox6.SuspendLayout();
            this.roundedGroupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridBrowseDjelo
            // 
            this.gridBrowseDjelo.Cursor = System.Windows.Forms.Cursors.Default;
            appearance.ForeColor = System.Drawing.Color.Gray;
            this.gridBrowseDjelo.DisplayLayout.Appearances.Add(appearance);
            this.gridBrowseDjelo.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridBrowseDjelo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridBrowseDjelo.Location = new System.Drawing.Point(4, 40);
            this.gridBrowseDjelo.Name = "gridBrowseDjelo";
            this.gridBrowseDjelo.Size = new System.Drawing.Size(728, 112);
            this.gridBrowseDjelo.TabIndex = 9;
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "NewDataSet";
            this.dataSet.Locale = new System.Globalization.CultureInfo("hr-HR");
            // 
            // connection
            // 
            this.connection.ConnectionString = "workstation id=devhost.example;packet size=4096;user id=sa;data source=devhost.example;per" +
                "sist security info=False;initial catalog=FireStatZamp";
            this.connection.FireInfoMessageEventOnUserErrors = false;
            // 
            // command
            // 
            this.command.CommandText = "SELECT zamp_DJELA.DjeloID, zamp_DJELA.NazivDjela, zamp_DJELA.Trajanje, zamp_DJELA." +
                "Zanr, zamp_IZDANJA.Naziv FROM zamp_DJELA INNER JOIN zamp_IZDANJA ON zamp_DJELA.I" +
                "zdanjeID = zamp_IZDANJA.IzdanjeID";
            this.command.Connection = this.connection;
            // 
            // schemaFetcher1
            // 
            this.schemaFetcher1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.schemaFetcher1.Location = new System.Drawing.Point(4, 260);
            this.schemaFetcher1.Name = "schemaFetcher1";
            this.schemaFetcher1.Size = new System.Drawing.Size(136, 60);
            this.schemaFetcher1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 160);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "1. postavi sql connection string kak treba";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 180);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(288, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "2. napravi kveri u sql commandu";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 200);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(288, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "3. schema fetcherom pokupi shemu i stavi je u dataset";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 220);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(288, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "4. zabindaj dataset na grid";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(4, 240);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(288, 16);
            this.label5.TabIndex = 7;
            this.label5.Text = "5. dizajniraj grid kak te volja";
            // 
            // ultraLabel1
            // 
            appearance2.BackColor = System.Drawing.Color.Red;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance2.ForeColor = System.Drawing.Color.Blue;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance2;
            this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraLabel1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(736, 36);
            this.ultraLabel1.TabIndex = 8;
            this.ultraLabel1.Text = "Forma za dizajniranje AsyncGrid-a.  Nije za upotrebu u programu!";
            // 
            // txtObjectID
            // 
            this.txtObjectID.Location = new System.Drawing.Point(8, 20);
            this.txtObjectID.Name = "txtObjectID";
            this.txtObjectID.Size = new System.Drawing.Size(100, 21);
            this.txtObjectID.TabIndex = 10;
            this.txtObjectID.Text = "ObjectID";
            // 
            // roundedGroupBox1
            // 
            this.roundedGroupBox1.Controls.Add(this.txtObjectID);
            this.roundedGroupBox1.FilletRadius = 8;
            this.roundedGroupBox1.Location = new System.Drawing.Point(300, 156);
            this.roundedGroupBox1.Name = "roundedGroupBox1";
            this.roundedGroupBox1.Size = new System.Drawing.Size(120, 52);
            this.roundedGroupBox1.TabIndex = 11;
            this.roundedGroupBox1.TabStop = false;
            this.roundedGroupBox1.Text = "Naziv ID kolone";
            // 
            // roundedGroupBox2
            // 
            this.roundedGroupBox2.Controls.Add(this.txtSortColumn);
            this.roundedGroupBox2.FilletRadius = 8;
            this.roundedGroupBox2.Location = new System.Drawing.Point(300, 208);
            this.roundedGroupBox2.Name = "roundedGroupBox2";
            this.roundedGroupBox2.Size = new System.Drawing.Size(120, 52);
            this.roundedGroupBox2.TabIndex = 12;
            this.roundedGroupBox2.TabStop = false;
            this.roundedGroupBox2.Text = "Naziv sort kolone";
            // 
            // txtSortColumn
            // 
            this.txtSortColumn.Location = new System.Drawing.Point(8, 20);
            this.txtSortColumn.Name = "txtSortColumn";
            this.txtSortColumn.Size = new System.Drawing.Size(100, 21);
            this.txtSortColumn.TabIndex = 10;
            this.txtSortColumn.Text = "ObjectID";
            // 
            // roundedGroupBox3
            // 
            this.roundedGroupBox3.Controls.Add(this.txtUsageCount);
            this.roundedGroupBox3.FilletRadius = 8;
            this.roundedGroupBox3.Location = new System.Drawing.Point(428, 156);
            this.roundedGroupBox3.Name = "roundedGroupBox3";
            this.roundedGroupBox3.Size = new System.Drawing.Size(156, 52);
            this.roundedGroupBox3.TabIndex = 13;
            this.roundedGroupBox3.TabStop = false;
            this.roundedGroupBox3.Text = "Naziv UsageCount kolone";
            // 
            // txtUsageCount
            // 
            this.txtUsageCount.Location = new System.Drawing.Point(8, 20);
            this.txtUsageCount.Name = "txtUsageCount";
            this.txtUsageCount.Size = new System.Drawing.Size(136, 21);
            this.txtUsageCount.TabIndex = 10;
            // 
            // roundedGroupBox4
            // 
            this.roundedGroupBox4.Controls.Add(this.txtWhereClause);
            this.roundedGroupBox4.FilletRadius = 8;
            this.roundedGroupBox4.Location = new System.Drawing.Point(432, 212);
            this.roundedGroupBox4.Name = "roundedGroupBox4";
            this.roundedGroupBox4.Size = new System.Drawing.Size(156, 52);
            this.roundedGroupBox4.TabIndex = 14;
            this.roundedGroupBox4.TabStop = false;
            this.roundedGroupBox4.Text = "WHERE clause";
            // 
            // txtWhereClause
            // 
            this.txtWhereClause.Location = new System.Drawing.Point(8, 20);
            this.txtWhereClause.Name = "txtWhereClause";
            this.txtWhereClause.Size = new System.Drawing.Size(136, 21);
            this.txtWhereClause.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(596, 212);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(140, 44);
            this.label6.TabIndex = 15;
            this.label6.Text = "npr. \"abc = \'test\'\" ili \"abc LIKE \'t\'\" ili \"abc = \'test\'; bcd LIKE \'t\'\"";
            // 
            // roundedGroupBox5
            // 
            this.roundedGroupBox5.Controls.Add(this.txtSortColumns);
            this.roundedGroupBox5.FilletRadius = 8;
            this.roundedGroupBox5.Location = new System.Drawing.Point(304, 268);
            this.roundedGroupBox5.Name = "roundedGroupBox5";
            this.roundedGroupBox5.Size = new System.Drawing.Size(284, 56);
            this.roundedGroupBox5.TabIndex = 17;
            this.roundedGroupBox5.TabStop = false;
            this.roundedGroupBox5.Text = "Dozvoljene sort kolone";
            // 
            // txtSortColumns
            // 
            this.txtSortColumns.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtSortColumns.Location = new System.Drawing.Point(8, 24);
            this.txtSortColumns.Name = "txtSortColumns";
            this.txtSortColumns.Size = new System.Drawing.Size(264, 21);
            this.txtSortColumns.TabIndex = 16;
            this.txtSortColumns.Text = "kolonaA; kolonaB";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(592, 276);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(140, 60);
            this.label7.TabIndex = 18;
            this.label7.Text = "kolonaA; kolonaB; vidljivaKolona=sortKolona  sort kolona je tada skroz nevidljiva";
            // 
            // txtSearchColumn
            // 
            this.txtSearchColumn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.txtSearchColumn.Location = new System.Drawing.Point(8, 20);
            this.txtSearchColumn.Name = "txtSearchColumn";
            this.txtSearchColumn.Size = new System.Drawing.Size(100, 21);
            this.txtSearchColumn.TabIndex = 10;
            // 
            // roundedGroupBox6
            // 
            this.roundedGroupBox6.Controls.Add(this.txtSearchColumn);
            this.roundedGroupBox6.FilletRadius = 8;
            this.roundedGroupBox6.Location = new System.Drawing.Point(300, 330);
            this.roundedGroupBox6.Name = "roundedGroupBox6";
            this.roundedGroupBox6.Size = new System.Drawing.Size(120, 52);
            this.roundedGroupBox6.TabIndex = 19;
            this.roundedGroupBox6.TabStop = false;
            this.roundedGroupBox6.Text = "Naziv search  kolone ";
            // 
            // ultraLabel2
            // 
            appearance3.ForeColor = System.Drawing.Color.Red;
            this.ultraLabel2.Appearance = appearance3;
            this.ultraLabel2.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel2.Location = new System.Drawing.Point(277, 339);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(17, 18);
            this.ultraLabel2.TabIndex = 20;
            this.ultraLabel2.Text = "*";
            // 
            // ultraLabel3
            // 
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraLabel3.Appearance = appearance4;
            this.ultraLabel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ultraLabel3.Location = new System.Drawing.Point(440, 339);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(252, 18);
            this.ultraLabel3.TabIndex = 21;
            this.ultraLabel3.Text = "Ako želiš koristiti tražilicu unesi naziv kolone!";
            // 
            // roundedGroupBox7
            // 
            this.roundedGroupBox7.Controls.Add(this.txtHiddenColumns);
            this.roundedGroupBox7.FilletRadius = 8;
            this.roundedGroupBox7.Location = new System.Drawing.Point(300, 388);
            this.roundedGroupBox7.Name = "roundedGroupBox7";
            this.roundedGroupBox7.Size = new System.Drawing.Size(284, 56);
            this.roundedGroupBox7.TabIndex = 22;
            this.roundedGroupBox7.TabStop = false;
            this.roundedGroupBox7.Text = "Kolone je ne smije na lice dana ni pod razno";
            // 
            // txtHiddenColumns
            // 
            this.txtHiddenColumns.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtHiddenColumns.Location = new System.Drawing.Point(8, 24);
            this.txtHiddenColumns.Name = "txtHiddenColumns";
            this.txtHiddenColumns.Size = new System.Drawing.Size(264, 21);
            this.txtHiddenColumns.TabIndex = 16;
            // 
            // AsyncGridTemplate
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(736, 462);
            this.Controls.Add(this.roundedGroupBox7);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.roundedGroupBox6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.roundedGroupBox5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.roundedGroupBox4);
            this.Controls.Add(this.roundedGroupBox3);
            this.Controls.Add(this.roundedGroupBox2);
            this.Controls.Add(this.roundedGroupBox1);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.schemaFetcher1);
            this.Controls.Add(this.gridBrowseDjelo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(656, 256);
            this.Name = "AsyncGridTemplate";
            this.Text = "frmTemplate1";
            ((System.ComponentModel.ISupportInitialize)(this.gridBrowseDjelo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            this.roundedGroupBox1.ResumeLayout(false);
            this.roundedGroupBox1.PerformLayout();
            this.roundedGroupBox2.ResumeLayout(false);
            this.roundedGroupBox2.PerformLayout();
            this.roundedGroupBox3.ResumeLayout(false);
            this.roundedGroupBox3.PerformLayout();
            this.roundedGroupBox4.ResumeLayout(false);
            this.roundedGroupBox4.PerformLayout();
            this.roundedGroupBox5.ResumeLayout(false);
            this.roundedGroupBox5.PerformLayout();
            this.roundedGroupBox6.ResumeLayout(false);
            this.roundedGroupBox6.PerformLayout();
            this.roundedGroupBox7.ResumeLayout(false);
            this.roundedGroupBox7.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion


        #region IAsyncGridLayout Members

        public string Query { get { return command.CommandText; } }
        /// <summary>
        /// This returns the grid's live layout object, so consumers get the appearance and
        /// multi-column header sorting set up here.
        /// </summary>
        public Infragistics.Win.UltraWinGrid.UltraGridLayout GridLayout { get { return gridBrowseDjelo.DisplayLayout; } }
        public string IDColumn { get {return txtObjectID.Text; } }
        public string SortColumn { get { return txtSortColumn.Text;} }
        public string UsageCountColumn { get {return txtUsageCount.Text; } }
        /// <summary>
        /// WhereClause is the only settable property; assigning it overwrites the text box.
        /// </summary>
        public string WhereClause { get {return txtWhereClause.Text; } set { txtWhereClause.Text = value; } }
        public string SortColumns { get {return txtSortColumns.Text; } }
        public string SearchColumn { get {
                                            // This tests the plural sort-columns box, not
                                            // txtSortColumn. For example, if txtSortColumns is
                                            // empty and txtSortColumn is "ObjectID", the result is
                                            // "ObjectID". With the designer text in
                                            // txtSortColumns, it returns txtSearchColumn, which
                                            // starts empty.
                                            if (txtSortColumns.Text == "")
                                                return txtSortColumn.Text;
                                            return txtSearchColumn.Text; 
                                        } }
        public string[] HiddenColumns {
                                        // The text is split on ';' without trimming, so "a; b"
                                        // gives "a" and " b". Empty text gives one empty string.
                                        get { return txtHiddenColumns.Text.Split(new char[]{';'}); }
        }

        public string[] ColumnsSuitableForInteraction {
            get {
                System.Collections.Generic.List<string> func_Result = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> hiddenColumns = new System.Collections.Generic.List<string>();
                hiddenColumns.AddRange(HiddenColumns);
                // Only band 0 is checked; if the grid has no bands, for example because it was
                // never bound, the result is an empty array.
                if(gridBrowseDjelo.DisplayLayout.Bands.Count > 0)
                    foreach(Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn in  gridBrowseDjelo.DisplayLayout.Bands[0].Columns) { 
                        // Keys are matched exactly and case-sensitively, so a hidden name with a
                        // leading space left by the split does not exclude its column.
                        if(hiddenColumns.IndexOf(ultraGridColumn.Key) == -1)
                            func_Result.Add(ultraGridColumn.Key);
                    }
                return func_Result.ToArray();
            }
        }

        #endregion

    }
}
