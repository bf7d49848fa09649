/*
 * Configures an F7 lookup over one category of public codes in HR_Base_PublicCode, chosen by a
 * category type GUID. The constructor queries the category first and builds the F7Parameter from
 * the result. It switches to a tree layout when that data carries a ParentId column. Detail
 * queries go to HrBasePublicCodeDB with the caller's conditions only, and no permission fragment
 * is applied.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.Common.Model;
using System.Data;
using Kingdee.K3.HR.ServerCommon;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class F7PublicCode : F7Base 
    {
        /// <summary>
        /// Must be set before GetGroupData runs, since that query filters on it.
        /// </summary>
        protected Guid _businessTypeID = Guid.Empty;

        public F7PublicCode(Guid businessTypeID)
        {
            _businessTypeID = businessTypeID;
            DataTable  dt = GetGroupData();
            // An unknown category returns early and leaves _f7Parameter null, so GetF7Parameter
            // then returns null.
            if (dt.Rows.Count == 0)
            {
                return;
            }
            //F7参数
            _f7Parameter = new F7Parameter();
            DataRow dr = dt.Rows[0];
            // The first row's name labels the group pane.
            _f7Parameter.GroupTitle = dr["FName"].ToString();
            _f7Parameter.F7Title = ResManager.LoadKDString("F7{0}查询", "005036000001", SubSystemType.HR, "");

            //F7分组关键字段
            _f7Parameter.GroupKeyField = "FID";
            //F7分组父级关键字
            _f7Parameter.GroupParentField = "FID";
            //F7字段显示字段
            _f7Parameter.DisplayMember = "FName";
            //F7字段值字段
            _f7Parameter.ValueMember = "FID";
            //F7主关键字
            _f7Parameter.KeyFieldName = "FID";
            //F7所在表名
            _f7Parameter.TableName = "HR_Base_PublicCode";

            //分组字段显示属性
            _f7Parameter.GroupDisplayFields.Add(new F7FieldProject("FName", ResManager.LoadKDString("名称", "005036000009", SubSystemType.HR), 70));

            //详细字段显示属性
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("FNumber", ResManager.LoadKDString("代码", "005036000005", SubSystemType.HR), 80));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("FName", ResManager.LoadKDString("名称", "005036000009", SubSystemType.HR), 100));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("FEnum", ResManager.LoadKDString("枚举序号", "005036000018", SubSystemType.HR), 60));
            _f7Parameter.DetailDisplayFields.Add(new F7FieldProject("FRemark", ResManager.LoadKDString("备注", "005036000011", SubSystemType.HR), 120));

            //过滤条件
            F7FieldCondition condition = new F7FieldCondition("HR_Base_PublicCode", "FCategoryTypeID", "=", "string");
            // This FCategoryTypeID condition ties detail queries to the category given to the
            // constructor.
            condition.FieldValue = _businessTypeID;
            _f7Parameter.ConditionList.Add(condition);

            //判断是否是树形结构类型
            if (dt.Columns.Contains("ParentId"))
            {
                // Tree-shaped categories link rows through ParentId; without this column
                // GroupParentField stays equal to the key FID, giving a flat list.
                _f7Parameter.GroupParentField = "ParentId";
                //添加自动完成条件
                F7FieldCondition cond = new F7FieldCondition("HR_Base_Item", "FNumber", "like", "string");
                cond.GroupIndex = 1;    //仅树形结构，代码过滤条件针对分组
                _f7Parameter.ConditionList.Add(cond);
            }
            
        }
        #region F7服务方法
        /// <summary>
        /// 得到F7分组数据
        /// </summary>
        /// <returns></returns>
        public override DataTable GetGroupData()
        {
            HrBasePublicCodeDB dal = new HrBasePublicCodeDB();
            // Returns the category rows for _businessTypeID; the constructor reads Rows[0] of this
            // result and checks it for a ParentId column.
            return dal.GetPublicCodeCategoryTypeData(_businessTypeID);
        }

        /// <summary>
        /// 设置权限过滤条件
        /// </summary>
        public override void SetPermissionRight(string permissionRight)
        {
            // Only stores the filter; GetDetailData below never passes it on.
            _permissionRight = permissionRight ;
        }

        /// <summary>
        /// 根据ID获取分组Key
        /// </summary>
        /// <returns></returns>
        public override string GetGroupKeyValue(string id)
        {
            //返回KeyField 就行了
            return id; 
        }

        /// <summary>
        /// 得到F7详细数据
        /// </summary>
        /// <returns></returns>
        public override DataTable GetDetailData(List<F7FieldCondition> conditionList)
        {
            HrBasePublicCodeDB dal = new HrBasePublicCodeDB();
            // Only the condition list is passed, so no permission fragment applies to public
            // codes.
            return dal.GetPublicCodeData(conditionList);
        }

        #endregion
    }

}
