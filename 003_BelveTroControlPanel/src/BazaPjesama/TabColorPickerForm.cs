/*
 * Shows a palette snapshot as a modal grid of colour buttons with names underneath, and outlines
 * the button whose token equals the current one. The choice comes back in SelectedToken with
 * DialogResult.OK: a colour gives its token, and "Bez boje" gives an empty token. Odustani or
 * Escape closes with Cancel and leaves the token that was passed in. The window is sized from the
 * colour count, at six per row.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>
    /// Izbornik boje jezičca: paleta kao mreža tipki, a ime svake boje piše ispod.
    /// Odabir vraća token; prazan token je "Bez boje".
    /// </summary>
    internal sealed class TabColorPickerForm : Form
    {
        private const int Columns = 6;
        private const int CellWidth = 88;
        private const int CellHeight = 64;
        private const int Gutter = 12;
        private const int TopArea = 36;

        private static readonly Color SelectedBorder = Color.FromArgb(23, 105, 224);

        private readonly ToolTip toolTip = new ToolTip();

        public TabColorPickerForm(TabColorPaletteSnapshot palette, string currentToken)
        {
            // Starting from the current token means a cancelled dialog still reports the unchanged
            // value.
            SelectedToken = currentToken;
            Text = "Boja jezičca";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
                GraphicsUnit.Point, ((byte)(238)));

            // This is ceiling division: 13 colours give (13 + 5) / 6 = 3 rows, while 0 colours
            // give 0 rows and leave only the label and the two buttons.
            int rows = (palette.Colors.Count + Columns - 1) / Columns;
            int swatchBottom = TopArea + rows * CellHeight;
            // Width is 12 * 2 + 6 * 88 = 552. With 3 rows, swatchBottom is 36 + 192 = 228, and the
            // height is 228 + 12 + 26 + 12 = 278 for the button row and its gutters.
            ClientSize = new Size(Gutter * 2 + Columns * CellWidth, swatchBottom + Gutter + 26 + Gutter);

            Label info = new Label();
            info.Location = new Point(Gutter, Gutter);
            info.Size = new Size(Columns * CellWidth, 18);
            info.Text = "Trenutno: " + DescribeCurrent(palette, currentToken);
            info.TabIndex = 0;
            Controls.Add(info);

            for (int index = 0; index < palette.Colors.Count; index++)
            {
                TabColor color = palette.Colors[index];
                int column = index % Columns;
                int row = index / Columns;
                int cellLeft = Gutter + column * CellWidth;
                int cellTop = TopArea + row * CellHeight;
                // An empty current token matches no button, because Parse never keeps a blank
                // token.
                bool selected = color.Token == currentToken;

                Button swatch = new Button();
                swatch.FlatStyle = FlatStyle.Flat;
                swatch.FlatAppearance.BorderSize = selected ? 3 : 1;
                swatch.FlatAppearance.BorderColor = selected
                    ? SelectedBorder
                    : Color.FromArgb(160, 170, 185);
                swatch.BackColor = color.Swatch;
                swatch.UseVisualStyleBackColor = false;
                swatch.Location = new Point(cellLeft + 4, cellTop);
                swatch.Size = new Size(CellWidth - 8, 38);
                // The token rides on Tag so that Swatch_Click can return it without looking up the
                // palette.
                swatch.Tag = color.Token;
                // Swatches take 1 onward and labels 100 onward, so Tab moves through the colours
                // in grid order before the bottom buttons.
                swatch.TabIndex = 1 + index;
                swatch.Click += Swatch_Click;
                toolTip.SetToolTip(swatch, color.Name);
                Controls.Add(swatch);

                // Ime boje ispod uzorka.
                Label name = new Label();
                name.Text = color.Name;
                name.TextAlign = ContentAlignment.TopCenter;
                name.AutoEllipsis = true;
                name.Location = new Point(cellLeft, cellTop + 40);
                name.Size = new Size(CellWidth, 16);
                name.TabIndex = 100 + index;
                Controls.Add(name);
            }

            Button clear = new Button();
            clear.Text = "Bez boje";
            clear.Location = new Point(Gutter, swatchBottom + Gutter);
            clear.Size = new Size(100, 26);
            clear.TabIndex = 200;
            clear.Click += ClearButton_Click;
            Controls.Add(clear);

            Button cancel = new Button();
            cancel.Text = "Odustani";
            // Aligns Odustani with the grid's right edge: 12 + 528 - 94 = 446.
            cancel.Location = new Point(Gutter + Columns * CellWidth - 94, swatchBottom + Gutter);
            cancel.Size = new Size(94, 26);
            cancel.TabIndex = 201;
            cancel.DialogResult = DialogResult.Cancel;
            Controls.Add(cancel);
            CancelButton = cancel;
        }

        /// <summary>Odabrani token; prazno kad je izbor "Bez boje".</summary>
        public string SelectedToken { get; private set; }

        /// <summary>Naziv trenutno odabrane boje, prazan ili nepoznat token nije greška.</summary>
        public static string DescribeCurrent(TabColorPaletteSnapshot palette, string token)
        {
            // Expects a non-null token; an empty token means no colour is chosen.
            if (token.Length == 0)
            {
                return "bez boje (kao na sličici)";
            }
            TabColor found = palette.Find(token);
            // A token missing from the palette is shown as its raw value rather than treated as an
            // error.
            return found != null ? found.Name : "nepoznata boja (" + token + ")";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The tooltip is not in Controls, so it is disposed here together with the form.
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Swatch_Click(object sender, System.EventArgs e)
        {
            SelectedToken = (string)((Button)sender).Tag;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ClearButton_Click(object sender, System.EventArgs e)
        {
            // The empty token, returned with OK, tells "no colour" apart from Cancel, which keeps
            // the original token.
            SelectedToken = string.Empty;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
