/*
 * Builds a training-record report grid and lets the user delete selected records from it. Every
 * request runs Page_Load, which sets the banner text and calls Init_HRPrint between a log start
 * and a log end. Init_HRPrint gets a DataTable from GetDataSource and derives the grid's header,
 * field and width strings from its columns. GetDataSource takes one of two paths. It either builds
 * a fixed query from the checked XML variables and the query-string unit and date filters, or it
 * takes a saved schema's SQL and adds filters parsed from that schema's Advance text; both paths
 * append GetPermissionFilter's unit-code clause. Deleting reads comma-separated ids from a hidden
 * field, deletes each record and rebuilds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Permission;
using Kingdee.ERP.HRMS.BusinessFacade.Personal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.ReportDomain;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.Common.Util;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.TRManage
{
	public class TrainNoteReport : Kingdee.HR.Base.KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        /// <summary>
        /// Holds the comma-separated note ids that lbDelete_Click reads; empty entries between
        /// commas are skipped there.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnoteid;

		private void Page_Load(object sender, System.EventArgs e)
		{

            this.PrepareResources(typeof(TrainNoteReport));
            MyBanner1.text = HRResource.GetResource("培训记录", "009039044389");
            // Cleared on every request, so any script text the literal kept in view state is not
            // rendered again.
            ltscript.Text = "";

            int h = SystemManager.K3Log.LogStart(this);

            // Runs on postbacks too, so on a delete the grid is built here before lbDelete_Click
            // runs, and again after it.
            Init_HRPrint();
            SystemManager.K3Log.LogEnd(h);
		}

        /// <summary>
        /// Each column adds "Name|" to headertext and "100|" to fieldsText. For example, columns
        /// Id, EmployeeID and Name give HeaderText "Id|EmployeeID|Name|", FieldText
        /// "Id|EmployeeID|Name" and widths "100|100|100". The trailing-pipe trim is safe because
        /// both queries always return at least Id and EmployeeID.
        /// </summary>
        private void Init_HRPrint()
        {
            myLedger.DataSource = this.GetDataSource();

            //取fields和headertext值
            string headertext = "";
            string fieldsText = "";
            DataTable dataSource = (DataTable)myLedger.DataSource;

            for (int i = 0; i < dataSource.Columns.Count; i++)
            {
                headertext += dataSource.Columns[i].ColumnName;
                headertext += "|";
                fieldsText += "100";
                fieldsText += "|";
            }

            // Both query paths place Id and EmployeeID as the first two columns, and the hide
            // count of 2 lines up with them.
            myLedger.HideColsCount = 2;
            myLedger.FixedCols = 7;
            myLedger.ShowOrder = true;
            myLedger.Tag = HRResource.GetResource("培训记录报表", "009039045876");
            myLedger.HeaderText = headertext;
            myLedger.FieldText = headertext.Substring(0, headertext.Length - 1);
            myLedger.ItemWidthText = fieldsText.Substring(0, fieldsText.Length - 1);
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

		private System.Data.DataTable GetDataSource()
		{
            
            // The "MyRpt" path ignores saved schemas and builds its select list from the
            // train-note project variables.
            if ( this.Request["Type"] =="MyRpt")
            {
                                StringBuilder sql = new StringBuilder("select Id, EmployeeID");

                                ReportXmlDoc xmlDoc = new ReportXmlDoc();
                                XmlDocument xDoc = new XmlDocument();
                                XmlElement schemaElement = xmlDoc.MakeTrainNoteProjectElement(xDoc, "TrainningNoteReport", CultureName);
                                XmlNodeList chkLists = schemaElement.SelectNodes("/Variable");

                                foreach (XmlNode n in chkLists)
                                {
                                    // Each Variable node marked checked="true" adds "field as
                                    // [fieldName]" to the select list, e.g. ",Name as [Employee
                                    // Name]". A node missing any of these attributes throws a
                                    // NullReferenceException.
                                    if (n.Attributes["checked"].Value == "true")
                                        sql.Append("," + n.Attributes["field"].Value + " as [" + n.Attributes["fieldName"].Value + "]");

                                }

                                // The unit filter is a code prefix, so 'UnitCode%' matches the
                                // unit and every code starting with it. The permission clause
                                // begins with " AND", so it chains onto this WHERE.
                                string strSQL = sql.ToString() + @" from v_HR_EmpTrainNoteReport
								where ucode like '"+EscapeSql(Request["UnitCode"]) +@"%' and StartDate>='" +
                                    EscapeSql(Request["DateFrom"]) + @"' and EndDate<='" + EscapeSql(Request["DateTo"]) +"'" + GetPermissionFilter();

                                DataTable A;
                                DbUtils.RunSelectCommand(strSQL, Isolation.ReadCommitted, out A);
                                return A;
            }
            else
            {
                string sPermission = GetPermissionFilter();

                // The saved schema is looked up by the same Type value from the query string.
                SchemaSession session = SchemaSessionFactory.Instance.GetSchemaSession(this.Request["Type"]);
                SchemaContentParser contentParse = new SchemaContentParser(session.SchemaContent, true);
                string sqlcontent = contentParse.Sql;
                // The search is case-sensitive and uses the first match; index+6 is just past the
                // keyword. For example, "SELECT a FROM v" becomes "SELECT
                // v_HR_EmpTrainNoteReport.Id, v_HR_EmpTrainNoteReport.EmployeeID,  a FROM v".
                // Without SELECT, the schema SQL is replaced by a bare two-column query.
                int index = sqlcontent.IndexOf("SELECT");
                if (index > -1)
                {
                    sqlcontent = sqlcontent.Insert(index + 6, @" v_HR_EmpTrainNoteReport.Id, v_HR_EmpTrainNoteReport.EmployeeID, ");
                }
                else
                {
                    sqlcontent = @" SELECT v_HR_EmpTrainNoteReport.Id, v_HR_EmpTrainNoteReport.EmployeeID FROM v_HR_EmpTrainNoteReport";
                }

                // The Advance text is '~'-separated: 0 kind, 1 unit, 2 position, 3 employee, 4
                // activity, 5 class, 6 class category, 7 time range, 8 course type, 9 channel
                // type. Each segment splits on ';' and its element 1 holds ids; for time, elements
                // 0 and 1 are start and end. Fewer than ten segments throws
                // IndexOutOfRangeException.
                string advInfo = contentParse.Advance.InnerText;

                string[] b = advInfo.Split('~');
                string sunit = "";
                string sposition = "";
                string semployee = "";
                // Only one of the unit, position or employee filters applies, chosen by the kind
                // in segment 0.
                if (b[0] == "unit")
                {
                    if (b[1] != "")
                    {
                        string[] A = b[1].Split(';');
                        // Unit ids are GUIDs, each resolved to its unit code and matched as a code
                        // prefix, ORed inside one AND group. For example, codes 01 and 0203 give "
                        // AND ( ( ...UCode Like '01%')  OR  ( ...UCode Like '0203%') ) ".
                        string[] ss = A[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string s in ss)
                        {
                            OrganizationalUnit m_unit = OrganizationalUnit.GetOrganizationalUnit(new Guid(s));

                            if (sunit == "")
                                sunit = " AND (";
                            else
                                sunit += " OR ";

                            sunit = sunit + " ( v_HR_EmpTrainNoteReport.UCode Like '" + m_unit.Code + "%') ";
                        }
                        if (sunit != "")
                            sunit += ") ";
                    }
                }
                else if (b[0] == "position")
                {
                    if (b[2] != "")
                    {
                        string[] A = b[2].Split(';');
                        if (A[1] != "")
                        {

                            string[] ss = A[1].Split(',');

                            for (int i = 0; i < ss.Length; i++)
                            {
                                if (sposition == "")
                                    sposition = " AND (";
                                else
                                    sposition += " OR ";

                                sposition = sposition + " ( v_HR_EmpTrainNoteReport.PositionID='" + EscapeSql(ss[i]) + "') ";
                            }
                            if (sposition != "")
                                sposition += ") ";
                        }
                    }
                }
                else if ((b[0] == "employee") && (b[3] != ""))
                {
                    string[] A = b[3].Split(';');
                    if (A[1] != "")
                    {

                        string[] ss = A[1].Split(',');

                        for (int i = 0; i < ss.Length; i++)
                        {
                            if (semployee == "")
                                semployee = " AND (";
                            else
                                semployee += " OR ";

                            semployee = semployee + " ( v_HR_EmpTrainNoteReport.EmployeeID='" + EscapeSql(ss[i]) + "') ";
                        }
                        if (semployee != "")
                            semployee += ") ";
                    }
                }

                string sActivity = "";

                // The activity, class, category, time and type filters below apply whatever kind
                // segment 0 names.
                if (b[4] != "")
                {
                    string[] A = b[4].Split(';');
                    if (A[1] != "")
                    {

                        string[] ss = A[1].Split(',');

                        for (int i = 0; i < ss.Length; i++)
                        {
                            if (sActivity == "")
                                sActivity = " AND (";
                            else
                                sActivity += " OR ";

                            sActivity = sActivity + " ( v_HR_EmpTrainNoteReport.ActivityID='" + EscapeSql(ss[i]) + "') ";
                        }
                        if (sActivity != "")
                            sActivity += ") ";
                    }
                }

                string sClass = "";
                if (b[5] != "")
                {
                    string[] A = b[5].Split(';');
                    if (A[1] != "")
                    {

                        string[] ss = A[1].Split(',');

                        for (int i = 0; i < ss.Length; i++)
                        {
                            if (sClass == "")
                                sClass = " AND (";
                            else
                                sClass += " OR ";

                            sClass = sClass + " ( v_HR_EmpTrainNoteReport.ClassID='" + EscapeSql(ss[i]) + "') ";
                        }
                        if (sClass != "")
                            sClass += ") ";
                    }
                }

                string sClasscategory = "";
                if (b[6] != "")
                {
                    string[] A = b[6].Split(';');


                    // The uppercase comparison makes the check case-insensitive; the one fixed id
                    // tested here adds no category filter. Any other category matches itself and
                    // all of its descendants. For example, parent P with child C and grandchild G
                    // gives " and ( ...='P'  or ...='C'  or ...='G' ) ".
                    if (A[1] != "" && A[1].ToUpper() != "3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7")
                    {
                        sClasscategory = " and ( v_HR_EmpTrainNoteReport.ClassCategoryID='" + EscapeSql(A[1]) + "' ";
                        this.BuildCourseCategoryFilter(A[1], ref sClasscategory);
                        // sClasscategory is always non-empty at this point, so the closing
                        // parenthesis is always added.
                        if (!string.IsNullOrEmpty(sClasscategory))
                            sClasscategory += ") ";
                    }
                }

                string sTime = "";
                if (b[7] != "")
                {
                    string[] A = b[7].Split(';');
                    if (A[0] != "")
                    {
                        // CONVERT with style 101 gives an mm/dd/yyyy string, and casting that back
                        // drops the time of day, so the comparisons are by date only.
                        sTime = " And CAST(CONVERT(char,v_HR_EmpTrainNoteReport.StartDate,101) as DATETIME)>= '" + EscapeSql(A[0]) + "'";
                    }

                    if (A[1] != "")
                    {
                        sTime = sTime + " And CAST(CONVERT(char,v_HR_EmpTrainNoteReport.EndDate,101) as DATETIME) < ='" + EscapeSql(A[1]) + "'";
                    }
                }

                //courseType,
                string sCourseType = "";
                string sCourseChannlet = "";
                if (b[8] != "")
                {
                    string[] A = b[8].Split(';');
                    if (A[1] != "")
                    {

                        string[] ss = A[1].Split(',');

                        for (int i = 0; i < ss.Length; i++)
                        {
                            if (sCourseType == "")
                                sCourseType = " AND (";
                            else
                                sCourseType += " OR ";

                            sCourseType = sCourseType + " ( v_HR_EmpTrainNoteReport.ClassTypeCode='" + EscapeSql(ss[i]) + "') ";
                        }
                        if (sCourseType != "")
                            sCourseType += ") ";
                    }
                }

                //chcourseType,
                if (b[9] != "")
                {
                    string[] A = b[9].Split(';');
                    if (A[1] != "")
                    {

                        string[] ss = A[1].Split(',');

                        for (int i = 0; i < ss.Length; i++)
                        {
                            if (sCourseChannlet == "")
                                sCourseChannlet = " AND (";
                            else
                                sCourseChannlet += " OR ";

                            sCourseChannlet = sCourseChannlet + " ( v_HR_EmpTrainNoteReport.TrainTypeCode='" + EscapeSql(ss[i]) + "') ";
                        }
                        if (sCourseChannlet != "")
                            sCourseChannlet += ") ";
                    }
                }

                // Every fragment begins with AND, so they chain in any order after a WHERE.
                // sPermission is never empty, so strWhere is never empty either.
                string strWhere = sunit + sposition + semployee + sPermission + sActivity + sClass + sClasscategory + sTime + sCourseType + sCourseChannlet;

                if (strWhere != "")
                {
                    // When the schema SQL already has a WHERE, the fragments become extra AND
                    // terms; otherwise "WHERE (1=1)" gives them a head to attach to.
                    if (sqlcontent.IndexOf("WHERE") > -1)
                        strWhere = strWhere + " ";
                    else
                        strWhere = " WHERE (1=1) " + strWhere + " ";
                    //找order by的位置
                    int orderIndex = sqlcontent.IndexOf("ORDER");
                    if (orderIndex > -1)
                    {
                        // Inserting before the first "ORDER" (case-sensitive) keeps the conditions
                        // ahead of ORDER BY.
                        sqlcontent = sqlcontent.Insert(orderIndex, strWhere);
                    }
                    else
                    {
                        sqlcontent += strWhere;
                    }

                }

                if (sqlcontent.IndexOf("v_HR_EmpTrainNoteReport.TrainningNoteID") > -1)
                {
                    // Schema SQL that names TrainningNoteID is pointed at the view's ID column
                    // instead.
                    sqlcontent = sqlcontent.Replace("v_HR_EmpTrainNoteReport.TrainningNoteID", "v_HR_EmpTrainNoteReport.ID");
                }

                // Traditional Chinese and English swap in their own class-type and train-type name
                // columns; any other culture keeps the base columns.
                switch (CultureName.ToLower())
                {
                    case "zh-cht":
                        sqlcontent = sqlcontent.Replace("v_HR_EmpTrainNoteReport.ClassTypeName", "v_HR_EmpTrainNoteReport.ClassTypeName_CHT").Replace("v_HR_EmpTrainNoteReport.TrainTypeName", "v_HR_EmpTrainNoteReport.TrainTypeName_CHT");
                        break;
                    case "en":
                        sqlcontent = sqlcontent.Replace("v_HR_EmpTrainNoteReport.ClassTypeName", "v_HR_EmpTrainNoteReport.ClassTypeName_EN").Replace("v_HR_EmpTrainNoteReport.TrainTypeName", "v_HR_EmpTrainNoteReport.TrainTypeName_EN");
                        break;
                }
               

                //员工
                DataTable A2;
                DbUtils.RunSelectCommand(sqlcontent, Isolation.ReadCommitted, out A2);
                return A2;
            }
		}

        /// <summary>
        /// MenuType "function" selects one permission id and anything else selects the other. Each
        /// range the user holds is a unit-code prefix ORed into one AND group. With no ranges, "
        /// AND (1=2)" makes the report return no rows rather than all rows.
        /// </summary>
        private string GetPermissionFilter()
        {
            Guid permisssionid;
            if (this.Request["MenuType"] == "function")
                permisssionid = new Guid("2C607B54-391A-414C-AEAC-6CC3202501FF");
            else
                permisssionid = new Guid("87cAf59A-4Cf7-4408-8Bc4-18C593Cb077a");

            string[] Ranges = WebUtils.GetUserPermissionRanges(permisssionid);
            string sPermission = "";
            for (int i = 0; i < Ranges.Length; i++)
            {
                if (i == 0)
                    sPermission = " AND (";
                else
                    sPermission += " OR ";

                sPermission = sPermission + " ( v_HR_EmpTrainNoteReport.UCode Like '" + Ranges[i] + "%') ";
            }
            if (sPermission != "")
                sPermission += ")";
            else
                sPermission = " AND (1=2)";
            return sPermission;
        }

        /// <summary>
        /// Walks the category tree depth-first with one query per node, appending each child id to
        /// filter and then recursing into that child, so every descendant at any depth is ORed in.
        /// </summary>
        private void BuildCourseCategoryFilter(string parentId, ref string filter)
        {
            string sCourseCategoryCommand =
                @"select ID
                   from HR_TR_TrainClassType
                   where ParentID='" + EscapeSql(parentId)+"'";

            DataTable dataResult;
            DbUtils.RunSelectCommand(sCourseCategoryCommand, out dataResult);
            if (dataResult != null && dataResult.Rows.Count > 0)
            {
                foreach (DataRow row in dataResult.Rows)
                {
                    string curId = row["ID"].ToString();

                    filter += " or v_HR_EmpTrainNoteReport.ClassCategoryID='" + curId + "' ";

                    this.BuildCourseCategoryFilter(curId, ref filter);
                }
            }
        }

        /// <summary>
        /// 删除操作提交时代码(数据库操作)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbDelete_Click(object sender, EventArgs e)
        {
            // An empty hidden value means nothing was selected, so no delete happens and the grid
            // is not rebuilt.
            if (hdnoteid.Value == "")
                return;
            string id = hdnoteid.Value;
            string[] ids = id.Split(',');
            EmpTrainNote et = null;
            foreach (string sid in ids)
            {
                if (sid == "")
                    continue;
                // A malformed id throws FormatException here, after the earlier ids in the list
                // have already been deleted.
                Guid curId = new Guid(sid);
                // One EmpTrainNote is built from the first id and then reused by setting ID before
                // each Delete.
                if (et == null)
                {
                    et = new EmpTrainNote(curId);
                }
                else
                {
                    et.ID = curId;
                }
                et.Delete();
            }

            //重载
            this.Init_HRPrint();
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and Click handlers are
			// attached before those events can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbDelete.Click += new EventHandler(lbDelete_Click);
		}
		#endregion
	}
}
