/*
 * Builds a printable report of user rights. The chosen users, or the users matched by the hidden
 * filter fields, are read from v_HR_UserRight. Each user row is followed by detail rows that list
 * the menu rights and organisation-unit scopes of that employee's positions, and the result is
 * bound to the HRPrint ledger. Page_Load fills userids only on the first request, so on a Query
 * postback the field is back to its empty initial value and GetDatasource takes the hidden-field
 * branch. BindLedger stores the culture in ViewState before GetDatasource runs, because
 * AdjustDataTable reads it to pick the menu name column.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using HRMSUIV92.UserControls;
using Kingdee.HR.Base;
namespace HrWebUIV92.SysManage
{
	public class ShowRightByUsers : KDBasePage
	{
		protected framebase MyBanner1;
		protected HRPrint myLedger;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidSelect;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidWhere;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidWhereAdvance;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidSort;

		/// <summary>
		/// Quoted, comma-joined GUID list for the IN clause. When it is empty, the hidden filter
		/// fields are used instead.
		/// </summary>
		private string userids = string.Empty;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ShowRightByUsers));
            if (!Page.IsPostBack)
            {
                if (Page.Request["UsersID"] != null && Page.Request["UsersID"].ToString() != string.Empty)
                    userids = GetSafeIDList(Page.Request["UsersID"]);
                else
                    userids = Guid.Empty.ToString();
                BindLedger();

            }
		}

        /// <summary>
        /// Keeps only entries that parse as GUIDs and returns them in canonical form joined by
        /// "','", so the caller's surrounding quotes complete every item. For example, " g1
        /// ,bad,g2" gives "g1','g2". With nothing valid it returns Guid.Empty's string, so the IN
        /// list always has one element.
        /// </summary>
        private string GetSafeIDList(string ids)
        {
            ArrayList list = new ArrayList();
            foreach (string id in ids.Split(','))
            {
                Guid parsedId;
                if (Guid.TryParse(id.Trim(), out parsedId))
                    list.Add(parsedId.ToString());
            }
            if (list.Count == 0)
                return Guid.Empty.ToString();
            return string.Join("','", (string[])list.ToArray(typeof(string)));
        }

        private void BindLedger()
        {
            bool IsEn = false;
            ViewState["CultureName"] = base.CultureName.ToLower();
            if (ViewState["CultureName"].ToString() == "en")
                IsEn = true;
            DataTable dt = GetDatasource();
            string HeadTextstr = "";
            string FieldTextStr = "";
            string ItemAlignStr = "";
            // Starts at 1 to leave out column 0, HM_Employees_EM_ID, which both queries select
            // first and which is only used to find positions. Every entry ends in "|", the
            // separator the ledger properties are built with.
            for (int i = 1; i < dt.Columns.Count; i++)
            {
                HeadTextstr += dt.Columns[i].ColumnName;
                HeadTextstr += "|";
                // Only the last two columns get "L", which are menu right and unit scope in the
                // ID-list query; the others get an empty alignment.
                if ((i == dt.Columns.Count - 1) || (i == dt.Columns.Count - 2))
                {
                    ItemAlignStr += "L";
                }
                ItemAlignStr += "|";
                // Width is the column name length times 10 for English and times 20 otherwise, so
                // a 4-character name gives 40 or 80.
                if (IsEn)
                    FieldTextStr += (dt.Columns[i].ColumnName.Length * 10);
                else
                    FieldTextStr += (dt.Columns[i].ColumnName.Length * 20);
                FieldTextStr += "|";
            }



            myLedger.DataSource = dt;
            myLedger.ShowOrder = true;
            myLedger.Tag = HRResource.GetResource("用户权限", "009019028495");
            myLedger.HeaderText = HeadTextstr;

            // Substring drops the trailing "|" left by the loop; HeaderText above keeps it.
            myLedger.FieldText = HeadTextstr.Substring(0, HeadTextstr.Length - 1);
            myLedger.ItemAlignText = ItemAlignStr.Substring(0, ItemAlignStr.Length - 1);
            myLedger.ItemWidthText = FieldTextStr.Substring(0, FieldTextStr.Length - 1);
 
		}
		private DataTable GetDatasource()
		{
			string SQLStr = "";
			// Both branches select HM_Employees_EM_ID first, because BindLedger skips column 0 and
			// AdjustDataTable reads that column by name.
			if (userids != string.Empty)
            {
				SQLStr = "select HM_Employees_EM_ID,HRMS_Users_Account as ["
            + HRResource.GetResource("账号", "009019028496")
					+ "],HM_EMPLOYEES_Name as ["
                + HRResource.GetResource("姓名", "009019027766")
					+ "],ORG_POSITION_Name as ["
                + HRResource.GetResource("职务名称", "009019028497")
					+ "],MenuRight as ["
                + HRResource.GetResource("功能菜单权限", "009019028498")
					+ "],RightScope as ["
                + HRResource.GetResource("组织单元查看范围权限", "009019028499")
				+ "] from v_HR_UserRight";
				// userids already carries the inner "','" separators from GetSafeIDList, so only
				// the outer quotes are added here.
				SQLStr += " where HRMS_Users_ID in ('" + userids + "')";
			}
			else
			{
				string Select = hidSelect.Value;
				string WhereStd = hidWhere.Value;
				string WhereAdvance = hidWhereAdvance.Value;
				string SortStr =  hidSort.Value;
				string WhereStr ="";
				// Empty hidden fields fall back to all columns, an always-true condition and
				// sorting by account.
				Select = (Select == "") ? " * " : Select ;
				WhereStd = (WhereStd == "") ? " 1 = 1 " : WhereStd;
				SortStr = (SortStr == "") ? " HRMS_Users_Account " : SortStr;
				// The advanced filter is three '~'-separated segments: employee, position and
				// organisation unit. In each segment, the text after the first ';' is a comma list
				// that becomes a quoted IN list, and an empty list adds no condition.
				if (WhereAdvance.Length > 6)
				{
					string[] WhereAdvanceArr;
					WhereAdvanceArr = WhereAdvance.Split('~');
					string EmployeeAdvanceStr, PositionAdvanceStr, RightAdvanceStr;
					EmployeeAdvanceStr = WhereAdvanceArr[0].Substring(WhereAdvanceArr[0].IndexOf(";") + 1).Replace(",", "','");
					PositionAdvanceStr = WhereAdvanceArr[1].Substring(WhereAdvanceArr[1].IndexOf(";") + 1).Replace(",", "','");
					RightAdvanceStr = WhereAdvanceArr[2].Substring(WhereAdvanceArr[2].IndexOf(";") + 1).Replace(",", "','");
					if (EmployeeAdvanceStr != "")
						WhereStr += " AND HM_Employees_EM_ID in ('" + EmployeeAdvanceStr + "') ";
					if (PositionAdvanceStr != "")
						WhereStr += " AND org_position_ID in ('" + PositionAdvanceStr + "') ";
					if (RightAdvanceStr != "")
						WhereStr += " AND ORG_Unit_ID in ('" + RightAdvanceStr + "') ";
				}

				SQLStr = "Select HM_Employees_EM_ID," + Select + " From v_HR_UserRight Where" + WhereStd + WhereStr+"Order by"+SortStr;
			}


			// Any failure in the query or in AdjustDataTable yields null. An empty result is
			// returned as is, without detail rows.
			try
			{
				DataTable dt=new DataTable();
				DbUtils.RunSelectCommand(SQLStr, out dt);
				if (dt.Rows.Count > 0)
				{
					return AdjustDataTable(dt);
				}
				else
				{
					return dt;
				}
				
			}
			catch
			{
				return null;
			}

		}

		#region Web Form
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
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			
		}
		#endregion

		private void lbQuery_Click(object sender, System.EventArgs e)
		{
			BindLedger();
		}

		/// <summary>
		/// Collects each distinct employee ID once into an "EM_ID='…' or EM_ID='…'" expression. It
		/// then loads the position rights of all those employees in a single call, which
		/// AdjustDataTable filters per employee.
		/// </summary>
		private DataTable GetPositionsByEmpTable(DataTable dt)
		{
			ArrayList al = new ArrayList ();
			string sWhere = "";
			foreach(System.Data.DataRow dr in dt.Rows)
			{
				if (!al.Contains(dr["HM_Employees_EM_ID"]))
				{
					al.Add (dr["HM_Employees_EM_ID"]);
					if(sWhere.Length>0)
						sWhere+=" or ";
					sWhere += string.Format("EM_ID='{0}'",dr["HM_Employees_EM_ID"].ToString());
				}
			}

			return Right.GetPositionRightByEmp(sWhere);


		}


		/// <summary>
		/// Returns a table with the source schema in which each source row is followed by its
		/// detail rows. Detail rows fill only the menu-right and unit-scope columns, so their other
		/// cells stay empty beneath the user row.
		/// </summary>
		private DataTable AdjustDataTable(DataTable dt)
		{
			DataSet ds = new DataSet ();
			DataTable NewDt=dt.Clone();
			
			ds.Tables.Add(NewDt);
			DataTable dtPos = GetPositionsByEmpTable(dt);
			
			foreach (System.Data.DataRow dr in dt.Rows)
			{
				NewDt.ImportRow(dr);

				DataTable dtEmpPos = Position.GetSelfPositions(new System.Guid(dr["HM_Employees_EM_ID"].ToString()));
				// A fresh copy per employee keeps the row filter and ChangeMenuRightRange from
				// altering the shared position table.
				DataTable dtNow = dtPos.Copy();
				DataView dv;
				if(dtEmpPos.Rows.Count==1)
				{
					dv = new DataView(dtNow);
					dv.RowFilter = string.Format ("PositionID='{0}'",dtEmpPos.Rows[0]["ID"].ToString());
				}
				else
				{
					// Several positions are joined with OR. With no positions the filter "1=0"
					// matches nothing, so that user gets no detail rows.
					string sFilter = "";
					for(int i=0;i<dtEmpPos.Rows.Count;i++)
					{
						if(sFilter.Length>0)
							sFilter+=" or ";
						sFilter += string.Format ("PositionID='{0}'",dtEmpPos.Rows[i]["ID"].ToString());
					}
					if (sFilter.Length == 0)
						sFilter = "1=0";
					
					dv = new DataView(dtNow);
					dv.RowFilter = sFilter;
				}

				Right.ChangeMenuRightRange(dv);
				dv.Sort="MenuSequence,uOrderCode";
				foreach(DataRowView drDetail in dv)
				{
					DataRow NowRow = NewDt.NewRow();
					// These resource strings are the column aliases from the ID-list query, so
					// NowRow can be indexed by them.
					string menurangetext = HRResource.GetResource("功能菜单权限", "009019028498"); //功能菜单权限
					string rowrangetext = HRResource.GetResource("组织单元查看范围权限", "009019028499");//组织单元查看范围权限
					// "en" shows MenuNameEn, "zh-cht" shows MenuNameCht, and any other culture
					// shows rName.
					if (ViewState["CultureName"].ToString() == "en")
						NowRow[menurangetext] = drDetail["MenuNameEn"];
					else if (ViewState["CultureName"].ToString() == "zh-cht")
						NowRow[menurangetext] = drDetail["MenuNameCht"];
					else
						NowRow[menurangetext] = drDetail["rName"];
					NowRow[rowrangetext] = drDetail["uFullName"];
					NewDt.Rows.Add(NowRow);
				}
			}

			return NewDt;

		}

	}
}
