using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AudioEngineNet.Utilities;
using MilaRo.Properties;

namespace MilaRo
{
    /// <summary>
    /// Windows Forms counterpart of the WPF AudioIndexControl: draws the energy waveform of an
    /// <see cref="AudioIndex"/> (one sample per 10 ms), the beats, the time scale, the playback
    /// pointer and the hook points (cue-in, fade-in, EOM, cue-out) with grips the user drags.
    /// ZoomFactor is in screen pixels per index sample, HorizontalOffset in pixels.
    /// </summary>
    public class WaveformControl : Control
    {
        private const int TimeScaleHeight = 20;
        private const int DefaultGripWidth = 9;
        private const int DefaultGripHeight = 12;

        // Order of the hook points: cue-in, fade-in, EOM (fade-out), cue-out.
        private static readonly Color[] HookColors = { Color.Lime, Color.Yellow, Color.Orange, Color.Red };

        private AudioIndex _audioIndex;
        private bool _isLoading;
        private double _playbackPositionMillis;
        private double _horizontalOffset;
        private double _zoomFactor = 1.0;
        private bool _isPlaying;
        private double[] _beatTimesSeconds;
        private HookDefinition _hook;
        private bool _showTimelineScale = true;
        private bool _simplePlaybackPointer;
        private bool _showHookEditor = true;

        private Color _backgroundColor = Color.Black;
        private Color _innerWaveColor = Color.Lime;
        private Color _outerWaveColor = Color.Yellow;
        private Color _tickColor = Color.Gray;
        private Color _textColor = Color.White;

        private readonly Bitmap[] _grips = new Bitmap[4];
        private readonly Bitmap[] _disabledGrips = new Bitmap[4];

        private bool _isPanning;
        private bool _isScrubbing;
        private int _panStartX;
        private double _panStartOffset;
        private int _draggedGrip = -1;
        private int _dragStartMs;

        private readonly Font _scaleFont = new Font("Segoe UI", 10f, FontStyle.Regular, GraphicsUnit.Pixel);

        public event EventHandler<WaveClickEventArgs> WaveClicked;
        public event EventHandler<HookDefinition> HookChanged;

        public WaveformControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            SetStyle(ControlStyles.Selectable, true);
            // The player's own grips until the host sets others through SetHookGrips.
            SetHookGrips(Resources.cuein, Resources.fadein, Resources.fadeout, Resources.cueout,
                Resources.cuein_disabled, Resources.fadein_disabled, Resources.fadeout_disabled, Resources.cueout_disabled);
        }

        #region Properties

        public AudioIndex AudioIndex
        {
            get { return _audioIndex; }
            set
            {
                _audioIndex = value;
                UpdateZoomFactorToFit();
                Invalidate();
            }
        }

