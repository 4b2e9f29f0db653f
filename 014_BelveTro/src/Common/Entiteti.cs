/*
 * Ten values numbered -1 to 8, each with a Description attribute giving a display label that code
 * can read via System.ComponentModel.
 */
using System.ComponentModel;

namespace BelveTro.Common
{
    public enum Entiteti
    {
        /// <summary>
        /// Nista is the only negative value, set apart from the contiguous 0 to 8 run.
        /// </summary>
        [Description("Ništa")]
        Nista = -1,
        [Description("Spotovi")]
        Spotovi = 0,
        [Description("Partneri")]
        Partneri = 1,
        [Description("Terminski ugovori")]
        Ugovori = 2,
        [Description("Kampanje")]
        Kampanje = 3,
        [Description("Planovi emitiranja")]
        PlanoviEmitiranja = 4,
        [Description("Izvješća")]
        Reports = 5,
        [Description("Korisnici")]
        Korisnici = 6,
        [Description("Administracija")]
        Administracija = 7,
        [Description("Tehnika")]
        Tehnika = 8
    }
}
