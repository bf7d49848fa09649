/*
 * Orders boxed int values for non-generic sorting APIs, with one shared comparer created on first
 * use.
 */
using System.Collections.Generic;
using System.Collections;

namespace Kingdee.ERP.HRMS.Common
{
    public class IntegerComparer : IComparer
    {
        /// <summary>
        /// Being private, this constructor leaves Instance as the only way to get a comparer.
        /// </summary>
        IntegerComparer()
        {

        }

        static IntegerComparer _instance;

        public static IntegerComparer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IntegerComparer();
                }
                return _instance;
            }
        }

        public int Compare(object x, object y)
        {
            // Both arguments must be boxed ints, or the unboxing throws.
            int v = (int)x;
            int v1 = (int)y;
            int result;

            if (v == v1)
                return 0;

            // Returns only -1, 0 or 1, so 5 against -3 gives 1, and there is no subtraction to
            // overflow.
            result = (v > v1 ? 1 : -1);
            return result;
        }
    }
}
