/*
 * Builds a printable appraisal result report in the myLedger print control from a saved query
 * schema. On first load Page_Load checks the permission chosen by the status query value, reads
 * ExamType and calls Init_HRPrint. Init_HRPrint asks GetDataSource for a DataTable and turns its
 * columns into header, field and width strings. GetDataSource builds one SQL statement from four
 * sources: the schema's select, where and order parts; the advance segments for period, units,
 * performers and position; and the user's permission ranges. It also keeps the ORDER BY in
 * OrderSql. Every failure shows up only as a script in ltscript that alerts and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TrainSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;
using Kingdee.ERP.HRMS.Common.Enums;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalResultReport : KDBasePage
    {
        /// <summary>
        /// Runs on every request; ltscript is cleared first so a script written on an earlier
        /// request is not sent again after a postback.
        /// </summary>
        private void Page_Load( object sender, EventArgs e )
        {
            PrepareResources(typeof(AppraisalResultReport));
            MyBanner1.text = HRResource.GetResource( "录入个人考核结果", "009036041417" );
            ltscript.Text = "";
            if (!IsPostBack)
            {
                //默认权限
                if (Request[ "status" ] == "menu")
                {                                        
                    if ( !WebUtils.ValidatePermission( new Guid( "B45EFFB5-0C35-443A-87CE-044131886E8B" ) ) )
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource( "对不起，您不能进行此项操作！<br>(原因可能是没有此项权限或范围)", "009036041405" ) + "');window.close();";
                    }
                }
                else
                {
                    if ( !WebUtils.ValidatePermission( new Guid( "2D2F9636-7A14-4DDB-BE18-9678B70D6364" ) ) )
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource( "对不起，您不能进行此项操作！<br>(原因可能是没有此项权限或范围)", "009036041405" ) + "');window.close();";
                    }
                }                
                // examType must be set before Init_HRPrint, because GetDataSource parses it and
                // returns null when it is not an integer, so a missing ExamType ends in the
                // no-result alert.
                examType = Request[ "ExamType" ];
                Init_HRPrint();
            }           
        }

        /// <summary>
        /// 考核方案行数上限
        /// </summary>
        protected int PeriodCount
        {
            // Gives -1 while nothing is stored in ViewState, otherwise the stored value parsed
            // back to int.
            get
            {
                if ( this.ViewState[ "PeriodCount" ] == null )
                {
                    return -1;
                }
                return int.Parse( this.ViewState[ "PeriodCount" ].ToString() );
            }
            set
            {
                this.ViewState[ "PeriodCount" ] = value;
            }
        }

        /// <summary>
        /// 排序方法
        /// </summary>
        protected string OrderSql
        {
            // Empty string until GetDataSource stores the ORDER BY clause, e.g. " Order By
            // v_Report_Appraisal.PCode " when the schema has no order.
            get
            {
                if ( this.ViewState[ "OrderSql" ] != null )
                {
                    return this.ViewState[ "OrderSql" ].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState[ "OrderSql" ] = value;
            }
        }

        /// <summary>
        /// Binds the query result to myLedger and derives its column strings; a null table alerts
        /// and stops, while an empty table alerts but is still bound.
        /// </summary>
        private void Init_HRPrint()
        {
            HRPrint print1 = this.myLedger;
            DataTable dt = GetDataSource();
            if ( dt == null )
            {
                ltscript.Text = "alert('" + HRResource.GetResource( "没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！", "009036040066" ) + "');window.close();";
                return;
            }
            if ( dt.Rows.Count <= 0 )
            {
                ltscript.Text = "alert('" + HRResource.GetResource( "没有符合要求的结果，请重新查询；如果使用了查询方案请重新修改查询方案！", "009036040066" ) + "');window.close();";
            }
            print1.DataSource = dt;

            bool bl = false;
            // Width per column is the name length times 10 for English and times 20 otherwise,
            // e.g. a column named EmpID gives 50 or 100.
            if ( CultureName.ToLower() == "en" )
            {
                bl = true;
            }
            //设置表标题
            string columnNames = "";
            string strEmployee = "";            //员工IDs
            string hideCell = "";
            // Each column name and width is followed by '|', so three columns A, B, C give
            // "A|B|C|"; the trailing bar is cut off later for FieldText and ItemWidthText but kept
            // in HeaderText.
            for ( int i = 0 ; i < dt.Columns.Count ; i++ )
            {
                columnNames += dt.Columns[ i ].ColumnName;
                columnNames += "|";
                if ( bl )
                {
                    hideCell += ( dt.Columns[ i ].ColumnName.Length * 10 ).ToString();
                }
                else
                {
                    hideCell += ( dt.Columns[ i ].ColumnName.Length * 20 ).ToString();
                }
                hideCell += "|";
            }
            //员工列表
            for ( int i = 0 ; i < dt.Rows.Count ; i++ )
            {
                // Every row must have an EmpID column; the ids are joined with a trailing comma,
                // e.g. "id1,id2,".
                strEmployee += dt.Rows[ i ][ "EmpID" ].ToString();
                strEmployee += ",";
            }
            // The session list is reset first so a report with no rows does not leave the previous
            // report's employees in the session.
            Session[ "ResultEmployeeLists" ] = "";
            if ( strEmployee != "" )
            {
                Session[ "ResultEmployeeLists" ] = strEmployee;
            }
            // The count of 3 matches the three id columns (Id, EmpID, PeriodID) that GetDataSource
            // puts first whenever the schema supplies its own select list.
            print1.HideColsCount = 3;           //隐藏列数
            print1.ShowOrder = true;           //显示序列
            print1.Tag = HRResource.GetResource( "录入目标结果", "009036041416" );
            print1.HeaderText = columnNames;
            // Substring drops the trailing '|'; it needs at least one column, since with none the
            // length would be -1 and the call would throw.
            print1.FieldText = columnNames.Substring( 0, columnNames.Length - 1 );
            print1.ItemWidthText = hideCell.Substring( 0, hideCell.Length - 1 );
        }

        /// <summary>
        /// 取数据
        /// </summary>
        private DataTable GetDataSource()
        {
            //取出选中的方案
            SchemaSession Session = SchemaSessionFactory.Instance.GetSchemaSession( Request[ "Type" ] );
            // The local named Session hides the page's Session inside this method; the schema
            // comes from the schema session keyed by the Type query value.
            XmlDocument xml = Session.SchemaContent;
            //读取权限
            Guid Per;
            // Same permission id choice as Page_Load.
            if ( Request[ "status" ] == "menu" )
            {
                Per = new Guid( "B45EFFB5-0C35-443A-87CE-044131886E8B" );
            }
            else
            {
                Per = new Guid( "2D2F9636-7A14-4DDB-BE18-9678B70D6364" );
            }
            string[] strPM = WebUtils.GetUserPermissionRanges( Per );
            string strWherePermission = "";
            // Ranges become OR-ed prefix tests on the unit code, e.g. ranges 01 and 0203 give "
            // AND ( ( D.Code Like '01%')  OR  ( D.Code Like '0203%') )"; with no ranges the clause
            // is " AND (1=2)", so the query returns no rows.
            for ( int i = 0 ; i < strPM.Length ; i++ )
            {
                if ( i == 0 )
                {
                    strWherePermission = " AND (";
                }
                else
                {
                    strWherePermission += " OR ";
                }
                strWherePermission = strWherePermission + " ( D.Code Like '" + strPM[ i ] + "%') ";
            }
            if ( strWherePermission != "" )
            {
                strWherePermission += ")";
            }
            else
            {
                strWherePermission = " AND (1=2)";
            }

            //select
            string strSqlSelect = SchemaConvert.GetSqlSelect( xml );
            // With no schema columns every view column is selected; otherwise Id, EmpID and
            // PeriodID are put first so Init_HRPrint can read EmpID and hide the ids.
            strSqlSelect = strSqlSelect == "" ? "*" : " v_Report_Appraisal.Id, v_Report_Appraisal.EmpID,v_Report_Appraisal.PeriodID, " + strSqlSelect;

            //where
            string strSqlWhere = SchemaConvert.GetSqlWhere( xml );
            // An empty schema filter becomes an always-true condition so the surrounding "Where
            // (...)" stays valid.
            strSqlWhere = strSqlWhere == "" ? "1 <> 2" : strSqlWhere;

            //order
            string strSqlOrder = SchemaConvert.GetSqlOrder( xml );
            strSqlOrder = strSqlOrder == "" ? " Order By v_Report_Appraisal.PCode " : " Order By " + strSqlOrder;

            //统计方式
            string strAdStat = SchemaConvert.GetSqlAdvance( xml ) + "~" + SchemaConvert.GetSqlStatMode( xml );
            string strAdStatList = strAdStat;
            // The advance and stat-mode strings are joined with '~' and split again; segments 0 to
            // 3 are read below as period, units, performers and position, so at least four
            // segments must come back or indexing throws.
            string[] strAdStatLists = strAdStatList.Split( '~' );

            string strTemp = "";
            //考核期间
            if ( strAdStatLists[ 0 ] != "" )
            {
                // The period segment is "name,id"; a non-empty id loads the history period, whose
                // solution and gather period limit the view rows. A segment without a comma throws
                // on index 1.
                string[] strPeriod = strAdStatLists[ 0 ].Split( ',' );
                periodName = strPeriod[ 0 ];
                periodId = strPeriod[ 1 ];
                if ( periodId != "" )
                {
                    HistoryPeriod period = HistoryPeriod.GetHistoryPeriod( new Guid( periodId ) );
                    strTemp = " and SolutionID = '" + period.SolutionId.ToString() + "' and FGatherPeriodId = '" + period.GatherPeriodId.ToString() + "'";
                }
            }

            //查询
            string strSqlAdvanceWhere = "";
            if ( strAdStatLists[ 1 ] != "" )
            {
                // The unit segment is "name,id1;id2"; each unit id is looked up and its code
                // becomes an OR-ed prefix test on D.Code, in the same shape as the permission
                // filter.
                string[] strManageOrg = strAdStatLists[ 1 ].Split( ',' );
                if ( strManageOrg[ 1 ] != "" )
                {
                    string[] strMorg = strManageOrg[ 1 ].Split( ';' );
                    foreach ( string unitId in strMorg )
                    {
                        OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit( new Guid( unitId ) );

                        if ( strSqlAdvanceWhere == "" )
                        {
                            strSqlAdvanceWhere = " AND (";
                        }
                        else
                        {
                            strSqlAdvanceWhere += " OR ";
                        }
                        strSqlAdvanceWhere = strSqlAdvanceWhere + " ( D.Code Like '" + unit.Code + "%') ";
                    }
                    if ( strSqlAdvanceWhere != "" )
                    {
                        strSqlAdvanceWhere += ") ";
                    }
                    else
                    {
                        strSqlAdvanceWhere = " AND (1=2) ";
                    }

                }
            }

            //岗位
            string strSqlAdvanceWhere2 = "";
            if ( strAdStatLists[ 3 ] != "" )
            {
                string[] strPosition = strAdStatLists[ 3 ].Split( ',' );
                // The position segment carries one job id after its comma; quotes are doubled
                // before it goes into the SQL text.
                strSqlAdvanceWhere2 = " AND B.JobID = '" + strPosition[ 1 ].Replace( "'", "''" ) + "' ";
            }
            //被评价者
            string strSqlAdvanceWhere3 = "";
            if ( strAdStatLists[ 2 ] != "" )
            {
                // The performer segment "name,id1;id2" becomes an IN list, e.g. " AND EmpID In
                // ('id1','id2') ".
                string[] strPerformer = strAdStatLists[ 2 ].Split( ',' );
                if ( strPerformer[ 1 ] != "" )
                {
                    string[] strPerformers = strPerformer[ 1 ].Split( ';' );
                    for ( int i = 0 ; i < strPerformers.Length ; i++ )
                    {
                        if ( strSqlAdvanceWhere3 == "" )
                        {
                            strSqlAdvanceWhere3 = " AND EmpID In ('" + strPerformers[ i ].Replace( "'", "''" ) + "'";
                        }
                        else
                        {
                            strSqlAdvanceWhere3 = strSqlAdvanceWhere3 + ",'" + strPerformers[ i ].Replace( "'", "''" ) + "'";
                        }
                    }
                    if ( strSqlAdvanceWhere3 != "" )
                    {
                        strSqlAdvanceWhere3 = strSqlAdvanceWhere3 + ") ";
                    }
                }
            }

            // OrderSql is stored before the examType check, so it is kept even when no query runs.
            this.OrderSql = strSqlOrder;

            int examTypeValue;
            // A non-integer examType ends here with null, which Init_HRPrint reports as no
            // results.
            if ( !int.TryParse( examType, out examTypeValue ) )
            {
                return null;
            }

            // The statement filters the view by the schema condition, ExamType and
            // IsUseKPICategory 4, then by period and performers. EmpID must belong to an employee
            // holding an undeleted position in an active unit of a fixed framework that passes the
            // position, unit and permission filters. Any exception is returned as null, giving the
            // same no-result alert.
            try
            {
                //SQL
                string Sql = "Select " + strSqlSelect + " From v_Report_Appraisal  Where (" + strSqlWhere + ") And ExamType = " + examTypeValue.ToString() + " And IsUseKPICategory = 4"
                    + strTemp + strSqlAdvanceWhere3
                    + " AND EmpID In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID "
                    + strSqlAdvanceWhere2 + "AND D.StatusID = 1 " + strSqlAdvanceWhere
                    + "AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + strWherePermission + ")" + strSqlOrder;
                DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.RunSqlCommand( Sql );
                return dt;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// InitializeComponent hooks Page_Load before the base OnInit runs.
        /// </summary>
        protected override void OnInit( EventArgs e )
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit( e );
        }

        /// <summary>
        ///	设计器支持所需的方法 
        ///	不要使用代码编辑器修改这个初始化函数的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new EventHandler( this.Page_Load );
        }
        #region 定义

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Taken from the ExamType query value on first load only, and held just for the current
        /// request.
        /// </summary>
        protected string examType;
        /// <summary>
        /// Set from the period segment in GetDataSource, together with periodName.
        /// </summary>
        protected string periodId;
        protected string periodName;
        #endregion
    }
}
