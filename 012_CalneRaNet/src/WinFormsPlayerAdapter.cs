/*
 * Forwards metadata, file, seek, play, stop and playing-state calls directly to the wrapped
 * EmbeddedPlayerControl, which must be non-null when the adapter is constructed.
 */
using MilaRo;
using System;
using System.Drawing;
namespace CalneRaNet
{
    /// <summary>
    /// Adapts the embedded player to ICalneRaPlayerControl. Window placement calls (Show, Hide,
    /// Move, SetTopMost) do nothing, because the player is hosted inside the form.
    /// </summary>
    internal sealed class WinFormsPlayerAdapter : ICalneRaPlayerControl
    {
        private readonly EmbeddedPlayerControl _player;

        public WinFormsPlayerAdapter(EmbeddedPlayerControl player)
        {
            _player = player ?? throw new ArgumentNullException(nameof(player));
        }

        public void SetMetadata(string title, string artist)
        {
            _player.SetMetadata(title, artist);
        }

        public void SetFile(string filePath)
        {
            _player.SetFile(filePath);
        }
        public void Seek(int timeFrom)
        {
            // Negative positions are clamped, so a seek to -500 becomes SeekAbsolute(0).
            if (timeFrom < 0)
            {
                timeFrom = 0;
            }

            _player.SeekAbsolute(timeFrom);
        }

        public void Play()
        {
            _player.Play();
        }

        public void Stop()
        {
            _player.Stop();
        }

        public void Show(Point position)
        {
        }

        public void Hide()
        {
        }

        public bool IsPlaying()
        {
            // Reports the embedded control's current IsPlaying value at the time of the call,
            // without caching it.
            return _player.IsPlaying;
        }

        public void Move(Point position)
        {
        }

        public void SetTopMost(bool topMost)
        {
        }
    }
}
