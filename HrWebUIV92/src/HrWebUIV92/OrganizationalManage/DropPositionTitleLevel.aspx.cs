/*
 * Code-behind for a confirmation dialog that deletes SpecialLevel records whose GUIDs arrive
 * comma-separated in the DeleteItemsID request parameter. On first load it shows their names as an
 * HTML-encoded, comma-joined list. The confirm button reads the same parameter again and calls
 * Delete on each record, collecting the names of those whose Delete returns false. Any failure
 * redirects to the error page; otherwise the dialog closes with m_dictReturn set.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	///	功能描述：删除职称级别,出错原因：在此等级下面已经有职称
	/// 开发日期：2005-07-26
	/// </summary>
	public class DropPositionTitleLevel : Kingdee.HR.Base.KDBasePage
	{
        protected KDErpButton imgHightLevel;
        protected KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltscript;

		#region 页面调用主要方法
		//##########################页面调用主要方法#####################
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 显示要删除的信息
			if(!IsPostBack)
			{
				// A missing or empty parameter leaves the name list blank and skips every lookup.
				if(this.Request.Params["DeleteItemsID"] == null || this.Request.Params["DeleteItemsID"] == "")
				{
					return;
				}
				string DeleteItemsIDs = this.Request.Params["DeleteItemsID"];
				string[] DeleteIDs = DeleteItemsIDs.Split(',');
				foreach(string DeleteID in DeleteIDs)
				{
					// Empty pieces produced by stray commas, as in 'a,,b,', are skipped. A
					// non-empty piece that is not a GUID makes the Guid constructor throw.
					if(DeleteID != null && DeleteID != string.Empty)
					{
						System.Guid tmpID = new System.Guid(DeleteID);
						Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialLevel entity = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialLevel(tmpID);
						// A separator goes only before the second and later names, so names A then
						// B display as 'A,B'.
						if(ltDeleteItemInfo.Text != "")
						{
							ltDeleteItemInfo.Text += ",";
						}
						ltDeleteItemInfo.Text += Server.HtmlEncode(entity.Name);
					}
				}
			}
		}

        protected override void OnInit(EventArgs e)
        {
            // PrepareResources and InitializeComponent run before base.OnInit, so handlers and
            // captions are in place before Init is raised.
            PrepareResources(System.Type.GetType("HrWebUIV92.OrganizationalManage.DropPositionTitleLevel"));
            InitializeComponent();
            base.OnInit(e);
        }
		#endregion

		#region 私有方法
		//##########################私有方法#####################
		/// <summary>
		/// 确定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			//获得删除项目
			string DeleteItemsIDs = this.Request.Params["DeleteItemsID"];
			// On the postback the IDs are taken from the request again rather than kept from the
			// first load.
			string[] DeleteIDs = DeleteItemsIDs.Split(',');
			string errMesage = "";
			foreach(string DeleteID in DeleteIDs)
			{
				if(DeleteID != null && DeleteID != string.Empty)
				{
					System.Guid tmpID = new System.Guid(DeleteID);
					Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialLevel entity = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialLevel(tmpID);
					// A failed delete shows up as a false return, not an exception. The loop keeps
					// going so every ID is attempted, and the message grows as 'prefix A', then
					// 'prefix A,B'.
					if(entity.Delete()==false)
					{
						if(errMesage == "")
						{
							errMesage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未成功删除的职称级别：", "009019029743")+entity.Name.Trim();
						}
						else
						{
							errMesage = errMesage +","+ entity.Name.Trim();
						}
					}
				}
			}
            // If any item failed, the browser goes to the error page with title and detail joined
            // by '~'. The appended text gives the reason: those levels still have titles under
            // them.
            if (errMesage!= "")
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除职称级别提示", "009019029744"))
                                        + "~" + Server.HtmlEncode(errMesage + "! ") + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未成功删除原因：这些职称级别对应着职称！", "009019029745"));
            }

			// Reached only when every delete succeeded, since Response.Redirect ends the request.
			WindowClose();
		}

		/// <summary>
		/// 关闭窗口
		/// </summary>
		private void WindowClose()
		{
			this.ltscript.Text = "m_dictReturn = true;window.close();"; 
		}
		#endregion

		#region Web 窗体设计器生成的代码
		//##########################Web 窗体设计器生成的代码#####################
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
	
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
		}
		#endregion
	}
}
