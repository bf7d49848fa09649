/*
 * Fills the advanced filter form for contract queries: organization unit, employee type, contract,
 * employee, a service-time condition, and the sign, expiration and end dates. On first load it
 * calls LoginLib.CheckDog("rs") and, if that throws, sends the user to the error page without
 * filling anything. Otherwise it fills the comparison lists with codes 0 to 6, sets default values
 * and stores a permission-based restriction string in RangesCode. When a SchemaId is given, the
 * HighLevels string of that saved FilterSchema overrides the defaults one field at a time.
 * RangesCode and PermissionString are kept in ViewState so they remain available on postbacks.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using WorkFlowPlugin;
using Kingdee.ERP.HRMS.Common;
using System.Security.Cryptography;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebTools;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// ContractOfEmployees_Advance 的摘要说明。
    /// 这个页面主要是用来生成查询合同的条件SQL
    /// </summary>
    public class ContractOfEmployees_Advance : KDBasePage
    {
        #region 声明控件
        /// <summary>
        /// Each text box shows a name while the hidden field beside it holds the matching ID; both
        /// are restored together from "name,id" schema segments.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
        protected System.Web.UI.WebControls.TextBox txtEmpType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpType;
        protected System.Web.UI.WebControls.TextBox txtContractName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdContractId;
        protected System.Web.UI.WebControls.TextBox txtEmpName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeId;
        /// <summary>
        /// The date hidden fields hold yyyy-MM-dd strings, whether they come from defaults or from
        /// a saved schema.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSignDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdExpirationDate;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlServiceTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList kddlTimeCompare;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList kdddlSignDateCompare;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList kdddlExpirationDateCompare;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown kudTimeValue;
        #endregion

        /// <summary>
        /// 过滤方案中限制SQL字符串
        /// </summary>
        protected string RangesCode
        {
            get
            {
                // Returns an empty string rather than null when no restriction has been stored
                // yet.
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
        /// <summary>
        /// Stored as a Guid and rebuilt by parsing its string form; Guid.Empty when unset.
        /// </summary>
        protected Guid PermissionString
        {
            get
            {
                if (ViewState["PermissionString"] != null)
                {
                    return new Guid(ViewState["PermissionString"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PermissionString"] = value;
            }
        }
        #region Web 窗体设计器生成的代码

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ContractOfEmployees_Advance));
            if (!this.IsPostBack)
            {
                // The fixed permission ID is set first because RangesCode is computed from it
                // further down.
                PermissionString = new Guid("6D1E422D-4D00-4920-8DC1-5E41A9402BD7");
                try
                {
                    // If the check throws, the method returns right after redirecting, so no
                    // control is filled.
                    SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                //加载页面控件的数值
                kddlServiceTime.Items.Add(" ", "0");
                kddlServiceTime.Items.Add(HRResource.GetResource("集团服务年限", "009019031262"), "1");
                kddlServiceTime.Items.Add(HRResource.GetResource("公司服务年限", "009019031263"), "2");
                kddlServiceTime.Items.Add(HRResource.GetResource("部门服务年限", "009019031264"), "3");
                // Index 1 picks the first real option (value "1") instead of the blank entry with
                // value "0".
                kddlServiceTime.SelectedIndex = 1;
                this.IniKDDropDownList(kddlTimeCompare);
                this.IniKDDropDownList(kdddlSignDateCompare);
                this.IniKDDropDownList(kdddlExpirationDateCompare);
                // With the time comparison defaulting to "<=", the default service condition reads
                // as first option, "<=", 10.
                this.kudTimeValue.Value = 10f;
                hdSignDate.Value = "";
                // Type YYXHT sets the default expiration date two months ahead of today; any other
                // type uses today.
                if (Request["Type"] == "YYXHT")
                {
                    hdExpirationDate.Value = System.DateTime.Now.AddMonths(2).ToString("yyyy-MM-dd");
                }
                else
                {
                    hdExpirationDate.Value = System.DateTime.Now.ToString("yyyy-MM-dd");
                }
                hdEndDate.Value = System.DateTime.Now.ToString("yyyy-MM-dd");
                Guid[] strPermissionID = { PermissionString };
                // The restriction is computed from a one-element array holding only
                // PermissionString.
                RangesCode = WebUtils.GetPermissionCode(strPermissionID);//查询的权限控制

                if (Request["SchemaId"] != null && Request["SchemaId"] != "")//如果不为空，说明是在过滤方案管理里进入的
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    // HighLevels holds eight '~'-separated segments: 0 contract, 1 sign date, 2
                    // expiration date, 3 service time, 4 end date, 5 employee type, 6 unit, 7
                    // employee; an empty segment leaves that default in place.
                    string[] strvalues = schema.HighLevels.Split('~');
                    string[] strvalue;
                    // Segments 0, 5, 6 and 7 are "name,id" pairs: the part before the first comma
                    // goes to the text box and the next part to the hidden ID.
                    if (strvalues[0] != "")
                    {
                        strvalue = strvalues[0].Split(',');
                        this.txtContractName.Text = strvalue[0];
                        this.hdContractId.Value = strvalue[1];
                    }
                    if (strvalues[5] != "")
                    {
                        strvalue = strvalues[5].Split(',');
                        this.txtEmpType.Text = strvalue[0];
                        this.hdEmpType.Value = strvalue[1];
                    }
                    if (strvalues[6] != "")
                    {
                        strvalue = strvalues[6].Split(',');
                        this.txtUnitName.Text = strvalue[0];
                        this.hdUnitId.Value = strvalue[1];
                    }
                    if (strvalues[7] != "")
                    {
                        strvalue = strvalues[7].Split(',');
                        this.txtEmpName.Text = strvalue[0];
                        this.hdEmployeeId.Value = strvalue[1];
                    }
                    if (strvalues[4] != "")
                    {
                        hdEndDate.Value = strvalues[4];
                    }
                    if (strvalues[3] != "")
                    {
                        // Segment 3 is "service,compare,value", for example "1,4,10" restores the
                        // first service option, "<=" and 10; the value must be an integer string.
                        strvalue = strvalues[3].Split(',');
                        this.kddlServiceTime.Value = strvalue[0];
                        this.kddlTimeCompare.Value = strvalue[1];
                        this.kudTimeValue.Value = (float)int.Parse(strvalue[2]);
                    }
                    if (strvalues[1] != "")
                    {
                        // Segments 1 and 2 hold a one-character compare code, one separator
                        // character and then the date, so Substring(2) skips both; a segment
                        // starting "5," selects ">=".
                        this.kdddlSignDateCompare.Value = strvalues[1].Substring(0, 1);
                        hdSignDate.Value = strvalues[1].Substring(2);
                    }
                    if (strvalues[2] != "")
                    {
                        this.kdddlExpirationDateCompare.Value = strvalues[2].Substring(0, 1);
                        hdExpirationDate.Value = strvalues[2].Substring(2);
                    }
                }
            }
        }
        /// <summary>
        /// 初始化下拉列表控件
        /// </summary>
        /// <param name="dropDownList">需要初始化的控件MDDropDownList</param>
        private void IniKDDropDownList(Kingdee.ERP.Web.UI.WebControls.KDDropDownList dropDownList)
        {
            // Values are the compare codes stored in schemas: 0 blank, 1 =, 2 <, 3 >, 4 <=, 5 >=,
            // 6 <>.
            dropDownList.Items.Add("  ", "0");
            dropDownList.Items.Add("=", "1");
            dropDownList.Items.Add("<", "2");
            dropDownList.Items.Add(">", "3");
            dropDownList.Items.Add("<=", "4");
            dropDownList.Items.Add(">=", "5");
            dropDownList.Items.Add("<>", "6");
            // Index 4 makes "<=" (value "4") the default comparison for every list set up here.
            dropDownList.SelectedIndex = 4;
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
