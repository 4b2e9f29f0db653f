namespace AudioEngineNet
{
    public static class MathExtensions
    {
        /// <summary>
        /// Clamps a value between min and max.
        /// </summary>
        public static T Clamp<T>(T value, T min, T max) where T : System.IComparable<T>
        {
            if (value.CompareTo(min) < 0) return min;
            if (value.CompareTo(max) > 0) return max;
            return value;
        }
    }
}
