/*
 * Confirmation page for deleting holiday periods whose IDs arrive in the recordIDs query string.
 * The first request lists each period's name and date range and keeps the ID list in view state.
 * The confirm postback deletes only the periods that have no holiday application data and collects
 * the names of the others. It then hands a flag and that name list back through pageReturnValue in
 * generated script before closing the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
    public class DeleteVocationPeriod : Kingdee.HR.Base.KDBasePage
    {

        /// <summary>
        /// Stored as a bool and read back through its string form; reads false until set.
        /// </summary>
        protected bool Successed
        {
            get
            {
                if (ViewState["Successed"] == null)
                {
                    return false;
                }
                else
                {
                    return bool.Parse(ViewState["Successed"].ToString());
                }
            }
            set
            {
                ViewState["Successed"] = value;
            }
        }
        /// <summary>
        /// Holds the comma-separated period IDs from the first request, kept so the confirm
        /// postback can still use them; "" when none came.
        /// </summary>
        protected string RecordIds
        {
            get
            {
                if (ViewState["recordids"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["recordids"].ToString();
                }
            }
            set
            {
                ViewState["recordids"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(DeleteVocationPeriod));
            title.Text = HRResource.GetResource("确认要删除以下假期期间吗？","009019033032");
            if (!IsPostBack)
            {
                message.Text = "";
                ltscript.Text = "";
                string tempRecordIds = Request.QueryString["recordIDs"];
                if (tempRecordIds != null && tempRecordIds != string.Empty)
                {
                    RecordIds = tempRecordIds;
                }
                string ids = RecordIds;
                string[] arrIds = null;
                if (ids != string.Empty)
                {
                    arrIds = ids.Split(',');
                }
                if (arrIds != null && arrIds.Length > 0)
                {
                    for (int i = 0;i < arrIds.Length;i ++)
                    {
                        // Each ID must be a valid GUID string, or new Guid throws and the page
                        // fails.
                        VocationPeriod tempEntity = VocationPeriod.GetVocationPeriod(new Guid(arrIds[i]));
                        // Builds one entry per period: the name, the localized separator,
                        // begin--end, and a closing "];".
                        message.Text = message.Text + tempEntity.Name + HRResource.GetResource("： [","009019033033") + tempEntity.BeginDate + "--" + tempEntity.EndDate + "];";
                    }
                }
            }
        }
        //删除假期期间
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            //先掉出该假期期间是否有假期申请记录(只删除没有假期申请记录的)
            string tids = ToQuotedIdList(RecordIds);
            System.Data.DataTable dt;
            string haveDatapersonNames = "";
            // Returns rows with ID and periodName for periods that already have data. A null or
            // empty result means every selected period is deleted at once.
            dt = VocationPeriod.HasDataVocationPeriods(tids);
            string deleted = "false";
            if (dt != null && dt.Rows.Count > 0)
            {
                string ids = RecordIds;
                string[] arrIds = null;
                if (ids != string.Empty)
                {
                    arrIds = ids.Split(',');
                }
                string tid = "";
                if (arrIds != null && arrIds.Length > 0)
                {
                    for (int i = 0; i < arrIds.Length; i++)
                    {
                        bool hasRecords = false;
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // IDs are matched case-insensitively after trimming, so an upper-case
                            // GUID from the query string still finds its row.
                            if (dt.Rows[j]["ID"].ToString().ToLower().Trim()==arrIds[i].ToLower().Trim())
                            {
                                haveDatapersonNames = haveDatapersonNames + dt.Rows[j]["periodName"].ToString() + ";";
                                hasRecords = true;
                                break;
                            }
                        }
                        if (!hasRecords)
                        {
                            // Each entry starts with a comma, and Substring(1) below removes the
                            // first one, so ",'a','b'" becomes "'a','b'".
                            tid = tid + ",'" + new Guid(arrIds[i].Trim()).ToString() + "'";
                        }
                    }
                    // If every selected period has data, nothing is deleted and deleted stays
                    // "false".
                    if (tid != string.Empty)
                    {
                        tid = tid.Substring(1);
                        VocationPeriod.DeleteVocationPeriod(tid);
                        Session["DeleteVocationPeriod"] = "true";
                        if (deleted == "false")
                        {
                            deleted = "true";
                        }
                    }
                }
            }
            else
            {
                //直接删除并返回
                VocationPeriod.DeleteVocationPeriod(tids);
                deleted = "true";
                haveDatapersonNames = "";
            }
            // Names are JavaScript-string-encoded before going into the quoted msg value; flag is
            // "true" when anything was deleted.
            ltscript.Text = string.Format("objRet.flag='{0}';objRet.msg='{1}';pageReturnValue=objRet;window.close();", deleted , HttpUtility.JavaScriptStringEncode(haveDatapersonNames));
        }

        /// <summary>
        /// Parses each comma-separated ID as a GUID after trimming, then returns the IDs quoted, in
        /// lower-case hyphenated form and joined by commas. An empty input gives the two-character
        /// string '', and any malformed ID throws a FormatException.
        /// </summary>
        private static string ToQuotedIdList(string ids)
        {
            if (ids == string.Empty)
            {
                return "''";
            }
            string[] arrIds = ids.Split(',');
            for (int i = 0; i < arrIds.Length; i++)
            {
                arrIds[i] = "'" + new Guid(arrIds[i].Trim()).ToString() + "'";
            }
            return string.Join(",", arrIds);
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>","009019028938");
            btnOK.Text = HRResource.GetResource("确定","009019027594");
        }
        #endregion

        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Literal ltscript;        
        protected Label message;
        protected Literal title;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
	}
}
