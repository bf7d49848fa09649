/*
 * Shows the employee self-service training menu as a KDGrid holding a fixed list of seven entries,
 * each with a key, a localized name and a relative page path. On the first request, Page_Load runs
 * KDLoginLib.CheckDog for the user's group type, and only if that passes does it set up and bind
 * the grid. The rows are built by CreateDataSource, which is reached through the GetDataSource
 * handler that InitializeComponent attaches to the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using KDBusinessFacade = Kingdee.ERP.HRMS.BusinessFacade;
using KDCommon = Kingdee.ERP.HRMS.Common;
using KDWebControls = Kingdee.ERP.HRMS.WebControls;
using KDWebUtils = Kingdee.ERP.HRMS.WebUI.WebUtils;
using KDCommParams = Kingdee.ERP.HRMS.SystemFrameworks.CommonParams;
using KDLoginLib = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib;
using KDSecurityLib = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.SecurityLib;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// MyTrainMain 的摘要说明。
	/// </summary>
	public class MyTrainMain : Kingdee.HR.Base.KDBasePage
	{
		private bool _isHDTInstalled;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(MyTrainMain));
			// 在此处放置用户代码以初始化页面
			this.MyBanner1.text = KDCommon.HRResource.GetResource("我的培训", "009039044596");
			// Refreshed on every request, including postbacks.
			this._isHDTInstalled = KDBusinessFacade.BaseSystem.BaseInfo.IsHDTInstalled();
			if(!this.IsPostBack)
			{
				// The group type falls back to "gr" when the session holds none. If CheckDog
				// throws, the user is sent to the error page and the grid is never bound.
				string groupType = "gr";
				if( this.Session["UserGroupType"] != null )
				{
					groupType = this.Session["UserGroupType"].ToString();
				}
				try
				{
					KDLoginLib.CheckDog(groupType);
				}
				catch(Exception ex)
				{
					RedirectErrorPage(this,ex);
					return;
				}
				
                this.InitialGrid();
				this.dgItemList.DataBind();
			}
		}

		private void InitialGrid()
		{
			this.dgItemList.Columns[1].HeaderText = KDCommon.HRResource.GetResource("名称", "009039044598");
			this.dgItemList.ShowKDGridFooter = false;
			// Pairs the attribute name urlPath with the UrlPath column of each row.
			this.dgItemList.RegisteRequireGenerateAttribute("urlPath", "UrlPath");
		}

		private void KDGrid_GetDataSource(object sender, System.EventArgs e) 
		{
			this.dgItemList.DataSource = this.CreateDataSource();
			// The keys "1" to "7" serve as the grid's data keys.
			this.dgItemList.DataKeyField = "Key";
		}

		#region CreateDataSource
		private DataTable CreateDataSource()
		{
            string urlPath;
            DataTable table = new DataTable();
				
			// All three columns are untyped strings. Each entry takes a fresh NewRow so it has
			// this table's schema before CreateRow fills it.
			table.Columns.Add("Key");
			table.Columns.Add("Name");
			table.Columns.Add("UrlPath");
			DataRow row;

			urlPath = "../TRManage/TrainClassTypeTree.aspx?public=1&Flag=person&from=empassistant";
			row = table.NewRow();
			table.Rows.Add(this.CreateRow("1", KDCommon.HRResource.GetResource("培训课程资料查询", "009039044599"), urlPath, row));

			urlPath = "../TRManage/TrainApplicationList.aspx?Condition=initial";
			row = table.NewRow();
			table.Rows.Add(this.CreateRow("2", KDCommon.HRResource.GetResource("个人培训申请", "009039044600"), urlPath, row));

			urlPath = "../TRManage/EmpActivityMsgList.aspx";
			row = table.NewRow();
			table.Rows.Add(this.CreateRow("3", KDCommon.HRResource.GetResource("培训信息公告", "009039044601"), urlPath, row));

			urlPath = "../TRManage/EmpTrainingLogListNew.aspx";
			row = table.NewRow();
			table.Rows.Add(this.CreateRow("4", KDCommon.HRResource.GetResource("个人培训记录", "009039044602"), urlPath, row));

			urlPath = "../TRManage/EmpSuggest.aspx";
			row = table.NewRow();
			table.Rows.Add(this.CreateRow("5", KDCommon.HRResource.GetResource("培训建议", "009039044415"), urlPath, row));

			urlPath = "../trmanage/booklist.aspx?flag=initial&from=empassistant";
			row = table.NewRow();
			table.Rows.Add(this.CreateRow("6", KDCommon.HRResource.GetResource("图书库", "009039044603"), urlPath, row));

			// The last entry has no page path; its name is an HTML anchor with target=_blank
			// instead.
			urlPath = "";
			string name = @"<a target=_blank style=""COLOR: blue; TEXT-DECORATION: underline"" href=""http://www.training-portal.example/Mgracademy/Course.asp"">" + KDCommon.HRResource.GetResource("华点通远程教育培训考试", "009039044604") + @"</a>";
			row = table.NewRow();
			table.Rows.Add(this.CreateRow("7", name, urlPath, row));
			return table;
		}

		private DataRow CreateRow(string key, string name, string urlPath, DataRow row)
		{
			// Fills the row passed in and returns that same instance, so the caller adds it to the
			// table that created it.
			row["Key"] = key;
			row["Name"] = name;
			row["UrlPath"] = urlPath;
			return row;
		}
        #endregion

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
			this.dgItemList.GetDataSource += new System.EventHandler(this.KDGrid_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
