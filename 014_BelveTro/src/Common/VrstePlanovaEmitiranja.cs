/*
 * Three values numbered 0 to 2 with Description labels; Emisije's label is set off by exclamation
 * marks.
 */
using System.ComponentModel;

namespace BelveTro.Common
{
    public enum VrstePlanovaEmitiranja
    {
        [Description("Spotovi")]
        Spotovi = 0,
        [Description("Čitanci")]
        Citanci = 1,
        [Description("!!!Emisije!!! NE KORISTITI")]
        Emisije = 2
    }
}
