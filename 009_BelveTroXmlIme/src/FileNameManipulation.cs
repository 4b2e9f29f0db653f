/*
 * Converts between a song's audio path (.mp3, .mp2 or .wav), its companion ".ime.xml" metadata
 * path and the extensionless base path kept in a database. Paths built from ServerPath, Directory
 * and FileName columns are joined with backslashes and then checked on disk for each audio
 * extension in turn. FindSongInTable works in the other direction: it strips the extension and
 * looks up the song's PjesmaID with an OleDb query. GetFileNameFromSongID reads the three columns
 * for an ID and sends them back through the same join-and-check path. The database methods need an
 * already opened connection and close their own reader and command.
 */
using System;
using System.IO;
using NLog;

namespace BelveTro.XmlIme
{
	public abstract class FileNameManipulation
	{
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only the three audio extensions are replaced, by cutting four characters, so "Song.MP3 "
        /// becomes "Song.ime.xml". A name already ending in ".ime.xml" comes back trimmed. Anything
        /// else, such as "Song.ogg", gets the suffix appended and becomes "Song.ogg.ime.xml". The
        /// test ignores case, but the result keeps the original casing.
        /// </summary>
        public static string ChangeExtensionToImeXML( string strFileName ) {
			if ( ( strFileName.ToLower().Trim().EndsWith( ".mp3" ) ) || ( strFileName.ToLower().Trim().EndsWith( ".mp2" ) ) || ( strFileName.ToLower().Trim().EndsWith( ".wav" ) ) ) return strFileName.Trim().Substring( 0, strFileName.Trim().Length - 4 ) + ".ime.xml";
			else if ( ( strFileName.ToLower().Trim().EndsWith( ".ime.xml" ) ) ) return strFileName.Trim();
			else  return strFileName.Trim() + ".ime.xml";
	    }

		/// <summary>
		/// Checks the disk in the fixed order .mp3, .mp2, .wav, so if both "a.mp3" and "a.wav"
		/// exist the mp3 is returned. Returns an empty string when none of them exists.
		/// </summary>
		public static string FindSongFileNameFromFilenameWithoutExtension( string strFileName ) {
			if ( System.IO.File.Exists( strFileName.Trim() + ".mp3" ) ) return strFileName.Trim() + ".mp3";
			else if ( System.IO.File.Exists( strFileName.Trim() + ".mp2" ) ) return strFileName.Trim() + ".mp2";
			else if ( System.IO.File.Exists( strFileName.Trim() + ".wav" ) ) return strFileName.Trim() + ".wav";
			else return "";
		}

		/// <summary>
		/// Blank parts are skipped, but a backslash still goes before Directory and FileName when
		/// ServerPath is empty, so ("", "Pop", "x") gives "\Pop\x". FileName is only end-trimmed,
		/// so its leading spaces are kept.
		/// </summary>
		public static string GetFileNameFromFilenameInDB( string strServerPath, string strDirectory, string strFileName ) {
			string strData = "";
			if ( strServerPath.Trim() != "" ) strData = strServerPath.Trim();
			if ( strDirectory.Trim() != "" ) {
				strData += "\\";
				strData += strDirectory.Trim();
			}
			if ( strFileName.TrimEnd() != "" ) {
				strData += "\\";
				strData += strFileName.TrimEnd();
			}
			return FindSongFileNameFromFilenameWithoutExtension( strData );
		}

		/// <summary>
		/// Uses the same join as GetFileNameFromFilenameInDB but returns the extensionless path
		/// without checking the disk, so it can name a file that does not exist.
		/// </summary>
		public static string GetMissingFileFileNameFromFilenameInDB( string strServerPath, string strDirectory, string strFileName ) {
			string strData = "";
			if ( strServerPath.Trim() != "" ) strData = strServerPath.Trim();
			if ( strDirectory.Trim() != "" ) {
				strData += "\\";
				strData += strDirectory.Trim();
			}
			if ( strFileName.TrimEnd() != "" ) {
				strData += "\\";
				strData += strFileName.TrimEnd();
			}
			return strData;
		}

