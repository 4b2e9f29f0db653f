/*
 * Holds a playlist count and a list of folder and caption pairs, with each pair stored as one
 * PlayListSettingItem.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace RenreTra.Settings
{
    public class PlaylistFoldersSettings : BaseSettings
    {
        public PlaylistFoldersSettings()
        {
            Key = @"SOFTWARE\BelveTro\PlaylistFolders";
        }

        public int PlaylistNo { get; set; }

        /// <summary>
        /// Items is not created by the constructor, so it stays null until assigned. PlaylistNo is
        /// not tied to its Count.
        /// </summary>
        public List<PlayListSettingItem> Items { get; set; }
    }

    public class PlayListSettingItem
    {
        public string PlaylistFolder { get; set; }

        public string PlaylistRadioCaption { get; set; }
    }
}
