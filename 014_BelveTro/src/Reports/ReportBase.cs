/*
 * Base class for reports, with a title, a note, a parameter string and an error event. Both
 * IReport methods throw unless a subclass overrides them, so a subclass that skips one fails only
 * when that method is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelveTro.Reports
{
    public abstract class ReportBase : IReport
    {
        
        #region Constructors

        protected ReportBase()
        {
        }

        #endregion
        
        #region Members

        protected string _naslov = "";
        protected string _napomena = "";
        protected string _params = "";
        
        #endregion
        
        #region Properties

        /// <summary>
        /// Read-only to callers; subclasses set the title through _naslov.
        /// </summary>
        public string Naslov
        {
            get { return _naslov; }
        }

        public string Napomena
        {
            get { return _napomena; }
            set { _napomena = value; }
        }

        #endregion

        #region IReport Members

        public virtual List<UserControl> InitializeFilters(string Params)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual object RefreshReport(string parameters)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region Events

        public event ReportErrorHandler ReportErrorEvent;

        public delegate void ReportErrorHandler(string Message);

        /// <summary>
        /// Raises ReportErrorEvent only when a handler is subscribed, so an error with no listeners
        /// is dropped.
        /// </summary>
        protected void OnReportError(string poruka)
        {
            if (ReportErrorEvent != null)
                ReportErrorEvent(poruka);
        }

        #endregion
    }
}
