/*
 * Builds an evaluation-tracking ledger of recruitment phase activities and filters it by
 * applicant, evaluator, position, phase, status and conclusion. On first load the three drop-downs
 * are filled and the ledger is built once. The OK button and the refresh link rebuild it from the
 * current filter values. `Init_Ledger` runs `GetDataSource`, which builds a SQL query whose column
 * aliases are localized display names. It then passes the table and a pipe-separated list of those
 * names to the `HRPrint` control. The `applicantId` query value and the display-all checkbox
 * decide whether one applicant, everyone or no one is shown.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Security;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// TRMPhaseActivityList 的摘要说明。
    /// </summary>
    public class TRMPhaseActivityList : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtApplicant;
        protected System.Web.UI.WebControls.TextBox txtActor;
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        /// <summary>
        /// Each of these three lists has an "all" item at index 0; `GetDataSource` adds a filter
        /// only when a later item is selected.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlPhaseType;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.DropDownList ddlConclusion;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        /// <summary>
        /// When checked, the `applicantId` restriction is dropped and every applicant's evaluations
        /// are listed.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox cbxDisplayAll;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(TRMPhaseActivityList));
            MyBanner1.text = HRResource.GetResource("评价跟踪", "009039047675");
            this.cbxDisplayAll.Text = HRResource.GetResource("查看所有应聘人的评价情况", "009039047679");
            // Filter lists are filled only once, so view state keeps the user's selections across
            // postbacks.
            if (!IsPostBack)
            {
                Init_DDLPhaseType();
                Init_DDLStatus();
                Init_DDLConclusion();
                Init_Ledger();
            }
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            Init_Ledger();
        }

        /// <summary>
        /// 绑定招聘阶段
        /// </summary>
        private void Init_DDLPhaseType()
        {
            ArrayList arr = PhaseType.GetPhaseTypeList();
            // The empty value marks "all phases"; the index check in `GetDataSource` skips it.
            ListItem li = new ListItem(HRResource.GetResource("所有阶段", "009039047239"), "");
            li.Selected = true;
            this.ddlPhaseType.Items.Add(li);
            // Each later item's value is the phase type id, which is later compared directly with
            // `D.ID`.
            foreach (PhaseType ptype in arr)
            {
                this.ddlPhaseType.Items.Add(new ListItem(ptype.Name, ptype.Id.ToString()));
            }
        }

        /// <summary>
        /// 绑定评价状态
        /// </summary>
        private void Init_DDLStatus()
        {
            // The values -1, 0, 1 and 2 line up with the `C.Status` codes that the query's CASE
            // turns into text.
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(HRResource.GetResource("所有状态", "009039047687"), "-1"));
            this.ddlStatus.Items.Add(new ListItem(HRResource.GetResource("未填写", "009039047688"), "0"));
            this.ddlStatus.Items.Add(new ListItem(HRResource.GetResource("已保存", "009039047689"), "1"));
            this.ddlStatus.Items.Add(new ListItem(HRResource.GetResource("已提交", "009039044651"), "2"));
        }
        
        /// <summary>
        /// 绑定应聘人总评
        /// </summary>
        private void Init_DDLConclusion()
        {
            this.ddlConclusion.Items.Clear();
            ListItem li = new ListItem(HRResource.GetResource("所有结论", "009039047690"), "");
            li.Selected = true;
            this.ddlConclusion.Items.Add(li);
            // Each item's value is the conclusion id, later compared with `C.ConclusionID`.
            ArrayList arr = TRMConclusion.GetTRMConclusionList();
            foreach (TRMConclusion c in arr)
            {
                this.ddlConclusion.Items.Add(new ListItem(c.Name, c.Id.ToString()));
            }
        }
        
        /// <summary>
        /// 初始化评价跟踪表
        /// </summary>
        private void Init_Ledger()
        {
            HRPrint printObj = this.myLedger;
            // The header list is built from whatever column names the query returns, and these are
            // the localized aliases.
            DataTable dt = GetDataSource();
            printObj.DataSource = dt;
            string header = "";
            string itemWidth = "";
            // For two columns `ID` and `ApplicantID`, `header` becomes "ID|ApplicantID|" after the
            // loop.
            for (int col = 0; col < dt.Columns.Count; col++)
            {
                header += dt.Columns[col].ColumnName;
                header += "|";
                itemWidth += (dt.Columns[col].ColumnName.Length * 20).ToString();
                itemWidth += "|";
            }
            // 2 matches the two key columns, `C.ID` and `A.ApplicantID`, at the front of the
            // select list; keep the two in step if columns are added or reordered.
            printObj.HideColsCount = 2;
            printObj.ShowOrder = true;
            printObj.Tag = HRResource.GetResource("评价跟踪", "009039047675");
            printObj.HeaderText = header;
            // Drops the trailing pipe, giving for example "ID|ApplicantID". A table with no
            // columns would make `Substring` length −1 and throw.
            printObj.FieldText = header.Substring(0, header.Length - 1);
            // Ten fixed widths, one for each of the ten columns the query selects, key columns
            // included.
            printObj.ItemWidthText = "10|10|80|163|120|120|80|80|80|120";
        }

        /// <summary>
        /// 获取评价跟踪表的数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            string strQuery = String.Empty;
            DataTable result;
            // Inner joins keep only applicants that have position phases, activities and a phase
            // type. Position, unit and conclusion are left-joined, so rows survive when these are
            // missing, deleted or inactive. The status CASE uses the same 0/1/2 codes as
            // `ddlStatus`.
            strQuery = @"SELECT C.ID,A.ApplicantID,A.ApplicantName As '" + HRResource.GetResource("姓名", "009039044436") + @"', 		
							H.FullName As '" + HRResource.GetResource("应聘公司/部门", "009039047691") + @"',F.Name As '" + HRResource.GetResource("应聘职位名称", "009039047677") + @"',D.Name As '" + HRResource.GetResource("招聘阶段", "009039047233") + @"', C.ActorName As '" + HRResource.GetResource("评价人姓名", "009039047680") + @"',
							'" + HRResource.GetResource("评价状态", "009039047678") + @"' = (Case When C.Status=0 Then '" + HRResource.GetResource("未填写", "009039047688") + @"'  When C.Status=1 Then '" + HRResource.GetResource("已保存", "009039047689") + @"' When C.Status=2 Then '" + HRResource.GetResource("已提交", "009039044651") + @"' END),
							I.Name As '" + HRResource.GetResource("结论", "009039047662") + @"', C.Remark As '" + HRResource.GetResource("评语/交流记录", "009039047692") + @"' 
						FROM REC_BaseInfo A INNER JOIN
							REC_TRM_PositionPhase B ON A.ApplicantID = B.ApplicantID INNER JOIN 
							REC_TRM_PhaseActivity C ON B.ID = C.PositionPhaseID INNER JOIN 	
							REC_TRM_PhaseType D ON C.PhaseTypeID = D.ID LEFT JOIN 	
							ORG_Position F ON B.PositionID = F.ID And F.IsDelete = 0 LEFT JOIN 
							ORG_Unit H ON F.UnitID = H.ID And H.StatusID = 1 LEFT JOIN
							REC_TRM_Conclusion I ON C.ConclusionID = I.ID
						Where PersonalCategory = 1						
						";
            // Text filters are appended as `LIKE '%…%'` matches, with single quotes doubled.
            if (this.txtApplicant.Text != "" && this.txtApplicant.Text != null)
            {
                strQuery += " And A.ApplicantName Like '%" + this.txtApplicant.Text.Replace("'", "''") + "%' ";
            }
            if (this.txtActor.Text != "" && this.txtActor.Text != null)
            {
                strQuery += " And C.ActorName Like '%" + this.txtActor.Text.Replace("'", "''") + "%' ";
            }
            if (this.txtPositionName.Text != "" && this.txtPositionName.Text != null)
            {
                strQuery += " And F.Name Like '%" + this.txtPositionName.Text.Replace("'", "''") + "%' ";
            }
            // Index 0 is the "all" entry, so a filter is added only for a real selection.
            if (this.ddlPhaseType.SelectedIndex > 0)
            {
                strQuery += " And D.ID = " + this.ddlPhaseType.SelectedItem.Value;
            }
            if (this.ddlStatus.SelectedIndex > 0)
            {
                strQuery += " And C.Status = " + this.ddlStatus.SelectedItem.Value;
            }
            if (this.ddlConclusion.SelectedIndex > 0)
            {
                strQuery += " And C.ConclusionID = " + this.ddlConclusion.SelectedItem.Value;
            }
            // With an `applicantId` and the box unchecked, only that applicant is shown. Without
            // one and with the box unchecked, `1=2` returns an empty table until display-all is
            // checked.
            if (this.Request["applicantId"] != null && this.Request["applicantId"] != String.Empty)
            {
                if (!this.cbxDisplayAll.Checked)
                    strQuery += " And A.ApplicantID = '" + Request["applicantId"].Replace("'", "''") + "'";
            }
            else
            {
                if (!this.cbxDisplayAll.Checked)
                    strQuery += " And 1=2 ";
            }
            // The ordering groups rows by applicant, then by position phase, phase type and date,
            // so the ledger reads as one timeline per applicant.
            strQuery += " Order by A.ApplicantID,B.ID,C.PhaseTypeID,C.HappenDate";
            DbUtils.RunSelectCommand(strQuery, out result);
            return result;
        }

        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            Init_Ledger();
        }
    }
}
