/*
 * Mirrors the Win32 RECT layout: four ints, left, top, right, bottom.
 */
namespace PlanBrowser
{
    internal struct RECT
    {
        internal int Left;
        internal int Top;
        internal int Right;
        internal int Bottom;
    }
}
