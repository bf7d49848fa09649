/*
 * Popup page that lets the user build a query condition over the fields of chosen tables and hands
 * the result back to the opener script. init_Condition writes markup for a KDGRID behavior into
 * ltBuildCon. That markup holds bracket, AND/OR and operator choices, plus one Variable per field,
 * typed from the field's SQL type or its reference. On first load the grid uses two fixed tables,
 * and lbselectTable rebuilds it from the table IDs in hdtbfds. lbsubmit joins the table IDs, field
 * IDs and the condition text from constr with '|', and emits a script that stores the result in
 * m_dictReturn and closes the window.
 */
namespace HrWebUIV92.HumanManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;


    public class InfoBatchSearch : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_reinstall_1;

        protected System.Web.UI.WebControls.LinkButton lbsubmit;

        protected System.Web.UI.WebControls.Literal ltBuildCon;

        protected System.Web.UI.HtmlControls.HtmlInputHidden constr;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdtbfds;

        protected System.Web.UI.WebControls.LinkButton lbselectTable;

        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Extra markup appended after the enum values at the end of the grid. This class only
        /// gives it its empty initial value.
        /// </summary>
        protected string m_dvalue = "";

        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                TableCollection tbs = new TableCollection();
                // First load only. On postbacks the grid markup is kept by ltBuildCon's view state
                // unless lbselectTable rebuilds it.
                Guid tbId = new Guid("{261D3997-F993-4AA8-A349-6D79A5F8B0FD}");//机构类型
                Table tbb = new Table(tbId);
                tbs.Add(tbb);
                Guid tbd = new Guid("{F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F}");//员工类型
                Table tbj = new Table(tbd);
                tbs.Add(tbj);

                this.init_Condition(tbs);
            }
            // Cleared on every load so a close script set by lbsubmit is emitted only in the
            // response to that click and not replayed from view state.
            ltscript.Text = "";
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            this.lbselectTable.Click += new System.EventHandler(this.lbselectTable_Click);
            this.lbsubmit.Click += new System.EventHandler(this.lbsubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnSure.Text = HRResource.GetResource("确定","009019027594");
            this.btn_reinstall_1.Text = HRResource.GetResource("重置","009019032454");

        }
        #endregion

        private void lbsubmit_Click(object sender, EventArgs e)
        {
            string tbIDsString = GetTableIDsString();
            string fdIDsString = GetFieldIDsString();
            string con = constr.Value;
            // Result shape is tableIds|fieldIds|condition, for example "A,B|F1,F2|cond". The
            // condition comes last, so any '|' inside it only follows the first two separators.
            string retstring = tbIDsString + "|" + fdIDsString+"|"+con;
            // JavaScriptStringEncode escapes quotes, backslashes and control characters so the
            // value stays within the double-quoted script literal.
            ltscript.Text = "m_dictReturn = \"" + HttpUtility.JavaScriptStringEncode(retstring) + "\"; window.close();";

        }

        private void lbselectTable_Click(object sender, EventArgs e)
        {

            // Rebuilds the grid from the table IDs in hdtbfds, or from the two default tables when
            // it is empty.
            this.init_Condition(GetTables());
        }


        /// <summary>
        /// hdtbfds holds "tableIds|fieldIds", each a comma-separated GUID list. An empty or null
        /// value falls back to the same two tables used on first load.
        /// </summary>
        private string GetTableIDsString()
        {
            string hidd = hdtbfds.Value;
            if (hidd == "" || hidd == null)
            {
                return "F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F,261D3997-F993-4AA8-A349-6D79A5F8B0FD"; 
            }
            else
            {

                // Only the part before the first '|' is used. With no '|' the whole value counts
                // as table IDs.
                string[] pair = hidd.Split('|');
                string tbF = pair[0];

                return tbF;
            }
        }

        private string GetFieldIDsString()
        {
            string hidd = hdtbfds.Value;
            string fdF = "";

            // With no selection, the field list is every field of one default table in a fixed
            // field category.
            if (hidd == "" || hidd == null)
            {
                Guid id = new Guid("{F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F}");

                Table tb = new Table(id);
                TableFieldCollection tbc = tb.GetFields(new TableFieldCategory(new Guid("{C1EAFDCA-532A-4367-9C9A-0FED93BC6FCB}")));
                for (int i = 0; i < tbc.Count; i++)
                {
                    fdF += tbc[i].ID + ",";
                }
                // Trims the trailing comma, so "f1,f2," becomes "f1,f2".
                fdF = fdF.Substring(0, fdF.LastIndexOf(","));
            }
            else
            {
                string[] pair = hidd.Split('|');
                // Takes the part after the first '|'. A value without '|' makes pair[1] throw
                // IndexOutOfRangeException.
                fdF = pair[1];

            }

            return fdF;
        }

        private TableCollection GetTables()
        {
            string fdIDsString = GetTableIDsString();

            TableCollection tbs = new TableCollection();
            // Each comma-separated part must parse as a GUID, and a malformed part throws
            // FormatException. An empty string yields an empty collection.
            if (fdIDsString != "")
            {
                string[] fds = fdIDsString.Split(',');

                foreach (string fd in fds)
                {

                    Guid tmpid = new Guid(fd);
                    Table tmptb = new Table(tmpid);
                    tbs.Add(tmptb);
                }
            }

            return tbs;
        }

        private TableFieldCollection GetFields()
        {
            // Same parsing as GetTables, but each ID is resolved to a TableField through
            // TableField.GetTableField.
            string fdIDsString = GetFieldIDsString();


            TableFieldCollection fds = new TableFieldCollection();
            if (fdIDsString != "")
            {
                string[] fdsId = fdIDsString.Split(',');

                foreach (string fdId in fdsId)
                {

                    Guid tmpid = new Guid(fdId);
                    TableField tmpfd = TableField.GetTableField(tmpid);
                    fds.Add(tmpfd);
                }
            }

            return fds;
        }
        private void init_Condition(TableCollection tbs)
        {

   

            string grid = "";
            // The markup imports the KDGRID behavior from ../BehaviorLibrary/KDGRID.htc. Left and
            // Right offer zero to five brackets, and Last offers blank, AND or OR as the joining
            // word.
            grid += "<?IMPORT NAMESPACE=\"KDCTL\" IMPLEMENTATION=\"../BehaviorLibrary/KDGRID.htc\">";
            grid += "<KDCTL:KDGRID id=\"QueryCon\">";
            grid += "<Left value=\"\" />";
            grid += "<Left value=\"(\" />";
            grid += "<Left value=\"((\" />";
            grid += "<Left value=\"(((\" />";
            grid += "<Left value=\"((((\" />";
            grid += "<Left value=\"(((((\" />";
            grid += "<Right value=\"\" />";
            grid += "<Right value=\")\" />";
            grid += "<Right value=\"))\" />";
            grid += "<Right value=\")))\" />";
            grid += "<Right value=\"))))\" />";
            grid += "<Right value=\")))))\" />";

            grid += "<Last text=\"\" value=\"\"  />";
            grid += "<Last text=\"并且\" value=\"AND\" />";
            grid += "<Last text=\"或者\"  value=\"OR\" />";

            // Operator choices are grouped by type as Date_Num, String and Enum. Only String adds
            // like and not like.
            grid += "<Compare type=\"Date_Num\" value=\"=\" text=\"等于\" />";
            grid += "<Compare type=\"Date_Num\" value=\"<>\" text=\"不等于\" />";
            grid += "<Compare type=\"Date_Num\" value=\">\" text=\"大于\" />";
            grid += "<Compare type=\"Date_Num\" value=\"<\" text=\"小于\" />";
            grid += "<Compare type=\"Date_Num\" value=\">=\" text=\"大于等于\" />";
            grid += "<Compare type=\"Date_Num\" value=\"<=\" text=\"小于等于\" />";

            grid += "<Compare type=\"String\" value=\"=\" text=\"等于\" />";
            grid += "<Compare type=\"String\" value=\"<>\" text=\"不等于\" />";
            grid += "<Compare type=\"String\" value=\"like\" text=\"包含\" />";
            grid += "<Compare type=\"String\" value=\"not like \" text=\"不包含\" />";

            grid += "<Compare type=\"Enum\" value=\"=\" text=\"等于\" />";
            grid += "<Compare type=\"Enum\" value=\"<>\" text=\"不等于\" />";


            // A blank Variable comes first, before the per-field entries.
            string variavles = "<Variable fieldId=\"\" fieldName=\"\" valueType=\"\" valueRef=\"\" />";
            string enumValue = "";




            foreach (Table tb in tbs)
            {
                // Only fields in this one category of each table are offered.
                TableFieldCategory category = new TableFieldCategory(new Guid("{3FC99AC2-5938-4FD2-B559-D4C4562B25E4}"));

                TableFieldCollection fields = tb.GetFields(category);
                // Each field yields at most one Variable. Referenced fields become Enum. Otherwise
                // TinyInt, Int and Decimal become Num, DateTime and SmallDateTime become Date, and
                // the four character types become String. Any other SqlDbType gets no Variable and
                // cannot be picked.
                foreach (TableField f in fields)
                {
                    Guid fieldId = f.ID;
                    string fieldName = f.Name;
                    SqlDbType fieldType = f.DataType;
                    // An Enum variable's valueRef is the referenced table's SysName. Every row of
                    // that table then emits an element named after that SysName, carrying the
                    // value column and the display column.
                    if (f.RefField != null)
                    {
                        //成枚举型
                        TableField valueRefField = f.RefField;
                        string val = valueRefField.SysName;
                        TableField displayRefField = f.RefDisplayField;
                        string dis = displayRefField.SysName;
                        Table tbv = valueRefField.Table;
                        string tbvSysName = tbv.SysName;

                        variavles += "<Variable fieldId=\"" + fieldId + "\" fieldName=\"" + fieldName + "\" valueType=\"Enum\" valueRef=\"" + tbvSysName + "\" />";

                        DataTable dtb = tbv.Data;
                        for (int j = 0; j < dtb.Rows.Count; j++)
                        {
                            DataRow dr = dtb.Rows[j];
                            // Enum rows are appended per field, so two fields referencing the same
                            // table emit its rows twice.
                            enumValue += "<" + tbvSysName + " value=\"" + dr[val].ToString() + "\" text=\"" + dr[dis].ToString() + "\" />";
                        }

                    }
                    else if (fieldType == SqlDbType.TinyInt || fieldType == SqlDbType.Int || fieldType == SqlDbType.Decimal)
                    {
                        variavles += "<Variable fieldId=\"" + fieldId + "\" fieldName=\"" + fieldName + "\" valueType=\"Num\" valueRef=\"\" />";
                    }
                    else if (fieldType == SqlDbType.DateTime || fieldType == SqlDbType.SmallDateTime)
                    {
                        variavles += "<Variable fieldId=\"" + fieldId + "\" fieldName=\"" + fieldName + "\" valueType=\"Date\" valueRef=\"\" />";
                    }
                    else if (fieldType == SqlDbType.NVarChar || fieldType == SqlDbType.NChar || fieldType == SqlDbType.VarChar || fieldType == SqlDbType.Char)
                    {
                        variavles += "<Variable fieldId=\"" + fieldId + "\" fieldName=\"" + fieldName + "\" valueType=\"String\" valueRef=\"\" />";
                    }


                }

            }

            {

                // Element order is operator lists, Variables, enum values, then m_dvalue, before
                // the closing tag.
                grid += variavles + enumValue + this.m_dvalue + "</KDCTL:KDGRID>";

                ltBuildCon.Text = grid;
            }




        }


    }
}
