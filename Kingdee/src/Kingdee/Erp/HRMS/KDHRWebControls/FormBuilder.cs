using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Form;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.KDHRWebControls
{
    /// <summary>
    /// 流程表单控件：按流程绑定的表单（Kingdee.ERP.HRMS.Form）呈现其表单项。
    /// 模式 Design 列出全部表单项，输入控件带“属性”链接（InputControlEdit.aspx）；Edit 按当前环节的权限可填写、查看；
    /// Read 只显示各项的值。值取自 DataSource（流程数据，关键数据按其ID，其余按表单项名称），回发时取提交的值（Data）。
    /// 与 Process 同在 Kingdee 程序集（KDHRWebControls 项目不能引用它）。
    /// </summary>
    [ToolboxData("<{0}:FormBuilder runat=server></{0}:FormBuilder>")]
    public class FormBuilder : WebControl, INamingContainer
    {
        private Kingdee.Erp.Base.Workflow.Process m_process;
        private ProcessFormData m_dataSource;
        private Kingdee.ERP.HRMS.Form.Form m_form;
        private Hashtable m_keyDatas;
        private string m_javaScriptProg;

        public FormBuilder()
            : base(HtmlTextWriterTag.Div)
        {
        }

        #region 属性
        /// <summary>
        /// Design、Edit 或 Read
        /// </summary>
        public string Mode
        {
            get { return ViewState["Mode"] == null ? "Edit" : (string)ViewState["Mode"]; }
            set { ViewState["Mode"] = value; }
        }

        /// <summary>
        /// 表单所属的流程；未设置时按 ProcessID（推断：其次为请求的 ProcessId，Generator1 只设置了模式）
        /// </summary>
        public Kingdee.Erp.Base.Workflow.Process Process
        {
            get
            {
                if (m_process == null && ProcessID != Guid.Empty)
                {
                    m_process = new Kingdee.Erp.Base.Workflow.Process(ProcessManage.CurrentConnectionInfo, ProcessID.ToString());
                }
                return m_process;
            }
            set
            {
                m_process = value;
                ViewState["ProcessID"] = value == null ? null : value.ProcessID;
            }
        }

        public Guid ProcessID
        {
            get
            {
                string id = (string)ViewState["ProcessID"];
                if (string.IsNullOrEmpty(id) && Page != null)
                {
                    id = Page.Request["ProcessId"];
                }
                return string.IsNullOrEmpty(id) ? Guid.Empty : new Guid(id);
            }
            set { ViewState["ProcessID"] = value == Guid.Empty ? null : value.ToString(); }
        }

        /// <summary>
        /// 表单ID；未设置时为流程绑定的表单
        /// </summary>
        public string FormId
        {
            get
            {
                if (ViewState["FormId"] == null && Process != null && Process.FormId != Guid.Empty)
                {
                    return Process.FormId.ToString();
                }
                return (string)ViewState["FormId"];
            }
            set { ViewState["FormId"] = value; }
        }

        /// <summary>
        /// 表单数据所在的流程实例（Wf_ProcessInstances）
        /// </summary>
        public Guid ProcessInstanceID
        {
            get { return ViewState["ProcessInstanceID"] == null ? Guid.Empty : (Guid)ViewState["ProcessInstanceID"]; }
            set { ViewState["ProcessInstanceID"] = value; }
        }

        /// <summary>
        /// 表单数据所在的流程实例；没有时为 null
        /// </summary>
        public Kingdee.ERP.HRMS.Base.Workflow.ProcessInstance ProcessInstance
        {
            get { return ProcessInstanceID == Guid.Empty ? null : ProcessInstanceFactory.Instance.GetProcessInstance(ProcessInstanceID); }
        }

        /// <summary>
        /// 当前环节的定义ID；为空时为流程的第一个人工环节
        /// </summary>
        public string ActivityDefID
        {
            get { return (string)ViewState["ActivityDefID"]; }
            set { ViewState["ActivityDefID"] = value; }
        }

        /// <summary>
        /// 发起人填写时显示“提交”按钮
        /// </summary>
        public bool IsStarter
        {
            get { return ViewState["IsStarter"] != null && (bool)ViewState["IsStarter"]; }
            set { ViewState["IsStarter"] = value; }
        }

        public bool IsAllowSelfSubmit
        {
            get { return ViewState["IsAllowSelfSubmit"] != null && (bool)ViewState["IsAllowSelfSubmit"]; }
            set { ViewState["IsAllowSelfSubmit"] = value; }
        }

        /// <summary>
        /// 取 Data 时是否检查必填项与数据类型
        /// </summary>
        public bool IsNeedValidCheck
        {
            get { return ViewState["IsNeedValidCheck"] != null && (bool)ViewState["IsNeedValidCheck"]; }
            set { ViewState["IsNeedValidCheck"] = value; }
        }

        public bool RefreshBill
        {
            get { return ViewState["RefreshBill"] != null && (bool)ViewState["RefreshBill"]; }
            set { ViewState["RefreshBill"] = value; }
        }

        public Guid PositionID
        {
            get { return ViewState["PositionID"] == null ? Guid.Empty : (Guid)ViewState["PositionID"]; }
            set { ViewState["PositionID"] = value; }
        }

        /// <summary>
        /// 填写人（发起人）的职员ID：系统信息引用以流程发起人为参照物时取其信息
        /// </summary>
        public Guid EmpID
        {
            get { return ViewState["EmpID"] == null ? Guid.Empty : (Guid)ViewState["EmpID"]; }
            set { ViewState["EmpID"] = value; }
        }

        public string PermissionID
        {
            get { return (string)ViewState["PermissionID"]; }
            set { ViewState["PermissionID"] = value; }
        }

        public string RightCode
        {
            get { return (string)ViewState["RightCode"]; }
            set { ViewState["RightCode"] = value; }
        }

        public string ProxyID
        {
            get { return (string)ViewState["ProxyID"]; }
            set { ViewState["ProxyID"] = value; }
        }

        /// <summary>
        /// 随页面输出的脚本（提示、转向）
        /// </summary>
        public string JavaScriptProg
        {
            get { return m_javaScriptProg; }
            set { m_javaScriptProg = value; }
        }

        /// <summary>
        /// 要显示的流程数据
        /// </summary>
        public ProcessFormData DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; }
        }

        /// <summary>
        /// 提交的表单数据：关键数据按其ID，其余输入控件按表单项名称；IsNeedValidCheck 时可填写的项须符合必填与数据类型，
        /// 否则抛出 ArgumentException（Source 为表单项名称）
        /// </summary>
        public ProcessFormData Data
        {
            get
            {
                ProcessFormData data = new ProcessFormData(ProcessID.ToString());
                if (CurrentForm == null)
                {
                    return data;
                }
                Guid activityId = CurrentActivityId;
                foreach (FormItem item in CurrentForm.Items)
                {
                    string value = item.IsInputControl() ? Context.Request.Form[UniqueID + IdSeparator + item.Name] : null;
                    if (value == null)
                    {
                        continue;
                    }
                    value = value.Trim();
                    if (IsNeedValidCheck && item.IsAllowEdit(activityId))
                    {
                        Check(item, value);
                    }
                    ProcessFormKeyData keyData = (ProcessFormKeyData)KeyDatas[item.KeyDataID];
                    DataRow selected = IsReference(item) ? Reference(item.InputMode, value) : null;
                    if (selected != null)
                    {
                        //选择输入的项提交的是所选的ID，流程数据记其ID与名称
                        if (keyData != null)
                            data.SetValueID(keyData, value);
                        value = DbUtils.GetStringValue(selected["Name"]);
                    }
                    if (keyData != null)
                    {
                        data.SetValue(keyData, value);
                    }
                    else
                    {
                        data.SetTempValue(item.Name, value);
                    }
                }
                return data;
            }
        }
        #endregion

        /// <summary>
        /// 按当前的 DataSource 重新建立子控件
        /// </summary>
        public void ReCreateChildControls()
        {
            this.ChildControlsCreated = false;
            this.EnsureChildControls();
        }

        private Kingdee.ERP.HRMS.Form.Form CurrentForm
        {
            get
            {
                if (m_form == null && !string.IsNullOrEmpty(FormId))
                {
                    m_form = FormFactory.Instance.GetForm(new Guid(FormId));
                }
                return m_form;
            }
        }

        private Hashtable KeyDatas
        {
            get
            {
                if (m_keyDatas == null)
                {
                    m_keyDatas = new Hashtable();
                    if (ProcessID != Guid.Empty)
                    {
                        foreach (ProcessFormKeyData keyData in ProcessFormKeyData.List(ProcessID.ToString()))
                        {
                            m_keyDatas[keyData.ID] = keyData;
                        }
                    }
                }
                return m_keyDatas;
            }
        }

        /// <summary>
        /// 当前环节：ActivityDefID，没有时为流程的第一个人工环节
        /// </summary>
        private Guid CurrentActivityId
        {
            get
            {
                string id = ActivityDefID;
                if (string.IsNullOrEmpty(id) && ProcessID != Guid.Empty)
                {
                    Kingdee.Erp.Base.Workflow.Model.Activity first;
                    new WfClientManager().Client.GetFirstToolActivityOutMode(ProcessID.ToString(), out first);
                    id = first == null ? null : first.Id;
                }
                return ProcessInstanceFactory.ToGuid(id);
            }
        }

        private static void Check(FormItem item, string value)
        {
            string name = ((HtmlInputControl)item).InputName.Length > 0 ? ((HtmlInputControl)item).InputName : item.Name;
            string message = null;
            decimal number;
            DateTime date;
            if (value.Length == 0)
            {
                if (!item.AllowNull)
                    message = string.Format("[{0}]必须填写！", name);
            }
            else if (item.IuputDataType.Value == FormItemImputDataType.Number.Value && !decimal.TryParse(value, out number))
            {
                message = string.Format("[{0}]必须是数字！", name);
            }
            else if (item.IuputDataType.Value == FormItemImputDataType.Date.Value && !DateTime.TryParse(value, out date))
            {
                message = string.Format("[{0}]必须是日期！", name);
            }
            if (message != null)
            {
                ArgumentException ex = new ArgumentException(message);
                ex.Source = item.Name;
                throw ex;
            }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            Controls.Add(new LiteralControl(BuildHtml()));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Mode == "Edit")
            {
                Page.ClientScript.GetPostBackEventReference(this, string.Empty);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            EnsureChildControls();
            base.RenderContents(writer);
            if (!string.IsNullOrEmpty(m_javaScriptProg))
            {
                writer.Write("<script type=\"text/javascript\">" + m_javaScriptProg + "</script>");
            }
        }

        #region 呈现
        private string BuildHtml()
        {
            StringBuilder html = new StringBuilder();
            if (CurrentForm == null)
            {
                return string.Empty;
            }
            Guid activityId = Mode == "Edit" ? CurrentActivityId : Guid.Empty;
            AppendItems(html, CurrentForm.Items, Guid.Empty, activityId);
            if (Mode == "Edit")
            {
                html.Append("<div>");
                if (IsStarter)
                {
                    html.Append("<input type=\"button\" value=\"提交\" onclick=\"__doPostBack('agreeTo','')\" />");
                }
                else if (ProcessInstanceID != Guid.Empty)
                {
                    // 在流程中（如打回后）重新填写的表单：页面的 restart 重新提交
                    html.Append("<input type=\"button\" value=\"提交\" onclick=\"__doPostBack('restart','')\" />");
                }
                html.Append("<input type=\"button\" value=\"保存\" onclick=\"__doPostBack('save','')\" />");
                html.Append("</div>");
            }
            return html.ToString();
        }

        private void AppendItems(StringBuilder html, FormItemCollection items, Guid parentId, Guid activityId)
        {
            foreach (FormItem item in items)
            {
                if (item.ParentId != parentId)
                {
                    continue;
                }
                if (item.FormItemType == FormItemType.LITERALID)
                {
                    html.Append(item.Text);
                }
                else if (item.IsInputControl())
                {
                    AppendInput(html, (HtmlInputControl)item, activityId);
                }
                else
                {
                    string tag = item.TagName.Length == 0 ? "div" : item.TagName;
                    html.Append("<" + tag + (item.Style.Length == 0 ? "" : " style=\"" + HttpUtility.HtmlAttributeEncode(item.Style) + "\"") + ">");
                    AppendItems(html, items, item.Id, activityId);
                    html.Append("</" + tag + ">");
                }
            }
        }

        private void AppendInput(StringBuilder html, HtmlInputControl item, Guid activityId)
        {
            string name = UniqueID + IdSeparator + item.Name;
            string id = ClientID + ClientIDSeparator + item.Name;
            string value = ValueOf(item);
            bool edit = Mode == "Design" || (Mode == "Edit" && item.IsAllowEdit(activityId));
            bool read = Mode != "Edit" || edit || item.IsAllowRead(activityId);
            string attributes = " name=\"" + name + "\" id=\"" + id + "\""
                + (item.Style.Length == 0 ? "" : " style=\"" + HttpUtility.HtmlAttributeEncode(item.Style) + "\"")
                + (Mode == "Design" || item.Disabled ? " disabled=\"disabled\"" : "");
            if (!edit)
            {
                if (read)
                {
                    string text = value;
                    DataRow selected = IsReference(item) ? Reference(item.InputMode, value) : null;
                    if (selected != null)
                    {
                        text = DbUtils.GetStringValue(selected["Name"]);
                    }
                    if (item.FormItemType == FormItemType.SELECTCONTROLID)
                    {
                        foreach (string[] option in Options(item))
                        {
                            if (option[0] == value)
                                text = option[1];
                        }
                    }
                    html.Append("<span id=\"" + id + "_text\">" + HttpUtility.HtmlEncode(text) + "</span>");
                }
                if (Mode == "Edit")
                {
                    html.Append("<input type=\"hidden\" name=\"" + name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(IsReference(item) ? ReferenceID(item, value) : value) + "\" />");
                }
                return;
            }
            if (IsReference(item))
            {
                string selectedId = ReferenceID(item, value);
                html.Append("<select" + attributes + "><option value=\"\"></option>");
                foreach (DataRow row in References(item.InputMode).Rows)
                {
                    string rowId = row["ID"].ToString();
                    html.Append("<option value=\"" + rowId + "\"" + (string.Equals(rowId, selectedId, StringComparison.OrdinalIgnoreCase) ? " selected=\"selected\"" : "") + ">"
                        + HttpUtility.HtmlEncode(DbUtils.GetStringValue(row["Name"])) + "</option>");
                }
                html.Append("</select>");
            }
            else if (item.FormItemType == FormItemType.SELECTCONTROLID)
            {
                html.Append("<select" + attributes + ">");
                foreach (string[] option in Options(item))
                {
                    html.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(option[0]) + "\"" + (option[0] == value ? " selected=\"selected\"" : "") + ">"
                        + HttpUtility.HtmlEncode(option[1]) + "</option>");
                }
                html.Append("</select>");
            }
            else if (item.FormItemType == FormItemType.INPUTAREAID || item.FormItemType == FormItemType.INPUTAREAMoreID)
            {
                html.Append("<textarea" + attributes + ">" + HttpUtility.HtmlEncode(value) + "</textarea>");
            }
            else
            {
                html.Append("<input type=\"text\"" + attributes + " value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\""
                    + (item.MaxLength > 0 ? " maxlength=\"" + item.MaxLength + "\"" : "") + (item.ControlSize > 0 ? " size=\"" + item.ControlSize + "\"" : "") + " />");
            }
            if (Mode == "Design")
            {
                html.Append(" <a href=\"InputControlEdit.aspx?ProcessId=" + ProcessID + "&amp;FormItemName=" + item.Name
                    + "&amp;ServiceId=" + (Process == null ? "" : Process.ServiceId) + "\" target=\"_blank\">属性</a>");
            }
        }

        /// <summary>
        /// 表单项的值：回发时为提交的值，否则取自 DataSource；未填过的系统信息引用项取参照物的信息，其余为表单中的初值
        /// </summary>
        private string ValueOf(HtmlInputControl item)
        {
            if (m_dataSource == null && Page != null && Page.IsPostBack)
            {
                string posted = Page.Request.Form[UniqueID + IdSeparator + item.Name];
                if (posted != null)
                    return posted;
            }
            ProcessFormKeyData keyData = (ProcessFormKeyData)KeyDatas[item.KeyDataID];
            string value = m_dataSource == null ? null : keyData != null ? m_dataSource.GetValue(keyData) : m_dataSource.GetTempValue(item.Name);
            if (value == null && Mode == "Edit" && item.ValueSource.IsSystemRef())
            {
                value = SystemValue(item);
            }
            if (value == null && item.FormItemType == FormItemType.SELECTCONTROLID)
            {
                foreach (string[] option in Options(item))
                {
                    if (value == null || option[2] != null)
                        value = option[0];
                    if (option[2] != null)
                        break;
                }
            }
            return value == null ? item.InputValue : value;
        }

        /// <summary>
        /// 输入方式为选择（SystemDataTreeManager：1 组织单元、2 职位、3 职员）的项
        /// </summary>
        private static bool IsReference(FormItem item)
        {
            return item.InputMode >= 1 && item.InputMode <= 3;
        }

        /// <summary>
        /// 可选的组织单元、职位或职员（ID、Name）
        /// </summary>
        private static DataTable References(int inputMode)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(inputMode == 1 ? "SELECT ID, Name FROM ORG_Unit ORDER BY Name"
                : inputMode == 2 ? "SELECT ID, Name FROM ORG_Position ORDER BY Name" : "SELECT EM_ID AS ID, Name FROM HM_Employees ORDER BY Name", out dt);
            return dt;
        }

        /// <summary>
        /// 按ID取所选的一项；没有时为 null
        /// </summary>
        private static DataRow Reference(int inputMode, string id)
        {
            foreach (DataRow row in References(inputMode).Rows)
            {
                if (string.Equals(row["ID"].ToString(), id, StringComparison.OrdinalIgnoreCase))
                    return row;
            }
            return null;
        }

        /// <summary>
        /// 选择输入的项所选的ID：回发时为提交的ID，否则为流程数据中关键数据的ID
        /// </summary>
        private string ReferenceID(FormItem item, string value)
        {
            if (m_dataSource == null && Page != null && Page.IsPostBack)
                return value;
            ProcessFormKeyData keyData = (ProcessFormKeyData)KeyDatas[item.KeyDataID];
            Guid id = keyData == null || m_dataSource == null ? Guid.Empty : m_dataSource.GetID(keyData);
            return id == Guid.Empty ? string.Empty : id.ToString();
        }

        /// <summary>
        /// 下拉列表的各项：{ 值, 文字, 上传时是否选中（非 null 为选中）}
        /// </summary>
        private static ArrayList Options(HtmlInputControl item)
        {
            ArrayList options = new ArrayList();
            foreach (Match m in Regex.Matches(item.InputValue, @"<option\b([^>]*)>([^<]*)", RegexOptions.IgnoreCase))
            {
                Match v = Regex.Match(m.Groups[1].Value, @"value\s*=\s*[""']?([^""'\s>]*)", RegexOptions.IgnoreCase);
                string text = HttpUtility.HtmlDecode(m.Groups[2].Value).Trim();
                options.Add(new string[] { v.Success ? HttpUtility.HtmlDecode(v.Groups[1].Value) : text, text,
                    Regex.IsMatch(m.Groups[1].Value, @"\bselected\b", RegexOptions.IgnoreCase) ? "selected" : null });
            }
            return options;
        }

        /// <summary>
        /// 系统信息引用（SystemDataRefManager 的 1 至 4）：参照物为流程发起人（EmpID）或流程数据中的职员
        /// </summary>
        private string SystemValue(FormItem item)
        {
            Guid empId = EmpID;
            if (item.SystemRefObject != Guid.Empty)
            {
                ProcessFormKeyData keyData = (ProcessFormKeyData)KeyDatas[item.SystemRefObject];
                empId = keyData == null || m_dataSource == null ? Guid.Empty : m_dataSource.GetID(keyData);
            }
            Employee emp = empId == Guid.Empty ? null : Employee.GetEmployee(empId);
            if (emp == null)
            {
                return null;
            }
            switch (item.SystemRefType)
            {
                case 1:
                    return emp.Name;
                case 2:
                    return emp.Code;
                case 3:
                    return emp.OrgUnitName;
                case 4:
                    return emp.PrimaryPosition == null ? null : emp.PrimaryPosition.Name;
                default:
                    return null;
            }
        }
        #endregion
    }
}
