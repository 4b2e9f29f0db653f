/*
 * Attribute marking a controller method as a command with a caption, category and key.
 * GetCustomCommands registers only methods whose key is non-empty.
 */
using System;

namespace BelveTro.Common
{
    public class ControllerCommandAttribute : System.Attribute
    {
        private string _caption;
        private string _category;
        private string _key;

        /// <summary>
        /// Leaves all three values null, so a method marked this way is never registered.
        /// </summary>
        public ControllerCommandAttribute()
        {
        }
        public ControllerCommandAttribute(string Caption, string Category, string Key)
        {
            _caption = Caption;
            _category = Category;
            _key = Key;
        }
        public string Caption
        {
            get { return _caption; }
        }
        public string Category
        {
            get { return _category; }
        }
        public string Key
        {
            get { return _key; }
        }
    }
}
