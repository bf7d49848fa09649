/*
 * Binds one shared BaseDB subclass to the transfer-out info table, keyed by ID, following the same
 * singleton pattern as the dimission class.
 */
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow {
    public class TransferOutDB : BaseDB {
        private static TransferOutDB _instance;

        /// <summary>
        /// The constructor is private, so Instance is the only way to get an object.
        /// </summary>
        private TransferOutDB() {
        }

        public static TransferOutDB Instance {
            get {
                // The object is created on first read and reused afterwards.
                if (_instance == null) {
                    _instance = new TransferOutDB();
                }

                return _instance;
            }
        }

        override public string TableName {
            get { return "Wf_biz_TransferOutInfo"; }
        }

        override public string PrimaryKeyName {
            get { return "ID"; }
        }
    }
}
