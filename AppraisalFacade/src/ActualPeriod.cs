using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 实际业绩的期间（AP_ActualPeriod）：实际业绩明细（AP_ActualDetail）按期间录入。
    /// </summary>
    public class ActualPeriod
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        private ActualPeriod(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按 ID 取；不存在时为 null。
        /// </summary>
        public static ActualPeriod GetActualPeriod(Guid id)
        {
            EntityRow entity = EntityRow.Find(ActualPeriodDB.Instance, id);
            return entity == null ? null : new ActualPeriod(entity);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
        }

        public DateTime ValidFrom
        {
            get { return DbUtils.GetDateTimeValue(Row["ValidFrom"], DateTime.MinValue); }
        }

        public DateTime ValidTo
        {
            get { return DbUtils.GetDateTimeValue(Row["ValidTo"], DateTime.MinValue); }
        }

        #endregion

        #region 方法

        public static void Insert(string name, DateTime validFrom, DateTime validTo)
        {
            EntityRow entity = EntityRow.New(ActualPeriodDB.Instance);
            entity.Row["ID"] = Guid.NewGuid();
            new ActualPeriod(entity).Update(name, validFrom, validTo);
        }

        public void Update(string name, DateTime validFrom, DateTime validTo)
        {
            Row["Name"] = name;
            Row["ValidFrom"] = validFrom;
            Row["ValidTo"] = validTo;
            _entity.Save();
        }

        public void Drop()
        {
            ActualPeriodDB.Instance.Delete(Id.ToString());
        }

        public static bool IsExist(string name)
        {
            return ActualPeriodDB.Instance.Exist("Name", name);
        }

        /// <summary>
        /// 全部期间（ActualPeriod 的 ArrayList），按开始日期。
        /// </summary>
        public static ArrayList List()
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ActualPeriodDB.GetAll().Rows)
            {
                list.Add(GetActualPeriod(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        /// <summary>
        /// 公式中引用的期间的 ID（按公式中的写法，EditActualPeriod 以新期间替换它们）。
        /// refType、refSubType 为页面所传的引用方式（公式含 refObj 时 1、1，否则 0、0），期间都按 ID 在公式内容中查找。
        /// </summary>
        public static ArrayList GetAllPeriodID(Guid formulaId, int refType, int refSubType)
        {
            ArrayList ids = new ArrayList();
            Kingdee.ERP.HRMS.BusinessFacade.Library.Formula formula = Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.GetFormula(formulaId);
            string content = formula == null ? string.Empty : formula.Content ?? string.Empty;
            foreach (DataRow row in ActualPeriodDB.GetAll().Rows)
            {
                int index = content.IndexOf(DbUtils.GetGuidValue(row["ID"]).ToString(), StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                {
                    ids.Add(content.Substring(index, 36));
                }
            }
            return ids;
        }

        #endregion
    }

    /// <summary>
    /// 实际业绩明细（AP_ActualDetail：考核对象在某期间、某业务类别下的实际值，值列为登记的业绩项目字段）。
    /// </summary>
    public class ActualDetail
    {
        /// <summary>
        /// 期间是否已有实际业绩明细。
        /// </summary>
        public static bool IsExistData(Guid periodId)
        {
            return ActualPeriodDB.ExistDetail(periodId);
        }

        /// <summary>
        /// 删除一条实际业绩明细。
        /// </summary>
        public static void Drop(Guid id)
        {
            ActualPeriodDB.DropDetail(id);
        }

        /// <summary>
        /// 业务类别的业绩项目（未禁用的）的字段，明细表格按它们排列值列（列键为“字段$表”）。
        /// </summary>
        public static TableFieldCollection GetFields(Guid busiTypeId)
        {
            return ItemObj.GetAllField(busiTypeId, 0);
        }

        /// <summary>
        /// 选中的考核对象（ActualDetailAdd2，键 EM_ID）：examType 为 "1" 时为组织单元（Name、FullName、PrincipalName），
        /// 否则为员工（Name、PositionName、UnitName）。ids 以逗号分隔。
        /// </summary>
        public static DataTable GetSelectedEmployee(string ids, Guid periodId, string busiType, string examType)
        {
            return ActualDetailDB.GetObjects(StripQuotes(ids), examType == "1");
        }

        /// <summary>
        /// 新录入明细的空白表（ActualDetailAdd3）：每个选中的考核对象一行（EM_ID、name），
        /// 其后为页面给出的列（selectSql：“, '' as 列”…）。
        /// </summary>
        public static DataTable GetBlankTable(string empIds, string selectSql, string examType)
        {
            return ActualDetailDB.GetBlankTable(StripQuotes(empIds), selectSql, examType == "1");
        }

        /// <summary>
        /// 选中的明细（ActualDetailEdit）：ID、EM_ID、ActualPeriodID、对象的名称列、BusiTypeName、期间名称，
        /// 再按 fields 每个字段一列“字段$表”。
        /// </summary>
        public static DataTable GetDetailListForSysName(string selectedIds, string busiTypeId, int examType, TableFieldCollection fields)
        {
            string values = string.Empty;
            for (int i = 0; i < fields.Count; i++)
            {
                values += ", D." + fields[i].SysName + " AS \"" + fields[i].SysName + "$" + fields[i].Table.SysName + "\"";
            }
            string objectColumns = examType == 1
                ? "U.Name AS \"" + HRResource.GetResource("组织单元名称", "009036040842") + "\", U.FullName AS \"" + HRResource.GetResource("组织单元全称", "009036040860") + "\""
                : PositionOf("D.EmpID") + " AS \"" + HRResource.GetResource("职位", "009036039567") + "\", E.Name";
            return ActualDetailDB.GetDetails(StripQuotes(selectedIds), examType == 1,
                "D.ID, D.EmpID AS EM_ID, D.PeriodID AS ActualPeriodID, " + objectColumns + ", B.Name AS BusiTypeName, P.Name AS \""
                + HRResource.GetResource("期间名称", "009036040857") + "\"" + values);
        }

        /// <summary>
        /// 考核对象的全部明细（APDPeriodActualDetail 的报表，列名即表头）：ID、EM_ID、对象的列、期间名称与起止日期，
        /// 再每个业绩项目一列（列名为项目名称）。empIds 为带引号的 ID 串。
        /// </summary>
        public static DataTable GetDetailByPerformerId(string empIds, int examType)
        {
            string values = string.Empty;
            foreach (DataRow field in ActualDetailDB.GetItemFields().Rows)
            {
                values += ", D." + DbUtils.GetStringValue(field["SysName"]) + " AS \"" + DbUtils.GetStringValue(field["Name"]) + "\"";
            }
            string objectColumns = examType == 1
                ? "U.Name AS \"" + HRResource.GetResource("组织单元名称", "009036040842") + "\", U.FullName AS \"" + HRResource.GetResource("组织单元全名称", "009036040834")
                    + "\", " + PrincipalOf("U.ID") + " AS \"" + HRResource.GetResource("组织单元负责人", "009036040835") + "\""
                : UnitOf("D.EmpID") + " AS \"" + HRResource.GetResource("部门", "009036040129") + "\", " + PositionOf("D.EmpID") + " AS \""
                    + HRResource.GetResource("职位", "009036039567") + "\", E.Name AS \"" + HRResource.GetResource("姓名", "009036040054") + "\"";
            return ActualDetailDB.GetDetails(null, examType == 1,
                "D.ID, D.EmpID AS EM_ID, " + objectColumns + ", P.Name AS \"" + HRResource.GetResource("业务统计期间名称", "009036042955") + "\", P.ValidFrom AS \""
                + HRResource.GetResource("期间开始日期", "009036042958") + "\", P.ValidTo AS \"" + HRResource.GetResource("期间截止日期", "009036042959") + "\"" + values,
                StripQuotes(empIds));
        }

        // 员工主职位、其所在单元；单元负责职位上的员工。
        private static string PositionOf(string emId)
        {
            return "(SELECT MIN(OP.Name) FROM ORG_Position_Employee PE JOIN ORG_Position OP ON OP.ID = PE.PositionID WHERE PE.EmID = " + emId + " AND PE.IsPrimary = 1)";
        }

        private static string UnitOf(string emId)
        {
            return "(SELECT MIN(OU.Name) FROM ORG_Position_Employee PE JOIN ORG_Position OP ON OP.ID = PE.PositionID JOIN ORG_Unit OU ON OU.ID = OP.UnitID"
                + " WHERE PE.EmID = " + emId + " AND PE.IsPrimary = 1)";
        }

        private static string PrincipalOf(string unitId)
        {
            return "(SELECT MIN(PM.Name) FROM ORG_Position OP JOIN ORG_Position_Employee PE ON PE.PositionID = OP.ID JOIN HM_Employees PM ON PM.EM_ID = PE.EmID"
                + " WHERE OP.UnitID = " + unitId + " AND OP.IsPrincipal = 1 AND OP.IsDelete = 0)";
        }

        /// <summary>
        /// 选中的员工（以逗号分隔）中在期间 periodId、业务类别 busiTypeId 下已有明细的（Name）。
        /// </summary>
        public static DataTable CheckExistEmp(string fieldId, string employeeIds, string busiTypeId, string periodId)
        {
            return ActualDetailDB.GetExistingEmployees(StripQuotes(employeeIds), new Guid(busiTypeId), new Guid(periodId));
        }

        private static string StripQuotes(string ids)
        {
            return (ids ?? string.Empty).Replace("'", string.Empty);
        }
    }
}
