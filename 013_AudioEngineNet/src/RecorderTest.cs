/*
 * Console entry point that opens a CWaveInRecorder with a fixed wavein URL. It reads 4096-byte
 * chunks while the recorder reports open, prints a running byte total, and then closes the
 * recorder.
 */
using System;

namespace AudioEngineNet
{
    public class RecorderTest
    {
        public static void Main()
        {
            var recorder = new CWaveInRecorder();
            string url = "wavein://1;2;44100;176400;4;16;0;0;5000";

            int result = recorder.Open(url);
            // A non-zero result from Open counts as failure and is printed.
            if (result != 0)
            {
                Console.WriteLine($"Failed to open recorder: {result}");
                return;
            }

            Console.WriteLine("Recording started...");

            byte[] buffer = new byte[4096];
            int totalBytes = 0;

            while (recorder.IsOpened)
            {
                int bytesRead = recorder.Read(buffer, (uint)buffer.Length);
                // A read of zero or less ends the loop even if the recorder still reports open.
                if (bytesRead <= 0)
                    break;

                totalBytes += bytesRead;
                Console.WriteLine($"Read {bytesRead} bytes, total: {totalBytes}");
            }

            recorder.Close();
            Console.WriteLine("Recording finished");
        }
    }
}
