/*
 * Gives access to one evaluation period identified only by its ID. The object keeps no other
 * state: every property read or write creates a fresh EvaluationPeriodDBInfo or
 * EvaluationPeriodDBUpdate and goes to the database. Start and alert times are stored as day
 * offsets from the linked target period's end time, so their getters load the TargetPeriod first.
 * Reading or writing StartTime also recomputes the Status from today's date and saves it. The
 * static helpers replace or clear workflow IDs in bulk across all periods that hold them.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessRules;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// EvaluationPeriod 的摘要说明。
	/// </summary>
	public class EvaluationPeriod
	{
        /// <summary>
        /// EvaluationPeriod Object primary code.
        /// </summary>
        private Guid m_id;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">Guid Type</param>
        public EvaluationPeriod(Guid id)
        {
            // No existence check is made here, so an unknown ID only shows up when a property
            // queries the database.
            this.m_id = id;
        }

        #region Properties
        /// <summary>
        /// 获得该对象的id值
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// 目标期间
        /// </summary>
        public TargetPeriod TargetPeriod
        {
            get
            {
                EvaluationPeriodDBInfo evaluationPeriodDB = new EvaluationPeriodDBInfo();
				// Looks up the target period ID, then loads that target period. Each access
				// repeats both queries.
				return TargetPeriod.GetTargetPeriod(evaluationPeriodDB.GetTargetPeriodID(m_id));
			}
		}

		/// <summary>
		/// 获取员工的这次考核情况
		/// </summary>
		/// <param name="empid"></param>
		/// <returns></returns>
		public Evaluation Eval(Guid empid)
		{
			// Delegates to Evaluation.GetEvaluation with the employee first and this period's ID
			// second.
			return Evaluation.GetEvaluation(empid, m_id);
		}

		/// <summary>
		/// 工作流ID
		/// </summary>
		public Guid FlowID
		{
            get
            {
                Guid id;
                EvaluationPeriodDBInfo evaluationPeriodDB = new EvaluationPeriodDBInfo();
                id = evaluationPeriodDB.GetFlowID(m_id);
                return id;
            }
            set
            {
                EvaluationPeriodDBUpdate evaluationPeriodDBUpdate = new EvaluationPeriodDBUpdate();
                // Makes the same database write as SetProcessId, so the two are interchangeable.
                evaluationPeriodDBUpdate.SetFlow(this.m_id, value);
            }
		}

        /// <summary>
        /// 设置工作流ID
        /// </summary>
        /// <param name="processId"></param>
        public void SetProcessId(Guid processId)
        {
            EvaluationPeriodDBUpdate evalDBUpdate = new EvaluationPeriodDBUpdate();
            evalDBUpdate.SetFlow(this.m_id, processId);
        }
        /// <summary>
        /// 获得工作流ID
        /// </summary>
        /// <returns></returns>
        public Guid GetProcessId()
        {
            EvaluationPeriodDBInfo evalDBInfo = new EvaluationPeriodDBInfo();
            return evalDBInfo.GetFlowID(m_id);
        }
        /// <summary>
        /// 是否已设置工作流的显示标记
        /// </summary>
        public string strHasFlow
        {
            get
            {
                // Guid.Empty marks a period with no workflow, and each read queries FlowID again.
                // The result is a ready-made HTML fragment for display.
                if (this.FlowID == Guid.Empty)
                {
                    return "<font color=blue size=1><b>╳</b></font>";
                }
                
                return "<font color=red><b>√</b></font>";
            }
        }

        /// <summary>
        /// 开始天数﹣系统日期
        /// </summary>
        public int BaseLine
        {
            get
            {
                EvaluationPeriodDBInfo evaluationPeriodDB = new EvaluationPeriodDBInfo();
                return evaluationPeriodDB.GetBaseLine(m_id);
            }
        }

		/// <summary>
		/// 开始时间
		/// </summary>
		public DateTime StartTime
		{
            get
            {
                // Start equals the target end plus BaseLine days. For example, a BaseLine of 5
                // puts the start five days after the target end, and a negative BaseLine puts it
                // before.
                DateTime startTime = this.TargetPeriod.EndTime.AddDays(BaseLine);
                // This getter has a side effect: it recalculates Status against today and writes
                // it back, leaving Completed unchanged.
                this.Status = GetStatus(startTime, this.Status);
                return startTime;
            }
			set
			{
                // ts.Days keeps whole days only, truncating toward zero. A value 2.5 days after
                // the end stores 2, and one 1.5 days before stores -1.
                TimeSpan ts = value - this.TargetPeriod.EndTime;
                EvaluationPeriodDBUpdate evaluationPeriodDBUpdate = new EvaluationPeriodDBUpdate();
                // Both the absolute start and the day offset are stored, but the getter rebuilds
                // the start from the offset and the target end only.
                evaluationPeriodDBUpdate.SetStartTime(this.m_id, value);
                evaluationPeriodDBUpdate.SetBaseLine(this.m_id, ts.Days);
                // Uses the one-argument GetStatus, so a Completed period becomes Running or
                // Deactivate here, unlike in the getter.
                this.Status = GetStatus(value);
            }
		}

        /// <summary>
        /// 操作开始时间
        /// </summary>
        public DateTime StartTimeSet
        {
            set
            {
                EvaluationPeriodDBUpdate evaluationPeriodDBUpdate = new EvaluationPeriodDBUpdate();
                // Writes only the absolute start time. BaseLine and Status are left as they are,
                // so StartTime still reads from the old offset.
                evaluationPeriodDBUpdate.SetStartTime(m_id, value);
            }
        }

        /// <summary>
        /// 预警天数
        /// </summary>
        public int AlertLine
        {
            get
            {
                EvaluationPeriodDBInfo evaluationPeriodDB = new EvaluationPeriodDBInfo();
                return evaluationPeriodDB.GetAlertLine(m_id);
            }
        }

        /// <summary>
        /// 预警时间
        /// </summary>
        public DateTime AlertTime
        {
            get
            {
                // Computed like StartTime, as target end plus AlertLine days, but with no status
                // update.
                return this.TargetPeriod.EndTime.AddDays(AlertLine);
            }
            set
            {
                // The difference is taken from the target end and is stored as the new AlertLine.
                TimeSpan ts = value - this.TargetPeriod.EndTime;
                EvaluationPeriodDBUpdate evaluationPeriodDBUpdate = new EvaluationPeriodDBUpdate();
                evaluationPeriodDBUpdate.SetAlertLine(this.m_id, ts.Days);
            }
        }

        /// <summary>
        /// 考核方式
        /// </summary>
        public CheckMode CheckMode
        {
            get
            {
                EvaluationPeriodDBInfo evaluationPeriodDB = new EvaluationPeriodDBInfo();
                // Enum.ToObject does not validate, so a stored number with no CheckMode member
                // comes back as an unnamed value instead of an error.
                return (CheckMode)Enum.ToObject(typeof(CheckMode), evaluationPeriodDB.GetCheckMode(m_id));
            }
            set
            {
                EvaluationPeriodDBUpdate evaluationPeriodDBUpdate = new EvaluationPeriodDBUpdate();
                // The value is stored as a short, so CheckMode values must fit in Int16.
                evaluationPeriodDBUpdate.SetCheckMode(this.m_id, (short)value);
            }
        }
        /// <summary>
        /// 考核期间
        /// </summary>
        public string CheckPeriod
        {
            get
            {
                string ret;
                DateTime startTime = this.TargetPeriod.StartTime;
                DateTime endTime = this.TargetPeriod.EndTime;
                // Produces "[year.month.day--year.month.day]" with no zero padding, so month 3,
                // day 7 prints as 3.7.
                ret = "[" + startTime.Year.ToString() + "." + startTime.Month.ToString() + "." + startTime.Day.ToString() + "--";
                ret += endTime.Year.ToString() + "." + endTime.Month.ToString() + "." + endTime.Day.ToString() + "]";

                return ret;
            }
        }

        /// <summary>
        /// 考核状态
        /// </summary>
        public Status Status
        {
            get
            {
                EvaluationPeriodDBInfo evaluationPeriodDB = new EvaluationPeriodDBInfo();
                // Same unvalidated number-to-enum conversion as CheckMode.
                return (Status)Enum.ToObject(typeof(Status), evaluationPeriodDB.GetStatus(m_id));
            }
			set
			{
                EvaluationPeriodDBUpdate evaluationPeriodDBUpdate = new EvaluationPeriodDBUpdate();
                evaluationPeriodDBUpdate.SetStatus(this.m_id, (short)value);
			}
		}

        #endregion

        #region Static Methods

        /// <summary>
        /// 获得一个指定的EvaluationPeriod对象的实例
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>EvaluationPeriod对象的实例</returns>
        public static EvaluationPeriod GetEvaluationPeriod(Guid id)
        {
            return new EvaluationPeriod(id);
        }

        /// <summary>
        /// 批量重新设置工作流ID
        /// </summary>
        /// <param name="oldProcessIds">旧的工作流IDs</param>
        /// <param name="newProcessId">新的工作流ID</param>
        public static void SetProcess(Guid[] oldProcessIds, Guid newProcessId)
        {
            System.Text.StringBuilder ids = new System.Text.StringBuilder();
            // Joins the IDs as single-quoted strings separated by commas, so two IDs give
            // 'id1','id2'. That text then replaces the @ID token inside the IN list.
            foreach (Guid id in oldProcessIds)
            {
                if (ids.Length > 0)
                {
                    ids.Append(",");
                }

                ids.Append("'" + id.ToString() + "'");
            }

            string sql = @"
					UPDATE BM_EvatePeriod
						SET FlowID = ?
							WHERE FlowID IN (@ID)
					";
            sql = sql.Replace("@ID", ids.ToString());
            DbUpdate du = new DbUpdate();
            // The new workflow ID is sent as a parameter, while the old IDs are written into the
            // SQL text itself.
            du.RunCommand(sql, DbUtils.MakeGuidInParam("@ProcessId", newProcessId));
        }

        /// <summary>
        /// 批量清空工作流ID
        /// </summary>
        /// <param name="processIds">工作流IDs</param>
        public static void SetProcessNull(Guid[] processIds)
        {
            System.Text.StringBuilder ids = new System.Text.StringBuilder();
            foreach (Guid id in processIds)
            {
                if (ids.Length > 0)
                {
                    ids.Append(",");
                }

                ids.Append("'" + id.ToString() + "'");
            }

            string sql = @"
					UPDATE BM_EvatePeriod
						SET FlowID = NULL
							WHERE FlowID IN (@ID)
					";
            sql = sql.Replace("@ID", ids.ToString());
            DbUpdate du = new DbUpdate();
            // No parameters are needed, because the new value is the literal NULL.
            du.RunCommand(sql);
        }
        #endregion

        #region Privates

        /// <summary>
        /// Calc status.
        /// </summary>
        /// <returns></returns>
        public static Status GetStatus(DateTime starttime)
        {
            // Compares calendar dates only, so a start of today gives Running and a start of
            // tomorrow gives Deactivate.
            if (DateTime.Now.Date < starttime.Date)
            {
                return Status.Deactivate;
            }

            return Status.Running;
        }

        public static Status GetStatus(DateTime starttime, Status status)
        {
            // A completed period keeps Completed whatever its start date. Any other status falls
            // through to the same date rule as the one-argument overload.
            if (status == Status.Completed)
                return status;

            if (DateTime.Now.Date < starttime.Date)
            {
                return Status.Deactivate;
            }

            return Status.Running;
        }


        #endregion
	}
}
