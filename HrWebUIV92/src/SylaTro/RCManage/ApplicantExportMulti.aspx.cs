/*
 * Builds a downloadable applicant template from a selection posted back by the client. On first
 * load the grid is bound to an empty five-column table. The export click reads the hidden field
 * and fills two tables from it: one rebinds the grid so the selection stays visible, the other
 * feeds the ledger. The ledger's columns are four fixed applicant columns followed by the
 * exportable fields of the table named by the tableId request value. The handler ends by emitting
 * either the client export call or an alert.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace SylaTro.RCManage
{
    public class ApplicantExportMulti : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbnExport;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdData;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ApplicantExportMulti));
            MyBanner1.text = HRResource.GetResource("应聘人员多行表导入", "009039050567");
            if (!IsPostBack)
            {
                // Only on the first request, the grid gets the empty five-column table and the
                // ledger gets an empty table with blank headers, so nothing can export until the
                // button is used.
                Init_Spread(this.GetDataSources());
                myLedger.DataSource = new DataTable();
                myLedger.HeaderText = "";
                myLedger.FieldText = "";
            }
        }

        private void Init_Spread(DataTable dt)
        {
            this.KDSpread1.ExtentX = 1;
            this.KDSpread1.ExtentY = 18;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "95%";
            this.KDSpread1.RowHeight = 18;
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = false;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = false;

            this.KDSpread1.CtrlID = "KDSpread1";

            this.KDSpread1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("ApplicantID|应聘人|应聘职位|应聘组织单元|应聘组织单元(全名称)", "009039050568");
            // FieldText, CellTypes and ColsWidth line up by position with the columns from
            // GetDataSources; the zero width keeps ApplicantID in the grid data but out of view.
            this.KDSpread1.FieldText = "ApplicantID|ApplicantName|PositionName|UnitName|UnitFullName";
            this.KDSpread1.CellTypes = "ApplicantID|ApplicantName|PositionName|UnitName|UnitFullName";

            this.KDSpread1.ColsWidth = "0|10|15|15|30";
            this.KDSpread1.DataSource = dt;
        }

        /// <summary>
        /// These column names must match FieldText in Init_Spread and the keys written in
        /// lbnExport_Click; every column holds strings.
        /// </summary>
        private DataTable GetDataSources()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ApplicantID", typeof(string));
            dt.Columns.Add("ApplicantName", typeof(string));
            dt.Columns.Add("PositionName", typeof(string));
            dt.Columns.Add("UnitName", typeof(string));
            dt.Columns.Add("UnitFullName", typeof(string));
            return dt;
        }

        private void lbnExport_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtDetailed = this.GetDataSources();
                DataTable dt = new DataTable();
                dt.Columns.Add(HRResource.GetResource("应聘人", "009039047182"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘职位", "009039046242"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘组织单元", "009039046424"), typeof(string));
                dt.Columns.Add(HRResource.GetResource("应聘组织单元（全名称）", "009039046425"), typeof(string));
                // If tableId is missing or not a GUID, the Guid constructor throws and the catch
                // below turns the message into an alert.
                string TableID = this.Request["tableId"];
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table objHRTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(new System.Guid(TableID));

                string HeaderText = HRResource.GetResource("应聘人", "009039047182") + "|" + HRResource.GetResource("应聘职位", "009039046242") + "|" + HRResource.GetResource("应聘组织单元", "009039046424") + "|" + HRResource.GetResource("应聘组织单元（全名称）", "009039046425") + "|";
                // Both strings keep a trailing separator so that field entries can be appended;
                // the last '|' is cut off when they are assigned to the ledger.
                string ColsWidth = "80|100|100|150|";
                TableFieldCollection Fields = objHRTable.Fields;
                foreach (TableField field in Fields)
                {
                    // GUID and bit fields are left out. Each kept field adds a column, a header
                    // and a width of 20 per character of its name, so a six-character name gives
                    // 120.
                    if (field.DataType != SqlDbType.UniqueIdentifier && field.DataType != SqlDbType.Bit)
                    {
                        dt.Columns.Add(field.Name, typeof(string));
                        HeaderText += field.Name;
                        HeaderText += "|";
                        ColsWidth += (field.Name.Length * 20).ToString();
                        ColsWidth += "|";
                    }
                }

                if (hdData.Value != null && hdData.Value.Length != 0)
                {
                    // Groups are split on '|' and values on '^', in the order ID, name, position,
                    // unit, full unit name. For 'id1^Ann^Clerk^Sales^HQ/Sales' one grid row and
                    // one ledger row are added.
                    string[] strGroups = hdData.Value.Split('|');
                    foreach (string strgroup in strGroups)
                    {
                        string[] strValues = strgroup.Split('^');

                        DataRow drDetailed = dtDetailed.NewRow();
                        drDetailed["ApplicantID"] = strValues[0];
                        drDetailed["ApplicantName"] = strValues[1];
                        drDetailed["PositionName"] = strValues[2];
                        drDetailed["UnitName"] = strValues[3];
                        drDetailed["UnitFullName"] = strValues[4];
                        dtDetailed.Rows.Add(drDetailed);

                        // The ledger row drops the ID and fills only the four fixed columns; the
                        // appended field columns stay empty.
                        DataRow dr = dt.NewRow();
                        dr[0] = strValues[1];
                        dr[1] = strValues[2];
                        dr[2] = strValues[3];
                        dr[3] = strValues[4];
                        dt.Rows.Add(dr);
                    }
                }
                this.Init_Spread(dtDetailed);
                myLedger.DataSource = dt;
                myLedger.ShowOrder = true;
                myLedger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("应聘简历多行表导入模板", "009039050569");
                myLedger.HeaderText = HeaderText;
                // FieldText reuses the header captions because the ledger table's column names are
                // those captions for the fixed columns and the raw field names for the rest; only
                // HeaderText keeps its trailing '|'.
                myLedger.FieldText = HeaderText.Substring(0, HeaderText.Length - 1);
                myLedger.ItemWidthText = ColsWidth.Substring(0, ColsWidth.Length - 1);
                ltscript.Text = "iLdgExportData();";
            }
            catch (Exception ex)
            {
                // A bad tableId or a group with fewer than five '^' parts ends here, before the
                // grid or ledger are reconfigured.
                ltscript.Text = "alert('" + this.EscapeString(ex.Message) + "');";
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //

            InitializeComponent();
            // InitializeComponent runs before base.OnInit so the click and Load handlers are
            // attached before the load stage fires.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbnExport.Click += new System.EventHandler(this.lbnExport_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
