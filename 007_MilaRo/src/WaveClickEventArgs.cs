using System;

namespace MilaRo
{
    /// <summary>
    /// Event data of <see cref="WaveformControl.WaveClicked"/>: the time position in seconds
    /// under the mouse, fixed at construction.
    /// </summary>
    public class WaveClickEventArgs : EventArgs
    {
        private readonly double _timeInSeconds;
        public double TimeInSeconds
        {
            get { return _timeInSeconds; }
        }

        public WaveClickEventArgs(double timeInSeconds)
        {
            _timeInSeconds = timeInSeconds;
        }
    }
}
