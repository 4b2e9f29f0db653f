/*
 * Contract for an object controller: choose, add, edit, delete and open objects by int ID, and
 * supply the browse grid's layout, formatting, filter control and lookup text.
 */
using System.Windows.Forms;
using System.Data;
using BelveTro.Common.Defaults;
using BelveTro.Common.UI;

namespace BelveTro.Common
{
    /// <summary>
    /// Kontroler objekata: odabir, dodavanje, editiranje i brisanje
    /// </summary>
    public interface IController
    {
        /// <summary>
        /// ObjectID is passed by ref, so an implementation can return the chosen ID in place of the
        /// one given.
        /// </summary>
        bool Choose(ref int ObjectID, DataSet Data, DefaultContainer Defaults);

        /// <summary>
        /// Add hands back the new ID through out.
        /// </summary>
        bool Add(out int ObjectID, DefaultContainer Defaults);

        bool Edit(int ObjectID);

        bool Delete(int ObjectID);

        bool Refresh();
        
        /// <summary>
        /// Open object
        /// </summary>
        bool Open(int ObjectID);

        string BrowseName { get;}

        IAsyncGridLayout GridLayout { get; }

        void FormatGrid(FireDbGrid Grid);

        IHost Host {get;set;}

        Control GetFilterControl();

        string GetLookupText(DataSet Data, int? ObjectID);

        void ConfigureFilterFromDefaults(object Filter, DefaultContainer Defaults);

        System.Windows.Forms.Form[] ControlledForms { get;}

        int CurrentObject { get; }

    }
}
