/*
 * Ties the base table-access class to the wf_biz_fireinfo table, keyed on ID, through a single
 * shared instance.
 */
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    public class FireDB : BaseDB
    {      
		#region Construction And Destructor

		private static FireDB _instance;

		private FireDB() { }

        public static FireDB Instance {
			get {
				// Built on the first read of Instance and reused on every later read; the private
				// constructor blocks other copies.
				if (_instance == null) {
					_instance = new FireDB();
				}

				return FireDB._instance;
			}
		}

		#endregion

		#region ITable Members

		public override string TableName
		{
			get { return "wf_biz_fireinfo"; }
		}

        public override string PrimaryKeyName
        {
			
			get { return "ID"; }
		}

        #endregion
    }
}
