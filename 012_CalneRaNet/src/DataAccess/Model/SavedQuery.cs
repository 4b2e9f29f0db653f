/*
 * Holds a stored query's id, title, query text and optional repeat interval.
 */
namespace CalneRaNet.DataAccess.Model
{
    class SavedQuery
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string QueryData { get; set; }
        public double? RepeatMinutes { get; set; }
    }
}
