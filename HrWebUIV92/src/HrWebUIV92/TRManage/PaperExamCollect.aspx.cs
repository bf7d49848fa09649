/*
 * Lists the exam results for one paper instance in a KDGrid. On the first load, the instance ID,
 * con and flag query values are copied into hidden inputs so they survive postbacks. Score ranks
 * are filled in if none exist yet, and then the grid is bound. The grid's rows always come from
 * KDGrid1_GetDataSource, which splits the Condition hidden value into a filter and a sort and asks
 * ExamPaperInstance.GetExamList for that instance. The query link only rebinds, so it picks up the
 * current Condition. GetStatus, GetGrade and GetEndDate are protected formatting helpers for the
 * grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using WorkflowBF.Base;
using HRMSUIV92.UserControls;


namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// PaperExamCollect 的摘要说明。
	/// </summary>
	public class PaperExamCollect : Kingdee.HR.Base.KDBasePage
	{		
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
		protected System.Web.UI.HtmlControls.HtmlInputHidden paperinstanceid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden condi;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageflag;
		protected string con;

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			// Condition holds "filter|sort". An empty value becomes "|", so both parts are empty
			// strings; "x|y" gives filter "x" and sort "y".
			string conditionText = this.Condition.Value;
			if (conditionText == "")
			{
				conditionText = "|";
			}
			string[] ar = conditionText.Split('|');
			KDGrid1.DataSource = dgItemList_GetDatasource(ar[0],ar[1]);
			KDGrid1.DataKeyField = "ID";
		}

		/// <summary>
		/// Sets headers for columns 1 to 9 and leaves column 0 unchanged, so the column order in
		/// the markup must match these positions.
		/// </summary>
		private void InitialGrid()
		{
			KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名","009039044436");//姓名
			KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属部门","009039044589"); //所属部门
			KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考试名称","009039044644"); // 考试名称
			KDGrid1.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("试卷总分","009039044645"); //试卷总分
			KDGrid1.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("截止时间","009039044646");
			KDGrid1.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考试得分","009039044647");
            KDGrid1.Columns[7].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("排名", "009039044654");
            KDGrid1.Columns[8].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考试状态", "009039044648");
            KDGrid1.Columns[9].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("分数等级", "009039044649");
		}	
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PaperExamCollect));
			this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考试汇总管理","009039044643");

			if (!IsPostBack)
			{		
				InitialGrid();
				// con is a plain field set only here. On a postback the new page instance leaves
				// it null, so the "init" shortcut in dgItemList_GetDatasource applies only to the
				// first render.
				this.con = this.Request["condition"] ;
                paperinstanceid.Value = Request["paperinstanceid"];
                condi.Value = Request["con"];  //从试卷发放处获得不是每次都有
                pageflag.Value = Request["flag"]; //页面跳转的源头标志
                //获得每个考生的考试成绩排名
                UpdateScoreSortField(paperinstanceid.Value);

                Guid tmp = new Guid("18354776-77fc-4250-bdcd-dde82f5de5fd");

                Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(tmp);

			    // Each grid item gets itemStatus and itemPaperID attributes from the status and
			    // paperid fields.
			    KDGrid1.RegisteRequireGenerateAttribute("itemStatus","status");
				KDGrid1.RegisteRequireGenerateAttribute("itemPaperID","paperid");
                KDGrid1.DataBind();       
			}
		}

        /// <summary>
        /// Writes ranks only when the list has rows and every row's scoresort is null. Five rows
        /// all null trigger the update; if even one row is ranked, nothing changes, so existing
        /// ranks are never recomputed here.
        /// </summary>
        private void UpdateScoreSortField(string paperinstanceid)
        {
            System.Data.DataTable dataSource;
            dataSource = ExamPaperInstance.GetExamListSorted(new Guid(paperinstanceid));
            if (dataSource.Rows.Count > 0)
            {
                if (dataSource.Select("scoresort is null").Length == dataSource.Rows.Count)
                {  //都为空 表示可能考生的success未置为2操作  就让每个考生排名一下
                    ExamPaperInstance.UpdateScoreSortField(dataSource);
                }
            }
        }
	
		/// <summary>
		/// When con is "init", returns an empty table without querying. Otherwise it reads the
		/// instance ID from the hidden input, which is posted back and so is available on
		/// postbacks.
		/// </summary>
		protected DataTable dgItemList_GetDatasource(string condition,string sort)
		{
			if(this.con =="init")
			{ 
				return new DataTable();
			}
            Guid tmp = new Guid("18354776-77fc-4250-bdcd-dde82f5de5fd");
            Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(tmp);
			DataTable dt = ExamPaperInstance.GetExamList(new Guid(this.paperinstanceid.Value),condition,sort);
			return dt;
		}

		/// <summary>
		/// Maps status 0, 1 and 2 to their resource texts; any other value gives an empty string.
		/// </summary>
		protected string GetStatus(int status)
		{						
			string ret ="";
			switch(status)
			{
				case 0:
					ret = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未提交","009039044650");//未提交
					break;
				case 1:
					ret = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已提交","009039044651");//已提交
					break;
				case 2:
					ret = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评阅完成","009039044652");//已阅卷
					break;
			}
			return ret;
			
		}	
		/// <summary>
		/// Returns "" for null. DBNull.Value is not null, but its ToString is empty, so a database
		/// null also shows as "".
		/// </summary>
		protected string GetGrade(object grade)		
		{						
			string ret ="";
			if(grade == null)
			{
				ret="";
			}
			else
			{
				ret = grade.ToString();
			}
			return ret;
			
		}	
		/// <summary>
		/// Shows only the date part, in the current culture's short date pattern.
		/// </summary>
		protected string GetEndDate(DateTime enddate)
		{						
			string ret = "";
			ret = enddate.ToShortDateString();
			return ret;			
		}

		private void LbQuery_Click(object sender, System.EventArgs e)
		{
			KDGrid1.DataBind();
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.lbQuery.Click += new System.EventHandler(this.LbQuery_Click);
		}
		#endregion
	}
}
