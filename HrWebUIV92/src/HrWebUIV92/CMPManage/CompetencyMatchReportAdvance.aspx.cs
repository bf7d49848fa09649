/*
 * Edits the filter of a competency match report and shows its competency rows in a spreadsheet
 * grid. On first load it picks a permission id from the advance query value and stores the
 * permission code. It then unpacks a saved filter scheme, a '~'-separated HighLevels string, into
 * text boxes and hidden fields, and GetDataSources builds the grid rows from those fields. Rows
 * come from the competencies of a position when the comparison type is "0", or from a list of
 * standard competencies when it is "1". Each list is saved as "ids|methods" and its compare
 * methods are written back into the rows. The display-style radio choice is carried through
 * Session across a reload of the parent window.
 */
using System; 
using System.Data; 
using System.Drawing.Imaging; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using Kingdee.ERP.HRMS.Web.Utils;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.CMPManage
{
    /// <summary>
    /// CompetencyMatchReportAdvance 的摘要说明。
    /// </summary>
    public class CompetencyMatchReportAdvance : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtPositionName;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.TextBox txtEmployeeName;
        /// <summary>
        /// Unit ids taken from the part after ';' in the scheme's sixth segment.
        /// </summary>
        protected HtmlInputHidden hdUnitIds;
        /// <summary>
        /// Position id read by GetDataSources for comparison type "0"; it is parsed with new Guid
        /// there, so it must hold a Guid whenever that branch reads it.
        /// </summary>
        protected HtmlInputHidden hdPositionId;
        protected HtmlInputHidden hdEmployeeIds;
        /// <summary>
        /// Comparison type: "0" uses the position's competencies, "1" uses the standard competency
        /// list, and any other value leaves the grid with an empty table.
        /// </summary>
        protected HtmlInputHidden hdCmpTypeValue;
        protected HtmlInputHidden hdUnitEmpValue;
        /// <summary>
        /// Display style "0" or "1", kept in step with spStyle1 and spStyle2.
        /// </summary>
        protected HtmlInputHidden hdStyleValue;
        /// <summary>
        /// Format "id1,id2|m1,m2": each mi is the compare method for the id at the same index. Read
        /// only when the comparison type is "0".
        /// </summary>
        protected HtmlInputHidden hdPositionCompetencyIdAndMatch;
        /// <summary>
        /// Same "ids|methods" format as hdPositionCompetencyIdAndMatch, but the ids are
        /// CompetencyStandardID values and it is read only for comparison type "1".
        /// </summary>
        protected HtmlInputHidden hdStandardCompetencyIdAndMatch;
        protected System.Web.UI.WebControls.RadioButton spStyle1;
        protected System.Web.UI.WebControls.RadioButton spStyle2;
        protected KDErpButton btnAdd;
        protected KDErpButton btnDelete;
        protected KDSpread KDSpread1;
        protected System.Web.UI.WebControls.DropDownList ddlCompareMethod;
        /// <summary>
        /// Rebinds the grid from the current hidden-field values.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        /// <summary>
        /// Holds script text written into the response, used by the radio handlers to reload the
        /// parent window.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

        #region 权限集
        /// <summary>
        /// 权限集
        /// </summary>
        protected string RangesCode
        {
            // Returns an empty string when nothing has been stored, so callers never get null; the
            // value lives in ViewState and so survives postbacks.
            get
            {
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
        #endregion

        /// <summary>
        /// Button and radio captions are set on every request, while the permission code, scheme,
        /// style and grid are set up only on the first load.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(CompetencyMatchReportAdvance));

            btnAdd.Text = HRResource.GetResource("添加", "009039045875");
            btnDelete.Text = HRResource.GetResource("删除", "009039045288");
            spStyle1.Text = HRResource.GetResource("从职员到素质指标", "009039048179");
            spStyle2.Text = HRResource.GetResource("从素质指标到职员", "009039048180");

            
            if (!IsPostBack)
            {
                // This permission id applies unless the page is opened with advance=menu.
                Guid[] permID = new Guid[1];
                permID[0] = new Guid("F24FD5DB-E5E2-43B3-B263-CFA5F802918A");
                // The value is lower-cased first, so "Menu" and "MENU" also take this branch.
                if (Request["advance"] != null && Request["advance"] != "" && Request["advance"].ToLower() == "menu")
                {
                    // 校验锁
                    try
                    {
                        // If the check throws, the error page is shown and the method returns
                        // before any permission code, scheme or grid is set.
                        LoginLib.CheckDog("sz");
                    }
                    catch (Exception ex)
                    {
                        RedirectErrorPage(this,ex);
                        return;
                    }
                    // The menu permission id replaces the default only after the check has passed.
                    permID[0] = new Guid("B087B35C-4D64-4C20-B6A8-814FF3C040B9");
                }
                RangesCode = WebUtils.GetPermissionCode(permID);
                LoadScheme();
                //在读取方案之后：用户所选的显示方式优先于方案中保存的
                // The radio choice travels through Session across the parent reload done by
                // rbtChangeChecked1/2. It is cleared once read, so it applies to one load only.
                if (Session["SelectedShowCompetentcyMatchType"] != null && Session["SelectedShowCompetentcyMatchType"].ToString() != "")
                {
                    // Value "0" checks spStyle1 and "1" checks spStyle2; any other value unchecks
                    // both but is still copied into hdStyleValue.
                    spStyle1.Checked = (Session["SelectedShowCompetentcyMatchType"].ToString() == "0" ? true : false);
                    spStyle2.Checked = (Session["SelectedShowCompetentcyMatchType"].ToString() == "1" ? true : false);
                    hdStyleValue.Value = Session["SelectedShowCompetentcyMatchType"].ToString();
                    Session["SelectedShowCompetentcyMatchType"] = null;
                }
                // Runs last because GetDataSources reads the hidden fields that LoadScheme and the
                // Session step have just filled.
                Init_Spread();
            }
        }

        /// <summary>
        /// Segments of HighLevels: 0 comparison type, 1 unit/employee value, 2 display style, 3
        /// id-and-method list, 4 position "name;id", 5 unit "names;ids", 6 employee "names;ids". An
        /// empty segment leaves its control unchanged. Example: "0~~1~a,b|1,3~Sales;G~~" sets type
        /// 0, style 1, the position list "a,b|1,3", the text "Sales" and position id G.
        /// </summary>
        void LoadScheme()
        {
            //读取方案
            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                FilterSchema tmpScheme = new FilterSchema(new Guid(Request["SchemaId"]));
                string HighLevels = tmpScheme.HighLevels;
                string[] strList = HighLevels.Split('~');
                if (strList[0] != "")
                {
                    hdCmpTypeValue.Value = strList[0];

                }
                if (strList[1] != "")
                {
                    hdUnitEmpValue.Value = strList[1];
                }
                if (strList[2] != "")
                {
                    hdStyleValue.Value = strList[2];
                    spStyle1.Checked = (hdStyleValue.Value == "0" ? true : false);
                    spStyle2.Checked = (hdStyleValue.Value == "1" ? true : false);
                }
                if (strList[3] != "")
                {
                    // Segment 3 is stored in the position field or the standard field according to
                    // segment 0, so GetDataSources parses it in the matching branch. For any other
                    // type it is not stored.
                    if (strList[0] == "0")
                    {
                        hdPositionCompetencyIdAndMatch.Value = strList[3];
                    }
                    else if (strList[0] == "1")
                    {
                        hdStandardCompetencyIdAndMatch.Value = strList[3];
                    }

                }
                if (strList[4] != "")
                {
                    // Only the first two ';' parts are used: the text shown and the id value.
                    string[] posiNames = strList[4].Split(';');
                    txtPositionName.Text = posiNames[0];
                    hdPositionId.Value = posiNames[1];
                }
                if (strList[5] != "")
                {
                    string[] orgNames = strList[5].Split(';');
                    txtUnitName.Text = orgNames[0];
                    hdUnitIds.Value = orgNames[1];
                }
                if (strList[6] != "")
                {
                    string[] empNames = strList[6].Split(';');
                    txtEmployeeName.Text = empNames[0];
                    hdEmployeeIds.Value = empNames[1];
                }
            }
        }

        /// <summary>
        /// HeaderText, FieldText, CellTypes and ColsWidth are parallel '|' lists describing the
        /// same six columns, so a column added to one must be added to all.
        /// </summary>
        private void Init_Spread()
        {
            KDSpread1.ExtentX = 2;
            KDSpread1.ExtentY = 86;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";

            KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";
            this.KDSpread1.ScrollDisplay = 2;
            // The resource supplies four translated labels, and the two key columns are appended
            // untranslated to make six headers.
            this.KDSpread1.HeaderText = HRResource.GetResource("指标类型|素质指标|级别|比较方式", "009039048181") + "|ID|CompetencyID";
            this.KDSpread1.FieldText = "CategoryName|Content|LevelName|CompareMethod|ID|CompetencyID";
            // CompareMethod=ComboBox makes that column a combo box, whose options are set by
            // Init_DDLCompare through ComboBoxDataSource_Str.
            this.KDSpread1.CellTypes = "CategoryName|Content|LevelName|CompareMethod=ComboBox|ID|CompetencyID";
            this.KDSpread1.ColsWidth = "16|16|6|8|5|5";
            // The combo options are set before the rows are bound, so the CompareMethod values 0
            // to 6 have labels to show.
            Init_DDLCompare();
            KDSpread1.DataSource = GetDataSources();
        }

        /// <summary>
        /// Also resets FieldText and CellTypes so that the fifth column names the key the saved ids
        /// refer to: ID for type "0", CompetencyStandardID for type "1". When neither branch
        /// returns, the result is a new DataTable with no columns.
        /// </summary>
        private DataTable GetDataSources()
        {
            string[] propArray;
            string[] iconArray;
            string[] mopArray;

            DataTable dt = new DataTable();

            //先处理岗位的状态并返回ID和比较方式
            if (this.hdCmpTypeValue.Value == "0")
            {
                KDSpread1.FieldText = "CategoryName|Content|LevelName|CompareMethod|ID|CompetencyID";
                KDSpread1.CellTypes = "CategoryName|Content|LevelName|CompareMethod=ComboBox|ID|CompetencyID";
                // With no saved list, the position's competencies are shown with the compare
                // methods they were loaded with. With no position either, control falls through
                // and ends with the empty table.
                if (hdPositionCompetencyIdAndMatch.Value == "")
                {
                    if (hdPositionId.Value != "")
                    {
                        dt = PositionCompetency.List(new Guid(hdPositionId.Value));
                        return dt;
                    }
                }
                else
                {
                    if (hdPositionCompetencyIdAndMatch.Value != "")
                    {
                        // Example: "a,b|1,3" gives iconArray {a,b} and mopArray {1,3}, so the row
                        // with ID a gets method 1 and row b gets 3. The method list needs at least
                        // as many entries as the id list.
                        propArray = hdPositionCompetencyIdAndMatch.Value.Split('|');
                        iconArray = propArray[0].Split(',');
                        mopArray = propArray[1].Split(',');
                        if (iconArray.Length > 0 && mopArray.Length > 0)
                        {
                            dt = PositionCompetency.List(new Guid(this.hdPositionId.Value));

                            for (int i = 0; i < iconArray.Length; i++)
                            {
                                // Only the first matching row is updated, and ids that match no
                                // row are skipped.
                                string exp = "ID = '" + iconArray[i] + "'";
                                DataRow[] arr = dt.Select(exp);
                                if (arr.Length > 0)
                                {
                                    // An empty method entry becomes 0, the blank option in the
                                    // combo.
                                    arr[0]["CompareMethod"] = int.Parse(mopArray[i] == "" ? "0" : mopArray[i]);
                                }
                            }
                            return dt;

                        }
                        else
                        {
                            return dt;
                        }
                    }
                }



            }

            //如果是按素质标准体系
            if (this.hdCmpTypeValue.Value == "1")
            {
                KDSpread1.FieldText = "CategoryName|Content|LevelName|CompareMethod|CompetencyStandardID|CompetencyID";
                KDSpread1.CellTypes = "CategoryName|Content|LevelName|CompareMethod=ComboBox|CompetencyStandardID|CompetencyID";
                // Type "1" with no saved list shows an empty grid.
                if (this.hdStandardCompetencyIdAndMatch.Value == "")
                {
                    return dt;
                }

                //取得个素质体系的id和比较方式
                //先按|拆分
                propArray = hdStandardCompetencyIdAndMatch.Value.Split('|');
                //按,在拆分1
                iconArray = propArray[0].Split(',');
                //按，拆分2
                mopArray = propArray[1].Split(',');
                if (iconArray.Length > 0 && mopArray.Length > 0)
                {
                    //拼接含“，”的字符串，只接受合法的ID
                    string idArray = "";
                    // Only ids that parse as a Guid are passed on, rewritten in Guid's default
                    // format, quoted and comma-joined. For example, two valid ids become
                    // 'g1','g2'.
                    foreach (string id in iconArray)
                    {
                        Guid parsedId;
                        if (Guid.TryParse(id, out parsedId))
                        {
                            if (idArray != "")
                                idArray += ",";
                            idArray += "'" + parsedId.ToString() + "'";
                        }
                    }
                    // When no id parses, "''" is passed so that GetList never receives an empty
                    // list.
                    if (idArray == "")
                        idArray = "''";
                    dt = Competency.GetList(idArray);
                    // Pairs each id with the method at the same index, as in the type "0" branch.
                    for (int i = 0; i < iconArray.Length; i++)
                    {
                        string exp = "CompetencyStandardID = '" + iconArray[i] + "'";
                        DataRow[] arr = dt.Select(exp);
                        if (arr.Length > 0)
                        {
                            arr[0]["CompareMethod"] = int.Parse(mopArray[i] == "" ? "0" : mopArray[i]);
                        }
                    }
                    return dt;
                }
                else
                {
                    return dt;
                }




            }
            //返回空的datatable
            return dt;
        }
        /// <summary>
        /// Builds seven options with values 0 to 6: blank, =, &gt;, &gt;=, &lt;, &lt;=, &lt;&gt;.
        /// These numbers are what the CompareMethod column holds and what the saved method lists
        /// store. The table is turned into XML and bound to the CompareMethod column through the
        /// "CompareMethod=" prefix.
        /// </summary>
        private void Init_DDLCompare()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("Value");
            DataRow dr = dt.NewRow();
            dr["Name"] = "";
            dr["Value"] = "0";

            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["Name"] = "=";
            dr["Value"] = "1";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Name"] = ">";
            dr["Value"] = "2";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Name"] = ">=";
            dr["Value"] = "3";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Name"] = "<";
            dr["Value"] = "4";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Name"] = "<=";
            dr["Value"] = "5";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Name"] = "<>";
            dr["Value"] = "6";
            dt.Rows.Add(dr);


            string xml = KDSpread.GetXMLByComboxData(dt, "Name", "Value");
            KDSpread1.ComboBoxDataSource_Str = "CompareMethod=" + xml;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the Load and control event handlers before base.OnInit runs.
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
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.spStyle1.CheckedChanged += new EventHandler(rbtChangeChecked1);
            this.spStyle2.CheckedChanged += new EventHandler(rbtChangeChecked2);


        }

        /// <summary>
        /// Stores style "1" and the current scheme id in Session, then emits script that reloads
        /// the parent window. On that reload's first load, Page_Load applies the stored style after
        /// the scheme has been loaded.
        /// </summary>
        private void rbtChangeChecked2(object sender, EventArgs e)
        {
            Session["SelectedShowCompetentcyMatchType"] = "1";
            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                Session["selectedSchema"] = Request["SchemaId"];
            }
            ltscript.Text = "parent.self.location = parent.self.location";
        }

        /// <summary>
        /// Same as rbtChangeChecked2 but stores style "0".
        /// </summary>
        private void rbtChangeChecked1(object sender, EventArgs e)
        {
            Session["SelectedShowCompetentcyMatchType"] = "0";
            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                Session["selectedSchema"] = Request["SchemaId"];
            }
            ltscript.Text = "parent.self.location = parent.self.location";
        }

        #endregion

        /// <summary>
        /// Uses the hidden-field values posted with this request, without rereading the scheme or
        /// the permissions.
        /// </summary>
        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            KDSpread1.DataSource = GetDataSources();
        }

    }
}
