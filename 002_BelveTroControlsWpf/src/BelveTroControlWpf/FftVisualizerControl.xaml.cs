/*
 * Draws a spectrum from arrays of complex values as vertical bars. Real parts rise above a
 * horizontal center line and imaginary parts hang below it. UpdateFftData blends each new frame
 * into a running average and updates decaying peak-hold values under a lock, then asks for a
 * redraw on the UI thread. OnRender copies that state under the same lock, scales it to the
 * control's height and places each bin on a linear or logarithmic frequency axis. It can also add
 * labelled markers every 1000 Hz. Brush properties are rebuilt into frozen pens when they change,
 * and a null brush hides its layer.
 */
using NLog;
using AudioEngineNet;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Linq;
using System.Windows.Threading;

namespace BelveTroControlWpf
{
    public partial class FftVisualizerControl : UserControl
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        // Peak-hold decay factor (memorija peakova)
        private const double DecayFactor = 0.99; // 1% amortizacije po ciklu

        public static readonly DependencyProperty PeakRealBrushProperty =
            DependencyProperty.Register("PeakRealBrush", typeof(Brush), typeof(FftVisualizerControl),
                new PropertyMetadata(Brushes.DarkGreen, OnPeakRealBrushChanged));

        public static readonly DependencyProperty PeakImagBrushProperty =
            DependencyProperty.Register("PeakImagBrush", typeof(Brush), typeof(FftVisualizerControl),
                new PropertyMetadata(Brushes.DarkRed, OnPeakImagBrushChanged));

        public static readonly DependencyProperty RealBrushProperty =
            DependencyProperty.Register("RealBrush", typeof(Brush), typeof(FftVisualizerControl),
                new PropertyMetadata(Brushes.Lime, OnRealBrushChanged));

        public static readonly DependencyProperty ImagBrushProperty =
            DependencyProperty.Register("ImagBrush", typeof(Brush), typeof(FftVisualizerControl),
                new PropertyMetadata(Brushes.Red, OnImagBrushChanged));

        public static readonly DependencyProperty MarkerBrushProperty =
            DependencyProperty.Register("MarkerBrush", typeof(Brush), typeof(FftVisualizerControl),
                new PropertyMetadata(Brushes.DarkGray, OnMarkerBrushChanged));
        public static readonly DependencyProperty ShowFrequencyMarkersProperty =
    DependencyProperty.Register("ShowFrequencyMarkers", typeof(bool), typeof(FftVisualizerControl),
        new PropertyMetadata(true, OnShowFrequencyMarkersChanged));

        public static readonly DependencyProperty VisualizerBackgroundProperty =
DependencyProperty.Register("VisualizerBackground", typeof(Brush), typeof(FftVisualizerControl),
new PropertyMetadata(Brushes.Black, OnVisualizerBackgroundChanged));
        /// <summary>
        /// Holds the pixels-per-unit scale used by the most recent render; OnRender overwrites it
        /// on every pass.
        /// </summary>
        public double VerticalScaleFactor { get; private set; }


        /// <summary>
        /// When greater than zero, this replaces the automatic scale in OnRender; zero or a
        /// negative value keeps auto-scaling.
        /// </summary>
        public double VerticalScaleFactorOverride { get; set; }
        /// <summary>
        /// Switches OnRender between linear and logarithmic placement, for both the bars and the
        /// frequency markers.
        /// </summary>
        public bool IsLogFrequencyScale { get; set; }

        /// <summary>
        /// Vrijednost frekvencije od koje počinje logaritamsko mapiranje.
        /// </summary>
        public double LogFrequencyMin { get; set; } = 20;
        public Brush PeakRealBrush
        {
            get { return (Brush)GetValue(PeakRealBrushProperty); }
            set { SetValue(PeakRealBrushProperty, value); }
        }

        public Brush PeakImagBrush
        {
            get { return (Brush)GetValue(PeakImagBrushProperty); }
            set { SetValue(PeakImagBrushProperty, value); }
        }

        public Brush RealBrush
        {
            get { return (Brush)GetValue(RealBrushProperty); }
            set { SetValue(RealBrushProperty, value); }
        }

        public Brush ImagBrush
        {
            get { return (Brush)GetValue(ImagBrushProperty); }
            set { SetValue(ImagBrushProperty, value); }
        }

