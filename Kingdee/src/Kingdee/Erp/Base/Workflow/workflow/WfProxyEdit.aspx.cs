/*
 * Creates, edits or clones a workflow proxy template: a principal, an agent, a validity period, a
 * note and a list of processes. Page_Load works out the user's admin type and range codes on every
 * request. On the first request it loads the template for ProxyID, or builds a new one, clones it
 * when operate is copy, and fills the controls through InitPageByProxyInfo. The process list
 * travels as JSON in hidProcessIds and is parsed on demand by processIds. btnSave_Click rebuilds a
 * ProxyInfo from the controls, saves or clone-saves it, refills the page and reports the outcome
 * through a startup script.
 */
#region Using directives

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using Kingdee.Web.UI.WebControls; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgInfo;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.WebUI;
using Workflow.Engine;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Common;

#endregion

namespace Kingdee.Erp.Base.Workflow.workflow
{
    /// <summary>
    /// 新增/编辑代理模板页面，默认通过审核的流程定义为空
    /// </summary>
    public class WfProxyEdit : Kingdee.HR.Base.KDBasePage
    {
        protected HtmlForm form1;
        protected ScriptManager scriptManager;
        protected Button btnPostBack;
        protected Button btnSave;
        protected HtmlInputHidden hidProcessIds;
        protected HtmlInputText txtPrincipal;
        protected HtmlImage imgSearchPrincipalEmployee;
        protected HtmlInputHidden hidPrincipalEmployee;
        protected HtmlInputText txtAgentEmployee;
        protected HtmlInputHidden hidAgentEmployee;
        protected HtmlInputHidden hidStartDate;
        protected HtmlInputHidden hidEndDate;
        protected HtmlTextArea txtNote;
        protected UpdatePanel gridPanel;
        protected KDGrid dgItemList;
        protected UpdatePanel UpdatePanel1;
        protected HtmlInputHidden hidProxyId;

        #region Private Members
        /// <summary>
        /// Cache behind processIds. It is filled on first read in a request, or set directly by
        /// InitPageByProxyInfo.
        /// </summary>
        private Guid[] _processIds;

        /// <summary>
        /// Parses JSON shaped like {"process":[{"id":"..."},...]} and keeps the entries in order,
        /// so two entries give a two-element array. An empty field gives an empty array. The result
        /// is cached for the rest of the request, so later reads do not re-parse hidProcessIds.
        /// </summary>
        private Guid[] processIds
        {
            get
            {
                if (_processIds == null)
                {
                    if (!string.IsNullOrEmpty(hidProcessIds.Value))
                    {
                        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        object deserialized = serializer.DeserializeObject(hidProcessIds.Value);
                        Dictionary<string, object> dic = deserialized as Dictionary<string, object>;
                        object[] para = dic["process"] as object[];
                        _processIds = new Guid[para.Length];
                        for (int i = 0; i < para.Length; i++)
                        {
                            _processIds[i] = new Guid((para[i] as Dictionary<string, object>)["id"].ToString());
                        }
                    }
                    else
                    {
                        _processIds = new Guid[0];
                    }
                }
                return _processIds;
            }
        }

        private Guid _proxyID;        /// <summary>
        /// 代理模板的ID
        /// </summary>
        public Guid ProxyID
        {
            // The Id request parameter wins over hidProxyId, which btnSave_Click fills after each
            // save. With neither, the value stays Guid.Empty, which Page_Load treats as a new
            // template. Once a non-empty id is found it is not looked up again in that request.
            get
            {
                if (Guid.Empty == _proxyID)
                {
                    if (!string.IsNullOrEmpty(Request["Id"]))//编辑代理模板时，ID从参数中获取，克隆代理模板时，ID从隐藏文本框中获取（参见窗体的load方法“operate”部分）
                    {
                        _proxyID = new Guid(Request["Id"]);
                    }
                    else if (!string.IsNullOrEmpty(hidProxyId.Value))
                    {
                        _proxyID = new Guid(hidProxyId.Value);
                    }
                }
                return _proxyID;
            }
            set
            {
                _proxyID = value;
            }
        }

        /// <summary>
        /// Set on every request in Page_Load from the login name. IsAdmin is true for any value
        /// other than UnAdmin.
        /// </summary>
        protected SysManagerType AdminType;

        /// <summary>
        /// Comma-joined range codes kept in view state; reads give an empty string when unset.
        /// Page_Load sets the agent range on every request. The principal range is set only for
        /// admins, where it equals the agent range.
        /// </summary>
        protected string AgentRangesCode
        {
            get
            {
                if (ViewState["AgentRangesCode"] == null) return string.Empty;
                return ViewState["AgentRangesCode"].ToString();
            }
            set
            {
                ViewState["AgentRangesCode"] = value;
            }
        }

