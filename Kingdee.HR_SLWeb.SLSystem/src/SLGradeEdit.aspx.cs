/*
 * Shows an editable grid of grade and salary-setting records. Page_Load checks the user's
 * permission and reads the schema id and the schema session's SQL pieces into the page fields.
 * InitData then reads those fields to set up KDSpread1, and GetDataSources fetches the rows
 * through SLGradeModify. The grid's headers, fields, cell types and widths are pipe-delimited
 * lists, and the three columns appended at the end must keep the same positions in every list.
 */
using System;
using System.Text;
using System.Xml;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR_SLBF;
using System.Data;
using Kingdee.HR.Base;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// 功能描述：修订定级定薪
    /// </summary>
    public class SLGradeEdit : KDBasePage
    {
        /// <summary>
        /// Receives client script; InitData puts an alert-and-close script here when loading the
        /// data fails.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDSpread KDSpread1;

        #region 一有用的属性
        /// <summary>
        /// The five SQL fields and the schema content start empty and stay empty if the schema
        /// session cannot be read.
        /// </summary>
        string _sqlSelect = "";
        string _sqlWhere = "";
        string _sqlOrder = "";
        string _sqlWhereAdvance = "";
        string _sqlStatistic = "";
        string _SchemaContent = "";

        protected Guid slnID;
        public Guid SlnID
        {
            get { return slnID; }
            set { slnID = value; }
        }

        /// <summary>
        /// Comma-separated, 1-based positions of the grid columns flagged as locked, built in
        /// InitData.
        /// </summary>
        protected string _lockCols = "";

        #endregion

        #region 事件

        /// <summary>
        /// 页加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(SLGradeEdit));
            this.MyBanner1.text = HRResource.GetResource("修订薪酬定级数据", "009024037369");//修订薪酬定级数据
            int iLogID = SystemManager.K3Log.LogStart(this);

            //检查权限
            Guid permissionItemID = new Guid("7cbe815c-18f7-46a7-a816-8bed363ac3b2");

                // The permission check runs on every request, postbacks included, before the grid
                // is loaded.
                if (!WebUtils.ValidatePermission(permissionItemID))
                {
                    //您没有操作此项功能的权限或者范围，发送到错误页面
                    String strErr = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    strErr += Server.UrlEncode(Resources["501935"]);
                    Response.Redirect(strErr);
                    return;
                }

                #region 方案SQL
                // A missing or empty SchemaId gives Guid.Empty; a value that is not a GUID makes
                // the Guid constructor throw.
                if (Request.QueryString["SchemaId"] != null && Request.QueryString["SchemaId"] != "")
                {
                    slnID = new Guid(Request.QueryString["SchemaId"].Trim());
                }
                else
                {
                    slnID = System.Guid.Empty;
                }
                SchemaSession schemaSession;
                // Any failure while reading the schema session leaves the SQL fields at "", so the
                // grid is built from empty SQL parts.
                try
                {
                    schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                    _sqlSelect = schemaSession.SqlSelect;
                    _sqlWhere = schemaSession.SqlWhere;
                    _sqlOrder = schemaSession.SqlOrder;
                    _sqlWhereAdvance = schemaSession.SqlWhereAdvance;
                    _sqlStatistic = schemaSession.SqlStatistic;
                    XmlNode xnContent = schemaSession.SchemaContent;
                    _SchemaContent = xnContent.InnerText.ToString();
                }
                catch
                {}
                #endregion

            // The user's permission ranges for the same permission item are passed down to the
            // data query.
            string[] userRangeByType = WebUtils.GetUserPermissionRanges(permissionItemID);
            InitData(userRangeByType);
            SystemManager.K3Log.LogEnd(iLogID, 0);
        }
        #endregion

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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 方法

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData(string[] rangs )
        {
            #region 函数局部变量
            DataTable dtRet = new DataTable();
            #endregion
            #region 设置表格基本属性
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;
            KDSpread1.CtrlID = "KDSpread1";
            KDSpread1.ExtentX = 15;
            KDSpread1.ExtentY = 70;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "95%";
            #endregion
            #region 局部变量
            string sCellTypes;
            SLGradeModify oSLGradeModify = new SLGradeModify();
            #endregion
            // Tabs are stripped from the field itself, so both the column query here and the data
            // query in GetDataSources receive the cleaned text.
            _sqlWhereAdvance = _sqlWhereAdvance.Replace("\t", "");
            string[] arr = oSLGradeModify.getKDSpreadPropStr(Request["type"], _sqlSelect, _sqlWhereAdvance);
            KDSpread1.HeaderText = arr[0] + HRResource.GetResource("|定级|定薪|选择", "009024037391");
            KDSpread1.FieldText = arr[1] + "|FDefGradeState|FDefValueState|Fchecked";
            // One "N" is added so the lock list covers an appended column; each entry containing
            // "Y" marks a locked column.
            arr[3] = arr[3] + "|N";
            string[] lockedCol = arr[3].Split('|');
            StringBuilder lockColList = new StringBuilder();
            for (int i = 0; i < lockedCol.Length; i++)
            {
                if (lockedCol[i].IndexOf("Y") >= 0)
                {
                    // Positions are 1-based. For example, "N|Y|N" becomes "N|Y|N|N", only index 1
                    // matches, and "2," is appended.
                    int j = i + 1;
                    lockColList.Append(j.ToString());
                    lockColList.Append(",");
                }
            }
            // Drops the trailing comma, so the example gives "2"; with no locked columns the
            // result is "".
            _lockCols = lockColList.Length > 0 ? lockColList.Remove(lockColList.Length - 1, 1).ToString() : "";
            // Sends the full field list, appended columns included, to the client as a script
            // variable.
            Response.Write("<script language=javascript>var KDspreadFieldText = '" + KDSpread1.FieldText + "'</script>");//解决了当调薪添加多列数据后查询报错的问题
            // Must line up with FieldText: two int state columns and a checkbox column for
            // Fchecked.
            sCellTypes = arr[1] + "|FDefGradeState=int|FDefValueState=int|Fchecked=CheckBox";
            // The two state columns get width 0 and the checkbox gets 10, matching the order in
            // HeaderText and FieldText.
            KDSpread1.ColsWidth = arr[2] + "|0|0|10";//添加了序列号之后需要多添加一个列

            #region 重新绑定数据
            // If the query throws, dtRet keeps the empty table created above, so an empty grid is
            // still bound under the alert. Only a null result from GetDataSources skips binding.
            try
            {
                dtRet = GetDataSources(rangs);
            }
            catch
            {
                ltscript.Text = "alert('" + HRResource.GetResource("方案设置有误，请重新设置方案！", "009024037322") + "');window.close();";
            }
            if (dtRet != null)
            {
                KDSpread1.DataSource = dtRet;
                sCellTypes = SLBFBase.ReplaceSpreadDateType(dtRet, sCellTypes);
                KDSpread1.CellTypes = sCellTypes;
            }
            #endregion
        }

        /// <summary>
        /// 按类获取绑定数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataSources(string[] rangs)
        {
            DataTable dtRet;
            SLGradeModify oSLGradeModify = new SLGradeModify();
            // Uses the fields filled in Page_Load, so it depends on Page_Load having run first.
            dtRet = oSLGradeModify.GetKDSpreadDataA(_sqlSelect, _sqlWhere, _sqlOrder, _sqlWhereAdvance, rangs);
            if (dtRet != null)
            {
                // A DataColumn with no type set is a string column; it holds the grid's selection
                // value named in FieldText.
                DataColumn dc = new DataColumn();
                dc.ColumnName = "Fchecked";
                dtRet.Columns.Add(dc);
            }
            return dtRet;
        }

        /// <summary>
        /// 查找列数据中包含lock的索引
        /// </summary>
        /// <param name="dtRet"></param>
        private void remarkLockColumn(DataTable dtRet)
        {
            // Keeps the last column whose name contains the text; with no match it stays 0, which
            // looks the same as a match in column 0.
            int index = 0;
            for (int j = 0; j < dtRet.Columns.Count; j++)
            {
                String column = dtRet.Columns[j].ColumnName;
                if (column.ToLower().IndexOf("hr_pl_defgrade") >= 0)
                {
                    index = j;
                }
            }
            this.Page.Response.Write("<script language=javascript>var lockColumn=" + index + ";</script>");
        }

        #endregion
    }

    
}
