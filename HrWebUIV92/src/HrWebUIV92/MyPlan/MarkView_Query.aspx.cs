/*
 * Backs a pop-up query dialog that turns posted filter and sort rows into one condition string for
 * the mark view. On first load it looks up the employee behind the CurrentUser query-string
 * account and writes that employee's underlings into a hidden field for the client script. When OK
 * is clicked, imgBtnSure_Click reads the numbered form fields (sname, con, keyword, relcon,
 * ItemSelect, SortSelect) up to the counts in ConditionNum and SortNum. It checks Mark and
 * ExecutorID input and joins the rows into one string. The result is stored in Session and sent
 * back to the opener through the ltscript literal before the window closes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// MarkView_Query 的摘要说明。
    /// </summary>
    /// 
    public class MarkView_Query : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.LinkButton lbAddSort;
        protected System.Web.UI.WebControls.LinkButton lbDelSort;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Label LabelCondition;
        protected System.Web.UI.HtmlControls.HtmlSelect sname1;
        protected System.Web.UI.HtmlControls.HtmlSelect con1;
        protected System.Web.UI.HtmlControls.HtmlInputText keyword1;
        protected System.Web.UI.HtmlControls.HtmlSelect ItemSelect1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden CategoryItem;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ConditionNum;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SortNum;
        protected System.Web.UI.WebControls.TextBox tbText;
        protected System.Web.UI.WebControls.Button OkBtn;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox Textbox1;
        protected System.Web.UI.HtmlControls.HtmlSelect Select1;
        protected System.Web.UI.HtmlControls.HtmlSelect Select2;
        protected System.Web.UI.HtmlControls.HtmlInputText Text1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_new_Condition;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_dele_Condition;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_new_a1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_dele_1;
        protected System.Web.UI.WebControls.Literal ltscript_keyword;

        /// <summary>
        /// Init is wired here because InitializeComponent, which attaches the Load and Click
        /// handlers, runs inside Page_Init; without this hook Page_Load and imgBtnSure_Click would
        /// never fire.
        /// </summary>
        public MarkView_Query()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(MarkView_Query));

            if (!IsPostBack)
            {
                // Resolves the account named in the CurrentUser query string to its owning
                // employee, then fetches that employee's underlings as rows with EM_ID and Name
                // columns.
                string cUser = Request.QueryString["CurrentUser"];
                Employee oEmp = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(cUser).Owner;
                DataTable dt = ProcessManager.GetUnderling(oEmp);

                foreach (DataRow dr in dt.Rows)
                {
                    // Builds pairs such as 12,Smith;13,Lee; with a trailing semicolon, appended to
                    // any existing value; it runs only on first load, so postbacks carry the
                    // hidden field back rather than rebuilding it.
                    CategoryItem.Value += dr["EM_ID"].ToString() + "," + dr["Name"].ToString() + ";";
                }
            }
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            btn_new_Condition.Text = HRResource.GetResource("新增", "009036039733");
            btn_dele_Condition.Text = HRResource.GetResource("删除", "009036039734");
            btn_new_a1.Text = HRResource.GetResource("新增", "009036039733");
            btn_dele_1.Text = HRResource.GetResource("删除", "009036039734");
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string conStr = "";
            // Both row counts come from hidden fields kept by the client; row 1 is read on its own
            // because it has no relation operator in front of it.
            int NumberOfCondition = int.Parse(ConditionNum.Value);
            if (NumberOfCondition > 0)
            {
                string sname = Request["sname1"];
                string con = Request.Form["con1"];
                string keyword = Request["keyword1"];
                // A Mark keyword must parse as an integer; otherwise the page emits a call to
                // MarkUp_OnChange and returns without building anything.
                if (sname == "Mark")
                {
                    try
                    {
                        int.Parse(keyword);
                    }
                    catch (Exception)
                    {
                        ltscript.Text = "MarkUp_OnChange();";
                        return;
                    }

                }
                // Only the first row rejects an empty ExecutorID keyword.
                if ((sname == "ExecutorID") && keyword == "")
                {
                    ltscript.Text = "Executor_OnChange();";
                    return;
                }
                if (con == "like" || con == "not like")
                {
                    // For like and not like the keyword is wrapped in percent signs so it matches
                    // anywhere, e.g. abc becomes %abc%.
                    keyword = "%" + keyword + "%";
                }
                conStr = sname + " " + con + " '" + keyword.Replace("'", "''") + "'";
                string relation;
                string new_sname;
                string new_con;
                string new_keyword;
                for (int i = 2; i <= NumberOfCondition; i++)
                {
                    new_sname = Request["sname" + i];
                    // A row whose field name was posted as an empty string is skipped entirely.
                    if (new_sname != "")
                    {
                        relation = Request["relcon" + i];
                        new_con = Request["con" + i];
                        new_keyword = Request["keyword" + i];
                        if (new_sname == "Mark")
                        {
                            try
                            {
                                int.Parse(new_keyword);
                            }
                            catch (Exception)
                            {
                                ltscript.Text = "MarkUp_OnChange();";
                                return;
                            }

                        }
                        // A row is appended only when it carries a relation such as and or or; a
                        // row without one is dropped after its Mark check.
                        if (relation != "")
                        {
                            if (new_con == "like" || new_con == "not like")
                            {
                                new_keyword = "%" + new_keyword + "%";
                            }
                            conStr = conStr + " " + relation + " " + new_sname + " " + new_con + " '" + new_keyword.Replace("'", "''") + "'";
                        }
                    }
                }
            }

            // Every single quote, including the doubled ones, becomes *, so Mark = '5' turns into
            // Mark = *5* and O'Lee into O**Lee; with no conditions the result is just ().
            conStr = conStr.Replace("'", "*");
            conStr = "(" + conStr + ")";
            string sorttype = "";
            int sortIndex;
            int SortNumber = int.Parse(SortNum.Value);
            string itmname = "";
            string sorttoward = "";
            for (sortIndex = 1; sortIndex <= SortNumber; sortIndex++)
            {
                itmname = Request["ItemSelect" + sortIndex];
                sorttoward = Request["SortSelect" + sortIndex];
                // A sort row needs both a field and a direction; the first is taken as is, later
                // ones only if their field name is not already in the clause.
                if (itmname != "" && sorttoward != "")
                {
                    if (sortIndex == 1)
                    {
                        sorttype = sorttype + " " + itmname + " " + sorttoward;
                    }
                    else
                    {
                        if (!(CheckUniqueOfSort(itmname, sorttype)))
                        {
                            sorttype = sorttype + "," + itmname + " " + sorttoward;
                        }
                    }
                }
            }
            if (sorttype.Trim() != "")
            {
                // E.g. ItemSelect1 = Mark and SortSelect1 = desc give (Mark = *5*) Order by Mark
                // desc.
                conStr = conStr + " Order by " + sorttype.Trim();
            }
            // 条件留在服务器上：评分查看页（MyPlan_MarkView）按此列出，页面回传的 Condition 只作为已查询的标记
            Session["MarkView_Query"] = conStr;
            // The string is escaped for a JavaScript string literal and assigned to m_dictReturn
            // for the opener, then the dialog closes.
            ltscript.Text = "m_dictReturn = '" + System.Web.HttpUtility.JavaScriptStringEncode(conStr) + "';window.close();";
        }

        /// <summary>
        /// Returns true when sortname occurs anywhere in allsort; it is a plain substring test, so
        /// a name contained inside an earlier field name also counts as present.
        /// </summary>
        private bool CheckUniqueOfSort(string sortname, string allsort)
        {

            if (allsort.IndexOf(sortname) >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
