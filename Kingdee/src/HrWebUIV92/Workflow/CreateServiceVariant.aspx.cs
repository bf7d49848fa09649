/*
 * Lets a user add a typed variable to the workflow service whose id arrives in the serviceId query
 * string. Every request parses that id and clears the script literal. The first render also
 * localizes the validator message and the seven type labels in the dropdown. Saving turns the
 * chosen item's Value into a DataType and refuses a name that already exists for the service.
 * Otherwise it creates the variable with the default text. The outcome goes back to the browser as
 * script in ltscript, either an alert or a window close.
 */
using System;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Base.Workflow;

namespace HrWebUIV92.Workflow
{
	public class CreateServiceVariant : Kingdee.HR.Base.KDBasePage
	{
		protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_save;
		protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close;
		protected global::System.Web.UI.WebControls.DropDownList drpVariant;
		protected global::System.Web.UI.WebControls.TextBox VariantName;
		protected global::System.Web.UI.WebControls.TextBox DefaultValue;
		protected global::System.Web.UI.WebControls.LinkButton lbSave;
		protected global::System.Web.UI.WebControls.CheckBox checked_flag;
		protected global::System.Web.UI.WebControls.Literal ltscript;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;
		/// <summary>
		/// Parsed on every request, postbacks included, so lbSave_click always has it. A missing
		/// serviceId parameter throws on ToString, and a malformed one throws in the Guid
		/// constructor, before any other work.
		/// </summary>
		protected Guid serviceId;
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(CreateServiceVariant), true); 
			// Literal text is kept in view state, so without this reset an earlier alert or close
			// script would be emitted again on the next postback.
			this.ltscript.Text="";
			this.serviceId=new Guid(Request.QueryString["serviceId"].ToString()); 
			
			if (!IsPostBack)
			{
				RequiredFieldValidator1.ErrorMessage=HRResource.GetResource("变量名称不能为空","009001024508");
				// Only Text is replaced, by index, so the markup must define at least seven items
				// in this order; their Values, which lbSave_click parses as DataType numbers, are
				// left unchanged.
				drpVariant.Items[0].Text=HRResource.GetResource("员工","009001024319");  
				drpVariant.Items[1].Text=HRResource.GetResource("职位","009001024437");
				drpVariant.Items[2].Text=HRResource.GetResource("组织单元","009001024399");
				drpVariant.Items[3].Text=HRResource.GetResource("整数","009001024510");
				drpVariant.Items[4].Text=HRResource.GetResource("数字","009001024511");
				drpVariant.Items[5].Text=HRResource.GetResource("文本","009001024512");
				drpVariant.Items[6].Text=HRResource.GetResource("时间","009001024513");

			} 
	   
		}

		private void lbSave_click(object sender,System.EventArgs e)
		{  
			int variant=int.Parse(drpVariant.SelectedItem.Value);
			// The enum cast does not check the range, and int.Parse throws if an item's Value is
			// not numeric; an item with Value "3" becomes (DataType)3.
			DataType dttype=(DataType)variant;
			string strVariant=VariantName.Text;
			// The name check is per service, so the same variable name may exist under another
			// serviceId.
			bool bflag=ProcessServiceVariantFactory.Instance.ExistsVariant(strVariant,serviceId);
			if (bflag)
			{
				ltscript.Text="alert('"+HRResource.GetResource(" 该流程变量名称已存在，请重新命名！ ","009001024515") +"');";
				return;
			}

			string strDefault = this.DefaultValue.Text;  
			try
			{
				ProcessServiceVariantFactory.Instance.CreateProcessServiceVariant(serviceId,dttype,strVariant,strDefault);
				if (checked_flag.Checked)
				{
					// In keep-open mode the inputs are emptied so another variable can be entered,
					// and hdStatus records that at least one save succeeded.
					this.VariantName.Text="";
					this.DefaultValue.Text="";
					ltscript.Text="alert('"+HRResource.GetResource(" 保存成功！ ","009001024516") +"');";                
					hdStatus.Value="success";
				}
				else
				{
					// Without keep-open, the client script sets m_dictReturn to 'success' and then
					// closes the window.
					ltscript.Text="m_dictReturn='success';window.close();";
				}
			}
			catch (Exception ex)
			{
				// The exception text is JavaScript-encoded so quotes or line breaks in it cannot
				// end the alert's string literal early.
				ltscript.Text="alert('"+System.Web.HttpUtility.JavaScriptStringEncode(ex.Message)+"');";
			}
		}

		private void drpVariant_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first, so the Load, Click and SelectedIndexChanged handlers
			// and the button captions are in place before base Init processing.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpVariant.SelectedIndexChanged += new System.EventHandler(this.drpVariant_SelectedIndexChanged);
			this.lbSave.Click += new System.EventHandler(this.lbSave_click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.btn_save.Text =HRResource.GetResource("保存","009001024517");
			this.btn_close.Text =HRResource.GetResource("取消","009001024330");
		}
		#endregion
	}
}
