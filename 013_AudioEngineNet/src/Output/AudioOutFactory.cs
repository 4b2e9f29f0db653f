/*
 * Turns a text spec into a configured audio output. It picks the backend from a case-insensitive
 * prefix and parses the rest of the spec for that backend. Create trims the spec and dispatches to
 * the matching builder. Each builder checks its payload, creates and configures the output, and
 * wraps it with Success. If anything fails, Failure is returned instead. A null Output therefore
 * marks failure, and Decision carries either the reason or a summary of what was built.
 */
using System;
using System.Globalization;

namespace AudioEngineNet.Output
{
    public static class AudioOutFactory
    {
        /// <summary>
        /// Prefixes are matched with OrdinalIgnoreCase, so "WAVEOUT:" or "Realtime:" select the
        /// same backends.
        /// </summary>
        private const string WaveOutPrefix = "waveOut:";
        private const string WasapiPrefix = "wasapi:";
        private const string RealtimePrefix = "realtime:";
        private const string DefaultRealtimeHost = "127.0.0.1";
        /// <summary>
        /// These defaults apply when a realtime spec leaves out its udp= or rate= segment.
        /// </summary>
        private const int DefaultRealtimePort = 39000;
        private const int DefaultRealtimeRate = 48000;

        public static AudioOutCreation Create(string spec)
        {
            // A null spec is handled like an empty one, so null, empty and whitespace-only specs
            // all produce the same failure.
            string value = (spec ?? string.Empty).Trim();
            if (value.Length == 0)
            {
                return Failure("prazan spec");
            }

            if (value.StartsWith(WaveOutPrefix, StringComparison.OrdinalIgnoreCase))
            {
                // The trimmed text after the prefix is taken whole as the device's friendly name.
                return CreateWaveOut(value.Substring(WaveOutPrefix.Length).Trim());
            }

            if (value.StartsWith(WasapiPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return CreateWasapi(value.Substring(WasapiPrefix.Length).Trim());
            }

            if (value.StartsWith(RealtimePrefix, StringComparison.OrdinalIgnoreCase))
            {
                return CreateRealtime(value.Substring(RealtimePrefix.Length).Trim());
            }

            return Failure("nepoznat renderer");
        }

        private static AudioOutCreation CreateWaveOut(string friendlyName)
        {
            // A null match means no device carries that name, and nothing is created.
            WaveOutDeviceMatch match = WaveOutDeviceResolver.FindByFriendlyName(friendlyName);
            if (match == null)
            {
                return Failure("waveOut ime nije razrijeseno");
            }

            CFinalWaveOut output = new CFinalWaveOut();
            // The resolved index is only stored here and is used when playback opens the device;
            // the caps name goes only into the Decision text.
            output.SetDevice(match.DeviceIndex);
            return Success(
                output,
                string.Format(CultureInfo.InvariantCulture, "waveOut index={0} caps='{1}'", match.DeviceIndex, match.CapsName));
        }

        private static AudioOutCreation CreateWasapi(string payload)
        {
            string deviceId = string.Empty;
            // Only the text after the first '|' becomes the device id, and anything before it is
            // ignored. For example, "wasapi:Speakers|abc|1" yields "abc|1", while "wasapi:abc" has
            // no bar and fails.
            int separator = payload.IndexOf('|');
            if (separator >= 0)
            {
                deviceId = payload.Substring(separator + 1).Trim();
            }

            if (deviceId.Length == 0)
            {
                return Failure("wasapi spec nema deviceId");
            }

            CWasapiOut output = new CWasapiOut();
            output.SetDeviceId(deviceId);
            return Success(output, string.Format(CultureInfo.InvariantCulture, "wasapi deviceId='{0}'", deviceId));
        }

        private static AudioOutCreation CreateRealtime(string payload)
        {
            string streamName = string.Empty;
            int sampleRate = DefaultRealtimeRate;
            string host = DefaultRealtimeHost;
            int port = DefaultRealtimePort;
            bool invalid = false;
            // The payload is a stream name followed by key=value segments separated by '|'. For
            // example, "realtime: mix | rate=44100 | udp=localhost:4000" gives stream "mix", rate
            // 44100, host "localhost" and port 4000; empty segments are skipped.
            string[] segments = payload.Split('|');
            bool firstSegment = true;
            foreach (string rawSegment in segments)
            {
                string segment = rawSegment.Trim();
                if (segment.Length == 0)
                {
                    continue;
                }

                // The first non-empty segment is always the stream name, even if it contains '='.
                if (firstSegment)
                {
                    streamName = segment;
                    firstSegment = false;
                    continue;
                }

                int equals = segment.IndexOf('=');
                // A result of -1 means there is no '=' and 0 means the key is empty, as in "=5";
                // both mark the spec invalid, but the loop keeps going.
                if (equals <= 0)
                {
                    invalid = true;
                    continue;
                }

                // Keys are lower-cased, so "RATE=" also works; when a key repeats, the last
                // occurrence wins.
                string key = segment.Substring(0, equals).Trim().ToLowerInvariant();
                string value = segment.Substring(equals + 1).Trim();
                if (key == "rate")
                {
                    // A rate that does not parse becomes -1 and fails the supported-rate check
                    // below.
                    sampleRate = ParseInt(value);
                }
                else if (key == "udp")
                {
                    // LastIndexOf leaves every earlier colon in the host part. A colon at position
                    // 0 would mean an empty host, so it is rejected.
                    int colon = value.LastIndexOf(':');
                    if (colon <= 0)
                    {
                        invalid = true;
                        continue;
                    }
                    host = value.Substring(0, colon).Trim();
                    port = ParseInt(value.Substring(colon + 1).Trim());
                }
                else
                {
                    invalid = true;
                }
            }

            // Only 48000, 44100 and 22050 are accepted. All checks collapse into one failure
            // message, so the reason does not say which part was wrong.
            bool supportedRate = sampleRate == DefaultRealtimeRate || sampleRate == 44100 || sampleRate == 22050;
            if (streamName.Length == 0 || invalid || !supportedRate || host.Length == 0 || port < 1 || port > 65535)
            {
                return Failure("neispravan realtime spec");
            }

            RealtimeAudioOut output = new RealtimeAudioOut();
            // If Configure reports false, the partly set-up output is disposed before the failure
            // is returned, so no instance is leaked to the caller.
            if (!output.Configure(streamName, sampleRate, host, port))
            {
                output.Dispose();
                return Failure("realtime kartica nije pokrenuta");
            }

            return Success(
                output,
                string.Format(
                    CultureInfo.InvariantCulture,
                    "realtime stream='{0}' rate={1} udp={2}:{3}",
                    streamName,
                    sampleRate,
                    host,
                    port));
        }

        /// <summary>
        /// Returns -1 on any parse failure, a value outside every accepted rate and port.
        /// </summary>
        private static int ParseInt(string value)
        {
            int result;
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return -1;
            }

            return result;
        }

        private static AudioOutCreation Success(IAudioOut output, string decision)
        {
            return new AudioOutCreation
            {
                Output = output,
                Decision = decision
            };
        }

        private static AudioOutCreation Failure(string reason)
        {
            return new AudioOutCreation
            {
                Output = null,
                Decision = reason
            };
        }
    }
}
