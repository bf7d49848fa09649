/*
 * Reverts a rank change: either restores an employee's grade in hm_em_workinfo and sets the
 * HR_Wf_biz_RankChangeInfo record's Fisvalidstatus to 2, or only sets that status. It also deletes
 * the scheduled RankChangeHandler job queued for an employee on a given date.
 */
using Kingdee.ERP.HRMS.Data;
using System;
using Kingdee.BOS;
using Kingdee.BOS.SystemFramework;


namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    ///职务变动撤销数据层
    /// </summary>
    public class RankChangeWithdrawDB
    {
        /// <summary>
        /// 撤销职务变动审核
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Em_id"></param>
        public void UndoRankChange(Guid id, Guid Em_id, Guid gradeId)
        {
            // Both UPDATE statements share one command text, so a single call restores the grade
            // and marks the record; the parameters are passed in the same order as the ? marks
            // they fill.
            string sql =
				@"UPDATE hm_em_workinfo SET gradeid=? WHERE em_id=?
						   UPDATE HR_Wf_biz_RankChangeInfo SET Fisvalidstatus=2 WHERE id=?";

            DbUtils.RunCommand(sql,
                DbUtils.MakeGuidInParam("GradeID", gradeId),
                DbUtils.MakeGuidInParam("EM_ID", Em_id),
                DbUtils.MakeGuidInParam("ID", id)
            );
        }

        /// <summary>
        /// 使职务变动失效  等级外的原因暂时保留 故将语句分开
        /// </summary>
        /// <param name="id"></param>
        public void UndoRankChange(Guid id)
        {
            // Touches only the status column and leaves hm_em_workinfo unchanged.
            string sql =
                @"UPDATE HR_Wf_biz_RankChangeInfo SET Fisvalidstatus=2 WHERE id=?";

            DbUtils.RunCommand(sql,
                DbUtils.MakeGuidInParam("ID", id)
            );
        }

        /// <summary>
        /// 删除相关的定时任务
        /// </summary>
        /// <param name="em_id"></param>
        /// <param name="validDate"></param>
        public void DeleteJob(Guid em_id, DateTime validDate)
        {
            // A job matches on its fixed TaskName, on Args containing the text of em_id, and on
            // StartAtTime equal to validDate.ToShortDateString(), which uses the current culture's
            // date format.
            string sql = @"DELETE FROM HRMS_JobSchedulers
                    WHERE TaskName = 'Kingdee.ERP.HRMS.Base.Workflow.RankChangeHandler,WorkflowBF'
                    AND Args Like '%" + em_id + @"%'
                    AND StartAtTime = '" + validDate.ToShortDateString() + "'";


            DbUtils.RunCommand(sql);

        }
    }
}
