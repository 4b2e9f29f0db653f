using System;

namespace AudioEngineNet
{
    /// <summary>
    /// A mutable value type with public fields, so assigning it copies both parts.
    /// </summary>
    public struct Complex
    {
        public static readonly Complex Zero = new Complex(0, 0);

        /// <summary>
        /// Represents the real part and the imaginary part of a complex number.
        /// </summary>
        public double Real;
        public double Imaginary;

        public Complex(double real, double imaginary)
        {
            Real = real;
            Imaginary = imaginary;
        }

        //
        // Summary:
        //     Returns the complex conjugate of a complex number.
        //
        // Parameters:
        //   value:
        //     The complex number.
        //
        // Returns:
        //     The complex conjugate of the value parameter.
        public static Complex Conjugate(Complex value)
        {
            // Only the sign of the imaginary part changes. For example, (3, 4) becomes (3, -4).
            return new Complex(value.Real, -value.Imaginary);
        }

        /// <summary>
        /// Pretvara jednodimenzionalni niz double vrijednosti u niz Complex struktura.
        /// </summary>
        /// <param name="data">Ulazni niz koji sadrži realne i imaginarne dijelove.</param>
        /// <returns>Niz Complex struktura kreiranih iz ulaznog niza.</returns>
        public static Complex[] PackComplexArray(double[] data)
        {
            // Provjeri da li je ulazni niz null
            if (data == null)
            {
                // Input is interleaved real/imaginary pairs. For example, [1, 2, 3, 4] becomes (1,
                // 2), (3, 4). An empty array gives an empty result.
                throw new System.ArgumentNullException(nameof(data));
            }

            // Dužina niza mora biti djeljiva sa 2
            if (data.Length % 2 != 0)
            {
                // An odd length would leave a real part with no imaginary partner, so it is
                // rejected.
                throw new System.ArgumentException("Ulazni niz mora sadržavati paran broj elemenata.");
            }

            // Odredi veličinu izlaznog niza
            int size = data.Length / 2;

            // Kreiraj izlazni niz kompleksnih brojeva
            Complex[] result = new Complex[size];

            // Popuni izlazni niz sa vrijednostima kompleksnih brojeva
            for (int i = 0; i < size; i++)
            {
                // Odredi realni dio kompleksnog broja (indeks 2i)
                double real = data[i * 2];

                // Odredi imaginarni dio kompleksnog broja (indeks 2i + 1)
                double imaginary = data[i * 2 + 1];

                // Kreiraj novi kompleksni broj i postavi u izlazni niz
                result[i] = new Complex(real, imaginary);
            }

            // Vrati rezultujući niz
            return result;
        }
    }

}
