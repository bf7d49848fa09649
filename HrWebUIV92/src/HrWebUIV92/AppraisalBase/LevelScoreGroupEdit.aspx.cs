/*
 * Adds or edits a level score group. A GroupId query parameter selects edit mode and its absence
 * selects add mode, while pageType (default 0) supplies the group type. On the first request
 * Page_Load fills the yes/no default list. In edit mode it also loads the group into the form,
 * locks the score field when a solution already refers to the group, and hides the continuous-add
 * option. lbnSave_Click checks that the name is unique and that there is only one default group;
 * when editing, it also checks the score is not below the group's highest level score. It then
 * saves and either clears the form for another entry or closes the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.AppraisalBase
{
    public class LevelScoreGroupEdit : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected System.Web.UI.WebControls.DropDownList ddlDefault;
		protected System.Web.UI.WebControls.CheckBox chkContinous;
		protected System.Web.UI.WebControls.TextBox txtOrderIndex;
		protected System.Web.UI.WebControls.Label lbStatus;
		protected System.Web.UI.WebControls.LinkButton lbnSave;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtLevelScoreMetric;
		protected System.Web.UI.WebControls.Literal ltScript;
		protected System.Web.UI.WebControls.Label MessInfo;

        /// <summary>
        /// Read from the query string on every request because it is not kept in view state. It is
        /// used both as an int and cast to LevelTypeEnum.
        /// </summary>
        protected int pageType = 0;
        protected bool isRefFlag = false;
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(LevelScoreGroupEdit));//准备资源

            if (Request.QueryString["pageType"] != null && Request.QueryString["pageType"] != "")
            {
                pageType = Convert.ToInt32(Request.QueryString["pageType"]);
            }
            if (!this.IsPostBack)
            {
                chkContinous.Text = HRResource.GetResource("连续添加", "009036039699");
            }
            // Cleared on every request, so a status message shows only on the response that set
            // it.
            lbStatus.Text = "";
            
			if(!this.Page.IsPostBack)
			{
                // The values 1 and 0 match the integer IsDefault. Below, the list is selected by
                // IsDefault's string form, and on save the value is written back with
                // Convert.ToInt32. An IsDefault other than 0 or 1 has no item to select.
                this.ddlDefault.Items.Add(new ListItem(HRResource.GetResource("是", "009036039565"), "1"));
                this.ddlDefault.Items.Add(new ListItem(HRResource.GetResource("否", "009036039564"), "0"));
				
				if(Request.QueryString["GroupId"] != null && Request.QueryString["GroupId"].ToString() != string.Empty)
				{
					Guid groupId = new Guid(Request.QueryString["GroupId"].ToString());
					this.isRefFlag = LevelScoreGroup.IsExistRefSolution(groupId, (LevelTypeEnum)pageType);
					if(this.isRefFlag)
					{
						this.txtLevelScoreMetric.ReadOnly = true;
						this.txtLevelScoreMetric.CssClass = "kdtext1";
						this.MessInfo.Text=HRResource.GetResource("此分组已经被引用分数不能修改", "009036040684");
					}
                    LevelScoreGroup group = new LevelScoreGroup(groupId);
					this.txtName.Text			= group.Name;					
                    // The format forces four decimals and the Replace then strips ".0000", so 100
                    // shows as "100" while 95.5 stays "95.5000".
                    this.txtLevelScoreMetric.Text = group.LevelScoreMetric.ToString("#.###0").Replace(".0000", "");
                    this.txtOrderIndex.Text = group.Code;
					this.ddlDefault.SelectedValue = group.IsDefault.ToString();
					

					this.chkContinous.Visible = false;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.btn_sure_1.Text = HRResource.GetResource("确定","009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消","009036039579");
		}
		#endregion

		private void lbnSave_Click(object sender, System.EventArgs e)
		{
            LevelScoreGroup group;
            // Computed before the try block, so an exception from this lookup is not caught by the
            // handler below.
            bool isNameExist = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.LevelScoreGroup.ExistGroupName(txtName.Text.Trim(), pageType);
            try
            {
                // Non-numeric score text makes Convert.ToDecimal throw, which ends in the catch
                // block with the save-failed message.
                decimal metric = Convert.ToDecimal(txtLevelScoreMetric.Text);
                decimal maxvalue;
                // No GroupId means a new group, for which a duplicate name or a second default
                // group is refused outright.
                if (Request.QueryString["GroupId"] == null || Request.QueryString["GroupId"].ToString() == string.Empty)
                {
                    if (isNameExist)
                    {
                        // A fresh GUID key for each message keeps the script block from being
                        // skipped as a repeat of an already registered key.
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("分组名称已经存在!", "009036040642"), ""));
                        return;
                    }

                    if (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.LevelScoreGroup.IsExistDefault(pageType) && ddlDefault.SelectedValue == "1")
                    {
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("默认分组已经存在!", "009036040643"), ""));
                        return;
                    }

                    group = new LevelScoreGroup();
                    group.ID = Guid.NewGuid();
                    group.LevelScoreMetric = metric;
                    group.Type = pageType;
                }
                else
                {
                    group = new LevelScoreGroup(new Guid(Request.QueryString["GroupId"]));
                    maxvalue = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.LevelScoreGroup.GetMaxLevelScoreByGroupId(new Guid(Request.QueryString["GroupId"]));
                    // When editing, a matching name only counts as a duplicate if it differs from
                    // the group's current name, so saving under its own name is allowed.
                    if (isNameExist && group.Name != txtName.Text.Trim())
                    {
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("分组名称已经存在!", "009036040642"), ""));
                        return;
                    }
                    // The default check applies only when the group was not default before, so a
                    // group that already is the default can keep that flag.
                    if (group.IsDefault == 0 && ddlDefault.SelectedValue == "1" && Kingdee.ERP.HRMS.BusinessFacade.Appraisal.LevelScoreGroup.IsExistDefault(pageType))
                    {
                        this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("默认分组已经存在!", "009036040643"), ""));
                        return;
                    }
					// Example: with a highest level score of 80, entering 80 or 100 is accepted,
					// while 70 shows an alert and nothing is saved.
					if(metric >= maxvalue)
					{
						group.LevelScoreMetric = metric;
					}
					else
					{
                        ltScript.Text = "alert('" + HRResource.GetResource("修改的分制一定要大于或等于", "009036040682") + maxvalue.ToString("#.###0").Replace(".0000", "") + HRResource.GetResource("分！", "009036040683") + "')";
                        return;
					}
                }

                // Reached in both modes; the name is stored as typed, while the code is trimmed.
                group.Name = this.txtName.Text;
                group.Code = this.txtOrderIndex.Text.Trim();
                //设置默认分级
                group.IsDefault = Convert.ToInt32(this.ddlDefault.SelectedValue);
                group.Save();   
                // Set to 1 only after Save returns without an exception.
                this.hdRefresh.Value = "1";

                //继续添加的处理
                if (chkContinous.Checked)
                {
                    // Continuous add keeps the window open, reports success and clears the three
                    // text fields for the next group. The default choice is left as it was.
                    this.lbStatus.ForeColor = Color.Green;
                    this.lbStatus.Text = HRResource.GetResource("保存成功！", "009036040088");
                    txtName.Text = "";
                    txtLevelScoreMetric.Text = "";
                    txtOrderIndex.Text = "";
                }
                else
                {
                    // Without continuous add, the window is closed through script.
                    ltScript.Text = "window.close();";
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing, the default and score lookups or Save lands here,
                // and its message is shown in the warning.
                this.lbStatus.ForeColor = Color.Red;
                this.lbStatus.Text = HRResource.GetResource("保存失败！", "009036039880");
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("保存失败！", "009036039880"), ex.Message));
            }
        }
		
	}
}
