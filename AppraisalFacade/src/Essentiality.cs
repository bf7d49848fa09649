using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 必要程度（AP_Essentiality）：分组下的一级，Value 为其分值；方案使用必要程度时，
    /// 指标和目标的权重按必要程度分值在类别中所占的比例算出（PeriodKPI.SetKpiWeight）。
    /// </summary>
    public class Essentiality
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的必要程度（设好 ID 与属性后 Save）。
        /// </summary>
        public Essentiality()
        {
            _entity = EntityRow.New(EssentialityDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public Essentiality(Guid id)
        {
            _entity = EntityRow.Load(EssentialityDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public Guid GroupId
        {
            get { return DbUtils.GetGuidValue(Row["GroupId"]); }
            set { Row["GroupId"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
            set { Row["Name"] = value; }
        }

        /// <summary>
        /// 排序号。
        /// </summary>
        public string Code
        {
            get { return DbUtils.GetStringValue(Row["Code"]); }
            set { Row["Code"] = value; }
        }

        public int Value
        {
            get { return DbUtils.GetInt32Value(Row["Value"], 0); }
            set { Row["Value"] = value; }
        }

        public string Description
        {
            get { return DbUtils.GetStringValue(Row["Description"]); }
            set { Row["Description"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        public void Delete()
        {
            EssentialityDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// 分组下的必要程度（ID、Name、Code、Value（又作 FValue）、Description），按排序号。
        /// </summary>
        public static DataTable List(Guid groupId)
        {
            return EssentialityDB.GetByGroup(groupId);
        }

        public static bool Exist(string fieldName, object value)
        {
            return EssentialityDB.Instance.Exist(fieldName, value);
        }

        /// <summary>
        /// 是否有周期指标或目标引用了该必要程度。
        /// </summary>
        public static bool IsExistRef(Guid id)
        {
            return PeriodKPIDB.Instance.Exist("EssentialityID", id) || ObjectiveDB.Instance.Exist("EssentialityId", id);
        }

        #endregion
    }

    /// <summary>
    /// 必要程度的集合：由 Essentiality.List 的行（ID 列）构造，依次为其 Essentiality。
    /// </summary>
    public class EssentialityCollection : System.Collections.CollectionBase
    {
        public EssentialityCollection(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                InnerList.Add(new Essentiality(DbUtils.GetGuidValue(row["ID"])));
            }
        }

        public Essentiality this[int index]
        {
            get { return (Essentiality)InnerList[index]; }
        }
    }

    /// <summary>
    /// 必要程度分组（AP_EssentialityGroup）：方案选用一个分组（Solution.EssentialityGroupId）；IsDefault 1 为默认分组。
    /// </summary>
    public class EssentialityGroup
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        public EssentialityGroup()
        {
            _entity = EntityRow.New(EssentialityGroupDB.Instance);
        }

        public EssentialityGroup(Guid id)
        {
            _entity = EntityRow.Load(EssentialityGroupDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
            set { Row["ID"] = value; }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
            set { Row["Name"] = value; }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["Code"]); }
            set { Row["Code"] = value; }
        }

        public int IsDefault
        {
            get { return DbUtils.GetInt32Value(Row["IsDefault"], 0); }
            set { Row["IsDefault"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        public void Delete()
        {
            EssentialityGroupDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// 全部分组（ID、Name、Code、IsDefault），按排序号。
        /// </summary>
        public static DataTable List()
        {
            return EssentialityGroupDB.GetAll();
        }

        public static bool Exist(string fieldName, object value)
        {
            return EssentialityGroupDB.Instance.Exist(fieldName, value);
        }

        public static bool IsExistDefault()
        {
            return EssentialityGroupDB.Instance.Exist("IsDefault", 1);
        }

        public static bool IsExistEssentiality(Guid groupId)
        {
            return EssentialityDB.Instance.Exist("GroupId", groupId);
        }

        public static bool IsExistRefSolution(Guid groupId)
        {
            return SolutionDB.Instance.Exist("EssentialityGroupId", groupId);
        }

        #endregion
    }
}
