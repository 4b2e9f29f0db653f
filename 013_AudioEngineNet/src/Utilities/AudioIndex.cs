using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AudioEngineNet.Utilities
{
    /// <summary>
    /// One index window: energy level (0-255), BPM hint (0-255),
    /// flags bitfield. Bit 0 = beat.
    /// </summary>
    public struct SampleInfo
    {
        /// <summary>
        /// Energy and Flags are stored in the file. BPM is computed only in memory and is 0 after
        /// loading.
        /// </summary>
        public byte Energy;
        public byte Flags;
        public byte BPM;

        public bool Beat
        {
            get { return (Flags & AudioIndex.SAMPLE_FLAG_BEAT) != 0; }
            set
            {
                if (value)
                    Flags |= AudioIndex.SAMPLE_FLAG_BEAT;
                else
                    Flags &= unchecked((byte)~AudioIndex.SAMPLE_FLAG_BEAT);
            }
        }
    }

    /// <summary>
    /// Energy/beat index for an audio file: one entry per 10 ms window
    /// holding an energy level, beat flags and a BPM hint.
    /// </summary>
    public class AudioIndex
    {
        private const int WINDOW_DURATION_MS = 10;  // Window duration per index sample

        // Beat flag applied to SampleInfo.Flags bit 0
        public const byte SAMPLE_FLAG_BEAT = 1;
        /// <summary>
        /// Written and checked as single bytes 'i','D','x' followed by SCANNER_VERSION, and not
        /// through this string.
        /// </summary>
        private const string SIGNATURE = "iDx";
        private const byte SCANNER_VERSION = 3;
        /// <summary>
        /// Two accepted header layouts: 24 bytes before the body when the 4 reserved bytes are
        /// present, 20 bytes without them. The file holds the 4-byte signature plus the header plus
        /// 2 bytes per sample.
        /// </summary>
        private const int HEADER_LENGTH_X64 = 24;
        private const int HEADER_LENGTH_X86 = 20;

        // Marker bytes written after MaxEnergy, identifying the RMS energy scanner
        public const byte ALGO_MARKER_MAGIC = 165;
        public const byte ALGO_RMS = 1;


        // Default constructor for initializing fields to default values
        public AudioIndex()
        {
            SamplesTotal = 0;
            PeakLeft = 0;
            PeakRight = 0;
            EnergySamples = 0;
            MaxEnergy = 0;
            TotalDuration = 0;
            Samples = null; // Uninitialized (null array)
        }

        // Constructor to initialize all fields
        public AudioIndex(uint SamplesTotalParameter, ushort PeakLeftParameter, ushort PeakRightParameter, uint EnergySamplesParameter, byte MaxEnergyParameter, int TotalDurationParameter, SampleInfo[] SamplesParameter)
        {
            SamplesTotal = SamplesTotalParameter;
            PeakLeft = PeakLeftParameter;
            PeakRight = PeakRightParameter;
            EnergySamples = EnergySamplesParameter;
            MaxEnergy = MaxEnergyParameter;
            TotalDuration = TotalDurationParameter;
            Samples = SamplesParameter;
        }

        // Properties
        public uint SamplesTotal { get; set; }          // Total number of samples in the audio file
        public ushort PeakLeft { get; set; }            // Peak value for the left channel
        public ushort PeakRight { get; set; }           // Peak value for the right channel
        public uint EnergySamples { get; set; }         // Number of energy-specific samples
        public byte MaxEnergy { get; set; }             // Maximum energy value in the file
        public int TotalDuration { get; set; }          // TotalDuration in 100ths of a second

        // Sample energies array
        public SampleInfo[] Samples { get; set; }

        // Header layout detected by the most recent LoadFromFile call.
        public int LoadedHeaderLength { get; private set; }

        // True iff both marker bytes matched the RMS scanner marker.
        public bool HasRmsMarker { get; private set; }
        
        /// <summary>
        /// Writes the 28-byte layout: 4 signature bytes and 24 header bytes, then an Energy byte
        /// and a Flags byte per sample. The sample count must match EnergySamples, because the
        /// loader uses that count to choose the layout.
        /// </summary>
        public void SaveToFile(string FileName)
        {
            if (Samples == null || Samples.Length != EnergySamples)
            {
                throw new InvalidOperationException(
                    "AudioIndex.SaveToFile: Samples niz ne odgovara EnergySamples — " +
                    "zapis bi proizveo korumpiranu datoteku.");
            }

            using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(fs))
            {
                // Write the signature "iDx" and version as individual bytes
                writer.Write((byte)'i');
                writer.Write((byte)'D');
                writer.Write((byte)'x');
                writer.Write(SCANNER_VERSION);

                // Write header information
                writer.Write(SamplesTotal);
                writer.Write(PeakLeft);
                writer.Write(PeakRight);
                writer.Write(EnergySamples);
                writer.Write(MaxEnergy);

                // Marker bytes, one padding byte, TotalDuration and 4 reserved bytes.
                writer.Write(ALGO_MARKER_MAGIC);
                writer.Write(ALGO_RMS);
                writer.Write((byte)0); // padding byte
                writer.Write(TotalDuration);
                writer.Write((int)0);  // reserved — 28 bytes total

                // Write sample energies
                for (uint i = 0; i < Samples.Length; i++)
                {
                    writer.Write(Samples[i].Energy);
                    writer.Write(Samples[i].Flags);
                }
            }
        }

        /// <summary>
        /// Reads either layout. The total length must equal exactly 28 or 24 bytes plus
        /// 2*EnergySamples, and any other length throws.
        /// </summary>
        public static AudioIndex LoadFromFile(string FileName)
        {
            AudioIndex index = new AudioIndex();

            using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            using (BinaryReader reader = new BinaryReader(fs))
            {
                long fileLength = fs.Length;

                // Check the signature and version
                byte sig1 = reader.ReadByte();
                byte sig2 = reader.ReadByte();
                byte sig3 = reader.ReadByte();
                byte version = reader.ReadByte();
                if (sig1 != 'i' || sig2 != 'D' || sig3 != 'x' || version != SCANNER_VERSION)
                {
                    throw new InvalidDataException("Neispravan potpis ili verzija datoteke: " + FileName);
                }

                // Header fields
                index.SamplesTotal = reader.ReadUInt32();
                index.PeakLeft = reader.ReadUInt16();
                index.PeakRight = reader.ReadUInt16();
                index.EnergySamples = reader.ReadUInt32();
                index.MaxEnergy = reader.ReadByte();

                // 2 marker bytes + 1 padding byte, then TotalDuration.
                byte marker1 = reader.ReadByte();
                byte marker2 = reader.ReadByte();
                reader.ReadByte();
                // The marker is only recorded, and a mismatch does not stop loading.
                index.HasRmsMarker = (marker1 == ALGO_MARKER_MAGIC && marker2 == ALGO_RMS);
                index.TotalDuration = reader.ReadInt32();

                long bodyBytes = index.EnergySamples * 2L;
                // The layout is chosen by file length alone, because the bytes before it are the
                // same in both layouts.
                if (fileLength == 28L + bodyBytes)
                {
                    reader.ReadBytes(4); // reserved bytes
                    index.LoadedHeaderLength = HEADER_LENGTH_X64;
                }
                else if (fileLength == 24L + bodyBytes)
                {
                    // Reserved bytes were never written; nothing to skip.
                    index.LoadedHeaderLength = HEADER_LENGTH_X86;
                }
                else
                {
                    throw new InvalidDataException(
                        "Neispravna duljina datoteke " + FileName + ": " + fileLength +
                        " bajtova ne odgovara ni 24- ni 20-bajtnom headeru uz EnergySamples=" +
                        index.EnergySamples + ".");
                }


                // Allocate space for the sample energies and flags
                uint numSamples = index.EnergySamples;
                index.Samples = new SampleInfo[numSamples];

                // Read sample energies using the current stream position
                for (uint i = 0; i < numSamples; i++)
                {
                    var sampleInfo = new SampleInfo();
                    sampleInfo.Energy = reader.ReadByte();
                    sampleInfo.Flags = reader.ReadByte();
                    sampleInfo.BPM = 0;
                    index.Samples[i] = sampleInfo;
                }
            }

            return index;
        }

        // Static method to check if the file is valid and of the expected version
        public static bool CheckFile(string FileName)
        {
            try
            {
                using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                using (BinaryReader reader = new BinaryReader(fs))
                {
                    // Check the signature and version
                    byte[] signature = reader.ReadBytes(4);
                    // Checks only the signature and version, not the length. A file shorter than 4
                    // bytes returns fewer bytes, and the index error is caught as false.
                    return (signature[0] == 'i' && signature[1] == 'D' && signature[2] == 'x' && signature[3] == SCANNER_VERSION);
                }
            }
            catch
            {
                return false;
            }
        }

        public static AudioIndex CreateFromWaveData(byte[] waveData, WaveInfo waveInfo)
        {
            // Calculate window size in bytes
            int windowSizeBytes = (int)((int)(waveInfo.SamplingFrequency * WINDOW_DURATION_MS / 1000) * waveInfo.Channels * 2);
            if (windowSizeBytes <= 0)
                throw new ArgumentException("Izračunata veličina bloka je neispravna.");

            // Initialize variables
            List<SampleInfo> sampleDataList = new List<SampleInfo>();

            int totalDataScanned = 0;
            ushort peakLeft = 0;
            ushort peakRight = 0;
            byte maxEnergy = 0;

            // ---- Logarithmic energy compression ----
            // Energy = 255 * (Log(RMS + ScaleLog) - Log(ScaleLog)) / (Log(128 + ScaleLog) - Log(ScaleLog))
            //
            // RMS is taken over all samples of both channels in the window,
            // with samples scaled to the range 0..128.
            const double ScaleLog = 30.0;
            // Log scaling maps an RMS of 0 to energy 0 and an RMS of 128 to 255. An RMS of 30
            // gives 255*ln2/ln(158/30), about 106.
            double logDenominator = Math.Log(128.0 + ScaleLog) - Math.Log(ScaleLog);

            // Loop over the wave data in increments of windowSizeBytes
            for (int i = 0; i < waveData.Length; i += windowSizeBytes)
            {
                // Calculate the actual number of bytes to process (handle the final block)
                int bytesToProcess = Math.Min(windowSizeBytes, waveData.Length - i);

                totalDataScanned += bytesToProcess;

                double meanSquare = 0.0;
                int sampleCount = 0;

                using (MemoryStream ms = new MemoryStream(waveData, i, bytesToProcess))
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    while (ms.Position < ms.Length)
                    {
                        short sample = 0;
                        // In stereo each loop pass reads a left then a right sample. In mono every
                        // sample goes to the right peak, and the left peak stays 0.
                        if (waveInfo.Channels == 2)
                        {
                            sample = reader.ReadInt16();
                            // Dividing the square by 65536 scales full-scale 32768 to 128, the top
                            // of the log curve.
                            double channelMeanSquare = ((double)sample * (double)sample) / 65536.0;
                            meanSquare += channelMeanSquare;
                            sampleCount += 1;

                            // Negating -32768 wraps back to -32768 in short, which is never above
                            // a ushort peak, so that value does not raise the peak.
                            short leftAbs = (short)(sample < 0 ? -sample : sample);
                            if (leftAbs > peakLeft) peakLeft = (ushort)leftAbs;
                        }
                        if (ms.Position < ms.Length)
                        {
                            sample = reader.ReadInt16();
                            double channelMeanSquare = ((double)sample * (double)sample) / 65536.0;
                            meanSquare += channelMeanSquare;
                            sampleCount += 1;

                            short rightAbs = (short)(sample < 0 ? -sample : sample);
                            if (rightAbs > peakRight) peakRight = (ushort)rightAbs;
                        }
                    }
                }

                double rms = 0.0;
                if (sampleCount > 0)
                    rms = Math.Sqrt(meanSquare / (double)sampleCount);

                double outputValue = 255.0 * (Math.Log(rms + ScaleLog) - Math.Log(ScaleLog)) / logDenominator;
                if (outputValue > 255.0) outputValue = 255.0;
                byte outputByte = (byte)outputValue;
                if (outputByte > maxEnergy) maxEnergy = outputByte;

                SampleInfo sampleInfo = new SampleInfo();
                sampleInfo.Energy = outputByte;
                sampleInfo.Flags = 0;
                sampleDataList.Add(sampleInfo); // Add instance of SampleInfo struct
            }

            SampleInfo[] sampleData = sampleDataList.ToArray();
            // Create and return the AudioIndex
            return new AudioIndex((uint)totalDataScanned, peakLeft, peakRight, (uint)sampleData.Length, maxEnergy, waveInfo.TotalDuration, sampleData);
        }

        /// <summary>
        /// Clears every beat flag, then sets the flag on the 10 ms slot nearest each beat time
        /// given in seconds. Times outside the index are ignored, and duplicates set the same flag.
        /// </summary>
        public void ImportBeats(double[] beats)
        {
            if (Samples == null)
            {
                throw new InvalidOperationException("Samples array is null. Make sure AudioIndex is properly initialized.");
            }

            for (int i = 0; i < Samples.Length; i++)
            {
                var info = Samples[i];
                info.Beat = false;
                Samples[i] = info;
            }

            foreach (var beatTimeInSeconds in beats)
            {
                // At 100 slots per second, a beat at 1.234 s rounds to slot 123.
                int sampleIndex = (int)Math.Round(beatTimeInSeconds * 100);

                if (sampleIndex >= 0 && sampleIndex < Samples.Length)
                {
                    var info = Samples[sampleIndex];
                    info.Beat = true;
                    Samples[sampleIndex] = info;
                }
            }
        }

        /// <summary>
        /// Estimates a per-sample BPM hint via sliding-window energy
        /// autocorrelation, interpolating linearly between detection points.
        /// </summary>
        public void DetectBPMsByAutocorrelation()
        {
            if (Samples == null || Samples.Length == 0)
            {
                throw new InvalidOperationException("Samples array is null or empty.");
            }

            const int windowLen = 500;       // 5 seconds at 100 Hz
            const int stride = 50;           // 0.5 s stride
            const int lagMin = 30;           // ~200 BPM cap
            const int lagMax = 200;          // ~30 BPM floor
            const double peakThreshold = 0.3;

            List<int> detectionIndices = new List<int>();
            List<byte> detectionBpms = new List<byte>();
            byte lastConfidentBpm = 0;
            bool haveAnyConfident = false;

            // Windows of 5 s step every 0.5 s. Fewer than 500 samples yields no detections and
            // leaves BPM untouched.
            for (int start = 0; start <= Samples.Length - windowLen; start += stride)
            {
                // ---- window energy vector ----
                double[] e = new double[windowLen];
                for (int k = 0; k < windowLen; k++)
                {
                    e[k] = (double)Samples[start + k].Energy;
                }
                double mean = e.Average();
                for (int k = 0; k < windowLen; k++)
                {
                    e[k] -= mean;
                }

                double r0 = 0.0;
                for (int k = 0; k < windowLen; k++)
                {
                    r0 += e[k] * e[k];
                }

                int firstSample = start;

                if (r0 == 0.0)
                {
                    // Silent window — carry the previous value
                    // (or 0 if no confident detection yet).
                    detectionIndices.Add(firstSample);
                    detectionBpms.Add(haveAnyConfident ? lastConfidentBpm : (byte)0);
                    continue;
                }

                // ---- find peak r(k) over admissible lags ----
                double bestScore = 0.0;
                int bestLag = 0;

                for (int lag = lagMin; lag <= lagMax; lag++)
                {
                    double r = 0.0;
                    int inner = windowLen - lag;
                    for (int k = 0; k < inner; k++)
                    {
                        r += e[k] * e[k + lag];
                    }
                    // Normalized by zero-lag energy, so the score is at most 1.
                    // Ties keep the shortest lag.
                    double normalized = r / r0;

                    if (normalized > bestScore)
                    {
                        bestScore = normalized;
                        bestLag = lag;
                    }
                }

                byte detectionBpm = 0;

                if (bestScore < peakThreshold || bestLag == 0)
                {
                    // Confidence too low — carry forward previous BPM, or 0 if none yet.
                    detectionBpm = haveAnyConfident ? lastConfidentBpm : (byte)0;
                }
                else
                {
                    // A lag in 10 ms units converts to 6000/lag BPM. For example, a lag of 50
                    // gives 120 BPM, and lags of 30..200 give 200..30.
                    int rawBpm = (int)Math.Round(6000.0 / (double)bestLag);
                    if (rawBpm < 0) rawBpm = 0;
                    if (rawBpm > 255) rawBpm = 255;

                    detectionBpm = (byte)rawBpm;
                    lastConfidentBpm = detectionBpm;
                    haveAnyConfident = true;
                }

                detectionIndices.Add(firstSample);
                detectionBpms.Add(detectionBpm);
            }

            // ---- interpolate samples between detection points ----
            // Tail samples (after the last detection) carry forward the
            // last detected value.
            int detectionCount = detectionIndices.Count;
            if (detectionCount == 0)
            {
                return;
            }

            int k_ = 0;
            int sampleIdx = 0;
            // Each sample gets a BPM interpolated linearly between the starts of the surrounding
            // windows. Samples from the last window start onward take the last value.
            while (sampleIdx < Samples.Length)
            {
                // advance k_ so detection[k_] <= sampleIdx <= detection[k_+1]
                while (k_ < detectionCount - 1 && detectionIndices[k_ + 1] <= sampleIdx)
                {
                    k_++;
                }

                byte bpm;
                if (k_ == detectionCount - 1)
                {
                    bpm = detectionBpms[k_];
                }
                else
                {
                    int sampleA = detectionIndices[k_];
                    int sampleB = detectionIndices[k_ + 1];
                    byte bpmA = detectionBpms[k_];
                    byte bpmB = detectionBpms[k_ + 1];

                    if (sampleB == sampleA)
                    {
                        bpm = bpmA;
                    }
                    else
                    {
                        double ratio = (double)(sampleIdx - sampleA) / (double)(sampleB - sampleA);
                        double interpolated = (double)bpmA + ratio * ((double)bpmB - (double)bpmA);
                        bpm = (byte)Math.Round(interpolated);
                    }
                }

                SampleInfo info = Samples[sampleIdx];
                info.BPM = bpm;
                Samples[sampleIdx] = info;

                sampleIdx++;
            }
        }


    }
}
