/*
 * Prepares the filter form for a custom pay-history query, covering start and end year, accounting
 * period and pay-run number. On first load it fills the year and period lists and the pay-run
 * boxes from the current pay period range. When a SchemaId is given, it then loads that saved
 * filter scheme and applies its stored values, unless the scheme is of type LAST. The employee id
 * and tab index are read from the query string on every request.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using System.Security.Cryptography;
using System.Web.Security;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.HrPay
{
    /// <summary>
    /// 薪酬查询自定义查询界面
    /// </summary>
    public partial class PersonalPayHistoryInfoQuery : KDBasePage
    {        
        /// <summary>
        /// Taken from the EM_ID query value on each request; it is null when that value is absent.
        /// </summary>
        protected string EM_ID = "";
        protected LinkButton lbSure;
        protected HtmlInputHidden hdIsSubmit;
        protected HtmlInputHidden condition;
        /// <summary>
        /// Holds the id of the loaded scheme so later posts can refer to it.
        /// </summary>
        protected HtmlInputHidden hdSchemeId;
        /// <summary>
        /// Holds the current pay-run number set during list initialization.
        /// </summary>
        protected HtmlInputHidden hdCurrentPutNO;
        /// <summary>
        /// Checked only when the loaded scheme is of type SELECT.
        /// </summary>
        protected HtmlInputCheckBox chkSelectSchema;
        protected Literal ltscript;

        protected DropDownList ddlStartYear;
        protected DropDownList ddlStartPeriod;
        protected HtmlInputText txtStartPutNo;
        protected DropDownList ddlEndYear;
        protected DropDownList ddlEndPeriod;
        protected HtmlInputText txtEndPutNo;

        /// <summary>
        /// TAB在显示签核状态时的页面中的索引关系
        /// </summary>
        public string TabPageType
        {
            // Falls back to "0" when nothing is stored. Page_Load assigns the raw query value, so
            // a missing tabPageType also reads back as "0".
            get
            {
                if (ViewState["TabPageType"] != null)
                {
                    return ViewState["TabPageType"].ToString();
                }
                else
                {
                    return "0";
                }
            }
            set { ViewState["TabPageType"] = value; }
        }
        #region onload
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PersonalPayHistoryInfoQuery));
            // Both values are re-read from the query string on every request, including postbacks.
            EM_ID = Request.QueryString["EM_ID"];
            this.TabPageType = Request.QueryString["tabPageType"];
            if (!IsPostBack)
            {
                // Only the first request builds the lists; on postbacks the controls keep their
                // posted selections.
                GetSchemeFilter();
            }
            
        }
        #endregion
        #region 共用方法
        /// <summary>
        /// 初始化下拉框
        /// </summary>
        private void initDropDownList()
        {
            //年份
            System.Collections.Hashtable list = PAItem.GetPeriodRange();
            // PAItem.GetPeriodRange supplies, keyed by name, the year range, the current year, the
            // current period, the period count and the current pay-run number.
            int startYear = DbUtils.GetInt32Value(list["startyear"]);
            int currentYear = DbUtils.GetInt32Value(list["currentyear"]);
            int endYear = DbUtils.GetInt32Value(list["endyear"]);
            //会计期间
            int startPeriod = 1;
            // Periods always start at 1 and run up to the period count, so 12 periods give items 1
            // to 12.
            int currentPeriod = DbUtils.GetInt32Value(list["currentperiod"]);
            int endPeriod = DbUtils.GetInt32Value(list["periodcount"]);
            //计薪次次数
            int currentPutNO = DbUtils.GetInt32Value(list["currentputno"]);

            // Each list is cleared before binding so that repeated calls do not duplicate items.
            this.ddlStartYear.Items.Clear();
            BindDropDownListData(startYear, endYear, currentYear, this.ddlStartYear);

            this.ddlStartPeriod.Items.Clear();
            BindDropDownListData(startPeriod, endPeriod, currentPeriod, this.ddlStartPeriod);

            this.ddlEndYear.Items.Clear();
            BindDropDownListData(startYear, endYear, currentYear, this.ddlEndYear);

            this.ddlEndPeriod.Items.Clear();
            BindDropDownListData(startPeriod, endPeriod, currentPeriod, this.ddlEndPeriod);


            // Both pay-run boxes and the hidden field start at the current pay-run number.
            this.txtStartPutNo.Value = currentPutNO.ToString();
            this.txtEndPutNo.Value = currentPutNO.ToString();

            this.hdCurrentPutNO.Value = currentPutNO.ToString();
        }

        /// <summary>
        /// Adds one item per integer from startValue to endValue inclusive and selects the one
        /// equal to currentValue; i is the index of the item just added. For 2018 to 2020 with
        /// current 2019, it adds three items and selects "2019". If startValue exceeds endValue
        /// nothing is added, and if currentValue lies outside the range nothing is selected.
        /// </summary>
        private void BindDropDownListData(int startValue, int endValue, int currentValue, System.Web.UI.WebControls.DropDownList ddlObject)
        {
            int i = 0;
            for (int j = startValue; j <= endValue; j++)
            {
                ddlObject.Items.Add(new ListItem(j.ToString(), j.ToString()));
                if (int.Parse(ddlObject.Items[i].Value) == currentValue)
                {
                    ddlObject.Items[i].Selected = true;
                }
                i++;
            }
        }

        /// <summary>
        /// 在下位列表中选中值
        /// </summary>
        /// <param name="selectedValue">选择值</param>
        /// <param name="ddlObject">选择的DropDownList</param>
        private void SelectDropDownList(int selectedValue, System.Web.UI.WebControls.DropDownList ddlObject)
        {
            //去掉目前选中
            for (int j = 0; j < ddlObject.Items.Count; j++)
            {
                // This is needed because a DropDownList throws at render time when more than one
                // item is selected.
                if (ddlObject.Items[j].Selected)
                {
                    ddlObject.Items[j].Selected = false;
                }
            }

            // Selects only the first item whose value equals selectedValue. When none matches, the
            // list is left with no explicit selection.
            for (int i = 0; i < ddlObject.Items.Count; i++)
            {
                if (int.Parse(ddlObject.Items[i].Value) == selectedValue)
                {
                    ddlObject.Items[i].Selected = true;
                    break;
                }
            }
        }
        #endregion
        /// <summary>
        /// 获取方案内容
        /// </summary>
        private void GetSchemeFilter()
        {
            //初始化下拉框
            this.initDropDownList();


            // Without a SchemaId, the lists keep the defaults set just above.
            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                FilterSchema mFilterSchema = new
                   Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema(new Guid(this.Request["SchemaId"]));
                //获取方案内容
                string highlevel = mFilterSchema.HighLevels;
                // HighLevels holds six comma-separated values in this order: start year, start
                // period, start pay-run, end year, end period, end pay-run. An example is
                // "2020,1,1,2020,12,2".
                string[] arrFilter = highlevel.Split(new char[] { ',' });

                this.hdSchemeId.Value = this.Request["SchemaId"];

                //方案类型不是最近一次时取方案中保存的条件
                if (mFilterSchema.SchemeType != FilterSchemeType.LAST)
                {
                    // Each list value is trimmed and parsed as an integer, so a missing or
                    // non-numeric entry throws.
                    this.SelectDropDownList(int.Parse(arrFilter[0].Trim()), ddlStartYear);
                    this.SelectDropDownList(int.Parse(arrFilter[1].Trim()), ddlStartPeriod);
                    this.txtStartPutNo.Value = arrFilter[2].Trim();

                    this.SelectDropDownList(int.Parse(arrFilter[3].Trim()), ddlEndYear);
                    this.SelectDropDownList(int.Parse(arrFilter[4].Trim()), ddlEndPeriod);
                    this.txtEndPutNo.Value = arrFilter[5].Trim();

                    // Only a SELECT scheme checks chkSelectSchema; other non-LAST types clear it.
                    if (mFilterSchema.SchemeType == FilterSchemeType.SELECT)
                    {
                        chkSelectSchema.Checked = true;
                    }
                    else
                    {
                        chkSelectSchema.Checked = false;
                    }
                }
            }
        }        
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Load is wired to Page_Load inside InitializeComponent, before base.OnInit runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
