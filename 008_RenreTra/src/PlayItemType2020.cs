using System;

namespace RenreTra
{
    // Type item types on the "PlayList"
    public enum PlayItemType2020
    {
        /// <summary>
        /// Explicit -1 marks an unset type; the rest count up from 0 in declaration order.
        /// </summary>
        TYPE_UNDEFINED = -1,
        TYPE_DIRECTORY = 0,
        TYPE_DRIVE,
        TYPE_FILENAME,
        TYPE_DATABASE,
        TYPE_TIMER
    };
}
