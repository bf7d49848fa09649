// Stand-in for the maker's platform assembly Kingdee.BOS, which cannot be had here: plain
// stand-in, called members only.
using System.Globalization;

namespace Kingdee.BOS.SystemFramework
{
    public class KDConnectionInfo
    {
        public string ConnectionString { get; set; }

        public CultureInfo CurrentCultureInfo { get; set; } = CultureInfo.CurrentCulture;
    }
}
