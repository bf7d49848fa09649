/*
 * Binds one shared BaseDB subclass to the dimission info table, whose primary key column is ID.
 */
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow {
    public class DimissionDB : BaseDB {
        private static DimissionDB _instance;

        /// <summary>
        /// The constructor is private, so callers can only get an instance through Instance.
        /// </summary>
        private DimissionDB() {
        }

        public static DimissionDB Instance {
            get {
                // The first access creates the object, and every later call returns that same
                // object.
                if (_instance == null) {
                    _instance = new DimissionDB();
                }

                return _instance;
            }
        }

        override public string TableName { 
            get { return "wf_biz_dimissioninfo"; }
        }

        override public string PrimaryKeyName { 
            get { return "ID"; }
        }
    }
}
