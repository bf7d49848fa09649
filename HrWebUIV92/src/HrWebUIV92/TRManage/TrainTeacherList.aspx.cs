/*
 * Shows training teachers in a searchable, sortable grid with OK and Cancel buttons. Page_Load
 * picks the culture-specific teacher level column on every request and, on the first request only,
 * sets the headers, registers row attributes and binds. Each binding raises GetDataSource, which
 * turns the typed keyword into a filter over six columns and fetches rows through GetDatasource,
 * whose choice of query depends on request parameters. The query link rebinds on postback, and
 * GetType turns a teacher nature code into a label.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Log;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Dog;
using Kingdee.ERP.HRMS.Math;
using Kingdee.ERP.HRMS.Validation;
using Kingdee.Web.UI.WebControls;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using BFL=Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
namespace HrWebUIV92.TRManage
{
	public class TrainTeacherList : Kingdee.HR.Base.KDBasePage
	{
		#region 控件
		protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
		#endregion
		protected string Condition;
		protected string Flag;
		//讲师级别的字段名称
		protected string teacherLeverFieldName;
		private void kdGrid_GetDataSource(object sender, System.EventArgs e)
		{
			// Doubled quotes keep a keyword such as O'Neil inside the quoted pattern; the keyword
			// is then replaced by an or-chain of like tests, so typing li searches FNumber,
			// CtgyName, Code, Name, the level column and ChannelName for li.
			string searchKeyWord = kdGrid.SearchKeyword.Replace("'", "''");
			kdGrid.SearchKeyword = string.Format("FNumber like '%{0}%' or CtgyName like '%{0}%' or Code like '%{0}%' or Name like '%{0}%' or " + teacherLeverFieldName + " like '%{0}%' or ChannelName like '%{0}%'", searchKeyWord);
			kdGrid.DataSource = GetDatasource();
			kdGrid.DataKeyField="ID";
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(TrainTeacherList));
			btnOk.Text = HRResource.GetResource("确定", "009039045151");
			btnCancel.Text = HRResource.GetResource("取消", "009039044262");
			Flag= Request["flag"];
			// Must run before any binding, since the search filter names this column; the value is
			// lower-cased first, so EN also matches.
			switch(CultureName.ToLower())
			{
				case "zh-cht":
					teacherLeverFieldName="teacherLeverName_CHT";
					break;
				case "en":
					teacherLeverFieldName="teacherLeverName_EN";
					break;
				default:
					teacherLeverFieldName="teacherLeverName";
					break;
			}
			if (!IsPostBack)//第一次加载
			{
				int _logId = K3Log.LogStart(this);
				InitialGrid();//初始化表格
				Condition=Request["Condition"];
				//生成属性
				kdGrid.RequireGenerateAttributes.Add("itemName", "Name");
				kdGrid.RequireGenerateAttributes.Add("itemType", "Type");
				kdGrid.RequireGenerateAttributes.Add("itemCost", "Cost");
				kdGrid.RequireGenerateAttributes.Add("itemCode", "Code");
				//设置表格属性
				kdGrid.AutoSort =true;
				kdGrid.ShowSearchTextBox=true;
				kdGrid.DataBind();
				K3Log.LogEnd(_logId, 0);
			}
		}
		/// <summary>
		/// 初始化表头
		/// </summary>
		private void InitialGrid()
		{	
			// Column 0 keeps its header from the markup; columns 1 to 8 must exist in this order.
			kdGrid.Columns[1].HeaderText=HRResource.GetResource("类别编码", "009039046168");
			kdGrid.Columns[2].HeaderText=HRResource.GetResource("讲师类别", "009039046151");
			kdGrid.Columns[3].HeaderText=HRResource.GetResource("讲师编码", "009039046166");
			kdGrid.Columns[4].HeaderText=HRResource.GetResource("讲师姓名", "009039046163");
			kdGrid.Columns[5].HeaderText=HRResource.GetResource("讲师性质", "009039046149");
			kdGrid.Columns[6].HeaderText=HRResource.GetResource("讲师级别", "009039046150");
			kdGrid.Columns[7].HeaderText=HRResource.GetResource("所属渠道", "009039046164");
			kdGrid.Columns[8].HeaderText=HRResource.GetResource("费用", "009039044435");
			
		}
		protected DataTable GetDatasource()
		{
			string strParentId = Request["parentid"];

			// Checks run in order and the first match wins: flag=selectall&typeid=5 returns every
			// teacher, and a channelid without flag=singleselect falls through to channelType and
			// parentid.
			if (Request["flag"] != null && Request["flag"].ToLower() == "selectall")
			{
				//全选
				return BFL.TrainTeacher.GetAllList("C.FNumber,B.Name");
			}
			else if (Request["typeid"] != null && Request["typeid"].Trim() != "")
			{
				return BFL.TrainTeacher.GetListByTypeId(Request["typeid"]);
			}
			else if (Request["channelid"] != null && Request["channelid"].Length > 0 && Request["flag"] != null && Request["flag"].ToLower() == "singleselect")
			{
				//是单选时
				return BFL.TrainTeacher.GetList(Request["channelid"]);
			}
			else if (Request["channelType"] != null)
			{
				return BFL.TrainTeacher.GetListByChannelType(Request["channelType"]);
			}

			if (strParentId == null || strParentId == "")
			{
				// With no recognised parameter the grid gets an empty table, not all teachers.
				return new DataTable();
			}
			return BFL.TrainTeacher.GetAllList(strParentId, "C.FNumber,B.Name");
		}
		
		private void lbQuery_Click(object sender, System.EventArgs e)
		{
			kdGrid.DataBind();
		}

		public string GetType(int type)
		{
			string result = "";
			switch (type)
			{
				// 0 means internal and 1 means external; any other code yields an empty string.
				case 0:
					result =HRResource.GetResource("内部讲师", "009039046156") ;
					break;
				case 1:
					result =HRResource.GetResource("外部讲师", "009039046158");
					break;
				default:
					result = "";
					break;
			}
			return result;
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
			this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
		}
		#endregion
	}
}
