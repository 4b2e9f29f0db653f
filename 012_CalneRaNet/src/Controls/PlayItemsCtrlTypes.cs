using System.Drawing;

namespace CalneRaNet.Controls
{
    /// <summary>
    /// Jedno polje mreže u PlayItemsCtrl: granice, prikazani tekstovi i stanje odabira.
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
    /// Raspored mreže: stupci i redovi pločica iste veličine s jednakim razmakom, centrirano
    /// vodoravno (LeftOffset).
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
        /// Polja idu redom po retcima: indeks 6 u mreži od 5 stupaca je drugi red, drugi stupac.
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

    /// <summary>Prvi i zadnji iscrtani piksel teksta, relativno prema ishodištu crtanja.</summary>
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
