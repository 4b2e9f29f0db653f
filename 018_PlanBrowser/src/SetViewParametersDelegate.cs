using PlanEmitiranja.Model;
using System;

namespace PlanBrowser
{
	/// <summary>
	/// Summary description for SetViewParametersDelegate.
	/// </summary>
    public delegate void SetViewParametersDelegate(PlanEmitiranjaModel planModel, DateTime CurrentTime);
}
