namespace PlanBrowser
{
    /// <summary>
    ///     Description for SimpleDelegate.
    /// </summary>
    public delegate void SimpleDelegate();
}
