// Stand-in for the maker's platform assembly Kingdee.BOS, which cannot be had here: plain
// stand-in, called members only.
using System.Globalization;

namespace Kingdee.BOS.SystemFramework
{
    public class KDConnectionInfo
    {
        public string ConnectionString { get; set; }

        public CultureInfo CurrentCultureInfo { get; set; } = CultureInfo.CurrentCulture;

        /// <summary>The database kind of this connection.</summary>
        public DB DataBaseType { get; set; }

        /// <summary>The connection of the metadata repository.</summary>
        public KDConnectionInfo RepositoryConnInfo { get; set; }

        /// <summary>The signed-in user of this connection.</summary>
        public string UserID { get; set; }
    }
}
