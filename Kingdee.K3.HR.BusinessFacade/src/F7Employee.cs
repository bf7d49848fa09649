/*
 * Configures an F7 lookup over employees grouped by organisation unit, plus a derived lookup for
 * team leaders. The constructor fills the shared F7Parameter with display fields and auto-complete
 * conditions. Each query method builds an F7EmployeeDB and passes it the caller's conditions
 * together with a permission fragment from GetUserAccessRight. The group tree is keyed by unit
 * Code and ParentCode, while picked values are employee EM_ID values.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.Common.Model;
using System.Data;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class F7Employee : F7Base 
    {
       public F7Employee(){
            //F7参数
            _f7Parameter = new F7Parameter();
             _f7Parameter.F7Title =String.Format( ResManager.LoadKDString("F7{0}查询", "005036000001", SubSystemType.HR), ResManager.LoadKDString("职员", "005036000028", SubSystemType.HR));
            _f7Parameter.GroupTitle = ResManager.LoadKDString("组织单元", "005036000022", SubSystemType.HR);

            //F7分组关键字段
            _f7Parameter.GroupKeyField = "Code";
            //F7分组父级关键字
            _f7Parameter.GroupParentField = "ParentCode";
            //F7字段显示字段
            _f7Parameter.DisplayMember = "Name";
            //F7字段值字段
            _f7Parameter.ValueMember = "EM_ID";
            //F7主关键字
            _f7Parameter.KeyFieldName = "EM_ID";
            //F7所在表名
            _f7Parameter.TableName = "HM_Employees";

            //分组字段显示属性
            _f7Parameter.GroupDisplayFields.Add(new F7FieldProject("Name", ResManager.LoadKDString("组织单元", "005036000022", SubSystemType.HR), 70));

            //详细字段显示属性
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("NAME", ResManager.LoadKDString("姓名", "005036000012", SubSystemType.HR), 60));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("POSITIONNAME", ResManager.LoadKDString("职位", "005036000027", SubSystemType.HR), 70));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("JOBNAME", ResManager.LoadKDString("职务", "005036000030", SubSystemType.HR), 70));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("UNITFULLNAME", ResManager.LoadKDString("组织单元全称", "005036000023", SubSystemType.HR), 100));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("EMPLOYEECODE", ResManager.LoadKDString("职员代码", "005036000029", SubSystemType.HR), 80));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("SEX", ResManager.LoadKDString("性别", "005036000015", SubSystemType.HR), 45));

            //自动完成条件
            _f7Parameter.ConditionList.Add(new F7FieldCondition("Org_Unit", "Code", "like", "string"));
            // Registered without a value as an available condition; the leader lookup below adds a
            // second FIsLeader entry that carries a value.
            _f7Parameter.ConditionList.Add(new F7FieldCondition("HR_ATS_BaseInfo", "FIsLeader", "=", "int"));
        }

        #region F7服务方法
        /// <summary>
        /// 得到F7分组数据
        /// </summary>
        /// <returns></returns>
        public override DataTable GetGroupData()
        {
            F7EmployeeDB dal = new F7EmployeeDB();
            // Group data uses the unit-only filter, so a user without unit rights sees no groups.
            return dal.GetGroupData(GetUserAccessRight());
        }

        /// <summary>
        /// 根据ID获取分组Key
        /// </summary>
        /// <returns></returns>
        public override string GetGroupKeyValue(string id)
        {
            F7EmployeeDB dal = new F7EmployeeDB();
            return dal.GetGroupKeyValue(id,GetUserAccessRight());
        }

        /// <summary>
        /// 得到F7详细数据
        /// </summary>
        /// <returns></returns>
        public override DataTable GetDetailData(List<F7FieldCondition> conditionList)
        {
            F7EmployeeDB dal = new F7EmployeeDB();
            // Passing true lets a user with no unit rights still find their own employee record in
            // the detail list, even though the group tree stays empty.
            return dal.GetDetailData(conditionList, GetUserAccessRight(true));
        }

        #endregion
    }

    /// <summary>
    /// 班组长
    /// </summary>
    public class F7ATSGroupLeader
        : F7Employee
    {
        /// <summary>
        /// The base constructor runs first, so _f7Parameter and its field lists already exist here
        /// and are only amended.
        /// </summary>
        public F7ATSGroupLeader()
        {
            // Overwrites the employee title; every other setting is inherited.
            _f7Parameter.F7Title = String.Format(ResManager.LoadKDString("F7{0}查询", "005036000001", SubSystemType.HR), ResManager.LoadKDString("班组长", "005036000020", SubSystemType.HR));
            F7FieldCondition conditonItem = new F7FieldCondition("HR_ATS_BaseInfo", "FIsLeader", "=", "int");
            // Sets this FIsLeader condition to 1. The list then holds two FIsLeader entries: first
            // the unset one from the base constructor, then this one.
            conditonItem.FieldValue = 1;
            _f7Parameter.ConditionList.Add(conditonItem);
        }
    }
}
