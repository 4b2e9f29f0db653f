/*
 * Holds the descriptive fields of one playable entry and where it came from; AutoDual exposes the
 * class and its public fields to COM clients.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace BelveTro.Common
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PlayItem
    {
        /// <summary>
        /// Source kind of the entry; a new PlayItem starts as empty = 0.
        /// </summary>
        public enum PlayItemType
        {
            empty = 0,
            ID3 = 1,
            File = 2,
            Database = 3,
            IME = 4,
            IMEXML = 5
        }
        public string Title;
        public string Performer;
        public string Album;
        public string Category;
        public int Year;
        public float Duration;
        public PlayItemType ItemType;
        public int PlayItemID = 0;
        public string PathName;
    }
}
