/*
 * Confirms moving one or more selected applicants out of the ordinary application flow into
 * high-level talent, and then performs the move. On first load, Page_Load copies the
 * comma-separated itemsid query value into the hidden ids field. CheckApplicant then builds two
 * name lists from those ids. If any applicant already has an operation in progress, the page sets
 * the hidden flag and emits script that alerts, sets m_dictReturn to false and closes the dialog;
 * otherwise it shows the confirmation text. On confirm, btnSave_Click runs doSave inside a
 * transaction through doTran, and WindowClose writes script that sets m_dictReturn to true and
 * closes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.BusinessFacade;

namespace HrWebUIV92.RCManage {
    /// <summary>
    /// 应聘者转移高级人才的界面
    /// </summary>
    public class Applicant2High : Kingdee.HR.Base.KDBasePage {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        private void Page_Load(object sender, System.EventArgs e) {
            try {
                PrepareResources(typeof(Applicant2High), true);
                if (!IsPostBack) {
                    // ids keeps the raw itemsid value across postbacks, so both CheckApplicant and
                    // doSave read it. It must be a comma-separated list of GUID strings, because
                    // each piece is passed to new Guid.
                    ids.Value = Request.Params["itemsid"];
                    string color = "";
                    string allPersonName = "";
                    CheckApplicant(out allPersonName, out color);
                    // A non-empty list means at least one selected applicant has an operation in
                    // progress, and then the whole batch is refused, not just those applicants.
                    if (color != "") {
                        string ShowText = HRResource.GetResource("只能将处于初始状态,未参加面试或后备状态的人转入高级人才!", "009039046213")
                            + string.Format(HRResource.GetResource("{0}的流程正在进行中！", "009039054039"), color);
                        // With flag set to "true", a later btnSave_Click only closes the window
                        // and never calls doSave.
                        flag.Value = "true";
                        // The message is JavaScript-string-encoded so that quotes or line breaks
                        // in applicant names cannot end the alert string literal.
                        ltscript.Text = "alert(\""+ HttpUtility.JavaScriptStringEncode(ShowText) + "\");m_dictReturn = false;window.close();";
                        return;
                    }
                    // Names are HTML-encoded before being placed in the Label and Literal, whose
                    // text is rendered as markup.
                    string Result=string.Format(HRResource.GetResource("你真的要将[{0}]转为高级人才吗？这将删除在普通应聘流程的信息！", "009039050336"),HttpUtility.HtmlEncode(allPersonName));
                    string del = HttpUtility.HtmlEncode(allPersonName);
                    ltDeleteItemInfo.Text = del;
                    lbShowText.Text = Result;
                }
            } catch (Exception ex) {
                // Any failure, such as an itemsid piece that is not a valid GUID, is shown as a
                // warning script instead of ending the request.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败！", "009039044790"), ex.Message));
            }
        }
        /// <summary>
        /// Loads each selected Applicant once. allPersonName collects every name, and
        /// errorPersonName collects only names for which IsHasOperationMult is true. Example: ids
        /// "a,b" where only b has an operation gives "NameA,NameB" and "NameB". An empty ids value
        /// yields one empty piece, which new Guid rejects with an exception.
        /// </summary>
        private void CheckApplicant(out string allPersonName, out string errorPersonName) {
            string[] selectIDs = ids.Value.Split(new char[] { ',' });
            string tmpPersonName = "";
            allPersonName = "";
            foreach (string id in selectIDs) {
                Applicant app = new Applicant(new Guid(id));
                if (Applicant.IsHasOperationMult(id)) {
                    if (tmpPersonName == "") {
                        tmpPersonName = app.AppName;
                    } else {
                        tmpPersonName = tmpPersonName + "," + app.AppName;
                    }
                }
                if (allPersonName == "") {
                    allPersonName = app.AppName;
                } else {
                    allPersonName = allPersonName + "," + app.AppName;
                }
            }
            errorPersonName = tmpPersonName;
        }

        protected override void OnInit(EventArgs e) {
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
        private void InitializeComponent() {
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009039044325");
            this.btnSave.Text = HRResource.GetResource("确定", "009039044261");
        }


        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSave;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ids;
        protected System.Web.UI.WebControls.Label lbShowText;
        protected System.Web.UI.HtmlControls.HtmlInputHidden flag;

        /// <summary>
        /// The conversions commit or roll back together. The window closes with m_dictReturn true
        /// only when doTran returns without throwing; otherwise a warning is shown and the dialog
        /// stays open.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e) {
            if (flag.Value != "true") {
                try {
                    RunInTransactionDelegate rt = new RunInTransactionDelegate(doSave);
                    doTran(rt);
                    WindowClose();
                } catch (Exception ex) {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败！", "009039044790"), ex.Message));
                }
            } else {
                WindowClose();
            }
        }
        /// <summary>
        /// IsHasOperationMult is checked again at save time, so an applicant whose operation
        /// started after the page loaded is skipped without any message.
        /// </summary>
        private void doSave() {
            string[] selectids = this.ids.Value.Split(new char[] { ',' });
            foreach (string id in selectids) {
                if (!Applicant.IsHasOperationMult(id)) {
                    Applicant.Applicant2High(id);
                }
            }
        }
        /// <summary>
        /// Runs the delegate through RunInTransaction and disposes the transaction in finally on
        /// both paths. Exceptions propagate to btnSave_Click, which reports them.
        /// </summary>
        private void doTran(RunInTransactionDelegate funtionDelegate) {
            RunInTransaction tran = new RunInTransaction();
            try {
                tran.Run(funtionDelegate);
            } catch (Exception ex) {
                throw ex;
            } finally {
                tran.Dispose();
            }
        }
        /// <summary>
        /// The script runs when the response renders, because it is delivered through the ltscript
        /// literal.
        /// </summary>
        private void WindowClose() {
            ltscript.Text = "m_dictReturn = true;window.close();";
        }
    }
}
