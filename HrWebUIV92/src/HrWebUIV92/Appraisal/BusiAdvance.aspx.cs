/*
 * Lets the user pick a business type for an advanced filter. Every request resolves the user's
 * range code for one fixed permission. On the first request the page localizes the two status
 * checkboxes and sets the hidden radio value. When a SchemaId is given, it then restores earlier
 * choices from the schema's HighLevels string. That string splits on '~' into three parts: the
 * radio flag, an "open,close" pair of booleans, and the business-type name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowService.WorkFlow;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.System;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.CommonLibrary.ModelDefine;
using Kingdee.ERP.HRMS.Data.Definition;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common.Define;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 选择业务类别
    /// </summary>
    public class BusiAdvance : KDBasePage
    {
        protected TextBox txtBusiTypeName;
        protected TextBox txtUnit;
        protected HtmlInputHidden hdSelectedUnitIds;
        protected CheckBox cbxOpen;
        protected CheckBox cbxClose;
        protected HtmlInputHidden hdRadio;
        protected TextBox txtSolutionPeriods;
        protected HtmlInputHidden hdPeriodsIds;
        protected HtmlInputRadioButton rdBusiType1;
        protected HtmlInputRadioButton rdBusiType2;
        /// <summary>
        /// A plain field, not ViewState-backed, so Page_Load refills it on every request, postbacks
        /// included.
        /// </summary>
        protected string RangesCode;
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.Appraisal.BusiAdvance));

            System.Guid ItemTypePermission = new Guid("47B90E99-1A51-4541-8F15-779BFB5CF6E1");
            System.Guid[] permissionIds = new System.Guid[] { ItemTypePermission };
            RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCode(permissionIds);

            if (this.IsPostBack == false)
            {
                this.cbxOpen.Text = HRResource.GetResource("显示启用类别状态", "009036041694");
                this.cbxClose.Text = HRResource.GetResource("显示禁用类别状态", "009036041695");
                // Set to "2" on the first load whatever the schema holds. The schema restore
                // changes only the radio buttons.
                this.hdRadio.Value = "2";
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    // For example, "1~true,false~Sales" checks rdBusiType1, ticks cbxOpen, clears
                    // cbxClose and shows "Sales". Any first part other than "1", blank included,
                    // checks rdBusiType2.
                    string[] highLevels = schema.HighLevels.Split('~');
                    //业务类别
                    if (highLevels[0].Trim() == "1")
                    {
                        this.rdBusiType1.Checked = true;
                    }
                    else
                    {
                        this.rdBusiType2.Checked = true;
                    }
                    //启用类别
                    string[] type = highLevels[1].Trim().Split(',');
                    // The test trims and lowercases first, so "True" and " TRUE" both count. Any
                    // other text unchecks the box.
                    if (type[0].Trim().ToLower() == "true")
                        cbxOpen.Checked = true;
                    else
                        cbxOpen.Checked = false;
                    //禁用类别
                    if (type[1].Trim().ToLower() == "true")
                        cbxClose.Checked = true;
                    else
                        cbxClose.Checked = false;

                    //业务类别
                    txtBusiTypeName.Text = highLevels[2];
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
