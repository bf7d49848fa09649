/*
 * Shows the list of salary calculation formulas. Page_Load opens a log entry and runs the CheckDog
 * check for "epa" and then the permission check, and calls InitData only when both pass. InitData
 * fetches the formula table from the SLFormula business object. It has LedgerDataDispose render
 * the table with that object's headings, widths and alignments, and writes the result straight
 * into the response. Every exit path of Page_Load closes the log entry it opened.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.Web;

using Kingdee.ERP.HRMS.WebUI;

using HRMSUIV92.UserControls;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.HrModel.Library;
using Kingdee.ERP.HRMS.HrModel;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// 薪酬计算公式列表。
    /// </summary>
    public class SLFormulaList : KDBasePage
    {
        protected Literal ltscript;
        protected framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SLFormulaList));
            this.MyBanner1.text = HRResource.GetResource("计算公式", "009024037355");
            int LogID = SystemManager.K3Log.LogStart(this);
            Guid sPermissionID = new Guid("f5bd6de5-b414-4886-9333-c4ee9f4ce16d");
           //验证加密锁
            try
            {               
                SystemManager.LoginLib.CheckDog("epa");
            }
            catch (Exception ex)
            {
                // A failing check sends the user to the error page, closes the log entry and
                // stops, so InitData never runs.
                RedirectErrorPage(this, ex);
                SystemManager.K3Log.LogEnd(LogID, 0);
                return;
            }

            if (WebUtils.ValidatePermission(sPermissionID) == false)
            {
                string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                url += Server.UrlEncode(HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037157"));
                // The log entry is closed first because Response.Redirect(url) ends the request,
                // so nothing after it runs.
                SystemManager.K3Log.LogEnd(LogID, 0);
                Response.Redirect(url);
                return;
            }
            this.InitData();
            SystemManager.K3Log.LogEnd(LogID, 0);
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

        /// <summary>
        /// 绑定公式
        /// </summary>
        /// <returns></returns>
        private bool InitData()
        {
            bool blnHas = false;

            string strList = "";
            LedgerDataDispose dDispose = new LedgerDataDispose();
            SLFormula cls = (SLFormula)Kingdee.HR_SLBF.SLBF.Instance.GetTypeObject(typeof(SLFormula));
            DataTable dt;
            try
            {

                dt = cls.GetListTbl();
                // The column settings are copied onto the renderer before Parking turns dt into
                // the list markup.
                dDispose.ColHead = cls.Heads;
                dDispose.ColWidth = cls.Widths;
                dDispose.ColAlign = cls.Aligns;
                strList = dDispose.Parking(dt);
            }

            catch (Exception ee)
            {
                // On any failure strList stays empty, so the response gets an empty list and the
                // page runs the MsgWindow script placed in ltscript instead.
                string sErrMsg = Server.UrlEncode(HRResource.GetResource("取数失败!", "009024037364"));
                string sInner = Server.UrlEncode(ee.Message);
                // The message and the exception text are URL-encoded separately and joined with
                // "~" into the ErrMsg value of the dialog address.
                string sURLs = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + sErrMsg + "~" + sInner;

                this.ltscript.Text = "MsgWindow(\"" + sURLs + "\"" + ",'" + HRResource.GetResource("取数失败!", "009024037364") + "');";
            }
            finally
            {
                dt = null;
                dDispose = null;
                cls = null;
            }

            Response.Write(strList);
            return blnHas;
           
        }

    }
}
