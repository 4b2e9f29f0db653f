using RenreTra;
using NLog;
using System.IO;
using System.Runtime.InteropServices;


namespace RenreTra
{
    #region Header & Structs
    /// <summary>
    /// Pack = 1 with fixed-size arrays makes the layout byte-exact for reading the header straight
    /// from the file: 8 magic bytes, thirteen uints and 3 reserved uints, 68 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FBRHeader
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] magic;            // File signature
        public uint version;            // Format version
        public uint fileSize;           // Total File Size

        // Area Sizes
        public uint stringTableSize;
        public uint bitmapDataSize;
        public uint stringIndexSize;
        public uint bitmapIndexSize;

        // Item Counts
        public uint stringCount;
        public uint bitmapCount;

        // Area Offsets
        public uint stringTableOffset;
        public uint bitmapDataOffset;
        public uint stringIndexOffset;
        public uint bitmapIndexOffset;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public uint[] reserved; // Reserved
    }

    // Record for a bitmap in the index
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BitmapEntry
    {
        /// <summary>
        /// Fixed 256-character path field, so each index record has a constant size and records can
        /// be located by position.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string originalPath; // Path to the original image

        public uint dataSize;       // Size of Binary Data
        public uint width;          // Image Width
        public uint height;         // Image Height
        public ushort bitDepth;     // Bit Depth
        public ushort format;       // Format
    }
    #endregion
}
