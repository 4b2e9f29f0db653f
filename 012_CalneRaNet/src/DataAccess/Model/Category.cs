/*
 * Holds a category's Id and Name, shown as items by CategoriesCtrl.
 */
namespace CalneRaNet.DataAccess.Model
{
    class Category
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