		/// <summary>
		/// Treats the last four characters as the extension and replaces them with ".~". It then
		/// appends more tildes until the name is unused, e.g. "C:\a\Song.mp3" gives "C:\a\Song.~",
		/// or "C:\a\Song.~~" if that file already exists.
		/// </summary>
		public static string GetBackupName( string strFileName ) {
			string strData = strFileName.Trim().Substring( 0, strFileName.Trim().Length - 4 ) + ".~";
			while ( System.IO.File.Exists( strData ) ) strData += "~";
			return strData;
		}

		/// <summary>
		/// Both paths must exist on disk. Keeps the first path minus its last four characters and
		/// adds the audio extension of the second, so ("D:\x\Song.wav", "E:\y\Other.MP3") gives
		/// "D:\x\Song.mp3". Any other extension throws FileNotFoundException.
		/// </summary>
		public static string GetPathAndFilenameFromOneAndExtensionFromOtherFilename( string strFileNamePF, string strFileNameE ) {
			if ( !System.IO.File.Exists( strFileNamePF ) || !System.IO.File.Exists( strFileNameE ) ) throw new System.IO.FileNotFoundException( "Both files must exist!" );
			if ( strFileNameE.ToLower().Trim().EndsWith( ".mp3" ) ) return strFileNamePF.Trim().Substring( 0, strFileNamePF.Trim().Length - 4 ) + ".mp3";
			else if( strFileNameE.ToLower().Trim().EndsWith( ".mp2" ) ) return strFileNamePF.Trim().Substring( 0, strFileNamePF.Trim().Length - 4 ) + ".mp2";
            else if ( strFileNameE.ToLower().Trim().EndsWith( ".wav" ) ) return strFileNamePF.Trim().Substring( 0, strFileNamePF.Trim().Length - 4 ) + ".wav";
            else throw new System.IO.FileNotFoundException( "File doesn't have apropriate extension!" );
		}

        /// <summary>
        /// ".ime.xml" is eight characters long, hence the longer cut. Other extensions stay in
        /// place.
        /// </summary>
        public static string GetSongFileNameWithoutExtension( string strFileName ) {
            if ( ( strFileName.ToLower().Trim().EndsWith( ".mp3" ) ) || ( strFileName.ToLower().Trim().EndsWith( ".mp2" ) ) || ( strFileName.ToLower().Trim().EndsWith( ".wav" ) ) ) return strFileName.Trim().Substring( 0, strFileName.Trim().Length - 4 );
            else if ( ( strFileName.ToLower().Trim().EndsWith( ".ime.xml" ) ) ) return strFileName.Trim().Substring( 0, strFileName.Trim().Length - 8 );
            else return strFileName.Trim();
        }

        /// <summary>
        /// Works like GetSongFileNameWithoutExtension, but only on the name part left by
        /// Path.GetFileName, and without trimming.
        /// </summary>
        public static string GetSongFileNameWithoutExtensionAndPath( string strFileName ) {
            string strData = Path.GetFileName( strFileName );
            if ((strData.ToLower().EndsWith(".mp3")) || (strData.ToLower().EndsWith(".mp2")) || (strData.ToLower().EndsWith(".wav"))) return strData.Substring(0, strData.Length - 4);
            else if ((strData.ToLower().EndsWith(".ime.xml"))) return strData.Substring(0, strData.Length - 8);
            else return strData;
        }

