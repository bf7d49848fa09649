/*
 * Code-behind for an advanced filter page. On first load it either restores its controls from a
 * saved filter schema, or it sets both hidden dates to today and the type to "0". A saved schema's
 * HighLevels string holds eight pipe-separated fields in a fixed order: org unit text, unit IDs,
 * two dates, type, and three status flags stored as "1" when checked. The checkbox captions and
 * RangesCode are set on every request, postbacks included.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// RequirementAdvanceFilter 的摘要说明。
	/// </summary>
	public class RequirementAdvanceFilter : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtOrgUnit;
		protected System.Web.UI.WebControls.CheckBox chkUnCheck;
		protected System.Web.UI.WebControls.CheckBox chkChecked;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitIDs;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdType;
		/// <summary>
		/// Permission code for one fixed permission item. It is recomputed on every load and, being
		/// protected, the .aspx markup can use it.
		/// </summary>
		protected string RangesCode;
		protected System.Web.UI.WebControls.CheckBox chkApproving;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(RequirementAdvanceFilter));

			this.chkUnCheck.Text = HRResource.GetResource("未审核", "009039044901");
			this.chkChecked.Text = HRResource.GetResource("已审核", "009039044902");
			this.chkApproving.Text = HRResource.GetResource("审批中", "009039044903");
            this.RangesCode = WebUtils.GetPermissionCode(new Guid[] { new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a") });
			if(!IsPostBack)
			{
				// A null or empty SchemaId falls through to the defaults branch. A value that is
				// not a GUID makes the Guid constructor throw.
				if(Request["SchemaId"] != null && Request["SchemaId"] != "")
				{
					FilterSchema schema = new FilterSchema(new System.Guid(Request["SchemaId"]));
					this.InitialControl(schema.HighLevels);
				}
				else
				{
					// Both range ends default to the same day, giving a one-day range in the
					// server culture's short date format.
					string date = System.DateTime.Today.ToShortDateString();
					this.hdDate1.Value = date;
					this.hdDate2.Value = date;
					this.hdType.Value = "0";
				}
			}
		}

		
		/// <summary>
		/// 加载查询条件
		/// </summary>
		/// <param name="values"></param>
		private void InitialControl(string values)
		{
			// An empty HighLevels string leaves every control at its markup default, so a saved
			// but empty schema does not get today's dates either.
			if(values == "")
			{
				return;
			}
			string[] schema = values.Split('|');
			// Any other field count is ignored as a whole, so a seven-field string fills no
			// control at all rather than filling some of them.
			if(schema.Length==8)
			{
				this.txtOrgUnit.Text = schema[0];
				this.hdUnitIDs.Value = schema[1];
				this.hdDate1.Value = schema[2];
				this.hdDate2.Value = schema[3];
				this.hdType.Value = schema[4];
				// Only the exact string "1" checks a box; "0", "true" or an empty field leave it
				// unchecked.
				this.chkUnCheck.Checked = schema[5]=="1";
				this.chkChecked.Checked = schema[6]=="1";
				this.chkApproving.Checked = schema[7]=="1";
			}
		}

		#region Web Form Designer generated code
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
	}
}
