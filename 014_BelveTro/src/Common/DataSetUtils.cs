/*
 * Static helpers for data sets: logging every table, row and column error through NLog, and
 * formatting a date as text for a query.
 */
using System;
using System.Data;


using System.Diagnostics;

using NLog;

namespace BelveTro.Common
{
	public class DataSetUtils
	{
		static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger(); 

		/// <summary>
		/// Visits only tables whose HasErrors is set, and logs each table name, each error row's
		/// RowError and each column error at Info level.
		/// </summary>
		public static void PrintAllErrs(DataSet Data)
		{
			
			foreach(DataTable t in Data.Tables)
			{
				if (t.HasErrors)
				{
					Logger.Info("table in error: " + t.TableName);
					Trace.Indent();
					DataRow[] errs = t.GetErrors();
					for(int i= 0; i<errs.Length; i++)
					{
						Logger.Info("row error: " + errs[i].RowError);
						foreach(DataColumn c in errs[i].GetColumnsInError())
						{
							Logger.Info("error in column: " + c.ColumnName + "; " + errs[i].GetColumnError(c) );
						}
					}
					Trace.Unindent();
				}
			}
		}

		public static string DateToQueryString(DateTime Date)
		{
			// Writes month-day-year followed by the long time string; month 3, day 7 gives
			// "3-7-<year> <time>". The numbers are not zero-padded, and the time part follows the
			// current culture.
			return Date.Month.ToString() + "-" + Date.Day.ToString() + "-" + Date.Year.ToString() + " "+ Date.ToLongTimeString();
		}
	}

}
