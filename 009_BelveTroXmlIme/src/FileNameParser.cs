/*
 * Parses metadata from a file name shaped like "(track) [album] artist - title #id,year.ext" by
 * consuming the name from left to right. Each field is cut from the remainder in its own try
 * block, so a missing delimiter or a non-numeric number leaves that field empty or zero while
 * later fields can still be read. isParsed is set once every step has run, whether or not any
 * field was found.
 */
using System;
using System.IO;

namespace BelveTro.XmlIme
{
	public class FileNameParser
	{
		private string strTrackNo;
		private string strAlbum;
		private string strArtist;
		private string strTitle;
		private string strID;
		private string strYear;
		private int iTrackNo;
		private int iYear;
		public bool isParsed;
		public int TrackNo { get { return this.iTrackNo; } }
		public string Album { get { return this.strAlbum; } }
		public string Artist { get { return this.strArtist; } }
		public string Title { get { return this.strTitle; } }
		public string ID { get { return this.strID; } }
		public int Year { get { return this.iYear; } }

		/// <summary>
		/// For example, "(03) [Best Of] Ana - Song #123,1999.mp3" gives TrackNo 3, Album "Best Of",
		/// Artist "Ana", Title "Song", ID "123" and Year 1999.
		/// </summary>
		public FileNameParser( string strFileName ) {
			string strRemainingFileName = Path.GetFileName( strFileName.Trim() );
			isParsed = false;
			try {
				// The first character is dropped without a check; it is taken to be the opening
				// bracket.
				strRemainingFileName = strRemainingFileName.Remove( 0, 1 );
				strTrackNo = strRemainingFileName.Substring( 0, strRemainingFileName.IndexOf( ')' ) ).Trim();
				iTrackNo = System.Convert.ToInt32( strTrackNo );
			}
			catch {
				strTrackNo = "";
				iTrackNo = 0;
			}
			try {
				// If a delimiter is missing, IndexOf returns -1 and Remove(0, 0) removes nothing,
				// so the remainder passes on unchanged. Substring with length -1 then throws, and
				// the catch blanks the field.
				strRemainingFileName = strRemainingFileName.Remove( 0, strRemainingFileName.IndexOf( '[' ) + 1 );
				strAlbum = strRemainingFileName.Substring( 0, strRemainingFileName.IndexOf( ']' ) ).Trim();
			}
			catch {
				strAlbum = "";
			}
			try {
				strRemainingFileName = strRemainingFileName.Remove( 0, strRemainingFileName.IndexOf( ']' ) + 1 );
				strArtist = strRemainingFileName.Substring( 0, strRemainingFileName.IndexOf( '-' ) ).Trim();
			}
			catch {
				strArtist = "";
			}
			try {
				strRemainingFileName = strRemainingFileName.Remove( 0, strRemainingFileName.IndexOf( '-' ) + 1 );
				strTitle = strRemainingFileName.Substring( 0, strRemainingFileName.IndexOf( '#' ) ).Trim();
			}
			catch {
				strTitle = "";
			}
			try {
				strRemainingFileName = strRemainingFileName.Remove( 0, strRemainingFileName.IndexOf( '#' ) + 1 );
				strID = strRemainingFileName.Substring( 0, strRemainingFileName.IndexOf( ',' ) ).Trim();
			}
			catch {
				strID = "";
			}
			try {
				strRemainingFileName = strRemainingFileName.Remove( 0, strRemainingFileName.IndexOf( ',' ) + 1 );
				// The year ends at the first '.', where the extension begins.
				strYear = strRemainingFileName.Substring( 0, strRemainingFileName.IndexOf( '.' ) ).Trim();
				iYear = System.Convert.ToInt32( strYear );
			}
			catch {
				strYear = "";
				iYear = 0;
			}
            isParsed = true;
		}
	}
}
