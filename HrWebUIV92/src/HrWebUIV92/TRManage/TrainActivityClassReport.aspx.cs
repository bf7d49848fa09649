/*
 * Builds a summary report of training activities and their classes, and shows it in an HRPrint
 * control. On the first request, Init_HRPrint calls GetDataSource and gives the control the table,
 * plus pipe-delimited header and width strings built from the table's column names. GetDataSource
 * builds one SELECT over v_HR_TrainActivityClass from three sources: a UCode prefix filter from
 * the user's permission ranges, the select, where and order clauses held by the SchemaSession that
 * the "Type" request value picks, and extra ID and type filters parsed from that session's
 * tilde-separated advance string. Column names are then swapped for the current culture before the
 * query runs.
 */
namespace HrWebUIV92.TRManage
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.KDHRWebControls;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using Kingdee.HR.Base.Portal;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class TrainActivityClassReport : KDBasePage
    {
        protected framebase MyBanner1;
        protected HRPrint myLedger;
        protected Literal ltscript;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(TrainActivityClassReport));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训活动总结报表", "009039045135");
            // The literal is cleared on every request so that script text set during an earlier
            // response is not rendered again.
            this.ltscript.Text = "";
            if (!base.IsPostBack)
            {
                this.Init_HRPrint();
            }
        }

        private void Init_HRPrint()
        {
            HRPrint print = this.myLedger;
            DataTable dataSource = this.GetDataSource();
            print.DataSource = dataSource;
            string headerText = "";
            string widthText = "";
            // For each column the name is added to the header with a trailing "|", and the width
            // is name length times 20. For example, columns ActivityID and ClassID give
            // "ActivityID|ClassID|" and "200|140|".
            for (int i = 0; i < dataSource.Columns.Count; i++)
            {
                headerText = headerText + dataSource.Columns[i].ColumnName;
                headerText = headerText + "|";
                widthText = widthText + (dataSource.Columns[i].ColumnName.Length * 20);
                widthText = widthText + "|";
            }
            // The two columns counted here line up with ActivityID and ClassID, which
            // GetDataSource puts first whenever the session supplies its own select list.
            print.HideColsCount = 2;
            print.ShowOrder = true;
            print.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训活动总结报表", "009039045136");
            // HeaderText keeps its trailing pipe. FieldText and ItemWidthText drop the last
            // character, so the table must have at least one column or Substring gets a length of
            // -1.
            print.HeaderText = headerText;
            print.FieldText = headerText.Substring(0, headerText.Length - 1);
            print.ItemWidthText = widthText.Substring(0, widthText.Length - 1);
        }

        private DataTable GetDataSource()
        {
            string rangeCondition = "";
            string[] userPermissionRanges = WebUtils.GetUserPermissionRanges(new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a"));
            // Each permission range becomes a LIKE prefix test, OR-ed together with quotes
            // doubled. Ranges {"01","02"} give " AND ( ( ...UCode Like '01%')  OR  ( ...UCode Like
            // '02%') )".
            for (int j = 0; j < userPermissionRanges.Length; j++)
            {
                if (j == 0)
                {
                    rangeCondition = " AND (";
                }
                else
                {
                    rangeCondition = rangeCondition + " OR ";
                }
                rangeCondition = rangeCondition + " ( v_HR_TrainActivityClass.UCode Like '" + userPermissionRanges[j].Replace("'", "''") + "%') ";
            }
            if (rangeCondition != "")
            {
                rangeCondition = rangeCondition + ")";
            }
            else
            {
                // With no permission ranges at all, the always-false 1=2 makes the report return
                // no rows.
                rangeCondition = " AND (1=2)";
            }

            // The session supplies the user-defined select, where, order and advance clauses,
            // keyed by the "Type" value of the request.
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(base.Request["Type"]);
            // A custom select list always starts with ActivityID and ClassID ahead of the
            // session's own columns. An empty one falls back to every column.
            string sqlSelect = (schemaSession.SqlSelect == "") ? "*" : (" v_HR_TrainActivityClass.ActivityID,v_HR_TrainActivityClass.ClassID, " + schemaSession.SqlSelect);
            // The always-true "1 <> 2" keeps "Where (...)" valid when the session has no where
            // clause, so the AND filters can follow it.
            string sqlWhere = (schemaSession.SqlWhere == "") ? "1 <> 2" : schemaSession.SqlWhere;
            string sqlOrder = (schemaSession.SqlOrder == "") ? " Order By v_HR_TrainActivityClass.UCode " : (" Order By " + schemaSession.SqlOrder);
            string sqlWhereAdvance = schemaSession.SqlWhereAdvance; 

           
            string StrSql = "";

            string advance = sqlWhereAdvance;

            // The advance string is read as '~'-separated fields: [0] is "activity" or "class",
            // [1] the activity part, [2] the class part, [3] class types and [4] train types. It
            // must have at least five fields. A non-empty part must hold a ';', and only the comma
            // list after it is used.
            string[] strings = advance.Split('~');
            string strActivityText = "";
            string strClassText = "";
            // Only one of the activity or class ID filters applies, chosen by field [0]. The
            // class-type and train-type filters below apply either way.
            if (strings[0] == "activity")
            {
                if (strings[1] != "")
                {
                    string[] strActivity = strings[1].Split(';');
                    if (strActivity[1] != "")
                    {
                        string[] strActivityID = strActivity[1].Split(',');
                        for (int i = 0; i < strActivityID.Length; i++)
                        {
                            if (strActivityText == "")
                            {
                                strActivityText = " AND (";
                            }
                            else
                            {
                                strActivityText += " OR ";
                            }
                            // For example, an activity part "x;a1,a2" yields " AND ( (
                            // ...ActivityID='a1')  OR  ( ...ActivityID='a2') ) ".
                            strActivityText += " ( v_HR_TrainActivityClass.ActivityID='" + strActivityID[i].Replace("'", "''") + "') ";
                        }
                        if (strActivityText != "")
                        {
                            strActivityText += ") ";
                        }
                    }
                }
            }
            else if (strings[0] == "class")
            {
                if (strings[2] != "")
                {
                    string[] strClass = strings[2].Split(';');
                    if (strClass[1] != "")
                    {
                        string[] strClassID = strClass[1].Split(',');
                        for (int i = 0; i < strClassID.Length; i++)
                        {
                            if (strClassText == "")
                            {
                                strClassText = " AND (";
                            }
                            else
                            {
                                strClassText += " OR ";
                            }
                            strClassText += " ( v_HR_TrainActivityClass.ClassID='" + strClassID[i].Replace("'", "''") + "') ";
                        }
                        if (strClassText != "")
                        {
                            strClassText += ") ";
                        }
                    }
                }
            }

            string strClassType = "";
            string strTrainType = "";
            if (strings[3] != "")
            {
                string[] ClassType = strings[3].Split(';');

                if (ClassType[1] != "")
                {
                    string[] ClassTypeCode = ClassType[1].Split(',');
                    for (int i = 0; i < ClassTypeCode.Length; i++)
                    {
                        if (strClassType == "")
                        {
                            strClassType = " AND (";
                        }
                        else
                        {
                            strClassType += " OR ";
                        }
                        strClassType += " ( v_HR_TrainActivityClass.ClassTypeCode='" + ClassTypeCode[i].Replace("'", "''") + "') ";
                    }

                    if (strClassType != "")
                    {
                        strClassType += ") ";
                    }
                }

            }

            if (strings[4] != "")
            {
                string[] TrainType = strings[4].Split(';');
                if (TrainType[1] != "")
                {
                    string[] TrainTypeCode = TrainType[1].Split(',');
                    for (int i = 0; i < TrainTypeCode.Length; i++)
                    {
                        if (strTrainType == "")
                        {
                            strTrainType = " AND (";
                        }
                        else
                        {
                            strTrainType += " OR ";
                        }
                        strTrainType += " ( v_HR_TrainActivityClass.TrainTypeCode='" + TrainTypeCode[i].Replace("'", "''") + "') ";
                    }

                    if (strTrainType != "")
                    {
                        strTrainType += ") ";
                    }
                }
            }

            // The permission filter and every optional filter start with " AND", so they simply
            // follow the parenthesised base where clause in order, before ORDER BY.
            StrSql = "Select " + sqlSelect + " From v_HR_TrainActivityClass  Where (" + sqlWhere + ")" 
                + rangeCondition + strActivityText + strClassText + strClassType + strTrainType + sqlOrder;

            // For zh-cht and en, every reference to the two type-name columns anywhere in the
            // statement (select, where or order) is redirected to the suffixed column for that
            // language. Other cultures keep the base columns.
            switch (base.CultureName.ToLower(CultureInfo.InvariantCulture))
            {
                case "zh-cht":
                    StrSql = StrSql.Replace("v_HR_TrainActivityClass.ClassTypeName", "v_HR_TrainActivityClass.ClassTypeName_CHT").Replace("v_HR_TrainActivityClass.TrainTypeName", "v_HR_TrainActivityClass.TrainTypeName_CHT");
                    break;

                case "en":
                    StrSql = StrSql.Replace("v_HR_TrainActivityClass.ClassTypeName", "v_HR_TrainActivityClass.ClassTypeName_EN").Replace("v_HR_TrainActivityClass.TrainTypeName", "v_HR_TrainActivityClass.TrainTypeName_EN");
                    break;
            }


            DataTable dataSource;
            // The query runs at read-uncommitted isolation, so it can see rows that other
            // transactions have not yet committed. No parameters are passed because all values are
            // already embedded in the text.
            DbUtils.RunSelectCommand(StrSql, Isolation.ReadUncommitted, out dataSource, new IDbDataParameter[0]);
            return dataSource;
        }


        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load before the base OnInit runs, so the handler
            // is in place before Load is raised.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
        #endregion

    }
}
