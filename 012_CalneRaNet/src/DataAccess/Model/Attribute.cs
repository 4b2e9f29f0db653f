/*
 * Describes one attribute; SavedQuerySqlBuilder reads AttrTypeID, Fixed and Multiple to choose how
 * its query values become SQL.
 */
using System;

namespace CalneRaNet.DataAccess.Model
{
    public class Attribute
    {
        public int AttributeID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int AttrTypeID { get; set; }
        public bool Fixed { get; set; }
        public bool Multiple { get; set; }
    }
}
