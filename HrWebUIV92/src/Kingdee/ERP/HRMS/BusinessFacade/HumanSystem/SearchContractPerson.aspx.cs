/*
 * Lists the people under one contract, chosen by the ContractID query parameter, in a paged grid
 * with localized headers. The grid asks for rows through its GetDataSource event, whose handler
 * builds them from the Contract. The same step also shows the contract's name. FormatDateTime
 * gives the date cells without the time part.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class SearchContractPerson : KDBasePage 
	{
		protected KDErpButton imgBtnSure;
		protected KDErpButton imgBtnCancel;
		protected KDGrid dgItemList;
		protected System.Web.UI.WebControls.Label contractName;

		/// <summary>
		/// 初始化数据网格
		/// </summary>
		private void InitialGrid()
		{	
			//标题栏
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名","009019027988");
            // Columns are addressed by index from 1 to 5, so the grid markup must define at least
            // six columns; column 0 keeps its header.
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位","009019029641");
			dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织单元","009019027990");
			dgItemList.Columns[4].HeaderText = HRResource.GetResource("开始日期","009019032718");
			dgItemList.Columns[5].HeaderText = HRResource.GetResource("结束日期","009019032719");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(SearchContractPerson));
			if (!IsPostBack)
			{
				//初始化数据网格
				InitialGrid();
				//加载数据
				dgItemList.PageSize=15;
				// Headers and page size are set only on the first load; the grid takes its rows
				// from the GetDataSource handler wired in InitializeComponent.
				dgItemList.DataBind();
			}
		}

		protected DataTable GetDatasource()
		{
			// A missing ContractID makes new Guid throw, and a malformed one throws a
			// FormatException.
			string contractID = Request.QueryString["ContractID"];
			Guid id = new Guid(contractID);
			Contract contract = new Contract(id);
			// The contract name label is refreshed every time the rows are fetched.
			this.contractName.Text = contract.ContractInfo.Name;
			return contract.GetSubscriblePerson();
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			//重新创建数据网格的数据源
			KDGrid thegird = (KDGrid)sender;
			thegird.DataSource = GetDatasource();
			// The returned table needs an ID column to serve as the row key.
			thegird.DataKeyField = "ID";
		}

		#region 页面布局
		/// <summary>
		/// 格式化日期，去掉时间
		/// </summary>
		protected string FormatDateTime(object obj)
		{
			// A null date becomes an empty cell; any other value must be a DateTime, or the cast
			// throws.
			if(obj is DBNull)
			{
				return "";
			}
			return ((DateTime)obj).ToShortDateString();
		}


		#endregion 页面布局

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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load     += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
		
		}
		#endregion

    }
}
