/*
 * Carries the DataRow[] an F7 editor now holds; it can be null after a lookup that matched
 * nothing.
 */
using System.Data;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    public class F7ValueUpdatedEventArgs
    {
        private DataRow[] _f7Value;

        public DataRow[] F7Value
        {
            get { return _f7Value; }
        }

        public F7ValueUpdatedEventArgs(DataRow[] f7Value)
        {
            _f7Value = f7Value;
        }
    }
}
