/*
 * Shows a modal dialog where the user filters a catalog of font-glyph icons by name and picks one,
 * or picks "no icon"; the result is returned through SelectedIconName. IconPickerForm rebuilds the
 * filtered list on each keystroke and hands it to IconGrid together with the name last picked, so
 * a selection survives filtering while it is still among the matches. The grid raises
 * SelectionChanged and ItemActivated, which the form turns into status text, the OK button's state
 * and closing the dialog. IconGrid lays items out in fixed 90×72 cells, in as many columns as fit,
 * and paints only the rows inside the clip rectangle at the current scroll offset. It also maps
 * mouse positions and arrow keys back to item indices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.ControlPanel.BazaPjesama
{
    /// <summary>
    /// Modalni odabir ikone s pretraživanjem po imenu.
    /// </summary>
    internal sealed class IconPickerForm : Form
    {
        private readonly MaterialIconCatalog catalog;
        private readonly TextBox searchBox;
        private readonly IconGrid grid;
        private readonly Label statusLabel;
        private readonly Button okButton;
        /// <summary>
        /// Tracks the grid's current pick while the dialog is open and is passed to SetItems on
        /// every filter. SelectedIconName changes only when the dialog is confirmed, so cancelling
        /// returns the name given to the constructor.
        /// </summary>
        private string selectedName;

        public IconPickerForm(MaterialIconCatalog catalog, string currentIconName)
        {
            this.catalog = catalog;
            this.selectedName = currentIconName;
            this.SelectedIconName = currentIconName;

            this.Text = "Ikona tipke";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            this.ClientSize = new Size(600, 472);

            Label searchLabel = new Label();
            searchLabel.Text = "Traži:";
            searchLabel.Location = new Point(12, 15);
            searchLabel.Size = new Size(44, 16);
            searchLabel.TabIndex = 0;

            this.searchBox = new TextBox();
            this.searchBox.Location = new Point(60, 12);
            this.searchBox.Size = new Size(528, 20);
            this.searchBox.TabIndex = 1;
            this.searchBox.TextChanged += new EventHandler(this.SearchBox_TextChanged);
            this.searchBox.KeyDown += new KeyEventHandler(this.SearchBox_KeyDown);

            this.grid = new IconGrid(catalog);
            this.grid.Location = new Point(12, 42);
            this.grid.Size = new Size(576, 360);
            this.grid.TabIndex = 2;
            this.grid.SelectionChanged += new EventHandler(this.Grid_SelectionChanged);
            this.grid.ItemActivated += new EventHandler(this.Grid_ItemActivated);

            this.statusLabel = new Label();
            this.statusLabel.Location = new Point(12, 408);
            this.statusLabel.Size = new Size(576, 18);
            this.statusLabel.TabIndex = 3;

            Button clearButton = new Button();
            clearButton.Text = "Bez ikone";
            clearButton.Location = new Point(12, 434);
            clearButton.Size = new Size(100, 26);
            clearButton.TabIndex = 4;
            clearButton.Click += new EventHandler(this.ClearButton_Click);

            this.okButton = new Button();
            this.okButton.Text = "U redu";
            this.okButton.Location = new Point(392, 434);
            this.okButton.Size = new Size(94, 26);
            this.okButton.TabIndex = 5;
            this.okButton.Click += new EventHandler(this.OkButton_Click);

            Button cancelButton = new Button();
            cancelButton.Text = "Odustani";
            cancelButton.Location = new Point(494, 434);
            cancelButton.Size = new Size(94, 26);
            cancelButton.TabIndex = 6;
            cancelButton.DialogResult = DialogResult.Cancel;

            this.Controls.Add(searchLabel);
            this.Controls.Add(this.searchBox);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(clearButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(cancelButton);
            // Enter triggers okButton and Escape triggers the cancel button, whose DialogResult
            // closes the dialog without touching SelectedIconName.
            this.AcceptButton = this.okButton;
            this.CancelButton = cancelButton;

            // The first fill uses the empty search text, which shows every icon and selects the
            // current one if the catalog has it.
            this.ApplyFilter();
        }

        /// <summary>
        /// Odabrano ime ikone; prazan tekst označava "bez ikone".
        /// </summary>
        public string SelectedIconName { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Scrolls the grid to the selection again once the dialog is on screen, then puts
            // focus in the search box so typing filters immediately.
            this.grid.ScrollToSelection();
            this.searchBox.Focus();
        }

        private void ApplyFilter()
        {
            // The text is trimmed and lower-cased, and the match is a case-insensitive substring
            // test, so "  Home " finds every name containing "home".
            string needle = this.searchBox.Text.Trim().ToLowerInvariant();
            List<MaterialIcon> matches = new List<MaterialIcon>();

            foreach (MaterialIcon icon in this.catalog.Icons)
            {
                if (needle.Length == 0 || icon.Name.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    matches.Add(icon);
                }
            }

            // SetItems reselects selectedName only when it is among the matches. Otherwise the
            // grid has no selection, and OK is disabled below.
            this.grid.SetItems(matches, this.selectedName);
            this.statusLabel.Text = matches.Count == 0
                ? "Nema ikone s tim imenom."
                : "Ikona: " + matches.Count + ". Odabrana: " + (this.selectedName.Length == 0 ? "bez ikone" : this.selectedName);
            this.okButton.Enabled = this.grid.SelectedIcon != null;
        }

        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            this.ApplyFilter();
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Down moves focus from the search box into the grid and selects the first match if
            // nothing is selected. Handled keeps the key from also acting in the text box.
            if (e.KeyCode == Keys.Down)
            {
                this.grid.Focus();
                this.grid.SelectFirstIfNone();
                e.Handled = true;
            }
        }

        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            MaterialIcon icon = this.grid.SelectedIcon;
            // A null selection leaves selectedName unchanged, so the earlier pick is reselected
            // when a later filter includes it again.
            if (icon != null)
            {
                this.selectedName = icon.Name;
                this.statusLabel.Text = "Odabrana: " + icon.Name;
            }
            this.okButton.Enabled = icon != null;
        }

        private void Grid_ItemActivated(object sender, EventArgs e)
        {
            // A double-click lands on the cell already selected by the preceding mouse-down, so
            // confirming through OkButton_Click returns that cell's name.
            this.OkButton_Click(sender, e);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            MaterialIcon icon = this.grid.SelectedIcon;
            // ItemActivated also reaches this handler, so the selection is checked here instead of
            // relying on the OK button's Enabled state.
            if (icon == null)
            {
                return;
            }
            this.SelectedIconName = icon.Name;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            // An empty string is the "no icon" result. The dialog still closes with OK so the
            // caller applies it.
            this.SelectedIconName = string.Empty;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }

    /// <summary>
    /// Mreža s vlastitim iscrtavanjem: ikona je znak iz fonta, a iscrtava se samo
    /// vidljivi pojas redaka.
    /// </summary>
    internal sealed class IconGrid : ScrollableControl
    {
        /// <summary>
        /// In each cell the glyph box starts 6 px down and is 72 − 32 = 40 px tall. The name strip
        /// starts at 36 + 14 = 50 px and is 16 px tall, ending at 66 px, inside the 72 px cell.
        /// </summary>
        private const int CellWidth = 90;
        private const int CellHeight = 72;
        private const int GlyphSize = 36;

        private static readonly Color SelectedBack = Color.FromArgb(232, 241, 255);
        private static readonly Color SelectedBorder = Color.FromArgb(23, 105, 224);
        private static readonly Color HoverBack = Color.FromArgb(242, 245, 249);
        private static readonly Color GlyphColor = Color.FromArgb(16, 33, 58);
        private static readonly Color NameColor = Color.FromArgb(102, 120, 146);

        private readonly MaterialIconCatalog catalog;
        private readonly Font glyphFont;
        private readonly Font nameFont;
        private readonly ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Starts as an empty list so painting and key handling work before SetItems is called.
        /// selectedIndex and hoverIndex index into this list, with -1 meaning none.
        /// </summary>
        private IReadOnlyList<MaterialIcon> items = new List<MaterialIcon>();
        private int selectedIndex = -1;
        private int hoverIndex = -1;

        public IconGrid(MaterialIconCatalog catalog)
        {
            this.catalog = catalog;
            // Pixel units keep the glyph at 36 px so it fits the fixed cell layout. By family name, as
            // RenderGlyph: libgdiplus draws a private collection's family with a fallback font.
            this.glyphFont = new Font(catalog.Family.Name, GlyphSize, FontStyle.Regular, GraphicsUnit.Pixel);
            this.nameFont = new Font("Microsoft Sans Serif", 7.5f, FontStyle.Regular, GraphicsUnit.Point, 238);
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer draws everything in
            // OnPaint into a buffer. Selectable lets the grid take focus for keyboard navigation.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.AutoScroll = true;
            this.TabStop = true;
            this.BackColor = SystemColors.Window;
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ItemActivated;

        /// <summary>
        /// Odabrani zapis; null znači "bez ikone".
        /// </summary>
        public MaterialIcon SelectedIcon
        {
            get { return this.selectedIndex < 0 ? null : this.items[this.selectedIndex]; }
        }

        private int Columns
        {
            get
            {
                // The vertical scroll bar's width and 4 more pixels are taken off before dividing.
                // For example, Width 576 with a 17 px scroll bar leaves 555, giving 6 columns; a
                // very narrow control still gets 1 column.
                int usable = this.Width - SystemInformation.VerticalScrollBarWidth - 4;
                return Math.Max(1, usable / CellWidth);
            }
        }

        public void SetItems(IReadOnlyList<MaterialIcon> newItems, string selectedName)
        {
            this.items = newItems;
            // Indices from the old list mean nothing in the new one, so selection and hover are
            // reset and the selection is looked up again by name. A name not found in newItems
            // leaves -1.
            this.selectedIndex = -1;
            for (int i = 0; i < this.items.Count; i++)
            {
                if (this.items[i].Name == selectedName)
                {
                    this.selectedIndex = i;
                    break;
                }
            }
            this.hoverIndex = -1;
            // The scroll size is updated before the position is reset to the top. EnsureVisible
            // then scrolls only as far as needed to show the selected cell.
            this.UpdateScrollSize();
            this.AutoScrollPosition = new Point(0, 0);
            this.EnsureVisible(this.selectedIndex);
            this.Invalidate();
        }

        public void ScrollToSelection()
        {
            this.EnsureVisible(this.selectedIndex);
            this.Invalidate();
        }

        public void SelectFirstIfNone()
        {
            if (this.selectedIndex < 0 && this.items.Count > 0)
            {
                this.SelectIndex(0);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.glyphFont.Dispose();
                this.nameFont.Dispose();
                this.toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A width change can change Columns and therefore the row count, so the scroll height
            // is recomputed.
            this.UpdateScrollSize();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // Painting places cells from AutoScrollPosition, so any scroll needs a full repaint.
            this.Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);

            int columns = this.Columns;
            // AutoScrollPosition.Y is zero or negative, so scroll is the positive offset of the
            // view into the content.
            int scroll = -this.AutoScrollPosition.Y;
            // Only rows touching the clip rectangle are painted. For example, with scroll 100 and
            // a clip from 0 to 360, the rows are 100/72 = 1 through 460/72 = 6.
            int firstRow = Math.Max(0, (e.ClipRectangle.Top + scroll) / CellHeight);
            int lastRow = (e.ClipRectangle.Bottom + scroll) / CellHeight;

            for (int row = firstRow; row <= lastRow; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    int index = row * columns + column;
                    if (index >= this.items.Count)
                    {
                        // Items fill rows left to right, so the first index past the list ends
                        // painting entirely.
                        return;
                    }
                    this.PaintCell(e.Graphics, index);
                }
            }
        }

        private void PaintCell(Graphics graphics, int index)
        {
            Rectangle cell = this.CellBounds(index);
            // The highlight is inset 2 px. The border is drawn one pixel short in width and height
            // so its right and bottom edges stay inside inner.
            Rectangle inner = new Rectangle(cell.X + 2, cell.Y + 2, cell.Width - 4, cell.Height - 4);

            if (index == this.selectedIndex)
            {
                using (SolidBrush back = new SolidBrush(SelectedBack))
                using (Pen border = new Pen(SelectedBorder))
                {
                    graphics.FillRectangle(back, inner);
                    graphics.DrawRectangle(border, inner.X, inner.Y, inner.Width - 1, inner.Height - 1);
                }
            }
            else if (index == this.hoverIndex)
            {
                using (SolidBrush back = new SolidBrush(HoverBack))
                {
                    graphics.FillRectangle(back, inner);
                }
            }

            MaterialIcon icon = this.items[index];
            Rectangle glyphArea = new Rectangle(cell.X, cell.Y + 6, cell.Width, CellHeight - 32);
            this.catalog.DrawGlyph(graphics, icon, this.glyphFont,
                index == this.selectedIndex ? SelectedBorder : GlyphColor, glyphArea);

            Rectangle nameArea = new Rectangle(cell.X + 4, cell.Y + GlyphSize + 14, cell.Width - 8, 16);
            // Predugo ime ikone skraćuje se s "...".
            TextRenderer.DrawText(graphics, icon.Name, this.nameFont, nameArea, NameColor,
                TextFormatFlags.SingleLine | TextFormatFlags.HorizontalCenter
                | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        private Rectangle CellBounds(int index)
        {
            int columns = this.Columns;
            int column = index % columns;
            int row = index / columns;
            // Adding the zero-or-negative AutoScrollPosition.Y gives client coordinates; HitTest
            // reverses this mapping.
            return new Rectangle(column * CellWidth, row * CellHeight + this.AutoScrollPosition.Y,
                CellWidth, CellHeight);
        }

        private int HitTest(Point point)
        {
            int columns = this.Columns;
            // Integer division truncates toward zero, so X = -50 yields column 0. The explicit
            // negative checks for X and Y keep such points from mapping to the first row or
            // column.
            int column = point.X / CellWidth;
            if (point.X < 0 || column >= columns)
            {
                return -1;
            }
            int row = (point.Y - this.AutoScrollPosition.Y) / CellHeight;
            int index = row * columns + column;
            if (point.Y < 0 || index >= this.items.Count)
            {
                return -1;
            }
            return index;
        }

        private void UpdateScrollSize()
        {
            int columns = this.Columns;
            // Rounds up; for example, 13 items in 6 columns need 3 rows, a 216 px scroll height. A
            // width of 0 asks for no horizontal scrolling.
            int rows = (this.items.Count + columns - 1) / columns;
            this.AutoScrollMinSize = new Size(0, rows * CellHeight);
        }

        private void EnsureVisible(int index)
        {
            if (index < 0)
            {
                return;
            }
            Rectangle cell = this.CellBounds(index);
            int scroll = -this.AutoScrollPosition.Y;
            // A cell above the view is aligned to the top edge, and one below it to the bottom
            // edge. For example, scroll 0, client height 360 and a cell spanning 360 to 432 set
            // the scroll to 72.
            if (cell.Top < 0)
            {
                this.AutoScrollPosition = new Point(0, scroll + cell.Top);
            }
            else if (cell.Bottom > this.ClientSize.Height)
            {
                this.AutoScrollPosition = new Point(0, scroll + cell.Bottom - this.ClientSize.Height);
            }
        }

        private void SelectIndex(int index)
        {
            // Selecting the current index again neither repaints nor raises SelectionChanged.
            if (index == this.selectedIndex)
            {
                return;
            }
            this.selectedIndex = index;
            this.EnsureVisible(index);
            this.Invalidate();
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Clicking takes focus so arrow keys work next. A click on empty space keeps the
            // current selection.
            this.Focus();
            int index = this.HitTest(e.Location);
            if (index >= 0)
            {
                this.SelectIndex(index);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (this.HitTest(e.Location) >= 0 && this.ItemActivated != null)
            {
                this.ItemActivated(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = this.HitTest(e.Location);
            // The tooltip text and the repaint change only when the pointer enters a different
            // cell or leaves all cells.
            if (index == this.hoverIndex)
            {
                return;
            }
            this.hoverIndex = index;
            this.toolTip.SetToolTip(this, index < 0 ? string.Empty : this.items[index].Name);
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.hoverIndex = -1;
            this.Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys and Home/End are claimed as input keys so they reach OnKeyDown instead of
            // being used by the dialog to move focus.
            Keys key = keyData & Keys.KeyCode;
            if (key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down
                || key == Keys.Home || key == Keys.End)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (this.items.Count == 0)
            {
                return;
            }

            int columns = this.Columns;
            // With no selection, current is 0, and Right and Down select index 0 instead of moving
            // past it.
            int current = Math.Max(this.selectedIndex, 0);
            int next = current;
            switch (e.KeyCode)
            {
                case Keys.Left:
                    next = current - 1;
                    break;
                case Keys.Right:
                    next = this.selectedIndex < 0 ? 0 : current + 1;
                    break;
                case Keys.Up:
                    next = current - columns;
                    break;
                case Keys.Down:
                    next = this.selectedIndex < 0 ? 0 : current + columns;
                    break;
                case Keys.Home:
                    next = 0;
                    break;
                case Keys.End:
                    next = this.items.Count - 1;
                    break;
                default:
                    return;
            }
            // Clamped to the list. For example, with 13 items in 6 columns and index 10 selected,
            // Down gives 16 and selects 12; Up from index 2 gives -4 and selects 0.
            this.SelectIndex(Math.Min(Math.Max(next, 0), this.items.Count - 1));
            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }
    }
}
