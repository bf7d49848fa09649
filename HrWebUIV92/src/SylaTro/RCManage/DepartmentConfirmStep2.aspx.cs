/*
 * Looks up a service by a fixed Guid on the first load and tells the client whether it uses a
 * workflow, by writing "1" or "0" into hdUseWorkFlow.
 */
using System;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace SylaTro.RCManage
{
    /// <summary>
    /// 部门确认第二步，判断是否启用工作流
    /// </summary>
    public class DepartmentConfirmStep2 : KDBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;

        #region WebForm 设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            imgOk.Text = HRResource.GetResource("确定", "009039044261");
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion

        /// <summary>
        /// 页面加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(DepartmentConfirmStep2), true);
            if (!this.Page.IsPostBack)
            {
                Kingdee.ERP.HRMS.Human.Service service = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA"));
                // IsUseWorkflow values 1 and 2 both count as in use and give "1"; any other value
                // gives "0". Postbacks keep the field's earlier value.
                if (service.IsUseWorkflow == 1 || service.IsUseWorkflow == 2)
                {
                    hdUseWorkFlow.Value = "1";
                    return;
                }
                hdUseWorkFlow.Value = "0";
            }
        }
    }
}
