/*
 * Ties the base table-access class to the Wf_biz_RetireInfo table, keyed on ID, through one lazily
 * built instance, and adds a static lookup of a person's latest retire date.
 */
using System;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    public class  RetireDB: BaseDB
    {      
		#region Construction And Destructor

		private static RetireDB _instance;

		private RetireDB() { }

        public static RetireDB Instance {
			get {
				if (_instance == null) {
					_instance = new RetireDB();
				}

				return RetireDB._instance;
			}
		}

		#endregion

		#region ITable Members

		public override string TableName
		{
			get { return "Wf_biz_RetireInfo"; }
		}

        public override string PrimaryKeyName
        {
			
			get { return "ID"; }
		}

        #endregion

        //根据人事ID得到退休日期，取得该人员最大的时间
        public  static DateTime GetEmployeeReitreDate(Guid emid)
        {
            object result;
            // Sorting descending and taking the top row gives the newest retiredate when one em_id
            // has several rows.
            string emStr = "select top 1 retiredate from Wf_biz_RetireInfo where em_id=? order by retiredate desc";
            // Runs at read-uncommitted isolation, with the employee Guid bound to the single
            // positional ? parameter.
            result = DbUtils.RunScalarCommand(emStr, Isolation.READUNCOMMITTED, DbUtils.MakeGuidInParam("", emid));
            if (result != null)
            {
                return Convert.ToDateTime(result);
            }
            else
            {
                // When the scalar call returns null, 1 January 1900 comes back instead, so callers
                // must read that date as no retirement found.
                return  Convert.ToDateTime("1900-1-1");
            }
        }

    }
}
