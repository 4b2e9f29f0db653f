/*
 * One grid entry, either a category or a saved query, with its display name.
 */
namespace CalneRaNet.Controls
{
    class CategoriesCtrlItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public CategoriesCtrlItemType ItemType { get; set; }
    }
}
