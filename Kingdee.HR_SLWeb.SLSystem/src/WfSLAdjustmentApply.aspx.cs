/*
 * Drives a salary adjustment bill page in three modes chosen by the "working" query value. Mode
 * "1" is the workflow form, "2" is transaction handling, and "3" is maintenance reached through a
 * history id. On first load, Init_Variant copies query values into view-state properties before
 * the toolbar and banner are set. When a bill is known, the page loads WfSLBill, fills the hidden
 * fields, builds the grid layout with SLHistoryTitleAndSql and binds data; otherwise it shows an
 * empty grid with a fixed header. Each button postback rebuilds the bill from the stored BillID,
 * saves the changes posted as XML, then reloads the page, starts or resubmits the workflow, or
 * emits a script that alerts and opens the list page picked by the rank code. _wfSLBill and
 * _wfSLBillHead last only for one request, so CreateWfSLBill must run before any member that uses
 * the bill.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HrSystem;
using Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Erp.Base.Workflow;
using Kingdee.HR_SLBF.SLSystemBF;
using Kingdee.HR_SLBF;
using System.Xml;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// WfSLAdjustmentApply 的摘要说明。
    /// </summary>
    public class WfSLAdjustmentApply : KDPoxyPage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelDelIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpdateData;
        protected System.Web.UI.WebControls.LinkButton lbSubmit;
        protected System.Web.UI.WebControls.LinkButton lbReSubmit;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbDelEmpApply;
        protected System.Web.UI.HtmlControls.HtmlInputText txtSubject;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdVersionID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSubjectID;
        /// <summary>
        /// Set to "0" only when a "msgid" message exists and has not been dealt with.
        /// </summary>
        protected string MsgStatus = "";
        protected string WfFlg = "";
        /// <summary>
        /// "1" after a successful resubmit; otherwise holds the escaped exception message from
        /// lbReSubmit_Click.
        /// </summary>
        protected string retv = "1";
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsDisplayTotalRow;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSaveRecord;

        /// <summary>
        /// Taken from the "isdeal" query value and forced to "1" when Mode=read.
        /// </summary>
        protected string isdeal = "";

        /// <summary>
        /// Toolbar code: "1" for mode 1 with status "1", "3" for mode 1 with any other status, "2"
        /// for mode 2, "4" for mode 3, and empty for any other mode.
        /// </summary>
        protected string _toolBar;

        #region  属性

        /// <summary>
        /// Permission code built from the "rankcode" GUID in Init_Variant; empty when no rank code
        /// was given.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }

                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = (object)value;
            }
        }

        protected string WfType
        {
            get
            {
                if (this.ViewState["WfType"] == null)
                {
                    return string.Empty;
                }

                return this.ViewState["WfType"].ToString();
            }
            set
            {
                this.ViewState["WfType"] = (object)value;
            }
        }

        protected string BillID
        {
            get
            {
                if (this.ViewState["BillID"] == null)
                {
                    return string.Empty;
                }

                return this.ViewState["BillID"].ToString();
            }
            set
            {
                this.ViewState["BillID"] = (object)value;
            }
        }

        protected string HisID
        {
            get
            {
                if (this.ViewState["HisID"] == null)
                {
                    return string.Empty;
                }

                return this.ViewState["HisID"].ToString();
            }
            set
            {
                this.ViewState["HisID"] = (object)value;
            }
        }

        /// <summary>
        /// Not stored in view state, so this is empty on a postback until CreateWfSLBill has run.
        /// </summary>
        protected string VersionID
        {
            get
            {
                if (_wfSLBill != null)
                {
                    return _wfSLBill.VersionID.ToString();
                }
                return "";
            }
        }

        protected string SpreadScript
        {
            get { return _spreadScript; }
        }

        /// <summary>
        /// ColCount, ItemStartCol and ItemEndCol are zero unless Init_Spread ran in this request,
        /// which happens only on a first load that has a bill.
        /// </summary>
        protected int ColCount
        {
            get
            {
                if (_wfSLBillHead != null)
                {
                    return _wfSLBillHead.ColCount;
                }
                return 0;
            }
        }

        protected int ItemStartCol
        {
            get
            {
                if (_wfSLBillHead != null)
                {
                    return _wfSLBillHead.ItemStartCol;
                }
                return 0;
            }
        }

        protected int ItemEndCol
        {
            get
            {
                if (_wfSLBillHead != null)
                {
                    return _wfSLBillHead.ItemEndCol;
                }
                return 0;
            }
        }

        protected string Subject
        {
            get
            {
                if (_wfSLBill != null)
                {
                    return _wfSLBill.Subject;
                }
                return "";
            }
        }

        protected string Status
        {
            get
            {
                if (this.ViewState["Status"] == null)
                {
                    return string.Empty;
                }

                return this.ViewState["Status"].ToString();
            }
            set
            {
                this.ViewState["Status"] = (object)value;
            }
        }

        protected string PermissionString
        {
            get
            {
                if (this.ViewState["PermissionString"] == null)
                {
                    return string.Empty;
                }

                return this.ViewState["PermissionString"].ToString();
            }
            set
            {
                this.ViewState["PermissionString"] = (object)value;
            }
        }

        /// <summary>
        /// Defaults to "0"; set to "1" only when the loaded bill has attachment rows.
        /// </summary>
        protected string DisPlay
        {
            get
            {
                if (this.ViewState["DisPlay"] == null)
                {
                    return "0";
                }

                return this.ViewState["DisPlay"].ToString();
            }
            set
            {
                this.ViewState["DisPlay"] = (object)value;
            }
        }

        /// <summary>
        /// Stored as a string, "false" by default, and replaced by the raw "FromBill" query value
        /// when one is present.
        /// </summary>
        protected string fromBill
        {
            get
            {
                if (this.ViewState["fromBill"] == null)
                {
                    return "false";
                }
                return this.ViewState["fromBill"].ToString();
            }
            set
            {
                this.ViewState["fromBill"] = (object)value;
            }
        }
        #endregion

        #region  Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();

            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.lbSubmit.Click += new System.EventHandler(this.lbSubmit_Click);
            this.lbReSubmit.Click += new System.EventHandler(this.lbReSubmit_Click);
            this.lbDelEmpApply.Click += new System.EventHandler(this.lbDelEmpApply_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfSLAdjustmentApply));
            if (!IsPostBack)
            {
                if (Request["msgid"] == null || Request["msgid"].Length == 0)
                {
                    // Only a request without a "msgid" that carries this exact rank code, compared
                    // case-insensitively, runs the dog check; a failure redirects before logging
                    // starts.
                    if (Request["rankcode"] != null && Request["rankcode"].ToLower() == "daf474db-0cc5-4d6a-abaf-0f88b02aab52")
                    {
                        try
                        {
                            LoginLib.CheckDog("epa");
                        }
                        catch (Exception ex)
                        {
                            RedirectErrorPage(this, ex);
                            return;
                        }
                    }
                }
                int loginfo = K3Log.LogStart(this);
                Init_Variant();
                Init_Toolbar();
                Init_Banner();

                // Order matters: Init_Wf and Init_Spread need _wfSLBill, and Init_DataSource reads
                // _wfSLBillHead.SqlSelect, which only Init_Spread creates.
                if (BillID != null && BillID != "")
                {
                    CreateWfSLBill();
                    Init_Wf();
                    Init_Spread();
                    Init_DataSource();
                }
                else if (WfType == "3")
                {
                    if (HisID != "")
                    {
                        _wfSLBill = WfSLBill.GetWfSLBill(new Guid(HisID));
                        BillID = _wfSLBill.ID.ToString();
                        Init_Wf();
                        Init_Spread();
                        Init_DataSource();
                    }
                }
                else
                {
                    BindNullObjDatasource();
                }

                #region 控制锁定快捷按钮——当有附件时才显示
                // hdSubjectID is filled only by Init_Wf, so the attachment lookup runs only when a
                // bill was loaded; otherwise DisPlay keeps its stored value or "0".
                string SourceType = "SLAdjustmentAttachFile";
                DataTable dt;
                if (hdSubjectID.Value != "")
                {
                    dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile.GetListBySourceId(SourceType, hdSubjectID.Value);
                    if (dt.Rows.Count > 0)
                    {
                        DisPlay = "1";
                    }
                    else
                    {
                        DisPlay = "0";
                    }
                }
                #endregion
                #region
                // Any value other than "1", including a missing parameter, becomes "0". Both
                // hidden fields are posted back and read by the save and delete handlers.
                if (Request["IsDisplayTotalRow"] == "1")
                {
                    hdIsDisplayTotalRow.Value = "1";
                }
                else
                {
                    hdIsDisplayTotalRow.Value = "0";
                }
                if (Request["IsSaveRecord"] == "1")
                {
                    hdIsSaveRecord.Value = "1";
                }
                else
                {
                    hdIsSaveRecord.Value = "0";
                }
                #endregion
                K3Log.LogEnd(loginfo, 0);
            }
        }

        #region 子

        /// <summary>
        /// 初始化页面变量
        /// </summary>
        private void Init_Variant()
        {
            // Every first load overwrites the stored values; a missing parameter makes the getter
            // return an empty string.
            WfType = Request.Params["working"];
            PermissionString = Request.Params["rankcode"];
            BillID = Request.Params["BillId"];
            Status = Request.Params["status"];
            HisID = Request.Params["id"];

            // The rank code must be GUID text, or the Guid constructor throws.
            if (PermissionString != "")
            {
                // act access righs assignment
                //分配权限
                Guid[] RangPermission = { new Guid(PermissionString) };
                string ranges = WebUtils.GetPermissionCode(RangPermission);
                RangesCode = ranges;
            }

            if (Request["msgid"] != null && Request["msgid"].Length > 0)
            {
                // The message id must be GUID text; only an undealt message changes MsgStatus.
                Message m = new Message(new Guid((string)Request["msgid"]));
                if (m != null)
                {
                    if (!m.IsDeal)
                    {
                        MsgStatus = "0";
                    }
                }
            }

            if (Request["wfflag"] != null)
            {
                WfFlg = Request["wfflag"].ToString();

            }

            if (Request["isdeal"] != null)
                isdeal = Request["isdeal"].ToString();
            if (Request["Mode"] != null && Request["Mode"].ToString() == "read")
                isdeal = "1";
            if (Request["FromBill"] != null)
                fromBill = Request["FromBill"].ToString();
        }

        /// <summary>
        /// 初始化工具栏
        /// </summary>
        private void Init_Toolbar()
        {
            // The checks are independent ifs; a mode outside "1"–"3" leaves _toolBar null.
            if (WfType == "1")
            {
                if (Status == "1")
                {
                    _toolBar = "1";
                }
                else
                {
                    _toolBar = "3";
                }
            }
            if (WfType == "2")
            {
                _toolBar = "2";
            }
            if (WfType == "3")
            {
                _toolBar = "4";
            }
        }

        /// <summary>
        /// 初始化页头
        /// </summary>
        private void Init_Banner()
        {
            // Any other mode leaves the banner text unchanged.
            switch (WfType)
            {
                case "1":
                    MyBanner1.text = HRResource.GetResource("调薪工作流表单", "009024037785");
                    break;
                case "2":
                    MyBanner1.text = HRResource.GetResource("调薪事务处理", "009024037786");
                    break;
                case "3":
                    MyBanner1.text = HRResource.GetResource("薪酬维护", "009024037817");
                    break;
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void Init_DataSource()
        {
            // Modes 1 and 2 bind the same query; mode 3 also passes HisID. Any other mode leaves
            // the grid unbound.
            switch (WfType)
            {
                case "1":
                    KDSpread1.DataSource = _wfSLBill.GetKDSpreadData(_wfSLBillHead.SqlSelect);
                    break;
                case "2":
                    KDSpread1.DataSource = _wfSLBill.GetKDSpreadData(_wfSLBillHead.SqlSelect);
                    break;
                case "3":
                    KDSpread1.DataSource = _wfSLBill.GetKDSpreadData(_wfSLBillHead.SqlSelect, HisID);
                    break;
            }
        }

        private WfSLBill _wfSLBill;
        private SLHistoryTitleAndSql _wfSLBillHead;

        private string _spreadScript;
        /// <summary>
        /// Mode 3 gets a shorter grid (ExtentY 60 instead of 85). Heading, cell types and field
        /// text come from the salary item and property schemas, and the client script joins the
        /// init and merge-cell scripts in that order.
        /// </summary>
        private void Init_Spread()
        {
            KDSpread1.ColsWidth = "5|0|0|8|8|15|10";
            KDSpread1.ExtentX = 10;
            if (WfType.Equals("3"))
            {
                KDSpread1.ExtentY = 60;
            }
            else
            {
                KDSpread1.ExtentY = 85;
            }
            KDSpread1.RowHeight = 30;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "97%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;
            //子类需要实现的属性
            KDSpread1.CtrlID = "KDSpread1";//spread控件的id

            //薪项属性并没有修改调薪模块的
            DataTable dtSalaryItems = _wfSLBill.GetSalaryItemSchema();
            DataTable dtSalaryProps = _wfSLBill.GetSalaryPropSchema();
            _wfSLBillHead = new SLHistoryTitleAndSql(dtSalaryItems, dtSalaryProps, "KDSpread", "Adjust");
            _spreadScript = _wfSLBillHead.InitSpreadScript + _wfSLBillHead.MergeCellScript;
            KDSpread1.HeaderText = _wfSLBillHead.HeadFirstRow;
            KDSpread1.CellTypes = _wfSLBillHead.CellTypes;
            KDSpread1.FieldText = _wfSLBillHead.FieldText;
        }

        /// <summary>
        /// Appends a hide call for every column from ItemEndCol + 4 to MaxCols. For example,
        /// ItemEndCol 10 and MaxCols 15 hide columns 14 and 15.
        /// </summary>
        private void Init_SpreadB()
        {
            StringBuilder strHide = new StringBuilder();

            //需要隐藏的列,薪酬项属性切换和工作历史
            int hideStart = _wfSLBillHead.ItemEndCol + 4;
            int hideEnd = KDSpread1.MaxCols;
            for (int i = hideStart; i <= hideEnd; i++)
            {
                strHide.Append("\nfSp_SetColumnHidden(" + i + ");");
            }

            _spreadScript = _spreadScript + strHide.ToString();
        }

        /// <summary>
        /// Binds the bill's data without a select from the header builder.
        /// </summary>
        private void Init_SpreadData()
        {
            DataTable dt = _wfSLBill.GetKDSpreadData();
            KDSpread1.DataSource = dt;
        }

        /// <summary>
        /// Without a bill, the grid shows a ten-column header from resources, every field and cell
        /// type set to "A", sorting turned off and an empty table, so only the header appears.
        /// </summary>
        private void BindNullObjDatasource()
        {
            KDSpread1.ExtentX = 10;
            KDSpread1.ExtentY = 85;
            KDSpread1.RowHeight = 30;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = false;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;
            //子类需要实现的属性
            KDSpread1.CtrlID = "KDSpread1";//spread控件的id
            KDSpread1.HeaderText = HRResource.GetResource("选中|职员姓名|组织单元全名称|方案名称|变更类型|变更原因|生效日期|是否同意调薪|批准人|备注", "009024037810");
            KDSpread1.FieldText = "A|A|A|A|A|A|A|A|A|A";
            KDSpread1.CellTypes = "A|A|A|A|A|A|A|A|A|A";
            KDSpread1.ColsWidth = "8|8|8";
            DataTable dt = new DataTable();
            KDSpread1.DataSource = dt;
        }

        #endregion

        #region 操作

        /// <summary>
        /// 删除
        /// </summary>
        private void lbDelEmpApply_Click(object sender, System.EventArgs e)
        {
            // Nothing happens when no rows were selected.
            if (hdSelDelIds.Value.Trim() != "")
            {
                if (BillID == null)
                {
                    return;
                }

                CreateWfSLBill();
                _wfSLBill.DelDataByIds(hdSelDelIds.Value);

                string rawUrl = Request.RawUrl.ToString();
                // The appended "&IsDisplayTotalRow=0" is exactly 20 characters, so cutting the
                // last 20 removes the earlier copy when it is the last parameter in the URL.
                if (rawUrl.Length > 20 && rawUrl.IndexOf("IsDisplayTotalRow") != -1)
                {
                    rawUrl = rawUrl.Remove(rawUrl.Length - 20, 20);
                }
                // Server.Transfer re-runs the page with the same query, so the grid is rebuilt
                // after the delete.
                Server.Transfer(rawUrl + "&IsDisplayTotalRow=" + hdIsDisplayTotalRow.Value);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // The event argument picks what happens after saving: "f_Back" goes to the list page,
            // "f_Close" closes the window, and anything else reloads this page.
            string returnVal = "";
            string url = Request.Path;
            if (Request.Params["__EVENTARGUMENT"] != null && Request.Params["__ EVENTARGUMENT"] != "")
            {
                returnVal = Request.Params["__EVENTARGUMENT"];
            }

            // Saving needs a bill id; without one the handler only navigates.
            if (BillID != "")
            {
                CreateWfSLBill();
                SaveData();
            }

            if (returnVal == "f_Back")
            {
                ReturnPage();
            }
            else if (returnVal == "f_Close")
            {
                string strScript = "<script language=javascript>\r\n" +
                    "\t\t\t\t\t\t\t\t\t\tpageReturnValue = '1';\r\n" +
                    "\t\t\t\t\t\t\t\t\t\twindow.close();\r\n" +
                    "\t\t\t\t\t\t\t\t\t\t</script>";
                // Sets pageReturnValue to "1" before closing so the opener can see the save; the
                // "closeWindow" key registers the block once.
                this.RegisterClientScriptBlock("closeWindow", strScript);
            }
            else
            {
                string rawUrl = Request.RawUrl.ToString();
                if (rawUrl.Length > 20 && rawUrl.IndexOf("IsDisplayTotalRow") != -1)
                {
                    rawUrl = rawUrl.Remove(rawUrl.Length - 20, 20);
                }
                // Reloads with both flags carried over from the hidden fields; only 20 characters
                // are cut from the tail before the new flags are appended.
                Server.Transfer(rawUrl + "&IsDisplayTotalRow=" + hdIsDisplayTotalRow.Value + "&IsSaveRecord="+hdIsSaveRecord.Value);
            }
        }


        /// <summary>
        /// 提交
        /// </summary>
        private void lbSubmit_Click(object sender, System.EventArgs e)
        {
            // Always saves first. In mode 1 with an event argument, it starts the workflow, and
            // the bill's status becomes 2. In other modes the status becomes 4. In mode 1 without
            // an argument the status is left unchanged, yet the confirmation still runs.
            User user;
            string EventArgument = "";
            string FormURL = "";
            string subject = HRResource.GetResource("调薪审批申请：{0} ", "009024037815");
            CreateWfSLBill();
            SaveData();

            if (WfType == "1")
            {
                if (Request.Params["__EVENTARGUMENT"] != null && Request.Params["__ EVENTARGUMENT"] != "")
                {
                    try
                    {
                        EventArgument = Request.Params["__EVENTARGUMENT"];
                        // Replaces the instance used for saving with a new one built from BillID,
                        // so Subject and the process both use this new object.
                        _wfSLBill = new WfSLBill(new Guid(BillID));
                        FormURL = "SLSystem/WfSLAdjustmentApply.aspx?Working=1&BillID=" + BillID;
                        // The process starter is the Owner of the user found by the current login
                        // name.
                        user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(System.Web.HttpContext.Current.User.Identity.Name);

                        // The resource template has one placeholder; for a bill subject "Q1" it
                        // becomes the template text followed by "Q1 ".
                        subject = string.Format(subject, Subject);
                        ProcessManage.StartProcess(user.Owner, EventArgument, _wfSLBill, FormURL, subject);
                        _wfSLBill.SetStatus(2);
                    }
                    catch (Exception ex)
                    {
                        // On failure the message and list URL are JavaScript-string-encoded, and
                        // the return skips ConfirmPage and the status change.
                        FormURL = "WfSLBillListFrameset.aspx?rankcode=" + PermissionString + "&working=1&serviceType=2";
                        Response.Write("<script language=javascript>" +
                                "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');" +
                                "window.location.href='" + HttpUtility.JavaScriptStringEncode(FormURL) + "';" +
                                "</script>");
                        return;
                    }
                }
            }
            else
            {
                _wfSLBill.SetStatus(4);
            }
            ConfirmPage();
        }

        /// <summary>
        /// 不通过再提交
        /// </summary>
        private void lbReSubmit_Click(object sender, System.EventArgs e)
        {
            // Saves before resubmitting; in mode 1 AssignmentSubmit runs inside RunInTransaction.
            CreateWfSLBill();
            SaveData();
            if (WfType == "1")
            {
                try
                {
                    RunInTransaction rit = new RunInTransaction();
                    RunInTransactionDelegate handler = new RunInTransactionDelegate(AssignmentSubmit);
                    rit.Run(handler);
                    retv = "1";
                }
                catch (Exception ex)
                {
                    // A failure stores the escaped message in retv and returns without
                    // ConfirmPage.
                    retv = EscapeString(ex.Message);
                    return;
                }
            }
            ConfirmPage();
        }

        /// <summary>
        /// AssignmentID and Operation must be set before SubmitAssignment, which works on them.
        /// Afterwards the "msgid" message, which must be GUID text, is marked as dealt with.
        /// </summary>
        private void AssignmentSubmit()
        {
            this.AssignmentID = Request["assignmentId"];
            this.Operation = "EditFixedBill";

            SubmitAssignment(Request["BizObjId"], "WfSalaryBill", "");
            Message.UpdateDealStatus(new Guid(Request["msgid"]));
        }
        #endregion

        #region Other

        /// <summary>
        /// Creates the bill at most once per request; BillID must be GUID text, or the Guid
        /// constructor throws.
        /// </summary>
        private void CreateWfSLBill()
        {
            if (_wfSLBill == null)
            {
                _wfSLBill = new WfSLBill(new Guid(BillID));
            }
        }

        /// <summary>
        /// 更新数据库
        /// </summary>
        private void SaveData()
        {
            DataTable dt = null;
            XmlDocument xmldoc = null;
            xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            if (hdUpdateData.Value != "")
            {
                xmldoc.LoadXml(hdUpdateData.Value);
                dt = Kingdee.Web.UI.WebControls.KDSpread.GetDataTableByChangedXmlDoc(xmldoc);
            }
            _wfSLBill.SaveData(dt, txtSubject.Value);
        }

        /// <summary>
        /// Picks the list page and alert text by an exact, case-sensitive match on the rank code. A
        /// value in another case, or any other value, registers an empty script and no navigation
        /// happens.
        /// </summary>
        private void ConfirmPage()
        {
            string FormURL = "";
            string Valuation = "";
            switch (PermissionString)
            {
                case "D6388136-CC5E-43D9-B5A2-393FF0D2D10C":
                    FormURL = "WfSLBillListFrameset.aspx?serviceType=2&rankCode=D6388136-CC5E-43D9-B5A2-393FF0D2D10C&working=1";
                    Valuation = "<script language=\"javascript\">alert('" +
                        HRResource.GetResource("提交成功！", "009024037818") + "');window.location.href='" + FormURL + "';</script>";
                    break;
                case "DAF474DB-0CC5-4D6A-ABAF-0F88B02AAB52":
                    FormURL = "WfSLBillListFrameset.aspx?working=2&serviceType=2&rankcode=DAF474DB-0CC5-4D6A-ABAF-0F88B02AAB52";
                    Valuation = "<script language=\"javascript\">alert('" +
                        HRResource.GetResource("调薪已生效！", "009024037819") + "');window.location.href='" + FormURL + "';</script>";
                    break;
                case "BE7CC328-5229-4468-9230-E7C4BBEC93D2":
                    FormURL = "WfSLBillListFrameset.aspx?rankcode=BE7CC328-5229-4468-9230-E7C4BBEC93D2&working=1&serviceType=2";
                    Valuation = "<script language=\"javascript\">alert('" +
                        HRResource.GetResource("提交成功！", "009024037818") + "');window.location.href='" + FormURL + "';</script>";
                    break;
            }
            this.Page.RegisterClientScriptBlock("", Valuation);
        }

        /// <summary>
        /// Uses the same rank-code-to-list-page mapping as ConfirmPage, but redirects straight away
        /// without an alert.
        /// </summary>
        private void ReturnPage()
        {
            string url = "";
            switch (PermissionString)
            {
                case "D6388136-CC5E-43D9-B5A2-393FF0D2D10C":
                    url = "WfSLBillListFrameset.aspx?serviceType=2&rankCode=D6388136-CC5E-43D9-B5A2-393FF0D2D10C&working=1";
                    break;
                case "DAF474DB-0CC5-4D6A-ABAF-0F88B02AAB52":
                    url = "WfSLBillListFrameset.aspx?working=2&serviceType=2&rankcode=DAF474DB-0CC5-4D6A-ABAF-0F88B02AAB52";
                    break;
                case "BE7CC328-5229-4468-9230-E7C4BBEC93D2":
                    url = "WfSLBillListFrameset.aspx?rankcode=BE7CC328-5229-4468-9230-E7C4BBEC93D2&working=1&serviceType=2";
                    break;
            }
            Response.Redirect(url);
        }

        /// <summary>
        /// These hidden fields are posted back to the client; hdSubjectID is also the source id for
        /// the attachment check in Page_Load.
        /// </summary>
        private void Init_Wf()
        {
            hdSubjectID.Value = _wfSLBill.ID.ToString();
            txtSubject.Value = _wfSLBill.Subject;
            hdVersionID.Value = _wfSLBill.VersionID.ToString();

        }

        #endregion
    }
}
