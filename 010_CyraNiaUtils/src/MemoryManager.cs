using System;
using System.Runtime.InteropServices;

namespace CyraNia.Utils
{
    public class MemoryManager
    {
        /// <summary>
        /// Field order and sizes follow the Win32 MEMORYSTATUS layout that GlobalMemoryStatus
        /// fills.
        /// </summary>
        private struct MemoryStatus
        {
            public uint Length;
            public uint MemoryLoad;
            public UIntPtr TotalPhysical;
            public UIntPtr AvailablePhysical;
            public UIntPtr TotalPageFile;
            public UIntPtr AvailablePageFile;
            public UIntPtr TotalVirtual;
            public UIntPtr AvailableVirtual;
            public uint AvailableExtendedVirtual;
        }

        [DllImport("kernel32.dll")]
        private static extern bool GlobalMemoryStatus(out MemoryStatus stat);

        /// <summary>
        /// Instance
        /// </summary>
        public static MemoryManager New
        {
            get
            {
                return AlternateRepository.GetInstanceFor<MemoryManager>();
            }
        }

        /// <summary>
        /// Property for retrieving total physical memory on system
        /// Returns formatted string UNIT GB with only 2 digits after coma.
        /// </summary>
        public string TotalMemory
        {
            get
            {
                string result = "";

                try
                {
                    MemoryStatus statex = new MemoryStatus();
                    statex = new MemoryStatus();
                    GlobalMemoryStatus(out statex); //popunjavanje strukture statex

                    // Estimates used memory from available memory and load percent: 4 GB free at
                    // 50% load gives 4 GB used. A load of 100 divides by zero, giving infinity
                    // rather than an exception.
                    double actualAvailableMem = (double)statex.AvailablePhysical.ToUInt64() * statex.MemoryLoad / (100 - statex.MemoryLoad);

                    //moja nadogradnja - cili memorija (used + a Physical)
                    double totalMemory = 0;
                    // Used plus available approximates total physical memory.
                    totalMemory = actualAvailableMem + statex.AvailablePhysical.ToUInt64();

                    // Divides bytes by 1024, then by 1000 twice, so e.g. 8,000,000,000 bytes
                    // prints about 7.81 GB.
                    totalMemory = Math.Round(totalMemory / 1024);

                    totalMemory = totalMemory / 1000.0;

                    totalMemory = totalMemory / 1000.0;

                    // The number is formatted in the current culture, so the decimal separator may
                    // be a comma.
                    result = Math.Round(totalMemory, 2) + " GB";
                }
                catch
                {
                }

                return result;
            }
        }

        /// <summary>
        /// Property for retrieving difference of availible and actual free memory.
        /// Returns formatted string UNIT MB with only 2 digits after coma.
        /// <example>Result: 6105,83 MB</example>
        /// </summary>
        public string UsedMemory
        {
            get
            {
                string result = "";

                try
                {
                    MemoryStatus statex = new MemoryStatus();
                    statex = new MemoryStatus();
                    GlobalMemoryStatus(out statex); //popunjavanje strukture statex

                    // Same used-memory estimate as TotalMemory, in bytes.
                    double os = (double)statex.AvailablePhysical.ToUInt64() * statex.MemoryLoad / (100 - statex.MemoryLoad);

                    result = Math.Round(os / 1024 / 1024, 2) + " MB";
                }
                catch
                {
                }

                return result;
            }
        }

        /// <summary>
        /// Property for retrieving FAD current memory usage.
        /// Returns formatted string UNIT MB
        /// <example>Result: 25.01 MB</example>
        /// </summary>
        public string FADMemory
        {
            get
            {
                string result = "";

                try
                {
                    System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();

                    double memory = 0;

                    // Private bytes to KB using 1024, then KB to MB using 1000: 26,214,400 bytes
                    // gives 25600 KB and 25.6 MB.
                    memory = Math.Round(proc.PrivateMemorySize64 / 1024.0, 0);

                    memory = Math.Round(memory / 1000.0, 2);

                    result = memory + " MB";
                }
                catch
                {
                }

                return result;
            }
        }
    }

}
