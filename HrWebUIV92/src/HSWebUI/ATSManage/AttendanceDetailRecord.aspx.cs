/*
 * Shows the signed-in user's own attendance detail records in an HRPrint ledger. On first load,
 * and again when the filter link is clicked, PrepareFilter builds the field list, condition, sort
 * and advanced-option strings. It takes them from the session-held custom query when one exists,
 * and otherwise from the user's saved own-define filter schema. GetHHMiFormatConditionSql then
 * rewrites the condition so the listed duty and temp time columns compare as hour:minute text;
 * quoted literals are swapped for numbered markers while it does so. GetEmpCalcAttend passes the
 * strings to EmpCalcAttendManage, and BindDataSrc fills the ledger's headers and widths from the
 * returned columns.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Collections;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.Common;
using HRMSUIV92.UserControls;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HSWebUI.ATSManage
{
	/// <summary>
	/// AttendanceDetailRecored 的摘要说明。
	/// </summary>
	public class AttendanceDetailRecord : Kingdee.HR.Base.KDBasePage
	{
        /// <summary>
        /// The two markers wrap a number that stands in for one quoted literal during rewriting;
        /// the regex in ReplaceVarcharHolderWithVarchar must match these exact characters.
        /// </summary>
        const string VARCHAR_HOLDER_LEFT = "［~～";
        const string VARCHAR_HOLDER_RIGHT = "～~］";

        /// <summary>
        ///可转换为HHMi格式的字段
        /// </summary>
        private Hashtable _hhmiCondtionFormatFields = new Hashtable();

        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected LinkButton lbFilter;
        protected framebase MyBanner1;
        /// <summary>
        /// A non-empty value here makes Page_Load copy the report filter query into session, so
        /// PrepareFilter uses it instead of the saved schema.
        /// </summary>
        protected HtmlInputHidden hdFilter;
        protected HtmlInputHidden hdEmpId;
        protected Literal ltscript;
        private User _currentUser;
        /// <summary>
        /// 我的考勤明细记录信息
        /// </summary>
        private DataTable _queryResult;      
        /// <summary>
        /// 当前的查询方案
        /// </summary>
        private string _fields;
        /// <summary>
        /// 当前的查询方案
        /// </summary>
        private string _conditions;
        /// <summary>
        /// 当前的查询方案
        /// </summary>
        private string _sorts;
        /// <summary>
        /// 当前的查询方案
        /// </summary>
        private string _highlevels;

        /// <summary>
        /// The list and the counter stay in step: each match adds one entry and bumps the counter,
        /// so the number inside a marker is that literal's list index.
        /// </summary>
        private ArrayList _varcharWithLineSpliter = null; //参数字符串中被单引号包含的字符串集合
        private int _varcharWithLineSpliterIndex = 0;
        /// <summary>
        /// Runs on every request: it resets the captured literals, registers the time fields, sets
        /// the banner, loads the user and refreshes the session query; only a first request queries
        /// data here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AttendanceDetailRecord));
            // Starts each load with no captured literals; the list is created on the first match.
            _varcharWithLineSpliter = null;
            //初始化HHMi格式时间参数格式化字段
            InitHHMiConditionFormat();
            this.MyBanner1.text = HRResource.GetResource("我的考勤明细记录", "009019033249");
            this.ltscript.Text = "";
            //读取当前用户信息
            this._currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(this.User.Identity.Name);

            //加载个人更新的查询方案
            this.Session["PersinalCalcAttendQuery"] = hdFilter.Value == "" ? "" : Session["ReportFilter:PersinalCalcAttendQuery"];
            // Set on every request, postback or not, from the current user's owner ID.
            this.hdEmpId.Value = this._currentUser.Owner.ID.ToString();
            // Postbacks do not query here; the filter link handler reloads data, using the session
            // query refreshed just above.
            if (!this.IsPostBack)
            {
                this.GetEmpCalcAttend();
            }
           
        }
        /// <summary>
        /// 使用 HHMi格式化的字段 
        /// </summary>
        private void InitHHMiConditionFormat()
        {
            // Keys are lowercase because they are matched after the condition is lowercased;
            // Hashtable.Add throws on a duplicate key, so each name may appear only once per page
            // instance.
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyfrom1", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyto1", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyfrom2", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyto2", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyfrom3", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyto3", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyfrom4", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyto4", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyfrom5", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.fdutyto5", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.ftempfrom1", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.ftempto1", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.ftempfrom2", true);
            _hhmiCondtionFormatFields.Add("hr_ats_empcalcattend.ftempto2", true);
        }

        /// <summary>
        /// 取得考勤明细记录
        /// </summary>
        private void GetEmpCalcAttend()
        {
            // Must run before the query, since it fills _fields, _conditions, _sorts and
            // _highlevels.
            PrepareFilter();

            EmpCalcAttendManage empCalcAttendManage = new EmpCalcAttendManage();
            _queryResult = empCalcAttendManage.GetMyEmpCalcAttend(
               this._currentUser.Owner.ID,
              _fields, _conditions, _sorts, _highlevels);

            // The day table goes to session under AttendDay; the record query above does not use
            // it.
            DataTable dtDates = empCalcAttendManage.GetMyEmpCalcAttendDay();
            Session["AttendDay"] = dtDates;

            // Relies on _queryResult set above; a null result would fail when reading its columns.
            BindDataSrc();
        }
        /// <summary>
        /// 装入报表各项参数
        /// </summary>
        private void PrepareFilter()
        {
            // All four start empty, so a user with no own-define schema ends with empty strings
            // and the default date range below.
            string fields = "";
              string conditions = "";
            string sorts = "";
            string highlevels = "";

            string sourceName = "PersinalCalcAttendQuery";
            string innerCustomQuery = Session["PersinalCalcAttendQuery"] == null ? "" : Session["PersinalCalcAttendQuery"].ToString();
            if (innerCustomQuery.Length == 0)
            {
                // Only the first own-define schema in the list is used; the loop breaks on it.
                ArrayList schemas = FilterSchema.ListByUser(this._currentUser.ID, sourceName);
                for (int i = 0; i < schemas.Count; i++)
                {
                    FilterSchema schema = (FilterSchema)schemas[i];
                    if (schema.SchemeType == FilterSchemeType.OwnDefine)
                    {
                        conditions = schema.Conditions;
                        fields = schema.Projects;
                        sorts = schema.Sorts;
                        highlevels = schema.HighLevels;
                        break;
                    }
                }

                //解析出和当前窗体相关的条件、字段
                if (conditions != null && conditions.Length > 0)
                {
                    StringBuilder condition = new StringBuilder();

                    // Each '~'-separated item is a comma list read by position (0, 1, 2, 4, 5, 7,
                    // 11, 12), so an item with fewer than 13 parts throws. Example: parts
                    // "a","t","f",_,"string","=",_,"o'k",... with ")" and "and" at 11 and 12
                    // append "at.f = 'o''k') and ".
                    foreach (string item in conditions.Split('~'))
                    {
                        string[] items = item.Split(',');
                        string tbname = items[0].Trim().ToLower();
                        string tbalias = items[1].Trim().ToLower();
                        string fieldName = items[2].Trim().ToLower();
                        string datatype = items[4].Trim().ToLower();
                        string relationsymbol = items[5].Trim().ToLower();
                        string conditionValue = items[7].Trim();
                        string bracket1 = items[11];  //左右括弧
                        string bracket2 = items[12];
                        condition.Append(tbname);
                        condition.Append(tbalias);
                        condition.Append(".");
                        condition.Append(fieldName);
                        condition.Append(" " + relationsymbol + " ");

                        // For string and text null tests, an extra clause is added so that empty
                        // strings are grouped with nulls; the value is still appended after it.
                        switch (datatype)
                        {
                            case "string":
                                if (relationsymbol == "is not null")
                                {
                                    condition.Append(" and " + tbalias + "." + fieldName + " <> '') ");
                                }
                                else if (relationsymbol == "is null")
                                {
                                    condition.Append(" or " + tbalias + "." + fieldName + " = '') ");
                                }
                                break;
                            case "text":
                                if (relationsymbol == "is not null")
                                {
                                    condition.Append("and " + tbalias + "." + fieldName + " not like '') ");
                                }
                                else if (relationsymbol == "is null")
                                {
                                    condition.Append("or " + tbalias + "." + fieldName + " like '') ");
                                }
                                break;
                        }

                        if (datatype == "string" || datatype == "text")
                        {
                            // Doubling quotes keeps a value such as o'k a single SQL literal,
                            // 'o''k'.
                            conditionValue = conditionValue.Replace("'", "''");
                            condition.Append("'");
                        }
                        condition.Append(conditionValue);
                        if (datatype == "string" || datatype == "text")
                        {
                            condition.Append("'");
                        }
                        condition.Append(bracket1);
                        condition.Append(" " + bracket2 + " ");
                    }
                    conditions = condition.ToString();
                }
                if (sorts != null && sorts.Length > 0)
                {
                    StringBuilder condition = new StringBuilder();

                    // Each sort item uses parts 1, 2 and 4 and items are joined with commas, e.g.
                    // parts "a","b","c" give "a.b c".
                    foreach (string item in sorts.Split('~'))
                    {
                        string[] items = item.Split(',');
                        string tbname = items[1].Trim();
                        string tbalias = items[2].Trim();
                        string fieldName = items[4].Trim();
                        if (condition.Length > 0)
                        {
                            condition.Append(",");
                        }
                        condition.Append(tbname);
                        condition.Append(".");
                        condition.Append(tbalias);
                        condition.Append(" ");
                        condition.Append(fieldName);
                    }
                    sorts = condition.ToString();
                }
                if (fields != null && fields.Length > 0)
                {
                    // Only entries with more than three parts are kept, each written as
                    // part0.part1 and joined with commas.
                    string[] fieldlist = fields.Split('~');
                    fields = "";
                    for (int i = 0; i < fieldlist.Length; i++)
                    {
                        string[] field = fieldlist[i].Split(',');
                        if (field.Length > 3)//当选择字段时field的长度为3
                        {
                            if (fields != "")
                            {
                                fields += ",";
                            }
                            fields = fields + field[0] + "." + field[1];
                        }
                    }
                }
            }
            else
            {
                // The session query holds four '$'-separated parts in the order fields,
                // conditions, sorts, advanced options; fewer than four parts throws.
                string[] strFilters = innerCustomQuery.Split('$');
                fields = strFilters[0].Trim();
                conditions = strFilters[1].Trim();
                sorts = strFilters[2].Trim();
                highlevels = strFilters[3].Trim();
                //处理一下列名
                if (fields != null && fields.Length > 0)
                {
                    StringBuilder field = new StringBuilder();
                    string[] fieldlist = fields.Split(',');
                    foreach (string f in fieldlist)
                    {
                        // Keeps the text before an uppercase "AS", e.g. "t.fname AS Name" gives
                        // "t.fname"; a lowercase "as" is not split.
                        string[] ss = f.Replace("AS", "|").Split('|');
                        string columnName = ss[0].Trim();
                        field.Append(columnName);
                        field.Append(",");
                    }
                    if (field.Length > 0)
                    {
                        field.Remove(field.Length - 1, 1);
                    }
                    fields = field.ToString();
                }
            }
            this._fields = fields;
            // Only the condition is rewritten for time formatting; fields, sorts and advanced
            // options pass through unchanged.
            _conditions = GetHHMiFormatConditionSql(conditions);
            this._sorts = sorts;
            this._highlevels = highlevels;
            //高级过滤时没传过高级条件，这里要赋默认值，不然会查询不到数据
            if (highlevels == "")
            {
                // The default covers one month back to today; AddMonths clamps the day, so on the
                // 31st after a 30-day month the start is the 30th.
                DateTime dtNow = DateTime.Today;
                DateTime dt = dtNow.AddMonths(-1);
                _highlevels = dt.Year + "," + dt.Month + "," + dt.Day + "," + dtNow.Year + "," + dtNow.Month + "," + dtNow.Day + ",true,true,true,true,true,false";
            }
        
        }


        /// <summary>
        /// 根据查询方案取得查询语句的条件表达式
        /// </summary>
        /// <param name="condition">查询条件表达式</param>
        /// <returns>查询语句的HHMi格式条件条件表达式</returns>
        private string GetHHMiFormatConditionSql(string condition)
        {
            // The order matters: literals are hidden first, so lowercasing, field wrapping and the
            // fexcptype patch cannot touch quoted values, which are restored last.
            string conditionResult = condition;
            //将所有参数中单引号内的数据转换为对应的　字符串占位符
            conditionResult = ReplaceVarCharWithVarCharHolder(conditionResult);

            // Lowercasing lets the lowercase field keys match however the condition was typed,
            // while literal values keep their case behind the markers.
            conditionResult = conditionResult.ToLower();

            // In SQL Server, CONVERT style 108 gives hh:mi:ss, and SUBSTRING from position 0 with
            // length 6 returns the first five characters, so 08:30:00 compares as 08:30.
            string hhmiFormatString = "SubString(Convert(nvarchar(30),{0},108),0,6)";
            foreach (string fieldName in _hhmiCondtionFormatFields.Keys)
            {
                // Each key is processed once, so the field name inside the inserted CONVERT is not
                // wrapped again.
                conditionResult = conditionResult.Replace(fieldName, string.Format(hhmiFormatString, fieldName));
            }

            int startIndex;

            //考虑员工考勤表中，缺卡纠正的数据不能正确显示，原因是导入考勤数据时，未将考勤类型字段赋值为null，而是空字符串，
            //但是考勤查询时判断是假日，如果是空字符串也符合　“<> 0”这个条件，所有会出现缺卡纠正的数据不能正确显示
            //所以进行硬编码改善
            startIndex = conditionResult.IndexOf("hr_ats_empcalcattend.fexcptype <>");
            // Only the first "fexcptype <>" test is patched: the null check is inserted right
            // after the end of the next literal marker, so "fexcptype <> '0'" becomes "fexcptype
            // <> '0' or hr_ats_empcalcattend.fexcptype is null".
            if (startIndex >= 0)
            {
                int endIndex = conditionResult.IndexOf(VARCHAR_HOLDER_RIGHT, startIndex);
                conditionResult = conditionResult.Insert(endIndex + VARCHAR_HOLDER_RIGHT.Length, " or hr_ats_empcalcattend.fexcptype is null");
            }
            // Restores each literal verbatim in place of its marker.
            condition = ReplaceVarcharHolderWithVarchar(conditionResult);
            return condition;
        }

        /// <summary>
        /// 将参数中的　所有参数中被单引号引用的字符串替换为一个　字符串参数占位符
        /// </summary>
        /// <param name="condition">输入带有字符串参数的条件</param>
        /// <returns>替换过的条件</returns>
        private string ReplaceVarCharWithVarCharHolder(string condition)
        {
            // The lazy pattern takes the shortest quoted run, and (\s|\S) also spans line breaks;
            // a doubled quote splits one value into two matches, but both are restored in place,
            // so the text round-trips unchanged.
            Regex reg = new Regex("'(\\s|\\S)*?'");
            condition = reg.Replace(condition, GetVarCharIndexString);
            return condition;
        }

        /// <summary>
        /// Regex callback: records the matched literal, including its quotes, and returns a marker
        /// carrying that literal's index.
        /// </summary>
        private string GetVarCharIndexString(Match match)
        {
            if (_varcharWithLineSpliter == null)
                _varcharWithLineSpliter = new ArrayList();

            _varcharWithLineSpliter.Add(match.Value);

            string result = VARCHAR_HOLDER_LEFT + _varcharWithLineSpliterIndex + VARCHAR_HOLDER_RIGHT;
            _varcharWithLineSpliterIndex++;
            return result;
        }

        /// <summary>
        ///  将条件中的　参数　占位符  替换回原来的　字符串参数
        /// </summary>
        /// <param name="formulaItem">带有参数占位符的条件表达式结果</param>
        /// <returns>原来处理过带参数的条件表达式</returns>
        private string ReplaceVarcharHolderWithVarchar(string formulaItem)
        {
            // Matches a marker with one or more digits between the left and right strings.
            Regex reg = new Regex("［~～[0-9]+?～~］");
            formulaItem = reg.Replace(formulaItem, GetVarChar);
            return formulaItem;
        }

        private string GetVarChar(Match match)
        {
            // Strips the marker ends to read the index, so a marker around 3 yields the fourth
            // captured literal.
            int index = Convert.ToInt32(match.Value.Substring(VARCHAR_HOLDER_LEFT.Length, match.Value.Length - VARCHAR_HOLDER_LEFT.Length - VARCHAR_HOLDER_RIGHT.Length));

            return _varcharWithLineSpliter[index].ToString();
        }
        /// <summary>
        /// 绑定数据列表
        /// </summary>
        private void BindDataSrc()
        {
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint print;
            // English culture gets 10 width units per header character and any other culture 20,
            // e.g. a four-letter column name gives 40 or 80.
            bool isen = false;
            //根据报表参数信息取得明细账的显示宽度
            print = this.myLedger;
            print.DataSource = this._queryResult;

            // Compares lowercased, so only the exact culture name "en" selects the narrower
            // widths.
            if (CultureName.ToLower() == "en")
            {
                isen = true;
            }

            //根据报表参数中的列数确定列名、列显示宽度
            string columnsName = string.Empty;
            StringBuilder columnsWidth = new StringBuilder();
            int fieldCount = this._queryResult.Columns.Count;
            // Column names and widths are built in the same loop, so the two '|'-separated lists
            // stay the same length and order.
            for (int i = 0; i < fieldCount; i++)
            {
                columnsName += this._queryResult.Columns[i].ColumnName;
                columnsName += "|";

                if (isen)
                {
                    columnsWidth.Append((this._queryResult.Columns[i].ColumnName.Length * 10).ToString());
                }
                else
                {
                    columnsWidth.Append((this._queryResult.Columns[i].ColumnName.Length * 20).ToString());
                }

                columnsWidth.Append("|");
            }

            print.FixedCols = 2;
            print.ShowOrder = true;
            print.Tag = HRResource.GetResource("我的考勤明细记录", "009019033249");
            // HeaderText keeps the trailing '|' while FieldText drops it: columns A and B give
            // "A|B|" and "A|B".
            print.HeaderText = columnsName;
            print.FieldText = columnsName.Substring(0, columnsName.Length - 1);
            //注意，批列宽 最后要去掉最后的'|'否则，网络版将出现前台显示问题 The Return Value is Not A Valid RVal Object
            print.ItemWidthText = columnsWidth.ToString().Substring(0, columnsWidth.Length - 1);
        }

        /// <summary>
        /// Re-runs the full query with the session query that Page_Load refreshed from hdFilter on
        /// this postback.
        /// </summary>
        private void lbFilter_Click(object sender, EventArgs e)
        {
            GetEmpCalcAttend();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so that Page_Load and the link click
        /// handler are attached before the page raises those events.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbFilter.Click += new EventHandler(this.lbFilter_Click);
		}
		#endregion
	}
}
