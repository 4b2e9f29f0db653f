/*
 * Reads and writes key=value settings in a plain text file, reading the file again on every lookup
 * and rewriting it through a temporary copy on every change. Lines that are empty, start with an
 * apostrophe or have no '=' are skipped by GetValue and copied unchanged by KeyReplace. The key is
 * everything before the first '=' and is compared case-sensitively, with no trimming.
 */
using System;
using System.IO;

namespace BelveTro.Common
{
	/// <summary>
	///	Handler za parametre aplikacije 
	/// </summary>
	public class ConfigManager : IConfig
	{
		string _fileName;

		public ConfigManager(string fileName)
		{
			_fileName = fileName;
		}

		/// <summary>
		/// Returns the value of the first line whose key matches, converted to string, int or bool.
		/// A match with any other type throws, and so does a key that is not found.
		/// </summary>
		public object GetValue(string key, Type type)
		{
			StreamReader reader = new StreamReader(_fileName);			
			
			string line;
			object ret = null;

			while( (line = reader.ReadLine()) != null)
			{
				if(line.Length > 0 && line[0] != '\'' && !(line.IndexOf('=') == -1))
				{
					string tmpKey = line.Substring(0, line.IndexOf('='));
					// The value is the rest of the line after the first '=', so it may itself
					// contain '='; "a=b=c" gives key "a" and value "b=c".
					string tmpValue = line.Substring(line.IndexOf('=') + 1);
					
					if(key == tmpKey)
					{
						if(type == typeof(string))
						{
							ret = tmpValue;
							break;
						}
						else if(type == typeof(int))
						{
							ret = int.Parse(tmpValue);
							break;
						}
						else if(type == typeof(bool))
						{
							ret = bool.Parse(tmpValue);
							break;
						}
						else
						{
							throw new Exception("taj tip treba dokodirati");
						}
					}
				}	
			}

			reader.Close();

			// Null doubles as "not found", because a matched value is never null.
			if(ret == null)
			{
				throw new Exception("parametar \"" + key + "\" ne postoji");
			}
			return ret;
		}

		#region IConfig Members

		public void SetValue(string key, int val)
		{
			KeyReplace(key, key + "=" + val.ToString());
			
		}

		private void KeyReplace(string key, string replaceLine)
		{
			StreamReader reader = new StreamReader(_fileName);
			StreamWriter writer = new StreamWriter(_fileName + ".tmp", false);
			

			string line;
			bool wasReplaced = false;


			while( (line = reader.ReadLine()) != null)
			{
				if(line.Length == 0 || line[0] == '\'')
				{
					writer.WriteLine(line);	
					continue;
				}
				if(line.IndexOf('=') == -1)
				{
					writer.WriteLine(line);	
					continue;
				}
				
				string tmpKey = line.Substring(0, line.IndexOf('='));

				if(key == tmpKey)
				{
					writer.WriteLine(replaceLine);	
					wasReplaced = true;
				}
				else
				{
					writer.WriteLine(line);	
				}
				
			}
			
			reader.Close();

			if(!wasReplaced)
			{
				writer.WriteLine(replaceLine);	
			}

			writer.Close();

			// File.Move fails while the destination exists, so the original is deleted first.
			File.Delete(_fileName);
			File.Move(_fileName + ".tmp", _fileName);
		}

		public void SetValue(string key, string val)
		{			
			KeyReplace(key, key + "=" + val.ToString());
		}

		public void SetValue(string key, bool val)
		{
			KeyReplace(key, key + "=" + val.ToString());
		}

		public object this[string Key, Type Type]
		{
			get
			{
				return this.GetValue(Key, Type);
			}
		}

		/// <summary>
		/// Write-only indexer that always throws; values are set through the SetValue overloads
		/// instead.
		/// </summary>
		public object this[string Key]
		{
			set
			{
				throw new NotImplementedException("postavljanje parametra preko indeksa nije podrzano");
			}
		}

		#endregion
	}
}