        /// <summary>True while the index of the file is being built or read.</summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; Invalidate(); }
        }

        public double PlaybackPositionMillis
        {
            get { return _playbackPositionMillis; }
            set
            {
                if (_playbackPositionMillis == value) return;
                _playbackPositionMillis = value;
                Invalidate();
            }
        }

        public double HorizontalOffset
        {
            get { return _horizontalOffset; }
            set { _horizontalOffset = value; Invalidate(); }
        }

        public double ZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; Invalidate(); }
        }

        /// <summary>While playing, the view follows the playback pointer.</summary>
        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { _isPlaying = value; }
        }

        /// <summary>Beat times in seconds (from the analysis); null draws the beat flags of the index.</summary>
        public double[] BeatTimesSeconds
        {
            get { return _beatTimesSeconds; }
            set { _beatTimesSeconds = value; Invalidate(); }
        }

        public HookDefinition Hook
        {
            get { return _hook; }
            set { _hook = value; Invalidate(); }
        }

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; Invalidate(); }
        }

        public Color InnerWaveColor
        {
            get { return _innerWaveColor; }
            set { _innerWaveColor = value; Invalidate(); }
        }

        public Color OuterWaveColor
        {
            get { return _outerWaveColor; }
            set { _outerWaveColor = value; Invalidate(); }
        }

        public Color TickColor
        {
            get { return _tickColor; }
            set { _tickColor = value; Invalidate(); }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; Invalidate(); }
        }

        public bool ShowTimelineScale
        {
            get { return _showTimelineScale; }
            set { _showTimelineScale = value; Invalidate(); }
        }

        // When true, only a plain red bar is drawn for the playback pointer
        public bool SimplePlaybackPointer
        {
            get { return _simplePlaybackPointer; }
            set { _simplePlaybackPointer = value; Invalidate(); }
        }

        /// <summary>Shows the hook points of <see cref="Hook"/> with their grips.</summary>
        public bool ShowHookEditor
        {
            get { return _showHookEditor; }
            set { _showHookEditor = value; Invalidate(); }
        }

        #endregion

        /// <summary>
        /// Grip images of the four hook points; the disabled ones are drawn while the control is
        /// disabled, when the grips cannot be dragged.
        /// </summary>
        public void SetHookGrips(Bitmap gripCueIn, Bitmap gripFadeIn, Bitmap gripFadeOut, Bitmap gripCueOut,
                                 Bitmap disabledCueIn, Bitmap disabledFadeIn, Bitmap disabledFadeOut, Bitmap disabledCueOut)
        {
            _grips[0] = gripCueIn;
            _grips[1] = gripFadeIn;
            _grips[2] = gripFadeOut;
            _grips[3] = gripCueOut;
            _disabledGrips[0] = disabledCueIn;
            _disabledGrips[1] = disabledFadeIn;
            _disabledGrips[2] = disabledFadeOut;
            _disabledGrips[3] = disabledCueOut;
            Invalidate();
        }

        /// <summary>
        /// ZoomFactor that fits the whole track into the width, for example 30000 samples in
        /// 1500 px gives 0.05. Runs on every resize and every index change.
        /// </summary>
        private void UpdateZoomFactorToFit()
        {
            if (_audioIndex != null && _audioIndex.Samples != null && _audioIndex.Samples.Length > 0 && Width > 0)
            {
                _zoomFactor = (double)Width / _audioIndex.Samples.Length;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateZoomFactorToFit();
        }

        #region Mouse

        private double XToSeconds(int x)
        {
            // Each sample covers 10 ms, so sample position x 0.01 gives seconds.
            return (x + HorizontalOffset) / ZoomFactor * 0.01;
        }

        private double MillisToX(double millis)
        {
            return millis / 10.0 * ZoomFactor - HorizontalOffset;
        }

        private double MaxOffset(double zoom)
        {
            if (_audioIndex == null || _audioIndex.Samples == null)
                return double.MaxValue;
            return Math.Max(zoom * _audioIndex.Samples.Length - Width, 0);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if ((ModifierKeys & Keys.Control) != Keys.Control)
                return;

            double oldZoomFactor = ZoomFactor;
            // The sample under the cursor stays under the cursor after the zoom.
            double mouseFraction = (HorizontalOffset + e.X) / oldZoomFactor;
            double newZoomFactor = e.Delta > 0 ? oldZoomFactor * 1.1 : oldZoomFactor / 1.1;

            // The whole track fitting the width is the lower limit, one pixel per sample the upper.
            if (_audioIndex != null && _audioIndex.Samples != null && _audioIndex.Samples.Length > 0)
            {
                double minZoom = (double)Width / _audioIndex.Samples.Length;
                if (newZoomFactor < minZoom)
                    newZoomFactor = minZoom;
            }
            if (newZoomFactor > 1.0)
                newZoomFactor = 1.0;

            double newOffset = mouseFraction * newZoomFactor - e.X;
            newOffset = Math.Max(0, Math.Min(newOffset, MaxOffset(newZoomFactor)));

            _zoomFactor = newZoomFactor;
            HorizontalOffset = newOffset;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;

            Focus();
            // A grip takes the click first; Ctrl plus a click pans; a plain click seeks and keeps
            // seeking while dragging (scrubbing).
            int grip = HitTestGrip(e.Location);
            if (grip >= 0)
            {
                _draggedGrip = grip;
                _dragStartMs = GetHookPoint(_hook, grip);
                Capture = true;
            }
            else if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                _isPanning = true;
                _panStartX = e.X;
                _panStartOffset = HorizontalOffset;
                Capture = true;
            }
            else
            {
                _isScrubbing = true;
                Capture = true;
                WaveClicked?.Invoke(this, new WaveClickEventArgs(XToSeconds(e.X)));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_draggedGrip >= 0)
            {
                MoveHookPoint(_draggedGrip, (int)Math.Round(XToSeconds(e.X) * 1000.0));
            }
            else if (_isScrubbing)
            {
                WaveClicked?.Invoke(this, new WaveClickEventArgs(XToSeconds(e.X)));
            }
            else if (_isPanning)
            {
                // Dragging to the right moves the view toward earlier audio.
                double newOffset = _panStartOffset - (e.X - _panStartX);
                HorizontalOffset = Math.Max(0, Math.Min(newOffset, MaxOffset(ZoomFactor)));
            }
            else
            {
                Cursor = HitTestGrip(e.Location) >= 0 ? Cursors.SizeWE : Cursors.Default;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_draggedGrip >= 0)
            {
                int grip = _draggedGrip;
                _draggedGrip = -1;
                Capture = false;
                // The host learns of the new times once, when the grip is let go.
                if (_hook != null && GetHookPoint(_hook, grip) != _dragStartMs)
                    HookChanged?.Invoke(this, _hook);
                return;
            }

            if (_isPanning || _isScrubbing)
            {
                _isPanning = false;
                _isScrubbing = false;
                Capture = false;
            }
        }

        #endregion

        #region Hook grips

        private static int GetHookPoint(HookDefinition hook, int point)
        {
            switch (point)
            {
                case 0: return hook.CueInMs;
                case 1: return hook.FadeInMs;
                case 2: return hook.EOMMs;
                default: return hook.CueOutMs;
            }
        }

        private static void SetHookPoint(HookDefinition hook, int point, int millis)
        {
            switch (point)
            {
                case 0: hook.CueInMs = millis; break;
                case 1: hook.FadeInMs = millis; break;
                case 2: hook.EOMMs = millis; break;
                default: hook.CueOutMs = millis; break;
            }
        }

        /// <summary>
        /// A dragged point stays between its neighbours (cue-in ≤ fade-in ≤ EOM ≤ cue-out) and
        /// inside the track.
        /// </summary>
        private void MoveHookPoint(int point, int millis)
        {
            if (_hook == null)
                return;

            int lower = point == 0 ? 0 : GetHookPoint(_hook, point - 1);
            int upper = point == 3
                ? (_audioIndex != null && _audioIndex.Samples != null ? _audioIndex.Samples.Length * 10 : int.MaxValue)
                : GetHookPoint(_hook, point + 1);
            if (millis < lower) millis = lower;
            if (millis > upper) millis = upper;

            HookDefinition moved = _hook.Clone();
            SetHookPoint(moved, point, millis);
            _hook = moved;
            Invalidate();
        }

        private bool GripsVisible
        {
            get { return _showHookEditor && _hook != null && _audioIndex != null && _audioIndex.Samples != null; }
        }

        /// <summary>
        /// Cue grips hang from the top edge, fade grips stand on the time scale (or the bottom
        /// edge), so points that meet stay apart.
        /// </summary>
        private Rectangle GetGripRectangle(int point)
        {
            Bitmap image = _grips[point] ?? _disabledGrips[point];
            int width = image != null ? image.Width : DefaultGripWidth;
            int height = image != null ? image.Height : DefaultGripHeight;
            int x = (int)Math.Round(MillisToX(GetHookPoint(_hook, point))) - width / 2;
            int bottom = Height - (_showTimelineScale ? TimeScaleHeight : 0);
            int y = (point == 0 || point == 3) ? 0 : bottom - height;
            return new Rectangle(x, y, width, height);
        }

        private int HitTestGrip(Point location)
        {
            if (!GripsVisible || !Enabled)
                return -1;

            // Later points are drawn on top, so they are hit first.
            for (int point = 3; point >= 0; point--)
            {
                if (GetGripRectangle(point).Contains(location))
                    return point;
            }
            return -1;
        }

        private void RenderHook(Graphics g, int controlHeight)
        {
            for (int point = 0; point < 4; point++)
            {
                float x = (float)MillisToX(GetHookPoint(_hook, point));
                using (Pen pen = new Pen(HookColors[point], 1))
                {
                    g.DrawLine(pen, x, 0, x, controlHeight);
                }

                Rectangle rect = GetGripRectangle(point);
                Bitmap image = Enabled ? _grips[point] : _disabledGrips[point];
                if (image != null)
                {
                    g.DrawImage(image, rect);
                }
                else
                {
                    using (Brush brush = new SolidBrush(Enabled ? HookColors[point] : Color.Gray))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
            }
        }

        #endregion

        #region Rendering

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            // Auto-scroll runs before anything is drawn, so the frame uses the current offset.
            if (_isPlaying)
                UpdatePlaybackAutoScroll();

            g.Clear(_backgroundColor);

            // Only the background and the placeholder text are drawn without data.
            if (_audioIndex == null || _audioIndex.Samples == null)
            {
                using (Brush textBrush = new SolidBrush(_textColor))
                {
                    g.DrawString(_isLoading ? "Učitavanje..." : "Nema podataka", _scaleFont, textBrush, 5, 5);
                }
                return;
            }

            int controlWidth = ClientSize.Width;
            int controlHeight = ClientSize.Height;
            if (controlWidth <= 0 || controlHeight <= 0)
                return;

            double centerY = controlHeight / 2.0;
            RenderWaveform(g, controlWidth, centerY);
            if (_showTimelineScale)
            {
                RenderTimeScale(g, controlWidth, controlHeight);
            }

            RenderBeats(g, controlWidth, controlHeight);
            if (GripsVisible)
            {
                RenderHook(g, controlHeight);
            }
            RenderPlaybackPointer(g, controlWidth, controlHeight);
        }

        private void RenderWaveform(Graphics g, int controlWidth, double centerY)
        {
            SampleInfo[] samples = _audioIndex.Samples;
            int totalSamples = samples.Length;

            // Each screen pixel column collects the range of samples under it. Its average
            // energy is drawn as the body line, and the peak above the average as the outer tips.
            using (Pen maxPen = new Pen(_innerWaveColor, 1))
            using (Pen minPen = new Pen(_outerWaveColor, 1))
            {
                for (int i = 0; i < controlWidth; i++)
                {
                    int startIndex = (int)Math.Floor((i + HorizontalOffset) / ZoomFactor);
                    int endIndex = (int)Math.Floor(((i + 1) + HorizontalOffset) / ZoomFactor);
                    // Columns past the end of the track are left empty.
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
                        byte energyVal = samples[idx].Energy;
                        sumEnergy += energyVal;
                        if (energyVal > maxEnergy)
                            maxEnergy = energyVal;
                        count++;
                    }
                    if (count == 0)
                        continue;

                    double avgHeight = sumEnergy / count / 255 * centerY;
                    double maxHeight = maxEnergy / 255.0 * centerY;

                    float x = i + 0.5f;
                    g.DrawLine(maxPen, x, (float)(centerY - avgHeight), x, (float)(centerY + avgHeight));
                    // The outer tips are drawn only where a peak stands above the average.
                    if (maxHeight > avgHeight)
                    {
                        g.DrawLine(minPen, x, (float)(centerY - maxHeight), x, (float)(centerY - avgHeight));
                        g.DrawLine(minPen, x, (float)(centerY + avgHeight), x, (float)(centerY + maxHeight));
                    }
                }
            }
        }

        private void RenderBeats(Graphics g, int controlWidth, int controlHeight)
        {
            // Beats of the analysis in seconds, else the beat flags of the index (one per 10 ms).
            var beatSamples = new List<double>();
            if (_beatTimesSeconds != null)
            {
                foreach (double t in _beatTimesSeconds)
                    beatSamples.Add(t * 100.0);
            }
            else
            {
                for (int i = 0; i < _audioIndex.Samples.Length; i++)
                {
                    if (_audioIndex.Samples[i].Beat)
                        beatSamples.Add(i);
                }
            }

            const int beatWidth = 5;
            // Beats are 5 samples wide, so they grow and shrink with the zoom; at least 1 px.
            float dynamicWidth = (float)Math.Max(beatWidth * ZoomFactor, 1.0);
            Color gradientStart = Color.FromArgb(178, Color.Orange);
            Color gradientEnd = Color.FromArgb(178, _innerWaveColor);
            foreach (double sample in beatSamples)
            {
                float x = (float)(sample * ZoomFactor - HorizontalOffset);
                if (x + dynamicWidth < 0 || x > controlWidth)
                    continue;

                RectangleF beatRect = new RectangleF(x, 0, dynamicWidth, controlHeight);
                using (var gradientBrush = new LinearGradientBrush(beatRect, gradientStart, gradientEnd, LinearGradientMode.Horizontal))
                {
                    g.FillRectangle(gradientBrush, beatRect);
                }
            }
        }

        private void RenderTimeScale(Graphics g, int controlWidth, int controlHeight)
        {
            // Number of screen pixels per second based on the current zoom factor
            double pixelsPerSec = ZoomFactor * 100.0;

            double[] candidateIntervals = {
                1, 2, 5, 10, 15, 20, 25, 30, 60, 120, 300, 600, 900, 1200
            };

            // The smallest interval whose ticks are at least 50 px apart; if even 1200 s is too
            // narrow, an unrounded spacing is used.
            double spacingSec = 50.0 / pixelsPerSec;
            foreach (double t in candidateIntervals)
            {
                if (t * pixelsPerSec >= 50)
                {
                    spacingSec = t;
                    break;
                }
            }

            // Start label from the largest multiple of spacingSec <= the current time in seconds.
            double startTime = Math.Floor(HorizontalOffset / ZoomFactor * 0.01 / spacingSec) * spacingSec;

            using (Pen tickPen = new Pen(_tickColor, 1))
            using (Brush textBrush = new SolidBrush(_textColor))
            {
                for (double t = startTime; ; t += spacingSec)
                {
                    double screenX = t / 0.01 * ZoomFactor - HorizontalOffset;
                    if (screenX > controlWidth)
                        break;
                    if (screenX < 0)
                        continue;

                    g.DrawLine(tickPen, (float)screenX, controlHeight - TimeScaleHeight, (float)screenX, controlHeight);

                    // Times from one minute on are shown as m:ss, shorter ones as whole seconds.
                    string holder;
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

                    // The label is centred on its tick inside the ruler strip along the bottom edge.
                    SizeF size = g.MeasureString(holder, _scaleFont);
                    float textX = (float)screenX - size.Width / 2;
                    float textY = controlHeight - TimeScaleHeight + (TimeScaleHeight - size.Height) / 2;
                    g.DrawString(holder, _scaleFont, textBrush, textX, textY);
                }
            }
        }

        private void RenderPlaybackPointer(Graphics g, int controlWidth, int controlHeight)
        {
            // Position in chunks (not in milliseconds)
            double currentChunkPosition = PlaybackPositionMillis / 10.0;
            double pointerX = currentChunkPosition * ZoomFactor - HorizontalOffset;

            // A pointer outside the visible part needs no drawing.
            if (pointerX < 0 || pointerX > controlWidth)
                return;

            if (SimplePlaybackPointer)
            {
                using (Pen pointerPen = new Pen(Color.Red, 2))
                {
                    g.DrawLine(pointerPen, (float)pointerX, 0, (float)pointerX, controlHeight);
                }
                return;
            }

            int currentIndex = (int)Math.Floor(currentChunkPosition);
            if (currentIndex < 0 || currentIndex >= _audioIndex.Samples.Length)
                return;

            // The pointer is as tall as the waveform at the current sample and pulses by ±20 %
            // once per second.
            double energyHeight = _audioIndex.Samples[currentIndex].Energy / 255.0 * (controlHeight / 2.0);
            double pointerY = controlHeight / 2.0 - energyHeight;
            double pointerLower = controlHeight / 2.0 + energyHeight;

            double factor = 1 + 0.2 * Math.Sin(2 * Math.PI * DateTime.Now.TimeOfDay.TotalSeconds);
            double pointerHeight = (pointerLower - pointerY) * factor;
            const double pointerWidth = 10;

            double midY = (pointerY + pointerLower) / 2;
            double topY = Math.Max(midY - pointerHeight / 2, 0);
            double bottomY = Math.Min(midY + pointerHeight / 2, controlHeight);

            // The ellipse is centred 5 px to the left of the position, not starting left of 0.
            double pointerDrawX = Math.Max(pointerX - 5, 0);
            using (Brush pointerBrush = new SolidBrush(Color.Red))
            {
                g.FillEllipse(pointerBrush, (float)(pointerDrawX - pointerWidth / 2), (float)topY,
                    (float)pointerWidth, (float)(bottomY - topY));
            }
        }

        /// <summary>
        /// The pointer runs up to 90 % of the width; past that the view jumps so the pointer sits
        /// at 5 % of the width.
        /// </summary>
        private void UpdatePlaybackAutoScroll()
        {
            if (_audioIndex == null || _audioIndex.Samples == null || Width <= 0)
                return;

            double currentChunkPosition = PlaybackPositionMillis / 10.0;
            double pointerX = currentChunkPosition * ZoomFactor - _horizontalOffset;
            if (pointerX > Width * 0.9)
            {
                double newOffset = currentChunkPosition * ZoomFactor - Width * 0.05;
                _horizontalOffset = Math.Max(0, Math.Min(newOffset, MaxOffset(ZoomFactor)));
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _scaleFont.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
