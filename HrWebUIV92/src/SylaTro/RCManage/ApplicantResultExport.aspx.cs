/*
 * Builds an interview-results export template from data the client posts in a hidden field and
 * hands it to a print ledger for export. Page load sets the banner, caches a permission code in
 * view state on first load, binds a two-column spread to one blank row, and resets the ledger to
 * an empty table. The export click rebuilds the ledger table with nine fixed applicant columns,
 * nine more per interview round found in the posted data, and twenty-one trailing applicant
 * columns, then emits client script. Because Load runs before the click handler, the reset never
 * overwrites the export data.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Operator;
using WebUtils = Kingdee.ERP.HRMS.WebUI.WebUtils;
using HRResource = Kingdee.ERP.HRMS.Common.HRResource;
using OperatorType = Kingdee.ERP.HRMS.BusinessFacade.OperatorSystem.OperatorType;
using Kingdee.HR.Base;
namespace SylaTro.RCManage
{
    public class ApplicantResultExport : Kingdee.HR.Base.KDBasePage
    {
        #region 控件声明
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbExport;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hbData;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgPosition;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        #endregion
		
        #region web 窗体设计器生成的代码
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
            this.lbExport.Click += new System.EventHandler(this.lbExport_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 属性
        protected string RangesCode
        {
            get
            {
                // Returns an empty string until the first load has stored a code; ViewState keeps
                // it across postbacks.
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

        #region 事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ApplicantResultExport));
            MyBanner1.text = HRResource.GetResource("应聘职位及面试人列表", "009039046640");
            if (!IsPostBack)
            {
                // Computed only on the first request from a single fixed GUID; later postbacks
                // read it back from view state.
                RangesCode = WebUtils.GetPermissionCode(new Guid[] { new Guid("a6cb5b0a-6d08-47ea-88fb-a2c9724ce32d") });
            }

            Init_Spread();
            // An empty table and empty header and field texts leave the ledger blank on ordinary
            // loads; lbExport_Click replaces all three when exporting.
            this.myLedger.DataSource = new DataTable();
            this.myLedger.HeaderText = "";
            this.myLedger.FieldText = "";
        }
        /// <summary>
        /// 初始化报表
        /// </summary>
        private void Init_Spread()
        {
            this.KDSpread1.ExtentX = 7;
            this.KDSpread1.ExtentY = 60;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1";
            // The localized header holds two names separated by '|', matching the two field names
            // and two widths below in order.
            this.KDSpread1.HeaderText = HRResource.GetResource("应聘职位|应聘组织单元全名称", "009039046641");
            this.KDSpread1.FieldText = "ApplicantPosition|ApplicantUnit";
            this.KDSpread1.CellTypes = "ApplicantPosition|ApplicantUnit";
            this.KDSpread1.ColsWidth = "15|20";
            this.KDSpread1.DataSource = GetDataSource();
        }
        /// <summary>
        /// 报表数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            // One row of empty strings gives the spread a single blank row under its two headers.
            DataTable dt = new DataTable();
            dt.Columns.Add("ApplicantPosition");
            dt.Columns.Add("ApplicantUnit");
            DataRow dr = dt.NewRow();
            dr["ApplicantPosition"] = "";
            dr["ApplicantUnit"] = "";
            dt.Rows.Add(dr);
            return dt;

        }
        /// <summary>
        /// 集中输出面试情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(HRResource.GetResource("应聘人编号", "009039046386"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘人姓名", "009039046629"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘职位", "009039046626"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘组织单元（全名称）", "009039046627"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("性别", "009039046239"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("年龄", "009039046240"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("最高学历", "009039046642"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("招聘渠道", "009039046372"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("简历收集时间", "009039046643"), typeof(string));
                int uFixedNum = 2;//固定列数
                int sFixedNum = 3;
                int uFixedRows = 9;//固定行数
                int sFixedRows = 9;//固定行数
                // Rows are '|'-separated and fields within a row '^'-separated. Split always
                // returns at least one element, so strData is never empty and the length check
                // below always passes.
                string[] strData = this.hbData.Value.Split('|'); //每行数据
                //获取动态已固定的列数
                int colNum = strData[0].Split('^').Length;
                // Each row has 2 fixed fields (position and unit) followed by 3 fields per round;
                // 8 fields give (8 - 2) / 3 = 2 rounds. Integer division drops a partial trio, and
                // fewer than 2 fields give 0 rounds.
                int addedNum = (colNum - uFixedNum) / sFixedNum;//已有的动态列数
                for (int i = 1; i <= addedNum; i++)
                {
                    // Each round adds nine columns in this order: time, interviewer, interviewer
                    // unit, interviewer position, written score, interview score, grade, comment
                    // and pass status.
                    dt.Columns.Add(string.Format(HRResource.GetResource("第{0}次面试时间", "009039046644"), i.ToString()), typeof(string));
                    dt.Columns.Add(string.Format(HRResource.GetResource("面试人{0}", "009039046632"), i.ToString()), typeof(string));
                    dt.Columns.Add(string.Format(HRResource.GetResource("面试人{0}组织单元全名称", "009039046634"), i.ToString()), typeof(string));
                    dt.Columns.Add(string.Format(HRResource.GetResource("面试人{0}职位", "009039046633"), i.ToString()), typeof(string));
                    dt.Columns.Add(string.Format(HRResource.GetResource("笔试成绩{0}", "009039046645"), i.ToString()), typeof(string));
                    dt.Columns.Add(string.Format(HRResource.GetResource("面试成绩{0}", "009039046646"), i.ToString()), typeof(string));
                    dt.Columns.Add(string.Format(HRResource.GetResource("评价等级{0}", "009039046647"), i.ToString()), typeof(string));
                    dt.Columns.Add(string.Format(HRResource.GetResource("综合评语{0}", "009039046648"), i.ToString()), typeof(string));
                    dt.Columns.Add(string.Format(HRResource.GetResource("通过情况{0}", "009039046649"), i.ToString()), typeof(string));
                }
                if (strData.Length > 0)
                {
                    for (int j = 0; j < strData.Length; j++)
                    {
                        // rowCounts is the column count so far, 9 + 9 per round (27 for 2 rounds),
                        // so each array matches the table; Rows.Add throws if an array is longer
                        // than the columns.
                        int rowCounts = uFixedRows + addedNum * sFixedRows;
                        string[] rowData = new string[rowCounts];
                        string[] columns = strData[j].Split('^');

                        // Of the nine fixed slots only 2 and 3 (position and unit) come from the
                        // posted fields; the rest are blank strings.
                        rowData.SetValue("", 0);
                        rowData.SetValue("", 1);
                        rowData.SetValue(columns[0], 2);
                        rowData.SetValue(columns[1], 3);
                        rowData.SetValue("", 4);
                        rowData.SetValue("", 5);
                        rowData.SetValue("", 6);
                        rowData.SetValue("", 7);
                        rowData.SetValue("", 8);
                        for (int m = 1; m <= addedNum; m++)
                        {
                            // i points at the round's trio in the posted fields and k at the
                            // round's first column. For round 2, i = 1 * 3 + 2 = 5 and k = 1 * 9 +
                            // 9 = 18, so column 19 (interviewer) gets field 7, column 20
                            // (interviewer unit) field 5 and column 21 (interviewer position)
                            // field 6.
                            int i = (m - 1) * sFixedNum + uFixedNum;//实际取值的index＋固定列数
                            int k = (m - 1) * sFixedRows + uFixedRows;
                            // The time, score, grade, comment and pass columns of each round stay
                            // blank.
                            rowData.SetValue("", k);
                            rowData.SetValue(columns[i + 2], k + 1);
                            rowData.SetValue(columns[i], k + 2);
                            rowData.SetValue(columns[i + 1], k + 3);
                            rowData.SetValue("", k + 4);
                            rowData.SetValue("", k + 5);
                            rowData.SetValue("", k + 6);
                            rowData.SetValue("", k + 7);
                            rowData.SetValue("", k + 8);
                        }
                        // Rows are added before the trailing columns exist, so those 21 columns
                        // hold no value in any row.
                        dt.Rows.Add(rowData);
                    }
                }
                // These columns come after all round columns, so their positions shift with the
                // round count.
                dt.Columns.Add(HRResource.GetResource("录用情况", "009039046650"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("身份证号码", "009039046351"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("体重", "009039046391"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("身高", "009039046392"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("移动电话", "009039046433"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("公司电话", "009039046376"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("家庭电话", "009039046434"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("联系地址", "009039046359"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("EMail", "009039046435"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("居住详细地址", "009039046394"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("籍贯", "009039046313"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("出生地", "009039046314"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("邮政编码", "009039046315"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("入司前连续工作时间", "009039046418"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("人事档案所在地", "009039046395"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("原职业类别", "009039046379"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("现从事专业", "009039046323"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘原因", "009039046397"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("专长", "009039046398"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("兴趣爱好", "009039046631"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("其它可从事的工作", "009039046387"), typeof(string));
                this.myLedger.DataSource = dt;
                string columnsText = "";
                string widthText = "";
                for (int n = 0; n < dt.Columns.Count; n++)
                {
                    columnsText += dt.Columns[n].ColumnName;
                    columnsText += "|";
                    // Width is 20 per character of the localized name; a four-character header
                    // gets 80.
                    widthText += (dt.Columns[n].ColumnName.Length * 20).ToString();
                    widthText += "|";
                }
                this.myLedger.ShowOrder = true;
                this.myLedger.Tag = HRResource.GetResource("面试信息导入模板", "009039046651");
                this.myLedger.HeaderText = columnsText;
                // Header text keeps its trailing '|' while field and width texts drop theirs with
                // Substring; with at least nine columns neither string is empty here.
                this.myLedger.FieldText = columnsText.Substring(0, columnsText.Length - 1);
                this.myLedger.ItemWidthText = widthText.Substring(0, widthText.Length - 1);
                // Renders a call to ReLoadClientData and then iLdgExportData on the returned page.
                this.ltscript.Text = "ReLoadClientData();iLdgExportData();";
            }
            catch (Exception ex)
            {
                // Any failure while building the table, such as a row with fewer fields than the
                // first, is reported with the exception message in a browser alert instead of the
                // export script.
                this.ltscript.Text = "alert('" + ex.Message + "');";
            }
        }
        #endregion
    }
}
