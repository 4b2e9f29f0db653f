namespace BelveTro.Common
{
    /// <summary>
    /// Forma koja podrzava read-only stanje
    /// </summary>
    public interface IReadOnlyForm
    {
        /// <summary>
        /// PagedFormBase disables OK and Apply when this is set, and closes without asking about
        /// changes.
        /// </summary>
        bool ReadOnly { set;get;}
    }
}
