/*
 * Confirms and performs deletion of one or more role schemas passed as a comma-separated id list.
 * On first load the ids go into a hidden field so they survive the postback. The prompt becomes
 * the stronger "referenced" warning if any schema has activities linked to it, and the encoded
 * names are shown. Confirm runs doDelete through RunInTransaction. On success it emits script that
 * closes the window with a true result; on any exception it shows the message and leaves the
 * window open.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HR_APPWeb.Appraisal
{
	/// <summary>
	/// ObjectiveRoleSchemeDrop 的摘要说明。
	/// </summary>
	public class ObjectiveRoleSchemeDrop : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Literal ltPrompt;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSchemeIds;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(HR_APPWeb.Appraisal.ObjectiveRoleSchemeDrop));
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
			imgHightLevel.Text = HRResource.GetResource("高级>>","009036039997");
			if(!IsPostBack)
			{
                // doDelete reads the ids back from this hidden field on the confirm postback, not
                // from the request.
                hdSchemeIds.Value = Request["schemeIds"];
				if(hdSchemeIds.Value == "")
				{
					// With no ids the page keeps its default prompt and shows no names.
					return;
				}
				string[] schemesArr = hdSchemeIds.Value.Split(',');
				ltPrompt.Text = HRResource.GetResource("确定删除所选模板吗？","009036042902");
				// Stops at the first referenced schema, so at most one query runs per id and the
				// warning is chosen once.
				for(int i = 0; i < schemesArr.Length; i ++)
				{
					if(IsRefrenced(new Guid(schemesArr[i])))
					{
						ltPrompt.Text = HRResource.GetResource("所选模板中存在已被引用的模板，确定删除吗？","009036042903");
						break;
					}
				}
				ltDeleteItemInfo.Text = Server.HtmlEncode(Request["schemeNames"]);
			}
		}

		/// <summary>
		/// 判断是否被引用
		/// </summary>
		/// <returns></returns>
		private bool IsRefrenced(Guid schemeId)
		{
			// Counts activities whose role belongs to the given schema, following activity to role
			// to schema; any count above zero means the schema is in use.
			string sql = @"select count(*) from APD_ObjectiveActivities T1 
							inner join APD_Objective_Role T2 on T2.FID = T1.FObjectiveRoleID
							inner join APD_Objective_RoleSchema T3 on T3.FID = T2.FRoleSchemaID 
							and T3.FID = ?";
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("", schemeId));
			if (int.Parse(dt.Rows[0][0].ToString()) > 0) {
                return true;
			}
			return false;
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
			imgBtnSure.Click += new System.EventHandler(imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			RunInTransaction rt = new RunInTransaction();
			RunInTransactionDelegate rid = new RunInTransactionDelegate(doDelete);
			try
			{
				rt.Run(rid);
				WindowClose();
			}
			catch(Exception ex)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message, ""));
			}
		}

		private void doDelete()
		{
			string[] idArr = hdSchemeIds.Value.Split(',');
			string ids = "";
			// Builds one positional placeholder per id, e.g. three ids give "?,?,?", matching the
			// parameter order from MakeIdParams.
			for(int i = 0; i < idArr.Length; i ++)
			{
				if(i > 0)
				{
					ids += ",";
				}
				ids += "?";
			}
			// Activities of the deleted roles are not removed. They are repointed to one fresh
			// GUID shared by this whole delete call, so they keep existing without pointing at a
			// deleted role.
			Guid orphanRoleId = Guid.NewGuid();
			string cmd =@"update APD_ObjectiveActivities set FObjectiveRoleID = '" + orphanRoleId + @"' where FObjectiveRoleID in
								(select FID from APD_Objective_Role where FRoleSchemaID in (" + ids + @") )"; 
			// The order matters. Activities are found through the roles' FRoleSchemaID, so they
			// must be updated before the roles are deleted, and the roles before their schemas.
			DbUtils.RunCommand(cmd, MakeIdParams(idArr));
			cmd = "delete APD_Objective_Role where FRoleSchemaID in (" + ids + ")";
			DbUtils.RunCommand(cmd, MakeIdParams(idArr));
			cmd = "delete APD_Objective_RoleSchema where FID in (" + ids + ")";
			DbUtils.RunCommand(cmd, MakeIdParams(idArr));
		}

		/// <summary>
		/// 生成模板ID参数
		/// </summary>
		private IDbDataParameter[] MakeIdParams(string[] idArr)
		{
			// One GUID parameter per id, in list order; a malformed id throws FormatException,
			// which reaches the catch in imgBtnSure_Click.
			IDbDataParameter[] pars = new IDbDataParameter[idArr.Length];
			for(int i = 0; i < idArr.Length; i ++)
			{
				pars[i] = DbUtils.MakeGuidInParam("", new Guid(idArr[i]));
			}
			return pars;
		}

		private void WindowClose()
		{
			// The true result tells the opener that a deletion happened.
			ltscript.Text = "pageReturnResult = true;window.close();";
		}
	}
}
