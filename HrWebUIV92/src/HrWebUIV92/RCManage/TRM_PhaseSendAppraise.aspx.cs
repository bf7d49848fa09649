/*
 * Lets a user choose evaluators for one or more recruitment-phase records and send each of them an
 * appraisal task. Every request needs a tilde-separated list of phase IDs in the query string. On
 * first load the page fills the applicant grid and the pool of jury members. The add, delete and
 * arrow buttons manage the REC_TRM_Jury pool and move people between the pool list and the
 * selected list, and Init_LBXJury rebuilds the pool so that it leaves out whoever is already
 * selected. The confirm button checks the input, writes one REC_TRM_PhaseActivity row for each
 * pair of phase and evaluator, and notifies each evaluator by workflow task, e-mail and SMS, with
 * feedback sent to the browser as script in ltscript.
 */
namespace HrWebUIV92.RCManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class TRMPhaseSendAppraise : KDBasePage
    {
        protected KDErpButton imgBtnCancel;
        protected ImageButton imgBtnDelEmployee;
        protected ImageButton imgBtnLeft;
        protected ImageButton imgBtnRight;
        protected KDErpButton imgBtnSure;
        protected KDGrid dgItemList;
        protected ListBox lbxJury;
        protected ListBox lbxSelectedJury;
        protected LinkButton lbAddEmployee;
        /// <summary>
        /// Holds the evaluation deadline as a date string. It is set to today's short date on first
        /// load and parsed again by imgBtnSure_Click.
        /// </summary>
        protected HtmlInputHidden hdEndDate;
        /// <summary>
        /// Read by lbAddEmployee_Click as a comma-separated list of employee IDs.
        /// </summary>
        protected HtmlInputHidden hdSelectedEmloyee;
        /// <summary>
        /// Handlers write JavaScript into this literal. Page_Load clears it on every request, so an
        /// alert from an earlier postback is not shown again.
        /// </summary>
        protected Literal ltscript;
        protected CheckBox cbxIsPub;
        /// <summary>
        /// The raw tilde-separated phase ID string from the request. Page_Load reads it again on
        /// every request, including postbacks.
        /// </summary>
        private string selectedIds;
        protected TextBox txtDescription;

        private void Page_Load(object sender, EventArgs e) {
            base.PrepareResources(typeof(TRMPhaseSendAppraise), true);
            this.cbxIsPub.Text = HRResource.GetResource("收件人能同时看到别人的评价", "009039047776");
            this.ltscript.Text = "";
            // A missing or empty value stops the request here, so every handler can rely on
            // selectedIds being non-empty.
            if ((base.Request["selectedIds"] == null) || (base.Request["selectedIds"] == string.Empty)) {
                throw new Exception("the selectedIds is null");
            }
            this.selectedIds = base.Request["selectedIds"];
            // First load only, so the list boxes keep their current contents between postbacks.
            if (!base.IsPostBack) {
                this.InitialServerImg();
                this.hdEndDate.Value = DateTime.Now.ToShortDateString();
                this.dgItemList.ShowKDGridFooter = false;
                this.dgItemList.RegisteRequireGenerateAttribute("positionPhaseID", "PositionPhaseID");
                this.dgItemList.DataBind();
                // On first load lbxSelectedJury is empty, so the pool shows every qualifying jury
                // member.
                this.Init_LBXJury();
            }
        }

        /// <summary>
        /// Fills the pool from REC_TRM_Jury rows with FType 1 whose employee is active and has a
        /// primary position that is not deleted, in an active unit. Selected people are left out
        /// through a NOT IN list with one placeholder per item. For example, two selected items
        /// give AND A.EM_ID NOT IN(?,?) with the parameters EM_ID0 and EM_ID1.
        /// </summary>
        protected void Init_LBXJury() {
            string placeholders = string.Empty;
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            for (int i = 0; i < this.lbxSelectedJury.Items.Count; i++) {
                if (placeholders != string.Empty) {
                    placeholders = placeholders + ",";
                }
                placeholders = placeholders + "?";
                parameters.Add(DbUtils.MakeNVarCharInParam("EM_ID" + i, this.lbxSelectedJury.Items[i].Value, 255));
            }
            DataTable table = null;
            string strCommand = "Select A.EM_ID,B.Name,D.Name As PName,E.Name As UName From REC_TRM_Jury A\r\n\t\t\t\t\t\t\tINNER JOIN HM_Employees B ON A.EM_ID = B.EM_ID AND B.Status = 1\r\n\t\t\t\t\t\t\tINNER JOIN Org_Position_Employee C ON B.EM_ID = C.EmID AND C.IsPrimary = 1\r\n\t\t\t\t\t\t\tINNER JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = 0\r\n\t\t\t\t\t\t\tINNER JOIN ORG_Unit E ON D.UnitID = E.ID AND E.StatusID = 1\t\r\n\t\t\t\t\t\t   WHERE A.FType = 1\t\t\t\t\t\t\r\n\t\t\t\t\t\t";
            // With nothing selected the clause is dropped, because an empty IN() list is not valid
            // SQL.
            if (placeholders != string.Empty) {
                strCommand = strCommand + " AND A.EM_ID NOT IN(" + placeholders + ")";
            }
            DbUtils.RunSelectCommand(strCommand, out table, parameters.ToArray());
            // The list is cleared before it is refilled, so repeated calls do not add duplicate
            // entries.
            this.lbxJury.Items.Clear();
            for (int j = 0; j < table.Rows.Count; j++) {
                DataRow row = table.Rows[j];
                // The display text is the name followed by the unit and position in parentheses,
                // joined by a localized separator. The item value is EM_ID, which the other
                // handlers use as the employee key.
                string text = row["Name"].ToString() + "(" + row["UName"].ToString() + HRResource.GetResource("—", "009039046776") + row["PName"].ToString() + ")";
                this.lbxJury.Items.Add(new ListItem(text, row["EM_ID"].ToString()));
            }
        }

        /// <summary>
        /// Builds one placeholder for each non-blank ID in selectedIds. Parameter names use the
        /// original index, so "a~~b" skips the blank middle piece and gives IN(?,?) with
        /// PositionPhaseID0 and PositionPhaseID2.
        /// </summary>
        protected DataTable GetDatasource() {
            string[] phaseIds = this.selectedIds.Split(new char[] { '~' });
            string sql = string.Empty;
            string placeholders = string.Empty;
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            for (int j = 0; j < phaseIds.Length; j++) {
                string phaseId = phaseIds[j];
                if (phaseId.Trim() != "") {
                    if (placeholders != string.Empty) {
                        placeholders = placeholders + ",";
                    }
                    placeholders = placeholders + "?";
                    parameters.Add(DbUtils.MakeNVarCharInParam("PositionPhaseID" + j, phaseId, 255));
                }
            }
            // The LEFT JOIN keeps applicants whose SexType has no matching code; their Sex value
            // is then null.
            sql = "Select A.ApplicantID,PositionPhaseID,A.ApplicantName,MainDiploma,Ages,UnitFullName,PositionName,PhaseTypeName,C.Description As Sex\r\n\t\t\t\t\t\tFrom v_Report_TRMInfo A INNER JOIN REC_BaseInfo B ON A.ApplicantID = B.ApplicantID \r\n\t\t\t\t\t\tLEFT JOIN REC_Code_Sex C ON B.SexType = C.Code\r\n\t\t\t\t\t\tWhere PositionPhaseID in(" + placeholders + ")";
            DbUtils.RunSelectCommand(sql, out DataTable table, parameters.ToArray());
            return table;
        }

        /// <summary>
        /// Sets the localized headers by column position, so the grid's column order in the markup
        /// must match indexes 1 to 7. The column 5 header joins two resources. Rows are keyed by
        /// ApplicantID.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e) {
            KDGrid grid = (KDGrid) sender;
            grid.Columns[1].HeaderText = HRResource.GetResource("姓名", "009039044436");
            grid.Columns[2].HeaderText = HRResource.GetResource("最高学历", "009039047769");
            grid.Columns[3].HeaderText = HRResource.GetResource("年龄", "009039046240");
            grid.Columns[4].HeaderText = HRResource.GetResource("性别", "009039046356");
            grid.Columns[5].HeaderText = HRResource.GetResource("应聘公司", "009039046614") + HRResource.GetResource("部门", "009039045600");
            grid.Columns[6].HeaderText = HRResource.GetResource("职位名称", "009039046874");
            grid.Columns[7].HeaderText = HRResource.GetResource("招聘阶段", "009039047233");
            grid.DataSource = this.GetDatasource();
            grid.DataKeyField = "ApplicantID";
        }

        /// <summary>
        /// Removes the selected pool members from REC_TRM_Jury in the database, not just from the
        /// list. SelectedIndex &gt;= 0 means at least one item is selected, so the IN list always
        /// has at least one placeholder.
        /// </summary>
        private void imgBtnDelEmployee_Click(object sender, ImageClickEventArgs e) {
            if ((this.lbxJury.SelectedIndex >= 0) && (this.lbxJury.Items.Count > 0)) {
                string strCommand = "Delete REC_TRM_Jury Where EM_ID IN(";
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                bool hasPlaceholder = false;
                for (int i = 0; i < this.lbxJury.Items.Count; i++) {
                    if (this.lbxJury.Items[i].Selected) {
                        if (!hasPlaceholder) {
                            hasPlaceholder = true;
                        } else {
                            strCommand = strCommand + ",";
                        }
                        strCommand = strCommand + "?";
                        parameters.Add(DbUtils.MakeNVarCharInParam("EM_ID" + i, this.lbxJury.Items[i].Value, 255));
                    }
                }
                // FType = 1 limits the delete to the same jury type that the pool query shows.
                strCommand = strCommand + ") AND FType = 1";
                DbUtils.RunCommand(strCommand, parameters.ToArray());
                // Rebuilds the pool from the database instead of removing the items locally.
                this.Init_LBXJury();
            }
        }

        /// <summary>
        /// Walks backwards because removing an item shifts the later indexes; a forward loop would
        /// skip the item after each one it removes. The same ListItem object is moved, so its text
        /// and value are kept.
        /// </summary>
        private void imgBtnLeft_Click(object sender, ImageClickEventArgs e) {
            for (int i = this.lbxSelectedJury.Items.Count - 1; i >= 0; i--) {
                if (this.lbxSelectedJury.Items[i].Selected) {
                    this.lbxJury.Items.Add(this.lbxSelectedJury.Items[i]);
                    this.lbxSelectedJury.Items.Remove(this.lbxSelectedJury.Items[i]);
                }
            }
        }

        /// <summary>
        /// Mirror of imgBtnLeft_Click in the other direction. Like it, this changes only the page
        /// state and not the database.
        /// </summary>
        private void imgBtnRight_Click(object sender, ImageClickEventArgs e) {
            for (int i = this.lbxJury.Items.Count - 1; i >= 0; i--) {
                if (this.lbxJury.Items[i].Selected) {
                    this.lbxSelectedJury.Items.Add(this.lbxJury.Items[i]);
                    this.lbxJury.Items.Remove(this.lbxJury.Items[i]);
                }
            }
        }

        /// <summary>
        /// Checks in order that an end date is given, that it is not before today, and that at
        /// least one evaluator is selected. The first failure shows an alert and nothing is
        /// written.
        /// </summary>
        private void imgBtnSure_Click(object sender, EventArgs e) {
            if ((this.hdEndDate.Value == "") || (this.hdEndDate.Value == null)) {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 请选择评价截止日期！ ", "009039047777") + "');";
            } else if (DateTime.Parse(this.hdEndDate.Value) < DateTime.Parse(DateTime.Now.ToShortDateString())) {
                this.ltscript.Text = "alert('" + HRResource.GetResource("评价截止日期不能早于当前日期！", "009039047782") + "');";
            } else if (this.lbxSelectedJury.Items.Count == 0) {
                this.ltscript.Text = "alert('" + HRResource.GetResource("请选择进行评价任务的评价人！", "009039047783") + "');";
            } else {
                string[] phaseIds = this.selectedIds.Split(new char[] { '~' });
                string description = this.txtDescription.Text;
                string endDate = this.hdEndDate.Value;
                // IsPub is stored as 1 or 0 and placed straight into the insert text.
                int isPubValue = this.cbxIsPub.Checked ? 1 : 0;
                // Used as the prefix of the link in the e-mail body.
                string machineName = HRMSRuntime.DbSetting.MachineName;
                for (int i = 0; i < phaseIds.Length; i++) {
                    string phaseId = phaseIds[i];
                    // Only applicants with PersonalCategory 1 match. A phase ID with no match
                    // writes no rows and sends no notices.
                    string strCommand = "Select A.ApplicantName,B.PhaseTypeID From REC_BaseInfo A \r\n\t\t\t\t\t\t\t\tINNER JOIN REC_TRM_PositionPhase B ON A.ApplicantID=B.ApplicantID \r\n\t\t\t\t\t\t\t\tWhere A.PersonalCategory = 1 And B.ID=?";
                    DataTable table = null;
                    DbUtils.RunSelectCommand(strCommand, out table, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("ID", phaseId, 255) });
                    if (table.Rows.Count > 0) {
                        string applicantName = table.Rows[0]["ApplicantName"].ToString();
                        int phaseTypeId = int.Parse(table.Rows[0]["PhaseTypeID"].ToString());
                        // A blank phase ID creates no activities.
                        if (phaseId.Trim() != "") {
                            for (int j = 0; j < this.lbxSelectedJury.Items.Count; j++) {
                                string actorId = this.lbxSelectedJury.Items[j].Value;
                                // One GUID per pair of phase and evaluator. It serves as the
                                // activity row ID, the id in both links and the reference passed
                                // to the workflow task. For example, 2 phases and 3 evaluators
                                // give 6 rows and 6 tasks.
                                Guid newGuid = Guid.NewGuid();
                                strCommand = "SELECT U.ID AS UserID,B.EMail,B.Mobile,B.Name,D.Name AS PName,E.FullName AS UName \r\n\t\t\t\t\t\t\t\t\t                FROM HM_Employees B \t\r\n\t\t\t\t\t\t                INNER JOIN HRMS_Users U ON U.FEmpID = B.EM_ID\t\t\r\n\t\t\t\t\t\t                INNER JOIN Org_Position_Employee C ON B.EM_ID = C.EmID AND C.IsPrimary = 1 \r\n\t\t\t\t\t\t                INNER JOIN ORG_Position D ON C.PositionID = D.ID AND D.IsDelete = 0 \r\n\t\t\t\t\t\t                INNER JOIN ORG_Unit E ON D.UnitID = E.ID AND E.StatusID = 1 \r\n\t\t\t\t\t                WHERE B.Status = 1 AND B.EM_ID = ?";
                                DataTable actorTable = null;
                                DbUtils.RunSelectCommand(strCommand, out actorTable, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("EM_ID", actorId, 255) });
                                // An evaluator who is inactive, has no HRMS user, or has no
                                // primary position in an active unit gets no row and no notice.
                                // The page still reports success.
                                if (actorTable.Rows.Count > 0) {
                                    // Status starts at 0. The evaluator's name, position and unit
                                    // full name are copied as they are at send time.
                                    strCommand = "Insert Into REC_TRM_PhaseActivity\r\n\t\t\t\t\t\t\t(ID,PositionPhaseID,PhaseTypeID,Description,EndDate,IsPub,ActorID,ActorName,ActorPosition,ActorOrgFullName,Status) \r\n\t\t\t\t\t\t\tValues('" + newGuid.ToString() + "',?," + phaseTypeId + ",?,?," + isPubValue + ",?,?,?,?,0)";
                                    DbUtils.RunCommand(strCommand, new IDbDataParameter[] {
                                        DbUtils.MakeNVarCharInParam("PositionPhaseID", phaseId, 255),
                                        DbUtils.MakeNVarCharInParam("Description", description, 500),
                                        DbUtils.MakeNVarCharInParam("EndDate", endDate, 255),
                                        DbUtils.MakeNVarCharInParam("ActorID", actorId, 255),
                                        DbUtils.MakeNVarCharInParam("ActorName", actorTable.Rows[0]["Name"].ToString(), 4000),
                                        DbUtils.MakeNVarCharInParam("ActorPosition", actorTable.Rows[0]["PName"].ToString(), 4000),
                                        DbUtils.MakeNVarCharInParam("ActorOrgFullName", actorTable.Rows[0]["UName"].ToString(), 4000)
                                    });
                                    string title = HRResource.GetResource("请处理高级人才招聘评价任务，评价对象：", "009039047778") + applicantName;
                                    // The e-mail link is absolute, built from machineName, while
                                    // taskUrl is relative, for the in-system workflow task.
                                    string message = "<a href='" + machineName + "/RCManage/TRMPhaseFeedback.aspx?id=" + newGuid.ToString() + "'>" + HRResource.GetResource(" 请登录系统进行处理", "009039047779") + "</a>";
                                    string taskUrl = "../RCManage/TRMPhaseFeedback.aspx?id=" + newGuid.ToString();
                                    // The message gets its own new GUID and is addressed to the
                                    // evaluator's HRMS user ID from the UserID column.
                                    Message.InsertWorkflowTaskMessage(Guid.NewGuid(), new Guid(actorTable.Rows[0]["UserID"].ToString()), Guid.Empty, title, "", taskUrl, newGuid, true);
                                    // E-mail and SMS are skipped only for null columns; an empty
                                    // string still goes to the sender.
                                    if (actorTable.Rows[0]["EMail"] != DBNull.Value) {
                                        new SynSendToEmailTask(Guid.Empty, actorTable.Rows[0]["EMail"].ToString(), title, message, machineName, true).SendEmail();
                                    }
                                    if (actorTable.Rows[0]["Mobile"] != DBNull.Value) {
                                        new SynSendToSmsTask(actorTable.Rows[0]["Mobile"].ToString(), title, true).SendSms();
                                    }
                                }
                            }
                        }
                    }
                }
                // Sets pageReturnValue and closes the window. This runs even when no rows were
                // inserted.
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 操作成功！", "009039047780") + "');pageReturnValue=true;window.close();";
            }
        }

        /// <summary>
        /// Button images come from the base page's image pack, one level above RCManage.
        /// </summary>
        private void InitialServerImg() {
            this.imgBtnDelEmployee.ImageUrl = "../" + base.ImagePackURL + "/btn_delete_a1.gif";
            this.imgBtnRight.ImageUrl = "../" + base.ImagePackURL + "/btn_right_1.gif";
            this.imgBtnLeft.ImageUrl = "../" + base.ImagePackURL + "/btn_left_1.gif";
        }

        /// <summary>
        /// Adds each listed employee to REC_TRM_Jury with FType 1. The count check skips anyone
        /// already present, so repeated picks create no duplicates. The pool is then rebuilt.
        /// </summary>
        private void lbAddEmployee_Click(object sender, EventArgs e) {
            if ((this.hdSelectedEmloyee.Value != null) && (this.hdSelectedEmloyee.Value != string.Empty)) {
                string[] employeeIds = this.hdSelectedEmloyee.Value.Split(new char[] { ',' });
                for (int i = 0; i < employeeIds.Length; i++) {
                    string strCommand = "Select count(*) From REC_TRM_Jury Where EM_ID = ? AND FType =1";
                    // The count is read through GetInt32Value with 0 as the fallback value.
                    if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand(strCommand, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("EM_ID", employeeIds[i], 255) }), 0) <= 0) {
                        strCommand = "Insert Into REC_TRM_Jury(EM_ID,FType) Values(?,1)";
                        DbUtils.RunCommand(strCommand, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("EM_ID", employeeIds[i], 255) });
                    }
                }
                this.Init_LBXJury();
            }
        }

        /// <summary>
        /// Hooks up the handlers before base.OnInit, so the Page_Load subscription exists before
        /// the Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Attaches every control handler and Page_Load, and sets the localized captions of the two
        /// buttons.
        /// </summary>
        private void InitializeComponent() {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.imgBtnRight.Click += new ImageClickEventHandler(this.imgBtnRight_Click);
            this.imgBtnLeft.Click += new ImageClickEventHandler(this.imgBtnLeft_Click);
            this.imgBtnDelEmployee.Click += new ImageClickEventHandler(this.imgBtnDelEmployee_Click);
            this.lbAddEmployee.Click += new EventHandler(this.lbAddEmployee_Click);
            this.imgBtnSure.Click += new EventHandler(this.imgBtnSure_Click);
            base.Load += new EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnSure.Text = HRResource.GetResource("发送评价任务通知", "009039047781");
        }
    }
}
