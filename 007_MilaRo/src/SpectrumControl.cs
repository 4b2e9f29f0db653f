using System;
using System.Drawing;
using System.Windows.Forms;
using AudioEngineNet;          // uses AudioEngineNet.Complex

namespace MilaRo
{
    /// <summary>
    /// COMPLEX SPECTRUM GRAPH CONTROL FOR CALNERA
    /// 
    /// Displays complex frequency domain data with real/imaginary components
    /// and peak hold functionality for audio analysis.
    /// 
    /// Features:
    /// - Real component drawn upward from center
    /// - Imaginary component drawn downward from center
    /// - Peak hold lines that decay over time
    /// - Lighter blue current values drawn over darker blue peak lines
    /// - Magnitude clamping to prevent overflow
    /// </summary>
    public class SpectrumControl : Control
    {
        /// <summary>
        /// Each frame a held peak keeps 99% of its previous height unless the new value is higher,
        /// so after 100 frames without a new peak it sits near 0.99^100 ≈ 37% of where it started.
        /// </summary>
        private const double DecayFactor = 0.99; // 99% per frame

        /// <summary>
        /// Peaks and current values use two different colors so that the current bars drawn later
        /// stay visible over the peak lines.
        /// </summary>
        private static readonly Pen PeakRealPen =
            new Pen(Color.FromArgb(31, 64, 117), 1);      // #1f4075 blue for peaks

        private static readonly Pen PeakImagPen =
            new Pen(Color.FromArgb(31, 64, 117), 1);      // #1f4075 blue for peaks

        private static readonly Pen RealPen =
            new Pen(Color.FromArgb(43, 115, 152), 1);     // #2b7398 lighter blue for current

        private static readonly Pen ImagPen =
            new Pen(Color.FromArgb(43, 115, 152), 1);     // #2b7398 lighter blue for current

        /// <summary>
        /// All three arrays always have the same length, and a length of zero means there is no
        /// data yet, which makes OnPaint draw only the background.
        /// </summary>
        private Complex[] _smoothedFft = Array.Empty<Complex>();
        private double[] _peakHoldReal = Array.Empty<double>();
        private double[] _peakHoldImag = Array.Empty<double>();

        /// <summary>Current sampling rate (defaults to 44.1kHz)</summary>
        public double SamplingRate { get; set; } = 44100.0;

        /// <summary>Smoothing factor (0.0 = raw, 1.0 = maximum smoothing)</summary>
        public double SmoothingFactor { get; set; } = 0.90;

        /// <summary>Optional override for vertical scaling (magnitude → pixels)</summary>
        public double VerticalScaleFactorOverride { get; set; } = 0;

        /// <summary>Computed vertical scale factor for current data</summary>
        public double VerticalScaleFactor { get; private set; } = 1.0;

        public SpectrumControl()
        {
            // Double buffering together with repainting on resize keeps the frequent Invalidate
            // calls from flickering.
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = ColorTranslator.FromHtml("#1f2021");
        }

        /// <summary>
        /// Emptying the arrays makes the next UpdateFftData start fresh from raw values instead of
        /// blending with old data.
        /// </summary>
        public void Reset()
        {
            _smoothedFft = Array.Empty<Complex>();
            _peakHoldReal = Array.Empty<double>();
            _peakHoldImag = Array.Empty<double>();
            Invalidate();
        }

