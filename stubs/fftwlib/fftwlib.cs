// Replacement for fftwlib (managed FFTW wrapper, not served by any feed): only the members
// AudioEngineNet (013) and BrimeTra.Analysis (005) call. The transforms are done by Debian's
// libfftw3.so.3 (package libfftw3-double3) through P/Invoke.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace fftwlib
{
    [Flags]
    public enum fftw_flags : uint
    {
        Estimate = 64
    }

    public enum fftw_direction
    {
        Backward = 1
    }

    /// <summary>Native calls into libfftw3 (double precision).</summary>
    public static class fftw
    {
        private const string Lib = "libfftw3.so.3";
        private static readonly object _lock = new object();
        private static readonly HashSet<IntPtr> _livePlans = new HashSet<IntPtr>();

        [DllImport(Lib, EntryPoint = "fftw_malloc")]
        internal static extern IntPtr malloc(IntPtr size);
        [DllImport(Lib, EntryPoint = "fftw_free")]
        internal static extern void free(IntPtr mem);
        [DllImport(Lib, EntryPoint = "fftw_execute")]
        internal static extern void execute(IntPtr plan);
        [DllImport(Lib, EntryPoint = "fftw_plan_dft_r2c_1d")]
        private static extern IntPtr plan_dft_r2c_1d_native(int n, IntPtr input, IntPtr output, uint flags);
        [DllImport(Lib, EntryPoint = "fftw_plan_dft_c2r_1d")]
        private static extern IntPtr plan_dft_c2r_1d_native(int n, IntPtr input, IntPtr output, uint flags);
        [DllImport(Lib, EntryPoint = "fftw_destroy_plan")]
        private static extern void destroy_plan_native(IntPtr plan);

        // FFTW's planner is not thread-safe: planning and destroying are serialised.
        internal static IntPtr dft_r2c_1d(int n, IntPtr input, IntPtr output, fftw_flags flags)
        {
            lock (_lock) return Track(plan_dft_r2c_1d_native(n, input, output, (uint)flags));
        }

        internal static IntPtr dft_c2r_1d(int n, IntPtr input, IntPtr output, fftw_flags flags)
        {
            lock (_lock) return Track(plan_dft_c2r_1d_native(n, input, output, (uint)flags));
        }

        private static IntPtr Track(IntPtr plan)
        {
            if (plan == IntPtr.Zero)
                throw new InvalidOperationException("fftw: plan nije kreiran");
            _livePlans.Add(plan);
            return plan;
        }

        /// <summary>Destroys a plan once; a handle already destroyed (or unknown) is ignored.</summary>
        public static void destroy_plan(IntPtr plan)
        {
            lock (_lock)
            {
                if (!_livePlans.Remove(plan))
                    return;
                destroy_plan_native(plan);
            }
        }
    }

    /// <summary>
    /// FFTW-aligned array of Length complex values (interleaved re, im doubles) at Handle. Real
    /// transforms read and write it as doubles.
    /// </summary>
    public class fftw_complexarray
    {
        private IntPtr _handle;
        private readonly int _length;

        public fftw_complexarray(int length)
        {
            _length = length;
            _handle = fftw.malloc(new IntPtr((long)length * 2 * sizeof(double)));
            double[] zeros = new double[length * 2];
            Marshal.Copy(zeros, 0, _handle, zeros.Length);
        }

        ~fftw_complexarray()
        {
            if (_handle != IntPtr.Zero)
                fftw.free(_handle);
            _handle = IntPtr.Zero;
        }

        public IntPtr Handle => _handle;
        public int Length => _length;

        public unsafe void GetComplex(int index, out double real, out double imag)
        {
            if (index < 0 || index >= _length)
                throw new IndexOutOfRangeException();
            double* p = (double*)_handle;
            real = p[index * 2];
            imag = p[index * 2 + 1];
        }

        public unsafe void SetComplex(int index, double real, double imag)
        {
            if (index < 0 || index >= _length)
                throw new IndexOutOfRangeException();
            double* p = (double*)_handle;
            p[index * 2] = real;
            p[index * 2 + 1] = imag;
        }
    }

    /// <summary>A planned transform between two fftw_complexarray buffers.</summary>
    public class fftw_plan
    {
        private readonly IntPtr _handle;
        // The arrays are held so their memory lives as long as the plan that points into it.
        private readonly fftw_complexarray _input;
        private readonly fftw_complexarray _output;

        private fftw_plan(IntPtr handle, fftw_complexarray input, fftw_complexarray output)
        {
            _handle = handle;
            _input = input;
            _output = output;
        }

        public IntPtr Handle => _handle;

        public void Execute()
        {
            fftw.execute(_handle);
        }

        public static fftw_plan dft_r2c_1d(int n, fftw_complexarray input, fftw_complexarray output, fftw_flags flags)
        {
            return new fftw_plan(fftw.dft_r2c_1d(n, input.Handle, output.Handle, flags), input, output);
        }

        public static fftw_plan dft_c2r_1d(int n, fftw_complexarray input, fftw_complexarray output, fftw_direction direction, fftw_flags flags)
        {
            return new fftw_plan(fftw.dft_c2r_1d(n, input.Handle, output.Handle, flags), input, output);
        }
    }
}
