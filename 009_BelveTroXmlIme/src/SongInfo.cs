/*
 * Defines the object model of a song's ".ime.xml" file in the shape XmlSerializer needs: public
 * fields and parameterless constructors. Fields marked XmlAttribute are written as attributes, and
 * the XmlArrayItem attributes list the concrete types an untyped ArrayList may hold.
 * SongInfoLoader maps an audio or base name to its companion XML path and passes it to
 * SongInfoXmlReader. It returns null when that file is absent.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace BelveTro.XmlIme
{
	public enum LogChangesEntryActionType { Scan, Details, Markers, Initial };
    public enum attributeType { undefined, simpleNumeric, simpleText, complexText };

    /// <summary>
    /// Holds a duration in whole milliseconds.
    /// </summary>
    public class durationType
	{
		public int Duration;

		public durationType() {}
		/// <summary>
		/// Truncates toward zero, so 2.9999 s becomes 2999 ms; AsSeconds divides back to 2.999.
		/// </summary>
		public durationType( double sec ) { Duration = (int)( sec * 1000.0 ); }
		public durationType( int msec ) { Duration = msec; }

		public double AsSeconds { get { return Duration / 1000.0; } }
	}

	public class personType
	{
		[ XmlAttribute ] public int ID;
		public string FirstName;
		public string LastName;
		public string Initials;

		public personType() {}
	}

	public class logChangesEntryType
	{
		[ XmlAttribute ] public int UserID;
		public string UserName;
		public DateTime DateTimeChanged;
		public LogChangesEntryActionType ActionType;
		public logChangesEntryType() {}
	}

	/// <summary>
	/// Type is get-only, so XmlSerializer does not write it. The element name chosen from the
	/// XmlArrayItem list on AttributeValues carries the concrete class instead.
	/// </summary>
	public abstract class AttributeBase
	{
		[ XmlAttribute ] public int ID;
		public string AttributeName;
		public abstract attributeType Type { get; }
	}

	public class SimpleNumericAttribute: AttributeBase
	{
		public int Value;
		public override attributeType Type { get { return attributeType.simpleNumeric; } }
		public SimpleNumericAttribute() {}
	}

	public class SimpleTextAttribute: AttributeBase
	{
		public string Value;
		public override attributeType Type { get { return attributeType.simpleText; } }
		public SimpleTextAttribute() {}
	}

	public class ComplexTextAttribute: AttributeBase
	{
		/// <summary>
		/// Each entry is written as a string item. The constructor creates the list so it is not
		/// null after construction.
		/// </summary>
		[XmlArrayItem (null, typeof(string))]
        public ArrayList Values;
        public ComplexTextAttribute() 
		{
			Values = new ArrayList();
		}
		public override attributeType Type { get { return attributeType.complexText; } }
	}

	public class albumType
	{
		[XmlAttribute] public int ID;
		public string Title;
		public string Producer;
		public string Publisher;
		public int Year;
		public albumType() {}
	}

	public class HookDefinition
	{
		/// <summary>
		/// Name starts empty and Created starts at the local time of construction. Deserialization
		/// overwrites either when the XML holds a value.
		/// </summary>
		public string Name { get; set; } = string.Empty;
		public int CueInMs { get; set; }
		public int FadeInMs { get; set; }
		public int EOMMs { get; set; }
		public int CueOutMs { get; set; }
		public DateTime Created { get; set; } = DateTime.Now;
	}

	public class SongInfo
	{
		[XmlAttribute] public int ID;
		public string Title;
		public string Author;
		public string Category;
		public DateTime DateRecorded;
		public string Filename;
		public char Ending;
		public durationType LogicalStart;
		public durationType LogicalEnd;
		public durationType Length;
		public durationType ToVocals;
		public personType LyricsAuthor;
		public personType MusicAuthor;
		public personType Arranger;
		public albumType Album;
		public int Year;
		public int TrackNo;
		public logChangesEntryType ChangeEntry;
		/// <summary>
		/// These three entries let AttributeValues hold a mix of numeric, text and multi-text
		/// attributes and read each back as its own class.
		/// </summary>
		[ XmlArrayItem( typeof( SimpleNumericAttribute ) ) ]
		[ XmlArrayItem( typeof( SimpleTextAttribute ) ) ]
		[ XmlArrayItem( typeof( ComplexTextAttribute ) ) ]
		public ArrayList AttributeValues;

		/// <summary>
		/// Each hook is written as a "Hook" element inside Hooks.
		/// </summary>
		[ XmlArrayItem( "Hook" ) ]
		public List<HookDefinition> Hooks { get; set; } = new List<HookDefinition>();

        public SongInfo() 
		{
			this.AttributeValues = new ArrayList();
		}
	}

	public class SongInfoLoader
	{
		public SongInfoLoader() {}

		/// <summary>
		/// Returns null when no companion XML exists. The name goes through ChangeExtensionToImeXML
		/// twice, once to test for the file and once to read it.
		/// </summary>
		public static SongInfo GetSongInfoFromFileName( string strFileName ) {
			SongInfo objSongInfo = null;
			if ( File.Exists( FileNameManipulation.ChangeExtensionToImeXML( strFileName ) ) ) {
				SongInfoXmlReader xmlReader = new SongInfoXmlReader();
				objSongInfo = xmlReader.ReadFromFile( FileNameManipulation.ChangeExtensionToImeXML( strFileName ) );
			}
			return objSongInfo;
		}
	}
}
