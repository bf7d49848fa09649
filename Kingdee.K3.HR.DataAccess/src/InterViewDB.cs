using System;
using System.Data;

using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.DataAccess
{
	/// <summary>
	/// Moves interview records through their recruitment statuses.
	/// </summary>
	public class InterViewDB
	{
		/// <summary>
		/// 更新状态
		/// </summary>
		/// <param name="interViewID"></param>
		/// <param name="status"></param>
		public void UpdateStatus(Guid interViewID, int status)
		{
            //如果确认录用，则要检查当前的应聘人的其他未筛选的应聘职位是否已经被确认录用了

            if (status == 4)
            {
                // This throws before the update when the applicant has another application in a
                // blocking status, so the status write never runs.
                this.CanBeViewed(interViewID);
            }
			string sql = "Update REC_InterView set Status=@status where ID=@interViewID";
			DbUtils.ExecuteScalar(sql,
				DbUtils.MakeInt32InParam("@status", status),
				DbUtils.MakeGuidInParam("@interViewID", interViewID));

		}
		/// <summary>
		/// 更新状态，更新当前应聘人的没有筛选的应聘职位为不予受理
		/// </summary>
		/// <param name="applicantID"></param>
		public void UpdateStatus(Guid applicantID)
		{
			// Every status 11 row of the applicant is moved to 10 in one statement; rows in other
			// statuses are not touched.
			string sql = "Update REC_InterView set Status=10 where Status =11 and ApplicantID=@applicantID";
			DbUtils.ExecuteScalar(sql,
				DbUtils.MakeGuidInParam("@applicantID", applicantID));

		}
        /// <summary>
        /// 进入面试状态之前验证当前应聘人员应聘的职位已存在已确认录用的职位
        /// </summary>
        /// <param name="interViewID"></param>
        private void CanBeViewed(Guid interViewID)
        {
            // The subquery finds the applicant from the interview ID. The interview being
            // confirmed is left out of the searched set.
            string sql = @"select top 1 1 
							from REC_InterView 
							where Status in (4,6,8,9,10,11) and ApplicantID in 
								(select ApplicantID from REC_InterView where ID=@interViewID) and ID<>@interViewID";
            DataTable dt = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@interViewID", interViewID));
            if (dt.Rows.Count == 1)
            {
                // Any matching row makes the confirmation fail with a localized message.
                throw new Exception( ResManager.LoadKDString("当前应聘人有另外的应聘职位正处于面试流程中或已录用，不能再进行职位的应聘，面试确认失败！","005035014985", ResourceProxy.Language, SubSystemType.HR ));

            }

         

        }
	}
}
