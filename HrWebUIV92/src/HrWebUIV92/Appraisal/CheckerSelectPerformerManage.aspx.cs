/*
 * Lets the signed-in employee, as checker, pick performers to evaluate in one period under a
 * chosen survey relation. Two grids cooperate. dgPerformerList lists candidates filtered by the
 * search box, and every time it binds it also rebinds dgSelectedPerformerList, which shows
 * relations already chosen. PeriodID and CheckerID are stored in ViewState on first load, and
 * every later query and postback handler reads them. Add and delete receive their selections
 * through __EVENTARGUMENT. A missing or archived period disables both buttons.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

namespace HrWebUIV92.Appraisal
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.Common;
    using System.Collections;
    using Kingdee.ERP.HRMS.SystemFrameworks;

    /// <summary>
    /// 选择被评价人维护，考核者可以重新选择与自己有关的评价关系。
    /// </summary>
    public class CheckerSelectPerformerManage :KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltscriptReturnValue;
        protected System.Web.UI.WebControls.TextBox txtCustomerSearch;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUpHeight;
        protected Kingdee.Web.UI.WebControls.KDGrid dgPerformerList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgSelectedPerformerList;
        protected framebase MyBanner1;
        protected KDErpButton btnAddSurveyType;
        protected KDErpButton btnDeleteSurveyType;
        protected DropDownList ddlSurvey;

        #region 设置控件显示

        private void InitialGrid()
        {
            this.dgPerformerList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009036041600");//"姓名";
            this.dgPerformerList.Columns[2].HeaderText = HRResource.GetResource("组织单元全称", "009036041848");//"组织单元全称";
            this.dgPerformerList.Columns[3].HeaderText = HRResource.GetResource("职位", "009036041849");//"职位";
            this.dgPerformerList.Columns[4].HeaderText = HRResource.GetResource("职员代码", "009036041850");//"职员代码";
            this.dgPerformerList.Columns[5].HeaderText = HRResource.GetResource("是否选择", "009036041851");//"是否选择";

            this.dgSelectedPerformerList.Columns[1].HeaderText = HRResource.GetResource("评价关系", "009036041852");//"评价关系";
            this.dgSelectedPerformerList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009036041600");//"姓名";
            this.dgSelectedPerformerList.Columns[3].HeaderText = HRResource.GetResource("组织单元全称", "009036041848");//"组织单元全称";
            this.dgSelectedPerformerList.Columns[4].HeaderText = HRResource.GetResource("职位", "009036041849");//"职位";
            this.dgSelectedPerformerList.Columns[5].HeaderText = HRResource.GetResource("职员代码", "009036041850");//"职员代码";
            this.dgSelectedPerformerList.Columns[6].HeaderText = HRResource.GetResource("状态", "009036040717");//"状态";
            this.dgSelectedPerformerList.Columns[7].HeaderText = HRResource.GetResource("链接", "009036041854");//"链接";

            this.dgPerformerList.ShowSearchTextBox = false;
            this.dgPerformerList.AutoSort = true;
            this.dgSelectedPerformerList.AutoSort = true;
            dgSelectedPerformerList.RegisteRequireGenerateAttribute("statusid", "STATUSID");
            dgSelectedPerformerList.RegisteRequireGenerateAttribute("performerid", "PERFORMERID");
            dgSelectedPerformerList.RegisteRequireGenerateAttribute("EmpName", "EmpName");
            dgSelectedPerformerList.RegisteRequireGenerateAttribute("CheckerSequenceName", "CheckerSequenceName");
            dgSelectedPerformerList.RegisteRequireGenerateAttribute("Status", "Status");
        }
        #endregion

        #region 页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(CheckerSelectPerformerManage));
            this.MyBanner1.text = HRResource.GetResource("选择被评价人评估页面", "009036041841");//"选择被评价人评估页面";
            // Literal keeps its Text in view state, so clearing it on each request stops a script
            // from an earlier response from running again.
            this.ltscript.Text = "";
            if (!base.IsPostBack)
            {
                // periodID must be a valid Guid, or the Guid constructor throws before anything
                // else on the page is set up.
                Period period = Period.GetPeriod(new Guid(base.Request["periodID"]));
                this.ltscript.Text = "m_dictReturn='';";
                // For a missing or archived period the buttons are disabled, but the grids still
                // bind so existing relations stay visible.
                if (period == null || period.Status == PeriodStatus.Archive)
                {
                    // The alert is shown only when a msgid is given and that message is not yet
                    // marked dealt; marking it first means the alert is raised once per message.
                    if (Request["msgid"] != "" && Request["msgid"] != null)
                    {
                        Message message = new Message(new Guid(Request["msgid"].Trim()));
                        if (message.IsDeal == false)
                        {
                            message.IsDeal = true;
                            this.ltscript.Text = "alert('" + HRResource.GetResource("对不起，本考核周期已经结束，不能进行此项操作！", "009036041861") + "');";//"alert('对不起，本考核周期已经结束，不能进行此项操作！');";
                            this.ltscriptReturnValue.Text = "m_dictReturn = 'true';";
                        }
                    }
                    this.btnAddSurveyType.Enabled = false;
                    this.btnDeleteSurveyType.Enabled = false;
                }
                this.InitialGrid();
                // These two values are written only here, on first load; all data sources and both
                // click handlers depend on them.
                this.ViewState["PeriodID"] = base.Request["periodID"];
                this.ViewState["CheckerID"] = base.EmployeeID.ToString();
                // A page size of 99999 puts all rows on one page in practice, so the footer is
                // hidden.
                this.dgPerformerList.PageSize = 99999;
                this.dgSelectedPerformerList.PageSize = 99999;
                this.dgPerformerList.ShowKDGridFooter = false;
                this.dgSelectedPerformerList.ShowKDGridFooter = false;
                // One bind fills both grids, because this grid's GetDataSource handler rebinds the
                // selected list.
                this.dgPerformerList.DataBind();

                // Depends on the ViewState values set above, so it must run after them.
                this.InitialDdlSurveyType();
                this.hdUpHeight.Value = "";
            }
        }
       private void InitialDdlSurveyType()
        {
           DataTable dt = Survey.GetSurveyList(new Guid(this.ViewState["CheckerID"].ToString()), new Guid(this.ViewState["PeriodID"].ToString()));

            // The session must hold CurrentLanguage; "zh-cht" picks the DESCRIPTION_CHT column,
            // "en" picks DESCRIPTION_EN, and anything else picks DESCRIPTION.
            string language =this.Session["CurrentLanguage"].ToString().ToLower();
            if (language == "zh-cht")
                ddlSurvey.DataTextField = "DESCRIPTION_CHT";
            else if (language == "en")
                ddlSurvey.DataTextField = "DESCRIPTION_EN";
            else
                ddlSurvey.DataTextField = "DESCRIPTION";
            ddlSurvey.DataValueField = "ID";

            // A row with only ID -1 becomes the first, text-less entry; lknAdd_Click returns to it
            // by setting SelectedIndex to 0.
            System.Data.DataRow dr = dt.NewRow();
            dr["ID"] = -1;
            dt.Rows.InsertAt(dr, 0);
            ddlSurvey.DataSource = dt;
            ddlSurvey.DataBind();

        }


        #endregion 页面事件
        #region 获取数据源
        private void dgPerformerList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            DataTable dt = this.GetPerformerListSource();
            grid.DataSource = dt;
            grid.DataKeyField = "EM_ID";
            // Chained here so that any refresh of the candidates also refreshes the selected
            // relations, for example after an add or delete.
            this.dgSelectedPerformerList.DataBind();
        }
        private void dgSelectedPerformerList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            DataTable dt = this.GetSelectedPerformerListSource();
            grid.DataSource = dt;
            // Selected rows are keyed by EMPCHECKMAINID, the id of the evaluation relation, not by
            // employee.
            grid.DataKeyField = "EMPCHECKMAINID";
        }

        #endregion 获取数据源
        private DataTable GetSelectedPerformerListSource()
        {
            return SurveyEmployee.GetSelectedPerformerByChecker(
                new Guid(this.ViewState["CheckerID"].ToString()), new Guid(this.ViewState["PeriodID"].ToString()));
        }
        private DataTable GetPerformerListSource()
        {
            // Each single quote in the search text is doubled before it becomes the name filter;
            // for example O'Neil becomes O''Neil.
            string name = this.txtCustomerSearch.Text.Replace("'", "''");
            return SurveyEmployee.GetPerformerByChecker(
                new Guid(this.ViewState["CheckerID"].ToString()), new Guid(this.ViewState["PeriodID"].ToString()),
                name);
        }
        #region 添加与删除事件
        private void lknAdd_Click(object sender, System.EventArgs e)
        {
            string performerIds="";
            string surveyTypeId="";
            string surveyTypeName="";
            bool blRefreshPerformerList = false;//在某个情况下，已经showmessage了，但还刷新被评价人列表
            System.Text.StringBuilder strMessage = new System.Text.StringBuilder();
            // The posted argument is a comma-separated list of performer Guids, for example
            // "g1,g2", and each one is loaded separately below.
            performerIds = Request.Form["__EVENTARGUMENT"].ToString();  //被选的人员
            surveyTypeId = this.ddlSurvey.SelectedValue;            //被选的评价关系
            surveyTypeName = this.ddlSurvey.SelectedItem.Text;
            Guid iperiod = new Guid(this.ViewState["PeriodID"].ToString());
            Guid ichecker = new Guid(this.ViewState["CheckerID"].ToString()); ;
            // An empty selection or relation is not answered with a message; the method throws
            // instead.
            if (performerIds != "" && surveyTypeId != "")
            {

                foreach (string performerId in performerIds.Split(','))
                {
                    SurveyEmployee surveyEmp = SurveyEmployee.GetSurveyEmployee(new Guid(performerId), iperiod, 0);
                    // Result "1" means the chosen relation does not exist and "2" means it already
                    // exists, as the messages show; "0" counts as success and marks the lists for
                    // refresh.
                    string result = surveyEmp.AddSurveyType(4, int.Parse(surveyTypeId), ichecker, false);
                    if (result == "1")
                    {
                        strMessage.Append(string.Format(HRResource.GetResource("选择被评价人【{0}】的评价关系【{1}】不存在，请重新选择！", "009036041877"), surveyEmp.EmployeeName, surveyTypeName));//"选择被评价人【{0}】的评价关系【{1}】不存在，请重新选择！"
                        strMessage.Append("\n");
                    }
                    else if (result == "2")
                    {
                        strMessage.Append(string.Format(HRResource.GetResource("本人是被评价人【{0}】的评价关系【{1}】已经存在，请重新选择！", "009036041875"), surveyEmp.EmployeeName, surveyTypeName));//"本人是被评价人【{0}】的评价关系【{1}】已经存在，请重新选择！"
                        strMessage.Append("\n");
                    }
                    else if (result == "0" && !blRefreshPerformerList)
                    {
                        blRefreshPerformerList = true;
                    }
                }

                // If at least one add succeeded, both grids are rebuilt through the candidate
                // grid; otherwise only the selected list is rebound.
                if (blRefreshPerformerList)
                {
                    this.RefreshPerformerList();
                }
                else
                {
                    this.dgSelectedPerformerList.DataBind();
                }
                this.ddlSurvey.SelectedIndex = 0;
                if (strMessage.Length > 0)
                {
                    // A fresh Guid key per call keeps each registered script block distinct, so no
                    // message is dropped as a duplicate.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                            ShowMessage.ShowMsg("warn", "", HRResource.GetResource("添加结果信息", "009036041856"), strMessage.ToString()));//添加结果信息
                    return;
                }
            }
            else
                throw new Exception("lknAdd_Click is Error!");
        }

        /// <summary>
        /// Builds a link that calls the client function f_ShowDialog; for example, url "a.aspx",
        /// status 1 and id g give f_ShowDialog('a.aspx','1','g'). The values are inserted into the
        /// script without encoding.
        /// </summary>
        protected string ShowUrl(object url, object status, object empCheckMainID)
        {
            return "<a style=\"COLOR: blue;cursor:hand; TEXT-DECORATION: underline\" onclick=\"javascript:f_ShowDialog('" + url.ToString() + "','"
                + status.ToString() + "','" + empCheckMainID + "')\">"+ HRResource.GetResource("评价", "009036041878")+ "</a>&nbsp;";//评价
        }
        private void lknDelete_Click(object sender, System.EventArgs e)
        {
            // Each argument entry is "first|performerId"; ConvertEmpList groups the first parts by
            // performer.
            string eventArgument = Request.Form["__EVENTARGUMENT"].ToString();
            string[] empList = eventArgument.Split(',');
            Hashtable htSurveyTypeAndEmpList = this.ConvertEmpList(empList);
            Guid iperiod = new Guid(this.ViewState["PeriodID"].ToString());

            foreach (DictionaryEntry de in htSurveyTypeAndEmpList)
            {
                // The key must parse as a performer Guid; the grouped first parts are split back
                // into an array for CancelRight.
                SurveyEmployee surveyEmp = SurveyEmployee.GetSurveyEmployee(new Guid(de.Key.ToString()), iperiod, 0);
                surveyEmp.CancelRight(4, de.Value.ToString().Split(','));
            }
            // Refreshing the candidate grid also rebinds the selected list, so both reflect the
            // cancellations.
            this.RefreshPerformerList();
        }

        private void RefreshPerformerList()
        {
            this.dgPerformerList.DataBind();
        }
        /// <summary>
        /// Groups "x|performer" pairs by performer; for example ["a|p1","b|p1","c|p2"] gives p1 →
        /// "a,b" and p2 → "c". An entry without '|' makes element[1] throw, and the Hashtable gives
        /// no fixed order when the entries are enumerated.
        /// </summary>
        private Hashtable ConvertEmpList(string[] empList)
        {
            Hashtable htSurveyTypeAndEmpList = new Hashtable();
            for (int iCount = 0; iCount < empList.Length; iCount++)
            {
                string[] element = empList[iCount].Split('|');
                if (!htSurveyTypeAndEmpList.ContainsKey(element[1]))
                {
                    htSurveyTypeAndEmpList.Add(element[1], element[0]);
                }
                else
                {
                    string result = htSurveyTypeAndEmpList[element[1]].ToString();
                    htSurveyTypeAndEmpList[element[1]] = result + "," + element[0];
                }
            }
            return htSurveyTypeAndEmpList;
        }
        #endregion 添加与删除事件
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
            this.dgPerformerList.GetDataSource += new EventHandler(this.dgPerformerList_GetDataSource);
            this.dgSelectedPerformerList.GetDataSource += new EventHandler(this.dgSelectedPerformerList_GetDataSource);
            this.btnAddSurveyType.Click += new EventHandler(this.lknAdd_Click);
            this.btnDeleteSurveyType.Click += new EventHandler(this.lknDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnAddSurveyType.Text = HRResource.GetResource("添加", "009036041843");//添加
            this.btnDeleteSurveyType.Text = HRResource.GetResource("删除", "009036040783");//删除
        }
        #endregion

    }
}
