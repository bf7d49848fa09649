/*
 * Renders a training course report through a print control. On first load it builds a SQL select
 * over the course report view from the saved schema session named by the Type query value, runs
 * it, and gives the result to the print control. The header, field and width strings are built
 * from the returned columns and separated by pipes. When the query yields null, the page shows an
 * alert, closes the window and ends the response.
 */
namespace HrWebUIV92.TRManage
{
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.ReportApply;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.KDHRWebControls;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class TrainClassReport : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected HRPrint myLedger;
        protected Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TrainClassReport));

            MyBanner1.text = HRResource.GetResource("培训课程报表", "009039045639"); ;
            ltscript.Text = "";
            if (!this.IsPostBack)
            {
                Init_HRPrint();
            }
        }

        /// <summary>
        /// 初始化HRPrint
        /// </summary>
        private void Init_HRPrint()
        {
            HRPrint ledger = myLedger;
            DataTable dt = GetDataSource();

            if (dt == null)
            {
                // Response.End stops the request here, so the lines below never receive a null
                // table.
                string sret = @"<script>alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询！ ", "009039045640") + "'); close();</script>";
                Response.Write(sret);
                Response.End();
            }
            ledger.DataSource = dt;

            string objectHeader = "";
            string objectWidth = "";

            // Each column adds its name to the header list and a width of 20 per character; for
            // example, columns ID and Name give "ID|Name|" and "40|80|". HeaderText keeps the
            // trailing pipe, while FieldText and ItemWidthText have it trimmed off.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                objectHeader += dt.Columns[i].ColumnName;
                objectHeader += "|";
                objectWidth += (dt.Columns[i].ColumnName.Length * 20).ToString();
                objectWidth += "|";
            }

            // Hiding one column pairs with the ID column that GetDataSource puts first when the
            // session supplies a select list.
            ledger.HideColsCount = 1;
            ledger.ShowOrder = true;
            ledger.Tag = HRResource.GetResource("培训课程报表", "009039045639");
            ledger.HeaderText = objectHeader;
            ledger.FieldText = objectHeader.Substring(0, objectHeader.Length - 1);
            ledger.ItemWidthText = objectWidth.Substring(0, objectWidth.Length - 1);
        }

        private DataTable GetDataSource()
        {
            string sName;
            string sWhere;
            string sOrder;
            string sWhereAdvance;
            string sSelect = "";
            // The schema session is looked up by the Type query value and supplies the select,
            // where, order and advanced parts.
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            // Empty session parts fall back to defaults: all columns, the always-true filter 1 <>
            // 2, and ordering by Code.
            sName = schemaSession.SqlSelect == "" ? "*" : " v_HR_TrainClassReport.ID, " + schemaSession.SqlSelect + "";
            sWhere = schemaSession.SqlWhere == "" ? "1 <> 2" : schemaSession.SqlWhere;
            sOrder = schemaSession.SqlOrder == "" ? " Order By v_HR_TrainClassReport.Code " : " Order By " + schemaSession.SqlOrder; ;
            sWhereAdvance = schemaSession.SqlWhereAdvance;

            // The advanced string is split on tildes: part 0 holds a name fragment, part 2 holds
            // comma-separated class type IDs, and part 4 holds comma-separated competency IDs. It
            // must have at least five parts, or the index reads below throw.
            string[] advance = sWhereAdvance.Split('~');
            string nameWhere = "";
            string typeWhere = "";
            string competencyWhere = "";
            if (advance[0] != "")
            {
                nameWhere = " And Name Like '%" + advance[0].Replace("'", "''") + "%' ";
            }
            if (advance[2] != "")
            {
                // The IDs are joined with OR inside one AND group; for example, "a,b" gives AND (
                // ClassTypeID='a' OR ClassTypeID='b' ).
                string[] typeIDs = advance[2].Split(',');
                for (int i = 0; i < typeIDs.Length; i++)
                {
                    if (typeWhere == "")
                        typeWhere = " AND (";
                    else
                        typeWhere += " OR ";
                    typeWhere = typeWhere + "  v_HR_TrainClassReport.ClassTypeID='" + typeIDs[i].Replace("'", "''") + "' ";
                }
                if (typeWhere != "")
                {
                    typeWhere += ") ";
                }
            }
            if (advance[4] != "")
            {
                // Competency IDs build a second AND group the same way as the type IDs.
                string[] competencyIDs = advance[4].Split(',');
                for (int i = 0; i < competencyIDs.Length; i++)
                {
                    if (competencyWhere == "")
                        competencyWhere = " AND (";
                    else
                        competencyWhere += " OR ";
                    competencyWhere = competencyWhere + "  v_HR_TrainClassReport.CompetencyID='" + competencyIDs[i].Replace("'", "''") + "' ";
                }
                if (competencyWhere != "")
                {
                    competencyWhere += ") ";
                }
            }

            // The session's where clause is wrapped in parentheses so the added AND groups apply
            // to all of it.
            sSelect = "Select " + sName + " From v_HR_TrainClassReport  Where (" + sWhere + ") " + nameWhere + typeWhere + competencyWhere + sOrder;

            DataTable dt;
            // The query runs at read-uncommitted isolation, so the report can include rows that
            // are not yet committed.
            DbUtils.RunSelectCommand(sSelect, Isolation.ReadUncommited, out dt);
            return dt;
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
