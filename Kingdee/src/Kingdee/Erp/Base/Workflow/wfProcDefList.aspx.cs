/*
 * Lists the workflow process definitions of one service in an HRPrint ledger, and also holds small
 * string-normalizing helpers. Page_Load first reads the show-all checkbox, which is seeded from
 * the showAll query value on the first load and then kept across postbacks. It builds a filter
 * string from the ServiceId parameter, the current user and that checkbox, then binds the
 * resulting table. Non-administrators see only processes they authored, and an unchecked box
 * limits rows to FUseStatus = 1. Finally it checks whether the service has any operations, which
 * sets IsExistsBizFields for the markup.
 */
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using System;
using System.Web.UI.WebControls;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// WfProcDefList 的摘要说明。
    /// </summary>
    public class WfProcDefList : KDBasePage
    {

        #region controls define
        protected CheckBox chkShowAll;
        protected HRPrint myLedger;
        #endregion

        #region public

        /// <summary>
        /// Starts true and is cleared only when the service operation table is null or has no rows.
        /// </summary>
        public bool IsExistsBizFields = true;
        #endregion

        #region event function
        protected string sDelMsg = "";
        protected string _sMsgTitle = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
            // LogStart returns an index that must be passed to LogEnd below to close this log
            // entry.
            int indexID = SystemManager.K3Log.LogStart(this);
            InitializeMultiLanguageResource();

            if (!Page.IsPostBack)
            {
                // Wires the checkbox to a client-side script function. The showAll query value
                // sets the checked state only on the first load.
                this.chkShowAll.Attributes.Add("onclick", "javascript:f_ChkShowAllChanged(this.checked)");
                if (Request.QueryString["showAll"] != null && Request.QueryString["showAll"].ToLower() == "yes")
                {
                    this.chkShowAll.Checked = true;
                }
                else
                {
                    this.chkShowAll.Checked = false;
                }
            }

            Guid serviceGuid;
            // A ServiceId that is not a valid Guid becomes an empty string, so the filter then
            // matches FServiceID='' instead of failing.
            string serviceId = Guid.TryParse(Request["ServiceId"], out serviceGuid) ? Request["ServiceId"] : string.Empty;

            // Only the user named administrator, compared case-insensitively, sees processes by
            // every author.
            if (WebUtils.GetCurrentUserName().ToLower() != "administrator")
            {
                if (chkShowAll.Checked)
                {
                    myLedger.DataSource = Process.GetList(this.ConnectionInfo, "FServiceID='" + serviceId + "' AND FAuthorID = '" + this.UserID + "' ", "FCreateDate").Tables[0];
                }
                else
                {
                    myLedger.DataSource = Process.GetList(this.ConnectionInfo, "FServiceID='" + serviceId + "' AND FAuthorID = '" + this.UserID + "' AND FUseStatus = 1 ", "FCreateDate").Tables[0];
                }

            }
            else
            {
                if (chkShowAll.Checked)
                {
                    myLedger.DataSource = Process.GetList(this.ConnectionInfo, "FServiceID='" + serviceId + "'", "FCreateDate").Tables[0];
                }
                else
                {
                    myLedger.DataSource = Process.GetList(this.ConnectionInfo, "FServiceID='" + serviceId + "' AND FUseStatus = 1", "FCreateDate").Tables[0];
                }
            }

            myLedger.HideColsCount = 0;
            myLedger.ShowOrder = true;
            myLedger.Tag = "工作流定义表";
            myLedger.HeaderText = HRResource.GetResource("ID|编码|名称|说明|创建日期|发布状态|使用状态|生效日期|失效日期||", "009001025060");
            // FieldText, HeaderText and ItemWidthText are pipe-separated lists of eleven entries
            // matched by position. Width 0 on the first and last two entries carries FProcessID,
            // FPublishStatus and FUseStatus without showing them.
            myLedger.FieldText = "FProcessID|FCode|FName|FDescription|FCreateDate|Status|UseStatus|FValidFrom|FValidTo|FPublishStatus|FUseStatus";
            myLedger.ItemWidthText = "0|80|100|110|80|70|70|80|80|0|0";

            this.sDelMsg = HRResource.GetResource("您真的要删除所选的流程吗？", "009001025061");
            _sMsgTitle = base.Resources["msgTitle"];

            // The log entry is closed before the service-operation lookup, so that lookup falls
            // outside it.
            SystemManager.K3Log.LogEnd(indexID);
            //业务对象导入操作，检查当前流程是否已创建业务对象
            System.Data.DataTable dt = ServiceDB.GetServiceOperate(new Guid(Request["ServiceId"]));
            if (dt == null)
            {
                this.IsExistsBizFields = false;
            }
            else if (dt.Rows.Count == 0)
            {
                this.IsExistsBizFields = false;
            }
        }

        #region 初始化国际化文件资源
        private void InitializeMultiLanguageResource()
        {
            PrepareResources(typeof(WfProcDefList), true);
        }
        #endregion

        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

    }


    #region PublicFunction
    public class PublicFunction
    {
        public PublicFunction()
        {
        }

        /// <summary>
        /// Returns true only for null or ""; a whitespace-only string counts as non-empty.
        /// </summary>
        public static bool CheckStringIsEmpty(string DestString)
        {
            if (null == DestString || "" == DestString)
                return true;
            return false;
        }

        /// <summary>
        /// Trims the input and returns "" for null, empty or whitespace-only input. For example, "
        /// ab " gives "ab" and "   " gives "".
        /// </summary>
        public static string Convert(string SourceString)
        {
            string sResult = "";

            if (false == PublicFunction.CheckStringIsEmpty(SourceString))
            {
                sResult = SourceString.Trim();
            }

            if (false == PublicFunction.CheckStringIsEmpty(sResult))
                return sResult;
            else
                return "";
        }

        /// <summary>
        /// Works like Convert but returns "0" when nothing remains after trimming; for example, " "
        /// gives "0" and " 5 " gives "5".
        /// </summary>
        public static string Convert1(string SourceString)
        {
            string sResult = "";

            if (false == PublicFunction.CheckStringIsEmpty(SourceString))
            {
                sResult = SourceString.Trim();
            }

            if (false == PublicFunction.CheckStringIsEmpty(sResult))
                return sResult;
            else
                return "0";
        }

        /// <summary>
        /// 将横线转换成下划线，以满足命名规范
        /// </summary>
        /// <param name="DestString">需要转换的字符串</param>
        /// <returns>转换后的字符串</returns>
        public static string ConvertHorizontalLinetoUnderline(string DestString)
        {
            // Null or "" returns "". Otherwise every hyphen becomes an underscore, so "a-b-c"
            // gives "a_b_c".
            if (CheckStringIsEmpty(DestString))
            {
                return "";
            }

            return DestString.Replace("-", @"_");
        }

        /// <summary>
        /// 将传入的文本写入文本文件
        /// </summary>
        /// <param name="DestText">要写入的文本</param>
        /// <returns>写入是否成功</returns>
        public static bool WriteTextToFile(string DestText)
        {
            try
            {
                // Appends one line to a fixed file path, creating the file if it does not exist.
                // Any exception, such as an unavailable drive, makes the method return false.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(@"F:\WorkRes\DebugFile\DebugInfo.txt", true);
                sw.WriteLine(DestText);
                sw.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
    #endregion

    #region ProcessModelTypeControl

    public class ProcessModelTypeControl
    {
        /// <summary>
        /// Model type codes are stored as these strings. WorkFlow is also the value Convert falls
        /// back to.
        /// </summary>
        public const string WorkFlow = "Wf";        // 工作流
        public const string AutoJOB = "AutoJOB";    // 后台任务

        /// <summary>
        /// Returns the trimmed input, or WorkFlow ("Wf") when the input is null, empty or blank.
        /// </summary>
        public static string Convert(string ProcessModelType)
        {
            string sResult = "";

            if (false == PublicFunction.CheckStringIsEmpty(ProcessModelType))
            {
                sResult = ProcessModelType.Trim();
            }

            if (false == PublicFunction.CheckStringIsEmpty(sResult))
                return sResult;
            else
                return WorkFlow;
        }
    }
    #endregion

    #region ProcessActionControl
    public class ProcessActionControl
    {
        /// <summary>
        /// Returns the trimmed action, or "new" when the input is null, empty or blank. For
        /// example, " edit " gives "edit".
        /// </summary>
        public static string Convert(string ProcessAction)
        {
            string sResult = "";

            if (false == PublicFunction.CheckStringIsEmpty(ProcessAction))
            {
                sResult = ProcessAction.Trim();
            }

            if (false == PublicFunction.CheckStringIsEmpty(sResult))
                return sResult;
            else
                return "new";
        }
    }
    #endregion
}
