/*
 * Shows a read-only grid of the salary points that belong to one standard item. On the first
 * request the query-string values are copied into ViewState-backed properties, so the item ID
 * survives postbacks where the query string may be gone. GetDataSource builds the rows from
 * FStandardSItemID, and the grid pulls them through its GetDataSource event. On first load the
 * grid is hidden instead of bound when no rows exist.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BudgetSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;		//UserManager
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using HRMSUIV92.UserControls;
using Kingdee.HR_SLBF;

namespace Kingdee.HR_SLWeb.SLSystem
{
	public class SLPointStandardSLPoint : KDBasePage
	{
		protected System.Web.UI.WebControls.LinkButton DoSearch;
		protected System.Web.UI.WebControls.TextBox txtOrderBy;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		#region 添加的属性
		/// <summary>
		/// Returns Guid.Empty until a non-empty fStandardSItemID has been stored, so GetDataSource
		/// then queries with an empty ID.
		/// </summary>
		protected System.Guid FStandardSItemID
		{
			set
			{
				this.ViewState["FStandardSItemID"] = value;
			}
			get
			{
				object objFStandardSItemID = this.ViewState["FStandardSItemID"];
				if (objFStandardSItemID == null)
				{
					return System.Guid.Empty;
				}
				return (Guid)objFStandardSItemID;
			}
		}
		protected string FState
		{
			set
			{
				this.ViewState["FState"] = value;
			}
			get
			{
				return this.ViewState["FState"].ToString();
			}
		}
		/// <summary>
		/// 方案ID
		/// </summary>
		public string SchemeID
		{
			set
			{
				this.ViewState["SchemeID"] = value;
			}
			// Falls back to an empty string when no schemeID was supplied; ItemType below uses the
			// same fallback.
			get
			{
				if (this.ViewState["SchemeID"] == null)
				{
					return "";
				}
				return this.ViewState["SchemeID"].ToString();
			}
		}
		/// <summary>
		/// 项目类别
		/// </summary>
		public string ItemType
		{
			set
			{
				this.ViewState["ItemType"] = value;
			}
			get
			{
				if (this.ViewState["ItemType"] == null)
				{
					return "";
				}
				return this.ViewState["ItemType"].ToString();
			}
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SLPointStandardSLPoint));

			if (!this.Page.IsPostBack)
			{
				// LogStart returns an ID that must be passed to LogEnd at the end of this block to
				// close the log entry.
				int logID = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
				// Request[...] searches the query string, form, cookies and server variables,
				// unlike the QueryString reads below.
				if (Request["schemeID"] != null)
				{
					this.SchemeID = Request["schemeID"].ToString();
				}
				if (Request.QueryString["fStandardSItemID"] != null && Request.QueryString["fStandardSItemID"] != string.Empty)
				{
					// fStandardSItemID must be a GUID string; new Guid throws on other non-empty
					// text.
					this.FStandardSItemID = new Guid(Request.QueryString["fStandardSItemID"].Trim());
				}
				if (Request.QueryString["FState"] != null && Request.QueryString["FState"] != string.Empty)
				{
					this.FState = Request.QueryString["FState"].Trim();
				}
				if (Request.QueryString["itemType"] != null && Request.QueryString["itemType"] != string.Empty)
				{
					this.ItemType = Request.QueryString["itemType"].Trim();
				}
				this.InitGrid();
				// The rows fetched here only decide visibility; the bound rows are supplied
				// through dgItemList_GetDataSource.
				if (this.GetDataSource().Rows.Count > 0)
				{
					this.dgItemList.DataBind();
				}
				else
				{
					this.dgItemList.Visible = false;
				}
				Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(logID, 0);
			}
		}
		/// <summary>
		/// Column indexes 1 to 6 must line up with the grid's markup; column 0 keeps its markup
		/// header.
		/// </summary>
		private void InitGrid()
		{
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("薪点项目代码", "009024037587");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("薪点项目名称", "009024037588");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("类型", "009024037589");
			this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("备注", "009024037590");
			this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("排序", "009024037591");
			this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("选择", "009024037215");
		}
		#region Web 窗体设计器生成的代码
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid grid = (KDGrid)sender;
			DataTable dt = this.GetDataSource();
			// With no rows the grid's DataSource is left unset; otherwise every row must carry an
			// FID column to serve as the key.
			if (dt.Rows.Count > 0)
			{
				try
				{
					grid.DataSource = dt;
					grid.DataKeyField = "FID";
				}
				catch
				{
					// Any failure while assigning is replaced by this generic exception, so the
					// original message is lost.
					throw new Exception("dgItemList_GetDataSource is error!");
				}
			}
		}
		private DataTable GetDataSource()
		{
			System.Data.DataTable dt = new System.Data.DataTable();
			SalaryPointstandard point = new SalaryPointstandard();
			point.FStandardSItemID = this.FStandardSItemID;
			// The empty table created above is discarded and replaced by the query result.
			dt = point.GetAllSPointBySLItem();           
			return dt;
		}

		/// <summary>
		/// Handlers are attached before base.OnInit so they are in place before the Load event
		/// fires.
		/// </summary>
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
