using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.Common.UI
{
    /// <summary>
    /// Kontrola za dizajner: njezin glagol "Fetch schema for dataset" (SchemaFetcherDesiger) puni
    /// DataSet na formi shemom koju vraća SqlCommand s forme. U radu samo pokazuje natpis.
    /// </summary>
    [Designer(typeof(SchemaFetcherDesiger))]
    public class SchemaFetcher : Label
    {
        public SchemaFetcher()
        {
            Text = "Dohvat sheme";
            BorderStyle = BorderStyle.FixedSingle;
            TextAlign = ContentAlignment.MiddleCenter;
        }
    }

    /// <summary>
    /// Izbor DataSeta i SqlCommanda za SchemaFetcherDesiger.
    /// </summary>
    internal class SchemaFetcherForm : Form
    {
        internal ComboBox cbDataset;
        internal ComboBox cbCommand;

        public SchemaFetcherForm()
        {
            Label lblDataset = new Label { Text = "Dataset:", Location = new Point(8, 12), AutoSize = true };
            Label lblCommand = new Label { Text = "Command:", Location = new Point(8, 44), AutoSize = true };
            cbDataset = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(80, 8), Width = 200 };
            cbCommand = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(80, 40), Width = 200 };
            Button cmdOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(124, 76) };
            Button cmdCancel = new Button { Text = "Odustani", DialogResult = DialogResult.Cancel, Location = new Point(205, 76) };
            Controls.AddRange(new Control[] { lblDataset, lblCommand, cbDataset, cbCommand, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(290, 110);
            Text = "Dohvat sheme";
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
