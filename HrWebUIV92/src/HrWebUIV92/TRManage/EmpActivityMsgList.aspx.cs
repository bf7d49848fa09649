/*
 * Lists the sent training announcements in a KDGrid, with query, cancel-query and delete actions.
 * Event wiring happens in Page_Init, which the constructor hooks, instead of an OnInit override.
 * On the first load the page reads the user's permission ranges and binds the grid, unless the
 * flag query value is "initial". Every bind raises GetDataSource, which splits the Condition
 * hidden field and asks dgItemList_DataSource for rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.KDRawDataProvider;
using Kingdee.ERP.HRMS.CommonServices;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

namespace HrWebUIV92.TRManage
{
	public class EmpActivityMsgList : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden projectid;
		protected System.Web.UI.WebControls.LinkButton lbProject;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityMsgId;
		protected System.Web.UI.WebControls.LinkButton lbQuery; 
		protected System.Web.UI.WebControls.LinkButton lbCancelQuery;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
		protected System.Web.UI.WebControls.LinkButton lbnDelete;

		/// <summary>
		/// Set only by the cancel-query handler; while true, the grid gets an empty table. Each
		/// request gets a new page object, so the flag is false again on the next request.
		/// </summary>
		private bool _cancelSearchFlag = false; //是否取消查询标志
		protected string FirstFlag;

        /// <summary>
        /// Assigned only during the first non-postback load.
        /// </summary>
        private string[] _rangs; //权限范围
		/// <summary>
		/// Joins the permission ranges with commas, e.g. {"A","B","C"} gives "A,B,C".
		/// </summary>
		protected string GetRangeCodesString()
		{  
			string Ranges = string.Empty;
			for (int i = 0; i < _rangs.Length; i++)
			{
				if(i!=0)
					Ranges+=",";
				Ranges+=this._rangs[i];
			}
			return Ranges;
		}

		public EmpActivityMsgList()
		{
			// A page's Page is the page itself, so this subscribes to the page's own Init event.
			this.Page.Init += new EventHandler(this.Page_Init);
		}

        private void InitialGrid()
		{
			// 初始化表格标题   
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("主题","009039044412");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("内容","009039044390");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(EmpActivityMsgList));
			// 绑定banner的标题
            MyBanner1.text = HRResource.GetResource("培训信息公告","009039044411");

			if (!IsPostBack)
			{
                this.InitialGrid();
				Guid BaseObjectID = new Guid("F01F82CF-6ABB-4A9E-8ED2-E53D45D37C30");    
				this._rangs = WebUtils.GetUserPermissionRanges(BaseObjectID);
				FirstFlag = Request["flag"];
				// With flag=initial the page opens with an empty grid until the user queries.
				if(FirstFlag == "initial")  //打开页面不进行数据绑定
				{				
					return;
				}
				this.dgItemList.DataBind();
			}
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}

		#region 数据处理

		//取数据
		protected DataTable dgItemList_DataSource(string strCondition/*前p，代入筛选条件*/, string strSort/*后p，代入排序条件*/) 
		{          
			// Rows always come from the fixed filter SendFlag = 1; only the sort part is passed
			// on, and strCondition is not used.
			DataTable tblTempData = new DataTable();
			if (!_cancelSearchFlag)
			{  
                tblTempData = ActivityMsg.GetList(" SendFlag = 1 ",strSort);
			}
			return tblTempData;
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{//此处 sender 实为datagrid
			Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;

			string strCondition = this.Condition.Value;
			// An empty condition becomes "|" so the split always yields two parts, filter and
			// sort: "x|Name desc" gives "x" and "Name desc".
			if (strCondition == "")
				strCondition = "|";
			string[] strCondition_Seperator = strCondition.Split(new char[] { '|' });//分隔成2部分，第1部分放置筛选条件(where)，第2部分放置排序条件				
			dg.DataSource = dgItemList_DataSource(strCondition_Seperator[0], strCondition_Seperator[1]);
			dg.DataKeyField = "ID";//keys 绑定
		}
		#endregion

		#region Web Form Designer generated code 

		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			this.lbCancelQuery.Click += new System.EventHandler(this.lbCancelQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
		}
		#endregion

		private void lbQuery_Click(object sender, System.EventArgs e)
		{
			this.dgItemList.DataBind();
		}

		private void lbCancelQuery_Click(object sender, System.EventArgs e)
		{
			_cancelSearchFlag = true;
			this.dgItemList.DataBind();
		}

		private void lbnDelete_Click(object sender, System.EventArgs e)
		{			
			try
			{
				// The id comes from a hidden field filled on the client; an empty or malformed
				// value throws and is reported as a warning through the catch.
				Guid activityMsgId = new Guid(this.hdActivityMsgId.Value);
				ActivityMsg acitvityMsg = new ActivityMsg(activityMsgId);
				acitvityMsg.Delete();
				this.dgItemList.DataBind();
			}
			catch (Exception exc)
			{
				this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn","",exc.Message));
			}
		}
	}
}
