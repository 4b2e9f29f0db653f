/*
 * Turns a saved query's encoded filter string into a single SELECT DISTINCT over LIBRARY, with an
 * aliased join to [VALUES] and a WHERE condition for each recognised attribute. BuildSql resets
 * three string fields and splits each attrID:values entry. It classifies the attribute with
 * GetAttributeType and passes the values to a Process method, which appends through AddOneJoin and
 * AddWithAnd. Only numeric ids and values are written into the text. Overlapping calls on one
 * instance would mix their parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalneRaNet.DataAccess.Model;

namespace CalneRaNet.DataAccess
{
    internal class SavedQuerySqlBuilder
    {
        /// <summary>
        /// These hold the parts of the statement being built; BuildSql resets them at the start of
        /// every call.
        /// </summary>
        string _WholeSELECT;
        string _WholeFROM;
        string _WholeWHERE;

        public string BuildSql(string data, IEnumerable<CalneRaNet.DataAccess.Model.Attribute> attributes, bool includeDisplayArtist)
        {
            _WholeSELECT = "LIBRARY.Naziv, LIBRARY.Autor, LIBRARY.Duzina, LIBRARY.DuzinaMsec, LIBRARY.PjesmaID, LIBRARY.StartCue, \r\n            LIBRARY.Datum, LIBRARY.ServerPath, LIBRARY.Directory, LIBRARY.FileName, LIBRARY.Pocetak, LIBRARY.EndCue";
            if (includeDisplayArtist)
            {
                _WholeSELECT += ", LIBRARY.DisplayArtist";
            }
            _WholeFROM = "LIBRARY ";
            _WholeWHERE = "";
            if (!string.IsNullOrEmpty(data))
            {
                // data is a ';'-separated list of attrID:values entries, such as 13:5,10;7:@2,4.
                // An entry with a non-integer id, including the empty entry left by a trailing
                // ';', makes int.Parse throw, and an entry without ':' throws when
                // atrributeInfo[1] is read.
                foreach (string str in data.Split(new char[] { ';' }))
                {
                    string[] atrributeInfo = str.Split(new char[] { ':' });
                    int attrID = int.Parse(atrributeInfo[0]);

                    var attribute = attributes.FirstOrDefault(a => a.AttributeID == attrID);
                    // Ids with no matching attribute are skipped; attributes classified as Unknown
                    // match no case and add nothing.
                    if (attribute != null)
                    {
                        switch (GetAttributeType(attribute))
                        {
                            case AttributeType.SimpleNumber:
                                ProcessSQLForSimpleNumber(attrID, atrributeInfo[1]);
                                break;

                            case AttributeType.LookupTextMultiple:
                                ProcessSQLForLookupTextMultiple(attrID, atrributeInfo[1]);
                                break;

                            case AttributeType.LookupText:
                                ProcessSQLForLookupText(attrID, atrributeInfo[1]);
                                break;
                        }
                    }
                }
            }
            // Example: a single 13:5,10 entry for a simple number yields FROM (LIBRARY  INNER JOIN
            // [VALUES] AS VALUES13 ON Library.PjesmaID=VALUES13.PjesmaID) WHERE
            // ((VALUES13.AttributeID)=13) AND ((VALUES13.IntVal)>=5) AND ((VALUES13.IntVal)<=10)
            // ORDER BY Naziv.
            string wholeSql = "SELECT DISTINCT " + _WholeSELECT + " FROM " + _WholeFROM;
            if (_WholeWHERE != "")
            {
                wholeSql = wholeSql + " WHERE " + _WholeWHERE;
            }
            wholeSql += " ORDER BY Naziv";
            return wholeSql;
        }

        void ProcessSQLForSimpleNumber(int attrID, string values)
        {
            // values must contain a comma, as in 5,10 or 5, because without one vals[1] throws.
            // The join is added even when neither bound is numeric and no condition follows.
            string[] vals = values.Split(new char[] { ',' });
            AddOneJoin(attrID);
            AddWithAnd(FormatQueryNumericMinMax(attrID, vals[0],vals[1]));
        }

        void ProcessSQLForLookupTextMultiple(int attrID, string values)
        {
            bool NijedanOd;
            // A leading '@' switches to all-of matching, where each listed value gets its own join
            // instead of one IN list over a single join.
            if (values != "" && values[0]=='@')
            {
                NijedanOd = true;
                values = values.Remove(0, 1);
            }
            else
            {
                NijedanOd = false;
            }

            if (!NijedanOd)
            {
                // Without '@' there is one join and an IN list, so rows with any listed value
                // match; an empty list still adds the join.
                AddOneJoin(attrID);
                if (values != "")
                {
                    string[] items = values.Split(new char[] { ',' });
                    AddWithAnd(FormatQueryLookupTextEnum(attrID, items, false));
                }
            }
            else
            {

                if (values != "")
                {
                    string[] items = values.Split(new char[] { ',' });
                    foreach (string item in items)
                    {
                        if (!IsNumber(item))
                            continue;
                        // Each value needs its own alias, VALUES{attrID}_{item}, so that several
                        // [VALUES] rows of the same song are tested together; for example, 7:@2,4
                        // requires both EnumVal 2 and EnumVal 4.
                        AddOneJoin(attrID, item);
                        string wherePart = "((VALUES" + attrID.ToString() + "_" + item + ".AttributeID)=" + attrID.ToString() + ") ";
                        wherePart = wherePart + "AND ((VALUES" + attrID.ToString() + "_" + item + ".EnumVal)=" + item + ")";
                        AddWithAnd(wherePart);
                    }

                }
            }


        }

        void ProcessSQLForLookupText(int attrID, string values)
        {
            bool NijedanOd;

            // A leading '!' turns the IN list into Not In; the single join is added either way.
            if (values != "" && values[0]=='!')
            {
                NijedanOd = true;
                values = values.Remove(0, 1);
            }
            else
            {
                NijedanOd = false;
            }

            AddOneJoin(attrID);
            if (values != "")
            {
                string[] items = values.Split(new char[] { ',' });
                AddWithAnd(FormatQueryLookupTextEnum(attrID, items, NijedanOd));
            }
        }

        /// <summary>
        /// Accepts anything long.TryParse parses, including a leading sign, so bounds and items may
        /// be negative.
        /// </summary>
        static bool IsNumber(string value)
        {
            long number;
            return long.TryParse(value, out number);
        }

        string FormatQueryNumericMinMax(int attrID, string min, string max)
        {
            // Non-numeric bounds count as missing. One bound gives a one-sided test; no bound
            // gives an empty string, which AddWithAnd ignores.
            if (!IsNumber(min)) min = "";
            if (!IsNumber(max)) max = "";
            string result = "";
            if ((min != "") && (max != ""))
            {
                result = "((VALUES" + attrID.ToString() + ".AttributeID)=" + attrID.ToString() + ") AND ";
                result = result + "((VALUES" + attrID.ToString() + ".IntVal)>=" + min + ") AND ((VALUES";
                result = result + attrID.ToString() + ".IntVal)<=" + max + ")";
            }
            if ((min != "") && (max == ""))
            {
                result = "((VALUES" + attrID.ToString() + ".AttributeID)=" + attrID.ToString() + ") AND ";
                result = result + "((VALUES" + attrID.ToString() + ".IntVal)>=" + min + ")";
            }
            if ((min == "") && (max != ""))
            {
                result = "((VALUES" + attrID.ToString() + ".AttributeID)=" + attrID.ToString() + ") AND ";
                result = result + "((VALUES" + attrID.ToString() + ".IntVal)<=" + max + ")";
            }
            return result;
        }

        string FormatQueryLookupTextEnum(int attrID, string[] items, bool NijedanOd)
        {
            string result = "";
            // Non-numeric items are dropped; if none remain, the result is empty and no condition
            // is added.
            items = items.Where(IsNumber).ToArray();

            if ((items.Length!=0))
            {
                if (!NijedanOd)
                {
                    result = "((VALUES" + attrID.ToString() + ".AttributeID)=";
                    result = result + attrID.ToString() + ") AND ((VALUES" + attrID.ToString() + ".EnumVal) In ";
                    result = result + "(" + string.Join(",", items) + "))";
                }
                else
                {
                    result = "((VALUES" + attrID.ToString() + ".AttributeID)=";
                    result = result + attrID.ToString() + ") AND ((VALUES" + attrID.ToString() + ".EnumVal) Not In ";
                    result = result + "(" + string.Join(",", items) + "))";
                }
            }
            
            return result;
        }

        //INNER JOIN [VALUES] AS VALUES13 ON LIBRARY.PjesmaID=VALUES13.PjesmaID)

        void AddOneJoin(int attrID)
        {
            // Each call appends a join closed by ')' and prepends '(', which keeps the parentheses
            // balanced: after two joins, FROM reads ((LIBRARY  INNER JOIN ...) INNER JOIN ...). A
            // repeated attrID adds a second join with the same alias.
            string str;
            str = " INNER JOIN [VALUES] AS VALUES" + attrID.ToString() + " ON Library.PjesmaID=";
            str = str + "VALUES" + attrID.ToString() + ".PjesmaID)";
            _WholeFROM += str;
            _WholeFROM = "(" + _WholeFROM;
        }

        void AddOneJoin(int attrID, string item)
        {
            string str;
            // The alias includes the item value, so each all-of value has its own join.
            str = " INNER JOIN [VALUES] AS VALUES" + attrID.ToString() + "_" + item + " ON Library.PjesmaID=";
            str = str + "VALUES" + attrID.ToString() + "_" + item + ".PjesmaID)";
            _WholeFROM += str;
            _WholeFROM = "(" + _WholeFROM;
        }

        void AddWithAnd(string wherePart)
        {
            // Empty parts are skipped and non-empty ones are joined by AND, so every condition
            // must hold.
            if (wherePart != "")
            {
                if (_WholeWHERE != "")
                {
                    _WholeWHERE += " AND ";
                }
                _WholeWHERE += wherePart;
            }
        }

        AttributeType GetAttributeType(CalneRaNet.DataAccess.Model.Attribute r)
        {
            AttributeType result;

            // AttrTypeID 0 with neither flag set gives SimpleNumber. A non-zero type with Fixed
            // gives LookupTextMultiple or LookupText, depending on Multiple. Every other
            // combination is Unknown.
            if (r.AttrTypeID == 0)
            {
                if (!r.Multiple && !r.Fixed)
                {
                    result = AttributeType.SimpleNumber;
                }
                else
                {
                    result = AttributeType.Unknown;
                }
            }
            else if (r.Fixed && r.Multiple)
            {
                result = AttributeType.LookupTextMultiple;
            }
            else if (r.Fixed && !r.Multiple)
            {
                result = AttributeType.LookupText;
            }
            else
            {
                //Nepotpuna kombinacija: može biti samo Fixed ili samo string sve ostalo je Unknown
                result = AttributeType.Unknown;
            }
            return result;
        }
    }


}
