/*
 * Edits the single-row "Pool" settings table in dsSettings through one checkbox and three text
 * boxes. BindControls reads each column into the controls and records what it showed; UpdateData
 * compares the controls with those records and writes only the fields that differ, creating the
 * table, row and columns first if needed. Text is turned into stored integers by ParsePoolValue,
 * where -1 stands for the default. BindControls should run before UpdateData, since unset
 * snapshots make every text box count as changed.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace BelveTro.ControlPanel.Audio
{
    public partial class PoolForm : PanelBaseForm
    {
        // Columns: Enabled, MaxMB, MaxRamPercent, ListItems. -1 = default.
        private const string TableName = "Pool";
        private static readonly string[] Columns = { "Enabled", "MaxMB", "MaxRamPercent", "ListItems" };

        private bool shownEnabled;
        private string shownMaxMB;
        private string shownMaxRamPercent;
        private string shownListItems;

        public PoolForm()
            : base()
        {
            InitializeComponent();
        }

        public override void BindControls()
        {
            int enabled = ReadValue("Enabled");
            // A stored -1 (default) shows as checked, so a missing setting appears enabled.
            cbEnabled.Checked = enabled == 1 || enabled == -1;
            txtMaxMB.Text = ReadValue("MaxMB").ToString();
            txtMaxRamPercent.Text = ReadValue("MaxRamPercent").ToString();
            txtListItems.Text = ReadValue("ListItems").ToString();

            // These snapshots keep untouched fields as stored; an unchanged -1 for Enabled is not
            // rewritten as 1.
            shownEnabled = cbEnabled.Checked;
            shownMaxMB = txtMaxMB.Text;
            shownMaxRamPercent = txtMaxRamPercent.Text;
            shownListItems = txtListItems.Text;
        }

        /// <summary>
        /// Returns -1 when the table, its first row or the column is missing, or the cell is null.
        /// </summary>
        private int ReadValue(string column)
        {
            if (!dsSettings.Tables.Contains(TableName))
            {
                return -1;
            }

            DataTable table = dsSettings.Tables[TableName];
            if (table.Rows.Count == 0 || !table.Columns.Contains(column))
            {
                return -1;
            }

            object value = table.Rows[0][column];
            return value == DBNull.Value ? -1 : Convert.ToInt32(value);
        }

        /// <summary>
        /// Guarantees the table, row 0 and all four int columns exist, setting any null cell to -1
        /// so a newly added column holds the default.
        /// </summary>
        private DataTable EnsurePoolTable()
        {
            DataTable table;
            if (dsSettings.Tables.Contains(TableName))
            {
                table = dsSettings.Tables[TableName];
            }
            else
            {
                table = new DataTable(TableName);
                dsSettings.Tables.Add(table);
            }

            if (table.Rows.Count == 0)
            {
                table.Rows.Add(table.NewRow());
            }

            DataRow row = table.Rows[0];
            foreach (string column in Columns)
            {
                if (!table.Columns.Contains(column))
                {
                    table.Columns.Add(column, typeof(int));
                }

                if (row[column] == DBNull.Value)
                {
                    row[column] = -1;
                }
            }
            return table;
        }

        // Empty, negative or malformed input means default (-1); anything wider than
        // int (more than 10 digits) saturates at the column maximum.
        private static int ParsePoolValue(string text, int maximum)
        {
            string trimmed = text.Trim();
            if (trimmed.Length == 0 ||
                !Array.TrueForAll(trimmed.ToCharArray(), c => c >= '0' && c <= '9'))
            {
                return -1;
            }
            // Leading zeros are dropped so the length check counts significant digits; "000"
            // becomes empty and so maps to default.
            string digits = trimmed.TrimStart('0');
            if (digits.Length == 0)
            {
                return -1;
            }
            // Eleven or more significant digits always exceed int.MaxValue, so the result
            // saturates here instead of being parsed.
            if (digits.Length > 10)
            {
                return maximum;
            }

            // For example "150" with maximum 100 yields 100, and "9999999999" parses as long, then
            // clamps to int.MaxValue.
            return (int)Math.Min(long.Parse(digits), maximum);
        }

        public override void UpdateData()
        {
            base.UpdateData();

            bool enabledChanged = cbEnabled.Checked != shownEnabled;
            bool mbChanged = txtMaxMB.Text != shownMaxMB;
            bool percentChanged = txtMaxRamPercent.Text != shownMaxRamPercent;
            bool listChanged = txtListItems.Text != shownListItems;

            if (!enabledChanged && !mbChanged && !percentChanged && !listChanged)
            {
                // With nothing changed the dataset is left untouched, so no Pool table is created.
                return;
            }

            DataRow row = EnsurePoolTable().Rows[0];
            if (enabledChanged)
            {
                row["Enabled"] = cbEnabled.Checked ? 1 : 0;
            }
            if (mbChanged)
            {
                row["MaxMB"] = ParsePoolValue(txtMaxMB.Text, int.MaxValue);
            }
            if (percentChanged)
            {
                row["MaxRamPercent"] = ParsePoolValue(txtMaxRamPercent.Text, 100);
            }
            if (listChanged)
            {
                row["ListItems"] = ParsePoolValue(txtListItems.Text, int.MaxValue);
            }
        }
    }
}
