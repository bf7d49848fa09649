/*
 * Builds a competency statistics page for one competency, which is read from the current schema
 * session's advanced filter. The grid shows that competency's level standards. The print control
 * gets a table that counts, for each selected organizational unit, the rows of
 * v_HR_CompetencyStatistic at each level and each level's share of the unit's total. On first load
 * Page_Load checks permission and calls Init_HRPrint, which takes its table from GetDataSource.
 * The grid is then bound through its GetDataSource event, which GetKDGridSource feeds. Both data
 * methods parse the same '~'-separated filter string, and both yield no rows when no competency is
 * chosen.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	/// 素质指标统计报表
	/// </summary>
	public class CompetencyStatisticReport : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Print control; Init_HRPrint sets its data source, header captions, field names and
        /// column widths.
        /// </summary>
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Grid of the chosen competency's level standards; its rows come from GetKDGridSource
        /// through the GetDataSource event wired in InitializeComponent.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		
		/// <summary>
		/// ltscript is cleared on every request so script from an earlier response is not emitted
		/// again, while the permission check, print setup and grid binding run only on the first
		/// load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(CompetencyStatisticReport));
            this.MyBanner1.text = HRResource.GetResource("素质指标统计报表", "009039048198");
            this.ltscript.Text = "";
            if ( !IsPostBack )
            {
                //判断是否有权进行此项操作
                if ( !WebUtils.ValidatePermission(new Guid("F24FD5DB-E5E2-43B3-B263-CFA5F802918A")) )
                {
                    // Without the permission the user is sent to the shared error page with the
                    // localized message URL-encoded into ErrorText; Response.Redirect ends the
                    // response, so the setup below is not reached.
                    string errorInfo = HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）","009039047174");
                    string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    url += Server.UrlEncode(errorInfo);
                    Response.Redirect(url);
                }
                Init_HRPrint();
                InitialGrid();
                this.dgItemList.ShowKDGridFooter = false;
                dgItemList.PageSize = 500;
                // The rows bound here are supplied by dgItemList_GetDataSource, the handler for
                // the grid's GetDataSource event.
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Only the headers of columns 1 to 5 are localized and column 0 keeps its existing header,
        /// so the grid needs at least six columns.
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("素质指标编号", "009039048200");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("素质指标", "009039047996");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("指标级别", "009039048168");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("级别说明", "009039048169");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("备注", "009039045442");                  
        }

        #region  '预览设置'
        /// <summary>
        /// HeaderText, FieldText and ItemWidthText are all '|'-separated lists, so the caption,
        /// field name and width at each position belong to the same column.
        /// </summary>
        private void Init_HRPrint()
        {
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint hrPrint = this.myLedger;


            string columnsText = "";
            string columnsName = "";
            string temp = "";
            DataTable tb = GetDataSource(out columnsText,out columnsName);
            hrPrint.DataSource = tb;
            // There is one width per column of the returned table: 200 for a column named UnitName
            // and 100 for any other. Five columns with none named UnitName give
            // "100|100|100|100|100|", which becomes "100|100|100|100|100" after the trailing '|'
            // is trimmed.
            for ( int i = 0; tb != null && i < tb.Columns.Count; i++ )
            {
                if (tb.Columns[i].ColumnName == "UnitName") temp += "200";
                else temp += "100";
                temp += "|";
            }

            hrPrint.ShowOrder = true;
            hrPrint.Tag = HRResource.GetResource("素质指标统计报表", "009039048198");

            // columnsText is empty when no competency is chosen, and tb is then null, so
            // no column widths are added.
            hrPrint.HeaderText = columnsText+ "|";
            hrPrint.FieldText = columnsName;
            hrPrint.ItemWidthText = temp.TrimEnd('|');
        }

        /// <summary>
        /// Returns a string-typed table with one row per permitted unit. For each level it holds a
        /// count column named after the level and a percentage column named 'P' plus the level ID.
        /// columnsText and columnsName list captions and column names in that same order.
        /// </summary>
        private DataTable GetDataSource(out string columnsText,out string columnsName)
        {
            DataTable myTable = null;
            string CompetencyID = "";
            columnsText = "";
            columnsName = "";

            // These are the org codes the user may see under this permission; each selected unit
            // is later narrowed to them.
            string[] orgCodes = WebUtils.GetPermissionCode(new Guid("F24FD5DB-E5E2-43B3-B263-CFA5F802918A"));
            // The Type request parameter picks the schema session. Its SqlWhereAdvance is split on
            // '~': part 0 carries the org units and part 1 the competency, each split on ';' with
            // the value in the second slot.
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(this.Request["Type"]);
            string advanceWhere = schemaSession.SqlWhereAdvance;
            string[] tempAdvance = advanceWhere.Split('~');
            if ( tempAdvance[1] != "" )
            {
                string[] args = tempAdvance[1].Split(';');
                CompetencyID = args[1];
            }
            if ( CompetencyID == "" )
            {
                return myTable;
            }
            //报表中的列头
            DataTable dTUnit = new DataTable();
            // The unit-name column is named by the localized caption, so the same resource lookup
            // is used later to address it in each row.
            dTUnit.Columns.Add(HRResource.GetResource("组织单元名称", "009039048202"), System.Type.GetType("System.String"));
            columnsText = HRResource.GetResource("组织单元名称", "009039048202");            
            columnsName = HRResource.GetResource("组织单元名称", "009039048202");
            //对应报表的列内容
            System.Collections.ArrayList aryComp = CompetencyStandard.List(new Guid(CompetencyID));
            // Levels keep the order returned by CompetencyStandard.List, and the percentage loop
            // uses that same order, so whichever level comes last takes the remainder.
            for ( int i = 0; i < aryComp.Count; i++ )
            {
                CompetencyStandard layItem = (CompetencyStandard) aryComp[i];
                dTUnit.Columns.Add(layItem.LevelName, System.Type.GetType("System.String"));
                dTUnit.Columns.Add("P" + layItem.LevelID.ToString(), System.Type.GetType("System.String"));
                columnsText += "|" + layItem.LevelName + "|"+HRResource.GetResource("比例", "009039048203");
                columnsName += "|" + layItem.LevelName + "|P" + layItem.LevelID.ToString();                
            }
            if ( tempAdvance[0] != "" )
            {
                string[] args = tempAdvance[0].Split(';');
                if ( args[1] != "" )
                {
                    // Part 0's value is a comma-separated list of org unit GUIDs, and each unit
                    // yields at most one row.
                    foreach ( string argItem in args[1].Split(',') )
                    {
                        OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(new Guid(argItem));
                        // An empty intersection of the unit's code with the permitted codes means
                        // the user has no range there, and the unit is skipped.
                        string theRange = Kingdee.ERP.HRMS.Common.FunctionUtils.getRangesIntesection(org.Code,orgCodes);

                        if ( theRange != "" )
                        {
                            // Selects this competency's rows whose Code begins with the permitted
                            // range; single quotes in the range are doubled inside the SQL
                            // literal.
                            string sql = "Select * From v_HR_CompetencyStatistic Where CompetencyID = '" + CompetencyID + "' And Code like '" + theRange.Replace("'", "''") + "%'";
                            DataTable dTTemp;
                            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dTTemp);
                            
                            DataRow myRow = dTUnit.NewRow();
                            myRow[HRResource.GetResource("组织单元名称", "009039048202")] = org.Name;    
                            float totalP = 0;
                            for ( int i = 0; i < aryComp.Count; i++ )//循环级别记录列
                            {
                                CompetencyStandard layItem = (CompetencyStandard) aryComp[i];
                                DataRow[] theRows = dTTemp.Select(" LevelID = '" + layItem.LevelID.ToString() + "'");
                                myRow[layItem.LevelName] = theRows.Length;                               
                                // When the unit has no rows at all, every percentage is "0%",
                                // which avoids a 0/0 division.
                                if ( dTTemp.Rows.Count > 0 )
                                {
                                    float splitP = 0;                                    
                                    // The last level gets 100 minus the rounded shares before it,
                                    // so the shown shares add to 100. For example, three levels
                                    // with 1, 1 and 1 of 3 rows give 33.33, 33.33 and 100 − 66.66
                                    // = 33.34.
                                    if ( i == aryComp.Count - 1 )//最后一列自动获取，差额
                                    {
                                        splitP = 100 - totalP;                                        
                                    }
                                    else
                                    {
                                        float f = (float)theRows.Length;
                                        float f2 = (float)dTTemp.Rows.Count;
                                        splitP = f / f2 * 100;
                                    }
                                    // The share is rounded to two decimals through a string round
                                    // trip, so the running total is built from the values actually
                                    // shown.
                                    splitP=float.Parse(splitP.ToString("0.00"));
                                    totalP+=splitP;
                                    myRow["P" + layItem.LevelID.ToString()] = splitP.ToString("0.00") + "%";
                                }
                                else
                                {
                                    myRow["P" + layItem.LevelID.ToString()] = "0%";
                                }
                            }
                            dTUnit.Rows.Add(myRow);
                        }                        
                    }
                }
            }
            myTable = dTUnit;

            
            return myTable;            
        }
        #endregion


        /// <summary>
        /// The returned table's ID column becomes the grid's key field.
        /// </summary>
        void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dg.DataSource = GetKDGridSource();
            dg.DataKeyField = "ID";
        }

        /// <summary>
        /// Reads the competency the same way as GetDataSource, but returns an empty table instead
        /// of null when none is chosen, so the grid still binds.
        /// </summary>
        private DataTable GetKDGridSource()
        {
            string CompetencyID = "";           
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(this.Request["Type"]);
            string advanceWhere = schemaSession.SqlWhereAdvance;
            string[] tempAdvance = advanceWhere.Split('~');
            if ( tempAdvance[1] != "" )
            {
                string[] args = tempAdvance[1].Split(';');
                CompetencyID = args[1];
            }
            if (CompetencyID=="")
            {
                return new DataTable();
            }
            return CompetencyStandard.GetDataTableList(new Guid(CompetencyID));
        }

		#region OnInit
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
            this.dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
			this.Load += new EventHandler(this.Page_Load);
		}
		#endregion
	}
}
