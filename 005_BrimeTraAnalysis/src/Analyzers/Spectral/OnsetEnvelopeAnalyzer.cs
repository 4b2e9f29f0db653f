using System;
using System.Collections.Generic;
using System.Numerics;
using BrimeTra.Analysis.Core;

namespace BrimeTra.Analysis.Analyzers.Spectral
{
    /// <summary>
    /// Профиль начал звуков (onset envelope) для фазового анализа: Full envelope и Low-Focus envelope.
    /// - Полный огибающий: положительный спектральный поток на низких (+ умеренно на средних/высоких) частотах.
    /// - Low-Focus: отдельный боковой поток только в диапазоне 30–250 Гц для зацепления за тяжелые бас-линии.
    /// Offline-анализатор накапливает кадры при первом проходе и нормализует по всему треку при FinalizeAnalysis.
    /// </summary>
    public sealed class OnsetEnvelopeAnalyzer : SpectralAnalyzerBase
    {
        private readonly List<float> _rawEnvelope = new List<float>();
        private readonly List<float> _rawLowEnvelope = new List<float>();
        private float[] _normalizedEnvelope;
        private float[] _normalizedLowEnvelope;

        /// <summary>
        /// NaN means no frame seen yet; it stops updating once the frame duration is known.
        /// </summary>
        private double _lastTimeSec = double.NaN;
        private double _frameDurationSec = double.NaN;
        private float[] _previousMagnitudes;

        /// <summary>
        /// Диапазон низких частот для взвешенного потока (Гц): сабы и бас.
        /// </summary>
        private const float LowMinFreq = 30f;
        private const float LowMaxFreq = 250f;
        /// <summary>Средние и высокие: умеренный вес, без потери привязки к биту.</summary>
        private const float MidMinFreq = 250f;
        private const float MidMaxFreq = 2000f;
        private const float HighMinFreq = 2000f;
        private const float HighMaxFreq = 12000f;

        /// <summary>Weight factors: low = 1.5 (DnB-там низы), mid = 0.5, high = 1.0.</summary>
        private const float LowWeight = 1.5f;
        private const float MidWeight = 0.5f;
        private const float HighWeight = 1.0f;

        /// <summary>Minimum frames required for valid analysis; below this we drop the estimate.</summary>
        private const int MinFramesForAnalysis = 64;

        /// <summary>Adaptive threshold: window ± this many frames (moving average).</summary>
        private const int AdaptiveMeanWindowHalf = 64;

        public override string Name => "Onset Envelope Analyzer";

        public int MinimumFrames => MinFramesForAnalysis;

        /// <summary>Возвращает нормализованную огибающую (0…1), после FinalizeAnalysis. Длина равна числу кадров.</summary>
        public float[] GetEnvelope()
        {
            return _normalizedEnvelope;
        }

        /// <summary>Feed low-focus envelope (kick/sub) — index-for-index with full envelope; после FinalizeAnalysis.</summary>
        public float[] GetLowEnvelope()
        {
            return _normalizedLowEnvelope;
        }

        /// <summary>Длительность одного кадра в секундах (оценка). NaN, если кадров было меньше 2.</summary>
        public double GetFrameDurationSec()
        {
            return _frameDurationSec;
        }

