using System;
using System.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 职员流程状态（HM_Employees.ProcessStatus；1 入职手续审批中，同 Web 的职员删除页）
    /// </summary>
    public enum EmpProcessStatus
    {
        Normal = 0,
        InEntryApproving = 1
    }

    /// <summary>
    /// 职员任职信息（HM_EM_WorkInfo）的维护：从职员行取任职信息、新增和修改时的检查、保存（EmployeeWorkInfoDB）。
    /// </summary>
    public class EmployeeWorkInfoMaintain
    {
        /// <summary>
        /// 新职员行的任职信息：列名同 HM_EM_WorkInfo（Type_, EnterDate, InDueDate, ProbationTerm, InPositionDate, EnterGroupDate,
        /// EnterDeptDate, GradeID）；没有的取默认（类别 1，推断：同库中缺省）
        /// </summary>
        public EmployeeWorkInfo GetEmployeeWorkInfo(DataRow empRow)
        {
            EmployeeWorkInfo workInfo = new EmployeeWorkInfo();
            workInfo.EmpType = 1;
            workInfo.EmpID = empRow.Table.Columns.Contains("EM_ID") && empRow["EM_ID"] != DBNull.Value ? new Guid(empRow["EM_ID"].ToString()) : Guid.Empty;
            return GetEmployeeWorkInfo(workInfo, empRow);
        }

        /// <summary>
        /// 职员已有的任职信息；没有时为 null
        /// </summary>
        public EmployeeWorkInfo GetEmployeeWorkInfo(Guid empID)
        {
            return new EmployeeWorkInfoDB().GetEmployeeWorkInfo(empID);
        }

        /// <summary>
        /// 用职员行中带有的列改任职信息
        /// </summary>
        public EmployeeWorkInfo GetEmployeeWorkInfo(EmployeeWorkInfo workInfo, DataRow empRow)
        {
            DataColumnCollection columns = empRow.Table.Columns;
            if (columns.Contains("Type_") && empRow["Type_"] != DBNull.Value)
            {
                workInfo.EmpType = int.Parse(empRow["Type_"].ToString());
            }
            if (columns.Contains("ProbationTerm") && empRow["ProbationTerm"] != DBNull.Value)
            {
                workInfo.ProbationTerm = int.Parse(empRow["ProbationTerm"].ToString());
            }
            if (columns.Contains("GradeID") && empRow["GradeID"] != DBNull.Value)
            {
                workInfo.GradeID = new Guid(empRow["GradeID"].ToString());
            }
            workInfo.EnterDate = GetDate(empRow, "EnterDate", workInfo.EnterDate);
            workInfo.IndueDate = GetDate(empRow, "InDueDate", workInfo.IndueDate);
            workInfo.InPositionDate = GetDate(empRow, "InPositionDate", workInfo.InPositionDate);
            workInfo.EnterGroupDate = GetDate(empRow, "EnterGroupDate", workInfo.EnterGroupDate);
            workInfo.EnterDeptDate = GetDate(empRow, "EnterDeptDate", workInfo.EnterDeptDate);
            return workInfo;
        }

        private static DateTime GetDate(DataRow row, string column, DateTime defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            return row[column] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(row[column].ToString());
        }

        public bool IsExistWorkInfo(Guid empID)
        {
            return new EmployeeWorkInfoDB().IsExistWorkInfo(empID);
        }

        /// <summary>
        /// 新增任职信息和其主任职职位
        /// </summary>
        public void Create(Employee empInfo, Guid positionID)
        {
            empInfo.EmpWorkInfo.EmpID = empInfo.EM_ID;
            new EmployeeWorkInfoDB().Create(empInfo.EmpWorkInfo, positionID);
        }

        public void Update(Employee empInfo)
        {
            if (empInfo.EmpWorkInfo != null)
            {
                empInfo.EmpWorkInfo.EmpID = empInfo.EM_ID;
                new EmployeeWorkInfoDB().Update(empInfo.EmpWorkInfo);
            }
        }

        /// <summary>
        /// 新增时的检查（推断：没有文件给出规则，取数据层已有的）：职位须存在；计入编制的职员类别（HM_EM_WorkType.InPositionNumber 为 1）进入不允许超编的职位时，
        /// 职位的编制数（ORG_Position.Number_，大于 0 时）不能已被计入编制的职员占满；入职日期不能早于出生日期。通过时为空串。
        /// </summary>
        public string ValidateInsert(EmployeeWorkInfo workInfo, Guid positionID, DateTime birthday)
        {
            string result = ValidateUpdate(workInfo, positionID, birthday);
            if (result.Length > 0 || positionID == Guid.Empty)
            {
                return result;
            }
            if (!new PositionMaintainDB().IsAllowExceed(positionID) && Convert.ToInt32(DbUtils.ExecuteScalar(
                "SELECT COUNT(*) FROM HM_EM_WorkType WHERE ID=@empType AND InPositionNumber=1", DbUtils.MakeInt32InParam("@empType", workInfo.EmpType))) > 0)
            {
                object number = DbUtils.ExecuteScalar("SELECT Number_ FROM ORG_Position WHERE ID=@positionID", DbUtils.MakeGuidInParam("@positionID", positionID));
                int limit = number == null || number == DBNull.Value ? 0 : Convert.ToInt32(number);
                int count = Convert.ToInt32(DbUtils.ExecuteScalar("SELECT COUNT(*) FROM ORG_Position_Employee PE INNER JOIN HM_Em_WorkInfo W ON W.EM_ID=PE.EmID"
                    + " INNER JOIN HM_EM_WorkType T ON T.ID=W.Type_ WHERE PE.PositionID=@positionID AND T.InPositionNumber=1", DbUtils.MakeGuidInParam("@positionID", positionID)));
                if (limit > 0 && count >= limit)
                {
                    return string.Format("职位的编制（{0}人）已满，不能再加入职员！", limit);
                }
            }
            return "";
        }

        /// <summary>
        /// 修改时的检查：职位须存在，入职日期不能早于出生日期。通过时为空串。
        /// </summary>
        public string ValidateUpdate(EmployeeWorkInfo workInfo, Guid positionID, DateTime birthday)
        {
            if (positionID != Guid.Empty && new PositionMaintainDB().GetPositionInfo(positionID) == null)
            {
                return "职位不存在，请重新选择！";
            }
            if (workInfo != null && birthday != DateTime.MinValue && workInfo.EnterDate != DateTime.MinValue && workInfo.EnterDate < birthday)
            {
                return "入职日期不能早于出生日期！";
            }
            return "";
        }
    }
}
