using System.Drawing;

namespace CalneRaNet.Controls
{
    /// <summary>
    /// One grid cell in PlayItemsCtrl: bounds, shown texts and selection state.
    /// </summary>
    internal sealed class ItemSlot
    {
        public Rectangle Bounds;
        public PlayItem Data;
        public string Title;
        public string Performer;
        public string Duration;
        public string Date;
        public string Drive;
        public string Directory;
        public string DriveName;
        public Bitmap DriveIcon;
        public string StatusTitleOverride;
        public string StatusPerformerOverride;
        public bool IsVideo;
        public int HistoryClass;
        public bool IsSelected;
        public int? SelectionOrder;
        public bool LastSelected;
    }

    /// <summary>
    /// Grid layout: columns and rows of equal-size tiles with equal spacing, centred
    /// horizontally (LeftOffset).
    /// </summary>
    internal sealed class GridLayout
    {
        public int Columns { get; set; }
        public int Rows { get; set; }
        public Size ItemSize { get; set; }
        public int Spacing { get; set; }
        public int LeftOffset { get; set; }
        public int ItemCount { get; set; }

        /// <summary>
        /// Cells run row by row: index 6 in a 5-column grid is the second row, second column.
        /// </summary>
        public Rectangle GetSlotBounds(int index)
        {
            int col = index % Columns;
            int row = index / Columns;
            return new Rectangle(LeftOffset + col * (ItemSize.Width + Spacing),
                                 row * (ItemSize.Height + Spacing),
                                 ItemSize.Width, ItemSize.Height);
        }
    }

    /// <summary>First and last drawn pixel of the text, relative to the drawing origin.</summary>
    internal struct InkExtent
    {
        public int First;
        public int Last;
    }

    internal enum CategoriesCtrlItemType
    {
        Category,
        SavedQuery
    }
}
