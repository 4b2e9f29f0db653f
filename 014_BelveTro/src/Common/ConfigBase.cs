/*
 * Turns raw string settings from a subclass's storage into typed values, and writes typed values
 * back as strings. Subclasses supply only ReadValue and WriteValue, and GetValue, the SetValue
 * overloads and the indexers all route through them.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using NLog;
using System.Data;
using System.Globalization;

namespace BelveTro.Common
{
    public abstract class ConfigBase : IConfig
    {

        protected abstract string ReadValue(string Key);
        protected abstract void WriteValue(string Key, string Value);

        public object GetValue(string Key, Type ParamType)
        {
            string val = this.ReadValue(Key);

            // A missing value gives null for every type except bool, which falls through so that
            // absent or empty text reads as false.
            if (val == null && ParamType != typeof(bool))
                return null;

            if (ParamType == typeof(String))
                return val;
            else if (ParamType == typeof(Int32))
                return int.Parse(val);
            else if (ParamType == typeof(Boolean))
            {
                if (val == null)
                    return false;
                if (val == "")
                    return false;

                return Boolean.Parse(val);
            }
            else if (ParamType == typeof(DateTime?))
            {
                if (string.IsNullOrWhiteSpace(val))
                    return null;

                DateTime dt;
                // Croatian culture with day.month.year forms is tried first, so both padded and
                // unpadded day and month parse. The general parse with the same culture is a
                // fallback, and text neither accepts gives null rather than an exception.
                CultureInfo ci = new CultureInfo("hr-HR");

                if (DateTime.TryParseExact(val, new string[] { "d.M.yyyy", "dd.MM.yyyy" }, ci, DateTimeStyles.None, out dt))
                    return dt;
                if (DateTime.TryParse(val, ci, DateTimeStyles.None, out dt))
                    return dt;

                return null;
            }
            else
            {
                throw new Exception("taj tip treba dokodirati");
            }
        }

        void IConfig.SetValue(string Key, bool Val)
        {
            // bool.ToString writes "True" or "False", which Boolean.Parse in GetValue reads back.
            this.WriteValue(Key, Val.ToString());
        }


        void IConfig.SetValue(string Key, string Val)
        {
            this.WriteValue(Key, Val);
        }

        void IConfig.SetValue(string Key, int Val)
        {
            this.WriteValue(Key, Val.ToString());
        }

        public object this[string Key, Type Type]
        {
            get { return this.GetValue(Key, Type); }
        }

        public object this[string Key]
        {
            // The setter casts to string, so assigning an int or bool here throws
            // InvalidCastException; the typed SetValue overloads convert first.
            set { this.WriteValue(Key, (string)value); }
        }

    }
}
