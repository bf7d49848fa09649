/*
 * Lets the user assign a chosen position and phase type to a set of applicants whose IDs arrive in
 * the query string joined by '~'. Page_Load reads those IDs on every request. GetDatasource turns
 * them into a parameterised query that both the grid and the confirm handler use, so the list
 * shown and the list written come from the same lookup. On first load the page also stores a
 * permission code in view state and fills the phase type list. The confirm handler inserts one
 * phase record per applicant and reports the outcome to the opener through a client script written
 * into ltscript.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using WorkflowBF;
using Base.Workflow.Enactment;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using System.Data.SqlClient;


namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// 职位设置
	/// </summary>
	public class TRMPositionSet : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected KDGrid dgItemList;
		protected Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected DropDownList ddlPhaseType;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfv;
		protected System.Web.UI.WebControls.TextBox txtPosition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionId;

		/// <summary>
		/// Raw '~'-joined applicant ID string taken from the request; it is read again on every
		/// load and is not kept in view state.
		/// </summary>
		private string selectedIds;

		/// <summary>
		/// Backed by view state, so the code computed on first load survives postbacks; it returns
		/// an empty string until it has been set.
		/// </summary>
		protected string RangesCode
		{
			get{if (ViewState["RangesCode"]==null) return string.Empty; else return ViewState ["RangesCode"].ToString ();}
			set {ViewState["RangesCode"] = value;}
		}

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(TRMPositionSet),true);
			this.rfv.Text = HRResource.GetResource("请选择职位","009039047789");

			// Cleared on each request so an alert-and-close script is only emitted by the request
			// whose click handler sets it; Load runs before the button's click event, so the
			// handler's text is not wiped.
			this.ltscript.Text = "";


			// Checked on postbacks too, because the confirm handler calls GetDatasource, which
			// needs these IDs.
			if (Request["selectedIds"]==null || Request["selectedIds"]==string.Empty)
				throw new Exception("the selectedIds is null");
			this.selectedIds = Request["selectedIds"] ; 

			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				Guid[] PermissionItem = new Guid[1];
				PermissionItem[0] = new Guid("31aa6e0a-1823-445e-9722-8331d77dd1cc");
				// Computed once and kept in RangesCode through view state.
				this.RangesCode = WebUtils.GetPermissionCode (PermissionItem);
				this.dgItemList.ShowKDGridFooter=false;
				// A page size of 500 lets a large selection appear on a single grid page.
				this.dgItemList.PageSize = 500;
				this.dgItemList.DataBind();
                                				
				Init_DDLPhaseType();
			}
		}

		protected void Init_DDLPhaseType()
		{
			ArrayList aType = PhaseType.GetPhaseTypeList();
			// Marks that the first phase type has been added, so only that first entry is
			// preselected.
			bool isFirstItem = false;
			foreach(PhaseType phaseType in aType)
			{
				System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(phaseType.Name,phaseType.Id.ToString());
				if (!isFirstItem)
				{
					isFirstItem = true;
					li.Selected = true;
				}
				this.ddlPhaseType.Items.Add(li); 
			}
		}
		protected System.Data.DataTable GetDatasource()
		{
			// Each piece becomes its own SQL parameter, so IDs never enter the SQL text; for "a~b"
			// the loop yields allIds "@id0,@id1" with @id0=a and @id1=b, and empty pieces from
			// doubled or trailing tildes still get a parameter.
			string[] aId = this.selectedIds.Split('~'); 
			string sSqlCmd = string.Empty;
			string allIds = string.Empty;
			ArrayList parameters = new ArrayList();
			for (int i = 0; i < aId.Length ; i++)
			{
				string id = aId[i];
				string paramName = "@id" + i;
				if (allIds == string.Empty) 
					allIds = paramName; 
				else 
					allIds = allIds + "," + paramName;
				parameters.Add(new SqlParameter(paramName, id));
			}

			// Distinct removes duplicate rows that repeated IDs or the joins could produce; the
			// left join keeps applicants whose sex code has no description, leaving Sex null.
			sSqlCmd = @"Select Distinct A.ApplicantID,A.ApplicantName,A.MainDiploma,A.Ages,C.Description As Sex
						From v_Report_TRMInfo A INNER JOIN REC_BaseInfo B ON A.ApplicantID = B.ApplicantID 
						LEFT JOIN REC_Code_Sex C ON B.SexType = C.Code
						Where ";	
			// The 1=2 branch makes the query return no rows instead of leaving a dangling Where.
			if (allIds != string.Empty)
				sSqlCmd = sSqlCmd + "A.ApplicantID in(" + allIds + ")";
			else 
				sSqlCmd += " 1=2 ";

			DataTable dt;
			DbUtils.RunSelectCommand(sSqlCmd,out dt,(IDbDataParameter[])parameters.ToArray(typeof(IDbDataParameter)));
			return dt;
			
		}
		#endregion

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid kdg;
            kdg = (KDGrid)sender;
            //列
            kdg.Columns[1].HeaderText = HRResource.GetResource("姓名", "009039044436");
            kdg.Columns[2].HeaderText = HRResource.GetResource("最高学历", "009039047787");
            kdg.Columns[3].HeaderText = HRResource.GetResource("年龄", "009039046240");
            kdg.Columns[4].HeaderText = HRResource.GetResource("性别", "009039046356");
            ////查询

            kdg.DataSource = GetDatasource();
            // Rows are keyed by ApplicantID, the first column the query selects.
            kdg.DataKeyField = "ApplicantID";
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");

        }
        #endregion

        /// <summary>
		/// 应聘登记生成阶段记录
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			//阶段生成
			if(this.ddlPhaseType.SelectedIndex<0 || hdPositionId.Value==null || hdPositionId.Value==string.Empty)return;
			// Reaching here means a phase type and a position ID are both present; an empty
			// selection returns above without writing any script, so the window stays open.
			try
			{
				int phaseTypeID = int.Parse(this.ddlPhaseType.SelectedItem.Value);
				string positionID = hdPositionId.Value;

				string sSqlInsert = string.Empty;
				string sSqlRun = string.Empty;
				string applicantId = string.Empty;

				// Re-runs the grid's query, so every applicant in the selection gets a record, not
				// only the rows on the current grid page.
				DataTable aApplicant = GetDatasource();
				// The apply date is the server's current date as a short date string in the
				// current culture, passed as a string parameter.
				string sApplydate = System.DateTime.Now.ToShortDateString();

				for (int i = 0; i < aApplicant.Rows.Count; i++)
				{
					applicantId = aApplicant.Rows[i]["ApplicantID"].ToString();

					// The ID comes from newid() on the server, so each insert gets a fresh key
					// even for the same applicant and position.
					sSqlRun = @"Insert REC_TRM_PositionPhase (ID,ApplicantID,PositionID,PhaseTypeID,ApplyDate) 
								Values(newid(),@ApplicantID,@PositionID,@PhaseTypeID,@ApplyDate)";
					DbUtils.RunCommand(sSqlRun, new IDbDataParameter[] {
						new SqlParameter("@ApplicantID", applicantId),
						new SqlParameter("@PositionID", positionID),
						new SqlParameter("@PhaseTypeID", phaseTypeID),
						new SqlParameter("@ApplyDate", sApplydate) });
				}
			}
			catch
			{
				// Any exception, including a failed int.Parse of the phase value, ends here: the
				// opener gets pageReturnValue=false and the window closes.
				this.ltscript.Text = "alert('" + HRResource.GetResource(" 操作失败!","009039047791") + "');pageReturnValue=false;window.close();";
				return;
			}

             // On success the opener receives pageReturnValue=true after the alert and the window
             // closes.
             this.ltscript.Text="alert('"+HRResource.GetResource(" 操作成功!", "009039047792")+"');pageReturnValue=true;window.close();";
		}
	}
}
