namespace BelveTro.Common
{
    /// <summary>
    /// Returns whether applying succeeded. PagedFormBase treats having no subscriber as failure.
    /// </summary>
    public delegate bool ApplyHandler(DataApplyEventArgs e);

    /// <summary>
    /// Apply changes can be supported
    /// </summary>
    public interface IApplyDataChanges
    {
        event ApplyHandler ApplyDataChanges;
        bool HasChanges();
    }
}
