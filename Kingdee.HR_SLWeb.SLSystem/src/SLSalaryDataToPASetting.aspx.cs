/*
 * Shows a grid for choosing which salary items apply to each employee, limited to the units the
 * current user may see. Page_Load checks the operation permission on the first request and builds
 * a SQL fragment from the user's permitted unit-code prefixes. It then copies the SQL pieces of
 * the schema session chosen by the "Type" request value into the fields, and InitData passes them,
 * with that fragment, to SLDataToPA. InitData lays out six fixed employee columns, then one
 * checkbox column per salary item from getHeadandField, and binds the result to KDSpread1. The
 * fields must be filled before InitData runs, and this happens on every load, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BMSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR_SLBF;
using Kingdee.HR.Base;

namespace Kingdee.HR_SLWeb.SLSystem
{
    public class SLSalaryDataToPASetting : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDSpread KDSpread1;

        /// <summary>
        /// These query fragments start empty and are set only from the schema session in Page_Load;
        /// if that lookup throws, they stay empty and are still passed to the data query.
        /// </summary>
        private string _sqlSelect = "";
        private string _sqlWhere = "";
        private string _sqlOrder = "";
        private string _sqlWhereAdvance = "";
        private string _sqlStatistic = "";

        private string _SchemaContent = "";

        protected string SaveSuccess
        {
            get
            {
                return HRResource.GetResource("个", "009024037224");
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SLSalaryDataToPASetting));
            // 在此处放置用户代码以初始化页面
            this.MyBanner1.text = HRResource.GetResource("薪酬数据应用设定", "009024037614");

            int handle = SystemManager.K3Log.LogStart(this);

            // The same operation id drives both the permission check and the lookup of the user's
            // permitted ranges below.
            System.Guid GuidOperating = new Guid("19e7f608-16b9-48fc-b10b-38852e97a96f");
            // The permission check runs only on the first request; postbacks go straight on to
            // building the range filter.
            if (IsPostBack == false)
            {
                if (WebUtils.ValidatePermission(GuidOperating) == false)
                {
                    String strErrorRUL = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    strErrorRUL = strErrorRUL + Server.UrlEncode(Resources["501935"]);
                    Response.Redirect(strErrorRUL);
                    return;
                }
            }
            // Each permitted code becomes a prefix match on the employee unit code, joined with
            // OR. For example, codes "01" and "0203" give " AND ( ( EM.EmUnitCode Like '01%')  OR
            // ( EM.EmUnitCode Like '0203%') )". With no codes the filter becomes " AND (1=2)",
            // which matches no rows.
            string[] strPermissionIDs = WebUtils.GetUserPermissionRanges(GuidOperating);
            string strUserRanges = "";
            for (int i = 0; i < strPermissionIDs.Length; i++)
            {
                if (i == 0)
                    strUserRanges = " AND (";
                else
                    strUserRanges += " OR ";
                strUserRanges += " ( EM.EmUnitCode Like '" + strPermissionIDs[i] + "%') ";
            }
            if (strUserRanges != "")
                strUserRanges += ")";
            else
                strUserRanges = " AND (1=2)";
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            try
            {
                // The session is picked by the "Type" request value. Any exception here is
                // swallowed, so the page still loads with whatever fragments were set before the
                // failure.
                SchemaSession oSchemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                _sqlSelect = oSchemaSession.SqlSelect;
                _sqlWhere = oSchemaSession.SqlWhere;
                _sqlOrder = oSchemaSession.SqlOrder;
                _sqlWhereAdvance = oSchemaSession.SqlWhereAdvance;
                _sqlStatistic = oSchemaSession.SqlStatistic;
                _SchemaContent = oSchemaSession.SchemaContent.InnerText.ToString();
            }
            catch
            {
            }
            // The grid is rebuilt and rebound on every load, not only the first one.
            InitData(strUserRanges);

            SystemManager.K3Log.LogEnd(handle, 0);
        }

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

        /// <summary>
        /// sqlCode is the permission filter built in Page_Load. The four pipe-separated column
        /// strings (headers, fields, cell types, widths) must stay in the same order and have the
        /// same count, because the grid pairs them by position.
        /// </summary>
        private void InitData(string sqlCode)
        {
            #region  电子表格属性设置
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.AllowSort = true; //true时会出现排序功能 但是进行排序后在保存就会出异常
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.ExtentX = 13;
            this.KDSpread1.ExtentY = 66;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "95%";
            this.KDSpread1.CtrlID = "KDSpread1";
            #endregion

            #region 生成电子表格DataTable
            DataTable myShow = new DataTable();

            SLDataToPA oSLDataToPA = new SLDataToPA();
            string sHead = string.Empty;
            string sField = string.Empty;
            string sCellType = string.Empty;
            string sWidth = string.Empty;

            // This runs first, ahead of the data query and the item lookup in getHeadandField.
            oSLDataToPA.CheckSLItem();// 薪酬核算项目切换到基础部分

            myShow = oSLDataToPA.GetSLPABaseSettingData(_sqlSelect, _sqlWhere,
                _sqlOrder, _sqlWhereAdvance, sqlCode);
            getHeadandField(ref sHead, ref sField, ref sCellType, ref sWidth);




            // An empty field list means there are no salary items, so only the six fixed columns
            // are shown. EM_ID gets width 0.
            if (sField.Trim().Length == 0)
            {
                this.KDSpread1.HeaderText = HRResource.GetResource("EM_ID|代码|姓名|职位|职务|组织单元|", "009024037624");

                this.KDSpread1.FieldText = "EM_ID|Code|Name|PositionName|JobName|UnitName";

                this.KDSpread1.CellTypes = "EM_ID|Code|Name|PositionName|JobName|UnitName";

                this.KDSpread1.ColsWidth = "0|10|10|20|15|15";
            }
            else
            {
                // The fixed header resource already ends in "|", so the item headers are appended
                // directly. The other three strings add the separator themselves. For one item
                // with field F1, FieldText ends "UnitName|F1", CellTypes ends
                // "UnitName|F1=CheckBox", and ColsWidth is "0|10|10|20|15|15|8".
                this.KDSpread1.HeaderText = HRResource.GetResource("EM_ID|代码|姓名|职位|职务|组织单元|", "009024037624") + sHead;

                this.KDSpread1.FieldText = "EM_ID|Code|Name|PositionName|JobName|UnitName|" + sField;

                this.KDSpread1.CellTypes = "EM_ID|Code|Name|PositionName|JobName|UnitName|" + sCellType;

                this.KDSpread1.ColsWidth = "0|10|10|20|15|15|" + sWidth;

            }

            //绑定数据
            this.KDSpread1.DataSource = myShow;

            // A count of exactly 1000 is taken to mean the result was cut off. The alert script is
            // written straight into the response.
            if (myShow.Rows.Count == 1000)
            {
                Response.Write("<script language=javascript>alert('" + HRResource.GetResource("查询结果已超过1000条，只显示前1000条，希望缩小查询范围！", "009024037625") + "');</script>");
            }
            #endregion
            oSLDataToPA = null;
        }

        /// <summary>
        /// 获取动态的字段信息
        /// </summary>
        /// <param name="Head">动态的字段名称</param>
        private void getHeadandField(ref string Head, ref string Field, ref string CellType, ref string Width)
        {
            DataTable myShow = new DataTable();
            SLDataToPA oSLDataToPA = new SLDataToPA();
            myShow = oSLDataToPA.getSLItem();

              if (myShow.Rows.Count > 0)
              {

                  for (int iCounter = 0; iCounter < myShow.Rows.Count; iCounter++)
                  {
                      Head = Head + myShow.Rows[iCounter]["FItemName"] + "|";

                      Field = Field + myShow.Rows[iCounter]["FEmpField"] + "|";

                      CellType = CellType + myShow.Rows[iCounter]["FEmpField"] + "=CheckBox|";

                      Width = Width + "8|";
                  }

              }

              // Each loop trims whitespace and strips trailing pipes until none remain, so "A|B|"
              // becomes "A|B". The caller inserts the joining separator itself, so a leftover pipe
              // would produce an empty extra column.
              while (Head.Trim().EndsWith("|"))
              {
                  Head = Head.Trim().Substring(0, Head.Trim().Length - 1);
              }

              while (Field.Trim().EndsWith("|"))
              {
                  Field = Field.Trim().Substring(0, Field.Trim().Length - 1);
              }
              while (CellType.Trim().EndsWith("|"))
              {
                  CellType = CellType.Trim().Substring(0, CellType.Trim().Length - 1);
              }

              while (Width.Trim().EndsWith("|"))
              {
                  Width = Width.Trim().Substring(0, Width.Trim().Length - 1);
              }

              myShow = null;
        }


    }
}
