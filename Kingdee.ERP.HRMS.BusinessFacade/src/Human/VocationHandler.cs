using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 请假业务（处理程序 11，推断）的数据处理程序：请假记录为 Wf_biz_ConfirmVacationInfo（请假类型 HRMS_VocationTypes）。
    /// 流程通过时请假记为已确认的请假（ID 为业务对象ID，请假类型按名称取；推断：通过即确认，如人事单据）。
    /// </summary>
    public class VocationHandler : BizInfoHandler
    {
        public VocationHandler(Service service)
            : base(service)
        {
        }

        public override void Handle(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            Confirm(data, bizObjId);
            base.Handle(instance, data, bizObjId);
        }

        public override void Handle(ProcessInstance instance, IProcessData data, string operatorAccount)
        {
            Confirm(data, instance.Id);
            base.Handle(instance, data, operatorAccount);
        }

        /// <summary>所确认的请假记录的ID</summary>
        protected virtual Guid VacationId(IProcessData data, Guid bizObjId)
        {
            return bizObjId;
        }

        private void Confirm(IProcessData data, Guid bizObjId)
        {
            Guid id = VacationId(data, bizObjId);
            string type = data.GetValue(GetKeyData(data.ProcessId, "请假类型"));
            DbUtils.RunCommand("INSERT INTO Wf_biz_ConfirmVacationInfo (ID) SELECT ? WHERE NOT EXISTS (SELECT 1 FROM Wf_biz_ConfirmVacationInfo WHERE ID = ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("ID2", id));
            DbUtils.RunCommand(@"UPDATE Wf_biz_ConfirmVacationInfo SET EM_ID = ?, OrgUnitID = ?, PositionID = ?, VacationType = ?,
                    VocationTypeID = (SELECT VocationTypeID FROM HRMS_VocationTypes WHERE Name = ?), BeginTime = ?, EndTime = ?, VacationInterval = ?
                    WHERE ID = ?",
                DbUtils.MakeGuidInParam("EM_ID", data.GetID(GetKeyData(data.ProcessId, "姓名"))),
                DbUtils.MakeGuidInParam("OrgUnitID", data.GetID(GetKeyData(data.ProcessId, "部门"))),
                DbUtils.MakeGuidInParam("PositionID", data.GetID(GetKeyData(data.ProcessId, "职位"))),
                DbUtils.MakeNVarCharInParam("VacationType", type, 255), DbUtils.MakeNVarCharInParam("Name", type, 255),
                DbUtils.MakeDateTimeInParam("BeginTime", DateTime.Parse(data.GetValue(GetKeyData(data.ProcessId, "请假开始时间")))),
                DbUtils.MakeDateTimeInParam("EndTime", DateTime.Parse(data.GetValue(GetKeyData(data.ProcessId, "请假结束时间")))),
                DbUtils.MakeDecimalInParam("VacationInterval", decimal.Parse(data.GetValue(GetKeyData(data.ProcessId, "请假时间长度")))),
                DbUtils.MakeGuidInParam("ID", id));
        }

        /// <summary>
        /// 授权组织（组织编码以 permissionCode 之一开头）内、开始于 beginDate 与 endDate 之间的请假（销假页面）：
        /// ID, EM_ID, EmplyeeName, OrgUnitID, OrgUnitName, PositionID, PositionName, VacationType（类型名称）,
        /// BeginTime, EndTime, VacationInterval；日期为空时不限
        /// </summary>
        public static DataTable GetAnnualVacationList(string[] permissionCode, string beginDate, string endDate)
        {
            ArrayList prams = new ArrayList();
            string sql = @"SELECT V.ID, V.EM_ID, E.Name AS EmplyeeName, V.OrgUnitID, U.Name AS OrgUnitName,
                    V.PositionID, P.Name AS PositionName, T.Name AS VacationType, V.BeginTime, V.EndTime, V.VacationInterval
                FROM Wf_biz_ConfirmVacationInfo V LEFT JOIN HM_Employees E ON E.EM_ID = V.EM_ID
                LEFT JOIN ORG_Unit U ON U.ID = V.OrgUnitID LEFT JOIN ORG_Position P ON P.ID = V.PositionID
                LEFT JOIN HRMS_VocationTypes T ON T.VocationTypeID = V.VocationTypeID WHERE ";
            if (permissionCode == null || permissionCode.Length == 0)
            {
                sql += "1 = 2";
            }
            else
            {
                for (int i = 0; i < permissionCode.Length; i++)
                {
                    string code = permissionCode[i] == null ? "" : permissionCode[i];
                    sql += (i == 0 ? "(" : " OR ") + "U.Code LIKE ?";
                    prams.Add(DbUtils.MakeNVarCharInParam("Code" + i, code + "%", code.Length + 1));
                }
                sql += ")";
            }
            if (beginDate != null && beginDate.Trim().Length > 0)
            {
                sql += " AND V.BeginTime >= ?";
                prams.Add(DbUtils.MakeDateTimeInParam("BeginDate", DateTime.Parse(beginDate).Date));
            }
            if (endDate != null && endDate.Trim().Length > 0)
            {
                sql += " AND V.BeginTime < ?";
                prams.Add(DbUtils.MakeDateTimeInParam("EndDate", DateTime.Parse(endDate).Date.AddDays(1)));
            }
            DataTable dt;
            DbUtils.RunSelectCommand(sql + " ORDER BY U.Code, E.Name, V.BeginTime", out dt,
                (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
            return dt;
        }
    }

    /// <summary>
    /// 销假（请假确认）业务（处理程序 13，推断）的数据处理程序：发起流程的页面把所销的请假记录 ID 作为临时值交给流程；
    /// 流程通过时该请假记录记为所销的类型、起止时间与时长（推断）。
    /// </summary>
    public class VocationConfirmHandler : VocationHandler
    {
        /// <summary>流程数据中所销请假记录 ID 的临时值名称</summary>
        public const string VacationInfoIDName = "VacationInfoID";

        public VocationConfirmHandler(Service service)
            : base(service)
        {
        }

        protected override Guid VacationId(IProcessData data, Guid bizObjId)
        {
            return new Guid(data.GetTempValue(VacationInfoIDName));
        }
    }
}
