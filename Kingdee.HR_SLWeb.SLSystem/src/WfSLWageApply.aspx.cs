/*
 * Shows and processes a salary-fixing bill in three modes, chosen by the "working" request value:
 * 1 is the workflow form, 2 is transaction handling and 3 is salary maintenance from history.
 * Init_Variant copies the request values into ViewState-backed properties so that postbacks still
 * see them. On the first load the page builds the bill, fills the subject and version fields,
 * derives the grid layout from the bill's item and property schemas, then binds data. With no bill
 * id it shows an empty placeholder grid, or in mode 3 loads the bill by history id. The buttons
 * save changed rows, delete selected rows, start or resubmit the workflow, then send the user back
 * to a list page chosen by the permission id.
 */
using Kingdee.HR.Base;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.HR_SLBF.SLSystemBF;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.WebUI;
using System.Xml;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Erp.Base;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.Web.UI.WebControls;

namespace Kingdee.HR_SLWeb.SLSystem
{
    public class WfSLWageApply : Kingdee.HR.Base.KDPoxyPage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDSpread KDSpread1;
        /// <summary>
        /// Holds the ids of the grid rows selected for deletion; the text is passed unchanged to
        /// DelDataByIds.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelDelIds;
        /// <summary>
        /// Holds the grid's changed cells as XML; SaveData turns it into a DataTable.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpdateData;
        protected System.Web.UI.WebControls.LinkButton lbSubmit;
        protected System.Web.UI.WebControls.LinkButton lbReSubmit;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbDelEmpApply;
        protected System.Web.UI.HtmlControls.HtmlInputText txtSubject;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdVersionID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSubjectID;
        /// <summary>
        /// These two flags come from the query string on the first load. They are added back to the
        /// URL on save and delete so they survive the reload.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsDisplayTotalRow;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSaveRecord;

        /// <summary>
        /// Set to "0" only when the workflow message named by msgid is not yet dealt with. retv
        /// becomes "1" on a successful resubmit, or the escaped error message when it fails.
        /// </summary>
        protected string MsgStatus = "";
        protected string WfFlg = "";
        protected string retv = "1";

        protected string isdeal = "";
        /// <summary>
        /// Like the other ViewState-backed properties, this returns an empty string when nothing is
        /// stored, so callers compare against "" rather than null.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        protected string WfType
        {
            get
            {
                if (ViewState["WfType"] == null)
                    return string.Empty;
                else
                    return ViewState["WfType"].ToString();
            }
            set
            {
                ViewState["WfType"] = value;
            }
        }

        protected string BillID
        {
            get
            {
                if (ViewState["BillID"] == null)
                    return string.Empty;
                else
                    return ViewState["BillID"].ToString();
            }
            set
            {
                ViewState["BillID"] = value;
            }
        }

        protected string HisID
        {
            get
            {
                if (ViewState["HisID"] == null)
                    return string.Empty;
                else
                    return ViewState["HisID"].ToString();
            }
            set
            {
                ViewState["HisID"] = value;
            }
        }

        /// <summary>
        /// These read-only properties depend on _wfSLBill or _wfSLBillHead. They are set only while
        /// the current request builds them, and otherwise fall back to "" or 0.
        /// </summary>
        protected string VersionID
        {
            get
            {
                if (_wfSLBill != null)
                    return _wfSLBill.VersionID.ToString();
                else
                    return "";
            }
        }
        protected string SpreadScript  
        {
            get
            {
                return _spreadScript;
            }
        }

        protected int ColCount
        {
            get
            {
                if (_wfSLBillHead != null)
                    return _wfSLBillHead.ColCount;
                else
                    return 0;
            }
        }
        protected int ItemStartCol
        {
            get
            {
                if (_wfSLBillHead != null)
                    return _wfSLBillHead.ItemStartCol;
                else
                    return 0;
            }
        }
        protected int ItemEndCol
        {
            get
            {
                if (_wfSLBillHead != null)
                    return _wfSLBillHead.ItemEndCol;
                else
                    return 0;
            }
        }
        protected string Subject
        {
            get
            {
                if (_wfSLBill != null)
                    return _wfSLBill.Subject;
                else
                    return "";
            }
        }
        protected string Status
        {
            get
            {
                if (ViewState["Status"] == null)
                    return string.Empty;
                else
                    return ViewState["Status"].ToString();
            }
            set
            {
                ViewState["Status"] = value;
            }
        }
        protected string PermissionString
        {
            get
            {
                if (ViewState["PermissionString"] == null)
                    return string.Empty;
                else
                    return ViewState["PermissionString"].ToString();
            }
            set
            {
                ViewState["PermissionString"] = value;
            }
        }

