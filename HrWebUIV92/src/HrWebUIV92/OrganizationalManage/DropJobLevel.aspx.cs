/*
 * A confirmation page for deleting job levels whose IDs arrive comma-separated in DeleteItemsID.
 * First load shows their HTML-encoded names as a list. The confirm button reads the same parameter
 * again and deletes the levels one by one. It redirects to the error page with a '~'-joined pair
 * of messages when a level is under grade control for the unit, is still used by positions, or
 * Delete throws. Only when every level gets through does the script set m_dictReturn true and
 * close the window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowSystem;
using Kingdee.ERP.HRMS.WebUI.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.Common;
using Kingdee.ERP.HRMS.BusinessFacade.SysUserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// DropJobLevel 的摘要说明。
	/// </summary>
	public class DropJobLevel : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		/// <summary>
		/// Stays Guid.Empty unless an unitid query value is given, and that value is then used for
		/// every level checked.
		/// </summary>
		protected System.Guid unitID;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo; //删除对象提示信息;
		protected System.Web.UI.WebControls.Literal ltscript; //脚本;


		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(DropJobLevel));
            
            if (!this.IsPostBack)
			{
				//初始化
				string delItemIDs = Request.Params["DeleteItemsID"];
				// DeleteItemsID must be present. Empty entries from stray commas are skipped
				// below, but every other entry must be a Guid string.
				string[] arrID= delItemIDs.Split(new char[]{','});

				foreach(string strID in arrID)
				{
					if(strID != null && strID != "" && strID != string.Empty)
					{
						Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel curLevel = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel(new Guid(strID));
						
						if(curLevel != null)
						{
							// A separator goes before every name except the first; for example,
							// levels X and Y show as "X,Y".
							if(ltDeleteItemInfo.Text != "")
								this.ltDeleteItemInfo.Text += ","; 
							this.ltDeleteItemInfo.Text += Server.HtmlEncode(curLevel.Name);
						}
						else
							throw new Exception(strID);
					}
				}

			}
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
		}
		#endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string delItemIDs = Request.Params["DeleteItemsID"];
            string[] arrID = delItemIDs.Split(new char[] { ',' });

            // Levels are deleted in the posted order, and the first blocked level stops the loop.
            // For example, with L1,L2 where L2 is used, L1 is already deleted by the time the
            // error page shows.
            foreach (string strID in arrID)
            {
                if (strID != null && strID != "" && strID != string.Empty)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel curLevel = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel(new Guid(strID));
                    if (curLevel != null)
                    {
                        if (Request.QueryString["unitid"] != null && Request.QueryString["unitid"] != string.Empty)
                        {
                            unitID = new Guid(Request.QueryString["unitid"]);
                        }
                        if (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.GradeControl.IsJobLevelInGradeControl(curLevel.ID, unitID))
                        {
                            //提示不能删除
                            string ErrMsg = Server.UrlEncode(HRResource.GetResource("删除职级失败！", "009019029704"));
                            string ErrMsg2 = Server.UrlEncode(HRResource.GetResource("职级", "009019029686") + curLevel.Name + HRResource.GetResource("在受控职等范围内，不能删除！", "009019029697"));
                            // The error page receives both parts in one ErrMsg value, joined with
                            // '~': title first, then detail.
                            string strPath = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrMsg2;
                            // Response.Redirect(string) ends the response, so nothing after it
                            // runs for this request.
                            Response.Redirect(strPath);
                            return;
                        }
                        if (curLevel.PositionList.Count > 0)
                        {
                            //提示不能删除
                            string ErrMsg0 = Server.UrlEncode(HRResource.GetResource("删除职级失败！", "009019029704"));
                            string ErrMsg = Server.UrlEncode(HRResource.GetResource("职级", "009019029686") + curLevel.Name + HRResource.GetResource("已经被运用，不能删除！", "009019029679"));
                            string strPath = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg0 + "~" + ErrMsg;
                            Response.Redirect(strPath); return;
                        }

                        try
                        {
                            curLevel.Delete();
                        }
                        catch (Exception ex)
                        {
                            string ErrMsg = Server.UrlEncode(HRResource.GetResource("删除职级失败！", "009019029704"));
                            // The detail part here is the exception's message rather than a
                            // resource text.
                            string ErrMsg2 = ex.Message;
                            string strPath = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrMsg2;
                            Response.Redirect(strPath);
                        }
                    }
                }
            }
            // Reached only when no level triggered a redirect.
            WindowClose();
        }

       

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void WindowClose()
		{
			this.ltscript.Text = "m_dictReturn = true;window.close();";
		}
	}
}
