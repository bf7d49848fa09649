/*
 * Lists the current user's saved filter schemes for the salary-point grade form, plus the default
 * scheme, and lets one be deleted. Page_Load checks the license and the permission and stores the
 * user's ranges. It then defers grid building to PreRender, so on a postback the delete handler
 * has already run and the grid reflects the deletion. Deletion reads the scheme id from a hidden
 * field and drops the scheme only if that id is among the user's schemes or is the default one.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using System.Web.Configuration;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// SLGradeSchemeList 的摘要说明。
    /// </summary>
    public class SLGradeSchemeList : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.LinkButton lbnSchemeDeleted;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSchemeID;

        /// <summary>
        /// Reads the current user's id once and caches it in view state, so later reads and
        /// postbacks reuse it.
        /// </summary>
        protected Guid UserId
        {
            get
            {
                if (ViewState["UserId"] != null)
                {
                    return new Guid(ViewState["UserId"].ToString());
                }
                else
                {
                    Guid usrId = WebUtils.CurrentUser.ID;
                    ViewState["UserId"] = usrId;
                    return usrId;
                }
            }
        }

        /// <summary>
        /// Holds the comma-joined permission ranges in view state; it reads as empty until
        /// Page_Load sets it.
        /// </summary>
        protected string RangesCode
        {            
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }


        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SLGradeSchemeList));

            MyBanner1.text = HRResource.GetResource("薪酬定级方案列表", "009024037417");

            #region 权限

            int startTime = SystemManager.K3Log.LogStart(this);
            Guid pmeId = new Guid("54ebf8d1-2993-4f4e-bee6-82efa8f05352");
            try
            {
                // Any exception from the license check sends the request to the error page and
                // stops further work.
                SystemManager.LoginLib.CheckDog("epa");
            }
            catch (Exception ex)
            {
                RedirectErrorPage(this, ex);
                return;
            }
            // A user without the permission is redirected to the error page with an encoded
            // message.
            if (WebUtils.ValidatePermission(pmeId) == false)
            {
                string strMsg = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                strMsg += Server.UrlEncode(HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037157"));
                Response.Redirect(strMsg);
                return;
            }

            string strRange = "";
            string[] ranges = WebUtils.GetUserPermissionRanges(pmeId);
            // Each range is prefixed with a comma and the leading comma is then cut off: {"A","B"}
            // gives ",A,B" and then "A,B". No ranges leave an empty string.
            for (int i = 0; i < ranges.Length; i++)
            {
                strRange += "," + ranges[i];
            }

            if (strRange.Trim().Length > 0)
            {
                strRange = strRange.Substring(1, strRange.Length - 1);
            }
            ViewState["RangesCode"] = strRange;

            #endregion

            // Grid building waits for PreRender, which runs after control events, so a scheme
            // deleted by on_SchemeDelete on this postback is already gone from the list.
            this.PreRender += delegate { InitData(); };

            SystemManager.K3Log.LogEnd(startTime, 0);
        }
        /// <summary>
        /// Builds a SchemeID/SN/SchemeName table and writes the grid HTML straight into the
        /// response.
        /// </summary>
        private void InitData()
        {
            DataTable dt = new DataTable();
            string strGrid = "";
            string curformID = "SalaryPointGradeFilter";
            LedgerDataDispose ld = new LedgerDataDispose();
           
            FilterSchema schema = FilterSchema.GetDefaultSchema(curformID);
            ArrayList list = FilterSchema.ListByUser(this.UserId, curformID);

            // The default scheme is appended only when the user has at least one scheme of their
            // own. With none, the table stays empty and no grid is written, even if a default
            // exists.
            if (list.Count > 0)
            {
                // 增加默认方案
                if (schema != null)
                {
                    list.Add(schema);
                }

                dt.Columns.Add("SchemeID");
                dt.Columns.Add("SN");
                dt.Columns.Add("SchemeName");
                
                for (int i = 0; i < list.Count; i ++)
                {
                    DataRow row = dt.NewRow();
                    FilterSchema item = (FilterSchema)list[i];
                    row["SchemeID"]   = item.Id;
                    // SN is 1-based, so the first scheme shows 1 and the default scheme, added
                    // last, gets the highest number.
                    row["SN"]         = i + 1;
                    row["SchemeName"] = item.Name;
                    
                    dt.Rows.Add(row);
                }
            }
            try
            {
                ld.ColHead = HRResource.GetResource("ID|序号|方案名称|", "009024037419");
                // Headers, widths and alignments are '|'-separated per column; the ID column has
                // width 0, so it is carried but not shown.
                ld.ColWidth = "0|80|500|";
                ld.ColAlign = "0|2|0|";
                if (dt.Rows.Count > 0)
                {
                    strGrid = ld.Parking(dt);
                    Response.Write(strGrid);
                }
            }
            catch (Exception ex)
            {
                //后台数据读取出现异常
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                // On failure, a script placed in ltscript opens the error dialog; the localized
                // title and the exception message are URL-encoded and joined by '~'.
                string strMsg = Server.UrlEncode(ex.Message);
                string strMess = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strMsg;
                ltscript.Text = "MsgWindow(\"" + strMess + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
            }
            finally
            {

                dt = null;
                ld = null;
            }
        }
        #region 控件事件处理
        public void on_SchemeDelete(Object Sender, EventArgs e)
        {

            // new Guid throws if the hidden field is empty or malformed.
            Guid schemeId = new Guid(hdSchemeID.Value);
            // The id posted from the client is dropped only if it is one of the listed schemes;
            // any other id is ignored.
            if (IsListedScheme(schemeId))
            {
                FilterSchema.Drop(schemeId);
            }
            // The hidden field is cleared so the id is not carried into the next postback.
            hdSchemeID.Value = "";
        }

        /// <summary>
        /// Rebuilds the user's schemes plus the default and compares ids as strings, ignoring case.
        /// Unlike InitData, it adds the default even when the user has no schemes.
        /// </summary>
        private bool IsListedScheme(Guid schemeId)
        {
            string curformID = "SalaryPointGradeFilter";
            ArrayList list = FilterSchema.ListByUser(this.UserId, curformID);
            FilterSchema schema = FilterSchema.GetDefaultSchema(curformID);
            if (schema != null)
            {
                list.Add(schema);
            }
            foreach (object o in list)
            {
                FilterSchema item = (FilterSchema)o;
                if (string.Equals(Convert.ToString(item.Id), schemeId.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }


        #endregion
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
            this.lbnSchemeDeleted.Click += new System.EventHandler(this.on_SchemeDelete);
        }
        #endregion
    }
}
