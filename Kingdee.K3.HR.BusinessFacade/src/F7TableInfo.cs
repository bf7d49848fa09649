using System;
using System.Collections.Generic;
using Kingdee.K3.HR.Common.Model;
using System.Data;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 以表名为F7类型的F7(F7ServiceFactory中既不是服务类也不是公共代码的类型)
    /// </summary>
    public class F7TableInfo : F7Base
    {
        protected string _tableName;

        public F7TableInfo(string tableName)
        {
            _tableName = tableName;
            //F7参数
            _f7Parameter = new F7Parameter();
            _f7Parameter.F7Title = String.Format(ResManager.LoadKDString("F7{0}查询", "005036000001", SubSystemType.HR), tableName);
            //F7字段值字段、显示字段及主关键字：按公共代码表的约定
            _f7Parameter.ValueMember = "FID";
            _f7Parameter.DisplayMember = "FName";
            _f7Parameter.KeyFieldName = "FID";
            //F7所在表名
            _f7Parameter.TableName = tableName;
        }

        #region F7服务方法
        /// <summary>
        /// 得到F7分组数据
        /// </summary>
        public override DataTable GetGroupData()
        {
            F7TableInfoDB dal = new F7TableInfoDB();
            return dal.GetGroupData();
        }

        /// <summary>
        /// 根据ID获取分组Key
        /// </summary>
        public override string GetGroupKeyValue(string id)
        {
            F7TableInfoDB dal = new F7TableInfoDB();
            return dal.GetGroupKeyValue(id);
        }

        /// <summary>
        /// 得到F7详细数据
        /// </summary>
        public override DataTable GetDetailData(List<F7FieldCondition> conditionList)
        {
            F7TableInfoDB dal = new F7TableInfoDB();
            return dal.GetDetailData(_f7Parameter, conditionList);
        }
        #endregion
    }
}
