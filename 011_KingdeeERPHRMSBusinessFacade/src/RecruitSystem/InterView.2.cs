namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
    using System;
    using System.Data;

    /// <summary>
    /// Handle over one interview record, keyed by the ID given at construction. It holds no field
    /// values: every property getter reads the database and every setter writes it straight away,
    /// so each access is its own round trip and nothing is batched or cached.
    /// </summary>
    public class InterView
    {
        private Guid m_id;

        public InterView(Guid ID)
        {
            this.m_id = ID;
        }

        /// <summary>
        /// Creates the interview row for the applicant and returns its new ID, which can then be
        /// passed to the constructor.
        /// </summary>
        public static Guid Create(Guid Applicant_ID)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            return update.Create(Applicant_ID);
        }

        public void Drop()
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.Drop(this.m_id);
        }

        /// <summary>
        /// Wraps the applicant IDs returned by the data layer in an ApplicantCollection.
        /// </summary>
        public static ApplicantCollection GetFinishedApplicant()
        {
            InterViewDBInfo info = new InterViewDBInfo();
            return new ApplicantCollection(info.GetFinishedAppIDS());
        }

        public static Guid GetInterView(Guid Applicant_ID)
        {
            InterViewDBInfo info = new InterViewDBInfo();
            return info.GetInterViewID(Applicant_ID);
        }

        /// <summary>
        /// Returns 0 when no row matches, so a missing interview reads the same as a stored result
        /// of 0. TOP 1 without ORDER BY means that if an applicant has several rows, which row's
        /// Result is returned is not fixed.
        /// </summary>
        public static int GetInterviewResult(Guid applicantId)
        {
            // The query uses a positional "?" placeholder, so the parameter name is only a label
            // and the order of the parameter array is what binds the value.
            string strSql = @"
							SELECT TOP 1 Result 
								from RC_InterviewDatas 
									where ApplicantID = ?
						";
            object obj2 = new DbInfo().RunScalarCommand(strSql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@ApplicantID", applicantId) });
            if (obj2 == null)
            {
                return 0;
            }
            return DbUtils.GetInt32Value(obj2);
        }

        /// <summary>
        /// Rows come back ordered by Sequence, so callers can read the flow steps in order without
        /// sorting.
        /// </summary>
        public static DataTable GetInterviewFlowDetail(Guid applicantId)
        {
            string strSql = @"
							SELECT * 
								FROM v_Rc_InterView
									where ApplicantID = ?
										ORDER BY Sequence ASC
						";
            DataTable table;
            new DbInfo().RunSelectCommand(strSql, out table, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@ApplicantID", applicantId) });
            return table;
        }

        /// <summary>
        /// If no row matches, the scalar result goes to DbUtils.GetStringValue unchecked, so the
        /// return value on a missing row is whatever that helper gives for null.
        /// </summary>
        public static string GetExamGrade(Guid procInstId)
        {
            string strSql = @"
							select Exam_Grade 
								from RC_InterviewDatas 
									where ProcInstID = ?
						";
            object obj2 = new DbInfo().RunScalarCommand(strSql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@ProcInstID", procInstId) });
            return DbUtils.GetStringValue(obj2);
        }

        /// <summary>
        /// Returns the RC_InterviewDatas row ID for a process instance; the result for a missing
        /// row depends on how DbUtils.GetGuidValue handles null.
        /// </summary>
        public static Guid GetInterViewDataID(Guid procInstId)
        {
            string strSql = @"
							SELECT ID  
								FROM RC_InterviewDatas
									where ProcInstID = ?
						";
            object obj2 = new DbInfo().RunScalarCommand(strSql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@ProcInstID", procInstId) });
            return DbUtils.GetGuidValue(obj2);
        }

        public static void UpdateInterviewGrade(string examGrade, Guid procInstId)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.UpdateInterviewGrade(examGrade, procInstId);
        }

        /// <summary>
        /// dataId is an RC_InterviewDatas ID, such as the one GetInterViewDataID returns. Together
        /// with nodeId it picks the score record to change.
        /// </summary>
        public static void UpdateInterviewScore(int examScore, Guid dataId, Guid nodeId)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.UpdateInterviewScore(examScore, dataId, nodeId);
        }

        public static void CreateInterviewScore(Guid dataId, Guid nodeId, Guid examinerId, string comment, int score, int sequence)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.CreateInterviewScore(dataId, nodeId, examinerId, comment, score, sequence);
        }

        /// <summary>
        /// Creates the first interview data row, linking the applicant, the HR employee and the
        /// process instance.
        /// </summary>
        public static void CreateInterviewInitData(Guid applicantId, Guid hrEmployeeId, Guid procInstId)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.CreateInterviewInitData(applicantId, hrEmployeeId, procInstId);
        }

        public static void UpdateInterviewResult(Guid applicantId, int result)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.UpdateInterviewResult(applicantId, result);
        }

        public DateTime InterViewTime
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetInterViewTime(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetInterViewTime(this.m_id, value);
            }
        }

        public string InterViewPlace
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetInterViewPlace(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetInterViewPlace(this.m_id, value);
            }
        }

        public string ContactPerson
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetContactPerson(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetContactPerson(this.m_id, value);
            }
        }

        public string ContactPhone
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetContactPhone(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetContactPhone(this.m_id, value);
            }
        }

        public int ConfirmStatus
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetConfirmStatus(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetConfirmStatus(this.m_id, value);
            }
        }

        public DateTime ReplyDeadline
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetReplyDeadline(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetReplyDeadline(this.m_id, value);
            }
        }

        public Guid ID
        {
            get
            {
                return this.m_id;
            }
        }

        /// <summary>
        /// Always returns the same fixed text and never reads the stored record.
        /// </summary>
        public string InterViewFlow
        {
            get
            {
                string str = "面试流程1";
                return str;
            }
        }

        public int InterViewResult
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetInterViewResult(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetInterViewResult(this.m_id, value);
            }
        }

        public int InterViewStatus
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetInterViewStatus(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetInterViewStatus(this.m_id, value);
            }
        }

        public string ReplyResult
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetReplyResult(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetReplyResult(this.m_id, value);
            }
        }

        public DateTime LatestWorkDate
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetLatestWorkDate(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetLatestWorkDate(this.m_id, value);
            }
        }

        public int LowestSalary
        {
            get
            {
                InterViewDBInfo info = new InterViewDBInfo();
                return info.GetLowestSalary(this.m_id);
            }
            set
            {
                InterViewDBUpdate update = new InterViewDBUpdate();
                update.SetLowestSalary(this.m_id, value);
            }
        }
    }
}
