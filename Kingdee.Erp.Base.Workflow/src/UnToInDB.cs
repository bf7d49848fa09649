/*
 * Ties the base table-access class to the wf_biz_inActiveServiceInfo table, keyed on ID, through a
 * single shared instance.
 */
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    public class UnToInDB : BaseDB
    {      
		#region Construction And Destructor

		private static UnToInDB _instance;

		private UnToInDB() { }

        public static UnToInDB Instance {
			get {
				// Instance creates the object only on first access; the private constructor keeps
				// other code from making more.
				if (_instance == null) {
					_instance = new UnToInDB();
				}

				return UnToInDB._instance;
			}
		}

		#endregion

		#region ITable Members

		public override string TableName
		{
			get { return "wf_biz_inActiveServiceInfo"; }
		}

        public override string PrimaryKeyName
        {
			
			get { return "ID"; }
		}

        #endregion
    }
}
