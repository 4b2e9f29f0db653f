namespace PlanBrowser
{
	/// <summary>
	/// Summary description for SetControlPropertyDelegate.
	/// </summary>
	public delegate void SetControlPropertyDelegate(object obj, object value, object[] index);
}
