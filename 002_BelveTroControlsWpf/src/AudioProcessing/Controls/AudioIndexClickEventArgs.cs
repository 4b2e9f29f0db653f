/*
 * Routed event arguments that carry a time in seconds; the value is set once in the constructor
 * and handlers can only read it.
 */
using System.Windows;

namespace AudioProcessing.Controls
{
    public class AudioIndexClickEventArgs : RoutedEventArgs
    {
        private double _memberTimeInSeconds;
        public double TimeInSeconds
        {
            get { return _memberTimeInSeconds; }
        }
        public AudioIndexClickEventArgs(RoutedEvent routedEvent, double timeInSecondsParameter)
            : base(routedEvent)
        {
            _memberTimeInSeconds = timeInSecondsParameter;
        }
    }
}
