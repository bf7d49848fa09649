/*
 * Reverses an employee's onboarding records: one UndoIndue overload resets work info and deletes
 * the onboarding row, the other deletes only that row, and DeleteJob removes the matching
 * scheduled job. All SQL runs through DbUtils.RunCommand.
 */
using System;
using System.EnterpriseServices;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    public class IndueWithdrawDB
    {
        public IndueWithdrawDB()
        {

        }

        public void UndoIndue(Guid id, Guid Em_id, Guid gradeId)
        {
            string sql = @"UPDATE HM_Em_WorkInfo SET Type_=2,GradeID=? where EM_ID = ?
						   UPDATE HM_Employees SET IsDataChange=0 where EM_ID = ?
						   DELETE FROM Wf_biz_EmployeeIndueInfo WHERE ID=?";
			// Placeholders are positional, so the four parameters follow the order of the ? marks,
			// which is why EM_ID is passed twice, once per statement that uses it.
			System.Data.IDbDataParameter[] parms = new System.Data.IDbDataParameter[4];
            parms[0] = Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("GradeID", gradeId);
            parms[1] = Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("EM_ID", Em_id);
            parms[2] = Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("EM_ID", Em_id);
            parms[3] = Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("ID", id);
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(sql, parms);
        }

        public void UndoIndue(Guid id)
        {
			string sql = "DELETE FROM Wf_biz_EmployeeIndueInfo WHERE ID=?";
			System.Data.IDbDataParameter[] parms = new System.Data.IDbDataParameter[1];
			parms[0] = Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("ID", id);
			Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(sql, parms);
        }

        public void DeleteJob(Guid em_id, DateTime indueDate)
        {
            // A job matches when its Args contain the employee id as text and StartAtTime equals
            // indueDate in the current culture's short date format, so the stored value must use
            // that same format.
            string sql = @"DELETE FROM HRMS_JobSchedulers
                    WHERE TaskName = 'Kingdee.ERP.HRMS.Base.Workflow.EmployInDueHandler,WorkflowBF'
                    AND Args Like '%" + em_id.ToString() + @"%'
                    AND StartAtTime = '" + indueDate.ToShortDateString() + "'";
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(sql);
        }
    }
}
