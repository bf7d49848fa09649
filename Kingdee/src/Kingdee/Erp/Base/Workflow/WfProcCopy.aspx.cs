/*
 * Copies an existing workflow process into a new one. The first request loads the source process
 * named by the ProcessId query value, pre-fills name and description, and records its service id.
 * It also fills the service list, date range, buttons and copy options. On submit the page reloads
 * the source process, gathers the form values into a parameter hashtable for
 * ProcessManage.CopyWorkflow and writes a call to the client script f_CopyFinished. That call gets
 * either the new process id joined to the chosen service id or an empty string.
 */
#region Using Directives

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Util.Caching;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.BOS.SystemFramework;

#endregion

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 文件名：WfProcCopy.aspx.cs
    /// </summary>
    public class WfProcCopy : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.DropDownList ddlServiceList;
        protected System.Web.UI.WebControls.TextBox txtProcessDesc;
        protected System.Web.UI.WebControls.RadioButtonList rblCopyOption;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdValidFrom;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdValidTo;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSourceSrvID;
        protected System.Web.UI.WebControls.CheckBox chkCopyWFDef;
        protected System.Web.UI.WebControls.CheckBox chkCopyWFForm;
        protected System.Web.UI.WebControls.CheckBox chkCopyWFOwner;
        protected System.Web.UI.WebControls.CheckBox chkCopyWFManager;
        protected System.Web.UI.WebControls.CheckBox chkCopyWFMessage;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_Submit;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_Cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker validFrom;
        protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker validTo;
        protected System.Web.UI.WebControls.Literal ltScript;

        #region Properties
        /// <summary>
        /// Persisted in view state so the submit postback knows which process to copy; reads as
        /// Guid.Empty when unset.
        /// </summary>
        protected Guid ProcessID
        {
            get
            {
                if(this.ViewState["ProcessID"] == null)
                {
                    return Guid.Empty;
                }
                else
                {
                    return new Guid(this.ViewState["ProcessID"].ToString());
                }
            }
            set
            {
                this.ViewState["ProcessID"] = value;
            }
        }

        /// <summary>
        /// A plain field, not view state, so it is set only during the first request; the submit
        /// handler reads the source service from hdSourceSrvID instead.
        /// </summary>
        protected Guid SourceSrvID = Guid.Empty;

        /// <summary>
        /// Member names double as the radio list values, so the client sees "All" and "Part".
        /// </summary>
        protected enum CopyOption : byte
        {
            All,
            Part
        }
        #endregion

        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(WfProcCopy), true);

            if (!this.Page.IsPostBack)
            {
                // Throws if the ProcessId query value is missing or is not a GUID.
                ProcessID = new Guid(Request.QueryString["ProcessId"]);
                Process p = new Process((KDConnectionInfo)Session["ConnectionInfo"], ProcessID.ToString());
                if (p != null)
                {
                    txtName.Text = HRResource.GetResource("复件", "009001025036") + " " + p.Name;
                    txtProcessDesc.Text = p.Description;
                    // Set before InitDownDownList runs, which uses it to preselect the source
                    // service in the list.
                    SourceSrvID = new Guid(p.ServiceId);
                    hdSourceSrvID.Value = p.ServiceId;

                    // Default validity runs from today to the same day ten years later.
                    InitDatePicker(DateTime.Today, DateTime.Today.AddYears(10));
                    InitDownDownList();
                    InitButton();
                    InitCopyOptionData();
                    InitCheckBox();
                }
            }
        }

        /// <summary>
        /// 初始化下拉菜单
        /// </summary>
        private void InitDownDownList()
        {
            ddlServiceList.DataTextField = "Name";
            ddlServiceList.DataValueField = "Id";
            ddlServiceList.DataSource = ServiceFactory.Instance.GetOpenedServiceList();
            // The fixed id below is lowered before the lookup because FindByValue compares values
            // case-sensitively.
            ddlServiceList.DataBind();
            //移除playload（此业务不存在playload的点与线需求）
            ddlServiceList.Items.Remove(ddlServiceList.Items.FindByValue("149AD230-9097-4428-B344-C830E8F0734F".ToLower()));

            // The source service is preselected only when it is among the opened services;
            // otherwise the list keeps its default selection.
            if (ddlServiceList.Items.FindByValue(SourceSrvID.ToString()) != null)
            {
                ddlServiceList.Items.FindByValue(SourceSrvID.ToString()).Selected = true;
            }

            ddlServiceList.Attributes.Add("onchange", "javascript:f_ServiceTypeChanegd(this.options[this.selectedIndex].value)");
        }

        private void InitButton()
        {
            btn_Submit.Text = HRResource.GetResource("确定", "009001024377");
            btn_Cancel.Text = HRResource.GetResource("取消", "009001024378");
        }

        /// <summary>
        /// 初始化日期控件
        /// </summary>
        private void InitDatePicker(DateTime dtFrom, DateTime dtTo)
        {
            // Dates go into hidden fields as short date strings in the current culture and are
            // parsed back with DateTime.Parse on submit, so both ends must run under the same
            // culture.
            hdValidFrom.Value = dtFrom.ToShortDateString();
            hdValidTo.Value = dtTo.ToShortDateString();
        }

        private void InitCopyOptionData()
        {
            ListItem li = new ListItem(HRResource.GetResource("全部复制", "009001025029"), CopyOption.All.ToString());
            rblCopyOption.Items.Add(li);
            li = new ListItem(HRResource.GetResource("选择性复制", "009001025030"), CopyOption.Part.ToString());
            rblCopyOption.Items.Add(li);

            // Full copy is selected by default; the client handler f_CopyOptionChanged reacts when
            // the user switches.
            rblCopyOption.Items[0].Selected = true;
            rblCopyOption.Attributes.Add("onclick", "javascript:f_CopyOptionChanged();");

            chkCopyWFForm.Text = HRResource.GetResource("表单", "009001025031");
            chkCopyWFDef.Text = HRResource.GetResource("流程定义", "009001025032");
            chkCopyWFOwner.Text = HRResource.GetResource("流程拥有者", "009001025033");
            chkCopyWFManager.Text = HRResource.GetResource("流程管理者", "009001025034");
            chkCopyWFMessage.Text = HRResource.GetResource("消息抄送", "009001025035");
        }

        private void InitCheckBox()
        {
            chkCopyWFForm.Attributes.Add("onclick", "javascript:f_FormCheckChanegd(this.checked)");
        }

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
            this.Load += new System.EventHandler(this.Page_Load);
            btn_Submit.Click += new System.EventHandler(this.btn_Submit_Click);

        }
        #endregion

        #region 事件
        private void btn_Submit_Click(object sender, System.EventArgs e)
        {
            // Reloads the source process on postback because the page keeps only its id.
            Process p = new Process((KDConnectionInfo)base.Session["ConnectionInfo"], ProcessID.ToString());

            if (p != null)
            {
                Hashtable CopyParams = new Hashtable();

                CopyParams.Add("SourceProcessId", ProcessID);
                CopyParams.Add("ProcessName", txtName.Text.Trim());
                CopyParams.Add("ProcessCode", txtCode.Text.Trim());
                // The source service comes from the hidden field written on the first request; it
                // must hold a GUID or the constructor throws.
                CopyParams.Add("SourceServiceId", new Guid(hdSourceSrvID.Value));
                CopyParams.Add("ServiceId", new Guid(ddlServiceList.SelectedValue));
                CopyParams.Add("ValidFrom", DateTime.Parse(hdValidFrom.Value));
                CopyParams.Add("ValidTo", DateTime.Parse(hdValidTo.Value));
                CopyParams.Add("ProcessDesc", txtProcessDesc.Text);

                // SourceFormId is always present in the hashtable, holding Guid.Empty when the
                // process has no form.
                if (p.FormId != Guid.Empty)
                {
                    CopyParams.Add("SourceFormId", p.FormId);
                }
                else
                {
                    CopyParams.Add("SourceFormId", Guid.Empty);
                }

                CopyParams.Add("IsCopyWFDef", chkCopyWFDef.Checked);
                CopyParams.Add("IsCopyWFForm", chkCopyWFForm.Checked);
                CopyParams.Add("IsCopyWFOwner", chkCopyWFOwner.Checked);
                CopyParams.Add("IsCopyWFManager", chkCopyWFManager.Checked);
                CopyParams.Add("IsCopyWFMessage", chkCopyWFMessage.Checked);
                // UserID must be a GUID string to serve as the author id.
                CopyParams.Add("AuthorId", new Guid(UserID));
                CopyParams.Add("CreateDate", DateTime.Now);
                CopyParams.Add("CultureName", CultureName);

                ProcessManage _processManage = new ProcessManage();
                string newProcessId = _processManage.CopyWorkflow(CopyParams);
                // An empty id from CopyWorkflow counts as failure and reaches the client as an
                // empty argument.
                if (newProcessId != string.Empty)
                {
                    // e.g. new id N and selected service S become "N|S", which the client script
                    // receives as one string.
                    newProcessId = newProcessId + "|" + ddlServiceList.SelectedValue;

                    ltScript.Text = "f_CopyFinished('" + newProcessId + "')";
                }
                else
                {
                    ltScript.Text = "f_CopyFinished('')";
                }
            }
        }
        #endregion
    }
}
