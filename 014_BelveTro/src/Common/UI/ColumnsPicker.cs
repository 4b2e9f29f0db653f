/*
 * Holds one grid column's key, caption and checked state.
 */
namespace BelveTro.Common.UI
{
    internal struct ColumnsPicker
    {
        public string Key;
        public string Caption;
        public bool checkState;
    }
}
