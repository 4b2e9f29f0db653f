/*
 * Three values: Draft is -1, NotUsed 0 and Used 1.
 */
namespace BelveTro.Common.UI
{
    public enum ObjectUsage
    {
        Draft = -1,
        NotUsed = 0,
        Used = 1
    }
}
