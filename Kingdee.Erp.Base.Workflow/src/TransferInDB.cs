/*
 * Ties a BaseDB subclass to the Wf_biz_TransferInInfo table with primary key ID. Callers share one
 * object, obtained through Instance, because the constructor is private.
 */
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    public class TransferInDB : BaseDB
    {
        #region 静态变量

        private static TransferInDB _instance;

        private TransferInDB() { }

        public static TransferInDB Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TransferInDB();
                }

                return _instance;
            }
        }
        #endregion 静态变量

        #region 必要性实现方法

        public override string TableName
        {
            // The table name is returned exactly as written here, including its mixed upper and
            // lower case letters.
            get { return "Wf_biz_TransferInInfo"; }
        }

        public override string PrimaryKeyName
        {
            get { return "ID"; }
        }
        #endregion 
    }
}
