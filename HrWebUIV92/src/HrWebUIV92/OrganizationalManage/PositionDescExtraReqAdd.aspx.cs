/*
 * Adds or edits one extra requirement, a title plus a description, on a position's description
 * from a popup page. Page_Load checks the Mode and PositionID query parameters, and also
 * ExtraReqID in Edit mode. On first load it fills the title dropdown from the existing
 * requirements, and in Edit mode it preloads the stored title and description. On confirm,
 * imgBtnSure_Click dispatches by Mode to DoCreate or DoEdit, which read the IDs back from the
 * hidden fields set on first load. On success it renders script that sets m_dictReturn and closes
 * the window.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
	public class PositionDescExtraReqAdd : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.DropDownList txtLevel;
		protected System.Web.UI.WebControls.Label lterrmsg;
		protected System.Web.UI.WebControls.Literal ltTitle;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdExtraReqID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtDesc;
		protected System.Web.UI.WebControls.DropDownList TitleList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl TitleDesc;
		protected System.Web.UI.WebControls.TextBox txtTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            PrepareResources(typeof(PositionDescExtraReqAdd));

            RequiredFieldValidator1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("说明不能为空！", "009019030436");
			WebUtils.AssertExist(Request["Mode"],Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数Mode不能为空！", "009019030439"));
			WebUtils.AssertExist(Request["PositionID"],Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数PositionID不能为空！", "009019030410"));
			// ExtraReqID is demanded only in Edit mode, so Add mode works with just Mode and
			// PositionID.
			if(Request["Mode"]=="Edit")
			{
				WebUtils.AssertExist(Request["ExtraReqID"],Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数ExtraReqID不能为空！", "009019030437"));
			}

			if(!IsPostBack)
			{
				// DoCreate and DoEdit read the position from this hidden field, not from the query
				// string, so it must be filled on the first load.
				hdPositionID.Value = Request["PositionID"];

				// Every title already used by any requirement becomes a choice. ListItem equality
				// compares text and value, so the Contains check keeps each title once even when
				// several requirements share it.
				foreach(PositionDescExtraReq extraReq in PositionDescExtraReq.List())
				{
					ListItem li = new ListItem(extraReq.Title,extraReq.Title);
					if(!TitleList.Items.Contains(li))
					{
						TitleList.Items.Add(li);
					}
				}

				// The blank item at index 0 stands for "no existing title chosen"; DoCreate's
				// checks rely on SelectedIndex 0 meaning exactly that.
				TitleList.Items.Insert(0,string.Empty);
				// Only Add mode lets the user pick an existing title; Edit mode hides the list and
				// its caption and edits the title in the text box alone.
				if(Request["Mode"]!="Edit")
				{
					TitleList.Visible=true;
					TitleDesc.Visible=true;
				}
				else
				{
					PositionDescExtraReq extraReq = PositionDescExtraReq.GetInstance(new Guid(Request["ExtraReqID"]));
					
					txtDesc.Text = extraReq.Description;
					
					txtTitle.Text = extraReq.Title;
					
					TitleList.Visible=false;
					TitleDesc.Visible=false;
					
					hdExtraReqID.Value=Request["ExtraReqID"];
				}
			}
		}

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			WebUtils.AssertExist(Request["Mode"],Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数Mode不能为空！", "009019030439"));
			
			bool bDone = false;

			// A Mode other than "Add" or "Edit" leaves bDone false, so nothing is saved and the
			// window stays open.
			switch(Request["Mode"])
			{
				case "Add":
					bDone = DoCreate();
					break;
				case "Edit":
					bDone = DoEdit();
					break;
			}

			if(bDone)
			{
				// The literal renders this script into the page, so the popup reports success to
				// its opener and closes itself.
				ltscript.Text="m_dictReturn=true;window.close();";
			}

		}

		private bool DoCreate()
		{
			WebUtils.AssertExist(hdPositionID.Value,Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数PositionID不能为空！", "009019030410"));
			
            //开始验证
			if(txtTitle.Text.Trim()!=string.Empty&&TitleList.SelectedIndex!=0)
			{
				lterrmsg.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("只能输入一个新的任职要求的标题或选择一个已有的标题！", "009019030441");
				return false;
			}
			if(txtTitle.Text.Trim()==string.Empty&&TitleList.SelectedIndex==0)
			{
				lterrmsg.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入一个新的任职要求的标题或选择一个已有的标题！", "009019030442");
				return false;
			}
			string title = null;

			// A typed title wins; otherwise the selected item's value is used, and that value is
			// the title text itself.
			if(txtTitle.Text.Trim()!=string.Empty)
			{
				title=txtTitle.Text.Trim();
			}
			else
			{
				title = TitleList.SelectedItem.Value;
			}
			Position pos = new Position(new Guid(hdPositionID.Value));
			// The requirement is attached to the position's description ID, not to the position
			// ID.
			PositionDescExtraReq.Create(pos.Description.ID,title,txtDesc.Text,0);
			
			return true;
		}

		private bool DoEdit()
		{
			WebUtils.AssertExist(hdExtraReqID.Value,Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数hdExtraReqID.Value不能为空！", "009019030443"));
			WebUtils.AssertExist(hdPositionID.Value,Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数hdPositionID.Value不能为空！", "009019030444"));

			Position pos = new Position(new Guid(hdPositionID.Value));
			// Edit never looks at TitleList; the title comes only from the text box and is not
			// trimmed here, unlike in DoCreate.
			PositionDescExtraReq.Update(new Guid(hdExtraReqID.Value),pos.Description.ID,txtTitle.Text,txtDesc.Text,0);
			
			return true;
			
		}
	}
}
