using System.Drawing;

namespace MilaRo
{
    /// <summary>
    /// Public interface describing what a Windows Forms CalneRa player control
    /// must expose so external code can drive it.
    /// </summary>
    public interface ICalneRaPlayerControl
    {
        void SetMetadata(string title, string artist);
        void SetFile(string filePath);
        /// <summary>
        /// The unit of timeFrom is not stated here, while the hook points elsewhere are in
        /// milliseconds.
        /// </summary>
        void Seek(int timeFrom);
        void Play();
        void Stop();

        /// <summary>
        /// Show, Hide and Move take the same names as Control members, so a Control-derived
        /// implementation may hide or reuse those members.
        /// </summary>
        void Show(Point position);
        void Hide();
        bool IsPlaying();

        void Move(Point position);
        void SetTopMost(bool topMost);
    }
}
