/*
 * Cancelable event arguments that carry a DataSet. The constructor and the Apply setter always set
 * Cancel to the opposite of Apply. Setting Cancel directly leaves Apply as it was.
 */
using System.ComponentModel;
using System.Data;

namespace BelveTro.Common
{
	public class DataApplyEventArgs : CancelEventArgs
	{
		private DataSet _dataSet;
		private bool _apply = true;

		public DataApplyEventArgs(bool apply, DataSet Data)
		{
			_apply = apply;
			Cancel = ! apply;
			_dataSet = Data;
		}
		public bool Apply
		{
			get
			{
				return _apply;
			}
			set
			{
				_apply = value;
				Cancel = ! value;
			}
		}

		public System.Data.DataSet DataSet
		{
			get
			{
				return _dataSet;
			}
		}

	}
}
