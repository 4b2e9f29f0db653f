/*
 * Three-valued flag: False is 0, True 1, InterMediate 2.
 */
namespace BelveTro.Common
{
    public enum BooleanState
    {
        False=0,
        True,
        InterMediate
    }
}
