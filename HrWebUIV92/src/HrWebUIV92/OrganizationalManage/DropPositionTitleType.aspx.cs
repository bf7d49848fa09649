/*
 * Confirmation dialog for deleting title categories whose IDs arrive as the comma-separated
 * DeleteItemsID parameter. On first load it lists their names, HTML-encoded and comma-joined in
 * ltDeleteItemInfo, with a warning after each category that already has specialities. The OK click
 * deletes each category, collects the names of those whose Delete returns false, and then either
 * redirects to the error page with those names or closes the dialog returning true.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// 说明 : 菜单删除职称类别节点
	/// </summary>
	public class DropPositionTitleType : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(DropPositionTitleType));
			if(!this.IsPostBack)
			{
				// Without DeleteItemsID nothing is listed.
				if(Request.Params["DeleteItemsID"] == null || Request.Params["DeleteItemsID"] =="")
				{return;}
				string deletePara = Request.Params["DeleteItemsID"];
				string[] deleteList = deletePara.Split(',');
				
                Guid deleteItemID;   //待删的职称类别的ID值
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory tempObj;
				foreach (string deleteItem in deleteList)
				{
					// Empty pieces from a trailing or doubled comma, as in "a,,b", are skipped;
					// any other piece must be a GUID or the Guid constructor throws.
					if(deleteItem !=null && deleteItem !=string.Empty)
					{
						deleteItemID=new Guid(deleteItem);
                        tempObj = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory(deleteItemID);
						if (this.ltDeleteItemInfo.Text != "")
						{
							// The separator goes only between names, so two categories show as
							// "A,B".
							this.ltDeleteItemInfo.Text += ",";
						}
						this.ltDeleteItemInfo.Text += Server.HtmlEncode(tempObj.Name);
                        if (tempObj.GetSpecialities().Count > 0)
                        {
                            this.ltDeleteItemInfo.Text += Kingdee.ERP.HRMS.Common.HRResource.GetResource("（该职称类别下已经存在相关的职称，是否删除？）", "009019029748");
                        }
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

            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009019028938");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}

		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string deletePara;
			char [] dot = {','};
			string [] deleteList;
			deletePara = Request.Params["DeleteItemsID"];
			deleteList = deletePara.Split(dot);
			string notDeleteListName="";
			
			foreach(string deleteItem in deleteList)
			{
				if(deleteItem !=null && deleteItem !=string.Empty)
				{	
                    Guid deleteItemID = new Guid(deleteItem);   //待删的职称类别的ID值
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory deleteObj = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory(deleteItemID);
					// A false result is recorded instead of stopping the loop, so the remaining
					// categories are still deleted.
					bool isSuccess = deleteObj.Delete();
					if (!isSuccess)
					{
						if (notDeleteListName == "")
						{
                            notDeleteListName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未成功删除的职称类别：", "009019029749") + deleteObj.Name;
						}
						else
						{
							notDeleteListName = notDeleteListName + "," + deleteObj.Name;
						}
					}
				}
			}
			if (notDeleteListName != "")
			{
                // Response.Redirect with only a URL ends the response, so WindowClose below runs
                // only when every deletion succeeded.
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除职称类别提示", "009019029750")) + "~" + Server.HtmlEncode(notDeleteListName) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未成功删除原因：这些类别下的职称被引用过，请先删除引用！", "009019029751"));
			}
			this.WindowClose();
		}

		/// <summary>
		/// 窗口关闭
		/// </summary>
		private void WindowClose()
		{
			this.ltscript.Text = "m_dictReturn = true;window.close();";
		}
	}
}
