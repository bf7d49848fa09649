/*
 * Dialog for creating or editing a business service: a ServiceID query value means edit, otherwise
 * create. On first load it copies the Mode query value into a hidden field. If a ServiceID is
 * given, it keeps that id in ViewState and fills the name and description from ServiceFactory. On
 * confirm, HasServiceID picks the create path (duplicate-name check, CreateService, then
 * CloneProcessServiceVariant) or the update path (duplicate check, then UpdateService). Success
 * writes a closing script; any exception shows its message instead.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Workflow
{
	public class ProcessServiceForm : KDBasePage
	{
		protected KDErpButton imgBtnCancel;
		protected Literal lterrmsg;
		protected Literal lbscript;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected TextBox txtServiceName;
		protected TextBox txtDesc;
		protected KDErpButton imgBtnSure;
		protected HtmlInputHidden Mode;

		#region Web 窗体设计器生成的代码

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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnCancel.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009001024330");
			this.imgBtnSure.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009001024329");
		}
		#endregion

        /// <summary>
        /// Kept in ViewState so the id read on first load survives to the confirm postback; it
        /// reads as Guid.Empty when never set, which means create mode.
        /// </summary>
        protected Guid ServiceID
        {
            get
            {
                if (this.ViewState["ServiceID"] != null)
                {
                    return (Guid)this.ViewState["ServiceID"];
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["ServiceID"] = value;
            }
        }
        /// <summary>
        /// True only for a non-empty ServiceID, which sends imgBtnSure_Click down the update path.
        /// </summary>
        private bool HasServiceID()
        {
            if (ServiceID == Guid.Empty)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null and empty string both count as absent, so a ServiceID query key with no value still
        /// means create mode.
        /// </summary>
        private bool IsNotNull(string value)
        {
            if (value != null && value != string.Empty)
            {
                return true;
            }
            return false;
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(ProcessServiceForm),true);
            if (!this.IsPostBack)
            {
                RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("业务名称不能为空！", "009001024587");
                Mode.Value = Request.QueryString["Mode"];
                InitPage();
            }
		}

        private void InitPage()
        {
            if (this.IsNotNull(Request.QueryString["ServiceID"]))
            {
                // ServiceID is stored before the lookup, so even if the service is not found a
                // later confirm takes the update path.
                ServiceID = new Guid(Request.QueryString["ServiceID"]);
                Kingdee.ERP.HRMS.Human.Service service = ServiceFactory.Instance.GetService(ServiceID);
                if (service == null)
                {
                    lterrmsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("业务为空！", "009001024588");
                    return;
                }
                txtServiceName.Text = service.Name;
                // In edit mode the name box is locked, leaving only the description editable in
                // the form.
                txtServiceName.ReadOnly = true;
                txtDesc.Text = service.Description;
            }
        }

        private void imgBtnSure_Click(object sender, EventArgs e)
        {

            try
            {
                Kingdee.ERP.HRMS.Human.Service service;
                // intTemp stays 0 and is passed both to CreateService and to
                // CloneProcessServiceVariant.
                int intTemp = 0;
                if (!HasServiceID())
                {
                    if (ServiceFactory.Instance.Exists(txtServiceName.Text))
                    {
                        lterrmsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该业务名称已存在，请重新命名！", "009001024590");
                        return;
                    }
                    service = ServiceFactory.Instance.CreateService(txtServiceName.Text, txtDesc.Text, intTemp);
                    ProcessServiceVariantFactory.Instance.CloneProcessServiceVariant(service.ID, intTemp);
                    lterrmsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("创建成功！", "009001024589");
                }
                else
                {
                    // Unlike the create path, this check also receives the current ServiceID along
                    // with the name.
                    if (ServiceFactory.Instance.Exists(ServiceID,txtServiceName.Text))
                    {
                        lterrmsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该业务名称已存在，请重新命名！", "009001024590");
                        return;
                    }
                    ServiceFactory.Instance.UpdateService(ServiceID, txtServiceName.Text, txtDesc.Text);
                    lterrmsg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改成功！", "009001024591");
                }
                // Reached only when create or update finished without a duplicate-name return or
                // an exception.
                lbscript.Text = "m_dictReturn=true;window.close();";
            }
            catch (Exception ex)
            {
                // Any failure leaves the dialog open and shows just the exception message.
                lterrmsg.Text = ex.Message;
            }
        }
    }
}
