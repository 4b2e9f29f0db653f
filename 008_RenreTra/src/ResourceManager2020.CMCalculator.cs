using System.Drawing.Imaging;

namespace RenreTra
{
    #region helpers

    /// <summary>
    /// Builds 5×5 GDI+ colour matrices. Colours are row vectors (r, g, b, a, 1), so row 4 holds the
    /// offsets added to each channel.
    /// </summary>
    class CMCreator
    {
        /// <summary>
        /// Luminance weights that sum to 1.0, so a fully desaturated white stays white.
        /// </summary>
        static readonly float lumR = 0.3086F;
        static readonly float lumG = 0.6094F;
        static readonly float lumB = 0.0820F;

        /// <summary>
        /// Color matrix calculation that combines all transformations in a single matrix
        /// </summary>
        internal static ColorMatrix GetColorMatrix(float red, float green, float blue, float sat, float brightness)
        {
            // Create the three transformation matrices
            ColorMatrix colorTranslationMatrix = CreateColorTranslate(red, green, blue);
            ColorMatrix saturationMatrix = CreateSaturation(sat);
            ColorMatrix brightnessMatrix = CreateBrightness(brightness);
            
            // Multiply all matrices together: colorTranslation * saturation * brightness
            return Multiply(Multiply(colorTranslationMatrix, saturationMatrix), brightnessMatrix);
        }

        internal static ColorMatrix CreateBrightness(float brightness) 
        {
            ColorMatrix colorMatrix = CreateIdentity();
            colorMatrix[4, 0] = brightness;
            colorMatrix[4, 1] = brightness;
            colorMatrix[4, 2] = brightness;
            return colorMatrix;
        }

        internal static ColorMatrix CreateColorTranslate(float red, float green, float blue)
        {
            ColorMatrix colorMatrix = CreateIdentity();
            colorMatrix[4, 0] = red;
            colorMatrix[4, 1] = green;
            colorMatrix[4, 2] = blue;

            return colorMatrix;
        }

        internal static ColorMatrix CreateSaturation(float sat)
        {
            ColorMatrix temp = new ColorMatrix();

            // At sat 0.5, Sr is 0.1543 and the red diagonal is 0.6543. At sat 1 the matrix is the
            // identity.
            var Sr = (1.0f - sat) * lumR;
            var Sg = (1.0f - sat) * lumG;
            var Sb = (1.0f - sat) * lumB;
            //Column 1
            temp[0, 0] = Sr + sat;
            temp[0, 1] = Sr;
            temp[0, 2] = Sr;

            //Column 2
            temp[1, 0] = Sg;
            temp[1, 1] = Sg + sat;
            temp[1, 2] = Sg;

            //Column 3
            temp[2, 0] = Sb;
            temp[2, 1] = Sb;
            temp[2, 2] = Sb + sat;

            temp[3, 3] = 1.0f;
            temp[4, 4] = 1.0f;

            return temp;
        }

        /// <summary>
        /// Standard product A·B. Applying the result equals applying A and then B.
        /// </summary>
        internal static ColorMatrix Multiply(ColorMatrix A, ColorMatrix B)
        {
            float[] column = new float[5];

            ColorMatrix temp = new ColorMatrix();

            //multiply each row
            for (int x = 0; x < 5; x++)
            {
                //by each column
                for (int y = 0; y < 5; y++)
                {
                    column[y] = A[x, 0] * B[0, y] + A[x, 1] * B[1, y] + A[x, 2] * B[2, y] + A[x, 3] * B[3, y] + A[x, 4] * B[4, y];
                }
                //put the results in the rows
                for (int y = 0; y < 5; y++)
                {
                    temp[x, y] = column[y];
                }
            }
            return temp;
        }

        /// <summary>
        /// Creates a new identity matrix with diagonal values set to 1
        /// </summary>
        private static ColorMatrix CreateIdentity()
        {
            ColorMatrix identity = new ColorMatrix();
            // Set up diagonal elements that keep RGB channels unchanged
            identity[0, 0] = 1.0f;    // Red channel stays the same
            identity[1, 1] = 1.0f;    // Green channel stays the same 
            identity[2, 2] = 1.0f;    // Blue channel stays the same
            identity[3, 3] = 1.0f;    // Alpha channel stays the same
            identity[4, 4] = 1.0f;    // Homogeneous component stays the same
            return identity;
        }
    }
    #endregion
}
