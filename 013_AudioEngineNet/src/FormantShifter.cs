using System;
using NLog;

namespace AudioEngineNet
{
    // FormantShifter koji implementira IFrequencyDomainProcessor
    public class FormantShifter : IFrequencyDomainProcessor
    {
        // Statički NLog logger
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        // Formant shifting faktor (>1.0 = podiže formante, <1.0 = snižava)
        private double _formantShiftFactor;

        // Sample rate i veličina prozora
        private double _sampleRate;
        /// <summary>
        /// These fields are stored by Initialize, but processing uses the windowSize passed with
        /// each frame instead.
        /// </summary>
        private int _windowSize;

        // Ulazni FFT bufer
        public Complex[] LastInputBuffer { get; set; }

        /// <summary>
        /// Kreira FormantShifter sa zadanim shift faktorom.
        /// </summary>
        /// <param name="formantShiftFactor">Faktor podizanja formanti.</param>
        public FormantShifter(double formantShiftFactor)
        {
            // The factor is divided into the bin index. Zero gives an infinite source index, which
            // the clamp turns into the top bin. A negative factor is clamped to bin 1.
            _formantShiftFactor = formantShiftFactor;
        }


        /// <summary>
        /// Inicijalizuje processor sa zadanim sample rate-om i veličinom prozora.
        /// </summary>
        public void Initialize(double sampleRate, int windowSize)
        {
            _sampleRate = sampleRate;
            _windowSize = windowSize;
        }


        /// <summary>
        /// Processira frekvencijsku domenu, primenjuje formant shifting preko linearne interpolacije.
        /// </summary>
        public void ProcessFrequencyDomain(
              fftwlib.fftw_complexarray fftOutput,
              double sampleRate,
              int windowSize,
              double frameStartTime,
              int channel
          )
        {
            // Only the N/2 + 1 non-redundant bins of a real transform are handled. For example, N
            // 1024 gives 513 bins.
            int fftSize = windowSize / 2 + 1; // Broj FFT bin-ova

            // 1. Kopiraj FFT u Complex array
            Complex[] fftInput = new Complex[fftSize];
            for (int i = 0; i < fftSize; i++)
            {
                double real, imag;
                fftOutput.GetComplex(i, out real, out imag);
                fftInput[i] = new Complex(real, imag);
            }

            // Sačuvaj input bufer za kasniji SnapShot ili debugging
            LastInputBuffer = fftInput;

            // Logovanje ulaznog srednje amplitude
            double inputMagnitude = 0;
            for (int i = 0; i < fftSize; i++)
                inputMagnitude += Math.Sqrt(fftInput[i].Real * fftInput[i].Real + fftInput[i].Imaginary * fftInput[i].Imaginary);
            // Logged at Info on every call, once per frame and channel.
            Log.Info("Prosječna amplituda prije obrade: " + (inputMagnitude / fftSize));

            // 2. Kreiraj novi FFT bufer
            Complex[] fftModified = new Complex[fftSize];

            // Niske frekvencije (DC) ostaju netaknute - ne diramo bin 0
            fftModified[0] = fftInput[0]; // DC

            // Visoke frekvencije (Nyquist) također ostaju netaknute
            fftModified[fftSize - 1] = fftInput[fftSize - 1];

            // Srednji dio spektra gdje se nalazi glavni deo formanti
            for (int k = 1; k < fftSize - 1; k++)
            {
                // Izračunaj novi indeks sa formant shiftingom
                double sourceIndex = k / _formantShiftFactor;

                // Održavanje indeksa u opsegu
                if (sourceIndex < 1) sourceIndex = 1;
                // Keeps the source between bin 1 and the last bin, so interpolation never reads
                // DC. For example, factor 2 at k 10 reads bin 5. Factor 0.5 at k 300 with 513 bins
                // asks for 600, which is clamped to 512.
                if (sourceIndex > fftSize - 1) sourceIndex = fftSize - 1;

                // Interpoliraj vrijednost u originalnom FFT spektru
                fftModified[k] = InterpolateFFTBin(fftInput, sourceIndex);
            }

            // 3. Kopiraj modificirani spektar nazad u FFT izlaz
            for (int i = 0; i < fftSize; i++)
            {
                // All bins are written back, including the DC and Nyquist bins that were copied
                // unchanged.
                fftOutput.SetComplex(i, fftModified[i].Real, fftModified[i].Imaginary);
            }

            // Logovanje izlaznog srednje amplitudu
            double outputMagnitude = 0;
            for (int i = 0; i < fftSize; i++)
            {
                double real, imag;
                fftOutput.GetComplex(i, out real, out imag);
                outputMagnitude += Math.Sqrt(real * real + imag * imag);
            }
            Log.Info("Prosječna amplituda nakon obrade: " + (outputMagnitude / fftSize));
        }


        // Pomoćna funkcija za clamping (ograda vrijednosti)
        private double Clamp(double value, double min, double max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }



        /// <summary>
        /// Linearna interpolacija između dva FFT bin-a za zaglađivanje spektra.
        /// </summary>
        private Complex InterpolateFFTBin(Complex[] fftData, double index)
        {
            // Index handling: an index at or beyond the last bin returns that bin, so upperIndex
            // never exceeds size - 1. For example, index 5.25 gives 0.75·X[5] + 0.25·X[6].
            int size = fftData.Length;
            if (index < 0) return fftData[0]; // Case index < 0: vraća prvi bin
            if (index >= size - 1) return fftData[size - 1]; // Case index >= size - 1: vraća zadnji bin

            int lowerIndex = (int)Math.Floor(index);
            int upperIndex = lowerIndex + 1;

            //Linearna interpolacija
            double fraction = index - lowerIndex;
            double oneMinusFraction = 1.0 - fraction;

            double real = fftData[lowerIndex].Real * oneMinusFraction + fftData[upperIndex].Real * fraction;
            double imag = fftData[lowerIndex].Imaginary * oneMinusFraction + fftData[upperIndex].Imaginary * fraction;

            return new Complex(real, imag);
        }


        /// <summary>
        /// Postavlja shift faktor i loguje novu vrijednost.
        /// </summary>
        public void SetShift(double value)
        {

            // The new factor takes effect from the next frame processed.
            _formantShiftFactor = value;
            Log.Info("Shift faktor postavljen na: " + value);


        }
    }

}
