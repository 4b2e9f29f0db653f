using Infragistics.Win.UltraWinGrid;

namespace BelveTro.Common.UI
{
    /// <summary>
    /// Opis grida koji se puni asinkrono
    /// </summary>
    public interface IAsyncGridLayout
    {
        /// <summary>
        /// Query za punjenje grida
        /// </summary>
        string Query { get;}
        /// <summary>
        /// Grid layout sa svojstvima i naslovima kolona
        /// </summary>
        UltraGridLayout GridLayout { get;}
        /// <summary>
        /// ID column
        /// </summary>
        string IDColumn { get;}

        /// <summary>
        /// Sort column after row added
        /// </summary>
        string SortColumn { get;}

        /// <summary>
        /// Sort columns
        /// </summary>
        string SortColumns { get; }

        /// <summary>
        /// Da bi se znalo je li objekat koristen
        /// </summary>
        string UsageCountColumn { get;}

        /// <summary>
        /// These members have getters only, so the implementing layout fixes the search column and
        /// column lists, and callers only read them.
        /// </summary>
        string SearchColumn { get; }

        string[] HiddenColumns { get; }

        string[] ColumnsSuitableForInteraction { get; }
    }
}
