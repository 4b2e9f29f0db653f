/*
 * Pairs a chosen audio output with a text describing that choice.
 */
using AudioEngineNet.Utilities;
using System;

namespace AudioEngineNet.Output
{
    public class AudioOutCreation
    {
        public IAudioOut Output { get; set; }
        public String Decision { get; set; }
    }
}
