/*
 * Ties a BaseDB subclass to the wf_biz_inunactivatedserviceinfo table with key column ID. The
 * constructor is private, so callers reach the one shared object only through Instance.
 */
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    public class InToUnDB : BaseDB
    {
        #region 静态变量

        private static InToUnDB _instance;

        private InToUnDB() { }

        public static InToUnDB Instance
        {
            get
            {
                // The object is built on the first read of Instance, and every later read returns
                // that same object.
                if (_instance == null)
                {
                    _instance = new InToUnDB();
                }

                return _instance;
            }
        }
        #endregion 静态变量

        #region 必要性实现方法

        public override string TableName
        {
            get { return "wf_biz_inunactivatedserviceinfo"; }
        }

        public override string PrimaryKeyName
        {
            get { return "ID"; }
        }
        #endregion
    }
}
