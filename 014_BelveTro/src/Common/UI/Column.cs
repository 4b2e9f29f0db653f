namespace BelveTro.Common.UI
{
    /// <summary>
    /// Stupac upita za pretraživanje: Naziv je ime stupca kako ga SqlParser traži u upitu.
    /// </summary>
    public class Column
    {
        public string Naziv { get; set; }

        /// <summary>
        /// Tip vrijednosti stupca (string ili DateTime određuju oblik pretrage).
        /// </summary>
        public System.Type Tip { get; set; }
    }
}
