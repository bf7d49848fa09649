// Stand-in for Kingdee.K3.PUBLIC.FormulaCalcManager (the maker's platform, not available): a
// business lock held in this process, so one run of a locked business at a time.
using System.Collections.Generic;

namespace Kingdee.K3.PUBLIC
{
    public static class FormulaCalcManager
    {
        private static readonly HashSet<string> locked = new HashSet<string>();

        /// <summary>True when nobody holds the lock of this business.</summary>
        public static bool CanExecute(string business)
        {
            lock (locked)
            {
                return !locked.Contains(business);
            }
        }

        public static void LockBusiness(string business)
        {
            lock (locked)
            {
                locked.Add(business);
            }
        }

        public static void UnlockBusiness(string business)
        {
            lock (locked)
            {
                locked.Remove(business);
            }
        }
    }
}
