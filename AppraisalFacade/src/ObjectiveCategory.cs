using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 目标的类别：即目标所归的指标类别（AP_KPICategory；给定 SQL 以视图 AP_Objective_Category 读它）。
    /// </summary>
    public class ObjectiveCategory
    {
        private readonly KPICategory _category;

        private ObjectiveCategory(KPICategory category)
        {
            _category = category;
        }

        /// <summary>
        /// 按类别 ID 取；不存在时为 null。
        /// </summary>
        public static ObjectiveCategory GetObjectiveCategory(Guid id)
        {
            KPICategory category = KPICategory.GetKPICategory(id);
            return category == null ? null : new ObjectiveCategory(category);
        }

        public Guid Id
        {
            get { return _category.ID; }
        }

        public string Name
        {
            get { return _category.Name; }
        }

        /// <summary>
        /// 员工可选的目标类别（SelectObjectiveCategory）：员工所在评价分组用到的指标类别（ObjectiveCategory 的 ArrayList，按编码）。
        /// </summary>
        public static ArrayList GetObjectiveCategoryList(Guid employeeId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ObjectiveListDB.GetCategoriesOfPerformer(employeeId).Rows)
            {
                list.Add(GetObjectiveCategory(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        /// <summary>
        /// HR 维护的目标类别（ObjectiveCategoryList）：全部指标类别，按编码。类别不属于组织单元，
        /// 故权限范围（单元编码）不限定类别。
        /// </summary>
        public static ArrayList GetObjectiveCategoryListByHr(string[] rangeCodes)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in KPICategoryDB.GetAll().Rows)
            {
                list.Add(GetObjectiveCategory(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }
    }

    public partial class Objective
    {
        /// <summary>
        /// 目标的类别；未归类时为 null。
        /// </summary>
        public ObjectiveCategory ObjectiveCategory
        {
            get { return ObjectiveCategory.GetObjectiveCategory(ObjectiveCategoryID); }
        }

        /// <summary>
        /// 目标是否已考核（已考核的目标不能删除、修改）。
        /// </summary>
        public bool IsAppraisal
        {
            get { return DbUtils.GetBooleanValue(_row["IsAppraisal"], false); }
        }

        /// <summary>
        /// 考核对象；员工不存在时为 null。
        /// </summary>
        public Employee Performer
        {
            get { return Employee.GetEmployee(performerID); }
        }

        /// <summary>
        /// 制定人；员工不存在时为 null。
        /// </summary>
        public Employee Creator
        {
            get { return Employee.GetEmployee(DbUtils.GetGuidValue(_row["CreatorID"])); }
        }

        /// <summary>
        /// 目标的必要程度名称；未设时为空串。
        /// </summary>
        public string EssentialityName
        {
            get
            {
                Guid id = DbUtils.GetGuidValue(_row["EssentialityId"]);
                return id == Guid.Empty ? string.Empty : new Essentiality(id).Name;
            }
        }
    }
}
