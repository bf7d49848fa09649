/*
 * Lists the workflow salary bills created by the current user, and also answers two script calls
 * on the same URL. Page_Load reads serviceType, working and rankcode from the request, fixes the
 * status to "1" and resolves the user's ID. A method value of delete or isExistBill makes the page
 * write a bare true or false and end the response. Otherwise init_Grid binds the grid, whose rows
 * come from GetDatasource filtered by the same values and the search keyword.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR_SLBF;

namespace Kingdee.HR_SLWeb.SLSystem
{
	public class WfSLBillList : KDBasePage
	{
		protected KDGrid dgItemList;
		private string _serviceType = "";
		private string _working = "";
		private string _status = "";
		private string _selectedIds = "";
		protected string PermissionString
		{
			get
			{
				if (this.ViewState["PermissionString"] != null)
					return ((string)(this.ViewState["PermissionString"]));
				return string.Empty;
			}
			set
			{
				this.ViewState["PermissionString"] = value;
			}
		}
		private string _userId;
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(WfSLBillList));
			this._serviceType = Request.Params["serviceType"];
			this._working = Request.Params["working"];
			// Kept in ViewState through PermissionString, unlike the other request values, which
			// are read again into plain fields on each request.
			PermissionString = Request.Params["rankcode"];
			this._status = "1";
			this._userId = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(User.Identity.Name).ID.ToString();
			// Both handled methods end the response, so init_Grid below runs only for ordinary
			// page requests.
			switch (Request["method"])
			{
				case "delete":
					Delete();
					break;
				case "isExistBill":
					ISExistBill();
					break;
			}
			init_Grid();
		}
		private void init_Grid()
		{
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("主题", "009024037836");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("建立日期", "009024037837");
			dgItemList.AutoSort = true;
			dgItemList.PageSize = 24;
			dgItemList.ShowSearchTextBox = true;
			dgItemList.DataBind();
		}
		#region 方法
		/// <summary>
		/// 给单据添加是否有单据的判断
		/// </summary>
		protected void ISExistBill()
		{
			WfSLBillManager wfSLBillManager;
			Hashtable param;
			string isExist = "";

			wfSLBillManager = new WfSLBillManager();
			param = new Hashtable();
			param.Add("working", this._working);
			param.Add("serviceType", this._serviceType);
			param.Add("state", this._status);
			param.Add("createorID", this._userId);

			bool blnIsExise = wfSLBillManager.IsExistBill(param);
			if (blnIsExise == true)
			{
				isExist = "true";
			}
			else
			{
				isExist = "false";
			}
			// Clear discards any buffered output so the caller receives only the word true or
			// false; End stops the page before the grid is built.
			this.Response.Clear();
			this.Response.Write(isExist);
			this.Response.End();
		}
		protected DataTable GetDatasource()
		{
			WfSLBillManager wfSLBillManager;
			Hashtable param;
			DataTable dtBills;

			string name = dgItemList.SearchKeyword == "" ? "" : dgItemList.SearchKeyword;
			// Quotes are doubled so a subject keyword with an apostrophe stays inside the LIKE
			// pattern.
			name = name.Replace("'", "''");
			string strFilter;
			if (name.Trim() != "")
			{
				strFilter = "(FSubject like '%" + name + "%') ";
			}
			else
			{
				strFilter = "";
			}
			wfSLBillManager = new WfSLBillManager();
			param = new Hashtable();
			param.Add("working", this._working);
			param.Add("serviceType", this._serviceType);
			param.Add("status", this._status);
			param.Add("createorID", this._userId);
			param.Add("conditionSql", strFilter);
			dtBills = wfSLBillManager.GetBillsInfo(param);
			return dtBills;
		}
		#endregion
		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			KDGrid gridList = (KDGrid)sender;
			gridList.DataSource = this.GetDatasource();
			// Rows must carry an ID column, which serves as the grid key.
			gridList.DataKeyField = "ID";
		}

		private void Init_toolbar()
		{ }
		/// <summary>
		/// 删除单据
		/// </summary>
		private void Delete()
		{
			XmlDocument xmlPostData;
			WfSLBillManager wfSLBillManager;

			xmlPostData = new XmlDocument();
			// With no resolver, external resources referenced by the posted XML are not fetched
			// while loading.
			xmlPostData.XmlResolver = null;
			xmlPostData.Load(Request.InputStream);
			// InnerText concatenates all text under the root element, and this string is handed
			// unchanged to DelBills.
			this._selectedIds = xmlPostData.DocumentElement.InnerText;
			string result;
			// Blank input yields false without calling DelBills, and any exception from the
			// deletion also yields false.
			if (this._selectedIds.Trim() != "")
			{
				try
				{
					wfSLBillManager = new WfSLBillManager();
					wfSLBillManager.DelBills(this._selectedIds);
					result = "true";
				}
				catch
				{
					result = "false";
				}
			}
			else
			{
				result = "false";
			}
			this.Response.Clear();
			this.Response.Write(result);
			this.Response.End();
		}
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
		}
	}
}