        public Brush MarkerBrush
        {
            get { return (Brush)GetValue(MarkerBrushProperty); }
            set { SetValue(MarkerBrushProperty, value); }
        }
        public bool ShowFrequencyMarkers
        {
            get { return (bool)GetValue(ShowFrequencyMarkersProperty); }
            set { SetValue(ShowFrequencyMarkersProperty, value); }
        }
        private static void OnShowFrequencyMarkersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FftVisualizerControl control)
            {
                // Invalidiraj vizual kako bi se redrawala kontrola
                control.InvalidateVisual();
            }
        }

        public Brush VisualizerBackground
        {
            get { return (Brush)GetValue(VisualizerBackgroundProperty); }
            set { SetValue(VisualizerBackgroundProperty, value); }
        }

        private static void OnVisualizerBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FftVisualizerControl control)
            {
                // Invalidiraj vizual kako bi se redrawala kontrola
                control.InvalidateVisual();
            }
        }

        // DependencyProperty change callbacks
        private static void OnPeakRealBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FftVisualizerControl control)
            {
                control.UpdatePeakRealPen();
            }
        }
        /// <summary>
        /// Rebuilds the 1-pixel pen for real-part peak lines. A null brush leaves the pen null, so
        /// OnRender skips that layer. Freezing makes the pen immutable, so WPF needs no change
        /// tracking for it.
        /// </summary>
        private void UpdatePeakRealPen()
        {
            if (PeakRealBrush != null)
            {
                _peakRealPen = new Pen(PeakRealBrush, 1.0);
                _peakRealPen.Freeze();
            }
            else
            {
                _peakRealPen = null;
            }
            InvalidateVisual();
        }

        private static void OnPeakImagBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FftVisualizerControl control)
            {
                control.UpdatePeakImagPen();
            }
        }
        /// <summary>
        /// Same pattern as UpdatePeakRealPen, for imaginary-part peak lines.
        /// </summary>
        private void UpdatePeakImagPen()
        {
            if (PeakImagBrush != null)
            {
                _peakImagPen = new Pen(PeakImagBrush, 1.0);
                _peakImagPen.Freeze();
            }
            else
            {
                _peakImagPen = null;
            }
            InvalidateVisual();
        }

        private static void OnRealBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FftVisualizerControl control)
            {
                control.UpdateRealPen();
            }
        }
        /// <summary>
        /// Same pattern, for the current real-part bars.
        /// </summary>
        private void UpdateRealPen()
        {
            if (RealBrush != null)
            {
                _realPen = new Pen(RealBrush, 1.0);
                _realPen.Freeze();
            }
            else
            {
                _realPen = null;
            }
            InvalidateVisual();
        }

        private static void OnImagBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FftVisualizerControl control)
            {
                control.UpdateImagPen();
            }
        }
        /// <summary>
        /// Same pattern, for the current imaginary-part bars.
        /// </summary>
        private void UpdateImagPen()
        {
            if (ImagBrush != null)
            {
                _imagPen = new Pen(ImagBrush, 1.0);
                _imagPen.Freeze();
            }
            else
            {
                _imagPen = null;
            }
            InvalidateVisual();
        }

        private static void OnMarkerBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FftVisualizerControl control)
            {
                control.UpdateMarkerPen();
            }
        }
        /// <summary>
        /// Builds a dashed pen for the marker guides. A null brush removes only the guide lines;
        /// the kHz labels are still drawn.
        /// </summary>
        private void UpdateMarkerPen()
        {
            if (MarkerBrush != null)
            {
                _markerPen = new Pen(MarkerBrush, 1.0);
                _markerPen.DashStyle = DashStyles.Dash;
                _markerPen.Freeze();
            }
            else
            {
                _markerPen = null;
            }
            InvalidateVisual();
        }

        // Internal pen fields
        private Pen _peakRealPen;
        /// <summary>
        /// A null pen in any of these fields makes OnRender skip that layer.
        /// </summary>
        private Pen _peakImagPen;
        private Pen _realPen;
        private Pen _imagPen;
        private Pen _markerPen;

        // Internal state for peak-hold data and smoothing
        private Complex[] _smoothedFFT = new Complex[0];
        /// <summary>
        /// Peak-hold arrays store absolute values per bin. They are resized together, so after each
        /// update they match the length of _smoothedFFT.
        /// </summary>
        private double[] _peakHoldReal = new double[0];
        private double[] _peakHoldImag = new double[0];
        /// <summary>
        /// Guards the three arrays above, because UpdateFftData and OnRender may run on different
        /// threads.
        /// </summary>
        private readonly object _dataLock = new object();

        /// <summary>
        /// Half of this rate (the Nyquist frequency) is the right edge of the frequency axis.
        /// </summary>
        public double SamplingRate { get; set; } = 44100.0;
        /// <summary>
        /// Weight of the previous smoothed value. At 0.9, 90% of the history is kept and 10% of
        /// each new frame is added; 0 shows the raw data.
        /// </summary>
        public double SmoothingFactor { get; set; } = 0.9;

        /// <summary>
        /// These fields are static, so render timings from every instance add up to one shared
        /// running average.
        /// </summary>
        private static double _totalRenderTimeMs = 0;
        private static int _renderCount = 0;

        static FftVisualizerControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FftVisualizerControl),
                new FrameworkPropertyMetadata(typeof(FftVisualizerControl)));
        }

        public FftVisualizerControl()
        {
            InitializeComponent();


            // Pixel snapping, layout rounding and aliased edges keep the 1-pixel bars sharp
            // instead of smeared across two device pixels.
            this.SnapsToDevicePixels = true;
            this.UseLayoutRounding = true;
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);

            // Ensure the rendering area is strictly bounded
            this.ClipToBounds = true;

            // Property-changed callbacks run only when a value changes. Without these explicit
            // calls the default brushes would leave every pen null.
            UpdatePeakRealPen();
            UpdatePeakImagPen();
            UpdateRealPen();
            UpdateImagPen();
            UpdateMarkerPen();
            // Debug random data for the designer
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                // Shows sample bars in the designer, where no real data arrives.
                GenerateRandomFFTData();
            }
        }

        /// <summary>
        /// Fills 128 bins with random real and imaginary parts in [0, 100) and sends them through
        /// the normal update path.
        /// </summary>
        private void GenerateRandomFFTData()
        {
            int fftSize = 128;
            Complex[] fftData = new Complex[fftSize];
            Random random = new Random();

            for (int i = 0; i < fftSize; i++)
            {
                double real = random.NextDouble() * 100;
                double imag = random.NextDouble() * 100;
                fftData[i] = new Complex(real, imag);
            }

            UpdateFftData(fftData);
        }

        /// <summary>
        /// Update FFT data: smooth it and perform peak-hold calculation.
        /// </summary>
        public void UpdateFftData(Complex[] _fftData)
        {
            // Null or empty input throws ArgumentException before any state is touched.
            if (_fftData == null || _fftData.Length == 0)
                throw new ArgumentException("FFT podaci moraju biti nenull i imati duljinu veću od 0.");

            lock (_dataLock)
            {
                int fftSize = _fftData.Length;

                // Initialize smoothed array if needed
                if (_smoothedFFT.Length != fftSize)
                {
                    // A length change, including the first call, discards the history and starts
                    // the average from the raw frame.
                    _smoothedFFT = new Complex[fftSize];
                    for (int i = 0; i < fftSize; i++)
                    {
                        _smoothedFFT[i] = new Complex(_fftData[i].Real, _fftData[i].Imaginary);
                    }
                }
                else
                {
                    // Smooth new data
                    for (int i = 0; i < fftSize; i++)
                    {
                        // Exponential moving average: with SmoothingFactor 0.9, an old value of 10
                        // and a new value of 20 give 0.9*10 + 0.1*20 = 11.
                        _smoothedFFT[i] = new Complex(
                            SmoothingFactor * _smoothedFFT[i].Real + (1 - SmoothingFactor) * _fftData[i].Real,
                            SmoothingFactor * _smoothedFFT[i].Imaginary + (1 - SmoothingFactor) * _fftData[i].Imaginary);
                    }
                }

                // Initialize peak-hold arrays if needed
                if (_peakHoldReal.Length != fftSize)
                {
                    // Peaks are seeded from the smoothed values, not the raw input. A size change
                    // in the smoothed array on the same call also lands here.
                    _peakHoldReal = new double[fftSize];
                    _peakHoldImag = new double[fftSize];
                    for (int i = 0; i < fftSize; i++)
                    {
                        _peakHoldReal[i] = Math.Abs(_smoothedFFT[i].Real);
                        _peakHoldImag[i] = Math.Abs(_smoothedFFT[i].Imaginary);
                    }
                }
                else
                {
                    // Update peaks: new peak is max(current value, previous peak * DecayFactor)
                    for (int i = 0; i < fftSize; i++)
                    {
                        // Example: a previous peak of 50 and a smoothed value of 30 give max(30,
                        // 49.5) = 49.5. A peak falls by 1% per update until a larger value
                        // replaces it.
                        double currentReal = Math.Abs(_smoothedFFT[i].Real);
                        double currentImag = Math.Abs(_smoothedFFT[i].Imaginary);
                        _peakHoldReal[i] = Math.Max(currentReal, _peakHoldReal[i] * DecayFactor);
                        _peakHoldImag[i] = Math.Max(currentImag, _peakHoldImag[i] * DecayFactor);
                    }
                }
            }
            // Ensure visual is invalidated on the UI thread
            SafeInvalidateVisual();
        }
        /// <summary>
        /// Safely calls InvalidateVisual on the UI thread.
        /// </summary>
        private void SafeInvalidateVisual()
        {
            // When the caller is not on the dispatcher thread, the invalidation is queued at
            // Render priority instead of being called directly.
            if (this.Dispatcher.CheckAccess())
            {
                InvalidateVisual();
            }
            else
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Render, 
                    new Action(() => InvalidateVisual()));
                return;
            }
        }
        protected override void OnRender(DrawingContext _dc)
        {
            // Times the whole render for UpdateRenderStatistics. An empty spectrum returns before
            // the timing is recorded.
            Stopwatch stopwatch = Stopwatch.StartNew();

            base.OnRender(_dc);

            double _width = ActualWidth;
            double _height = ActualHeight;
            double _centerY = _height / 2.0;
            // The background is painted before the empty-data check, so a control with no data
            // still shows it.
            _dc.DrawRectangle(VisualizerBackground, null, new Rect(0, 0, _width, _height));

            Complex[] smoothedFFT;
            double[] peakHoldReal;
            double[] peakHoldImag;
            lock (_dataLock)
            {
                // Copies are taken under the lock, so drawing works on a stable snapshot while
                // UpdateFftData may replace or change the arrays.
                smoothedFFT = (Complex[])_smoothedFFT.Clone();
                peakHoldReal = (double[])_peakHoldReal.Clone();
                peakHoldImag = (double[])_peakHoldImag.Clone();
            }

            int fftCount = smoothedFFT.Length;
            if (fftCount == 0)
                return;

            // Largest absolute real or imaginary part among the smoothed bins. Peak-hold values
            // are not counted, so a held peak can extend past half the height and is cut off by
            // ClipToBounds.
            double maxMag = 0;
            for (int i = 0; i < fftCount; i++)
            {
                double mag = Math.Abs(smoothedFFT[i].Real);
                double imagMag = Math.Abs(smoothedFFT[i].Imaginary);
                if (mag > maxMag)
                    maxMag = mag;
                if (imagMag > maxMag)
                    maxMag = imagMag;
            }
            // All-zero data gives a maxMag of 1, which avoids dividing by zero. The auto scale
            // maps the largest value to half the height: a height of 200 and a maxMag of 50 give 2
            // px per unit, so that bin reaches the edge.
            if (maxMag <= 0)
                maxMag = 1;

            // If VerticalScaleFactorOverride is set (> 0) use it; otherwise, compute automatic scaling
            double verticalScale = (VerticalScaleFactorOverride > 0)
                ? VerticalScaleFactorOverride
                : (_height / 2.0) / maxMag;

            // Save the computed value to VerticalScaleFactor for debugging or external display purposes.
            VerticalScaleFactor = verticalScale;

            // Bins are spread from 0 to Nyquist; at a 44100 Hz sampling rate the axis ends at
            // 22050 Hz.
            double nyquist = SamplingRate / 2.0;

            // Inline lambda that maps frequency (Hz) to an x-coordinate [0, _width]
            Func<double, double> MapFrequencyToX = (frequency) =>
            {
                if (IsLogFrequencyScale)
                {
                    // Log position is the frequency's share of the log range from LogFrequencyMin
                    // to Nyquist. With a minimum of 20, Nyquist 22050 and 1000 Hz,
                    // ln(50)/ln(1102.5) ≈ 3.91/7.01 ≈ 0.56 of the width. Frequencies below the
                    // minimum clamp to x = 0.
                    return ((Math.Log(Math.Max(frequency, LogFrequencyMin)) - Math.Log(LogFrequencyMin)) /
                            (Math.Log(nyquist) - Math.Log(LogFrequencyMin))) * _width;
                }
                else
                {
                    // Linear mapping: 11025 Hz with a Nyquist of 22050 lands at half the width.
                    return (frequency / nyquist) * _width;
                }
            };

            // 1. Draw peak-hold lines
            for (int i = 0; i < fftCount; i++)
            {
                double xRounded;
                if (!IsLogFrequencyScale)
                {
                    // Each bin sits at the center of an equal slot: a width of 512 and 128 bins
                    // give 4 px slots, so bin 0 is at x = 2.
                    xRounded = Math.Round((i + 0.5) * (_width / fftCount));
                }
                else
                {
                    // In log mode the bin's center frequency is mapped instead: 128 bins up to
                    // 22050 Hz are about 172.3 Hz wide, so bin 0 sits at about 86.1 Hz.
                    double frequency = (i + 0.5) * (nyquist / fftCount);
                    xRounded = MapFrequencyToX(frequency);
                    // Round the x-coordinate to the nearest full number.
                    xRounded = Math.Round(xRounded);
                }

                // Peaks are drawn first. The current bars in the second pass paint over them, so
                // only the part of a peak above the current value stays visible.
                double peakReal = peakHoldReal[i] * verticalScale;
                double peakImag = peakHoldImag[i] * verticalScale;

                // Real values go up from the center line and imaginary values go down. Both are
                // absolute values, so each direction stays fixed.
                if (_peakRealPen != null)
                    _dc.DrawLine(_peakRealPen, new Point(xRounded, _centerY), new Point(xRounded, _centerY - peakReal));
                if (_peakImagPen != null)
                    _dc.DrawLine(_peakImagPen, new Point(xRounded, _centerY), new Point(xRounded, _centerY + peakImag));
            }

            for (int i = 0; i < fftCount; i++)
            {
                double xRounded;
                if (!IsLogFrequencyScale)
                {
                    xRounded = Math.Round((i + 0.5) * (_width / fftCount));
                }
                else
                {
                    double frequency = (i + 0.5) * (nyquist / fftCount);
                    xRounded = MapFrequencyToX(frequency);
                    // Round the x-coordinate to the nearest full number.
                    xRounded = Math.Round(xRounded);
                }

                // Same geometry as the peak pass, so each current bar lines up exactly over its
                // peak line.
                double currentReal = Math.Abs(smoothedFFT[i].Real) * verticalScale;
                double currentImag = Math.Abs(smoothedFFT[i].Imaginary) * verticalScale;

                if (_realPen != null)
                    _dc.DrawLine(_realPen, new Point(xRounded, _centerY), new Point(xRounded, _centerY - currentReal));
                if (_imagPen != null)
                    _dc.DrawLine(_imagPen, new Point(xRounded, _centerY), new Point(xRounded, _centerY + currentImag));
            }

            if (ShowFrequencyMarkers)
            {
                // Markers are drawn last, so guides and labels sit on top of the bars.
                DrawFrequencyMarkers(_dc, nyquist, ActualWidth, ActualHeight, MapFrequencyToX);
            }
            stopwatch.Stop();
            UpdateRenderStatistics(stopwatch.Elapsed.TotalMilliseconds);
        }

        private void DrawFrequencyMarkers(DrawingContext _dc, double _nyquist, double _width, double _height, Func<double, double> _MapFrequencyToX)
        {
            // One marker per whole kHz up to Nyquist. A 44100 Hz sampling rate gives 22 markers,
            // 1000 to 22000 Hz; a Nyquist below 1000 Hz gives none.
            for (double freq = 1000; freq <= _nyquist; freq += 1000)
            {
                double x = _MapFrequencyToX(freq);
                x = Math.Round(x);
                // If the marker pen is null only the line is skipped; the label below is still
                // drawn.
                if (_markerPen != null)
                    _dc.DrawLine(_markerPen, new Point(x, 0), new Point(x, _height));

                // The label uses the control's font settings and the current DPI scale, always in
                // white.
                FormattedText text = new FormattedText(
                    ((int)freq).ToString() + " Hz",
                    System.Globalization.CultureInfo.CurrentUICulture,
                    FlowDirection.LeftToRight,
                    new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
                    this.FontSize,
                    Brushes.White,
                    VisualTreeHelper.GetDpi(this).PixelsPerDip);
                // The label is placed 2 px right of the line, with its bottom on the control's
                // bottom edge.
                _dc.DrawText(text, new Point(x + 2, _height - text.Height));
            }
        }

        /// <summary>
        /// On every 100th call, logs the mean over all renders so far, not just the last 100.
        /// </summary>
        private void UpdateRenderStatistics(double _renderTimeMs)
        {
            _totalRenderTimeMs += _renderTimeMs;
            _renderCount++;

            // Ispiši prosječno vrijeme svakih 100 renderiranja
            if (_renderCount % 100 == 0)
            {
                double averageTime = _totalRenderTimeMs / _renderCount;
                Log.Info($"Prosječno vrijeme OnRender: {averageTime:F2} ms (nakon {_renderCount} renderiranja)");
            }
        }

    }
}
