/*
 * Lets the user reorder the extra requirements of one position's description. On the first request
 * the titles are bound to TitleList and the position ID is kept in a hidden field. On confirmation
 * the order is read from the hdExReqIDOeder hidden field as ID and order pairs and saved in a
 * single SetOrder call.
 */
using System;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	public class PositionDescExtraReqOrder : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.DropDownList txtLevel;
		protected System.Web.UI.WebControls.Literal lterrmsg;
		protected System.Web.UI.WebControls.Literal ltTitle;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdExReqIDOeder;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdExtraReqID;
		protected System.Web.UI.WebControls.ListBox TitleList;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(PositionDescExtraReqOrder));
            // Checked on every request, postbacks included.
            WebUtils.AssertExist(Request["PositionID"],HRResource.GetResource("参数PositionID不能为空!","009019030452"));
			if (!IsPostBack)
			{
                ltTitle.Text = HRResource.GetResource("职位 ", "009019027989") + " " + new Position(new Guid(Request["PositionID"])).Name + " " + HRResource.GetResource(" 的任职要求排列顺序", "009019030453");;
                hdPositionID.Value = Request["PositionID"];
				Position p=new Position(new Guid(hdPositionID.Value));
                // The list is filled from the position's description, not from the position
                // itself.
                TitleList.DataSource = PositionDescExtraReq.List(p.Description);
				TitleList.DataTextField="Title";
				TitleList.DataValueField="ID";
				TitleList.DataBind();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
            // On postback the position comes from the hidden field, not from the query string.
            WebUtils.AssertExist(hdPositionID.Value, HRResource.GetResource("参数hdPositionID.Value不能为空!","009019030455"));

			// Expected as "id,order;id,order;". E.g. "G1,1;G2,2;", with G1 and G2 standing for
			// GUIDs, loses its trailing semicolon, splits into two entries and yields ids [G1, G2]
			// and orders [1, 2].
			string s=hdExReqIDOeder.Value;
			if(s.EndsWith(";"))
			{
				s=s.Substring(0,s.Length-1);
			}
			if(s.Trim()!=null && s!=string.Empty)
			{
				string[] sids=s.Split(';');
				Guid [] ids=new Guid[sids.Length];
				int [] orders=new int[sids.Length];
				for(int i=0;i<sids.Length;i++)
				{
					string [] keyvalue=sids[i].Split(',');
					ids[i]=new Guid(keyvalue[0]);
					// An entry without a comma, with a bad GUID or with a non-integer order throws
					// here, before anything is saved.
					orders[i]=int.Parse(keyvalue[1]);
				}
				PositionDescExtraReq.SetOrder(ids,orders);
			}
			else
			{
				// An empty value shows the message and returns without the closing script, so the
				// dialog stays open.
				lterrmsg.Text=HRResource.GetResource("没有可供排序的任职要求!","009019030456");
				return;
			}
			// Reached only after SetOrder, so the dialog closes only once an order has been saved.
			ltscript.Text="m_dictReturn=true;window.close();";
		}
	}
}
