/*
 * Builds an empty entry grid for actual-performance details on the first request. The columns come
 * from the business type's field list, and the rows come from the employees or units held in
 * session. Page_Load reads the exam type, period, business type and selected ids from the query
 * string and session. It turns each field into parallel pipe-delimited header, field, cell-type
 * and width strings, then hands the spread a blank table from ActualDetail.GetBlankTable. Decimal
 * column positions and their precisions are kept in ViewState for postbacks, and yes/no columns
 * get their combo items from Init_DropDownList.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
namespace HrWebUIV92.Appraisal
{
    public class ActualDetailAdd3 : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected LinkButton lbSure;
        protected Literal ltscript;
        protected HtmlInputHidden examType;
        protected HtmlInputHidden busiTypeId;
        protected Panel PanelYes;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ActualDetailAdd3));
            // Cleared on every request so that a script written in one response is not sent again
            // with the next one.
            this.ltscript.Text = "";
            if (!IsPostBack)
            {
                // The hidden field carries the exam type into postbacks; "1" selects the unit
                // layout and any other value selects the employee layout.
                examType.Value = Request["examType"].ToString();
                this.KDSpread1.ExtentX = 10;
                this.KDSpread1.ExtentY = 40;
                this.KDSpread1.Width = "100%";
                this.KDSpread1.Height = "92%";
                this.KDSpread1.ShowSerialColumn = true;
                this.KDSpread1.AllowSort = true;
                this.KDSpread1.ShowColHeaders = true;
                this.KDSpread1.AllowRowMove = true;
                this.KDSpread1.CtrlID = "KDSpread1";
                string headerStr ="";
                string fieldStr ="";
                string cellTypeStr ="";
                string colWidthStr = "";



                // Both branches share the same four leading fields and only the resource text of
                // the name header differs. ID, EM_ID and ActualPeriodID get width 0, so they stay
                // in the data but are not visible.
                if (examType.Value == "1")
                {
                    headerStr = "ID|EM_ID|ActualPeriodID|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元名称", "009036040842");
                    fieldStr = "ID|EM_ID|ActualPeriodID|name";
                    cellTypeStr = "ID|EM_ID|ActualPeriodID|name=string";
                    colWidthStr = "0|0|0|20";
                }
                else
                {
                    headerStr = "ID|EM_ID|ActualPeriodID|" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工姓名", "009036040154");
                    fieldStr = "ID|EM_ID|ActualPeriodID|name";
                    cellTypeStr = "ID|EM_ID|ActualPeriodID|name=string";
                    colWidthStr = "0|0|0|20";
                }
                string periodId = "";

                if (this.Session["ActualPeriodId"] != null)
                {
                    periodId = this.Session["ActualPeriodId"].ToString();
                }
                
                // The period id is embedded as a literal, so its single quotes are doubled. Each
                // dynamic field later appends an empty column to this fragment, so the blank table
                // has a column for every spread field.
                string selectSql = " ,'' as ID, '" + periodId.Replace("'", "''") + "' as ActualPeriodID ";


                Guid busiTypeIDGuid = Guid.Empty;
                // A non-empty session value overrides the hidden field. When neither has a value,
                // the Guid stays Empty and the field list is requested for Guid.Empty. A non-empty
                // value that is not a Guid makes the constructor throw.
                if (Session["SelectedFields"] != null && Session["SelectedFields"].ToString() != "")
                {
                    busiTypeId.Value = (Session["SelectedFields"]).ToString();
                }
                if (busiTypeId.Value != "")
                {
                    busiTypeIDGuid = new Guid(busiTypeId.Value);
                }
                TableFieldCollection fields = ActualDetail.GetFields(busiTypeIDGuid);
                string boolItem = "";
                string decimalItem = "";
                string typeString = "";
                string weiShu = "";
                string sysName = "";
                string _sysName = "";
                for (int i = 0; i < fields.Count; i++)
                {
                    sysName = fields[i].SysName;
                    // Column keys join the field's system name and its table's system name with
                    // '$'. For example, field Score in table T1 gives "Score$T1", which keeps
                    // same-named fields from different tables apart.
                    _sysName = sysName + "$" + fields[i].Table.SysName;
                    headerStr = headerStr + "|" + fields[i].Name;
                    fieldStr = fieldStr + "|" + _sysName;
                    // Type names are compared lower-cased; bit, decimal, int and money get
                    // dedicated cell types, and every other type passes its DataType text straight
                    // through as the cell type.
                    typeString = fields[i].DataType.ToString().ToLower();

                    if (typeString == "bit")
                    {
                        if (boolItem != "")
                        {
                            // Combo definitions for several bit columns are separated by '^', each
                            // written as key=items XML.
                            boolItem += "^";
                        }
                        boolItem = boolItem + _sysName + "=" + Init_DropDownList();
                        cellTypeStr = cellTypeStr + "|" + _sysName + "=ComboBox";
                    }
                    else if (typeString == "decimal")
                    {
                        cellTypeStr = cellTypeStr + "|" + _sysName + "=Currency";
                        // The recorded index is the position in the field list, starting at 0 for
                        // the first dynamic field, not the spread column, which is offset by the
                        // four fixed columns. For fields decimal(2), int and money(4), the lists
                        // end as "0,2" and "2,4" after trimming.
                        decimalItem = decimalItem + i + ",";
                        weiShu = weiShu + fields[i].WeiShu + ",";
                    }
                    else if (typeString == "int")
                    {
                        cellTypeStr = cellTypeStr + "|" + _sysName + "=Int";
                    }
                    else if (typeString == "money")
                    {
                        cellTypeStr = cellTypeStr + "|" + _sysName + "=Currency";
                        decimalItem = decimalItem + i + ",";
                        weiShu = weiShu + fields[i].WeiShu + ",";
                    }
                    else
                    {
                        cellTypeStr = cellTypeStr + "|" + _sysName + "=" + fields[i].DataType;
                    }

                    // Every dynamic column gets width 20, which keeps the width list the same
                    // length as the header, field and cell-type lists.
                    colWidthStr = colWidthStr + "|20";
                    selectSql = selectSql + ", '' as " + _sysName;
                }
                // Both keys are reset first so they hold "" rather than a stale value when no
                // decimal or money field exists.
                this.ViewState["decimalColNum"] = "";
                this.ViewState["precision"] = "";
                if (decimalItem != "")
                {
                    // Drops the trailing comma the loop leaves after the last entry.
                    decimalItem = decimalItem.Substring(0, decimalItem.Length - 1);
                    this.ViewState["decimalColNum"] = decimalItem;
                }
                if (weiShu != "")
                {
                    weiShu = weiShu.Substring(0, weiShu.Length - 1);
                    this.ViewState["precision"] = weiShu;
                }

                this.KDSpread1.HeaderText = headerStr;
                this.KDSpread1.FieldText = fieldStr;
                this.KDSpread1.CellTypes = cellTypeStr;
                this.KDSpread1.ColsWidth = colWidthStr;


                string empIds = "";
                if (this.Session["SelectedEmployeeIds"] != null)
                {
                    empIds = this.Session["SelectedEmployeeIds"].ToString();
                }
                // The combo source is only assigned when at least one bit column exists.
                if (boolItem != "")
                {
                    KDSpread1.ComboBoxDataSource_Str = boolItem;
                }

                // The blank table's rows are driven by the selected ids and the exam type, while
                // its columns come from the selectSql fragment built above.
                KDSpread1.DataSource = ActualDetail.GetBlankTable(empIds, selectSql,examType.Value);
            }
        }
        private string Init_DropDownList()
        {
            // The two options carry values 1 and 0, matching a bit column; only their display
            // names are localized.
            string dropStr = "<SPComboBox><Items><Name>" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009036039565") + "</Name><Value>1</Value></Items><Items><Name>" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("否", "009036039564") + "</Name><Value>0</Value></Items></SPComboBox>";
            return dropStr;
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place when Load fires.
        /// </summary>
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
