/*
 * Confirms and carries out the deletion of one or more contracts. On the first request, Page_Load
 * parses the comma-separated ItemsID query value into Guids, lists each contract's HTML-encoded
 * name with a running number, and keeps the ids in ViewState. Clicking imgBtnSure then calls
 * ContractInfo.Drop on each id in order. If every drop succeeds, the page writes script that sets
 * m_dictReturn to true and closes the window; if one throws, it shows that contract's name and the
 * exception message.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// ContractInfoDelete 的摘要说明。
	/// </summary>
	public class ContractInfoDelete : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltTitle;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		
		protected Guid[] ContractIDs
		{
			get { return (Guid[])ViewState["ContractIDs"]; }
			set { ViewState["ContractIDs"] = value; }
		}
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			// Holds the id being dropped so the catch block can name it. Earlier ids are already
			// dropped by then: with A, B, C and B failing, A is gone, B is reported and C is never
			// tried.
			Guid ContractID = Guid.Empty;
			try
			{
				for (int i = 0; i < ContractIDs.Length; i++)
				{
					ContractID = ContractIDs[i];
					ContractInfo.Drop(ContractIDs[i]);
				}
				// Reached only when every Drop returned without throwing.
				WindowClose();
			}
			catch (Exception ex)
			{
        ltTitle.Text = HRResource.GetResource("操作异常！", "009019031152");
				
				ContractInfo contractInfo = ContractInfo.GetInstance(ContractID);
				ltDeleteItemInfo.Text = Server.HtmlEncode(contractInfo.Name) + "\r\n";
				ltDeleteItemInfo.Text += ex.Message;
        buttonStatus = "close";
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(ContractInfoDelete));

			if (!IsPostBack
				&& Request.QueryString["ItemsID"] != null
				&& Request.QueryString["ItemsID"] != string.Empty)
			{
				string idOfItems = Request.QueryString["ItemsID"];

				#region 求alert是否可以通过放置GetResource(...)("确定要删除下列合同名称吗?")操作后被译制
				string[] itemForDel = idOfItems.Split(',');//获取id值数组
				Guid[]  itemsIDs = new Guid[itemForDel.Length];
				ltDeleteItemInfo.Text = string.Empty;
				ltTitle.Text = HRResource.GetResource("确定要删除下列合同名称吗?", "009019031153");
				for (int i = 0; i < itemForDel.Length; i++)
				{
					// Every part must parse as a Guid, so a trailing comma such as "a,b," leaves
					// an empty part and the constructor throws a FormatException.
					itemsIDs[i] = new Guid(itemForDel[i]);
					ContractInfo contract = ContractInfo.GetInstance(itemsIDs[i]);
					#region 在这里格式化合同名称
					ltDeleteItemInfo.Text += (i + 1) + " : " + Server.HtmlEncode(contract.Name) + "<br>";
					#endregion
				}
				#endregion
				ContractIDs = itemsIDs;
			}
		}
		
		private void WindowClose()
		{
			ltscript.Text = "m_dictReturn = true;window.close();";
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
			this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级&gt;&gt;", "009019028400");
			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		protected string buttonStatus = "";
	}
}