        public override void OnSpectrumFrame(Complex[] spectrum, int sampleRate, int windowSize, double timeSec, int channelIndex)
        {
            if (channelIndex != 0 || spectrum == null || spectrum.Length == 0)
                return;

            // Оценка длительности кадра по разнице времени между первыми двумя вызовами
            if (double.IsNaN(_frameDurationSec))
            {
                if (!double.IsNaN(_lastTimeSec))
                {
                    double dt = timeSec - _lastTimeSec;
                    if (dt > 0)
                        _frameDurationSec = dt;
                }
                _lastTimeSec = timeSec;
            }

            int fftLen = spectrum.Length;
            double binResolution = (double)sampleRate / (windowSize > 0 ? windowSize : 1);

            // The magnitude history resets to zero on a length change, so the first frame after it
            // counts its whole spectrum as positive flux.
            if (_previousMagnitudes == null || _previousMagnitudes.Length != fftLen)
                _previousMagnitudes = new float[fftLen];

            float lowFlux = 0f;
            float midFlux = 0f;
            float highFlux = 0f;

            // Спектральный поток: считаем только положительное изменение (onset), с разделением по полосам.
            // _previousMagnitudes пересоздаётся только при смене длины спектра.
            for (int k = 0; k < fftLen; k++)
            {
                double freq = k * binResolution;
                // Bins outside 30–12000 Hz are skipped and their previous magnitude is not
                // updated.
                if (freq < LowMinFreq || freq > HighMaxFreq)
                    continue;

                var c = spectrum[k];
                double re = c.Real;
                double im = c.Imaginary;
                double mag = Math.Sqrt(re * re + im * im);
                float prev = _previousMagnitudes[k];

                // Previous magnitude is stored before the sign test, so decreases still update the
                // history.
                float delta = (float)(mag - prev);
                _previousMagnitudes[k] = (float)mag;

                if (delta <= 0f)
                    continue;

                if (freq >= LowMinFreq && freq < LowMaxFreq)
                    lowFlux += delta;
                else if (freq >= MidMinFreq && freq < MidMaxFreq)
                    midFlux += delta;
                else if (freq >= HighMinFreq && freq <= HighMaxFreq)
                    highFlux += delta;
            }

            // Weighted combination: Low (30–250 Hz) ×1.5, Mid (250–2000 Hz) ×0.5, High (2k–12k Hz) ×1.0
            float weightedSum = LowWeight * lowFlux + MidWeight * midFlux + HighWeight * highFlux;

            _rawEnvelope.Add(weightedSum);
            // Both lists grow by exactly one entry per channel-0 frame, keeping them
            // index-aligned.
            _rawLowEnvelope.Add(lowFlux);
        }

        public override void FinalizeAnalysis()
        {
            // Require at least MinFramesForAnalysis frames for valid threshold and beat detection
            if (_rawEnvelope.Count < MinFramesForAnalysis)
            {
                // Too few frames gives empty arrays, never null, after finalisation.
                _normalizedEnvelope = Array.Empty<float>();
                _normalizedLowEnvelope = Array.Empty<float>();
                return;
            }

            _normalizedEnvelope = NormalizeBuffer(_rawEnvelope);
            _normalizedLowEnvelope = NormalizeBuffer(_rawLowEnvelope);
        }

        /// <summary>
        /// Адаптивный порог (скользящее среднее по ±64 кадрам) → Half-Wave Rectification (только положительные пики) →
        /// 3-точечное сглаживание → нормализация по глобальному максимуму. Возвращает пустой массив, если длина &lt; MinFramesForAnalysis.
        /// </summary>
        private float[] NormalizeBuffer(List<float> raw)
        {
            int frameCount = raw.Count;
            if (frameCount < MinFramesForAnalysis)
                return Array.Empty<float>();

            float[] data = new float[frameCount];
            raw.CopyTo(data);

            // (1) Adaptive mean threshold: moving average over ±AdaptiveMeanWindowHalf frames
            float[] threshold = new float[frameCount];
            for (int i = 0; i < frameCount; i++)
            {
                int start = Math.Max(0, i - AdaptiveMeanWindowHalf);
                int end = Math.Min(frameCount - 1, i + AdaptiveMeanWindowHalf);
                double sum = 0;
                for (int j = start; j <= end; j++)
                    sum += data[j];
                // Window shrinks at the edges, e.g. frame 10 averages frames 0–74 (75 values).
                threshold[i] = (float)(sum / (end - start + 1));
            }

            // (2) Half-Wave Rectification: включаем в бит ТОЛЬКО удары выше их локального порога (положительные пики)
            for (int i = 0; i < frameCount; i++)
                data[i] = (float)Math.Max(0.0, data[i] - threshold[i]);

            // (3) 3-point smoothing, чтобы слить шум и усилить пики
            if (frameCount >= 3)
            {
                float[] smoothed = new float[frameCount];
                // Endpoints keep their rectified values unsmoothed.
                smoothed[0] = data[0];
                smoothed[frameCount - 1] = data[frameCount - 1];
                for (int i = 1; i < frameCount - 1; i++)
                    smoothed[i] = (data[i - 1] + data[i] + data[i + 1]) / 3f;
                data = smoothed;
            }

            // (4) Normalize by global maximum so peaks stand out for beatgrid
            float maxVal = 0f;
            for (int i = 0; i < frameCount; i++)
            {
                if (data[i] > maxVal)
                    maxVal = data[i];
            }

            // A track with no frame above its local mean returns an empty array, so callers must
            // handle length 0 even past the frame minimum.
            if (maxVal <= 0f)
                return Array.Empty<float>();

            for (int i = 0; i < frameCount; i++)
                data[i] /= maxVal;

            return data;
        }
    }
}
