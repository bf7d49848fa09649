/*
 * Builds a dialog page for re-sending 360-degree appraisal questionnaires for one survey subject:
 * an employee, or an organisation unit when ExamType is 1. On first load, Page_Load checks the
 * EmpId and PeriodId query values and finds the survey main record. It stops with an
 * alert-and-close script if the record is missing or the period has ended. Otherwise it stores the
 * subject's code and the survey main id in ViewState and calls InitTreeView. InitTreeView adds one
 * node per survey and asks GetSurveyEmp for the raters of each, which SetSubNodes turns into
 * checkbox leaves. The lkbUpdate postback reads the checked node ids from a hidden field and sends
 * the questionnaire again to them.
 */
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.Web.UI.WebControls;
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using KDTreeView = Kingdee.ERP.Web.UI.WebControls.KDTreeView;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Dialog page: script written into ltscript alerts and closes the window, and the m_dictReturn
    /// value it sets is null on refusal and true after a successful send.
    /// </summary>
    public class ProcessControl_QSendAgain : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Comma-separated list of checked tree-node ids; lkbUpdate_Click splits it and passes the
        /// pieces on.
        /// </summary>
        protected HtmlInputHidden hdUserSelectedItems;
        protected HtmlInputHidden hdSeletedItems;
        protected LinkButton lkbUpdate;
        protected Literal ltscript;
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        /// <summary>
        /// Tree whose root is the subject, with one child per survey and checkbox leaves for the
        /// raters of that survey.
        /// </summary>
        protected KDTreeView trvActor;
        /// <summary>
        /// Subject type read from the ExamType query value; 1 selects the organisation-unit queries
        /// and other values use the employee queries. It is assigned only on first load, so on a
        /// postback it holds its default 0.
        /// </summary>
        protected int examType;

        /// <summary>
        /// Runs only the validation and tree building on the first request; postbacks only clear
        /// the script literal and leave the work to lkbUpdate_Click.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ProcessControl_QSendAgain));
            // Cleared on every request so an alert from an earlier response is not emitted again
            // after a postback.
            this.ltscript.Text = "";
            if (this.IsPostBack)
                return;
            this.ViewState["ExamType"] = this.Request["ExamType"];
            this.examType = 0;
            if (!string.IsNullOrEmpty(this.Request["ExamType"]))
                this.examType = Convert.ToInt32(this.Request["ExamType"].ToString());
            // Both EmpId and PeriodId must be non-empty, because later steps build Guids from them
            // and GetSurveyEmp reads them again.
            if (this.Request["EmpId"] == null || this.Request["EmpId"] == "" || (this.Request["PeriodId"] == null || this.Request["PeriodId"] == ""))
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 没有选择合适的记录！", "009036043335") + "');m_dictReturn=null;window.close();";
            }
            else
            {
                string Id = this.Request["EmpId"].ToString();
                string periodId = this.Request["PeriodId"].ToString();
                if (this.examType == 1)
                {
                    // For a unit subject, Id is replaced by the OrgUnitID of the first row
                    // returned for the Id query value. That row must exist, or Rows[0] throws.
                    DataTable surveyUnit = SurveyEmployee.GetSurveyUnit(new Guid(this.Request["Id"]));
                    Id = surveyUnit.Rows[0]["OrgUnitID"].ToString();
                }
                SurveyEmployee surveyEmployee = SurveyEmployee.GetSurveyEmployee(new Guid(Id), new Guid(periodId), this.examType);
                // Prepares the "not joined" alert in advance, choosing the unit wording when
                // examType is 1 and the employee wording otherwise.
                string notJoinedScript = this.examType != 1 ? "alert('" + HRResource.GetResource(" 该员工没有参加360度考核，不可以重新发送问卷！", "009036043336") + "');m_dictReturn=null;window.close();" : "alert('" + HRResource.GetResource("该组织单元没有参加360度考核，不可以重新发送问卷！", "009036043341") + "');m_dictReturn=null;window.close();";
                if (surveyEmployee == null)
                {
                    this.ltscript.Text = notJoinedScript;
                }
                else
                {
                    // Reloads the record by its own id to reach its Period. Once the period status
                    // is End, the page shows the alert and returns before the tree is built or
                    // ViewState is filled.
                    if (SurveyEmployee.GetSurveyEmployee(surveyEmployee.Id).Period.Status == PeriodStatus.End)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("考核已经结束，不能进行此项操作！", "009036043340") + "');window.close();";
                        return;
                    }
                    // Looks up the subject's code: the ORG_Unit code for a unit, or the code of
                    // the employee's primary position otherwise. GetSurveyEmp derives its
                    // related-position codes from this dotted code.
                    string empCode = this.examType == 1 ? "Select B.Code From AP_Survey_EmpMain A \r\n\t\t\t\t\t\t\t\tLeft Outer Join ORG_Unit B On B.ID = A.EmpID \r\n\t\t\t\t\t\t\t\tWhere A.ID='" + surveyEmployee.Id.ToString() + "'" : "Select C.Code From AP_Survey_EmpMain A Left Outer Join ORG_Position_Employee B On B.EmID = A.EmpID AND B.IsPrimary = 1 Left Outer Join ORG_Position C On C.ID = B.PositionID Where A.ID='" + surveyEmployee.Id.ToString() + "'";
                    // A missing code becomes an empty string, which makes every Length test in
                    // GetSurveyEmp fail and leaves Code empty.
                    this.ViewState["Code"] = DbUtils.GetStringValue(DbUtils.RunScalarCommand(empCode), "");
                    // Survey main id, shared by InitTreeView, GetSurveyEmp and the postback
                    // handler through ViewState.
                    this.ViewState["ItemID"] = surveyEmployee.Id.ToString();
                    this.InitTreeView();
                }
            }
        }

        /// <summary>
        /// Depends on ViewState["ItemID"] and ViewState["Code"] being set first, which Page_Load
        /// does just before calling it.
        /// </summary>
        private void InitTreeView()
        {
            string cmdText = "Select B.Name From AP_Survey_EmpMain A ";
            // The subject's display name comes from org_unit for unit appraisals and from
            // HM_Employees otherwise, joined on the same EmpID column.
            string selectJoin = this.examType == 1 ? cmdText + "Left Outer Join org_unit B On B.ID = A.EmpID " : cmdText + "Left Outer Join HM_Employees B On B.EM_ID = A.EmpID ";
            string nameSql = selectJoin + "Where A.ID=?";
            string stringValue = DbUtils.GetStringValue(DbUtils.RunScalarCommand(nameSql, DbUtils.MakeGuidInParam("", new Guid(this.ViewState["ItemID"].ToString()))), "");
            KDTreeNode rootNode = new KDTreeNode();
            // Root text is the subject name followed by the localized suffix; an unknown name
            // leaves only the suffix.
            rootNode.Text = stringValue + HRResource.GetResource("的关系树", "009036043337");
            rootNode.Expanded = true;
            this.trvActor.Nodes.Add(rootNode);
            // Each returned row is one survey of this main record and carries the ID, SURVEYID and
            // CHECKTYPE columns read below.
            DataTable surveyByMainId = SurveyEmployee.GetSurveyByMainID(new Guid(this.ViewState["ItemID"].ToString()));
            string descriptionColumn = "Description";
            // Picks the localized description column. Only the exact lower-cased culture names
            // "zh-cht" and "en" switch columns; any other culture, such as "en-us", reads
            // Description.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-cht":
                    descriptionColumn = "Description_Cht";
                    break;
                case "en":
                    descriptionColumn = "Description_EN";
                    break;
            }
            foreach (DataRow row in surveyByMainId.Rows)
            {
                KDTreeNode surveyNode = new KDTreeNode();
                surveyNode.Text = row[descriptionColumn].ToString();
                surveyNode.Expanded = false;
                rootNode.Nodes.Add(surveyNode);
                // CHECKTYPE selects the rater query, and the row ID becomes the suffix of every
                // leaf id under this survey node.
                DataTable surveyEmp = this.GetSurveyEmp(row["ID"].ToString(), row["SURVEYID"].ToString(), row["CHECKTYPE"].ToString());
                this.SetSubNodes(surveyNode, surveyEmp);
            }
        }

        /// <summary>
        /// Returns the raters for one survey of the current subject as rows with ID and Name. Each
        /// ID has the form "raterGuid/empDetailID", so a checked leaf names both the rater and the
        /// survey detail. When checkType matches no case, or a case has no query for this examType,
        /// the new empty table is returned. The "@@@" marker in the employee queries is replaced
        /// when SurveySelfMark is Reject, which excludes the EmpId person, and removed when it is
        /// Receive.
        /// </summary>
        private DataTable GetSurveyEmp(string empDetailID, string surveyID, string checkType)
        {
            // Subject's dotted code from Page_Load; the code steps below treat it as segments of
            // four characters joined by dots, so one level is five characters.
            string s = this.ViewState["Code"].ToString();
            string Code = "";
            string cmdText = "";
            // PeriodId and EmpId are read from the query string again, so this method depends on
            // the page request still carrying them.
            Period period = Period.GetPeriod(new Guid(this.Request["PeriodId"]));
            Solution solution = period.Solution;
            Guid Id = new Guid(this.Request["EmpId"]);
            SurveySelfMarkMode surveySelfMark = solution.SurveySelfMark;
            DataTable pResultTable = new DataTable();
            switch (DbUtils.GetInt32Value(checkType))
            {
                // Check type 1 uses the position one level up. For example, "0001.0002" has length
                // 9 > 4, so it drops five characters and gives "0001", which must match exactly.
                case 1:
                    if (s.Length > 4)
                        Code = s.Substring(0, s.Length - 5);
                    if (this.examType == 1)
                    {
                        // For units, it lists active principal-position holders of the active unit
                        // with that code, excluding employees tied through AP_Solution_Employee
                        // (FType 0) to this solution's performer row whose Position_id equals
                        // EmpId. The name is shown as "Unit(Employee)".
                        cmdText = "Select distinct Convert(nvarchar(36),D.EM_ID)+'/" + empDetailID + "' As ID,Name = A.Name + '(' + D.Name + ')'\r\n\t\t\t\t\t\t\tFrom ORG_Unit A\r\n\t\t\t\t\t\t\tInner Join ORG_Position B On A.ID = B.UnitID And B.IsDelete = 0 And B.IsPrincipal = 1\r\n\t\t\t\t\t\t\tInner Join ORG_Position_Employee C On B.ID = C.PositionID \r\n\t\t\t\t\t\t\tInner Join HM_Employees D On C.EmID = D.EM_ID And D.Status=1\r\n\t\t\t\t\t\t\tWhere A.StatusID=1 \r\n\t\t\t\t\t\t\tAnd D.EM_ID not in \r\n\t\t\t\t\t\t\t\t(Select I.EM_ID From AP_Solution_Performers H \r\n\t\t\t\t\t\t\t\tInner Join AP_Solution_Employee I On H.ID = I.FPerformerID And I.FType=0\r\n\t\t\t\t\t\t\t\tWhere solution_id = ? And Position_id = ?\r\n\t\t\t\t\t\t\t\t)\r\n\t\t\t\t\t\t\tAnd A.Code = ?";
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeGuidInParam("", solution.Id), DbUtils.MakeGuidInParam("", Id), DbUtils.MakeNVarCharInParam("", Code, 400));
                    }
                    else
                    {
                        cmdText = "Select Convert(nvarchar(36),A.EmID)+'/" + empDetailID + "' As ID,B.Name From ORG_Position_Employee A Inner Join HM_Employees B On A.EmID = B.EM_ID Inner Join ORG_Position C On A.PositionID = C.ID Where B.status=1  @@@ And C.IsDelete=0 And C.Code=? Order By B.Name";
                        if (surveySelfMark == SurveySelfMarkMode.Reject)
                            cmdText = cmdText.Replace("@@@", " And A.EmID <> '" + Id.ToString() + "' ");
                        else if (surveySelfMark == SurveySelfMarkMode.Receive)
                            cmdText = cmdText.Replace("@@@", " ");
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeNVarCharInParam("", Code, 400));
                    }
                    break;
                // Check type 2 exists only for employee subjects. It keeps positions under the
                // parent prefix that have the same code length as the subject's position, and
                // excludes the subject of this main record.
                case 2:
                    if (s.Length > 4)
                        Code = s.Substring(0, s.Length - 5);
                    if (this.examType == 0)
                    {
                        // With s = "0001.0002", Code is "0001", the pattern is "0001.%" and Len
                        // must be 9. "0001.0003" matches and "0001.0003.0004" does not.
                        cmdText = "Select DISTINCT Convert(nvarchar(36),A.EmID)+'/" + empDetailID + "' As ID,B.Name From ORG_Position_Employee A Inner Join HM_Employees B On A.EmID = B.EM_ID Inner Join ORG_Position C On A.PositionID = C.ID Where B.status=1  @@@ And C.IsDelete=0 And A.EmID Not In (Select EmpID From AP_Survey_EmpMain Where ID=?) And C.Code Like ? And Len(C.Code)=" + s.Length + " Order By B.Name";
                        if (surveySelfMark == SurveySelfMarkMode.Reject)
                            cmdText = cmdText.Replace("@@@", " And A.EmID <> '" + Id.ToString() + "' ");
                        else if (surveySelfMark == SurveySelfMarkMode.Receive)
                            cmdText = cmdText.Replace("@@@", " ");
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeGuidInParam("", new Guid(this.ViewState["ItemID"].ToString())), DbUtils.MakeNVarCharInParam("", Code + ".%", 400));
                    }
                    break;
                // Check type 3 uses the level directly below: pattern s + ".%" with length
                // s.Length + 5. For example, "0001" matches "0001.0002" (length 9) but not deeper
                // codes.
                case 3:
                    if (this.examType == 1)
                    {
                        cmdText = "Select distinct Convert(nvarchar(36),D.EM_ID)+'/" + empDetailID + "' As ID,Name = A.Name + '(' + D.Name + ')'\t\t\r\n\t\t\t\t\t\t\tFrom ORG_Unit A\r\n\t\t\t\t\t\t\tInner Join ORG_Position B On A.ID = B.UnitID And B.IsDelete = 0 And B.IsPrincipal = 1\r\n\t\t\t\t\t\t\tInner Join ORG_Position_Employee C On B.ID = C.PositionID \r\n\t\t\t\t\t\t\tInner Join HM_Employees D On C.EmID = D.EM_ID And D.Status=1\r\n\t\t\t\t\t\t\tWhere A.StatusID=1 \r\n\t\t\t\t\t\t\tAnd D.EM_ID not in \r\n\t\t\t\t\t\t\t\t(Select I.EM_ID From AP_Solution_Performers H \r\n\t\t\t\t\t\t\t\tInner Join AP_Solution_Employee I On H.ID = I.FPerformerID And I.FType=0\r\n\t\t\t\t\t\t\t\tWhere solution_id = ? And Position_id = ?\r\n\t\t\t\t\t\t\t\t)\r\n\t\t\t\t\t\t\tAnd A.Code Like ? And Len(A.Code)=" + (s.Length + 5);
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeGuidInParam("", solution.Id), DbUtils.MakeGuidInParam("", Id), DbUtils.MakeNVarCharInParam("", s + ".%", 400));
                    }
                    else
                    {
                        cmdText = "Select DISTINCT Convert(nvarchar(36),A.EmID)+'/" + empDetailID + "' As ID,B.Name From ORG_Position_Employee A Inner Join HM_Employees B On A.EmID = B.EM_ID Inner Join ORG_Position C On A.PositionID = C.ID Where B.status=1  @@@ And C.IsDelete=0 And C.Code Like ? And Len(C.Code)=" + (s.Length + 5) + " Order By B.Name";
                        if (surveySelfMark == SurveySelfMarkMode.Reject)
                            cmdText = cmdText.Replace("@@@", " And A.EmID <> '" + Id.ToString() + "' ");
                        else if (surveySelfMark == SurveySelfMarkMode.Receive)
                            cmdText = cmdText.Replace("@@@", " ");
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeNVarCharInParam("", s + ".%", 400));
                    }
                    break;
                // Check type 4 ignores the position codes and takes raters from assignment tables
                // keyed by the survey id. The query depends on examType and on the solution's
                // CustomSequence.
                case 4:
                    IDbDataParameter[] cmdParams;
                    if (this.examType == 1)
                    {
                        // Unit subjects list every assigner of the survey except the EmpId person,
                        // without the active-status filter used in the other branches.
                        cmdText = "Select Convert(nvarchar(36),A.empid)+'/" + empDetailID + "' As ID,B.Name From AP_SurveyAssigner A\r\n\t\t\t\t\t\t\t\t\tInner join hm_employees B on B.em_id = A.empid\r\n\t\t\t\t\t\t\t\t\tWhere A.SurveyID = ? and A.empid <> ?  Order By B.Name";
                        cmdParams = new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("", surveyID, 400), DbUtils.MakeGuidInParam("", Id) };
                    }
                    else if (solution.CustomSequence == 1)
                    {
                        // When CustomSequence is 1, the raters are the checkers stored in
                        // ap_survey_empcheckmain for this main record's check-type-4 detail rows
                        // of the survey.
                        cmdText = "Select Convert(nvarchar(36),A.CheckerID)+'/" + empDetailID + "' As ID,B.Name  From AP_Survey_EmpDetail C Inner Join ap_survey_empcheckmain A On C.ID = A.EmpDetailID Inner Join HM_Employees B On A.CheckerID = B.EM_ID Where B.status=1  @@@ And C.SurveyID=? And C.CheckType=4 And C.MainID=? Order By B.Name";
                        if (surveySelfMark == SurveySelfMarkMode.Reject)
                            cmdText = cmdText.Replace("@@@", " And A.CheckerID <> '" + Id.ToString() + "' ");
                        else if (surveySelfMark == SurveySelfMarkMode.Receive)
                            cmdText = cmdText.Replace("@@@", " ");
                        cmdParams = new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("", surveyID, 400), DbUtils.MakeGuidInParam("", new Guid(this.ViewState["ItemID"].ToString())) };
                    }
                    else
                    {
                        // Otherwise every assigner of the survey is listed, repeated once for each
                        // matching detail row of this main record, because no DISTINCT is applied.
                        cmdText = "Select Convert(nvarchar(36),A.EmpID)+'/" + empDetailID + "' As ID,B.Name  From AP_Survey_EmpDetail C Inner Join AP_SurveyAssigner A On C.SurveyID = A.SurveyID Inner Join HM_Employees B On A.EmpID = B.EM_ID Where B.status=1  @@@ And C.SurveyID=? And C.CheckType=4 And C.MainID=? Order By B.Name";
                        if (surveySelfMark == SurveySelfMarkMode.Reject)
                            cmdText = cmdText.Replace("@@@", " And A.EmpID <> '" + Id.ToString() + "' ");
                        else if (surveySelfMark == SurveySelfMarkMode.Receive)
                            cmdText = cmdText.Replace("@@@", " ");
                        cmdParams = new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("", surveyID, 400), DbUtils.MakeGuidInParam("", new Guid(this.ViewState["ItemID"].ToString())) };
                    }
                    DbUtils.RunSelectCommand(cmdText, out pResultTable, cmdParams);
                    break;
                // Check type 5 uses the position two levels up. For example, "0001.0002.0003" has
                // length 14 > 10, so it drops ten characters and gives "0001". A code of 10
                // characters or fewer leaves Code empty.
                case 5:
                    if (s.Length > 10)
                        Code = s.Substring(0, s.Length - 10);
                    if (this.examType == 1)
                    {
                        cmdText = "Select distinct Convert(nvarchar(36),D.EM_ID)+'/" + empDetailID + "' As ID,Name = A.Name + '(' + D.Name + ')'\t\r\n\t\t\t\t\t\t\tFrom ORG_Unit A\r\n\t\t\t\t\t\t\tInner Join ORG_Position B On A.ID = B.UnitID And B.IsDelete = 0 And B.IsPrincipal = 1\r\n\t\t\t\t\t\t\tInner Join ORG_Position_Employee C On B.ID = C.PositionID \r\n\t\t\t\t\t\t\tInner Join HM_Employees D On C.EmID = D.EM_ID And D.Status=1\r\n\t\t\t\t\t\t\tWhere A.StatusID=1 \r\n\t\t\t\t\t\t\tAnd D.EM_ID not in \r\n\t\t\t\t\t\t\t\t(Select I.EM_ID From AP_Solution_Performers H \r\n\t\t\t\t\t\t\t\tInner Join AP_Solution_Employee I On H.ID = I.FPerformerID And I.FType=0\r\n\t\t\t\t\t\t\t\tWhere solution_id = ? And Position_id = ?\r\n\t\t\t\t\t\t\t\t)\r\n\t\t\t\t\t\t\tAnd A.Code =?";
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeGuidInParam("", solution.Id), DbUtils.MakeGuidInParam("", Id), DbUtils.MakeNVarCharInParam("", Code, 400));
                    }
                    else
                    {
                        cmdText = "Select Convert(nvarchar(36),A.EmID)+'/" + empDetailID + "' As ID,B.Name From ORG_Position_Employee A Inner Join HM_Employees B On A.EmID = B.EM_ID Inner Join ORG_Position C On A.PositionID = C.ID Where B.status=1  @@@ And C.IsDelete=0 And C.Code=? Order By B.Name";
                        if (surveySelfMark == SurveySelfMarkMode.Reject)
                            cmdText = cmdText.Replace("@@@", " And A.EmID <> '" + Id.ToString() + "' ");
                        else if (surveySelfMark == SurveySelfMarkMode.Receive)
                            cmdText = cmdText.Replace("@@@", " ");
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeNVarCharInParam("", Code, 400));
                    }
                    break;
                // Check type 6 takes every descendant at any depth: only the prefix s + ".%" is
                // applied, with no length limit.
                case 6:
                    if (this.examType == 1)
                    {
                        cmdText = "Select distinct Convert(nvarchar(36),D.EM_ID)+'/" + empDetailID + "' As ID,Name = A.Name + '(' + D.Name + ')'\t\t\r\n\t\t\t\t\t\t\tFrom ORG_Unit A\r\n\t\t\t\t\t\t\tInner Join ORG_Position B On A.ID = B.UnitID And B.IsDelete = 0 And B.IsPrincipal = 1\r\n\t\t\t\t\t\t\tInner Join ORG_Position_Employee C On B.ID = C.PositionID \r\n\t\t\t\t\t\t\tInner Join HM_Employees D On C.EmID = D.EM_ID And D.Status=1\r\n\t\t\t\t\t\t\tWhere A.StatusID=1 \r\n\t\t\t\t\t\t\tAnd D.EM_ID not in \r\n\t\t\t\t\t\t\t\t(Select I.EM_ID From AP_Solution_Performers H \r\n\t\t\t\t\t\t\t\tInner Join AP_Solution_Employee I On H.ID = I.FPerformerID And I.FType=0\r\n\t\t\t\t\t\t\t\tWhere solution_id = ? And Position_id = ?\r\n\t\t\t\t\t\t\t\t)\r\n\t\t\t\t\t\t\tAnd A.Code Like ?";
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeGuidInParam("", solution.Id), DbUtils.MakeGuidInParam("", Id), DbUtils.MakeNVarCharInParam("", s + ".%", 400));
                    }
                    else
                    {
                        cmdText = "Select DISTINCT Convert(nvarchar(36),A.EmID)+'/" + empDetailID + "' As ID,B.Name From ORG_Position_Employee A Inner Join HM_Employees B On A.EmID = B.EM_ID Inner Join ORG_Position C On A.PositionID = C.ID Where B.status=1  @@@ And C.IsDelete=0 And C.Code Like ?  Order By B.Name";
                        if (surveySelfMark == SurveySelfMarkMode.Reject)
                            cmdText = cmdText.Replace("@@@", " And A.EmID <> '" + Id.ToString() + "' ");
                        else if (surveySelfMark == SurveySelfMarkMode.Receive)
                            cmdText = cmdText.Replace("@@@", " ");
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeNVarCharInParam("", s + ".%", 400));
                    }
                    break;
                // Check type 7 uses the subject's own code s. For units it applies the same
                // principal-holder query to that exact unit code.
                case 7:
                    if (this.examType == 1)
                    {
                        cmdText = "Select distinct Convert(nvarchar(36),D.EM_ID)+'/" + empDetailID + "' As ID,Name = A.Name + '(' + D.Name + ')'\t\t\r\n\t\t\t\t\t\t\tFrom ORG_Unit A\r\n\t\t\t\t\t\t\tInner Join ORG_Position B On A.ID = B.UnitID And B.IsDelete = 0 And B.IsPrincipal = 1\r\n\t\t\t\t\t\t\tInner Join ORG_Position_Employee C On B.ID = C.PositionID \r\n\t\t\t\t\t\t\tInner Join HM_Employees D On C.EmID = D.EM_ID And D.Status=1\r\n\t\t\t\t\t\t\tWhere A.StatusID=1 \r\n\t\t\t\t\t\t\tAnd D.EM_ID not in \r\n\t\t\t\t\t\t\t\t(Select I.EM_ID From AP_Solution_Performers H \r\n\t\t\t\t\t\t\t\tInner Join AP_Solution_Employee I On H.ID = I.FPerformerID And I.FType=0\r\n\t\t\t\t\t\t\t\tWhere solution_id = ? And Position_id = ?\r\n\t\t\t\t\t\t\t\t)\r\n\t\t\t\t\t\t\tAnd A.Code = ?";
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeGuidInParam("", solution.Id), DbUtils.MakeGuidInParam("", Id), DbUtils.MakeNVarCharInParam("", s, 400));
                    }
                    else
                    {
                        // For employees, it lists holders of principal positions in the unit that
                        // owns the position with code s.
                        cmdText = "Select Convert(nvarchar(36),B.EmID)+'/" + empDetailID + "' As ID, C.Name  FROM ORG_Position A INNER JOIN  ORG_Position_Employee B ON A.id = b.positionId INNER JOIN  HM_Employees C ON B.EmID = C.EM_ID  WHERE A.IsDelete = 0 And C.Status = 1 @@@  And A.UnitID IN  (SELECT UnitID FROM ORG_Position  WHERE code = ?)  AND A.IsPrincipal = 1";
                        if (surveySelfMark == SurveySelfMarkMode.Reject)
                            cmdText = cmdText.Replace("@@@", " And B.EmID <> '" + Id.ToString() + "' ");
                        else if (surveySelfMark == SurveySelfMarkMode.Receive)
                            cmdText = cmdText.Replace("@@@", " ");
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeNVarCharInParam("", s, 400));
                    }
                    break;
                // Check type 8 exists only for employee subjects and returns the EmpId person
                // themself as the only rater.
                case 8:
                    if (this.examType == 0)
                    {
                        cmdText = "Select Convert(nvarchar(36),EM_ID)+'/" + empDetailID + "' As ID,Name \r\n\t\t\t\t\t\t\tFROM HM_Employees \r\n\t\t\t\t\t\t\tWHERE EM_ID = ?\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t";
                        DbUtils.RunSelectCommand(cmdText, out pResultTable, DbUtils.MakeGuidInParam("", Id));
                    }
                    break;
            }
            return pResultTable;
        }

        /// <summary>
        /// Adds one checkbox leaf per row. The leaf's control ID is the row's "rater/detail" id,
        /// and that id is what a checked selection posts back.
        /// </summary>
        private void SetSubNodes(KDTreeNode parentnode, DataTable dataTable)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                KDTreeNode kdTreeNode = new KDTreeNode();
                // The cast needs a non-null string in Name.
                kdTreeNode.Text = (string)row["Name"];
                kdTreeNode.Expanded = false;
                kdTreeNode.CheckBox = true;
                kdTreeNode.ImageUrl = "../images/icon-contact-dl.gif";
                ((System.Web.UI.Control)kdTreeNode).ID = row["ID"].ToString();
                parentnode.Nodes.Add(kdTreeNode);
            }
        }

        private void WindowClose()
        {
            // Sets m_dictReturn to true so the window closes with a success result after the send.
            this.ltscript.Text = "m_dictReturn = true;window.close();";
        }

        /// <summary>
        /// Wires the event handlers before base.OnInit, so they are attached before the Load event
        /// fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lkbUpdate.Click += new EventHandler(this.lkbUpdate_Click);
            this.Load += new EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }

        /// <summary>
        /// Sends the questionnaire again for the checked raters of the survey main record stored in
        /// ViewState["ItemID"]. That key is filled only on a first load that passed every check.
        /// </summary>
        private void lkbUpdate_Click(object sender, EventArgs e)
        {
            string selectedItems = this.hdUserSelectedItems.Value;
            char[] chArray = new char[1]
            {
                ','
            };
            // String.Split on an empty value yields one empty element, so an empty selection still
            // passes a one-item array to SendQuestionaryAgain.
            SurveyEmployee.GetSurveyEmployee(new Guid(this.ViewState["ItemID"].ToString())).SendQuestionaryAgain(selectedItems.Split(chArray));
            // Closes the dialog only after the send call returns; if it throws, no close script is
            // written.
            this.WindowClose();
        }
    }
}
