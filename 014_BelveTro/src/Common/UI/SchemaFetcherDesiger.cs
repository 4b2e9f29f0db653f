/*
 * Adds a design-time verb to a control that replaces the tables and columns of a DataSet on the
 * host form with the schema a SqlCommand returns. DoFetchSchema lists the form container's
 * SqlCommand and DataSet components by site name in SchemaFetcherForm, and after OK finds the
 * chosen ones again by those names. It then fills a scratch DataSet's schema through a
 * SqlDataAdapter and destroys the old sited tables and columns through the designer host. Finally
 * it recreates each table and column as designer components, copying selected properties with the
 * CopyProperties overloads.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Data.SqlClient;

namespace BelveTro.Common.UI
{
	internal class SchemaFetcherDesiger : ControlDesigner
	{
		public SchemaFetcherDesiger()
		{
		}

		public override DesignerVerbCollection Verbs 
		{
			get
			{
				// A new collection is built on every read, and its single verb runs DoFetchSchema.
				return new DesignerVerbCollection(new DesignerVerb[]{new DesignerVerb("Fetch schema for dataset", new EventHandler(DoFetchSchema))});
			}
		}

		public void DoFetchSchema(object Sender, EventArgs e)
		{
			SchemaFetcherForm scf = new SchemaFetcherForm();
			Form host = this.Control.FindForm();
			// When the control is not placed on a form, the verb does nothing.
			if (host == null)
				return;
			ISite hostSite = host.Site;

			// Provjera da ima Dataseta i Commanda
			foreach (object o in hostSite.Container.Components)
			{
				if ((o as SqlCommand) != null)
				{
					scf.cbCommand.Items.Add(((SqlCommand)o).Site.Name);
				}
				if ((o as DataSet) != null)
				{
					scf.cbDataset.Items.Add(((DataSet)o).Site.Name);
				}
			}

			// Both lists need at least one entry. Index 0 is preselected so that the dialog opens
			// with a choice already made.
			if (scf.cbDataset.Items.Count > 0 && scf.cbCommand.Items.Count > 0)
			{
				scf.cbDataset.SelectedIndex = 0;
				scf.cbCommand.SelectedIndex = 0;
				if (scf.ShowDialog() == DialogResult.OK)
				{
					// pronaćemo stvarne se komponente
					SqlCommand selectedCommand = null;
					DataSet selectedDataset = null;

					foreach (object o in hostSite.Container.Components)
					{
						// Components are matched by site name, which is the same text shown in the
						// combo boxes. The loop stops once both have been found.
						if ((o as SqlCommand) != null && ((SqlCommand)o).Site.Name == scf.cbCommand.Text)
							selectedCommand = (SqlCommand)o;
						if ((o as DataSet) != null && ((DataSet)o).Site.Name == scf.cbDataset.Text)
							selectedDataset = (DataSet)o;
						if (selectedDataset != null && selectedCommand != null)
							break;
					}

					// Kreiranje instance podatkovnog adaptera
					SqlDataAdapter da = new SqlDataAdapter(selectedCommand);
					{
						// Kreiranje noveg dataseta
						DataSet newDataSet = new DataSet();

						// Dohvat sheme novog dataseta
						da.FillSchema(newDataSet, SchemaType.Source);
						{
							// Kopiranje sheme starog u novi
							IDesignerHost dh = (IDesignerHost)GetService(typeof(IDesignerHost));
							// Iterates snapshots of the tables and columns, because destroying a
							// component can change the collection it belongs to.
							foreach (DataTable oldTable in new ArrayList(selectedDataset.Tables))
							{
								foreach (DataColumn oldColumn in new ArrayList(oldTable.Columns))
									if (oldColumn.Site != null)
										dh.DestroyComponent(oldColumn);
								if (oldTable.Site != null)
									dh.DestroyComponent(oldTable);
							}
							// Clearing also drops any tables that had no site and so were not
							// destroyed above.
							selectedDataset.Tables.Clear();
								foreach (DataTable newTable in newDataSet.Tables)
								{
									// Creating the table through the designer host gives it a site
									// in the form's container, unlike the scratch tables in
									// newDataSet.
									DataTable dt = (DataTable)dh.CreateComponent(typeof(System.Data.DataTable));
									CopyProperties(newTable, dt);
									selectedDataset.Tables.Add(dt);

									foreach (DataColumn dc in newTable.Columns)
									{
										DataColumn dcc = (DataColumn)dh.CreateComponent(typeof(DataColumn));
										CopyProperties(dc, dcc);
										dt.Columns.Add(dcc);
									}
								}
						}
					}
				}
			}
			else
			{
				MessageBox.Show("Na formi trebaju biti barem jedan dataset i jedan command!", "Pogreška");
			}
		}

		private void CopyProperties(DataTable From, DataTable To)
		{
			To.TableName = From.TableName;
		}

		/// <summary>
		/// Only these five column properties carry over from the fetched schema to the designer
		/// column.
		/// </summary>
		private void CopyProperties(DataColumn From, DataColumn To)
		{
			To.Caption = From.Caption;
			To.DataType = From.DataType;
			To.MaxLength = From.MaxLength;
			To.Unique = From.Unique;
			To.ColumnName = From.ColumnName;
		}
	}
}
