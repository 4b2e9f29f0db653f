using System;

namespace PlanBrowser
{
	/// <summary>
	/// Summary description for SetDataForTimeDelegate.
	/// </summary>
    public delegate void SetDataForTimeDelegate(DateTime time);
}
