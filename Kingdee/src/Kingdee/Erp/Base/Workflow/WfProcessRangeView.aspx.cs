/*
 * Read-only grid listing the permission ranges that one owner has on one workflow process. The
 * first GET copies ProcessID, OwnerID and OwnerName from the query string into ViewState-backed
 * properties so postbacks reuse them, and it throws if either id is missing. The grid gets its
 * rows through its GetDataSource event, which queries WorkflowRightRange.GetRangesOfAll with the
 * two ids and keys the rows on FID. The owner name is shown as bold blue HTML.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Base.Workflow;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfProcessRangeView 的摘要说明。
	/// </summary>
	public class WfProcessRangeView : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		#region  Windows 窗体设计器生成的代码

		/// <summary>
		/// Stored in ViewState as a Guid and parsed back from its string form; Guid.Empty when not
		/// set.
		/// </summary>
		protected System.Guid ProcessID
		{
			get 
			{
				if(ViewState["ProcessID"] == null)
				{
					return System.Guid.Empty;
				}
				return new System.Guid(ViewState["ProcessID"].ToString());
			}
			set {ViewState["ProcessID"] = value;}
		}
		
		protected System.Guid OwnerID
		{
			get 
			{
				if(ViewState["OwnerID"] == null)
				{
					return System.Guid.Empty;
				}
				return new System.Guid(ViewState["OwnerID"].ToString());
			}
			set {ViewState["OwnerID"] = value;}
		}

		protected string OwnerName
		{
			get 
			{
				if(ViewState["OwnerName"] == null)
				{
					return "";
				}
				return ViewState["OwnerName"].ToString();
			}
			set 
			{
				ViewState["OwnerName"] = value;
			}
		}
		
		/// <summary>
		/// 加载页面
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 加载页面控件资源
			this.PrepareResources(typeof(WfProcessRangeView));	

			if (!IsPostBack)
			{
                // Both ids are required: a missing or empty value throws, and a value that is not
                // a Guid makes the constructor throw FormatException.
                if (Request.QueryString["ProcessID"] != null && Request.QueryString["ProcessID"] != string.Empty)    
                {
                    ProcessID = new System.Guid(Request.QueryString["ProcessID"]);
                }
                else //没有传入ProcessID
                {
                    throw new Exception(HRResource.GetResource("ProcessID 为空！", "009001025094"));
                }

                if (Request.QueryString["OwnerID"] != null && Request.QueryString["OwnerID"] != string.Empty)
                {
                    System.Guid dd = new System.Guid(Request.QueryString["OwnerID"]);
                    OwnerID = dd;
                }
                else //没有传入OwnerID
                {
                    throw new Exception(HRResource.GetResource("OwnerID 为空！", "009001025095"));
                }

				// OwnerName is optional and defaults to empty.
				OwnerName = "";
				if (Request.QueryString["OwnerName"] != null)
				{
					OwnerName = Request.QueryString["OwnerName"].ToString();
				}
				
				// Column headers are set before binding; column 1 holds the range.
				IniGrid();
				this.dgItemList.DataBind();
                // The name is URL-decoded, then HTML-encoded before being wrapped in markup, so
                // a%26b becomes a&amp;b inside the font tag.
                personMessage = "<font color=blue><b>" + System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlDecode(OwnerName)) + "</b></font>";
			}
		}
        /// <summary>
        /// Set only on the first GET, so it is null after a postback.
        /// </summary>
        protected string personMessage;
		/// <summary>
		/// 初始化GRID
		/// </summary>
		private void IniGrid()
		{
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("权限范围","009001025093");
		}

		// 数据源-----------------------------------------------------
        protected DataTable dgItemList_GetDatasource()
		{
			// Queries ranges for the ProcessID and OwnerID held in ViewState.
			DataTable dt = WorkflowRightRange.GetRangesOfAll(ProcessID,OwnerID);
			return dt;
		}

		private void GetDataSource(Object sender, System.EventArgs e)
{
			// The sender is the grid that raised the event; rows are keyed by their FID column.
			Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			dg.DataSource = dgItemList_GetDatasource();
			dg.DataKeyField = "FID";
		}

		/// <summary>
		/// 引发 OnInit 事件
		/// </summary>
		/// <param name="e">包含事件数据的 EventArgs</param>
		protected override void OnInit(EventArgs e)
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
			this.dgItemList.GetDataSource +=new EventHandler(this.GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
