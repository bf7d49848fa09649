/*
 * Configures an F7 lookup over organisation units in Org_Unit, shown as a tree keyed by Code and
 * ParentCode, with the unit ID as the picked value. Each query builds an F7UnitDB and passes it
 * the unit-only permission fragment from GetUserAccessRight, so a user with no unit rights gets
 * empty results. GetDetailDataWithoutPerssion passes an always-true condition instead.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.Common.Model;
using System.Data;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 组织单元F7服务类
    /// </summary>
    public class F7Unit : F7Base 
    {
        /// <summary>
        /// Value and key both use the unit ID while grouping uses Code, so the same unit is
        /// identified differently in the tree and in the detail grid.
        /// </summary>
        public F7Unit()
        {
            //F7参数
            _f7Parameter = new F7Parameter();
             _f7Parameter.F7Title = String.Format (ResManager.LoadKDString("F7{0}查询", "005036000001", SubSystemType.HR), ResManager.LoadKDString("组织单元", "005036000022", SubSystemType.HR));
            _f7Parameter.GroupTitle = ResManager.LoadKDString("组织单元", "005036000022", SubSystemType.HR);

            //F7分组关键字段
            _f7Parameter.GroupKeyField = "Code";
            //F7分组父级关键字
            _f7Parameter.GroupParentField = "ParentCode";
            //F7字段显示字段
            _f7Parameter.DisplayMember = "Name";
            //F7字段值字段
            _f7Parameter.ValueMember = "ID";
            //F7主关键字
            _f7Parameter.KeyFieldName = "ID";
            //F7所在表名
            _f7Parameter.TableName = "Org_Unit";

            //分组字段显示属性
            _f7Parameter.GroupDisplayFields.Add(new F7FieldProject("Name", ResManager.LoadKDString("组织单元", "005036000022", SubSystemType.HR), 100));

            //详细字段显示属性
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("Name", ResManager.LoadKDString("组织单元", "005036000022", SubSystemType.HR), 110));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("FullName", ResManager.LoadKDString("组织单元全称", "005036000023", SubSystemType.HR), 160));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("K3UnitCode", ResManager.LoadKDString("组织架构码", "005036000024", SubSystemType.HR), 80));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("SelfCode", ResManager.LoadKDString("助记码", "005036000034", SubSystemType.HR), 80));
            //自动完成条件
            _f7Parameter.ConditionList.Add(new F7FieldCondition("ORG_Unit", "Code", "like", "string"));
        }
        #region F7服务方法
        /// <summary>
        /// 根据ID获取分组Key
        /// </summary>
        /// <returns></returns>
        public override string GetGroupKeyValue(string id)
        {
            F7UnitDB dal = new F7UnitDB();
            return dal.GetGroupKeyValue(id,GetUserAccessRight());
        }
        /// <summary>
        /// 得到F7分组数据
        /// </summary>
        /// <returns></returns>
        public override DataTable GetGroupData()
        {
            F7UnitDB dal = new F7UnitDB();

            // The default overload passes false, so with no unit rights the fragment is " AND 1 =
            // 2 " and no groups come back.
            return dal.GetGroupData( GetUserAccessRight());
        }

        /// <summary>
        /// 得到F7详细数据
        /// </summary>
        /// <returns></returns>
        public override DataTable GetDetailData(List<F7FieldCondition> conditionList)
        {
            F7UnitDB dal = new F7UnitDB();

            // Uses the same filter as the tree; unlike the employee lookup, there is no fallback
            // to the user's own record here.
            return dal.GetDetailData(conditionList, GetUserAccessRight());
        }

        /// <summary>
        /// 得到F7详细数据，不过滤权限
        /// </summary>
        /// <param name="conditionList"></param>
        /// <returns></returns>
        public override DataTable GetDetailDataWithoutPerssion(List<F7FieldCondition> conditionList)
        {
            F7UnitDB dal = new F7UnitDB();

            // " and 1=1 " is always true, so it fills the permission slot without removing any
            // rows; a filter set through SetPermissionRight is ignored here as well.
            return dal.GetDetailData(conditionList," and 1=1 ");
        }
        #endregion
    }
}