        /// <summary>
        /// Returns the matching PjesmaID, or -1 when no row matches or any step throws.
        /// </summary>
        public static int FindSongInTable(string strFileName, string searchInTable, System.Data.OleDb.OleDbConnection NordeLor_Database) {
            System.Data.OleDb.OleDbCommand NordeLor_OleDbCommand = null;
            System.Data.OleDb.OleDbDataReader NordeLor_OleDbDataReader = null;
            int iSearchData = -1;
            try {
                string DBFileName = GetSongFileNameWithoutExtension(strFileName);
                // Stored paths have no extension, so the key is the extensionless path. It is
                // compared to the columns joined with backslashes. The table name goes into the
                // SQL text; the path is the one positional ? parameter.
                NordeLor_OleDbCommand = new System.Data.OleDb.OleDbCommand("SELECT PjesmaID FROM " + searchInTable + " WHERE ( ServerPath + \"\\\" + Directory + \"\\\" + FileName ) = ?;", NordeLor_Database);
                NordeLor_OleDbCommand.Parameters.AddWithValue("?", DBFileName);
                NordeLor_OleDbDataReader = NordeLor_OleDbCommand.ExecuteReader();
                if (NordeLor_OleDbDataReader.Read()) iSearchData = NordeLor_OleDbDataReader.GetInt32(0);
                else {
                    NordeLor_OleDbDataReader.Close();
                    NordeLor_OleDbDataReader = null;
                    NordeLor_OleDbCommand.Dispose();
                    NordeLor_OleDbCommand = null;
                    NordeLor_OleDbCommand = new System.Data.OleDb.OleDbCommand("SELECT PjesmaID FROM " + searchInTable + " WHERE ( ( ServerPath + \"\\\" + FileName ) = ? ) AND ( ( Directory = \"\" ) OR ( Directory IS NULL ) );", NordeLor_Database);
                    NordeLor_OleDbCommand.Parameters.AddWithValue("?", DBFileName);
                    NordeLor_OleDbDataReader = NordeLor_OleDbCommand.ExecuteReader();
                    if (NordeLor_OleDbDataReader.Read()) iSearchData = NordeLor_OleDbDataReader.GetInt32(0);
                }
            }
            catch {
                iSearchData = -1;
            } finally {
                if( NordeLor_OleDbDataReader != null ) NordeLor_OleDbDataReader.Close();
                if( NordeLor_OleDbCommand != null ) NordeLor_OleDbCommand.Dispose();
            }
            return iSearchData;
        }

        public static int FindSongInDB(string strFileName, System.Data.OleDb.OleDbConnection NordeLor_Database) {
            // Searches the LIBRARY table.
            return FindSongInTable(strFileName, "LIBRARY", NordeLor_Database);
        }

		/// <summary>
		/// An unknown ID or a failed query leaves all three parts empty, so only the bare
		/// extensions are checked and the result is usually an empty string.
		/// </summary>
		public static string GetFileNameFromSongID( int iSongID, System.Data.OleDb.OleDbConnection NordeLor_Database ) {
			System.Data.OleDb.OleDbCommand NordeLor_OleDbCommand = null;
			System.Data.OleDb.OleDbDataReader NordeLor_OleDbDataReader = null;
			string strServerPath = "";
			string strDirectory = "";
			string strFileName = "";
			try {
				NordeLor_OleDbCommand = new System.Data.OleDb.OleDbCommand( "SELECT ServerPath, Directory, FileName FROM LIBRARY WHERE PjesmaID = " + iSongID.ToString() + ";", NordeLor_Database );
				NordeLor_OleDbDataReader = NordeLor_OleDbCommand.ExecuteReader();
				if ( NordeLor_OleDbDataReader.Read() ) {

					// NULL columns become empty strings so the join can skip them.
					if ( !NordeLor_OleDbDataReader.IsDBNull( 0 ) ) strServerPath = NordeLor_OleDbDataReader.GetString( 0 ); else strServerPath = "";
					if ( !NordeLor_OleDbDataReader.IsDBNull( 1 ) ) strDirectory = NordeLor_OleDbDataReader.GetString( 1 ); else strDirectory = "";
					if ( !NordeLor_OleDbDataReader.IsDBNull( 2 ) ) strFileName = NordeLor_OleDbDataReader.GetString( 2 ); else strFileName = "";
				}
			} catch ( Exception exc ) {
	            // Failures are logged at Info level and the method goes on with whatever parts it
	            // has read.
	            Logger.Info(exc.Message);
            }  finally {
				if( NordeLor_OleDbDataReader != null ) NordeLor_OleDbDataReader.Close();
				if( NordeLor_OleDbCommand != null ) NordeLor_OleDbCommand.Dispose();
				
			}
			return FileNameManipulation.GetFileNameFromFilenameInDB( strServerPath, strDirectory, strFileName );
		}
	}
}
