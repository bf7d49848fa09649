/*
 * Confirms and deletes one or more frameworks whose GUIDs arrive comma-separated in the
 * "DeleteItemsID" request value. On first load each framework is loaded. One that already has a
 * root unit sends the user to the error page; otherwise its HTML-encoded name is added to the
 * confirmation list. On confirm each framework is quashed in list order, and the window closes
 * through the written script only if all of them succeed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;


namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	/// <summary>
	/// 删除架构图界面
	/// </summary>
	public class DropFramework : KDBasePage
	{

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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(DropFramework));
            if (!IsPostBack)
            {
                // Empty entries are skipped, so "g1,,g2," yields two items. An entry that is not a
                // GUID makes new Guid throw FormatException, and a missing value makes the Split
                // call fail on null.
                string deleteItem = Request.Params["DeleteItemsID"];

                string[] itemsID = deleteItem.Split(',');

				foreach(string id in itemsID)
				{
					if(!string.IsNullOrEmpty(id))
					{
                        Framework frameworkInfo = new Framework(new Guid(id));
						if(frameworkInfo!=null)
						{
                            // A framework with a root unit is in use and cannot be removed.
                            // Response.Redirect ends the response here, so no later item is
                            // listed.
                            if (frameworkInfo.RootUnit!=null)
                            {
                                string MesTitle = Server.UrlEncode(HRResource.GetResource("架构不能被删除！", "009019029677"));
                                string MesContent = Server.UrlEncode(HRResource.GetResource("架构", "009019029678") + frameworkInfo.Name + HRResource.GetResource("已经被运用，不能删除！", "009019029679"));
                                string addrnew = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + MesTitle + "~" + MesContent;
                                Response.Redirect(addrnew);
                            }
                            // Builds text like "A,B": a comma is added only when something is
                            // already there.
                            if (this.ltDeleteItemInfo.Text != "")
                            {
                                ltDeleteItemInfo.Text += ",";
                            }
							ltDeleteItemInfo.Text+=Server.HtmlEncode(frameworkInfo.Name);
						}
						else
						{
							throw new Exception(id);
						}
					}

				}
			}
		}



        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string deleteItem = Request.Params["DeleteItemsID"];
            string[] itemsID = deleteItem.Split(',');

            foreach (string id in itemsID)
            {
                if (!string.IsNullOrEmpty(id))
                {
                    Framework frameworkInfo = new Framework(new Guid(id));
                    if (frameworkInfo != null)
                    {
                        try
                        {
                            // Items are quashed one at a time. If one fails, the ones before it
                            // stay deleted, the redirect stops the loop and WindowClose is not
                            // reached.
                            frameworkInfo.Quash();
                        }
                        catch (Exception exp)
                        {
                            // The error message is HTML-encoded and appended after a localized
                            // title, separated by '~'.
                            string addrnew = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + HRResource.GetResource("架构", "009019029678") + "~" + Server.HtmlEncode(exp.Message);
                            Response.Redirect(addrnew);
                        }
                    }
                    else
                    {
                        throw new Exception(id);
                    }
                }
            }

            this.WindowClose();
        }

        private void WindowClose()
        {
            this.ltscript.Text = "m_dictReturn = true;window.close();";
        }
	
	}
}
