/*
 * Shows a read-only list of recruitment position names for the comma-separated IDs passed in the
 * request, with localized OK and Cancel buttons.
 */
using System;
using HRResource = Kingdee.ERP.HRMS.Common.HRResource;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
	public class RecruitUnitConfirm : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtChoosed;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(RecruitUnitConfirm));
            btnOk.Text = HRResource.GetResource("确定", "009039044261");
            btnCancel.Text = HRResource.GetResource("取消", "009039044262");

			// Names are appended only on the first request; the text box keeps its text across
			// postbacks, so appending again would repeat each name.
			if (!IsPostBack)
			{
				string activityId = Request.Params["ItemsID"];
				// Each entry must be a GUID; "a,b" gives two lookups, and an entry that is not a
				// GUID throws when parsed below.
				string[] ids = activityId.Split(',');
				foreach (string s in ids)
				{
					RecruitPosition recruitPosition = new RecruitPosition(new Guid(s));
					if (recruitPosition!=null)
					{
						this.txtChoosed.Text+=recruitPosition.PositionName+"\r";
					}
				}
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