        /// <summary>
        /// Update from complex FFT data (real + imaginary)
        /// </summary>
        public void UpdateFftData(Complex[] fftData)
        {
            // Null or empty input keeps the previous frame on screen and does not count as a
            // reset.
            if (fftData == null || fftData.Length == 0)
                return;

            int count = fftData.Length;

            // First time initialization
            if (_smoothedFft.Length != count)
            {
                // A change in bin count, including the very first call, reseeds everything from
                // the raw input, because the old values would no longer line up with the new bins.
                _smoothedFft = new Complex[count];
                _peakHoldReal = new double[count];
                _peakHoldImag = new double[count];

                for (int i = 0; i < count; i++)
                {
                    // Clamp the initial values to prevent overflow - handle NaN
                    var (realPart, imagPart) = (fftData[i].Real, fftData[i].Imaginary);
                    // NaN or infinite input becomes 0 so that a single bad sample cannot poison
                    // the running average for good.
                    if (double.IsNaN(realPart) || double.IsInfinity(realPart)) realPart = 0.0;
                    if (double.IsNaN(imagPart) || double.IsInfinity(imagPart)) imagPart = 0.0;
                    
                    _smoothedFft[i] = new Complex(realPart, imagPart);
                    
                    // Initialize peaks with absolute values
                    double absReal = Math.Abs(realPart);
                    double absImag = Math.Abs(imagPart);
                    _peakHoldReal[i] = absReal;
                    _peakHoldImag[i] = absImag;
                }
            }
            else
            {
                // EMA smoothing for complex data
                double alpha = SmoothingFactor;
                // With alpha 0.9, a bin at 0 that receives 10 moves to 1.0, then 1.9, and
                // approaches 10 over the following frames.
                double oneMinusAlpha = 1.0 - alpha;

                for (int i = 0; i < count; i++)
                {
                    // Clamp input values to prevent overflow - handle NaN
                    var (newReal, newImag) = (fftData[i].Real, fftData[i].Imaginary);
                    if (double.IsNaN(newReal) || double.IsInfinity(newReal)) newReal = 0.0;
                    if (double.IsNaN(newImag) || double.IsInfinity(newImag)) newImag = 0.0;

                    // Apply EMA smoothing to both components
                    double smoothedReal = alpha * _smoothedFft[i].Real + oneMinusAlpha * newReal;
                    double smoothedImag = alpha * _smoothedFft[i].Imaginary + oneMinusAlpha * newImag;
                    _smoothedFft[i] = new Complex(smoothedReal, smoothedImag);

                    // Update peak hold for each component
                    double absReal = Math.Abs(smoothedReal);
                    double absImag = Math.Abs(smoothedImag);

                    // Peak hold with decay - use maximum of current and decayed peak
                    _peakHoldReal[i] = Math.Max(absReal, _peakHoldReal[i] * DecayFactor);
                    _peakHoldImag[i] = Math.Max(absImag, _peakHoldImag[i] * DecayFactor);
                }
            }

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.Clear(this.BackColor);

            int width = ClientSize.Width;
            int height = ClientSize.Height;
            // A minimized or collapsed control has nothing to draw into.
            if (width <= 0 || height <= 0) return;

            int count = _smoothedFft.Length;
            if (count == 0) return;

            // Zero magnitude line sits at the vertical center
            double zeroLine = height / 2.0;  // No padding

            // ----- auto-scaling that accounts for both real and imag parts -----
            double maxMag = 1.0;  // default lower bound so autoscaling never collapses

            // Find maximum magnitude from both real and imaginary parts
            for (int i = 0; i < count; i++)
            {
                // The scale is chosen so the largest absolute component reaches the center line's
                // distance to the edge. For example, with a height of 200 and a max of 4, the
                // scale is 100 / 4 = 25 px per unit.
                double realMag = Math.Abs(_smoothedFft[i].Real);
                double imagMag = Math.Abs(_smoothedFft[i].Imaginary);
                
                // Because maxMag starts at 1, signals below magnitude 1 are drawn at their true
                // size instead of being stretched to fill the control.
                if (realMag > maxMag) maxMag = realMag;
                if (imagMag > maxMag) maxMag = imagMag;
            }

            // An override above 0 disables autoscaling, and 0 or a negative value means automatic.
            double finalScale = VerticalScaleFactorOverride > 0
                              ? VerticalScaleFactorOverride
                              : zeroLine / maxMag;

            // Final safety check for computed scale factor
            if (double.IsNaN(finalScale) || double.IsInfinity(finalScale) || finalScale <= 0)
            {
                // An infinite or NaN override lands here and falls back to 1 px per unit.
                finalScale = 1.0;
            }
            
            // Cap the scale factor to prevent massive values
            const double MaxScaleFactor = 1000000.0;
            if (finalScale > MaxScaleFactor)
            {
                finalScale = MaxScaleFactor;
            }

            // The scale is published only after all clamping, so readers always see the value that
            // was actually drawn.
            VerticalScaleFactor = finalScale;

            double barWidth = (double)width / count;

            // ----- first pass: draw blue peak lines only -----
            for (int i = 0; i < count; i++)
            {
                // Each line sits at the center of its slot and is rounded to a whole pixel. For
                // example, with 100 px and 4 bins the x positions are 13, 38, 63 and 88, since
                // Math.Round sends 12.5 to the even 12 and 37.5 to 38.
                float x = (float)Math.Round((i + 0.5) * barWidth);

                // Get peak hold values for both components
                double peakReal = _peakHoldReal[i] * finalScale;
                double peakImag = _peakHoldImag[i] * finalScale;

                // Clamp magnitudes to prevent overflow
                peakReal = ClampHeight(peakReal, height);
                peakImag = ClampHeight(peakImag, height);

                // Draw real peak hold line (from center upward)
                if (peakReal > 0)
                {
                    // Peaks are drawn first so that the brighter current lines cover them, and
                    // only the decayed part of a peak above the current value stays visible.
                    g.DrawLine(PeakRealPen, x, (float)zeroLine, x, (float)(zeroLine - peakReal));
                }

                // Draw imaginary peak hold line (from center downward)
                if (peakImag > 0)
                {
                    g.DrawLine(PeakImagPen, x, (float)zeroLine, x, (float)(zeroLine + peakImag));
                }
            }

            // ----- second pass: draw current values on top -----
            for (int i = 0; i < count; i++)
            {
                float x = (float)Math.Round((i + 0.5) * barWidth);

                // Get current magnitudes for both components
                double magReal = Math.Abs(_smoothedFft[i].Real) * finalScale;
                double magImag = Math.Abs(_smoothedFft[i].Imaginary) * finalScale;

                // Clamp magnitudes to prevent overflow
                magReal = ClampHeight(magReal, height);
                magImag = ClampHeight(magImag, height);

                // Real line – positive magnitudes (from center upward)
                if (magReal > 0)
                {
                    g.DrawLine(RealPen, x, (float)zeroLine, x, (float)(zeroLine - magReal));
                }

                // Imaginary line – negative magnitudes (from center downward)
                if (magImag > 0)
                {
                    g.DrawLine(ImagPen, x, (float)zeroLine, x, (float)(zeroLine + magImag));
                }
            }
        }

        /// <summary>
        /// Clamp a height value to prevent GDI+ overflow
        /// </summary>
        private static double ClampHeight(double height, int controlHeight)
        {
            // Handle NaN and Infinity
            if (double.IsNaN(height) || double.IsInfinity(height))
            {
                return 0.0;
            }
            
            // Clamp to reasonable bounds to prevent Graphics system overflow
            double maxHeight = controlHeight * 2; // Allow some overflow above/below control
            // Heights are treated as magnitudes, so any negative value is drawn as nothing.
            if (height < 0) return 0.0;
            // A value of twice the control height is enough to run off either edge from the
            // center, which keeps coordinates small for GDI+.
            if (height > maxHeight) return maxHeight;
            return height;
        }
    }
}
