/*
 * Six lifecycle values numbered 0 to 5, Waiting through Deleted.
 */
namespace BelveTro.Common.UI
{
    public enum ObjectLife
    {
        Waiting = 0,
        Playing = 1,
        Ended = 2,
        None = 3,
        Locked = 4,
        Deleted = 5
    }
}
