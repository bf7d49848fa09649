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
        private string selectedIds;

        private void Page_Load(object sender, EventArgs e) {
            base.PrepareResources(typeof(TRMPhasePush), true);
            this.ltscript.Text = "";
            if ((base.Request["selectedIds"] == null) || (base.Request["selectedIds"] == string.Empty)) {
                throw new Exception("the selectedIds is null");
            }
            this.selectedIds = base.Request["selectedIds"];
            // The grid shows up to 500 rows on a single page.
            if (!base.IsPostBack) {
                this.dgItemList.ShowKDGridFooter = false;
                this.dgItemList.PageSize = 500;
                this.dgItemList.DataBind();
                this.Init_DDLPhaseType();
            }
        }

        protected void Init_DDLPhaseType() {
            ArrayList phaseTypeList = PhaseType.GetPhaseTypeList();
            bool flag = false;
            foreach (PhaseType type in phaseTypeList) {
                ListItem item = new ListItem(type.Name, type.Id.ToString());
                // Only the first stage type is preselected.
                if (!flag) {
                    flag = true;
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
            string[] strArray = this.selectedIds.Split(new char[] { '~' });
            string str = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            List<IDbDataParameter> applicantParams = new List<IDbDataParameter>();
            List<IDbDataParameter> phaseParams = new List<IDbDataParameter>();
            for (int j = 0; j < strArray.Length; j++) {
                string[] strArray2 = strArray[j].Split(new char[] { ',' });
                // A piece without a comma has no index 1, so the next line throws.
                string str4 = strArray2[0];
                string str5 = strArray2[1];
                if (str5.Trim() == "") {
                    if (str2 == string.Empty) {
                        str2 = "?";
                    } else {
                        str2 = str2 + ",?";
                    }
                    applicantParams.Add(DbUtils.MakeNVarCharInParam("ApplicantID" + j, str4, 255));
                } else if (str3 == string.Empty) {
                    str3 = "?";
                    phaseParams.Add(DbUtils.MakeNVarCharInParam("PositionPhaseID" + j, str5, 255));
                } else {
                    str3 = str3 + ",?";
                    phaseParams.Add(DbUtils.MakeNVarCharInParam("PositionPhaseID" + j, str5, 255));
                }
            }
            str = "Select A.ApplicantID,PositionPhaseID,A.ApplicantName,MainDiploma,Ages,UnitFullName,PositionName,PhaseTypeName,C.Description As Sex\r\n\t\t\t\t\t\tFrom v_Report_TRMInfo A Left Join REC_BaseInfo B ON A.ApplicantID = B.ApplicantID \r\n\t\t\t\t\t\tINNER JOIN REC_Code_Sex C ON B.SexType = C.Code\t\t\t\t\t\t\r\n\t\t\t\t\t\tWhere ";
            if (str2 != string.Empty) {
                str = str + "A.ApplicantID in(" + str2 + ")";
                if (str3 != string.Empty) {
                    str = str + " OR PositionPhaseID in(" + str3 + ")";
                }
            } else {
                str = str + " PositionPhaseID in(" + str3 + ")";
            }
            // Applicant parameters are placed before stage parameters, matching the order in which
            // the placeholders appear in the SQL text.
            applicantParams.AddRange(phaseParams);
            DataTable table = null;
            DbUtils.RunSelectCommand(str, out table, applicantParams.ToArray());
            return table;
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e) {
            string str = HRResource.GetResource("应聘公司", "009039046742") + "/" + HRResource.GetResource("部门", "009039045600");
            KDGrid grid = (KDGrid) sender;
            grid.Columns[1].HeaderText = HRResource.GetResource("姓名", "009039044436");
            grid.Columns[2].HeaderText = HRResource.GetResource("最高学历", "009039047769");
            grid.Columns[3].HeaderText = HRResource.GetResource("年龄", "009039046240");
            grid.Columns[4].HeaderText = HRResource.GetResource("性别", "009039046356");
            grid.Columns[5].HeaderText = str;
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
            if (this.ddlPhaseType.SelectedIndex >= 0) {
                try {
                    int num = int.Parse(this.ddlPhaseType.SelectedItem.Value);
                    string[] strArray = this.selectedIds.Split(new char[] { '~' });
                    string strCommand = string.Empty;
                    string str3 = string.Empty;
                    string str4 = string.Empty;
                    List<IDbDataParameter> phaseParams = new List<IDbDataParameter>();
                    for (int i = 0; i < strArray.Length; i++) {
                        string[] strArray2 = strArray[i].Split(new char[] { ',' });
                        string str5 = strArray2[0];
                        string str6 = strArray2[1];
                        if (str6.Trim() == "") {
                            // Each insert runs on its own, outside any transaction, so a later
                            // failure leaves earlier inserts in place.
                            strCommand = "Insert REC_TRM_PositionPhase (ID,ApplicantID,PhaseTypeID) \r\n\t\t\t\t\t\t\t\tValues(newid(),?," + num + ")";
                            DbUtils.RunCommand(strCommand, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("ApplicantID", str5, 255) });
                        } else if (str4 == string.Empty) {
                            str4 = "?";
                            phaseParams.Add(DbUtils.MakeNVarCharInParam("ID" + i, str6, 255));
                        } else {
                            str4 = str4 + ",?";
                            phaseParams.Add(DbUtils.MakeNVarCharInParam("ID" + i, str6, 255));
                        }
                    }
                    if (str4 != string.Empty) {
                        str3 = "Update REC_TRM_PositionPhase Set PhaseTypeID = " + num + " Where ID IN (" + str4 + ")";
                        DbUtils.RunCommand(str3, phaseParams.ToArray());
                    }
                } catch {
                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 操作失败！", "009039047771") + "');pageReturnValue=false;window.close();";
                    return;
                }
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 操作成功！", "009039047772") + "');pageReturnValue=true;window.close();";
            }
        }

        protected override void OnInit(EventArgs e) {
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
