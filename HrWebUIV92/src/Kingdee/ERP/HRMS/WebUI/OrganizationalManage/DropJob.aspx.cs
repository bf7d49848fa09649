/*
 * Confirms and deletes one or more jobs whose GUIDs arrive comma-separated in "DeleteItemsID".
 * First load lists the HTML-encoded job names joined by commas. On confirm each job is checked in
 * list order. A job under grade control for the "unitid" unit, or one still used by positions,
 * sends the user to the error page; otherwise the job is quashed. WindowClose writes the closing
 * script only after every item has gone through.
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
	/// 删除职务界面
	/// </summary>
	public class DropJob : KDBasePage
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
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
		}
		#endregion

		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(DropJob));
            if (!IsPostBack)
            {
                // This uses the same format the confirm handler reads: empty entries are skipped,
                // and an entry that is not a GUID throws.
                string deleteItem = Request.Params["DeleteItemsID"];

                string[] itemsID = deleteItem.Split(',');

				foreach(string id in itemsID)
				{
					if(!string.IsNullOrEmpty(id))
					{
                        Job jobInfo = new Job(new Guid(id));
						if(jobInfo!=null)
						{
                            // A comma is added only after the first name, so three jobs show as
                            // "A,B,C".
                            if (ltDeleteItemInfo.Text != "")
                            {
                                ltDeleteItemInfo.Text += ",";
                            }
							ltDeleteItemInfo.Text+=Server.HtmlEncode(jobInfo.Name);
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
			
			foreach(string id in itemsID)
			{
				if(!string.IsNullOrEmpty(id))
				{
                    Job jobInfo = new Job(new Guid(id));
                    if (jobInfo != null)
                    {
                        // Read for each item although it does not change within the request. A
                        // missing or empty value leaves Guid.Empty for the check.
                        Guid unitID = Guid.Empty;
                        if (Request.QueryString["unitid"] != null && Request.QueryString["unitid"] != string.Empty)
                        {
                            unitID = new Guid(Request.QueryString["unitid"]);
                        }
                        // Grade control is checked first, then usage. Either refusal redirects and
                        // stops the remaining items from being processed.
                        if (GradeControl.IsJobInGradeControl(jobInfo.ID, unitID))
                        {
                            string MesTitle = Server.UrlEncode(HRResource.GetResource("删除职务失败！", "009019029696"));
                            string MesContent = Server.UrlEncode(HRResource.GetResource("职务", "009019028129")+" "+ jobInfo.Name+" "+HRResource.GetResource("在受控职等范围内，不能删除！", "009019029697"));
                            string addrnew = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + MesTitle + "~" + MesContent;
                            Response.Redirect(addrnew);
                            return;
                        }
                        // Any position that uses the job blocks its deletion.
                        if (jobInfo.Positions.Count>0)
                        {
                            string MesTitle = Server.UrlEncode(HRResource.GetResource("删除职务失败！", "009019029696"));
                            string MesContent = Server.UrlEncode(HRResource.GetResource("职务", "009019028129")+" "+ jobInfo.Name+" "+ HRResource.GetResource("已经被运用，不能删除！", "009019029679"));
                            string addrnew = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + MesTitle + "~" + MesContent;
                            Response.Redirect(addrnew);
                            return;
                        }
                        try
                        {
                            // Jobs earlier in the list are already quashed when a later one is
                            // refused or fails, so a partial deletion can remain.
                            jobInfo.Quash();
                        }
                        catch(System.Exception exp)
                        {
                            string MesTitle = Server.UrlEncode(HRResource.GetResource("删除职务失败！", "009019029696"));
                            // The exception message is appended after the encoded title and the
                            // '~'.
                            string MesContent = exp.Message;
                            string addrnew = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + MesTitle + "~" + MesContent;
                            Response.Redirect(addrnew);
                        }
                    }
				}
			}
            // Reached only when every listed job has been deleted. The script sets m_dictReturn to
            // true before closing the window.
            this.WindowClose();
		}

        private void WindowClose()
        {
            this.ltscript.Text = "m_dictReturn = true;window.close();";
        }
	
	}
}
