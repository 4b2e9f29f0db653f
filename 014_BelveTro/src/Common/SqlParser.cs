/*
 * Takes a SELECT query as text and builds variants of it: an ID-only query, the full query with a
 * WHERE and ORDER BY, a query with a chosen column list, and a TOP-n search query. The constructor
 * splits the text before the last " FROM " at commas into a table mapping each column alias to its
 * source expression. Each later method looks columns up by alias and puts new text between the
 * part before the first column and the part from the last " FROM " on. The parsing is purely
 * textual, so the query must use upper-case " FROM " and " AS " surrounded by spaces, and a comma
 * inside an expression splits it into two columns.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BelveTro.Common
{
	public class SqlParser
	{
		string _originalQuery;
		string _idColumn;

		/// <summary>
		/// Maps each alias to its column expression and is filled once during construction; a
		/// repeated alias makes Dictionary.Add throw there.
		/// </summary>
		Dictionary<string, string> _columnTable = new Dictionary<string, string>();
		/// <summary>
		/// Expression of the first parsed column; IndexOf on it finds where the select list begins
		/// when queries are rebuilt.
		/// </summary>
		string _firstColumn = "";
		string _usageCountColumn  = "";
		string _searchColumn = "";

		BelveTro.Common.UI.Column _idColumnS;
		BelveTro.Common.UI.Column _usageCountColumnS;
		BelveTro.Common.UI.Column _searchColumnS;

		public Dictionary<string, string> FoundColumns	
		{
			get
			{
				return _columnTable;
			}
		}

		/// <summary>
		/// Every constructor turns \n and \r into spaces so that " FROM " and " AS " still match
		/// across line breaks, then parses the columns at once; a query with no " FROM " makes
		/// Substring throw.
		/// </summary>
		public SqlParser(string OriginalQuery, string IDColumn)
		{
			_originalQuery = OriginalQuery.Replace("\n", " ");
			_originalQuery = _originalQuery.Replace("\r", " ");
			_idColumn = IDColumn;
			GetColumns(_originalQuery);
		}
		public SqlParser(string OriginalQuery, string IDColumn, string SearchColumn, string UsageCountColumn)
		{
			_originalQuery = OriginalQuery.Replace("\n", " ");
			_originalQuery = _originalQuery.Replace("\r", " ");
			_idColumn = IDColumn;
			_searchColumn = SearchColumn;
			_usageCountColumn = UsageCountColumn;
			GetColumns(_originalQuery);
		}
		/// <summary>
		/// Takes the ID, search and usage-count names from each Column's Naziv and keeps the search
		/// Column, whose Tip later chooses the comparison in search queries.
		/// </summary>
		public SqlParser(
			string OriginalQuery,
			BelveTro.Common.UI.Column IDColumn,
			BelveTro.Common.UI.Column SearchColumn,
			BelveTro.Common.UI.Column UsageCountColumn)
		{
			_originalQuery = OriginalQuery.Replace("\n", " ");
			_originalQuery = _originalQuery.Replace("\r", " ");
			_idColumnS = IDColumn;
			_searchColumnS = SearchColumn;
			_usageCountColumnS = UsageCountColumn;
			_idColumn = IDColumn.Naziv;
			_searchColumn = SearchColumn.Naziv;
			_usageCountColumn = UsageCountColumn.Naziv;
			GetColumns(_originalQuery);
		}

		/// <summary>
		/// Leaves the ID column null, so any method that looks up the ID column by key throws with
		/// this constructor.
		/// </summary>
		public SqlParser( string OriginalQuery) {
			_originalQuery = OriginalQuery.Replace("\n", " ");
			_originalQuery = _originalQuery.Replace("\r", " ");
			GetColumns(_originalQuery);			
		}



		/// <summary>
		/// Replaces the select list with the ID column alone, appends the WHERE built from the
		/// filter parts and, when SortColumn is not empty, an ORDER BY on the expression mapped to
		/// that alias; an unknown alias throws KeyNotFoundException.
		/// </summary>
		public string GetIDQuery(string SortColumn, bool Ascending, List<string> FilterWhereParts)
		{
			string TempID = ConstructIDQuery(_originalQuery, _idColumn);
			if (FilterWhereParts != null)
			{
				TempID += ConstructWhereClause(FilterWhereParts);
			}
			if (SortColumn != "")
			{
				TempID += " ORDER BY " + _columnTable[SortColumn];
				if (Ascending)
				{
					TempID += " ASC";
				}
				else
				{
					TempID += " DESC";
				}
			}
			return TempID;
		}

		/// <summary>
		/// Keeps the original select list, and appends the WHERE and ORDER BY to the end of the
		/// stored text, so the query is expected to end with its FROM clause.
		/// </summary>
		public string GetDataQuery(string SortColumn, bool Ascending, List<string> FilterWhereParts)
		{
			string TempData = _originalQuery;
			if (FilterWhereParts != null)
			{
				TempData += ConstructWhereClause(FilterWhereParts);
			}
			if (SortColumn != "")
			{
				TempData += " ORDER BY " + _columnTable[SortColumn];
				if (Ascending)
				{
					TempData += " ASC";
				}
				else
				{
					TempData += " DESC";
				}
			}

			return TempData;
		}

		public string GetDataQuery(string[] Columns,string UsageCountColumn, List<string> LayoutAffectingColumns)
		{
			if (Columns.Length == 0)
			{
				throw new Exception("Columns lenght can't be zero");
			}
			return ConstructColumnsQuery(_originalQuery, _idColumn, Columns, UsageCountColumn, LayoutAffectingColumns);
		}
		public string GetDataQuery(List<string> LayoutAffectingColumns)
		{
			if (_columnTable.Keys.Count == 0)
			{
				throw new Exception("Nema niti jednog stupca!");
			}
			return ConstructColumnsQuery(LayoutAffectingColumns);
		}

		/// <summary>
		/// Single quotes are doubled so the search text can sit inside a SQL string literal, and
		/// the query asks for TOP 1.
		/// </summary>
		public string GetSearchQuery(string SortColumn, string SearchString)
		{
			if (SortColumn == "")
			{
				throw new Exception("Empty strings detected");
			}
			SearchString = SearchString.Replace("'", "''");
			return ConstructSearchQuery(_originalQuery,_idColumn,_searchColumn,  SortColumn, SearchString, 1);
		}

		public string GetSearchQuery(string SortColumn, string SearchString, int brojRedaka)
		{
			if (SortColumn == "")
			{
				throw new Exception("Empty strings detected");
			}
			SearchString = SearchString.Replace("'", "''");
			return ConstructSearchQuery(_originalQuery, _idColumn, _searchColumn, SortColumn, SearchString, brojRedaka);
		}

		private void GetColumns(string Query) {
			// Everything before the last " FROM ", including the SELECT keyword, is split at
			// commas; the keyword stays on the first piece, and ParseColumnName removes it by
			// counting tokens.
			int IndexFrom = Query.LastIndexOf(" FROM ");

			string[] Columns = Query.Substring(0, IndexFrom).Split(char.Parse(","));
			for (int i = 0; i < Columns.Length; i++)
			{
				ParseColumnName(Columns[i]);
			}
		}

		/// <summary>
		/// Splits the piece into non-empty space-separated tokens and chooses the text by their
		/// count. One or three tokens keep the whole trimmed piece ("a.Name", "a.Name AS N"). Two
		/// tokens keep the second, so "SELECT a.Id" becomes "a.Id". More than three keep all tokens
		/// rejoined if " AS " appears, otherwise only the last token. An empty piece throws.
		/// </summary>
		private void ParseColumnName(string UnparsedColumn) {
			
			// find alias
			string first  =  UnparsedColumn.Trim();
		  string[] pomocna =  UnparsedColumn.Split(' ');
		  string strPomocna;
		  List<string> sPom = new List<string>(); 
		  for(int i =0; i < pomocna.Length; ++i)
		  {
        if(pomocna[i] != "")
        {
          sPom.Add(pomocna[i]);
        }        
		  }

		  if(sPom.Count == 1 || sPom.Count == 3)
      {
        
      }
      else if(sPom.Count == 2)
      {
        first =  sPom[1];
      }
      else if(sPom.Count > 3)
      {
        strPomocna = ""; //default
        if((first.LastIndexOf(" AS ")) != -1)
        {
          foreach(string s in sPom)
          {
            strPomocna += s.Trim() + " ";
          }
          first = strPomocna;
        }
        else
        {
          first = sPom[sPom.Count-1];
        }

      }
      else
      {
        throw new Exception("Can't parse");
      }
      

			// With " AS ", the alias is the text after the last " AS " with single quotes removed,
			// and the column is the text before it, so "a.Name AS 'N'" maps N to a.Name.
			if (first.LastIndexOf(" AS ") != -1)
			{
				string Column = first.Substring(0, first.LastIndexOf(" AS ")).Trim();
				string Alias = first.Substring(first.LastIndexOf(" AS ") + 4).Trim();
				Alias = Alias.Trim().Replace("'","");
				_columnTable.Add(Alias, Column);
				if (_firstColumn == "")
				{
					_firstColumn = Column;
				}
			}
			else
			{
				first = first.Trim();
				// Without an alias, the key is the text after the last '.', or the whole text when
				// there is no dot: "a.Name" maps Name to a.Name.
				string alias = first.Substring(first.LastIndexOf(".") + 1);
				_columnTable.Add(alias, first);
				if (_firstColumn == "")
				{
					_firstColumn = first;
				}
			}
		}

		/// <summary>
		/// Keeps the text before the first occurrence of the first column, puts the ID expression
		/// in place of the select list, and keeps the text from the last " FROM " on. For "SELECT
		/// a.Id, a.Name FROM T a" with ID alias Id this gives "SELECT  a.Id  FROM T a".
		/// </summary>
		private string ConstructIDQuery(string Query, string IDColumn)
		{
			string IDColumnName = _columnTable[IDColumn];
			if (IDColumnName == "")
			{
        throw new Exception("Empty IDColumn string error.");
			}

			string IDQuery = _firstColumn;

			return Query.Substring(0, Query.IndexOf(IDQuery))
				+ " " + IDColumnName + " "
				+ Query.Substring(Query.LastIndexOf(" FROM "));
		}

		/// <summary>
		/// Puts " WHERE " before the parts and joins them with " AND ", except that a part with "
		/// OR " inside its first 7 characters, such as " OR x=1", is appended without AND. An empty
		/// list gives an empty string.
		/// </summary>
		public string ConstructWhereClause(List<string> FilterWhereParts)
		{
			string WhereClause = "";
			if (FilterWhereParts.Count > 0)
			{
				WhereClause = " WHERE ";
			}

			foreach (string part in FilterWhereParts)
			{
				if(part.IndexOf(" OR ",0,Math.Min(7, part.Length) ) == -1 && part != FilterWhereParts[0] )
				{
					WhereClause += " AND ";
				}
				WhereClause += part;
			}
			return WhereClause;
		}

		/// <summary>
		/// Builds the select list as "expression AS alias" entries in this order: the ID column if
		/// it was not requested, the usage-count column if it was not requested, each layout column
		/// not requested, then each requested alias that is in the table other than the usage-count
		/// alias. Requested aliases missing from the table are skipped, while a missing ID,
		/// usage-count or layout alias throws KeyNotFoundException.
		/// </summary>
		private string ConstructColumnsQuery(string Query, string IDColumn, string[] Columns, string UsageCountColumn, List<string> LayoutAffectingColumns)
		{
			string firstPart = Query.Substring(0, Query.IndexOf(_firstColumn));
			StringBuilder Columnss = new StringBuilder();
			List<string> list = new List<string>();
			
			list.AddRange(Columns);

			bool containsIdColumn = false;

			foreach (string s in Columns)
			{
				if (s.Equals(IDColumn))
				{
					containsIdColumn = true;
					break;
				}
			}
			if (!containsIdColumn)
			{
				Columnss.Append(_columnTable[IDColumn] + " AS " + IDColumn + ", ");
			}

			if (UsageCountColumn != string.Empty)
			{
				if (!list.Contains(UsageCountColumn))
				{
					Columnss.AppendLine(_columnTable[UsageCountColumn] + " AS " + UsageCountColumn + ", ");
				}
			}
			if (LayoutAffectingColumns.Count > 0)
			{
				foreach (string s in LayoutAffectingColumns)
				{
					if (list.Contains(s) == false)
					{
						Columnss.AppendLine(_columnTable[s] + " AS " + s + ", ");
					}
				}
			}
			foreach(string s in Columns)
			{
				if(_columnTable.ContainsKey(s) && s != UsageCountColumn)
				{
					Columnss.AppendLine(_columnTable[s] + " AS " + s + ", ");
				}
			}

			// AppendLine puts a line break after most entries, so trailing white space is trimmed
			// first, and the length is then set one shorter than the trimmed text to drop the
			// final comma.
			string trimmedColumns = Columnss.ToString().TrimEnd();
			Columnss.Length = trimmedColumns.Length - 1;

			string LastPart = Query.Substring(Query.LastIndexOf(" FROM "));

			return firstPart + " " + Environment.NewLine 
				+ Columnss.ToString() + " " + Environment.NewLine
				+ LastPart;

		}

		/// <summary>
		/// Starts with the ID column and, when it is set and parsed, the usage-count column, then
		/// appends every parsed alias in dictionary order as "expression AS alias". It removes the
		/// final ", " and keeps the text before the first column and the text from the last " FROM
		/// " on.
		/// </summary>
		private string ConstructColumnsQuery(List<string> LayoutAffectingColumns)
		{
			string FirstPart = _originalQuery.Substring(0, _originalQuery.IndexOf(_firstColumn));
			string Columnss = "";

			if (_columnTable.ContainsKey(_idColumn))
			{
				Columnss = _columnTable[_idColumn] + " AS " + _idColumn + ", ";
			}
			if (_usageCountColumn != "" && _columnTable.ContainsKey(_usageCountColumn))
			{
				Columnss += _columnTable[_usageCountColumn] + " AS " + _usageCountColumn + ", ";
			}
			if (LayoutAffectingColumns.Count > 0)
			{
				foreach (string s in LayoutAffectingColumns)
				{
					if(!_columnTable.ContainsKey(_usageCountColumn))
						Columnss += _columnTable[s] + " AS " + s + ", ";
				}
			}
			bool f = true;
			foreach(string s in _columnTable.Keys)
			{
				if (f && _columnTable.ContainsKey(s))
				{
					Columnss += _columnTable[s] + " AS " + s + ", ";
				}
				f = true;
			}
			Columnss = Columnss.Remove(Columnss.Length - 2, 2);


			string LastPart = _originalQuery.Substring(_originalQuery.LastIndexOf(" FROM "));

			return FirstPart + " " + Columnss + " " + LastPart;

		}

		/// <summary>
		/// Starts from the ID-only query and inserts " TOP n " at index 6, right after a leading
		/// "SELECT". A "DESC" in the search column name is removed along with all spaces, and "
		/// DESC" is added at the end. Empty search text only sorts by the search column. Text
		/// starting with '.' loses that dot, and the column name loses its first character, with no
		/// WHERE or ORDER BY added. Otherwise the column's Tip picks LIKE 'text%' for string, &lt;=
		/// for DateTime, and &gt;= for any other type or when no Column was given.
		/// </summary>
		private string ConstructSearchQuery(string Query, string IDColumn, string SearchColumn ,string SortColumn, string SearchString, int BrojRedaka)
		{
			StringBuilder SearchQuery = new StringBuilder(ConstructIDQuery(Query, IDColumn));
			StringBuilder SearchColumnS = new StringBuilder(SearchColumn);
			bool desc = false;
				SearchQuery.Insert(6, " TOP " + BrojRedaka.ToString() + " ");
			
			if (desc = SearchColumn.Contains("DESC"))
			{
                SearchColumnS.Replace("DESC", "");
				SearchColumnS.Replace(" ", "");
			}
			if (SearchString == "")
			{
				SearchQuery.Append(" ORDER BY " + _columnTable[SearchColumnS.ToString()].ToString());
			
			}
			else if (SearchString.StartsWith("."))
			{
			    SearchString = SearchString.Remove(0, 1);
			    SearchColumnS.Remove(0, 1);
			}
			else if (_searchColumnS != null && _searchColumnS.Tip == typeof(string))
			{
				SearchQuery.Append(" WHERE " + _columnTable[SearchColumnS.ToString()].ToString() + " LIKE '" + SearchString + "%'  ORDER BY " + _columnTable[SearchColumnS.ToString()].ToString());
			}
			else if (_searchColumnS != null && _searchColumnS.Tip == typeof(DateTime))
			{
				SearchQuery.Append(" WHERE " + _columnTable[SearchColumnS.ToString()].ToString() + " <= '" + SearchString + "'  ORDER BY " + _columnTable[SearchColumnS.ToString()].ToString());
			}
			else
			{
                SearchQuery.Append(" WHERE " + _columnTable[SearchColumnS.ToString()].ToString() + " >= '" + SearchString + "'  ORDER BY " + _columnTable[SearchColumnS.ToString()].ToString());
			}
			if (desc)
				SearchQuery.Append(" DESC");
			return SearchQuery.ToString();
		}
		#region hm
		public BelveTro.Common.UI.Column SearchColumn
		{
			get
			{
				return _searchColumnS;
			}
			set
			{
				_searchColumnS = value;
			}
		}
		#endregion


		/// <summary>
		/// Returns the table prefix with its dot. When the first column has a qualifier it uses
		/// that ("a.Id" gives "a."). Otherwise it uses the first word after the last lower-case
		/// "from " plus a dot, or an empty string when there is no such word.
		/// </summary>
		public string GetMainTableString()
		{
			string s = _firstColumn;
			int ind = _firstColumn.IndexOf(".");
			if (ind > -1)
			{
				return s.Substring(0, ind+1);
			}

			ind = _originalQuery.Trim().LastIndexOf("from ");
			if (ind > -1)
			{
				s = _originalQuery.Substring(ind + 5).Trim();
			}
			else
				return "";

			ind = s.IndexOf(" ");
			return (ind > -1 ? s.Substring(0, ind) : s) + ".";

		}
	}


}
