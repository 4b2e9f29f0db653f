/*
 * Minimal controller: Open always returns false and the lookup text is fixed. Every other virtual
 * member still throws from ControllerBase.
 */
using System.Windows.Forms;
using BelveTro.Common.Defaults;
using System.Data;

namespace BelveTro.Common
{
    public class NullController : ControllerBase
    {

        public NullController():base()
        {
            _browseName = "null controller";
        }

        public override string GetLookupText(DataSet _dataSet, int? _value)
        {
            return "null controller";
        }

        public override bool Open(int ObjectID)
        {
            return false;
        }
    }
}
