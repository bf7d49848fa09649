/*
 * Shows a grid of the custom print-layout reports the current user has permission for, with
 * headers and type labels in the page's culture. On first load it calls LoginLib.CheckDog("cx")
 * and, if that throws, sends the user to the error page and stops. Otherwise it binds the grid,
 * reads the database name from the session connection string and runs the report dictionary
 * upgrades. The grid fetches its rows through its GetDataSource event. That handler picks a group
 * or owner permission list by user type, passing a numeric language code derived from the page
 * culture.
 */
using System;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.CydaLix
{
	/// <summary>
	/// CydaLixPreview 的摘要说明。
	/// </summary>
	public class CydaLixPreview : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(CydaLixPreview));
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("自定义套打表列表", "009039047842");
			// Setup and upgrades run only on the first request, not on postbacks.
			if(!Page.IsPostBack)
			{
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("cx");
				}
				catch(Exception ex)
				{
					RedirectErrorPage(this,ex);
					// Returning here skips grid binding and the report upgrades.
					return;
				}
				//添加绑定到数据源的列项
				KDGrid1.RequireGenerateAttributes.Add("itemName","Name");
				KDGrid1.DataBind();
				string sConn = (string)Session.Contents["ConnectionString"];
				string dbName = string.Empty;
				// For "Data Source=s;Initial Catalog=HR" the segment "Initial Catalog=HR" matches,
				// and the text after its first '=', trimmed, gives "HR"; with no match dbName
				// stays empty.
				string[] strSubArr = sConn.Split(';');
				foreach(string strSub in strSubArr)
				{
					if(strSub.IndexOf("Catalog") != -1)
					{
						dbName = strSub.Substring(strSub.IndexOf("=")+1).Trim();
						break;
					}
				}

				//根据活动表结构变化 是否需要升级报表
				Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.DictReport dictReport =new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.DictReport();
				dictReport.GetDbXmlPath("zh-chs",dbName);
				// This upgrade runs on every first load; the three-culture upgrade below runs only
				// when HaTableChanged returns rows.
				dictReport.Upgrade("zh-chs",1);
				System.Data.DataTable dt = Kingdee.ERP.HRMS.DataAccess.ReportDB.ReportDB.HaTableChanged();
				if(dt.Rows.Count >0)
				{
					dictReport.Upgrade("zh-chs",0);
					dictReport.Upgrade("zh-cht",0);
					dictReport.Upgrade("en",0);
					// The change flag is reset after all three cultures are upgraded, so later
					// loads skip this block until it is set again.
					Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.DictReport.SetTableXmlChanged(0);
				}		
			}
		}

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			// Header text is set by index, so the grid needs at least three columns.
			KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("报表名称", "009039047843"); //报表名称;
			KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("报表类型", "009039047844"); //报表类型;
			KDGrid1.DataSource = this.GetDataSource();
			// Rows are keyed by "ID", so both report lists must return that column.
			KDGrid1.DataKeyField = "ID";
		}

		private System.Data.DataTable GetDataSource()
		{
			String userName = Kingdee.ERP.HRMS.WebUI.WebUtils.GetCurrentUserName();
			Guid userID = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID;
			Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userID);
			System.Data.DataTable dt;
			// Group members are looked up by their own ID; any other user type uses the ID of the
			// user's Owner.
			if(currentUser.UserType == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserTypeEnum.GroupMember)
			{
				dt = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.WebReport.GetGroupPemissionCydaLixRptList(currentUser.ID,GetLanguageType());
			}
			else
			{
				dt = Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.WebReport.GetPemissionCydaLixRptList(currentUser.Owner.ID,GetLanguageType());
			}
			return dt;
		}

		/// <summary>
		/// Protected so the page markup can use it to label a row's type; only 1–10 and 21–27 have
		/// labels, and anything else, such as 0 or 11, gets "其他".
		/// </summary>
		protected string GetRptType(int type)
		{
			switch (type)
			{
				case 1:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("人事之职员信息", "009039047852");
				case 2:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("人事之职位信息", "009039047853"); 
				case 3:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("人事之组织信息", "009039047854"); 

				case 4:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("招聘之用工申请", "009039047855"); 
				case 5:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("招聘之录用意见", "009039047856"); 
				case 6:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("招聘之应聘简历", "009039047857");

				case 7:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训之部门申请", "009039047858"); 
				case 8:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训之活动评价", "009039047859"); 
				case 9:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训之课程考核", "009039047860");
				case 10:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训之活动安排", "009039047861"); 
				case 21:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("人事", "009039047845");
				case 22:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效", "009039047846");
				case 23:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("招聘", "009039047693");
				case 24:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训", "009039047847");
				case 25:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("考勤管理", "009039047848");
				case 26:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("社保福利", "009039047849");
				case 27:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("素质指标", "009039047850");
				default:
					return Kingdee.ERP.HRMS.Common.HRResource.GetResource("其他", "009039047851");
			}

		}

		private int GetLanguageType()
		{
			// The match ignores case, so "EN" gives 2 and "zh-CHT" gives 3; any other culture,
			// including "zh-chs", gives 1.
			switch(this.CultureName.ToLower())
			{
				case "zh-cht":
					return 3;
				case "en":
					return 2;
				default:
					return 1;
			}
		}

		private string GetRefInfoSql()
		{
			// ##TableName and ##FieldName are literal placeholders. The script stores the name of
			// a field in that table whose ID appears as some field's RefFieldID, then runs a
			// dynamic SELECT of that field plus ##FieldName.
			string sql = @"
DECLARE @FRefFieldName nvarchar(200)

SELECT @FRefFieldName = sys_field_name_ FROM HRMS_Fields 
WHERE TableID = (SELECT TOP 1 ID FROM HRMS_Tables WHERE sys_table_name = '##TableName')
AND ID IN (SELECT RefFieldID FROM HRMS_Fields)

exec('SELECT '+ @FRefFieldName + ',' + '##FieldName' + ' FROM '+ '##TableName')
					";
			return sql;
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit so Load and the grid event are wired when
			// they fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
