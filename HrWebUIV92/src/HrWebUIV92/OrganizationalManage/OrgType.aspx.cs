/*
 * Decides which detail page an organizational unit should open in, after checking that the unit
 * still exists and that the current user's permission ranges cover its code. Page_Load reads the
 * unit ID, type and optional urlSource from the query string and loads the unit. It then either
 * fills the protected url field (with unittype and the table IDs) or writes an alert-and-close
 * script into ltscript. Which permission item is checked depends on a session flag and the type
 * parameter.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// OrgType 的摘要说明。
	/// </summary>
    public partial class OrgType : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;
		protected string url,comtableid,deptableid,grptableid;
		protected string uid;
		
		protected int unittype;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(OrgType));
			// 在此处放置用户代码以初始化页面
			ltscript.Text="";
			uid=Request.QueryString["unitID"];
			Guid unitGuid=new Guid(uid);
			OrganizationalUnit orgunit=OrganizationalUnit.GetOrganizationalUnit(unitGuid);
			// Only status 1 counts as an existing unit; any other status takes the "deleted or
			// missing" alert at the end.
			if (orgunit.StatusID == 1)
			{
				string name=Request.QueryString["tb"];
				string type=Request.QueryString["type"].ToString();				
				string r="";

                // 来自人力资源管理平台
                if (Session["IsFromRenShiGuanLiUnit"] == null || Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "true")
                {
                    // A missing session flag counts as coming from the HR management platform,
                    // where type "org" and any other type check different permission items.
                    r = (type == "org") ? "AFBE9C24-1F30-4A35-9AEA-0E26AAA8AFFC" : "203D5E11-F06B-4EA2-8835-1638C341E534";
                }
                else 
                {
                    r = "7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33";
                }
				string[] ranges=Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(r));//取得当前人具有查看类型的权限
				bool rightcode=false;
				string code=orgunit.Code;
				// Prefix match: a range "01" grants a unit coded "0102". One match is enough, and
				// the loop never resets the flag.
				for(int i=0;i<ranges.Length;i++)				
				{
					if(code.StartsWith(ranges[i]))
					{
						rightcode=true;
					}
				}

				// 来自统计模块 - 门户中的查看,直接查看详细（须在员工管理权限范围内）
				if(Request.QueryString["urlSource"] != null)
				{
					string strUrlSource = Request.QueryString["urlSource"].ToString().Trim();
					if(strUrlSource.ToLower() == "myhrstatistic")
					{
						// The statistics portal adds ranges from the same permission item used in
						// the non-platform branch, so it can only widen access, never narrow it.
						foreach(string range in Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33")))
						{
							if(code.StartsWith(range))
							{
								rightcode = true;
							}
						}
					}
				}
				if(rightcode)
				{
					unittype=orgunit.CategoryID;
					//TableID写死了
					comtableid="F001F1DF-66BC-41B0-85D0-F49805E0F1CD";
					deptableid="2CAABC99-56F9-47FA-AA23-734C5A350044";
					grptableid="C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6";
					// The category picks the detail page. url stays unset if the category is none
					// of these three.
					switch(unittype)
					{				
						case (int)OrganizationalUnitCategory.BusinessGroup:
							url="BusinessGroupDetail.aspx?TableID="+grptableid+"&unitid="+uid+"&type="+type;
							break;
						case (int)OrganizationalUnitCategory.Company:		
							url="OrgUnitDetailInfo.aspx?TableID="+comtableid+"&unitid="+uid+"&type="+type;
							break;
						case (int)OrganizationalUnitCategory.Department:
							url="DepartmentDetail.aspx?TableID="+deptableid+"&unitid="+uid+"&type="+type;
							break;
					}
					// urlSource is passed on so the detail page sees the same origin.
					if(Request.QueryString["urlSource"] != null && Request.QueryString["urlSource"].Length>0 )
					{
						url = url+"&urlSource="+Request.QueryString["urlSource"];
					}
				}
				else
				{
					// The return skips building url, so the page only shows the message and closes
					// the window.
					ltscript.Text="alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 对不起，您没有查看权限! ", "009019030237") + "');window.close();";
					return;
				}
			}
			else
			{
				ltscript.Text="alert('"+ Kingdee.ERP.HRMS.Common.HRResource.GetResource("该组织单元已被删除或信息不存在！", "009019030238") +"');window.close();";
				return;
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that Page_Load is attached to Load.
		/// </summary>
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

		}
		#endregion
	}
}