        protected string PrincipalRangesCode
        {
            get
            {
                if (ViewState["PrincipalRangesCode"] == null) return string.Empty;
                return ViewState["PrincipalRangesCode"].ToString();
            }
            set
            {
                ViewState["PrincipalRangesCode"] = value;
            }
        }

        protected bool IsAdmin
        {
            get
            {
                return AdminType != SysManagerType.UnAdmin;
            }
        }


        /// <summary>
        /// Holds the operate request value, which is compared with copy ignoring case.
        /// </summary>
        protected string operate;

        #endregion

        #region  property
        /// <summary>
        /// InitPageByProxyInfo sets this to true whenever the template's status is anything other
        /// than Negative.
        /// </summary>
        protected bool IsDisableToolbar = false;
        #endregion

        #region WebForm 设计器生成的代码
        protected string strCheckDateFailedMessage;//失效日期必须要大于xxxx-xx-xx，请重新输入！


        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = HRResource.GetResource("代理审核项目内容", "009001058532");
            // The message embeds today's date in the server's short date format.
            strCheckDateFailedMessage = string.Format(HRResource.GetResource("失效日期必须要大于{0}，请重新输入！", "009001058498"), DateTime.Now.ToShortDateString());
            string userName = HttpContext.Current.User.Identity.Name;
            AdminType = SysManager.GetAdminType(userName);
            //确定可授权范围
            if (IsAdmin)//管理员
            {
                SetSearchPrincipalButtonStatus(true);
                AgentRangesCode = SysManager.GetRangeCode(userName);
                PrincipalRangesCode = AgentRangesCode;
            }
            else//非管理员，需要可以用的人只限于具有“流程代理”权限的人
            {
                SetSearchPrincipalButtonStatus(false);
                // Non-admins get the permission codes tied to this fixed id, joined by
                // GetRangeCodesString, and their principal picker is disabled.
                AgentRangesCode = GetRangeCodesString(WebUtils.GetPermissionCode(new Guid("B77D6B9C-9060-4b15-B7E0-4BA866471058")));
            }
            //-------------------流程代理操作有权限的人的范围-------------------
            InitialGrid();
            if (!IsPostBack)
            {
                ProxyInfo proxyInfo;

                // An existing template is read from storage. A new one takes the current employee,
                // if any, as principal and runs from today to tomorrow.
                if (ProxyID != Guid.Empty)//修改代理模板
                {
                    Proxy proxy = new Proxy();
                    proxyInfo = proxy.GetProxyInfo(ProxyID);
                }
                else//增加一个新的代理模板
                {
                    proxyInfo = new ProxyInfo();
                    if (WebUtils.CurrentEmployee != null)
                    {
                        proxyInfo.Principal = WebUtils.CurrentEmployee.Name;
                        proxyInfo.PrincipalID = WebUtils.CurrentEmployee.ID;
                    }
                    proxyInfo.StartDate = DateTime.Today;
                    proxyInfo.EndDate = DateTime.Today.AddDays(1);
                }

                //克隆模板
                operate = Request["operate"];
                // When operate is copy, in any case, the page is filled from proxyInfo.Copy()
                // instead of the loaded template.
                if (!string.IsNullOrEmpty(operate) && "copy" == operate.ToLower())
                {
                    proxyInfo = proxyInfo.Copy();
                }

                InitPageByProxyInfo(proxyInfo);
            }
        }
        #endregion

