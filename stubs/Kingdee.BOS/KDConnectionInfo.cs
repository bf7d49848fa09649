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

        private KDConnectionInfo repositoryConnInfo;

        /// <summary>The connection of the metadata repository; a new connection info has one of its own.</summary>
        public KDConnectionInfo RepositoryConnInfo
        {
            get { return repositoryConnInfo ?? (repositoryConnInfo = new KDConnectionInfo()); }
            set { repositoryConnInfo = value; }
        }

        /// <summary>The signed-in user of this connection.</summary>
        public string UserID { get; set; }

        /// <summary>The signed-in user's name.</summary>
        public string UserName { get; set; }

        /// <summary>The organisation (the application's folder) of this connection.</summary>
        public string OrgID { get; set; }

        /// <summary>The employee behind the signed-in user.</summary>
        public EmployeeDistributeInfo EmployeeOrgInfo { get; set; }
    }

    /// <summary>The employee a connection acts for.</summary>
    public class EmployeeDistributeInfo
    {
        public string EmployeeID { get; set; }
    }
}
