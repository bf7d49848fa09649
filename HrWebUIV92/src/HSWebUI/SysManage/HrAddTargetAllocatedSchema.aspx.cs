/*
 * Shows a dialog with a name box and a sort-number box, and saves them as a new TargetCategory.
 * After the save, the dialog either clears the inputs for another entry or writes script that sets
 * PageReturnValue and closes the window. Page_Load sets the localized text and resets the hidden
 * added-flag to "0" on the first request only. The OK handler sets the flag to "1" after any save,
 * and the flag then carries across postbacks.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;

namespace HSWebUI.SysManage
{
	public class  HrAddTargetAllocatedSchema: Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

		protected System.Web.UI.WebControls.TextBox txtSchemaName;
		protected System.Web.UI.WebControls.TextBox txtSchemaSortNum;
        protected System.Web.UI.WebControls.CheckBox rbt_isConAdd;
		protected System.Web.UI.WebControls.LinkButton lbSure;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtTargetID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAddedCategoryFlag;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrAddTargetAllocatedSchema)); 
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				this.RequiredFieldValidator1.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("必填项","009019028100");
				this.RequiredFieldValidator2.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("必填项","009019028100");
                this.rbt_isConAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是否连续添加","009019028099");

				// "0" means nothing has been saved yet. It is set only on the first request, so a
				// "1" written by the OK handler survives later postbacks.
				txtAddedCategoryFlag.Value="0";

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
			this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            
			this.imgBtnCancel.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009019027595");			
			this.imgBtnOk.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009019027594");
		}
		#endregion
		
		private void imgBtnOk_Click(object sender, System.EventArgs e)
		{
			TargetCategory cate=new TargetCategory();
			cate.CategoryName=txtSchemaName.Text.Trim();
			cate.SerialCode=txtSchemaSortNum.Text.Trim();
			cate.Save();

            if (rbt_isConAdd.Checked)
            {
				// The inputs are cleared and the window stays open, so another category can be
				// typed straight away.
				txtSchemaName.Text="";
				txtSchemaSortNum.Text="";
            }
            else
            {
                // 关闭窗口
                ltscript.Text = "PageReturnValue=true;window.close();";
            }
			// The flag is set after every save, including continuous-add mode, where the window is
			// not closed.
			txtAddedCategoryFlag.Value="1";
		

		}		
	}
}
