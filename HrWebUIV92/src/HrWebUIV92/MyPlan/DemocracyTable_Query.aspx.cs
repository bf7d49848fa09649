/*
 * Builds a filter-and-sort expression from the rows of a query dialog and hands it back to the
 * window that opened it. The constructor hooks Page_Init, which runs InitializeComponent to attach
 * the Load and confirm handlers and to set localized button text. On confirm, the handler reads
 * numbered form fields for as many condition rows as ConditionNum gives and as many sort rows as
 * SortNum gives. It joins them into one string, stores that string in session and emits script
 * that returns it and closes the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// DemocracyTable_Query 的摘要说明。
    /// </summary>
    public class DemocracyTable_Query : KDBasePage
    {
        #region 控件声明区域
        protected KDErpButton btn_new_a1;
        protected KDErpButton btn_dele_1;
        protected KDErpButton btn_cancel_1;

        protected LinkButton lbAddSort;
        protected LinkButton lbDelSort;
        protected KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Label LabelCondition;

        protected HtmlSelect sname1;
        protected HtmlSelect con1;
        protected HtmlInputText keyword1;
        protected HtmlSelect ItemSelect1;
        protected HtmlInputHidden CategoryItem;        
        /// <summary>
        /// Row count written on the client; imgBtnSure_Click parses it with int.Parse, so an empty
        /// or non-numeric value throws FormatException before any expression is built.
        /// </summary>
        protected HtmlInputHidden ConditionNum;
        /// <summary>
        /// Sort row count, parsed the same way and with the same FormatException on empty or
        /// non-numeric input.
        /// </summary>
        protected HtmlInputHidden SortNum;
        protected TextBox tbText;
        protected Button OkBtn;
        protected System.Web.UI.WebControls.Label Label1;
        protected HtmlSelect Select1;
        protected HtmlSelect Select2;
        protected HtmlInputText Text1;
        protected System.Web.UI.WebControls.Literal ltscript;
        #endregion

        #region 页面加载
        /// <summary>
        /// 构造函数
        /// </summary>
        public DemocracyTable_Query()
        {
            // Page_Init is the only caller of InitializeComponent, so this subscription is what
            // attaches the Load and confirm handlers.
            this.Page.Init += new System.EventHandler(this.Page_Init);            
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(DemocracyTable_Query));
        }
        #endregion

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            btn_new_a1.Text = HRResource.GetResource("新增", "009036039733");
            btn_dele_1.Text = HRResource.GetResource("删除", "009036039734");
            btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

     
        #region 按钮事件（查询，确定，取消按钮）
        /// <summary>
        /// 确定按钮事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {            
            string condExpression = "";
            // A count of 0 or less skips every condition row, which leaves condExpression empty so
            // the result becomes "()".
            int count = int.Parse(ConditionNum.Value);
            if (count > 0)
            {
                //表达式生成。
                //第一个条件
                string filedName=this.Request["sname1"];
                //条件对应选择项
                string conChoice = this.Request.Form["con1"];
                //文本框输入内容
                string keyWord = this.Request["keyword1"];
                // Both operators match anywhere in the column, so the keyword is wrapped in % on
                // both sides; for example, abc becomes %abc%.
                if (conChoice == "like" || conChoice == "not like")
                {
                    keyWord = "%"+keyWord + "%";
                    

                }                
                // A row on EmpName adds nothing to the expression, so a later row then starts the
                // expression without a leading connector.
                if (filedName != "EmpName")
                {
                    // Each term has the form field op 'value', with single quotes inside the value
                    // doubled; for example, Dept = 'A'.
                    condExpression = filedName + " " + conChoice + " '" + keyWord.Replace("'", "''") + "'";

                }
                string logicChoice,filedName2, conChoice2,keyWord2;
                // Rows 2..count are read by appending the row number to each field name (sname2,
                // relcon2, con2, keyword2). A row is dropped when its field name or its connector
                // is empty.
                for (int i = 2; i <= count; i++)
                {
                    filedName2 = this.Request["sname" + i.ToString()];
                    if (filedName2 != "")
                    {
                        logicChoice = this.Request["relcon" + i.ToString()];
                        conChoice2 = this.Request["con" + i.ToString()];
                        keyWord2 = this.Request["keyword" + i.ToString()];

                        if (logicChoice != "")
                        {
                            if (conChoice2 == "like" || conChoice2 == "not like")
                            {
                                keyWord2 = "%" + keyWord2 + "%";
                            }
                            if (filedName2 != "EmpName")
                            {
                                // The relcon connector is put in front only when the expression
                                // already holds a term. Example: row 1 Dept = A, then row 2 and,
                                // Age > 30 gives Dept = 'A' and Age > '30'.
                                condExpression += (condExpression == "" ? "" : " " + logicChoice) + " " + filedName2 + " " + conChoice2 + " '" + keyWord2.Replace("'", "''") + "'";
                            }
                        }                            
                    }
                }
            }
            // 将特殊字符进行替换
            condExpression=condExpression.Replace("'", "*");
            //对字符进行包含处理，防止运算符重载出错
            condExpression = "(" + condExpression + ")";

            // By this point the example above has become (Dept = *A* and Age > *30*), since every
            // single quote was turned into * and the whole was wrapped in parentheses.
            string sortgroup = "";
            int sortcount = int.Parse(SortNum.Value);
            string sortname="";
            string sort="";

            // Sort rows 1..SortNum come from ItemSelectN and SortSelectN, and a row with either
            // value empty is skipped. Row 1 is added after a space, later rows after a comma.
            for(int i=1;i<=sortcount;i++)
            {
                sortname = this.Request["ItemSelect" + i.ToString()];
                sort = this.Request["SortSelect" + i.ToString()];
                if (sortname != "" && sort != "")
                {
                    if (i == 1)
                    {
                        sortgroup = sortgroup + " " + sortname + " " + sort;
                    }
                    else
                    {
                        // A later row whose column name already occurs in sortgroup is dropped, so
                        // the first direction given for a column wins.
                        if (!CheckUniqueOfSort(sortname, sortgroup))
                        {
                            sortgroup = sortgroup + "," + sortname + " " + sort;
                        }
                    }
                }
            }
            if(sortgroup.Trim()!="")
            {
                // Example: ItemSelect1 Dept with SortSelect1 asc turns the expression into (Dept =
                // *A* and Age > *30*) Order by Dept asc.
                condExpression = condExpression + " Order by " + sortgroup.Trim() ;
            }
            // 条件留在服务器上：查看页（MarkView）按此列出，页面回传的 Condition 只作为已查询的标记
            Session["DemocracyTable_Query"] = condExpression;
            // The expression is JavaScript-string encoded before it goes inside the single-quoted
            // literal assigned to m_dictReturn; the next line closes the dialog.
            ltscript.Text = "m_dictReturn = '" + HttpUtility.JavaScriptStringEncode(condExpression) + "';";
            ltscript.Text += "window.close();";
        }
        #endregion

        #region 函数
        /// <summary>
        /// 检查排序设置是否已经存在
        /// </summary>
        /// <param name="sortname">检查项</param>
        /// <param name="allsort">约束项</param>
        /// <returns></returns>
        private bool CheckUniqueOfSort(string sortname, string allsort)
        {
            // The match is a plain substring search over the whole sort string, so a name
            // contained in an earlier column name, or in asc or desc, also counts as present.
            if (allsort.IndexOf(sortname) >= 0)
            return true;
            return false;
        }
        #endregion
    }
}
