/*
 * Ties a BaseDB subclass to the wf_biz_reengageinfo table, keyed by ID. Since the constructor is
 * private, Instance is the only way to get an object, and it hands out one shared copy.
 */
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    public class ReEngageDB : BaseDB
    {
        #region 静态变量

        private static ReEngageDB _instance;

        private ReEngageDB() { }

        public static ReEngageDB Instance
        {
            get
            {
                // No object exists until the first read of Instance. After that, the stored
                // _instance is returned unchanged.
                if (_instance == null)
                {
                    _instance = new ReEngageDB();
                }

                return _instance;
            }
        }
        #endregion 静态变量

        #region 必要性实现方法

        public override string TableName
        {
            get { return "wf_biz_reengageinfo"; }
        }

        public override string PrimaryKeyName
        {
            get { return "ID"; }
        }
        #endregion 
    }
}