        /// <summary>
        /// Not kept between requests: each postback rebuilds it through CreateWfSLBill, or it is
        /// loaded from the history id in mode 3.
        /// </summary>
        Kingdee.HR_SLBF.SLSystemBF.WfSLBill _wfSLBill;
        /// <summary>
        /// Built in Init_Spread. Init_DataSource reads its SqlSelect, so Init_Spread must run
        /// first.
        /// </summary>
        SLHistoryTitleAndSql _wfSLBillHead;

        /// <summary>
        /// Holds the grid setup and merge scripts from Init_Spread, plus any column-hiding script
        /// from Init_SpreadB. It is exposed through SpreadScript.
        /// </summary>
        string _spreadScript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfSLWageApply));
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                // The dongle check applies only when no workflow message is given and rankcode
                // matches this one id, compared in lower case. If the check fails, the page
                // redirects to the error page and stops before logging starts.
                if (Request["msgid"] == null || Request["msgid"].Length == 0)
                {

                    if (Request["rankcode"] != null)
                    {
                        if (Request["rankcode"].ToLower() == "b5784ad8-32e7-4a1b-9908-69470aecff96")
                        {
                            try
                            {
                                SystemManager.LoginLib.CheckDog("epa");
                            }
                            catch (Exception exp)
                            {
                                KDBasePage.RedirectErrorPage(this, exp);
                                return;
                            }
                        }
                    }
                }
                int handle = SystemManager.K3Log.LogStart(this);
                // Init_Variant must come first, because the toolbar, the banner and the branching
                // below all read the values it stores.
                Init_Variant();
                Init_Toolbar();

                Init_Banner();

                if (BillID != null && BillID != "")
                {
                    CreateWfSLBill();

                    Init_Wf();
                    Init_Spread();
                    Init_DataSource();
                }
                else
                {
                    // In mode 3 with no bill id, the bill is loaded by history id and its ID is
                    // written back to BillID so later postbacks can rebuild it. Mode 3 without a
                    // history id leaves the grid unbound.
                    if (WfType == "3")//判断是否为历史记录且当前记录已删除
                    {
                        if (HisID != "")
                        {
                            _wfSLBill = WfSLBill.GetWfSLBill(new Guid(HisID));//借用历史方案de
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
                }

                /*借鉴附件工作流方案，设定非工作流部分，若附件有数据则附件部分默认显示，若无则附件部分默认折叠*/
                DataTable dt;
                // DisPlay becomes "1" when attachments exist for the bill's subject id. When no
                // bill was loaded, hdSubjectID is empty and DisPlay keeps its ViewState value,
                // which defaults to "0".
                string funid = "SLWageAttachFile";  //获得附件对应的功能的id“SLWageAttachFile”
                if (hdSubjectID.Value != "")
                {
                    dt = PubAttachmentFile.GetListBySourceId(funid, hdSubjectID.Value);
                    if (dt.Rows.Count > 0)
                        DisPlay = "1";
                    else
                        DisPlay = "0";
                }

                // Only the exact value "1" turns a flag on; any other value, or none, stores "0".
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
                else {
                    hdIsSaveRecord.Value = "0";
                }
                SystemManager.K3Log.LogEnd(handle, 0);
            }
        }
        /// <summary>
        /// Returns "0" until a value is stored.
        /// </summary>
        protected string DisPlay
        {
            get
            {
                if (ViewState["DisPlay"] == null)
                    return "0";
                else
                    return ViewState["DisPlay"].ToString();
            }
            set
            {
                ViewState["DisPlay"] = value;
            }
        }
        /// <summary>
        /// Returns the text "false" until the FromBill request value is stored.
        /// </summary>
        protected string fromBill
        {
            get
            {
                if (ViewState["fromBill"] == null)
                    return "false";
                else
                    return ViewState["fromBill"].ToString();
            }
            set
            {
                ViewState["fromBill"] = value;
            }
        }

        ///  变量初始化
        private void Init_Variant()
        {

            // Request.Params searches the query string, form, cookies and server variables, in
            // that order.
            WfType = Request.Params["working"];
            PermissionString = Request.Params["rankcode"];
            BillID = Request.Params["BillId"];
            Status = Request.Params["status"];
            HisID = Request.Params["id"];

            // Any non-empty rankcode must be a valid GUID, or the Guid constructor throws here.
            if (PermissionString != "")
            {
                //授权范围
                RangesCode = WebUtils.GetPermissionCode(new Guid[] { new Guid(PermissionString) });

            }
            // msgid must also be a GUID. MsgStatus is changed only when the message is still
            // undealt, and otherwise stays "".
            if (Request["msgid"] != null && Request["msgid"].Length > 0)
            {
                Message _oMsg = new Message(new Guid(Request["msgid"]));
                if (_oMsg != null)
                {
                    if (!_oMsg.IsDeal)
                    {
                        MsgStatus = "0"; //没有处理所有
                    }
                }
            }
            if (Request["wfflag"] != null)
            {
                WfFlg = Request["wfflag"].ToString();
            }

            if (Request["isdeal"] != null)
            {
                isdeal = Request["isdeal"].ToString();
            }

            // Read mode always forces isdeal to "1", overriding any isdeal value in the request.
            if (Request["Mode"] != null && Request["Mode"].ToString() == "read")
            {
                isdeal = "1";
            }

            //点击来源主键值
            if (Request["FromBill"] != null)
            {
                fromBill = Request["FromBill"].ToString();
            }
        }

         /// <summary>
         /// Toolbar mode: "1" for mode 1 with status 1, "3" for mode 1 with any other status, "2"
         /// for mode 2 and "4" for mode 3. Any other mode leaves it null.
         /// </summary>
         protected string _toolBar;
        /**
        *按钮初始化
        */
        private void Init_Toolbar()
        {
            if (WfType == "1")
            {
                if (Status == "1")
                    _toolBar = "1";
                else
                    _toolBar = "3";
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

        /**
         *界面头部初始化
         */
        private void Init_Banner()
        {
            // For any other mode, the banner text is left unchanged.
            switch (WfType)
            {
                case "1":
                    this.MyBanner1.text = HRResource.GetResource("定薪工作流表单", "009024037854");
                    break;
                case "2":
                    this.MyBanner1.text = HRResource.GetResource("定薪事务处理", "009024037855");
                    break;
                case "3":
                    this.MyBanner1.text = HRResource.GetResource("薪酬维护", "009024037817");
                    break;
            }
        }

        /**
         * 数据显示初始化
         */

        private void Init_DataSource()
        {
            // Mode 3 also passes the history id to the data query. Other modes leave the grid
            // without a data source.
            switch (WfType)
            {
                case "1":
                    KDSpread1.DataSource = _wfSLBill.GetKDSpreadData(this._wfSLBillHead.SqlSelect);
                    break;
                case "2":
                    KDSpread1.DataSource = _wfSLBill.GetKDSpreadData(this._wfSLBillHead.SqlSelect);
                    break;
                case "3":
                    KDSpread1.DataSource = _wfSLBill.GetKDSpreadData(this._wfSLBillHead.SqlSelect, this.HisID);
                    break;
            }
        }

        /**
         * 工作流区域初始化
         */

        private void Init_Wf()
        {
            // hdSubjectID set here is what the attachment lookup in Page_Load uses afterwards.
            this.hdSubjectID.Value = _wfSLBill.ID.ToString();
            this.txtSubject.Value = _wfSLBill.Subject;
            this.hdVersionID.Value = _wfSLBill.VersionID.ToString();

        }
        /**
        * 电子表格一般属性初始化
        */
        private void Init_Spread()
        {
            // Fixed widths for the leading columns; the item columns come from the helper built
            // below.
            this.KDSpread1.ColsWidth = "5|0|0|8|8|15|10";
            this.KDSpread1.ExtentX = 10;

            // Mode 3 uses a shorter grid.
            if (WfType.Equals("3"))
            {
                this.KDSpread1.ExtentY = 60;
            }
            else
            {
                this.KDSpread1.ExtentY = 85;
            }
            this.KDSpread1.RowHeight = 30;

            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "97%";

            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true; //true时会出现排序功能 但是进行排序后在保存就会出异常
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";

            DataTable dtSchema = _wfSLBill.GetSalaryItemSchema();
            DataTable dtPropsc = _wfSLBill.GetSalaryPropSchema();

            // The column layout, cell types, field names, item column range and SqlSelect all come
            // from this helper, built from the bill's two schemas.
            this._wfSLBillHead = new SLHistoryTitleAndSql(dtSchema, dtPropsc, "KDSpread", "Wage");


            this._spreadScript = this._wfSLBillHead.InitSpreadScript + this._wfSLBillHead.MergeCellScript;
            this.KDSpread1.HeaderText = this._wfSLBillHead.HeadFirstRow;
            this.KDSpread1.CellTypes = this._wfSLBillHead.CellTypes;
            this.KDSpread1.FieldText = this._wfSLBillHead.FieldText;
        }

        /// <summary>
        /// Hides every column from ItemEndCol + 4 through MaxCols by adding one fSp_SetColumnHidden
        /// call per column. For example, ItemEndCol 10 and MaxCols 16 hide columns 14 to 16. It
        /// reads _wfSLBillHead, so Init_Spread must run first.
        /// </summary>
        private void Init_SpreadB()
        {
            int endCol = _wfSLBillHead.ItemEndCol + 4;
            int maxCols = this.KDSpread1.MaxCols;

            System.Text.StringBuilder strScript = new System.Text.StringBuilder();
            for (int i = endCol; i <= maxCols; i++)
            {
                strScript.Append("\n" + "fSp_SetColumnHidden(" + i + ");");
            }

            this._spreadScript += strScript.ToString();

        }
        #region //数据绑定
        /**
         * 电子表格数据绑定
         */

        private void Init_SpreadData()
        {
            // Uses the overload without arguments, unlike Init_DataSource.
            DataTable dt = this._wfSLBill.GetKDSpreadData();
            this.KDSpread1.DataSource = dt;
        }

        /// <summary>
        /// Shows a placeholder grid when there is no bill: ten localized headers, every field and
        /// cell type set to "A", and an empty DataTable, so no rows appear.
        /// </summary>
        private void BindNullObjDatasource()
        {
            this.KDSpread1.ExtentX = 10;
            this.KDSpread1.ExtentY = 85;
            this.KDSpread1.RowHeight = 30;

            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";

            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false; //true时会出现排序功能 但是进行排序后在保存就会出异常
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";
            this.KDSpread1.HeaderText = HRResource.GetResource("选中|职员姓名|组织单元全名称|方案名称|变更类型|变更原因|生效日期|是否同意定薪|批准人|备注", "009024037859");
            this.KDSpread1.FieldText = "A|A|A|A|A|A|A|A|A|A";

            this.KDSpread1.CellTypes = "A|A|A|A|A|A|A|A|A|A";

            this.KDSpread1.ColsWidth = "8|8|8";

            DataTable dt = new DataTable();
            this.KDSpread1.DataSource = dt;

        }

        #endregion

 
        /*工作流事务删除工资申请单数据*/
        private void lbDelEmpApply_Click(object sender, System.EventArgs e)
        {
            // Does nothing when no rows are selected.
            if (this.hdSelDelIds.Value.Trim() != "")
            {
                if (this.BillID == null)
                    return;
                CreateWfSLBill();
                this._wfSLBill.DelDataByIds(this.hdSelDelIds.Value);

                // When the raw URL contains IsDisplayTotalRow, its last 20 characters are cut off.
                // That is the length of "&IsDisplayTotalRow=1", so when the flag is last in the
                // URL it is replaced rather than repeated.
                string strUrl = (String)Request.RawUrl.ToString();

                if (strUrl.Length > 20)
                {
                    if (strUrl.IndexOf("IsDisplayTotalRow") != -1)
                    {
                        strUrl = strUrl.Remove(strUrl.Length - 20, 20);
                    }
                }

                // Reloads the same page with the current total-row flag.
                this.Server.Transfer(strUrl + "&IsDisplayTotalRow=" + hdIsDisplayTotalRow.Value);
            }

        }

        private void lbSave_Click(object sender, System.EventArgs e)
        {
            string strEventTar = "";

            string strEventArg = Request.Path;

            // The postback argument chooses what happens after saving: "f_Back" returns to the
            // list, "f_Close" closes the window, and anything else reloads the page.
            if (Request.Params["__EVENTARGUMENT"] != null && Request.Params["__ EVENTARGUMENT"] != "")
            {
                strEventTar = Request.Params["__EVENTARGUMENT"];
            }
            // Saves only when a bill id is known; the after-save action runs either way.
            if (BillID != "")
            {
                CreateWfSLBill();
                SaveData();
            }
            if (strEventTar == "f_Back")
            {
                ReturnPage();
                return;
            }
            else if (strEventTar == "f_Close")
            {
                // Sets pageReturnValue to '1' for the opener and closes the window.
                String strScript =
            "<script language=javascript>\r\n" +
            "\t\t\t\t\t\t\t\t\t\tpageReturnValue = '1';\r\n" +
            "\t\t\t\t\t\t\t\t\t\twindow.close();\r\n" +
            "\t\t\t\t\t\t\t\t\t\t</script>";
                this.RegisterClientScriptBlock("closeWindow", strScript);
            }
            else
            {
                // Uses the same trimming as the delete handler, then adds back both the total-row
                // flag and the save-record flag.
                string strUrl = (String)Request.RawUrl.ToString();

                if (strUrl.Length > 20)
                {
                    if (strUrl.IndexOf("IsDisplayTotalRow") != -1)
                    {
                        strUrl = strUrl.Remove(strUrl.Length - 20, 20);
                    }
                }
                this.Server.Transfer(strUrl + "&IsDisplayTotalRow=" + this.hdIsDisplayTotalRow.Value + "&IsSaveRecord=" + this.hdIsSaveRecord.Value);
            }
        }

        /// <summary>
        /// Always saves first. In mode 1 with a postback argument, it starts the workflow with that
        /// argument as the action and the user's Owner, then sets status 2. A failure shows the
        /// escaped error and goes to the list page, skipping ConfirmPage. Other modes set status 4
        /// directly.
        /// </summary>
        private void lbSubmit_Click(object sender, System.EventArgs e)
        {
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User _user;
            string strSubUrl = "";
            string strAction = "";
            string opinion = HRResource.GetResource("定薪审批申请：{0} ", "009024037861");

            CreateWfSLBill();
            SaveData();
            if (WfType == "1")
            {

                if (Request.Params["__EVENTARGUMENT"] != null && Request.Params["__ EVENTARGUMENT"] != "")
                {
                    try
                    {
                        strAction = Request.Params["__EVENTARGUMENT"];
                        // The bill is rebuilt from BillID after SaveData, so the process starts
                        // with a freshly loaded object.
                        this._wfSLBill = new Kingdee.HR_SLBF.SLSystemBF.WfSLBill(new Guid(BillID));
                        strSubUrl = "SLSystem/WfSLWageApply.aspx?Working=1&BillID=" + this.BillID;

                        _user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(System.Web.HttpContext.Current.User.Identity.Name);
                        // Fills the {0} placeholder of the localized opinion text with the bill
                        // subject.
                        opinion = string.Format(opinion, this.Subject);


                        ProcessManage.StartProcess(_user.Owner, strAction, this._wfSLBill, strSubUrl, opinion);
                        _wfSLBill.SetStatus(2);//提交时置于待定薪生效状态


                    }
                    catch (Exception exc)
                    {
                        // The permission id is URL-encoded here and the whole script string is
                        // escaped before it is written out.
                        strSubUrl = "WfSLBillListFrameset.aspx?rankcode=" + HttpUtility.UrlEncode(this.PermissionString) + "&working=1&serviceType=1";
                        Response.Write("<script language=javascript>alert('" + EscapeString(exc.Message) + "');window.location.href='" + EscapeString(strSubUrl) + "';</script>");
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
        /// Saves first. In mode 1 it runs AssignmentSubmit inside a transaction; on failure retv
        /// holds the escaped message and ConfirmPage is skipped. Other modes go straight to
        /// ConfirmPage.
        /// </summary>
        private void lbReSubmit_Click(object sender, System.EventArgs e)
        {
            CreateWfSLBill();
            SaveData();

            if (WfType == "1")
            {
                try
                {
                    RunInTransaction transaction = new RunInTransaction();
                    transaction.Run(new RunInTransactionDelegate(AssignmentSubmit));
                    retv = "1";
                }
                catch (Exception exp)
                {
                    retv = EscapeString(exp.Message);
                    return;
                }
            }

            ConfirmPage();
        }

        /// <summary>
        /// AssignmentID and Operation must be set before SubmitAssignment. The message is then
        /// marked as dealt with, so msgid must be a valid GUID.
        /// </summary>
        private void AssignmentSubmit()
        {
            this.AssignmentID = Request["assignmentId"];
            this.Operation = "EditFixedBill";
            this.SubmitAssignment(Request["BizObjId"], "WfSalaryBill", "");
            Message.UpdateDealStatus(new Guid((string)Request["msgid"]));
        }
        /// <summary>
        /// 创建定薪单
        /// </summary>
        private void CreateWfSLBill()
        {
            // Builds the bill only once per request. BillID must be a valid GUID at this point.
            if (_wfSLBill == null)
            {
                this._wfSLBill = new Kingdee.HR_SLBF.SLSystemBF.WfSLBill(new Guid(BillID));
            }
        }

        /// <summary>
        /// When no changes were posted, null is passed as the table along with the subject text, so
        /// the subject is still saved.
        /// </summary>
        private void SaveData()
        {
            DataTable dt = null;
            XmlDocument xmldoc = null;
            xmldoc = new XmlDocument();
            if (this.hdUpdateData.Value != "")
            {
                xmldoc.LoadXml(this.hdUpdateData.Value);
                dt= KDSpread.GetDataTableByChangedXmlDoc(xmldoc);
            }
            this._wfSLBill.SaveData(dt,this.txtSubject.Value);  
        }


        private void ConfirmPage()
        {
            string strUrl = "";
            string retStr = "";
            // Only these three permission ids, matched case-sensitively in upper case, produce an
            // alert and a redirect. Any other value registers an empty script, so the page stays
            // where it is.
            switch (PermissionString)
            {
                case "D6388136-CC5E-43D9-B5A2-393FF0D2D10C":
                    strUrl = "WfSLBillListFrameset.aspx?serviceType=1&rankCode=D6388136-CC5E-43D9-B5A2-393FF0D2D10C&working=1";
                    retStr = "<script language=\"javascript\">alert('" + HRResource.GetResource("提交成功！", "009024037818") + "');window.location.href='" + strUrl + "';</script>";
                    break;
                case "B5784AD8-32E7-4A1B-9908-69470AECFF96":
                    strUrl = "WfSLBillListFrameset.aspx?working=2&serviceType=1&rankcode=B5784AD8-32E7-4A1B-9908-69470AECFF96";
                    retStr = "<script language=\"javascript\">alert('" + HRResource.GetResource("定薪已生效！", "009024037862") + "');window.location.href='" + strUrl + "';</script>";
                    break;
                case "BE7CC328-5229-4468-9230-E7C4BBEC93D2":
                    strUrl = "WfSLBillListFrameset.aspx?rankcode=BE7CC328-5229-4468-9230-E7C4BBEC93D2&working=1&serviceType=1";
                    retStr = "<script language=\"javascript\">alert('" + HRResource.GetResource("提交成功！", "009024037818") + "');window.location.href='" + strUrl + "';</script>";
                    break;
            }

            this.Page.RegisterClientScriptBlock("", retStr);
        }


        /// <summary>
        /// Uses the same id-to-list mapping as ConfirmPage but redirects without an alert. Any
        /// other id leaves strUrl empty.
        /// </summary>
        private void ReturnPage()
        {
            string strUrl = "";
            switch (PermissionString)
            {
                case "D6388136-CC5E-43D9-B5A2-393FF0D2D10C":
                    strUrl = "WfSLBillListFrameset.aspx?serviceType=1&rankCode=D6388136-CC5E-43D9-B5A2-393FF0D2D10C&working=1";
                    break;
                case "B5784AD8-32E7-4A1B-9908-69470AECFF96":
                    strUrl = "WfSLBillListFrameset.aspx?working=2&serviceType=1&rankcode=B5784AD8-32E7-4A1B-9908-69470AECFF96";
                    break;
                case "BE7CC328-5229-4468-9230-E7C4BBEC93D2":
                    strUrl = "WfSLBillListFrameset.aspx?rankcode=BE7CC328-5229-4468-9230-E7C4BBEC93D2&working=1&serviceType=1";
                    break;
            }
            Response.Redirect(strUrl);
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
        /// Called from OnInit before base.OnInit, so the button and load handlers are attached
        /// before the page raises those events.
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
    }
}
