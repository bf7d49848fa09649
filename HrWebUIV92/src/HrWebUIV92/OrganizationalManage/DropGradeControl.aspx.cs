/*
 * Confirmation page for deleting one grade control rule, named by the GradeControlid query string.
 * On first load it finds the organizational unit the rule covers and checks that unit's code
 * against the current user's permission ranges. A user with no matching range is sent to the
 * shared error page; otherwise the rule name is shown. Clicking the confirm link deletes the rule
 * and writes a script that sets m_dictReturn and closes the dialog window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// DropGradeControl 的摘要说明。
	/// </summary>
	public class DropGradeControl : Kingdee.HR.Base.KDBasePage
	{
		#region 参数
		
		/// <summary>
		/// Guid.Empty until Page_Load reads the query string.
		/// </summary>
		protected Guid m_gradeControlID ; //职次控制ID

		#endregion

		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.ImageButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(DropGradeControl));
			// Parsed before the IsPostBack check because lbSure_Click runs on a postback and needs
			// the same ID; a value that is not a GUID throws here.
			if(Request.QueryString["GradeControlid"] != null && Request.QueryString["GradeControlid"] != string.Empty)
				 m_gradeControlID = new Guid(Request.QueryString["GradeControlid"]);
			 
           if ( !IsPostBack )
            {
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl gcObj = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.GetGradeControlByGradeControlID(m_gradeControlID);//获得职次控制规则对象		

				OrganizationalUnit oobj = OrganizationalUnit.GetOrganizationalUnit(gcObj.Range);//删除该职等控制规则的用户必须具有该范围权限	
		
				string controlScope = oobj.Code;//取得删除该职次规则范围
				//分成编码范围的数组
				string[] userPermissionRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
				bool isPermissionScope = false;
				foreach(string permRanges in userPermissionRanges)
				{           
					// Codes are matched by prefix, so a range covers its own unit and every unit
					// below it. For example, range "KD01.0001" covers unit "KD01.0001.0002". An
					// empty range list leaves isPermissionScope false and leads to the redirect.
					if(controlScope.StartsWith(permRanges))
					{
						isPermissionScope = true;
						break;
					}
				}
				if(isPermissionScope)
				{				
					this.ltDeleteItemInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("受控组织单元：", "009019029692") + Server.HtmlEncode(gcObj.GradeControlName);					
				}
				else
				{
                    // The error page takes two URL-encoded messages joined by '~'.
                    string strError = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职等控制规则选择有误！", "009019029689"));
                    string strError2 = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("必须是拥有“", "009019029690") + oobj.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("”权限的职员才能删除该职等控制规则！", "009019029691"));
					string strUrl="../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strError + "~" + strError2;
					Response.Redirect(strUrl);
					return;
				}

			}
		}

		private void lbSure_Click(object sender, System.EventArgs e)
		{				
			try
			{
				// If the delete throws, the redirect in the catch ends the response, so
				// WindowClose is reached only after a successful delete.
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.DropGradeControl(m_gradeControlID);				
			}
			catch(Exception ex)
			{
                string apperr = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除职等控制规则失败！", "009019029693"));
				string err2 = ex.Message;
				string strUrl="../ErrHandle/HumanSystemError.aspx?ErrMsg=" + apperr + "~"+err2;
				Response.Redirect(strUrl);
			}
			WindowClose();
		}

		private void WindowClose()
		{
			// The script is rendered into the page after the postback; it sets m_dictReturn to
			// true and then closes the window.
			ltscript.Text = "m_dictReturn = true;window.close();";
		}

		#region Web 窗体设计器生成的代码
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
			this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
			this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion
	}
}
