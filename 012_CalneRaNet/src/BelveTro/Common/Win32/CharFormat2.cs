namespace BelveTro.Common.Win32
{
    // wraps Win32 struct that doesn't work well being blittable
    internal class CharFormat2
    {

        internal CHARFORMAT2 fmt;

        internal CharFormat2()
        {
            fmt = new CHARFORMAT2();
            // cbSize must hold the marshalled struct size before the struct is sent; the receiving
            // control uses it to tell which struct layout it was given.
            fmt.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(this.fmt);
        }

        public static implicit operator CHARFORMAT2(CharFormat2 fmt)
        {
            return fmt.fmt;
        }
    }
}