        /// <summary>
        /// 获取列表源数据
        /// </summary>
        protected void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            // Rows are supplied only when nothing is bound yet, so a source set earlier in the
            // request by InitPageByProxyInfo or btnPostBack_Click is kept. The grid is always
            // keyed by FProcessID, with paging and footers off and sorting on.
            KDGrid grid = (KDGrid)sender;
            if (grid.DataSource == null)
            {
                grid.DataSource = GetDataSource(processIds);
            }
            grid.DataKeyField = "FProcessID";
            grid.AllowPaging = false;
            grid.ShowFooter = false;
            grid.ShowKDGridFooter = false;
            grid.AutoSort = true;
        }

        #region Method
        /// <summary>
        /// 重新绑定流程列表
        /// </summary>
        protected void btnPostBack_Click(object sender, EventArgs e)
        {
            // Rebinds the grid from whatever process list hidProcessIds currently holds.
            dgItemList.DataSource = GetDataSource(processIds);
            dgItemList.DataBind();
        }

        /// <summary>
        /// 保存页面的数据
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // There are three save paths. The first save in copy mode clears the ID, calls
            // CopyAndSave and sets the CopySaved view-state flag. Any later save with that flag
            // set takes the clone's id from hidProxyId and calls Save. Otherwise Save runs on the
            // edited or new template. Any exception, including parse failures in
            // GetProxyInfoFromPage, is shown through GetMsg instead of being thrown.
            ProxyInfo proxyInfo;
            try
            {
                proxyInfo = GetProxyInfoFromPage();
                //克隆模板
                operate = Request["operate"];
                if (!string.IsNullOrEmpty(operate) && "copy" == operate.ToLower() && ViewState["CopySaved"] == null)
                {
                    //克隆
                    proxyInfo.ID = Guid.Empty;
                    proxyInfo = proxyInfo.CopyAndSave();
                    ViewState["CopySaved"] = true;
                }
                else if (ViewState["CopySaved"] != null)
                {
                    //修改已克隆的模板
                    proxyInfo.ID = new Guid(hidProxyId.Value);
                    proxyInfo = proxyInfo.Save();
                }
                else
                {
                    //单纯修改
                    proxyInfo = proxyInfo.Save();
                }
                InitPageByProxyInfo(proxyInfo);
                string message = GetMessage("../public/", "notice", HRResource.GetResource("代理审批项目内容", "009001058466"), HRResource.GetResource("保存成功！", "009001026023"), "");
                // Storing the saved id lets later postbacks resolve ProxyID to it and lets the
                // CopySaved path reuse it.
                hidProxyId.Value = proxyInfo.ID.ToString();
                ScriptManager.RegisterStartupScript(this, GetType(), "AlertMessage", message, true);
            }
            catch (System.Exception ex)
            {
                string exMessage = GetMsg("../public/", "notice", HRResource.GetResource("代理审批项目内容", "009001058466"), HRResource.GetResource("操作失败", "009020035601"), ex.Message);
                ScriptManager.RegisterStartupScript(this, GetType(), "AlertMessage", exMessage, true);
            }
        }

        /// <summary>
        /// Joins the codes with commas and no spaces, so {"A","B"} gives "A,B". An empty array
        /// gives an empty string.
        /// </summary>
        protected string GetRangeCodesString(string[] rangeCodes)
        {
            string rangeCode = string.Empty;
            for (int i = 0; i < rangeCodes.Length; i++)
            {
                if (i != 0)
                {
                    rangeCode += ",";
                }
                rangeCode += rangeCodes[i];
            }
            return rangeCode;
        }

        /// <summary>
        /// 使用ProxyInfo来初始化页面
        /// </summary>
        /// <param name="proxyInfo"></param>
        private void InitPageByProxyInfo(ProxyInfo proxyInfo)
        {
            // Empty agent and principal ids become empty hidden values. Dates are written in the
            // short date format, which GetProxyInfoFromPage reads back with Convert.ToDateTime.
            // The template's processes replace the processIds cache and are bound to the grid.
            // With no processes, an empty table with the grid's columns is bound instead.
            txtAgentEmployee.Value = proxyInfo.Agent;
            hidAgentEmployee.Value = proxyInfo.AgentID == Guid.Empty ? string.Empty : proxyInfo.AgentID.ToString();
            txtPrincipal.Value = proxyInfo.Principal;
            hidPrincipalEmployee.Value = proxyInfo.PrincipalID == Guid.Empty ? string.Empty : proxyInfo.PrincipalID.ToString();
            hidStartDate.Value = proxyInfo.StartDate.ToShortDateString();
            hidEndDate.Value = proxyInfo.EndDate.ToShortDateString();
            txtNote.InnerText = proxyInfo.Note;
            IsDisableToolbar = proxyInfo.Status != ProxyStatus.Negative;
            if (proxyInfo.ProcessList != null && proxyInfo.ProcessList.Count > 0)
            {
                _processIds = new Guid[proxyInfo.ProcessList.Count];
                proxyInfo.ProcessList.CopyTo(_processIds, 0);
                dgItemList.DataSource = GetDataSource(_processIds);
                dgItemList.DataBind();
            }
            else
            {
                dgItemList.DataSource = GetDataSource(new Guid[0]);
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// 设置列表标题
        /// </summary>
        private void InitialGrid()
        {
            // Headers are set by column index 1 to 8, so the markup's columns must stay in this
            // order. Column 0 is left as the markup defines it.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("编号", "009001058475");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("名称", "009001024346");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("发布状态", "009001058476");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("使用状态", "009001058446");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("说明", "009001058477");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("创建日期", "009001058444");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("生效日期", "009001058478");
            dgItemList.Columns[8].HeaderText = HRResource.GetResource("失效日期", "009001058479");
        }

        /// <summary>
        /// Builds a fresh ProxyInfo from the controls. new Guid on an empty agent field, or
        /// Convert.ToDateTime on an unreadable date, throws, and btnSave_Click shows that as a
        /// failure. The process list comes from the parsed hidProcessIds.
        /// </summary>
        private ProxyInfo GetProxyInfoFromPage()
        {
            ProxyInfo proxyInfo = new ProxyInfo();
            proxyInfo.ID = ProxyID;
            proxyInfo.Agent = txtAgentEmployee.Value;
            proxyInfo.AgentID = new Guid(hidAgentEmployee.Value);
            proxyInfo.PrincipalID = GetPrincipalID();
            proxyInfo.CreatorID = new Guid(UserID);
            proxyInfo.StartDate = Convert.ToDateTime(hidStartDate.Value);
            proxyInfo.EndDate = Convert.ToDateTime(hidEndDate.Value);
            proxyInfo.Note = txtNote.InnerText;
            proxyInfo.ProcessList = processIds;
            return proxyInfo;
        }

        /// <summary>
        /// 获取委托人ID。非管理员不能选择委托人，委托人取自已保存的代理模板或当前员工。
        /// </summary>
        private Guid GetPrincipalID()
        {
            // Only admins' hidden-field value is used. A non-admin editing a stored template gets
            // that template's stored principal. A non-admin with a new template and no current
            // employee gets a FormatException, which btnSave_Click reports as a failure.
            if (IsAdmin)
            {
                return new Guid(hidPrincipalEmployee.Value);
            }
            if (ProxyID != Guid.Empty)
            {
                Proxy proxy = new Proxy();
                return proxy.GetProxyInfo(ProxyID).PrincipalID;
            }
            if (WebUtils.CurrentEmployee == null)
            {
                throw new FormatException();
            }
            return WebUtils.CurrentEmployee.ID;
        }

        /// <summary>
        /// Non-empty ids are loaded ordered by code. For none, an empty table is returned with the
        /// column names the grid binds to, and the grid key is set to FProcessID.
        /// </summary>
        private DataTable GetDataSource(Guid[] processIds)
        {
            if (processIds.Length > 0)
            {
                return ProcessInfo.GetProcessByIDsOrderByCode(processIds);
            }
            else
            {
                DataTable result = new DataTable();
                dgItemList.DataKeyField = "FProcessID";
                result.Columns.Add("FProcessID");
                result.Columns.Add("FCode");
                result.Columns.Add("FName");
                result.Columns.Add("Status");
                result.Columns.Add("UseStatus");
                result.Columns.Add("FDescription");
                result.Columns.Add("FCreateDate");
                result.Columns.Add("FValidFrom");
                result.Columns.Add("FValidTo");
                return result;
            }
        }

        /// <summary>
        /// 设置委托人搜索按钮是否可用。非管理员登录的，要禁用搜索按钮。
        /// </summary>
        private void SetSearchPrincipalButtonStatus(bool enabled)
        {
            // Enabled wires the image click to f_selectEmployeePrincipal with the text box and
            // hidden field. Disabled cancels the click and greys the image with a grayscale
            // filter.
            if (enabled)
            {
                txtPrincipal.Disabled = false;
                imgSearchPrincipalEmployee.Attributes["onclick"] = "f_selectEmployeePrincipal(txtPrincipal,hidPrincipalEmployee);";
                imgSearchPrincipalEmployee.Attributes["style"] = "cursor: hand";
            }
            else
            {
                txtPrincipal.Disabled = true;
                imgSearchPrincipalEmployee.Attributes["onclick"] = "return false";
                imgSearchPrincipalEmployee.Attributes["style"] = "filter:progid:DXImageTransform.Microsoft.BasicImage(grayscale=1);";
            }
        }

        /// <summary>
        /// 得到信息框的窗口语句
        /// </summary>
        /// <returns>信息框的窗口语句</returns>
        protected string GetMessage(string path, string type, string title, string msg, string detail)
        {
            // Returns null for any type other than notice, warn, error or question. Otherwise it
            // escapes the three texts and returns script that opens KDMsgBox with the path and
            // type after 100 ms. If the box's return value contains ok!, the script sets
            // window.returnValue to ok and closes the window.
            if (type != "notice" && type != "warn" && type != "error" && type != "question")
            {
                return null;
            }
            title = EscapeString(title);
            msg = EscapeString(msg);
            detail = EscapeString(detail);
            string alertMessage;
            alertMessage = @"window.setTimeout('showMsg()',100);
									function showMsg()
									{
											var info = new Object();
											info.title = '" + title + @"';
											info.msg = '" + msg + @"';
											info.advanced = '" + detail + @"';
											var value = KDMsgBox('" + path + "','" + type + @"',info);
                                            if(value.indexOf('ok!')>-1)
                                            {
                                                window.returnValue='ok';
                                                window.close();
                                            }
									}
								";
            return alertMessage;
        }

        #endregion

    }
}
