namespace BelveTro.Common
{
    /// <summary>
    /// Mreža za pregled zapisa iz baze; kontroler je oblikuje u FormatGrid.
    /// </summary>
    public class FireDbGrid : Infragistics.Win.UltraWinGrid.UltraGrid
    {
    }
}
