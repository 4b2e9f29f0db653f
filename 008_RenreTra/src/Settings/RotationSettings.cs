/*
 * Stores rotation options: two play-item counts, an Active switch held as an int, and a server
 * string. Only Key is set by the constructor.
 */
using Microsoft.Win32;

namespace RenreTra.Settings
{
    public class RotationSettings : BaseSettings
    {
        public RotationSettings()
        {
            Key = @"SOFTWARE\BelveTro\Rotation";
        }

        public int MinPlayitems { get; set; }

        public int AppendPlayitems { get; set; }

        public int Active { get; set; }

        public string RotationServer { get; set; }
    }
}
