/*
 * Lists the employees assigned to one scheme version, with sorting and a search box. The version
 * ID from the VersionID parameter is kept in the hidden hdVersionID field so postbacks still know
 * it. The grid pulls its rows through dgItemList_GetDataSource. That handler turns the search
 * keyword and any saved sort into the filter and sort strings passed to
 * ObjectAssign.GetSLSchemeObjList.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using Pair = System.Web.UI.Pair;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.BusinessFacade.BudgetSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;		//UserManager
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;		//UserManager
using HRMSUIV92.UserControls;
using Kingdee.HR_SLBF;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Library;

namespace Kingdee.HR_SLWeb.SLSystem
{
	public class SLSchemeEmpList : KDBasePage
	{
		protected framebase MyBanner1;
		protected KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdVersionID;
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SLSchemeEmpList));
            this.MyBanner1.text = HRResource.GetResource("方案适用职员列表", "009024037722");

			if (!IsPostBack)
			{
				if ((Request["VersionID"] != null) && (Request["VersionID"] != ""))
				{
					hdVersionID.Value = Request["VersionID"].ToString();
				}
				IniGrid();
				dgItemList.AutoSort = true;
				dgItemList.ShowSearchTextBox = true;
				dgItemList.DataBind();
			}
		}

		private void IniGrid()
		{
			this.dgItemList.Columns[0].HeaderText = HRResource.GetResource("序号", "009024037455");
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009024037718");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元全称", "009024037719");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("职位", "009024037720");
			this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("职员代码", "009024037721");
		}

		#region Web 窗体设计器生成的代码
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = GetDatasource();
			// Each returned row must have an EM_ID column, which serves as the grid's key.
			dgItemList.DataKeyField = "EM_ID";
		}

		protected DataTable GetDatasource()
		{
			DataTable dt;
			string strSort;
			Pair pairSortExp = (Pair)ViewState["dgSortExpress"];
			string keyword = dgItemList.SearchKeyword == "" ? "" : dgItemList.SearchKeyword;
			// Single quotes are doubled so a keyword such as O'Neil stays inside the quoted LIKE
			// pattern as O''Neil.
			keyword = keyword.Replace("'", "''");
			string strFilter;
			if (keyword.Trim() != "")
			{
				// A row matches when the keyword appears anywhere in either the name or the
				// employee code.
				strFilter = "((Z.Name like '%" + keyword + "%')  OR (Z.EmpCode like '%" + keyword + "%'))";
			}
			else
			{
				strFilter = "";
			}
			// When a sort pair is stored under dgSortExpress, its parts are joined with a space
			// into the sort argument; otherwise an empty sort is passed.
			if (pairSortExp != null)
			{
				strSort = pairSortExp.First as String + " " + pairSortExp.Second as String;
				// hdVersionID must hold a GUID string; new Guid throws when it is empty or
				// malformed.
				dt = ObjectAssign.GetSLSchemeObjList(new Guid(this.hdVersionID.Value), strFilter, strSort);
			}
			else
			{
				dt = ObjectAssign.GetSLSchemeObjList(new Guid(this.hdVersionID.Value), strFilter, "");
			}
			return dt;
		}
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
