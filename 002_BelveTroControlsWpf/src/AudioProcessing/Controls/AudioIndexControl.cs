/*
 * Draws a scrollable, zoomable energy waveform of an AudioIndex whose samples each stand for 10
 * ms, with a time ruler, beat markers, a BPM measure band and a playback pointer. All horizontal
 * drawing uses one mapping, screen x = chunk index × ZoomFactor − HorizontalOffset, so ZoomFactor
 * is pixels per chunk and HorizontalOffset is pixels scrolled from the first chunk. Mouse handlers
 * change those two properties (Ctrl+wheel zooms, Ctrl+drag pans), raise AudioIndexClick with a
 * time in seconds (plain click and drag scrubs), or cycle the measure multiplier (right click).
 * While loaded, the control invalidates itself on every composition frame, so OnRender runs
 * continuously. That frame hook also applies an index handed over from another thread, and each
 * render first checks whether the playback pointer needs an animated scroll.
 */
using AudioEngineNet.Utilities;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace AudioProcessing.Controls
{
    /// <summary>
    /// Handlers receive AudioIndexClickEventArgs that this control builds from a time in seconds,
    /// computed from the mouse x position and the current zoom and offset.
    /// </summary>
    public delegate void AudioIndexClickEventHandler(object sender, AudioIndexClickEventArgs e);
    /// <summary>
    /// Draws everything itself in OnRender instead of composing child elements, so any property
    /// registered with AffectsRender triggers a full redraw.
    /// </summary>
    public class AudioIndexControl : FrameworkElement
    {
        /// <summary>
        /// Left-button gesture state: at most one of these is set between a left press and its
        /// release, and holding Ctrl at press time chooses panning over scrubbing.
        /// </summary>
        private bool _isPanning = false;
        private bool _isScrubbing = false;
        /// <summary>
        /// Mouse position and offset captured when a pan starts; each move computes the offset from
        /// these two values instead of adding up small deltas.
        /// </summary>
        private Point _panStartPoint;
        private double _panStartOffset;
        /// <summary>
        /// Index handed over by SetAudioIndexThreadSafe and moved into AudioIndex on the UI thread
        /// by the next OnRendering call; null means nothing is waiting.
        /// </summary>
        private AudioIndex _pendingAudioIndex;
        private readonly static NLog.Logger Log = LogManager.GetCurrentClassLogger();

        #region Dependency Properties
        /// <summary>
        /// Changing the index refits the zoom through OnAudioIndexChanged so the whole index spans
        /// the control width.
        /// </summary>
        public static readonly DependencyProperty AudioIndexProperty =
            DependencyProperty.Register(nameof(AudioIndex), typeof(AudioIndex), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnAudioIndexChanged));

        public AudioIndex AudioIndex
        {
            get => (AudioIndex)GetValue(AudioIndexProperty);
            set => SetValue(AudioIndexProperty, value);
        }

        /// <summary>
        /// Pixels per 10 ms chunk. The wheel handler keeps it between fit-to-width and 1.0, and the
        /// default of 1.0 is replaced by the fit value once an index and a width both exist.
        /// </summary>
        public static readonly DependencyProperty ZoomFactorProperty =
            DependencyProperty.Register(nameof(ZoomFactor), typeof(double), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double ZoomFactor
        {
            get => (double)GetValue(ZoomFactorProperty);
            set => SetValue(ZoomFactorProperty, value);
        }

        /// <summary>
        /// Pixels scrolled from the first chunk; zoom, pan and auto-scroll clamp it to the range 0
        /// to (chunk count × ZoomFactor − ActualWidth).
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register(nameof(HorizontalOffset), typeof(double), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double HorizontalOffset
        {
            get => (double)GetValue(HorizontalOffsetProperty);
            set => SetValue(HorizontalOffsetProperty, value);
        }

        public static readonly DependencyProperty BackgroundBrushProperty =
            DependencyProperty.Register(nameof(BackgroundBrush), typeof(Brush), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush BackgroundBrush
        {
            get => (Brush)GetValue(BackgroundBrushProperty);
            set => SetValue(BackgroundBrushProperty, value);
        }

        public static readonly DependencyProperty WaveformInnerBrushProperty =
            DependencyProperty.Register(nameof(WaveformInnerBrush), typeof(Brush), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(Brushes.Lime, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush WaveformInnerBrush
        {
            get => (Brush)GetValue(WaveformInnerBrushProperty);
            set => SetValue(WaveformInnerBrushProperty, value);
        }

        public static readonly DependencyProperty WaveformOuterBrushProperty =
            DependencyProperty.Register(nameof(WaveformOuterBrush), typeof(Brush), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(Brushes.Yellow, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush WaveformOuterBrush
        {
            get => (Brush)GetValue(WaveformOuterBrushProperty);
            set => SetValue(WaveformOuterBrushProperty, value);
        }

        public static readonly DependencyProperty TickBrushProperty =
            DependencyProperty.Register(nameof(TickBrush), typeof(Brush), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush TickBrush
        {
            get => (Brush)GetValue(TickBrushProperty);
            set => SetValue(TickBrushProperty, value);
        }

        public static readonly DependencyProperty TextBrushProperty =
            DependencyProperty.Register(nameof(TextBrush), typeof(Brush), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush TextBrush
        {
            get => (Brush)GetValue(TextBrushProperty);
            set => SetValue(TextBrushProperty, value);
        }

        public static readonly DependencyProperty ShowTimelineScaleProperty =
            DependencyProperty.Register(nameof(ShowTimelineScale), typeof(bool), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public bool ShowTimelineScale
        {
            get => (bool)GetValue(ShowTimelineScaleProperty);
            set => SetValue(ShowTimelineScaleProperty, value);
        }

        /// <summary>
        /// Number of beats the orange measure band covers; a right click cycles it through 1, 2, 4
        /// and 8.
        /// </summary>
        public static readonly DependencyProperty BeatMeasureMultiplierProperty =
            DependencyProperty.Register(nameof(BeatMeasureMultiplier), typeof(int), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.AffectsRender));

        public int BeatMeasureMultiplier
        {
            get => (int)GetValue(BeatMeasureMultiplierProperty);
            set => SetValue(BeatMeasureMultiplierProperty, value);
        }

        // Ako je true, crtaj samo jednostavni crveni stup za playback pointer
        public static readonly DependencyProperty SimplePlaybackPointerProperty =
            DependencyProperty.Register(nameof(SimplePlaybackPointer), typeof(bool), typeof(AudioIndexControl),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public bool SimplePlaybackPointer
        {
            get => (bool)GetValue(SimplePlaybackPointerProperty);
            set => SetValue(SimplePlaybackPointerProperty, value);
        }
        #endregion

        #region Routed Event
        /// <summary>
        /// Bubbles, so a parent element can handle clicks from several of these controls in one
        /// place.
        /// </summary>
        public static readonly RoutedEvent AudioIndexClickEvent =
            EventManager.RegisterRoutedEvent("AudioIndexClick", RoutingStrategy.Bubble,
                typeof(AudioIndexClickEventHandler), typeof(AudioIndexControl));
        #endregion

        public event AudioIndexClickEventHandler AudioIndexClick
        {
            add { AddHandler(AudioIndexClickEvent, value); }
            remove { RemoveHandler(AudioIndexClickEvent, value); }
        }

        // Dictionary za na cache-iranje FormattedText objekata za timeline skalu
        private readonly Dictionary<string, FormattedText> _formattedTextCache = new Dictionary<string, FormattedText>();

        /// <summary>
        /// Wires every mouse and size handler once; the frame hook is attached only while the
        /// control is in the visual tree.
        /// </summary>
        public AudioIndexControl()
        {
            // Lets the control take keyboard focus when the left-button handler calls Focus.
            Focusable = true;
            MouseWheel += AudioIndexControl_MouseWheel;
            MouseLeftButtonDown += AudioIndexControl_MouseLeftButtonDown;
            MouseMove += AudioIndexControl_MouseMove;
            MouseLeftButtonUp += AudioIndexControl_MouseLeftButtonUp;
            SizeChanged += AudioIndexControl_SizeChanged;
            MouseRightButtonDown += AudioIndexControl_MouseRightButtonDown;

            // No data is bound in the designer, so a random index gives a visible preview there.
            if (DesignerProperties.GetIsInDesignMode(this) && AudioIndex == null)
            {
                AudioIndex = CreateRandomAudioIndex();
            }
            // Removing before adding keeps exactly one subscription even if Loaded fires again
            // after an unload. CompositionTarget.Rendering is a static event, so detaching on
            // Unloaded stops the per-frame redraw and releases the reference it holds to this
            // control.
            Loaded += (s, e) =>
            {
                CompositionTarget.Rendering -= OnRendering;
                CompositionTarget.Rendering += OnRendering;
            };
            Unloaded += (s, e) => CompositionTarget.Rendering -= OnRendering;
        }

        private void AudioIndexControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateZoomFactorToFit();
        }

        /// <summary>
        /// Static callback required by the property metadata; d is the instance whose AudioIndex
        /// changed.
        /// </summary>
        private static void OnAudioIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as AudioIndexControl;
            control?.UpdateZoomFactorToFit();
        }

        /// <summary>
        /// Example: a width of 800 px and 2000 chunks give ZoomFactor 0.4, so all 2000 chunks fit.
        /// Without an index, or before layout while ActualWidth is 0, the zoom is left unchanged,
        /// and HorizontalOffset is not reset here.
        /// </summary>
        private void UpdateZoomFactorToFit()
        {
            if (AudioIndex != null && AudioIndex.Samples != null && ActualWidth > 0)
            {
                ZoomFactor = ActualWidth / AudioIndex.Samples.Length;
            }
        }

        /// <summary>
        /// Ctrl+wheel zooms around the mouse so the chunk under the cursor stays under it; without
        /// Ctrl the event is left unhandled for other elements.
        /// </summary>
        private void AudioIndexControl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                Point mousePos = e.GetPosition(this);
                double oldZoomFactor = ZoomFactor;
                double offsetBefore = HorizontalOffset;
                // Chunk position under the cursor. Example: offset 0, zoom 0.4 and mouse x 200
                // give chunk 500.
                double mouseFraction = (offsetBefore + mousePos.X) / oldZoomFactor;
                // Each wheel step multiplies or divides by 1.1, whatever the size of Delta.
                double newZoomFactor = e.Delta > 0 ? oldZoomFactor * 1.1 : oldZoomFactor / 1.1;

                if (AudioIndex != null && AudioIndex.Samples != null)
                {
                    // The lower bound is the fit-to-width zoom, so zooming out never shows the
                    // index narrower than the control.
                    double minZoom = ActualWidth / AudioIndex.Samples.Length;
                    if (newZoomFactor < minZoom)
                        newZoomFactor = minZoom;
                }
                // At 1.0 each pixel column holds exactly one chunk, the finest view the wheel
                // allows.
                double maxZoom = 1.0;
                if (newZoomFactor > maxZoom)
                    newZoomFactor = maxZoom;

                // Continuing the example: new zoom 0.44 gives 500 × 0.44 − 200 = 20, so chunk 500
                // stays at x 200; the limit is 0.44 × 2000 − 800 = 80, so 20 is kept.
                double newOffset = mouseFraction * newZoomFactor - mousePos.X;
                if (AudioIndex != null && AudioIndex.Samples != null)
                {
                    // Content width minus control width; it is negative when the content is
                    // narrower than the control, hence the clamp to 0.
                    double maxOffset = newZoomFactor * AudioIndex.Samples.Length - ActualWidth;
                    if (maxOffset < 0)
                        maxOffset = 0;
                    if (newOffset < 0)
                        newOffset = 0;
                    if (newOffset > maxOffset)
                        newOffset = maxOffset;
                }

                ZoomFactor = newZoomFactor;
                HorizontalOffset = newOffset;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Acts only while a left-button gesture is active; scrubbing raises a click event on every
        /// move, which lets a listener seek continuously.
        /// </summary>
        private void AudioIndexControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isScrubbing)
            {
                Point pos = e.GetPosition(this);
                // Example: x 200, offset 20 and zoom 0.44 give 220 / 0.44 = 500 chunks, times 0.01
                // = 5 s. The value is not clamped, and mouse capture keeps moves coming outside
                // the control, so dragging past an edge yields times below 0 or beyond the last
                // chunk.
                double timeSeconds = (pos.X + HorizontalOffset) / ZoomFactor * 0.01;
                RaiseEvent(new AudioIndexClickEventArgs(AudioIndexClickEvent, timeSeconds));
                e.Handled = true;
            }
            else if (_isPanning)
            {
                Point current = e.GetPosition(this);
                double delta = current.X - _panStartPoint.X;
                // Dragging right moves the content right, so the offset shrinks by the drag
                // distance; e.g. 30 px right from offset 100 gives 70 before clamping.
                double newOffset = _panStartOffset - delta;
                if (AudioIndex != null && AudioIndex.Samples != null)
                {
                    double maxOffset = ZoomFactor * AudioIndex.Samples.Length - ActualWidth;
                    if (maxOffset < 0)
                        maxOffset = 0;
                    if (newOffset < 0)
                        newOffset = 0;
                    if (newOffset > maxOffset)
                        newOffset = maxOffset;
                }
                HorizontalOffset = newOffset;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Both gestures capture the mouse so move and release events keep arriving after the
        /// pointer leaves the control; this is what lets the release handler always end the
        /// gesture.
        /// </summary>
        private void AudioIndexControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Focus();
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                _isPanning = true;
                _panStartPoint = e.GetPosition(this);
                _panStartOffset = HorizontalOffset;
                this.CaptureMouse();
                e.Handled = true;
            }
            else
            {
                // The press itself seeks as well, not only the moves that follow.
                _isScrubbing = true;
                this.CaptureMouse();
                Point pos = e.GetPosition(this);
                double timeSeconds = (pos.X + HorizontalOffset) / ZoomFactor * 0.01;
                RaiseEvent(new AudioIndexClickEventArgs(AudioIndexClickEvent, timeSeconds));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clears both flags together; a release with no gesture started here is left unhandled.
        /// </summary>
        private void AudioIndexControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isPanning || _isScrubbing)
            {
                _isPanning = false;
                _isScrubbing = false;
                this.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Any value other than 1, 2 or 4, including 8 or a value set from outside, goes back to 1.
        /// </summary>
        private void AudioIndexControl_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            int nextValue;
            switch (BeatMeasureMultiplier)
            {
                case 1: nextValue = 2; break;
                case 2: nextValue = 4; break;
                case 4: nextValue = 8; break;
                default: nextValue = 1; break;
            }
            BeatMeasureMultiplier = nextValue;
            e.Handled = true;
        }

        /// <summary>
        /// Can be called from any thread because it only stores the reference; the UI thread
        /// applies it on the next frame. Two calls before a frame leave only the second index.
        /// </summary>
        public void SetAudioIndexThreadSafe(AudioIndex newIndex)
        {
            Interlocked.Exchange(ref _pendingAudioIndex, newIndex);
        }

        /// <summary>
        /// Runs once per composition frame on the UI thread while loaded. Assigning AudioIndex here
        /// fires OnAudioIndexChanged, which refits the zoom. The unconditional InvalidateVisual is
        /// what moves the pointer and drives auto-scroll, because setting PlaybackPositionMillis
        /// does not trigger a redraw.
        /// </summary>
        private void OnRendering(object sender, EventArgs e)
        {
            if (_pendingAudioIndex != null)
            {
                AudioIndex = _pendingAudioIndex;
                _pendingAudioIndex = null;
            }
            InvalidateVisual();
        }

        /// <summary>
        /// The double is stored as its 64-bit pattern so Interlocked can read and write it as a
        /// single atomic operation when a playback thread updates it; a plain double field has no
        /// such guarantee in a 32-bit process.
        /// </summary>
        private long _playbackPositionMillisBits;
        /// <summary>
        /// Playback position in milliseconds; the renderers divide it by 10 to get the chunk index.
        /// </summary>
        public double PlaybackPositionMillis
        {
            get => BitConverter.Int64BitsToDouble(Interlocked.Read(ref _playbackPositionMillisBits));
            set => Interlocked.Exchange(ref _playbackPositionMillisBits, BitConverter.DoubleToInt64Bits(value));
        }

        /// <summary>
        /// Static, so the logged average covers the renders of every instance of this control
        /// together.
        /// </summary>
        private static double _totalRenderTimeMs = 0;
        private static int _renderCount = 0;
        /// <summary>
        /// Layers are drawn back to front: background, waveform, time scale, BPM band, beat
        /// markers, then the pointer, so the pointer always ends up on top.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            var sw = Stopwatch.StartNew();

            // Runs before drawing so a scroll animation can start; this frame still draws with the
            // current offset and later frames follow the animation.
            UpdatePlaybackAutoScroll();

            Rect controlRect = new Rect(0, 0, ActualWidth, ActualHeight);
            drawingContext.DrawRectangle(BackgroundBrush, null, controlRect);

            // With no data, only the background and a message are drawn, and render statistics are
            // not updated for that frame.
            if (AudioIndex == null || AudioIndex.Samples == null)
            {
                var text = GetCachedFormattedText("Nema podataka");
                drawingContext.DrawText(text, new Point(5, 5));
                return;
            }

            double controlWidth = ActualWidth;
            double controlHeight = ActualHeight;
            double centerY = controlHeight / 2;
            RenderWaveform(drawingContext, controlWidth, controlHeight, centerY);
            if (ShowTimelineScale)
            {
                RenderTimeScale(drawingContext, controlWidth, controlHeight);
            }

            RenderBPM(drawingContext, controlWidth, controlHeight);

            RenderBeats(drawingContext, controlWidth, controlHeight);
            RenderPlaybackPointer(drawingContext, controlWidth, controlHeight);

            // ElapsedMilliseconds is a whole number, so renders under 1 ms add 0 to the running
            // total.
            UpdateRenderStatistics(sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Logs the running average on every 100th render; e.g. 250 ms in total after 100 renders
        /// logs 2.50 ms.
        /// </summary>
        private void UpdateRenderStatistics(double _renderTimeMs)
        {
            _totalRenderTimeMs += _renderTimeMs;
            _renderCount++;

            // Logiranje svakih 100 renderiranja
            if (_renderCount % 100 == 0)
            {
                double avgRenderTimeMs = _totalRenderTimeMs / _renderCount;
                Log.Info($"Prosječno vrijeme OnRender: {avgRenderTimeMs:F2} ms (nakon {_renderCount} renderiranja)");
            }
        }

        /// <summary>
        /// Draws a translucent band that starts at the pointer and spans BeatMeasureMultiplier
        /// beats at the tempo stored in the current chunk, with the tempo written in its center.
        /// </summary>
        private void RenderBPM(DrawingContext drawingContext, double controlWidth, double controlHeight)
        {
            if (AudioIndex == null || AudioIndex.Samples == null)
                return;

            // Izračunavanje trenutne chunk pozicije
            double currentChunkPosition = PlaybackPositionMillis / 10.0;
            // Shifted 5 px left, the same shift the ellipse pointer uses, so the band starts where
            // that pointer is drawn.
            double pointerX = currentChunkPosition * ZoomFactor - HorizontalOffset - 5;

            int currentIndex = (int)Math.Floor(currentChunkPosition);
            if (currentIndex < 0 || currentIndex >= AudioIndex.Samples.Length)
                return;

            // The tempo is a byte, so values run from 1 to 255; 0 means no tempo for this chunk
            // and nothing is drawn.
            byte bpmValue = AudioIndex.Samples[currentIndex].BPM;
            if (bpmValue == 0)
                return;

            // Example: 120 BPM gives 500 ms per beat, 50 chunks, and at zoom 0.4 a width of 20 px;
            // a multiplier of 4 gives an 80 px band.
            double measureChunks = 60000.0 / bpmValue / 10.0 * ZoomFactor * BeatMeasureMultiplier;

            Rect measureRect = new Rect(pointerX, 0, measureChunks, controlHeight);

            // Maskiramo iscrtavanje figure tako da bude vidljiva samo unutar kontrole
            drawingContext.PushClip(new RectangleGeometry(new Rect(0, 0, controlWidth, controlHeight)));

            // A new brush and new text are built every frame; the text is black at size 12
            // whatever TextBrush holds.
            SolidColorBrush measureBrush = new SolidColorBrush(Colors.Orange) { Opacity = 0.3 };
            drawingContext.DrawRectangle(measureBrush, null, measureRect);

            // Red iscrtavanja BPM vrijednosti
            FormattedText text = new FormattedText(
                bpmValue.ToString(),
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Segoe UI"),
                12,
                Brushes.Black,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);

            double textX = measureRect.X + (measureRect.Width - text.Width) / 2;
            double textY = measureRect.Y + (measureRect.Height - text.Height) / 2;

            drawingContext.DrawText(text, new Point(textX, textY));

            // Removes the clip pushed above; every early return comes before PushClip, so push and
            // pop always stay paired.
            drawingContext.Pop();
        }

        /// <summary>
        /// Simple mode draws a full-height 2 px red line and needs no index data; otherwise a red
        /// ellipse is drawn whose height follows the current chunk's energy and pulses over time.
        /// </summary>
        private void RenderPlaybackPointer(DrawingContext drawingContext, double controlWidth, double controlHeight)
        {
            // Pozicija izražena u chunkovima (a ne u milisekundama)
            double currentChunkPosition = PlaybackPositionMillis / 10.0;

            // X koordinata pokazivača – u logičkim jedinicama zaslona
            double pointerX = currentChunkPosition * ZoomFactor - HorizontalOffset;

            // Ako je pokazivač izvan vidljivog dijela, nema potrebe crtati ga.
            if (pointerX < 0 || pointerX > controlWidth)
                return;

            // Ako je SimplePlaybackPointer true, crtaj jednostavni crveni stup (glatka cijela crvena linija)
            if (SimplePlaybackPointer)
            {
                Pen pointerPen = new Pen(Brushes.Red, 2);
                drawingContext.DrawLine(pointerPen,
                    new Point(pointerX, 0),
                    new Point(pointerX, controlHeight));
                return;
            }

            // U suprotnom, koristi se postojeća dinamična figura:
            int currentIndex = (int)Math.Floor(currentChunkPosition);
            if (AudioIndex == null || AudioIndex.Samples == null || currentIndex < 0 || currentIndex >= AudioIndex.Samples.Length)
                return;

            // Energy 0–255 maps to 0 up to half the height; e.g. height 200 and energy 255 give
            // 100, so the ellipse spans the whole height before pulsing.
            double energyHeight = AudioIndex.Samples[currentIndex].Energy / 255.0 * (controlHeight / 2);
            double pointerY = controlHeight / 2 - energyHeight;
            double pointerLower = controlHeight / 2 + energyHeight;

            // Wall-clock seconds make the size swing between 0.8 and 1.2 times its base once per
            // second, with the same phase in every instance.
            double currentTime = DateTime.Now.TimeOfDay.TotalSeconds;
            double factor = 1 + 0.2 * Math.Sin(2 * Math.PI * currentTime);

            double pointerHeight = (pointerLower - pointerY) * factor;
            double pointerWidth = 10;

            double midY = (pointerY + pointerLower) / 2;
            double topY = midY - pointerHeight / 2;
            double bottomY = midY + pointerHeight / 2;
            // Example: base height 200 times 1.2 is 240 around midY 100, so topY −20 is clamped to
            // 0 (height 220), then bottomY 220 is clamped to 200 (height 200).
            if (topY < 0)
            {
                topY = 0;
                pointerHeight = bottomY - topY;
            }
            if (bottomY > controlHeight)
            {
                bottomY = controlHeight;
                pointerHeight = bottomY - topY;
            }

            // The ellipse center sits 5 px left of the position (half its width) and is clamped so
            // it never goes left of 0.
            double pointerDrawX = pointerX - 5;
            if (pointerDrawX < 0)
                pointerDrawX = 0;

            drawingContext.DrawEllipse(
                Brushes.Red,
                null,
                new Point(pointerDrawX, midY),
                pointerWidth / 2,
                pointerHeight / 2);
        }

        /// <summary>
        /// Page-style follow: once the pointer passes 90% of the width, the view scrolls, animated,
        /// until the pointer sits at 5% from the left. Example: width 800, zoom 1, offset 0 and
        /// 7500 ms give chunk 750 at x 750, past 720, so the target is 750 − 40 = 710, within the
        /// limit 2000 − 800 = 1200. A pointer left of the view, e.g. after a backward seek, does
        /// not scroll it.
        /// </summary>
        private void UpdatePlaybackAutoScroll()
        {
            if (AudioIndex == null || AudioIndex.Samples == null || ActualWidth <= 0)
                return;

            double maxOffsetValue = Math.Max(AudioIndex.Samples.Length * ZoomFactor - ActualWidth, 0);

            double currentChunkPosition = PlaybackPositionMillis / 10.0;
            double pointerX = currentChunkPosition * ZoomFactor - HorizontalOffset;

            double jumpThresholdLeft = ActualWidth * 0.05;
            double jumpThresholdRight = ActualWidth * 0.9;

            if (pointerX > jumpThresholdRight)
            {
                double newOffset = currentChunkPosition * ZoomFactor - jumpThresholdLeft;
                newOffset = Math.Max(0, Math.Min(newOffset, maxOffsetValue));
                AnimateHorizontalOffsetTo(newOffset);
            }
        }

        private bool _isAnimatingHorizontalOffset = false;
        /// <summary>
        /// Slides the offset over 1 s with a sine ease-out. It is ignored while an animation runs
        /// or when the target is within 1 px, so per-frame calls start only one animation.
        /// </summary>
        private void AnimateHorizontalOffsetTo(double targetOffset)
        {
            if (_isAnimatingHorizontalOffset || Math.Abs(HorizontalOffset - targetOffset) < 1.0)
                return;

            var anim = new DoubleAnimation
            {
                From = HorizontalOffset,
                To = targetOffset,
                Duration = TimeSpan.FromMilliseconds(1000),
                EasingFunction = new SineEase { EasingMode = EasingMode.EaseOut }
            };

            // On completion the animation is removed and the target is set as the plain value;
            // while an animation holds a property, WPF shows the animated value over assignments,
            // so pan and zoom would have no visible effect until then.
            anim.Completed += (s, e) =>
            {
                _isAnimatingHorizontalOffset = false;
                this.BeginAnimation(HorizontalOffsetProperty, null);
                HorizontalOffset = targetOffset;
            };

            // Set before starting, so calls from the frames that follow see the running animation.
            _isAnimatingHorizontalOffset = true;
            this.BeginAnimation(HorizontalOffsetProperty, anim);
        }

        /// <summary>
        /// Cache key is the text alone, so the brush and DPI in effect on first creation stay with
        /// that string and later TextBrush changes do not reach cached labels. Entries are never
        /// removed in this class, so it keeps one per distinct string shown.
        /// </summary>
        private FormattedText GetCachedFormattedText(string text)
        {
            if (_formattedTextCache.TryGetValue(text, out var ft))
                return ft;

            ft = new FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Segoe UI"),
                10,
                TextBrush,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
            _formattedTextCache[text] = ft;
            return ft;
        }

        /// <summary>
        /// For each pixel column, reduces the chunks under it to average and peak energy, draws the
        /// average as an inner-brush line symmetric about centerY, and draws the span from average
        /// to peak as outer-brush lines above and below it.
        /// </summary>
        private void RenderWaveform(DrawingContext drawingContext, double controlWidth, double controlHeight, double centerY)
        {
            Pen maxPen = new Pen(WaveformInnerBrush, 1);
            Pen minPen = new Pen(WaveformOuterBrush, 1);

            int totalSamples = AudioIndex.Samples.Length;
            int pixelCount = (int)Math.Ceiling(controlWidth);
            var bodyPoints = new List<(double x, double topY, double bottomY)>(pixelCount);
            var topPoints = new List<(double x, double topY, double bottomY)>(pixelCount);
            var bottomPoints = new List<(double x, double topY, double bottomY)>(pixelCount);

            for (int i = 0; i < pixelCount; i++)
            {
                // Example: zoom 0.4 and offset 0 make column 0 cover chunks 0 to 2.5 (indices 0–2)
                // and column 1 cover 2.5 to 5 (indices 2–5); the end is inclusive, so a boundary
                // chunk counts in both neighbouring columns.
                double sampleStartPosition = (i + HorizontalOffset) / ZoomFactor;
                double sampleEndPosition = ((i + 1) + HorizontalOffset) / ZoomFactor;
                int startIndex = (int)Math.Floor(sampleStartPosition);
                int endIndex = (int)Math.Floor(sampleEndPosition);
                // Past the last chunk the remaining columns are left empty, so the drawing ends
                // where the data ends.
                if (startIndex >= totalSamples)
                    break;
                if (startIndex < 0)
                    startIndex = 0;
                if (endIndex < startIndex)
                    endIndex = startIndex;

                double sumEnergy = 0;
                int count = 0;
                byte maxEnergy = 0;
                for (int idx = startIndex; idx <= endIndex && idx < totalSamples; idx++)
                {
                    byte energyVal = AudioIndex.Samples[idx].Energy;
                    sumEnergy += energyVal;
                    if (energyVal > maxEnergy)
                        maxEnergy = energyVal;
                    count++;
                }
                if (count == 0)
                    continue;

                double averageEnergy = sumEnergy / count;
                double avgHeight = averageEnergy / 255 * centerY;
                double maxHeight = maxEnergy / 255.0 * centerY;

                // Placing x at the pixel center makes each 1 px line cover one column instead of
                // blending into two.
                double x = i + 0.5;
                bodyPoints.Add((x, centerY - avgHeight, centerY + avgHeight));
                // Tips are added only when the column has a chunk louder than its average;
                // otherwise the body line alone is drawn.
                if (maxHeight > avgHeight)
                {
                    topPoints.Add((x, centerY - maxHeight, centerY - avgHeight));
                    bottomPoints.Add((x, centerY + avgHeight, centerY + maxHeight));
                }
            }

            // Every column goes into one frozen StreamGeometry per layer, giving at most three
            // draw calls per frame; figures are open and unfilled, so only the pen stroke shows.
            var bodyGeometry = new StreamGeometry();
            using (var context = bodyGeometry.Open())
            {
                foreach (var pt in bodyPoints)
                {
                    context.BeginFigure(new Point(pt.x, pt.topY), false, false);
                    context.LineTo(new Point(pt.x, pt.bottomY), true, false);
                }
            }
            bodyGeometry.Freeze();
            drawingContext.DrawGeometry(null, maxPen, bodyGeometry);

            if (topPoints.Count > 0)
            {
                var topGeometry = new StreamGeometry();
                using (var context = topGeometry.Open())
                {
                    foreach (var pt in topPoints)
                    {
                        context.BeginFigure(new Point(pt.x, pt.topY), false, false);
                        context.LineTo(new Point(pt.x, pt.bottomY), true, false);
                    }
                }
                topGeometry.Freeze();
                drawingContext.DrawGeometry(null, minPen, topGeometry);
            }

            if (bottomPoints.Count > 0)
            {
                var bottomGeometry = new StreamGeometry();
                using (var context = bottomGeometry.Open())
                {
                    foreach (var pt in bottomPoints)
                    {
                        context.BeginFigure(new Point(pt.x, pt.topY), false, false);
                        context.LineTo(new Point(pt.x, pt.bottomY), true, false);
                    }
                }
                bottomGeometry.Freeze();
                drawingContext.DrawGeometry(null, minPen, bottomGeometry);
            }
        }

        /// <summary>
        /// Gives every chunk flagged Beat a translucent rectangle five chunks wide (2 px at zoom
        /// 0.4), fading left to right from orange to the inner waveform color, or lime when that
        /// brush is not a SolidColorBrush. All chunks are scanned each frame and those outside the
        /// view are skipped.
        /// </summary>
        private void RenderBeats(DrawingContext drawingContext, double controlWidth, double controlHeight)
        {
            if (AudioIndex == null || AudioIndex.Samples == null)
                return;

            int beatWidth = 5;
            Color gradientStart = Colors.Orange;
            Color gradientEnd = Colors.Lime;
            if (WaveformInnerBrush is SolidColorBrush sb)
                gradientEnd = sb.Color;

            for (int i = 0; i < AudioIndex.Samples.Length; i++)
            {
                if (AudioIndex.Samples[i].Beat)
                {
                    double x = i * ZoomFactor - HorizontalOffset;
                    double dynamicWidth = beatWidth * ZoomFactor;
                    if (x + dynamicWidth < 0 || x > controlWidth)
                        continue;

                    // A new gradient brush is built for each visible beat on each frame.
                    var gradientBrush = new LinearGradientBrush
                    {
                        StartPoint = new Point(0, 0),
                        EndPoint = new Point(1, 0)
                    };
                    gradientBrush.GradientStops.Add(new GradientStop(gradientStart, 0.0));
                    gradientBrush.GradientStops.Add(new GradientStop(gradientEnd, 1.0));
                    gradientBrush.Opacity = 0.7;
                    Rect beatRect = new Rect(x, 0, dynamicWidth, controlHeight);
                    drawingContext.DrawRectangle(gradientBrush, null, beatRect);
                }
            }
        }

        /// <summary>
        /// Draws ticks and time labels in a 20 px strip along the bottom edge.
        /// </summary>
        private void RenderTimeScale(DrawingContext drawingContext, double controlWidth, double controlHeight)
        {
            double timeScaleHeight = 20;
            Pen tickPen = new Pen(TickBrush, 1);

            // Number of screen pixels per second based on the current zoom factor
            double pixelsPerSec = ZoomFactor * 100.0;

            // Takes the first interval giving at least 50 px between ticks; e.g. zoom 0.4 gives 40
            // px/s, so 1 s (40 px) is too tight and 2 s (80 px) is chosen. If even 1200 s is under
            // 50 px, the spacing becomes exactly 50 px worth of seconds, not a round value.
            double[] candidateIntervals = {
                1, 2, 5, 10, 15, 20, 25, 30, 60, 120, 300, 600, 900, 1200
            };

            double spacingSec = candidateIntervals[0];
            bool intervalFound = false;
            foreach (double t in candidateIntervals)
            {
                if (t * pixelsPerSec >= 50)
                {
                    spacingSec = t;
                    intervalFound = true;
                    break;
                }
            }
            if (!intervalFound)
                spacingSec = 50.0 / pixelsPerSec;

            // Start label from the largest multiple of spacingSec <= the current time in seconds.
            double startTime = Math.Floor(HorizontalOffset / ZoomFactor * 0.01 / spacingSec) * spacingSec;

            // Preuređena petlja: samo se pristupa vrijednostima u spacingSec skokovima, s ranim izlazom
            var ticks = new List<(double x, double topY, double bottomY)>();
            var labels = new List<(double x, string text)>();
            // Starts at or left of the view's left edge. Example: offset 500 and zoom 0.4 put the
            // edge at 12.5 s; with 2 s spacing the first tick is 12 s at x 480 − 500 = −20, which
            // the screenX < 0 check skips.
            for (double t = startTime; ; t += spacingSec)
            {
                double screenX = t / 0.01 * ZoomFactor - HorizontalOffset;
                if (screenX > controlWidth)
                    break;
                if (screenX < 0)
                    continue;

                ticks.Add((screenX, controlHeight - timeScaleHeight, controlHeight));
                string holder;
                // Example: 125 s gives "2:05" and 45 s gives "45s"; fractions are truncated in the
                // minute form and rounded in the seconds form.
                if (t >= 60)
                {
                    int minutes = (int)(t / 60);
                    int seconds = (int)(t % 60);
                    holder = $"{minutes}:{(seconds < 10 ? "0" + seconds : seconds.ToString())}";
                }
                else
                {
                    holder = $"{t:0}s";
                }
                labels.Add((screenX, holder));
            }

            // All ticks share one frozen geometry, so the ruler costs a single draw call plus the
            // labels.
            var ticksGeometry = new StreamGeometry();
            using (var context = ticksGeometry.Open())
            {
                foreach (var tick in ticks)
                {
                    context.BeginFigure(new Point(tick.x, tick.topY), false, false);
                    context.LineTo(new Point(tick.x, tick.bottomY), true, false);
                }
            }
            ticksGeometry.Freeze();
            drawingContext.DrawGeometry(null, tickPen, ticksGeometry);

            // Optimizirano pozicioniranje labela
            foreach (var label in labels)
            {
                FormattedText ft = GetCachedFormattedText(label.text);
                // Each label is centered on its tick and vertically within the strip, so labels
                // near either edge can extend past the control.
                double textX = label.x - ft.Width / 2;
                double textY = controlHeight - timeScaleHeight + (timeScaleHeight - ft.Height) / 2;
                drawingContext.DrawText(ft, new Point(textX, textY));
            }
        }

        /// <summary>
        /// Design-time data: 2000 chunks with random energy from 30 to 220 (Random.Next excludes
        /// its upper bound 221), flags cleared, and the largest energy tracked so it can be passed
        /// to the constructor along with the other values.
        /// </summary>
        private static AudioIndex CreateRandomAudioIndex()
        {
            Random rnd = new Random();
            int count = 2000;
            SampleInfo[] samples = new SampleInfo[count];
            byte maxEnergy = 0;
            for (int i = 0; i < count; i++)
            {
                byte energy = (byte)rnd.Next(30, 221);
                samples[i].Energy = energy;
                samples[i].Flags = 0;
                if (energy > maxEnergy)
                {
                    maxEnergy = energy;
                }
            }
            return new AudioIndex(
                (uint)(count * 2),
                100,
                100,
                (uint)count,
                maxEnergy,
                count * 10,
                samples);
        }
    }
}
