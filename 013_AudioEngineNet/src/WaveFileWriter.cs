using System;
using System.IO;
using System.Text;

namespace AudioEngineNet
{
    public class WaveFileWriter
    {
        /// <summary>
        /// Writes a 44-byte PCM header and then the buffer as is. Bits per sample is always 16, so
        /// the buffer must already hold 16-bit interleaved samples.
        /// </summary>
        public static void WriteToWave(string pathname, byte[] buffer, int sampleRate, int channels)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream fs = new FileStream(pathname, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(fs))
            {
                // RIFF chunk descriptor
                int subchunk2Size = buffer.Length;
                int subchunk1Size = 16;
                short audioFormat = 1; // PCM
                short bitsPerSample = 16;
                // For example, 44100 Hz in stereo gives byteRate 176400 and blockAlign 4.
                int byteRate = sampleRate * channels * (bitsPerSample / 8);
                short blockAlign = (short)(channels * (bitsPerSample / 8));
                // This equals 36 + data length. For example, 1000 data bytes give 1036.
                int chunkSize = 4 + (8 + subchunk1Size) + (8 + subchunk2Size);

                // Write WAVE header
                writer.Write(Encoding.UTF8.GetBytes("RIFF"));  // Chunk ID
                // BinaryWriter writes little-endian, which RIFF requires.
                writer.Write(chunkSize);                       // Chunk size
                writer.Write(Encoding.UTF8.GetBytes("WAVE"));  // Format
                writer.Write(Encoding.UTF8.GetBytes("fmt "));  // Subchunk1 ID
                writer.Write(subchunk1Size);                   // Subchunk1 size
                writer.Write(audioFormat);                     // Audio format
                // Channels are narrowed to the 2-byte field the header expects.
                writer.Write((short)channels);                 // Number of channels
                writer.Write(sampleRate);                      // Sample rate
                writer.Write(byteRate);                        // Byte rate
                writer.Write(blockAlign);                      // Block align
                writer.Write(bitsPerSample);                   // Bits per sample
                writer.Write(Encoding.UTF8.GetBytes("data"));  // Subchunk2 ID
                writer.Write(subchunk2Size);                   // Subchunk2 size

                // Write audio data
                writer.Write(buffer);
            }
        }
    }
}
