/*
 * Add-and-edit dialog for an essentiality group. A non-empty GroupId query string selects edit
 * mode: the first load fills the form from that group and hides the continuous-add checkbox. With
 * no GroupId the dialog adds a new group. Saving rejects a duplicate name and a second default
 * group, then writes name, code and the default flag and sets hdRefresh to "1". With continuous
 * add the fields are cleared for the next entry. Otherwise ltScript emits a window-close script.
 * Any exception shows a red failure status and a warning script.
 */
using System;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.MainFrameBF;
using Kingdee.ERP.HRMS.WebUI.UserControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using System.Drawing;

namespace HrWebUIV92.AppraisalBase
{
	/// <summary>
	/// EssentialityGroupEdit 的摘要说明。
	/// </summary>
	public class EssentialityGroupEdit : KDBasePage
	{
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected global::System.Web.UI.WebControls.DropDownList ddlDefault;
		protected global::System.Web.UI.WebControls.CheckBox chkContinous;
		protected global::System.Web.UI.WebControls.TextBox txtOrderIndex;
		protected global::System.Web.UI.WebControls.Label lbStatus;
		protected  global::System.Web.UI.WebControls.LinkButton lbnSave;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
		protected global::System.Web.UI.WebControls.TextBox txtName;
		protected global::System.Web.UI.WebControls.Literal ltScript;
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(EssentialityGroupEdit));
            if (!IsPostBack)
            {
                this.chkContinous.Text = HRResource.GetResource("连续添加", "009036039699");
            }

			// Cleared on every request, because Page_Load runs before lbnSave_Click. A message
			// from an earlier save therefore disappears unless the current click sets a new one.
			this.lbStatus.Text = "";
			if(!this.Page.IsPostBack)
			{
				// Item values "1" and "0" are converted straight to the IsDefault integer in
				// lbnSave_Click.
				ddlDefault.Items.Add(new ListItem(HRResource.GetResource("是", "009036039565"), "1"));
				ddlDefault.Items.Add(new ListItem(HRResource.GetResource("否", "009036039564"), "0"));
									
				// A non-empty GroupId means edit mode; absent or empty means add mode.
				// lbnSave_Click uses the same test.
				if(base.Request.QueryString["GroupId"]!=null 
					&& base.Request.QueryString["GroupId"].ToString()!=string.Empty)
				{
					Guid id = new Guid(base.Request.QueryString["GroupId"].ToString());
					EssentialityGroup group = new EssentialityGroup(id);
					txtName.Text = group.Name;
					txtOrderIndex.Text = group.Code;
					// IsDefault must print as "1" or "0" to match an item; setting SelectedValue
					// to a value not in the list throws ArgumentOutOfRangeException.
					ddlDefault.SelectedValue = group.IsDefault.ToString();
                    // Continuous add only makes sense when creating, so it is hidden in edit mode.
                    this.chkContinous.Visible = false;
				}		
			}
		}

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
			this.lbnSave.Click+= new System.EventHandler(this.lbnSave_Click);
			this.Load+= new System.EventHandler(this.Page_Load);
			this.btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
        }


		/// <summary>
		/// Validates first, then saves. A failed validation registers a warning and returns before
		/// anything is written.
		/// </summary>
		private void lbnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				EssentialityGroup gp;
				if(base.Request.QueryString["GroupId"]==null 
					|| base.Request.QueryString["GroupId"].ToString()==string.Empty)
				{
					// The name is compared after trimming. Any existing group with that name
					// blocks the insert.
					if(EssentialityGroup.Exist("Name",txtName.Text.Trim())==true)
					{
						this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn",
							HRResource.GetResource("分组名称已经存在!", "009036040642"),""));
						return;
					}

					// At most one default group: adding a new group marked default is refused when
					// a default already exists.
					if(EssentialityGroup.IsExistDefault()==true && ddlDefault.SelectedValue=="1")
					{
						this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn",
							HRResource.GetResource("默认分组已经存在!", "009036040643"),""));
						return;
					}

					gp = new EssentialityGroup();
					// New groups get their ID here; edit mode keeps the loaded group's ID.
					gp.ID = Guid.NewGuid();
				}
				else
				{
					// Reloads the group so its current name and default flag can be compared with
					// the form values.
					gp = new EssentialityGroup(new Guid(base.Request.QueryString["GroupId"]));
					// A name match is ignored when it is the group's own unchanged name, so
					// re-saving without renaming passes.
					if(EssentialityGroup.Exist("Name",txtName.Text.Trim())==true
						&& gp.Name!=txtName.Text.Trim())
					{
						this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn",
							HRResource.GetResource("分组名称已经存在!", "009036040642"),""));
						return;
					}

					// Only a switch from non-default (0) to default is checked. A group that is
					// already default may stay default.
					if(gp.IsDefault==0 && ddlDefault.SelectedValue=="1"
						&& EssentialityGroup.IsExistDefault()==true)
					{
						this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn",
							HRResource.GetResource("默认分组已经存在!", "009036040643"),""));
						return;
					}
				}

				gp.Name = this.txtName.Text;
				gp.Code = this.txtOrderIndex.Text.Trim();
				// "1" becomes 1 and "0" becomes 0.
				gp.IsDefault =System.Convert.ToInt32(ddlDefault.SelectedValue);
				gp.Save();

				// Set after every successful save, in both continuous and single mode.
				this.hdRefresh.Value="1";
				// Continuous add stays on the page with a green message and empty fields; a single
				// add or an edit closes the window instead.
				if(this.chkContinous.Checked==true)
				{
					this.lbStatus.ForeColor=Color.Green;
					this.lbStatus.Text = HRResource.GetResource("保存成功！", "009036040633");
					
					this.txtName.Text = "";
					this.txtOrderIndex.Text= "";
				}
				else
				{
					this.ltScript.Text = "window.close();";
				}
			}
			catch(Exception e1)
			{				
				// Reached by any exception, including a bad GroupId Guid or a failure inside Save.
				// The exception message goes into the warning script.
				this.lbStatus.ForeColor=Color.Red;
				this.lbStatus.Text = HRResource.GetResource("保存失败！", "009036039880");
				this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn","",e1.Message));
			}
		}
	}
}
