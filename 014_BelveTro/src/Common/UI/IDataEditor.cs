using System;
using System.Data;
using System.Windows.Forms;

namespace BelveTro.Common.UI
{
    /// <summary>
    /// Editor objekta. Potrebno je implementirati ovaj interface da bi objekt bio prepoznat kao editor.
    /// </summary>
    public interface IDataEditor
    {
        #region ogromna_razlika_izmedu_mogucnosti_uvaljivanja_dataseta
        /// <summary>
        /// Data set.
        /// </summary>
        DataSet Data
        {
            // PagedFormBase assigns its own Data to each editor on first Load, before placing it
            // on a tab. The value is null if the form does not override Data.
            set;
            get;
        }
        #endregion

        /// <summary>
        /// Postavlja ID objekta koji se editira.
        /// </summary>
        /// <param name="ObjectID"></param>
        void SetEditID(int ObjectID);

        /// <summary>
        /// Key down handler
        /// </summary>
        /// <param name="e"></param>
        void KeyDownHandler(System.Windows.Forms.KeyEventArgs e);

        /// <summary>
        /// Key up handler
        /// </summary>
        /// <param name="e"></param>
        void KeyUpHandler(System.Windows.Forms.KeyEventArgs e);

        /// <summary>
        /// Pripremi editor za editiranje
        /// </summary>
        void BeginEdit();

        /// <summary>
        /// Zavrsi editiranje i prenesi podatke u dataset
        /// </summary>
        void EndEdit();

        /// <summary>
        /// PagedFormBase calls this once per editor while building tabs, passing itself. Only
        /// editors that are Controls get a tab, so SetVisible and SetEnabled work only for those,
        /// and only after Load.
        /// </summary>
        void SetPageController(IPageController Controller);

        /// <summary>
        /// Forma se zatvara
        /// </summary>
        /// <param name="result"></param>
        void OnClose(DialogResult result);

        /// <summary>
        /// Poziva se nakon sto je forma ucitana.
        /// SetVisible i SetEnabled se mogu koristiti za kontrolu nad stranicama koje
        /// bi u odredenim okolnostima trebale/ne bi trebale biti vidljive/dostupne
        /// </summary>
        void AfterFormLoad();

        /// <summary>
        /// Ovaj event signalizira da je potrebno revalidirati pristup.
        /// </summary>
        event EventHandler InvalidateAccess;

    }

    /// <summary>
    /// Forma kontrolira ovo
    /// </summary>
    public interface IPageController
    {
        /// <summary>
        /// Page hiding
        /// </summary>
        /// <param name="Editor"></param>
        /// <param name="Visible"></param>
        void SetVisible(IDataEditor Editor, bool Visible);

        /// <summary>
        /// Page enabling/disabling
        /// </summary>
        /// <param name="Editor"></param>
        /// <param name="Enabled"></param>
        void SetEnabled(IDataEditor Editor, bool Enabled);
    }
}
