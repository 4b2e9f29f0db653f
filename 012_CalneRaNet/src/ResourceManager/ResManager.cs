/*
 * Loads resource descriptors and bitmaps, preferring a packed binary file over loose files.
 * ParseContent first looks for a file of the same name with an .fbr extension. If that file's
 * header checks out, LoadFBRFile fills a shared descriptor dictionary from its string table,
 * indexes its bitmaps by a hash of their original paths, and keeps the file open for later reads.
 * Otherwise the text .fres file is parsed line by line. LoadBitmap reads image bytes from the open
 * packed file when one is in use and falls back to the file system; all of this state is static
 * and shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CalneRaNet.ResourceManager
{
    internal class ResManager
    {
        /// <summary>
        /// Stays open after a successful LoadFBRFile, so LoadBitmapFromFBR can seek and read bitmap
        /// data on demand. A new load closes the previous stream.
        /// </summary>
        private static FileStream _fbrFileStream;
        private static bool _isUseFBR = false;
        /// <summary>
        /// Both dictionaries are keyed by the DJB2 hash of a bitmap's original path.
        /// _bitmapDataOffsets holds the absolute file position where that bitmap's bytes begin.
        /// </summary>
        private static Dictionary<uint, BitmapEntry> _bitmapIndex = new Dictionary<uint, BitmapEntry>();
        private static Dictionary<uint, uint> _bitmapDataOffsets = new Dictionary<uint, uint>();

        /// <summary>
        /// The .fbr path is formed by replacing ".fres" in the given path. When the packed file
        /// loads, the returned dictionary is the shared _cachedResourceDescriptors instance, which
        /// a later successful load clears and refills. Returns null when the packed file is missing
        /// or fails to load and the .fres file does not exist.
        /// </summary>
        internal static Dictionary<string, ResourceDescriptor> ParseContent(string filePath)
        {
            /* Check if FBR file exists first */
            string fbrFile = filePath.Replace(".fres", ".fbr");
            if (File.Exists(fbrFile))
            {
                if (LoadFBRFile(fbrFile))
                    return _cachedResourceDescriptors;
            }

            /* Fall back to original FRES file */
            if (File.Exists(filePath))
            {
                return ParseContent(File.ReadAllLines(filePath));
            }
            return null;

        }

        /// <summary>
        /// Lines that are blank or start with ';' are ignored, and the part before '=' is
        /// resource.property. For example, for "btn.pos=pos(10,20)" the descriptor "btn" gets its
        /// property whose lowercased name is "pos" set to (10,20), if that property is a Point.
        /// </summary>
        internal static Dictionary<string, ResourceDescriptor> ParseContent(IEnumerable<string> lines)
        {
            Dictionary<string, ResourceDescriptor> resourceDescriptors = new Dictionary<string, ResourceDescriptor>();
            foreach (string str in lines)
            {
                if (!string.IsNullOrWhiteSpace(str) && !str.StartsWith(";"))
                {
                    // A line with no '=' is skipped. Only the text between the first and second
                    // '=' is used as the value, so a value that itself holds '=' is cut short.
                    string[] strArray = str.Split('=');
                    if (strArray.Length < 2)
                        continue;
                    string key, subKey;
                    string str1 = strArray[1];
                    GetKeySubKey(strArray[0], out key, out subKey);
                    if (!resourceDescriptors.ContainsKey(key))
                        resourceDescriptors[key] = new ResourceDescriptor();
                    ResourceDescriptor resourceDescriptor = resourceDescriptors[key];
                    // The property name is lowercased but subKey is not, so only an all-lowercase
                    // sub-key in the file can match. An unmatched sub-key is skipped, though the
                    // descriptor for its key has already been created.
                    PropertyInfo propertyInfo = ((IEnumerable<PropertyInfo>)properties).FirstOrDefault((p => p.Name.ToLower() == subKey));
                    if (propertyInfo == null)
                        continue;
                    if (propertyInfo.PropertyType == typeof(Point))
                        propertyInfo.SetValue(resourceDescriptor, GetPoint(str1));
                    else if (propertyInfo.PropertyType == typeof(int))
                        propertyInfo.SetValue(resourceDescriptor, (object)Utils.SafeParse<int>(str1));
                    else
                        propertyInfo.SetValue(resourceDescriptor, str1);
                }
            }
            return resourceDescriptors;
        }

        /// <summary>
        /// Splits on every '.' but uses only the first two parts, so "a.b.c" gives key "a" and
        /// sub-key "b". Without a dot, the sub-key is "default".
        /// </summary>
        private static void GetKeySubKey(string value, out string key, out string subKey)
        {
            if (value.Contains("."))
            {
                var split = value.Split('.');
                key = split[0];
                subKey = split[1];
            }
            else
            {
                key = value;
                subKey = "default";
            }
        }

        /// <summary>
        /// Accepts "pos(x,y)" or a plain "x,y"; for example, "pos(10,20)" gives Point(10,20). The
        /// value must contain a comma, or reading the second part throws.
        /// </summary>
        private static Point GetPoint(string value)
        {
            string[] strArray = value.Replace("pos(", "").Replace(")", "").Split(',');
            return new Point(Utils.SafeParse<int>(strArray[0]), Utils.SafeParse<int>(strArray[1]));
        }

        private static Dictionary<string, ResourceDescriptor> _cachedResourceDescriptors = new Dictionary<string, ResourceDescriptor>();
        private static PropertyInfo[] properties = typeof(ResourceDescriptor).GetProperties();

        /* Functions related to the FBR Files */
        private static uint ComputeDJB2Hash(string str)
        {
            uint hash = 5381;
            foreach (char c in str)
            {
                // Computes hash * 33 + c with uint wrap-around; for example, "a" (97) gives
                // 5381*33+97 = 177670. The results must equal the hashes stored in the file's
                // bitmap index, or lookups miss.
                hash = ((hash << 5) + hash) + (uint)c;
            }
            return hash;
        }

        /// <summary>
        /// Returns false on a short header or string-table read, a wrong magic or version, or any
        /// exception, and ParseContent then falls back to the text file. The descriptor dictionary
        /// is cleared only after the header and the string table have been read in full.
        /// </summary>
        private static bool LoadFBRFile(string fbrPath)
        {
            try
            {
                // Close existing FBR file if any
                if (_fbrFileStream != null)
                {
                    _fbrFileStream.Close();
                    _fbrFileStream = null;
                }

                // Open new FBR file
                _fbrFileStream = new FileStream(fbrPath, FileMode.Open, FileAccess.Read);

                // Read and validate header
                byte[] headerBytes = new byte[Marshal.SizeOf(typeof(FBRHeader))];
                if (_fbrFileStream.Read(headerBytes, 0, headerBytes.Length) != headerBytes.Length)
                    return false;

                // The header bytes are pinned so PtrToStructure can copy them into an FBRHeader
                // using that struct's declared layout; the handle is freed right after the copy.
                GCHandle handle = GCHandle.Alloc(headerBytes, GCHandleType.Pinned);
                FBRHeader header = Marshal.PtrToStructure<FBRHeader>(handle.AddrOfPinnedObject());
                handle.Free();

                // Verify magic and version
                string magic = System.Text.Encoding.ASCII.GetString(header.Magic);
                if (magic != "FBRPLAY1")
                    return false;

                if (header.Version != 1)
                    return false;

                // Read string table
                _fbrFileStream.Seek((long)header.StringTableOffset, SeekOrigin.Begin);
                byte[] stringTableData = new byte[header.StringTableSize];
                if (_fbrFileStream.Read(stringTableData, 0, stringTableData.Length) != stringTableData.Length)
                    return false;

                // Clear existing cache for FBR mode
                _cachedResourceDescriptors.Clear();

                // Parse string table to build resource descriptors
                ParseStringTable(stringTableData, header.StringTableSize);

                // Read bitmap index
                _fbrFileStream.Seek((long)header.BitmapIndexOffset, SeekOrigin.Begin);
                _bitmapIndex.Clear();
                _bitmapDataOffsets.Clear();

                // Bitmap data is laid out back to back in index order, so each offset is the
                // previous offset plus the previous size. Example: a BitmapDataOffset of 1000 with
                // sizes 200 and 50 gives offsets 1000 and 1200.
                uint currentDataOffset = header.BitmapDataOffset;
                for (uint i = 0; i < header.BitmapCount; i++)
                {
                    byte[] entryBytes = new byte[Marshal.SizeOf(typeof(BitmapEntry))];
                    // A short read ends the index early; entries read so far are kept, and the
                    // load still succeeds.
                    if (_fbrFileStream.Read(entryBytes, 0, entryBytes.Length) != entryBytes.Length)
                        break;

                    handle = GCHandle.Alloc(entryBytes, GCHandleType.Pinned);
                    BitmapEntry entry = Marshal.PtrToStructure<BitmapEntry>(handle.AddrOfPinnedObject());
                    handle.Free();

                    _bitmapDataOffsets[entry.OriginalPathHash] = currentDataOffset;
                    currentDataOffset += entry.DataSize;
                    _bitmapIndex[entry.OriginalPathHash] = entry;
                }

                _isUseFBR = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Each record holds a key length (2 bytes), a value length (2 bytes), the key bytes, one
        /// terminator byte, the value bytes and one terminator byte, with lengths in the machine's
        /// byte order. Example: lengths 7 and 3 make a 2+2+8+4 = 16-byte record. A record that
        /// would run past size stops parsing, and the records before it are kept.
        /// </summary>
        private static void ParseStringTable(byte[] data, uint size)
        {
            uint offset = 0;
            while (offset < size)
            {
                // Read key length and value length
                if (offset + 2 > size) break;
                ushort keyLength = BitConverter.ToUInt16(data, (int)offset);
                offset += 2;

                if (offset + 2 > size) break;
                ushort valueLength = BitConverter.ToUInt16(data, (int)offset);
                offset += 2;

                // Read key
                if (offset + keyLength + 1 > size) break;
                string key = System.Text.Encoding.ASCII.GetString(data, (int)offset, keyLength);
                offset += (uint)(keyLength + 1); // +1 for null terminator

                // Read value
                if (offset + valueLength + 1 > size) break;
                string value = System.Text.Encoding.ASCII.GetString(data, (int)offset, valueLength);
                offset += (uint)(valueLength + 1); // +1 for null terminator

                // Store in resource descriptors
                GetKeySubKey(key, out string resourceKey, out string subKey);
                if (!_cachedResourceDescriptors.ContainsKey(resourceKey))
                    _cachedResourceDescriptors[resourceKey] = new ResourceDescriptor();

                var resourceDescriptor = _cachedResourceDescriptors[resourceKey];
                PropertyInfo propertyInfo = properties.FirstOrDefault(p => p.Name.ToLower() == subKey);
                if (propertyInfo != null)
                {
                    if (propertyInfo.PropertyType == typeof(Point))
                        propertyInfo.SetValue(resourceDescriptor, GetPoint(value));
                    else if (propertyInfo.PropertyType == typeof(int))
                        propertyInfo.SetValue(resourceDescriptor, Utils.SafeParse<int>(value));
                    else
                        propertyInfo.SetValue(resourceDescriptor, value);
                }
            }
        }

        /// <summary>
        /// resourcePath is expected in the form bitmap("path"), and the same stripped path is used
        /// for the packed lookup and for the file-system fallback. Returns null when the path is
        /// null or neither source has the image.
        /// </summary>
        internal static Image LoadBitmap(string resourcePath)
        {
            if (resourcePath == null)
                return null;

            string sourceFile;

            // Try FBR first if in FBR mode
            if (_isUseFBR)
            {
                Image fbrImage = LoadBitmapFromFBR(resourcePath);
                if (fbrImage != null)
                    return fbrImage;
            }

            // Fall back to original file system
            sourceFile = resourcePath.Replace("bitmap(\"", "").Replace("\")", "");
            return (!File.Exists(sourceFile)) ? (Image)null : Image.FromFile(sourceFile, true);
        }

        /// <summary>
        /// Looks up the stripped path by its DJB2 hash, so the path text must match the path the
        /// packed file was built from exactly, including case. Each call seeks the one shared
        /// stream, reads DataSize bytes from the stored offset and decodes them. Any failure
        /// returns null, so LoadBitmap falls back to the file system.
        /// </summary>
        private static Image LoadBitmapFromFBR(string resourcePath)
        {
            try
            {
                if (_fbrFileStream == null || !_isUseFBR)
                    return null;

                // Extract the file path from bitmap("path") format
                string filePath = resourcePath.Replace("bitmap(\"", "").Replace("\")", "");

                // Compute hash of the file path
                uint pathHash = ComputeDJB2Hash(filePath);

                // Check if bitmap exists in FBR
                if (!_bitmapIndex.ContainsKey(pathHash))
                    return null;

                BitmapEntry entry = _bitmapIndex[pathHash];

                // Check if we have the data offset for this hash
                if (!_bitmapDataOffsets.ContainsKey(pathHash))
                    return null;

                uint dataOffset = _bitmapDataOffsets[pathHash];

                // Read PNG data
                _fbrFileStream.Seek(dataOffset, SeekOrigin.Begin);
                byte[] pngData = new byte[entry.DataSize];
                if (_fbrFileStream.Read(pngData, 0, pngData.Length) != pngData.Length)
                    return null;

                // Create image from PNG data
                return CreateImageFromBytes(pngData);
            }
            catch
            {
                return null;
            }
        }

        private static Image CreateImageFromBytes(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream(data);
                {
                    // The final true validates the image data. GDI+ normally needs the source
                    // stream kept open for the image's lifetime; here the stream is left open
                    // and is reclaimed with the image.
                    return Image.FromStream(ms, true, true);
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
