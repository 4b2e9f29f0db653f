using System.Windows.Forms;

namespace BelveTro.Common
{
    /// <summary>
    /// Host
    /// </summary>
    public interface IHost
    {
        Form Form { get;}
        /// <summary>
        /// Read-only here: the host owns the selection.
        /// </summary>
        int SelectedObjectID { get;}
        /// <summary>
        /// Refreshanje host-browsera, nakon sto je to potrebno
        /// </summary>
        void RefreshBrowser();
    }
}
