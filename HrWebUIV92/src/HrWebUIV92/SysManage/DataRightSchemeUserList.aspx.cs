/*
 * Lists the owners assigned to a data-right scheme whose id comes from the query string. On every
 * request, Page_Load copies that id into a hidden field, stores the current user's range code in
 * ViewState and sets the banner. On first load only, it registers grid attributes and localizes
 * the headers. It binds the grid on every request. The grid's GetDataSource handler reads the
 * scheme id back from the hidden field and loads GetSchemaUserList, or an empty table when there
 * is no id.
 */
namespace HrWebUIV92.SysManage
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
	using Kingdee.ERP.HRMS.KDHRWebControls;
	using Kingdee.Web.UI.WebControls;
	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.Common;

	/// <summary>
	/// DataRightSchemeUserList 的摘要说明。
	/// </summary>
	public class DataRightSchemeUserList : KDBasePage
	{
		protected KDGrid dgItemList;
		protected Literal message;
		protected HtmlInputHidden hdSchemaID;
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		#region RangesCode
		/// <summary>
		/// 机构范围编码
		/// </summary>
		protected string RangesCode
		{
			get
			{
				// Backed by ViewState so that it survives postbacks. A missing entry reads as
				// String.Empty instead of null.
				if ( this.ViewState["RangesCode"] == null )
				{
					return String.Empty;
				}
				return this.ViewState["RangesCode"].ToString() ;
			}
			set
			{
				this.ViewState["RangesCode"] = value;
			}
		}
		#endregion

		#region Page_Load
		/// <summary>
		/// 页面加载事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(DataRightSchemeUserList));
			// The hidden field is overwritten from the query string on every request, before the
			// grid binds. A missing or empty id becomes "", which GetDataSource treats as "no
			// scheme".
			if (Request["id"]!=null&&!Request["id"].Equals(""))
			{
				hdSchemaID.Value=Request["id"];
			}
			else
			{
				hdSchemaID.Value="";
			}

			string UserName = HttpContext.Current.User.Identity.Name;
			// The range code is looked up by the logged-in identity name.
			this.RangesCode = SysManager.GetRangeCode(UserName);

			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户列表","009019027915");

			// 在此处放置用户代码以初始化页面

			if (!this.IsPostBack == true)
			{
				
				this.dgItemList.RegisteRequireGenerateAttribute("OwnerType","OwnerType");
				this.dgItemList.RegisteRequireGenerateAttribute("Owner","Owner");

				InitialGrid();
			}
			// Binding on postbacks as well keeps the list in step with the scheme's current
			// owners.
			dgItemList.DataBind();
		}
		#endregion

		private void InitialGrid()
		{
			dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("拥有者类型","009019027913");
			dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("拥有者","009019027914");

		}

		#region WebForm Designer generated code
		
		/// <summary>
		/// 数据源
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GetDataSource(object sender,System.EventArgs e)
		{
			DataRightScheme ent = new DataRightScheme();
			
			// With no scheme id the grid gets a DataTable with no columns, so it shows no rows.
			if(!hdSchemaID.Value.Equals(""))
				dgItemList.DataSource = ent.GetSchemaUserList(hdSchemaID.Value);
			else
				dgItemList.DataSource = new DataTable();

			// The table from GetSchemaUserList must contain an ID column for this key.
			dgItemList.DataKeyField = "ID";

		}
		
		#endregion
		
		#region OnInit
		/// <summary>
		/// 页面初始化
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 注册事件
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
	}
}
