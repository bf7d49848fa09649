/*
 * Lets a user move a set of recruitment candidates to one hiring stage type. The request value
 * selectedIds is required on every request; it is kept in a field and parsed twice. GetDatasource
 * turns it into the rows the grid shows, and imgBtnSure_Click turns it into inserts and one
 * update. The grid gets its data through the GetDataSource handler wired in InitializeComponent,
 * and DataBind is called only on the first request. Results reach the browser as script placed in
 * ltscript, which shows an alert, sets pageReturnValue and closes the window.
 */
namespace HrWebUIV92.RCManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Moves chosen candidates to the hiring stage picked in the drop-down.
    /// </summary>
    public class TRMPhasePush : KDBasePage
    {
        protected KDErpButton imgBtnCancel;
        protected KDErpButton imgBtnSure;
        protected KDGrid dgItemList;
        protected DropDownList ddlPhaseType;
        protected Literal ltscript;
        /// <summary>
        /// Holds the raw '~'-separated list and is set again by Page_Load on every request, so the
        /// event handlers always read the current request's value.
        /// </summary>
        private string selectedIds;

        private void Page_Load(object sender, EventArgs e) {
            base.PrepareResources(typeof(TRMPhasePush), true);
            // Cleared on each request so that a script written by an earlier postback is not sent
            // again; only imgBtnSure_Click fills it.
            this.ltscript.Text = "";
            // A missing or empty value stops the page with an exception before any control is
            // prepared.
            if ((base.Request["selectedIds"] == null) || (base.Request["selectedIds"] == string.Empty)) {
                throw new Exception("the selectedIds is null");
            }
            this.selectedIds = base.Request["selectedIds"];
            // The grid shows up to 500 rows on a single page.
            if (!base.IsPostBack) {
                this.dgItemList.ShowKDGridFooter = false;
                this.dgItemList.PageSize = 500;
                this.dgItemList.DataBind();
                // Runs only on the first request, so the drop-down items are not added twice on
                // postbacks.
                this.Init_DDLPhaseType();
            }
        }

        protected void Init_DDLPhaseType() {
            // Items keep the order of the returned list, and each Id becomes the item value that
            // imgBtnSure_Click reads with int.Parse.
            ArrayList phaseTypeList = PhaseType.GetPhaseTypeList();
            bool hasSelected = false;
            foreach (PhaseType type in phaseTypeList) {
                ListItem item = new ListItem(type.Name, type.Id.ToString());
                // Only the first stage type is preselected.
                if (!hasSelected) {
                    hasSelected = true;
                    item.Selected = true;
                }
                this.ddlPhaseType.Items.Add(item);
            }
        }

        /// <summary>
        /// Each '~' piece is "ApplicantID,PositionPhaseID". An empty second part means the
        /// candidate has no stage row yet, so it is matched by applicant id instead. For example,
        /// "a1,~a2,p2" matches applicant a1 or stage p2.
        /// </summary>
        protected DataTable GetDatasource() {
            // Each piece goes into one of two lists, and the index j gives each parameter a
            // distinct name; for "a1,~a2,p2" this makes ApplicantID0 and PositionPhaseID1.
            string[] pieces = this.selectedIds.Split(new char[] { '~' });
            string sql = string.Empty;
            string applicantPlaceholders = string.Empty;
            string phasePlaceholders = string.Empty;
            List<IDbDataParameter> applicantParams = new List<IDbDataParameter>();
            List<IDbDataParameter> phaseParams = new List<IDbDataParameter>();
            for (int j = 0; j < pieces.Length; j++) {
                string[] parts = pieces[j].Split(new char[] { ',' });
                // A piece without a comma has no index 1, so the next line throws.
                string applicantId = parts[0];
                string phaseId = parts[1];
                // A stage id made only of spaces also counts as empty.
                if (phaseId.Trim() == "") {
                    if (applicantPlaceholders == string.Empty) {
                        applicantPlaceholders = "?";
                    } else {
                        applicantPlaceholders = applicantPlaceholders + ",?";
                    }
                    applicantParams.Add(DbUtils.MakeNVarCharInParam("ApplicantID" + j, applicantId, 255));
                } else if (phasePlaceholders == string.Empty) {
                    phasePlaceholders = "?";
                    phaseParams.Add(DbUtils.MakeNVarCharInParam("PositionPhaseID" + j, phaseId, 255));
                } else {
                    phasePlaceholders = phasePlaceholders + ",?";
                    phaseParams.Add(DbUtils.MakeNVarCharInParam("PositionPhaseID" + j, phaseId, 255));
                }
            }
            // The inner join on REC_Code_Sex uses B.SexType, so a row needs both a matching
            // REC_BaseInfo row and a known sex code to appear.
            sql = "Select A.ApplicantID,PositionPhaseID,A.ApplicantName,MainDiploma,Ages,UnitFullName,PositionName,PhaseTypeName,C.Description As Sex\r\n\t\t\t\t\t\tFrom v_Report_TRMInfo A Left Join REC_BaseInfo B ON A.ApplicantID = B.ApplicantID \r\n\t\t\t\t\t\tINNER JOIN REC_Code_Sex C ON B.SexType = C.Code\t\t\t\t\t\t\r\n\t\t\t\t\t\tWhere ";
            // Every piece lands in one of the two lists, so at least one list is filled; when both
            // are filled, the two conditions are joined with OR.
            if (applicantPlaceholders != string.Empty) {
                sql = sql + "A.ApplicantID in(" + applicantPlaceholders + ")";
                if (phasePlaceholders != string.Empty) {
                    sql = sql + " OR PositionPhaseID in(" + phasePlaceholders + ")";
                }
            } else {
                sql = sql + " PositionPhaseID in(" + phasePlaceholders + ")";
            }
            // Applicant parameters are placed before stage parameters, matching the order in which
            // the placeholders appear in the SQL text.
            applicantParams.AddRange(phaseParams);
            DataTable table = null;
            DbUtils.RunSelectCommand(sql, out table, applicantParams.ToArray());
            return table;
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e) {
            // The company and department texts are joined with '/' into one header, which is shown
            // in column 5.
            string companyDeptHeader = HRResource.GetResource("应聘公司", "009039046742") + "/" + HRResource.GetResource("部门", "009039045600");
            KDGrid grid = (KDGrid) sender;
            // Headers are set for columns 1 to 7, so the grid markup must define at least eight
            // columns; column 0 is left as it is.
            grid.Columns[1].HeaderText = HRResource.GetResource("姓名", "009039044436");
            grid.Columns[2].HeaderText = HRResource.GetResource("最高学历", "009039047769");
            grid.Columns[3].HeaderText = HRResource.GetResource("年龄", "009039046240");
            grid.Columns[4].HeaderText = HRResource.GetResource("性别", "009039046356");
            grid.Columns[5].HeaderText = companyDeptHeader;
            grid.Columns[6].HeaderText = HRResource.GetResource("职位名称", "009039046874");
            grid.Columns[7].HeaderText = HRResource.GetResource("招聘阶段", "009039047233");
            grid.DataSource = this.GetDatasource();
            grid.DataKeyField = "ApplicantID";
        }

        /// <summary>
        /// Candidates without a stage row get a new row at the chosen stage, and those with one
        /// have it updated in a single statement.
        /// </summary>
        private void imgBtnSure_Click(object sender, EventArgs e) {
            // With no item selected nothing runs and no script is written, so the window stays
            // open.
            if (this.ddlPhaseType.SelectedIndex >= 0) {
                try {
                    // int.Parse runs before any database call, so a non-numeric value reports
                    // failure without changing any data.
                    int phaseTypeId = int.Parse(this.ddlPhaseType.SelectedItem.Value);
                    string[] pieces = this.selectedIds.Split(new char[] { '~' });
                    string strCommand = string.Empty;
                    string updateSql = string.Empty;
                    string phasePlaceholders = string.Empty;
                    List<IDbDataParameter> phaseParams = new List<IDbDataParameter>();
                    for (int i = 0; i < pieces.Length; i++) {
                        string[] parts = pieces[i].Split(new char[] { ',' });
                        string applicantId = parts[0];
                        string phaseId = parts[1];
                        // Pieces with an empty stage id are inserted at once, while the others are
                        // only collected for the single update after the loop.
                        if (phaseId.Trim() == "") {
                            // Each insert runs on its own, outside any transaction, so a later
                            // failure leaves earlier inserts in place.
                            strCommand = "Insert REC_TRM_PositionPhase (ID,ApplicantID,PhaseTypeID) \r\n\t\t\t\t\t\t\t\tValues(newid(),?," + phaseTypeId + ")";
                            // newid() creates the new row's key on the database side.
                            DbUtils.RunCommand(strCommand, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("ApplicantID", applicantId, 255) });
                        } else if (phasePlaceholders == string.Empty) {
                            phasePlaceholders = "?";
                            // Parameters are named ID plus the piece index; for example, the
                            // second piece gives ID1.
                            phaseParams.Add(DbUtils.MakeNVarCharInParam("ID" + i, phaseId, 255));
                        } else {
                            phasePlaceholders = phasePlaceholders + ",?";
                            phaseParams.Add(DbUtils.MakeNVarCharInParam("ID" + i, phaseId, 255));
                        }
                    }
                    // When every piece had an empty stage id, no update is built or run.
                    if (phasePlaceholders != string.Empty) {
                        updateSql = "Update REC_TRM_PositionPhase Set PhaseTypeID = " + phaseTypeId + " Where ID IN (" + phasePlaceholders + ")";
                        DbUtils.RunCommand(updateSql, phaseParams.ToArray());
                    }
                } catch {
                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 操作失败！", "009039047771") + "');pageReturnValue=false;window.close();";
                    return;
                }
                // Reached only after the loop and the update have finished without an exception.
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 操作成功！", "009039047772") + "');pageReturnValue=true;window.close();";
            }
        }

        protected override void OnInit(EventArgs e) {
            // Handlers are attached before base.OnInit, so Page_Load is in place before the Load
            // event fires.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.imgBtnSure.Click += new EventHandler(this.imgBtnSure_Click);
            base.Load += new EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
        }
    }
}
