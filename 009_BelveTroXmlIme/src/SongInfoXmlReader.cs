/*
 * Deserializes a SongInfo from an ".ime.xml" file, where Filename and Length are adjusted
 * afterwards, or from an in-memory string, where they are left as stored.
 */
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace BelveTro.XmlIme
{
	public class SongInfoXmlReader
	{
		public SongInfoXmlReader() {}

		/// <summary>
		/// Filename is reduced to its bare base name and placed in the XML file's folder. Reading
		/// "D:\m\a.ime.xml" whose stored Filename is "C:\old\a.mp3" gives "D:\m\a".
		/// </summary>
		public SongInfo ReadFromFile( string strFileName ) {
			SongInfo objSongInfo;
			XmlSerializer serializer = new XmlSerializer( typeof( SongInfo ) );
			FileStream objFileStream = new FileStream( strFileName, FileMode.Open, FileAccess.Read );
			objSongInfo = ( SongInfo )serializer.Deserialize( objFileStream );
			objFileStream.Close();
			objSongInfo.Filename = FileNameManipulation.GetSongFileNameWithoutExtensionAndPath( objSongInfo.Filename );
			objSongInfo.Filename = Path.GetDirectoryName( strFileName ) + "\\" + objSongInfo.Filename;
			// Length is clipped to the logical window, e.g. start 2000, end 180000 and length
			// 200000 give 178000.
			if ( objSongInfo.Length.Duration + objSongInfo.LogicalStart.Duration > objSongInfo.LogicalEnd.Duration ) // Logical Start-End in playlist set
				objSongInfo.Length.Duration = objSongInfo.LogicalEnd.Duration - objSongInfo.LogicalStart.Duration;
			return objSongInfo;
		}

		/// <summary>
		/// Encodes the string as UTF-8 bytes so the serializer can read it from a stream.
		/// </summary>
		public static SongInfo ReadFromString( string DataString ) {
			SongInfo objSongInfo;

			UTF8Encoding Encoder = new UTF8Encoding();
			MemoryStream objMemoryStream = new MemoryStream( Encoder.GetBytes( DataString ) );
		    
			XmlSerializer Serializer = new XmlSerializer( typeof( SongInfo ) );
			objSongInfo = ( SongInfo ) Serializer.Deserialize( objMemoryStream );
			objMemoryStream.Close();
            return objSongInfo;
		}
	}
}
