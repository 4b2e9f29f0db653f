/*
 * Stores per-field defaults, either free text or an integer object ID, keyed by field name; the
 * container gives back one default per name, or null when none was added.
 */
using System.Collections.Generic;

namespace BelveTro.Common.Defaults
{
    public abstract class DefaultComponent
    {
        public string FieldName;
        /// <summary>
        /// Neither subclass constructor sets this, so it stays false unless assigned later.
        /// </summary>
        public bool CanBeRemoved;
        
        protected DefaultComponent()
        {

        }
    }

    public class TextDefault : DefaultComponent
    {
        public string FieldValue;

        public TextDefault(string FieldName, string FieldValue)
        {
            this.FieldName = FieldName;
            this.FieldValue = FieldValue;
        }
    }

    public class LookupDefault : DefaultComponent
    {
        public int ObjectID;

        public LookupDefault(string FieldName, int ObjectID)
        {
            this.FieldName = FieldName;
            this.ObjectID = ObjectID;
        }
    }

    public class DefaultContainer
    {
        Dictionary<string, DefaultComponent> _container = new Dictionary<string, DefaultComponent>();
        string _textVal = "";

        public void Add(DefaultComponent Default)
        {
            // Adding a second default with the same FieldName throws ArgumentException instead of
            // replacing the first.
            _container.Add(Default.FieldName, Default);
        }

        /// <summary>
        /// Callers cast the result to TextDefault or LookupDefault to read its value.
        /// </summary>
        public DefaultComponent Default(string FieldName)
        {
            if (_container.ContainsKey(FieldName))
            {
                return _container[FieldName];
            }

            return null;
        }

        public string TextValue
        {
            get { return _textVal; }
            set { _textVal = value; }
        }
    }
}
