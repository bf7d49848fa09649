/*
 * Sets up a report statistics page with a history checkbox. The checkbox starts unchecked and is
 * ticked on first load when the filter schema named by the SchemaId query value has a stat mode of
 * 1. OnInit wires Page_Load through InitializeComponent, so it runs on every request, but it only
 * touches the checkbox when the request is not a postback.
 */
#region 引用命名空间

using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI.HumanSystem;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

#endregion

namespace HrWebUIV92.HumanManage
{
    public class WorkContractForInvalidationReport_Statistics : Kingdee.HR.Base.KDBasePage
    {
        protected CheckBox chkHistory;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(WorkContractForInvalidationReport_Statistics));
            if (!IsPostBack)
            {
                chkHistory.Text = HRResource.GetResource("查看历史信息", "009019032746");
                chkHistory.Checked = false;

                // An absent or empty SchemaId skips the schema lookup and leaves the box
                // unchecked. A non-empty value must be in Guid form for the FilterSchema
                // constructor call.
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema item = new FilterSchema(new Guid(Request["SchemaId"]));
                    SchemaContentParser xp = new SchemaContentParser(item.Content, false);

                    // Trimming lets a stat mode written with surrounding spaces still match 1. Any
                    // other value leaves the box unchecked.
                    string statutype = xp.StatMode.InnerText.Trim();

                    if (statutype == "1")
                    {
                        chkHistory.Checked = true;
                    }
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
