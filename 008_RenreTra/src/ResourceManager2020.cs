/*
 * Loads named resource values either from a text .res file of key=value lines or from a binary
 * .fbr package holding the same kind of key/value table plus embedded images. It turns those
 * values into fonts, bitmaps, colors, points, rectangles, integers and strings. Init tries the
 * .fbr beside the .res path first. When that loads, lookups use its string table and LoadBitmap
 * reads image bytes from the still-open package stream; otherwise Invalidate parses the .res lines
 * into the same resData dictionary. Every getter reads resData, so Init or Invalidate must run
 * before any lookup, and bitmaps may carry five tint numbers applied through one GDI+ color
 * matrix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data;
using System.Text;
using NLog;
using System.Drawing.Imaging;

namespace RenreTra
{
	/// <summary>
	/// Summary description for ResourceManager.
	/// </summary>
	public class ResourceManager2020 : IResourceManager2020
	{
						#region logger
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		#endregion


		#region private    members
		/// <summary>
		/// Init first sets this to the name as given; when no package is used it becomes the
		/// absolute path, and that is the path Invalidate reads.
		/// </summary>
		private string resFilePath;
        /// <summary>
        /// Maps each key to its raw value text, such as font(...), bitmap(...), rgb(...) or (x,y).
        /// Keys compare case-sensitively with the default comparer. It stays null until Init or
        /// Invalidate fills it, so getters called earlier throw.
        /// </summary>
        private Dictionary<string,string> resData;

        /// <summary>
        /// This is 96 pixels per inch divided by 72 points per inch; CreateFont multiplies the
        /// point size by it, so 12 pt becomes 16 pixels.
        /// </summary>
        const float PixelsPerPointAt96Dpi = 1.3333334f;

        private Dictionary<string, Bitmap> _bitmapCache;

        /// <summary>
        /// Set only after LoadFBRFile has read the header, the string table and the bitmap index;
        /// LoadBitmap tries the package only while this is true.
        /// </summary>
        private bool _isUseFBR;
        /// <summary>
        /// Stays open after LoadFBRFile so bitmap data can be read on demand; it is closed and
        /// replaced when LoadFBRFile runs again.
        /// </summary>
        private FileStream _fbrFileStream;
        #endregion


		#region public functions implementation

		/// <summary>
		/// Expects a value of the form font(size,weight,"name"). The whole value is lowercased
		/// before parsing, so the face name reaches the Font constructor in lower case. Example:
		/// font(12,400,"arial") gives the inner text 12,400,"arial", which splits into three parts.
		/// The result is a size of 12 × 1.3333334 = 16 pixels with the face name arial, and the
		/// style is always Regular.
		/// </summary>
		public bool CreateFont(out Font Font, string ResName)
		{
			Font = null;
            // A missing key or a value of another type returns false and leaves Font null;
            // malformed numbers are not caught, so int.Parse throws instead.
            if (!this.resData.ContainsKey(ResName))
            {
                Logger.Warn("font with resource key not found: '{0}'", ResName);
                return false;
            }

            string fontVal = this.resData[ResName].ToLower();

            if(!fontVal.ToLower().StartsWith("font("))
            {
                Logger.Warn("resource key '{0}' should be font", ResName);
                return false;
            }

            var fontValues = fontVal.Between("font(", ")").Split(",".ToCharArray());

            var pts = int.Parse(fontValues[0]);
            var weight = int.Parse(fontValues[1]);
            // The name is the text between the first and last quote mark, so a face name may
            // contain spaces.
            string fontName = fontValues[2].Between("\"","\"");

            Font = new Font(fontName, pts * PixelsPerPointAt96Dpi, FontStyle.Regular, GraphicsUnit.Pixel);
            
            return true;
		}
		/// <summary>
		/// Expects bitmap("path"), optionally followed by five tint numbers, as in
		/// bitmap("img\logo.png",255,0,0,255,0). The value is lowercased first, so the path used
		/// for the package lookup and for the file is lower case. In package mode a hit returns at
		/// once and a miss falls through to loading the file. A tint failure on a package bitmap
		/// returns false without trying the file.
		/// </summary>
		public bool LoadBitmap(out System.Drawing.Bitmap Bitmap, string ResName)
		{
			Bitmap = null;
            if (!this.resData.ContainsKey(ResName))
            {
                Logger.Warn("bitmap with resource key not found: '{0}'", ResName);
                return false;
            }

            string bmpVal = this.resData[ResName].ToLower();

            if (!bmpVal.ToLower().StartsWith("bitmap("))
            {
                Logger.Warn("resource key '{0}' should be bitmap", ResName);
                return false;
            }

            // Between takes the text from the first "bitmap(" to the last ")". The comma split
            // then puts the quoted path at index 0 and any tint values at indices 1 to 5.
            var bitmapValues = bmpVal.Between("bitmap(", ")").Split(",".ToCharArray());
            var bitmapPath = bitmapValues[0].Between("\"","\"");
            
            // Try loading from FBR file first
            if (_isUseFBR)
            {
                if (LoadBitmapFromFBR(out Bitmap, bitmapPath))
                {
                    // Apply color matrix if specified
                    if (bitmapValues.Length > 1)
                    {
                        try
                        {
                            ApplyColorMatrix(ref Bitmap, bitmapValues);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, "Failed to apply color matrix to FBR bitmap: {0}", bitmapPath);
                            Bitmap.Dispose();
                            Bitmap = null;
                            return false;
                        }
                    }
                    return true;
                }
                Logger.Warn("FBR bitmap loading failed for '{0}', falling back to file", bitmapPath);
            }
            
            // Fall back to direct file loading
            try
            {
                var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // Relative paths resolve against the application base directory rather than the
                // current working directory, so the result does not depend on where the process
                // was started.
                var fullBitmapPath = Path.IsPathRooted(bitmapPath) ? bitmapPath : Path.Combine(baseDirectory, bitmapPath);
                // The cast assumes the file decodes to a raster bitmap; an image that loads as a
                // metafile fails the cast and is handled by the catch below.
                Bitmap = (Bitmap)Image.FromFile(fullBitmapPath);
            
                // Apply color matrix if specified
                if (bitmapValues.Length > 1)
                {
                    ApplyColorMatrix(ref Bitmap, bitmapValues);
                }
            
                return true;
            }
            catch(Exception ex)
            {
                // Missing files, unreadable images and tint parse errors all end here and return
                // false. A bitmap already loaded is released, so its file is no longer locked.
                Bitmap?.Dispose();
                Bitmap = null;
                Logger.Error(ex, "Failed to load bitmap from file: {0} (resolved from '{1}')",
                    Path.IsPathRooted(bitmapPath) ? bitmapPath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, bitmapPath), bitmapPath);
                return false;
            }
		}

        /// <summary>
        /// Apply color matrix transformation to a bitmap
        /// </summary>
        private void ApplyColorMatrix(ref Bitmap bitmap, string[] bitmapValues)
        {
            // Parse color matrix values (red, green, blue, saturation, brightness)
            float red = float.Parse(bitmapValues[1]) / 255.0f;
            // Each tint number is divided by 255, so 255 maps to 1.0 and 128 to about 0.502. Red,
            // green and blue become offsets added to those channels. The fourth value is the
            // saturation factor, where 255 keeps colors and 0 gives gray, and the fifth is an
            // offset added to all three channels. float.Parse throws on non-numeric text, and the
            // exception propagates back to LoadBitmap.
            float green = float.Parse(bitmapValues[2]) / 255.0f;
            float blue = float.Parse(bitmapValues[3]) / 255.0f;
            float saturation = float.Parse(bitmapValues[4]) / 255.0f;
            float brightness = float.Parse(bitmapValues[5]) / 255.0f;
            
            // Create a copy of the bitmap to preserve original
            Bitmap tempBmp = (Bitmap)bitmap.Clone();
            // The clone is the drawing target and the original is the source, so the matrix reads
            // untouched pixels while the result is written.
            Graphics bmpGraph = Graphics.FromImage(tempBmp);
            // SourceCopy replaces destination pixels, alpha included, instead of blending the
            // tinted image over the clone's copy of the same pixels.
            bmpGraph.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            
            // Color matrix calculation combining all operations
            ColorMatrix finalColorMatrix = CMCreator.GetColorMatrix(red, green, blue, saturation, brightness);
            
            // Apply the color matrix to the entire bitmap
            ImageAttributes attributes = new ImageAttributes();
            // GetColorMatrix multiplies the translate, saturation and brightness matrices in that
            // order. GDI+ treats each color as a row vector, so the tint offsets apply first, then
            // saturation, then the brightness offset.
            attributes.SetColorMatrix(finalColorMatrix);
            // The source and destination rectangles have the same size, so the image is redrawn
            // pixel for pixel without scaling.
            bmpGraph.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, attributes);
            
            // Clean up old bitmap and assign the processed one
            bitmap.Dispose();
            // The original is disposed only after DrawImage has finished reading it; through the
            // ref parameter the caller now holds the tinted copy.
            bitmap = tempBmp;
            bmpGraph.Dispose();
        }

        /// <summary>
        /// Load bitmap from FBR file instead of separate image file
        /// </summary>
        private bool LoadBitmapFromFBR(out Bitmap bitmap, string bitmapPath) 
        {
            // Looks the path up in the index built by LoadFBRFile, seeks the shared stream to the
            // offset recorded there and reads exactly dataSize bytes. Any exception, such as a
            // failed lookup or a corrupt image, is logged and turned into false, so LoadBitmap can
            // fall back to the file.
            bitmap = null;
            
            try 
            {
                Logger.Debug("LoadBitmapFromFBR called for path: '{0}'", bitmapPath);
                
                // Guards direct calls made while no package is open; LoadBitmap checks _isUseFBR
                // before calling.
                if (_fbrFileStream == null || !_isUseFBR) 
                {
                    Logger.Debug("FBR not enabled or file stream null");
                    return false;
                }

                // Check if we have this bitmap in our FBR index
                // Try lowercase version since our _bitmapIndex uses lowercase paths for consistency
                string pathToLookup = bitmapPath.ToLower();
                if (!_bitmapIndex.ContainsKey(pathToLookup))
                {
                    Logger.Warn("Bitmap '{0}' NOT FOUND in FBR", bitmapPath);
                    return false;
                }

                Logger.Debug("Path '{0}' found in bitmap index", bitmapPath);

                // Get the bitmap entry from index
                var bitmapEntry = _bitmapIndex[bitmapPath];
                
                // Look up the data offset using the same lowercase path we found the index entry with
                if (!_bitmapDataOffsets.ContainsKey(pathToLookup))
                {
                    Logger.Error("Data offset not found for path: {0}", bitmapPath);
                    return false;
                }

                // Look up the data offset using the same lowercase path we found the index entry with
                uint dataOffset = _bitmapDataOffsets[pathToLookup];

                Logger.Debug("Loading bitmap data from offset: {0}, size: {1}", dataOffset, bitmapEntry.dataSize);

                    // An absolute seek is needed on every call because earlier reads leave the
                    // shared stream positioned elsewhere.
                    _fbrFileStream.Seek(dataOffset, SeekOrigin.Begin);

                // Read the bitmap data
                byte[] bitmapData = new byte[bitmapEntry.dataSize];
                // A short read means the file ends before the size the index gives. The bitmap is
                // then rejected rather than decoded from partial data.
                if (_fbrFileStream.Read(bitmapData, 0, bitmapData.Length) != bitmapData.Length) 
                {
                    Logger.Error("Failed to read expected amount of bitmap data for: {0}", bitmapPath);
                    return false;
                }

                // Create bitmap from data
                using (MemoryStream ms = new MemoryStream(bitmapData))
                {
                    // Image.FromStream needs its stream for the whole lifetime of the image.
                    // Copying it into a new Bitmap makes the result independent, so the
                    // MemoryStream can be disposed when the using block ends. The two true flags
                    // apply embedded color management and validate the image data.
                    bitmap = new Bitmap(Image.FromStream(ms, true, true));
                    Logger.Debug("Successfully loaded bitmap from FBR for: {0}", bitmapPath);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Exception in LoadBitmapFromFBR for: {0}", bitmapPath);
                return false;
            }
        }

        // Bitmap index and data offset storage
        private Dictionary<string, BitmapEntry> _bitmapIndex = new Dictionary<string, BitmapEntry>();
        /// <summary>
        /// Both maps are keyed by the lowercased original path of each index entry. The offsets are
        /// running totals counted from the header's data start, not values read from the entries.
        /// </summary>
        private Dictionary<string, uint> _bitmapDataOffsets = new Dictionary<string, uint>();

		/// <summary>
		/// A missing key throws from GetString; text that is not a valid integer yields 0 through
		/// SafeParse instead of throwing.
		/// </summary>
		public int     GetInteger(string ResName)
		{
			return Utils.SafeParse<int>(GetString(ResName));
		}
		/// <summary>
		/// Accepts rgb(r,g,b) with decimal components, or anything ColorTranslator.FromHtml
		/// understands, such as #RRGGBB or a color name. Example: rgb(255,128,0) gives an opaque
		/// Color.FromArgb(255,128,0), and a non-numeric component becomes 0. The "rgb" check is
		/// case-sensitive, so RGB(...) goes to FromHtml.
		/// </summary>
		public Color     GetColor(string ResName)
		{
			var color = GetString(ResName);
            if (color.Contains("rgb"))
            {
                var colorValues = StringUtils.Between(color,"(",")").Split(",".ToCharArray()).Select(Utils.SafeParse<int>);
                // The list must have exactly three entries; rgb(1,2) or rgb(1,2,3,4) logs a
                // warning and throws ArgumentException.
                if (colorValues.Count() != 3)
                {
                    Logger.Warn("rgb list not having 3 values for {0}", ResName);
                    throw new ArgumentException("Incorrect Rgb list");
                }
                return Color.FromArgb(colorValues.ElementAt(0), colorValues.ElementAt(1), colorValues.ElementAt(2));                
            }
            else
            {
                return ColorTranslator.FromHtml(color);
            }
		}
		/// <summary>
		/// Returns (0,0) whenever the overload below reports false, because its result is
		/// discarded.
		/// </summary>
		public Point GetPosition(string ResName)
		{
			var pos = new Point();
			this.GetPosition(ref pos, ResName);
			return pos;
		}
		/// <summary>
		/// Turns a value like (10,20) into Point(10,20). Values after the second are ignored,
		/// non-numeric parts become 0, a single value throws IndexOutOfRangeException and a missing
		/// key throws from GetString.
		/// </summary>
		public bool GetPosition(ref Point pos, string ResName)
		{
			var posString = GetString(ResName);
            var p = posString?.Between("(", ")")?.Split(",".ToCharArray());
            if (p == null) return false;
            pos = new Point(Utils.SafeParse<int>(p[0]), Utils.SafeParse<int>(p[1]));
			return true;
		}
		/// <summary>
		/// Expects (left,top,right,bottom); Rectangle.FromLTRB turns (10,20,110,70) into X 10, Y
		/// 20, width 100 and height 50. An empty value gives Rectangle.Empty, and a count other
		/// than four throws ArgumentException.
		/// </summary>
		public Rectangle GetRect(string ResName)
		{
			var rectString = this.GetString(ResName);
            if (!string.IsNullOrEmpty(rectString))
            {
                var rect = StringUtils.Between(rectString, "(", ")").Split(",".ToCharArray()).Select(Utils.SafeParse<int>).ToArray();
                if (rect.Length != 4)
                {
                    Logger.Warn("Rect left, top, right, bottom list not having 4 values for {0}", ResName);
                    throw new ArgumentException("Incorrect Rect list");
                }
                return Rectangle.FromLTRB(rect[0], rect[1], rect[2], rect[3]);
            }
			
			return Rectangle.Empty;
		}
		/// <summary>
		/// This is the throwing lookup that the typed getters use; the ref overload further down is
		/// the form that does not throw.
		/// </summary>
		public string  GetString(string ResName)
		{
			            if (!resData.ContainsKey(ResName)) {
                Logger.Warn("Value with resource key not found: '{0}'", ResName);
                throw new ArgumentException();
            }

            return resData[ResName];
		}

		/// <summary>
		/// The object-name forms look up the key ObjectName.ResName, as in "jinglebutton.font".
		/// </summary>
		private static string ObjectKey(string ObjectName, string ResName)
		{
			return ObjectName + "." + ResName;
		}
		public bool CreateFont(out Font Font, string ObjectName, string ResName)
		{
			return CreateFont(out Font, ObjectKey(ObjectName, ResName));
		}
		public bool LoadBitmap(out Bitmap Bitmap, string ObjectName, string ResName)
		{
			return LoadBitmap(out Bitmap, ObjectKey(ObjectName, ResName));
		}
		/// <summary>
		/// Returns false only for a missing key; a present but malformed value still throws from
		/// GetColor.
		/// </summary>
		public bool GetColor(ref Color color, string ResName)
		{
			if (!resData.ContainsKey(ResName)) return false;
			color = GetColor(ResName);
			return true;
		}
		public Color GetColor(string ObjectName, string ResName)
		{
			return GetColor(ObjectKey(ObjectName, ResName));
		}
		/// <summary>
		/// Returns false only for a missing key; bad text does not throw here, because SafeParse
		/// turns it into 0.
		/// </summary>
		public bool GetInteger(ref int retVal, string ResName)
		{
			if (!resData.ContainsKey(ResName)) return false;
			retVal = GetInteger(ResName);
			return true;
		}
		public int GetIntegerC(string ObjectName, string ResName)
		{
			return GetInteger(ObjectKey(ObjectName, ResName));
		}
		public bool GetIntegerC(ref int retVal, string ObjectName, string ResName)
		{
			return GetInteger(ref retVal, ObjectKey(ObjectName, ResName));
		}
		public Point GetPosition(string ObjectName, string ResName)
		{
			return GetPosition(ObjectKey(ObjectName, ResName));
		}
		/// <summary>
		/// Unlike GetString(string), this does not log or throw when the key is missing, and it
		/// leaves str unchanged.
		/// </summary>
		public bool GetString(ref string str, string ResName)
		{
			if (!resData.ContainsKey(ResName)) return false;
			str = resData[ResName];
			return true;
		}
		public string GetStringC(string ObjectName, string ResName)
		{
			return GetString(ObjectKey(ObjectName, ResName));
		}
		#endregion

        /// <summary>
        /// Tries first the .fbr file with the same name beside the resolved .res path. Example:
        /// skins\main.res, relative to the base directory, gives skins\main.fbr in that directory.
        /// A successful package load returns true without reading the .res file, and resFilePath
        /// keeps the name as passed. Otherwise resFilePath becomes absolute and Invalidate parses
        /// the text file.
        /// </summary>
        public bool Init(string ResFileName)
        {
            resFilePath = ResFileName;

            // Diagnostics: compute fully-qualified path and detect FBR candidate
            try
            {
                // This block only logs; it catches its own failures, so a logging problem does not
                // stop loading.
                var cwd = Directory.GetCurrentDirectory();
                var baseDir = AppDomain.CurrentDomain.BaseDirectory;
                var fresFull = Path.IsPathRooted(ResFileName) ? ResFileName : Path.Combine(baseDir, ResFileName);
                var fbrFull = Path.ChangeExtension(fresFull, ".fbr");

                Logger.Info("RM.Init: ResFileName='{0}', CWD='{1}', BaseDir='{2}'", ResFileName, cwd, baseDir);
                Logger.Info("RM.Init: fresFull='{0}', exists={1}; fbrFull='{2}', exists={3}", fresFull, File.Exists(fresFull), fbrFull, File.Exists(fbrFull));
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "RM.Init: diagnostic logging failed");
            }

            // Try to load FBR file first
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var resFullPath = Path.IsPathRooted(ResFileName) ? ResFileName : Path.Combine(baseDirectory, ResFileName);
            var fbrPath = Path.ChangeExtension(resFullPath, ".fbr");
            if (File.Exists(fbrPath))
            {
                // If the package fails after its string table was parsed, resData may hold those
                // entries. Invalidate replaces the whole dictionary once the .res file has been
                // read.
                if (LoadFBRFile(fbrPath))
                {
                    Logger.Info("Loaded FBR file successfully: {0}", fbrPath);
                    return true;
                }
            }

            // Resolve the .res path against the base directory
            var resPath = Path.IsPathRooted(ResFileName) ? ResFileName : Path.Combine(baseDirectory, ResFileName);
            
            // Update resFilePath to the absolute path for subsequent operations
            resFilePath = resPath;

            // Log full path for .res files in non-FBR mode
            try
            {
                var resExists = File.Exists(resFilePath);
                Logger.Info("started reading resources from '{0}', full='{1}', exists={2}", resFilePath, resFilePath, resExists);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "RM.Init: failed to compute full path for logging");
            }

            return Invalidate();
        }

        /// <summary>
        /// Rereads resFilePath and rebuilds the dictionary from scratch. The file is read before
        /// the old dictionary is dropped, so a read failure returns false and leaves the previous
        /// values in place.
        /// </summary>
        public bool Invalidate()
		{
			
            string[] lines;
            try
            {
                lines = File.ReadAllLines(resFilePath);
            }
            catch(Exception ex)
            {
                try
                {
                    var cwd = Directory.GetCurrentDirectory();
                    var baseDir = AppDomain.CurrentDomain.BaseDirectory;
                    var full = Path.GetFullPath(resFilePath);
                    Logger.Error(ex, "can't open resource file! req='{0}', full='{1}', CWD='{2}', BaseDir='{3}'", resFilePath, full, cwd, baseDir);
                }
                catch
                {
                    Logger.Error(ex, "can't open resource file! (and failed to resolve diagnostic paths)");
                }
                return false;
            }


            if (resData != null)
            {
                resData.Clear();
                resData = null;                
            }
            resData = new Dictionary<string, string>();

            var lineCount = 0; //for debugging
            foreach (string rawLine in lines)
            {
                lineCount++;
                var line = rawLine.Trim(); //lot of whitespace can occur

                if (line.StartsWith(";") || string.IsNullOrEmpty(line)) //empty line or comment, skip (";" is not used in creating these numbers, so can be only a comment)
                    continue;

                if (!line.Contains("="))
                {
                    Logger.Warn("line {0} doesn't have '='", lineCount);
                    continue;
                }

                // Splits on every '=' but keeps only the first two parts, so a=b=c stores key a
                // with value b. Key and value are not trimmed separately, so "x = 5" stores key "x
                // " and value " 5".
                var values = line.Split("=".ToCharArray());
                
                var resId = values[0];
                var resVal = values[1];

                try
                {
                    // Dictionary.Add throws on a repeated key, so the first occurrence wins and
                    // later ones are only logged.
                    this.resData.Add(resId, resVal);
                }
                catch
                {
                    Logger.Warn("line {0} has a duplicate key", lineCount);
                }
            }


			return true;
		}

        /// <summary>
        /// Hashes the code page 1252 bytes after folding only ASCII A to Z to lower case, so
        /// accented letters keep their case. Each step computes hash × 33 + byte, wrapping around
        /// in uint. Example: "A" becomes byte 97, giving 5381 × 33 + 97 = 177670.
        /// </summary>
        private uint ComputeDJB2Hash(string str)
        {
            // Convert string to byte array for hash computation
            var encoding = Encoding.GetEncoding(1252); // CODE PAGE 1252 (ANSI)
            byte[] bytes = encoding.GetBytes(str);
            
            // Convert to lowercase as specified
            for (int i = 0; i < bytes.Length; i++)
            {
                // Convert ASCII uppercase letters (A-Z) to lowercase
                if (bytes[i] >= 65 && bytes[i] <= 90) bytes[i] = (byte)(bytes[i] + 32);
            }
            
            // Compute DJB2 hash (better hash function for string hashing)
            uint hash = 5381;
            foreach (byte b in bytes)
            {
                hash = ((hash << 5) + hash) + b; // hash * 33 + b
            }
            
            // Log computed hash for debugging
            Logger.Debug("Hash computed for '{0}' = {1}", str, hash);
            
            return hash;
        }

        #region FBR file support

        /// <summary>
        /// Reads, in order, a fixed-size header, the string table at stringTableOffset and
        /// bitmapCount index entries starting at bitmapIndexOffset. The header and each entry are
        /// marshaled from raw bytes into the FBRHeader and BitmapEntry structs. The header must
        /// decode to the text FBRPLAY2 and carry version 2. Bitmap bytes are not read here; only
        /// their offsets are recorded for LoadBitmapFromFBR.
        /// </summary>
        private bool LoadFBRFile(string fbrPath)
        {
            try
            {
                // Closing the earlier stream first means a reload does not leave the previous
                // package open.
                if (_fbrFileStream != null)
                {
                    _fbrFileStream.Close();
                    _fbrFileStream = null;
                }

                _fbrFileStream = new FileStream(fbrPath, FileMode.Open, FileAccess.Read);

                // Read FBR header
                byte[] headerBytes = new byte[Marshal.SizeOf(typeof(FBRHeader))];
                if (_fbrFileStream.Read(headerBytes, 0, headerBytes.Length) != headerBytes.Length)
                {
                    return false; // Invalid file
                }

                // Convert to struct
                GCHandle headerHandle = GCHandle.Alloc(headerBytes, GCHandleType.Pinned);
                // The byte array is pinned so its address stays fixed while PtrToStructure copies
                // it into the struct; the handle is freed right after.
                FBRHeader header = (FBRHeader)Marshal.PtrToStructure(headerHandle.AddrOfPinnedObject(), typeof(FBRHeader));
                headerHandle.Free();

                // Validate magic and version
                if (Encoding.ASCII.GetString(header.magic) != "FBRPLAY2")
                {
                    return false; // Invalid file format
                }

                if (header.version != 2)
                {
                    return false; // Unsupported version - this loader only supports v2
                }

                // Read string table
                _fbrFileStream.Seek(header.stringTableOffset, SeekOrigin.Begin);
                byte[] stringTableData = new byte[header.stringTableSize];
                if (_fbrFileStream.Read(stringTableData, 0, stringTableData.Length) != stringTableData.Length)
                {
                    return false; // Invalid file
                }

                // Parse string table into resource dictionary
                ParseStringTable(stringTableData, header.stringTableSize);

                // Read bitmap index
                Logger.Debug("Seeking to bitmap index at offset: {0} (0x{0:X})", header.bitmapIndexOffset);
                _fbrFileStream.Seek(header.bitmapIndexOffset, SeekOrigin.Begin);
                
                // Clearing both maps before the loop means a reload does not mix in bitmaps from
                // an earlier package.
                _bitmapIndex.Clear();
                _bitmapDataOffsets.Clear();
                
                Logger.Debug("Loading {0} bitmaps from FBR index...", header.bitmapCount);
                
                // The data blocks are taken as stored back to back from bitmapDataOffset in index
                // order. Example: a start of 1000 and entries of 200 and 50 bytes give offsets
                // 1000 and 1200.
                uint cumulativeOffset = header.bitmapDataOffset;
                
                for (uint i = 0; i < header.bitmapCount; i++)
                {
                    // Read bitmap entry
                    int entrySize = Marshal.SizeOf(typeof(BitmapEntry));
                    byte[] entryBytes = new byte[entrySize];
                    
                    int bytesRead = _fbrFileStream.Read(entryBytes, 0, entrySize);
                    if (bytesRead != entrySize)
                    {
                        Logger.Error("Failed to read complete bitmap entry {0}: got {1} bytes, expected {2}", i, bytesRead, entrySize);
                        // Stopping here keeps the entries read so far; loading still completes and
                        // package mode is enabled.
                        break; // Invalid file
                    }

                    // Convert to struct
                    GCHandle pinnedArray = GCHandle.Alloc(entryBytes, GCHandleType.Pinned);
                    BitmapEntry bitmapEntry = (BitmapEntry)Marshal.PtrToStructure(
                        pinnedArray.AddrOfPinnedObject(), typeof(BitmapEntry));
                    pinnedArray.Free();

                    // Store in index using the lowercased original path as key
                    string pathFromEntry = bitmapEntry.originalPath;
                    // Entries without a path are skipped, and their size is not added to the
                    // running offset.
                    if (!string.IsNullOrEmpty(pathFromEntry))
                    {
                        // Store with lowercase path for case-insensitive consistency
                        _bitmapDataOffsets[pathFromEntry.ToLower()] = cumulativeOffset;
                        cumulativeOffset += bitmapEntry.dataSize;
                        
                        // A repeated path overwrites the earlier entry and offset, so the last
                        // entry with that path wins.
                        _bitmapIndex[pathFromEntry.ToLower()] = bitmapEntry;
                        
                        Logger.Debug("Loaded bitmap index {0}: path='{1}', size={2}, offset={3}", 
                            i, pathFromEntry, bitmapEntry.dataSize, _bitmapDataOffsets[pathFromEntry.ToLower()]);
                    }
                }

                _isUseFBR = true;
                Logger.Info("Successfully loaded FBR file: {0} with {1} bitmaps in index", fbrPath, _bitmapIndex.Count);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Exception while loading FBR file: {0}", fbrPath);
                return false;
            }
        }

        /// <summary>
        /// Each record holds a 16-bit key length and a 16-bit value length in the machine's byte
        /// order, then the ASCII key and the ASCII value, each followed by one terminator byte that
        /// is skipped. Example: lengths 4 and 6 make a record of 2 + 2 + 4 + 1 + 6 + 1 = 16 bytes.
        /// A record cut short by the end of the table stops parsing, and earlier records are kept.
        /// </summary>
        private void ParseStringTable(byte[] data, uint size)
        {
            // Initialize the resource dictionary if it doesn't exist
            if (resData == null)
            {
                // The dictionary is created only when null, so package entries merge into whatever
                // an earlier load left, and a key already present is overwritten.
                resData = new Dictionary<string, string>();
            }

            // Parse string table entries in FBR format
            uint offset = 0;
            while (offset < size)
            {
                if (offset + sizeof(ushort) > size) break; // Not enough data for length

                // Read string lengths
                ushort keyLength = BitConverter.ToUInt16(data, (int)offset);
                offset += sizeof(ushort);
                
                if (offset + sizeof(ushort) > size) break; // Not enough data for length
                
                ushort valueLength = BitConverter.ToUInt16(data, (int)offset);
                offset += sizeof(ushort);

                if (offset + keyLength + 1 > size) break; // Not enough data for key + terminator

                // Read key
                string key = Encoding.ASCII.GetString(data, (int)offset, keyLength);
                offset += keyLength + 1u; // +1 for null terminator

                if (offset + valueLength + 1 > size) break; // Not enough data for value + terminator

                // Read value  
                string value = Encoding.ASCII.GetString(data, (int)offset, valueLength);
                offset += valueLength + 1u; // +1 for null terminator

                // Add to resource dictionary - this will overwrite any existing entries with same key
                resData[key] = value;
            }
        }

        #endregion

    }
}
