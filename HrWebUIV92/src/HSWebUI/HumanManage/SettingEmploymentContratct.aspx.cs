/*
 * Fills in the localized text of a page that marks the valid contract records under a contract
 * category as employment contracts or not. Page_Load sets the buttons, the notice and remark
 * labels, the prompt naming the category and the two radio options, on every request.
 * PrepareResources runs before any of the text lookups.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Operation ;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebControls ;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUtilities;
using Kingdee.HR.Base;
namespace HSWebUI.HumanManage
{
	/// <summary>
	/// 标记一个合同类别下所有有效的职员合同记录是否为劳动合同。主要供升级新劳动合同法的情况下使用。
	/// </summary>
	public class SettingEmploymentContratct : KDBasePage
	{


		protected KDErpButton imgBtnSure;
		protected KDErpButton imgBtnCancel;

		protected System.Web.UI.WebControls.Label lblNotice;
		protected System.Web.UI.WebControls.Label lblRemark1;
		protected System.Web.UI.WebControls.Label lblRemark2;
		protected System.Web.UI.WebControls.Label lblRemark3;
		protected System.Web.UI.WebControls.Label lblRemark4;
         protected System.Web.UI.WebControls.Label lblContractCategory;
        protected System.Web.UI.WebControls.RadioButtonList rblstIsEmploymentContract;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent hooks Page_Load to the Load event before base.OnInit runs, so the
		/// labels are filled on each request, postbacks included.
		/// </summary>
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
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(SettingEmploymentContratct));	
			// 在此处放置用户代码以初始化页面

			imgBtnSure.Text = HRResource.GetResource("确定","009019027757");

			imgBtnCancel.Text = HRResource.GetResource("取消","009019027756");

			lblNotice.Text = HRResource.GetResource("注意：","009019032736");

			lblRemark1.Text = HRResource.GetResource("1、该功能主要用于在系统升级了新劳动合同法的相关功能后，批量升级已有的职员合同记录为劳动合同；其他情况下建议不要使用此功能。","009019032737");

			lblRemark2.Text = HRResource.GetResource("2、选择一个合同类别后，使用该功能可在当前用户的操作权限范围内将该类别及其子类别下的有效的职员合同记录标记为“是”或“不是”劳动合同；对于通过续签、变更、终止、解除操作产生的失效的职员合同历史记录，不会进行标记。","009019032738");

			lblRemark3.Text = HRResource.GetResource("3、使用该功能标记劳动合同时，不会检测职员劳动合同的唯一性。对于使用该功能后可能出现的，一个职员有两条以上有效劳动合同记录的情况，建议用户查询出职员劳动合同记录后手工进行调整。","009019032739");

			lblRemark4.Text = HRResource.GetResource("4、职员劳动合同唯一性的检测功能，会在新建、修改、续签、变更职员合同记录时提供。","009019032740");

			// The category name comes from Request, so either the query string or a posted field,
			// and is HTML-encoded before it is placed into the prompt; markup in a name is shown
			// as text, and a missing name leaves the brackets empty.
			lblContractCategory.Text = string.Format(HRResource.GetResource("将[{0}]及其子类别下的有效合同记录都标记为：","009019032741"),HttpUtility.HtmlEncode(Request["contractCategoryName"]));

			// The radio list must already hold at least two items from the page markup, or
			// indexing throws; item 0 is the "is an employment contract" choice and item 1 the "is
			// not" choice.
			rblstIsEmploymentContract.Items[0].Text = HRResource.GetResource("是劳动合同","009019032742");

			rblstIsEmploymentContract.Items[1].Text = HRResource.GetResource("不是劳动合同","009019032743");
		}
	}
}
