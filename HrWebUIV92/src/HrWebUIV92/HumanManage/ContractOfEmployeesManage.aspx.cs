/*
 * Shows a report of employees' current contracts in the myLedger HRPrint control. GetSqlString
 * builds one statement from the SchemaSession chosen by Request["Type"]. It combines a select list
 * that always starts with Em_ID and ID, fixed left joins plus any extra tables the schema XML
 * names, and fixed where conditions. It then adds filters from the schema's '~'-separated advanced
 * string, an org-unit permission condition from MakeRangeCode, and the ordering. The finished SQL
 * is cached in ViewState, so the refresh button reruns the same query. Failures reach the user as
 * alert script written to ltscript.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HR330;
using Kingdee.ERP.HRMS.BusinessFacade.Function;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// ContractOfEmployeesManage 的摘要说明。
	/// </summary>
	public class ContractOfEmployeesManage : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.LinkButton lbnRefresh;
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		protected System.Web.UI.HtmlControls.HtmlInputHidden PageRtnValue;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// Once set, GetSqlString returns this text unchanged for as long as the page's ViewState
		/// lives, so later schema changes do not reach this page instance.
		/// </summary>
		protected string SqlString
		{
			set { ViewState["SqlString"] = value; }

			get { return (string)ViewState["SqlString"]; }
		}

		protected string EmpIds
		{
			set { ViewState["EmpIds"] = value; }

			get { return (string)ViewState["EmpIds"]; }
		}

		protected string BeginTime
		{
			set { ViewState["BeginTime"] = value; }

			get { return (string)ViewState["BeginTime"]; }
		}
		protected string EndTime
		{
			set { ViewState["EndTime"] = value; }

			get { return (string)ViewState["EndTime"]; }
		}
		/// <summary>
		/// Stored as a bool but read back through ToString and bool.Parse; returns false when
		/// nothing is stored.
		/// </summary>
		protected bool ChooseContractChecked
		{
			set { ViewState["chooseContractChecked"] = value; }

			get
			{
				if ((ViewState["chooseContractChecked"] != null) && (ViewState["chooseContractChecked"].ToString() != string.Empty))
				{
					return bool.Parse(ViewState["chooseContractChecked"].ToString());
				}
        else
        {
          return false;
        }
			}
		}
		/// <summary>
		/// Returns an empty string rather than null when unset. GetSqlString stores the raw
		/// advanced-filter contract id here.
		/// </summary>
		protected string ContractID
		{
			set { ViewState["ContractID"] = value; }

			get
			{
				if ((ViewState["ContractID"] != null) && (ViewState["ContractID"].ToString() != string.Empty))
				{
					return ViewState["ContractID"].ToString();
				}
				return string.Empty;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(ContractOfEmployeesManage));

			this.MyBanner1.text = HRResource.GetResource("职员合同管理列表", "009019031229");
      // Cleared on every request so that script written on an earlier request is not emitted
      // again.
      ltscript.Text = "";
			if (!IsPostBack)
			{
        //防止下一次新建的合同时为修改状态
        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractBatchEdit.ClearSession();
        BindGrid();
			}
		}

		#region 创建报表
		private void BindGrid()
		{
			DataTable dataTable = null;

			try
			{
				dataTable = GetDataSource();

				if (dataTable == null || dataTable.Rows.Count == 0)
				{
					BindNullGrid(true);
				}
				else
				{
					BindDataTableToGrid(dataTable);
				}
			}
			catch (Exception ex)
			{
				// On any failure, the placeholder grid is bound without the no-records alert, and
				// the failure alert below is written instead.
				BindNullGrid(false);

				string movedMessage = string.Format("{0}[{1}]", HRResource.GetResource("取数失败！", "009019031832"), ex.Message);

				// Escapes carriage returns, line feeds and both quote kinds so the message stays
				// inside the double-quoted script string; for example, it's becomes it\'s.
				movedMessage = movedMessage.Replace("\r", "\\r").Replace("\n", "\\n").Replace("'", "\\'").Replace("\"", "\\\"");
				this.ltscript.Text = string.Format("alert(\"{0}\");", movedMessage);
			}
		}

		/// <summary>
		/// Binds a table with a single ID column of width 0, so a report still renders when there
		/// is no data. HeaderText keeps the trailing pipe ("ID|"), while FieldText and
		/// ItemWidthText drop it ("ID", "0").
		/// </summary>
		private void BindNullGrid(bool isAlert)
		{
			Kingdee.ERP.HRMS.KDHRWebControls.HRPrint report = this.myLedger;
			DataTable dataSource = new DataTable();
			dataSource.Columns.Add("ID", typeof(string));
			report.DataSource = dataSource;

			//由DataSource生成表格Columns
			for (int i = 0; i < dataSource.Columns.Count; i++)
			{
				this.CreateGridColumn(dataSource.Columns[i]);
			}

			//获取ColumnsText和ItemWidth
			string columnsText = "ID|";
			string itemwidth = "0|";

			//设置报表属性并绑定数据源
			report.HideColsCount = 2;
			report.ShowOrder = false;
			report.Tag = HRResource.GetResource("职员合同管理列表", "009019031229");
			report.HeaderText = columnsText;
			report.FieldText = columnsText.Substring(0, columnsText.Length - 1);
			report.ItemWidthText = itemwidth.Substring(0, itemwidth.Length - 1);

			if (isAlert)
			{
				this.ltscript.Text = "alert('" + HRResource.GetResource(" 没有查询到职员合同记录，请重新查询! ", "009019031230") + "');";
			}
		}
        

		private void BindDataTableToGrid(DataTable dt)
		{
			Kingdee.ERP.HRMS.KDHRWebControls.HRPrint report = this.myLedger;
			report.DataSource = dt;

			//由DataSource生成表格Columns
			for (int i = 0; i < dt.Columns.Count; i++)
				this.CreateGridColumn(dt.Columns[i]);

			//获取ColumnsText和ItemWidth
			string columnsText = "";
			string itemwidth = "";

      // The Substring calls below remove the last pipe, which needs at least one column;
      // GetSelectSql always supplies Em_ID and ID.
      GetReportSetting(dt, ref columnsText, ref  itemwidth);

			//设置报表属性并绑定数据源
			report.HideColsCount = 2;
			report.ShowOrder = true;
			report.Tag = HRResource.GetResource("职员合同管理列表", "009019031229");
			report.HeaderText = columnsText;
			report.FieldText = columnsText.Substring(0, columnsText.Length - 1);
			report.ItemWidthText = itemwidth.Substring(0, itemwidth.Length - 1);
		}

      /// <summary>
      /// Appends each column name plus "|" to columnsText, and a matching width plus "|" to
      /// itemWidth. A width is the name's character count times a factor chosen by column and
      /// culture. For an ordinary 4-character name, the width is 40 under "en" and 80 otherwise.
      /// </summary>
      private static void GetReportSetting(DataTable dt, ref string columnsText, ref string itemWidth)
      {
        // The checks below compare against exactly "en", so a culture named "en-us" takes the
        // non-English factors.
        string currentCulture = HRResource.GetCultureInfo().Name.ToLower();

        for (int i = 0; i < dt.Columns.Count; i++)
        {
          columnsText += dt.Columns[i].ColumnName;
          columnsText += "|";

          if (dt.Columns[i].ColumnName == Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractControlReport.GetFieldName("CBA47B2B-CAC6-45D3-BD10-EB5BC7850B3C")
            || dt.Columns[i].ColumnName == Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractControlReport.GetFieldName("5C5420A1-CBC6-4263-AD63-0E801A3511A9")
            || dt.Columns[i].ColumnName == Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractControlReport.GetFieldName("ECABC9C6-AB1B-4B7D-815F-46B2B4246C79")
            || dt.Columns[i].ColumnName == Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractControlReport.GetFieldName("81C24485-280F-4304-BF9A-57ED47A5DA8F"))
          {
            if (currentCulture == "en")
            {
              itemWidth += (dt.Columns[i].ColumnName.Length * 15).ToString();
            }
            else
            {
              itemWidth += (dt.Columns[i].ColumnName.Length * 40).ToString();
            }
          }
          else if (dt.Columns[i].ColumnName == "ID" || dt.Columns[i].ColumnName == "EM_ID")
          {
            itemWidth += "0";
          }
          else if (dt.Columns[i].ColumnName == Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractControlReport.GetFieldName("A9A85984-2C37-4222-B43E-7F2D63AFD086"))
          {
            if (currentCulture == "en")
            {
              itemWidth += (dt.Columns[i].ColumnName.Length * 15).ToString();
            }
            else
            {
              itemWidth += (dt.Columns[i].ColumnName.Length * 25).ToString();
            }
          }
          else
          {
            if (currentCulture == "en")
            {
              itemWidth += (dt.Columns[i].ColumnName.Length * 10).ToString();
            }
            else
            {
              itemWidth += (dt.Columns[i].ColumnName.Length * 20).ToString();
            }
          }

          itemWidth += "|";
        }
      }

		#endregion

		#region ------事件处理------
		/// <summary>
		/// Reruns GetDataSource, which reuses the SQL cached in SqlString, so a refresh picks up
		/// changed data under the same filters. It then reapplies the same report settings as
		/// BindDataTableToGrid.
		/// </summary>
		private void lbnRefresh_Click(object sender, System.EventArgs e)
		{
			Kingdee.ERP.HRMS.KDHRWebControls.HRPrint report = this.myLedger;
			DataTable dt = this.GetDataSource();
			report.DataSource = dt;
			string columnsText = "";
			string itemwidth = "";
			GetReportSetting(dt, ref columnsText, ref itemwidth);
			//设置报表属性并绑定数据源
			report.HideColsCount = 2;
			report.ShowOrder = true;
			report.Tag = HRResource.GetResource("职员合同管理列表", "009019031229");
			report.HeaderText = columnsText;
			report.FieldText = columnsText.Substring(0, columnsText.Length - 1);
			report.ItemWidthText = itemwidth.Substring(0, itemwidth.Length - 1);
		}
		#endregion

		#region ------函数---------
		/// <summary>
		/// Turns each permitted range into a LIKE prefix on the org unit code, ORed inside one AND
		/// group. With ranges "01" and "03" the result is " AND ( ( s__ORG_Unit.Code Like '01%')
		/// OR  ( s__ORG_Unit.Code Like '03%') )". With no ranges it returns " AND (1=2)", which
		/// matches no rows.
		/// </summary>
		private string MakeRangeCode()
		{
			string strOwner = "539FA153-B9FD-4270-9939-E9E13F5E347A";
			string[] permittedRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(strOwner));

			string rtn = "";

			for (int i = 0; i < permittedRanges.Length; i++)
			{
				if (i == 0)
				{
					rtn = " AND (";
				}
				else
				{
					rtn += " OR ";
				}

				rtn += " ( s__ORG_Unit.Code Like '" + permittedRanges[i] + "%') ";
			}
			if (rtn != "")
			{
				rtn += ")";
			}
			else
			{
				rtn = " AND (1=2)";
			}

			return rtn;
		}

		/// <summary>
		/// Returns the cached SqlString if there is one. Otherwise it appends select, from and
		/// joins, where, advanced filters, permission range and order, in that order, and caches
		/// the result before returning it.
		/// </summary>
		private string GetSqlString()
		{
      if (SqlString != null)
      {
        return SqlString;
      }
			string strRangeCode = MakeRangeCode();       //取得权限

			StringBuilder sbSql = new StringBuilder();

			//获取SCHName,SQLCommand
      SchemaSession sch=Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
      // An empty schema select becomes "*", so GetSelectSql never receives an empty string from
      // here.
      string select = (sch.SqlSelect == "") ? "*" : sch.SqlSelect;	//生成报表的Select,SQLSELECT
			string where = (sch.SqlWhere == "") ? "" : sch.SqlWhere;		//生成报表的Where
			string order = (sch.SqlOrder == "")
				? " Order By s__ORG_Unit.Code,s__HM_Employees.Code,s__ORG_Position.Code,s__HM_Em_WorkInfo.EnterDate,s__HM_Em_WorkInfo.InDueDate"
				: " Order By " + sch.SqlOrder;	//生成报表的Order,Employees.Area

			#region ************首先获取select，再确定from，最后确定where******************
			select = this.GetSelectSql(select);
			sbSql.Append(select);//首先获取select，再确定from，最后确定where
			sbSql.Append(GetFromSql(select, where, order));

			where = GetWhereSql(where);
			sbSql.Append(where);
			#endregion

			#region 高级查询处理
			string advance = sch.SqlWhereAdvance;
			string contractAdvance;
			// The advanced string must split into at least four '~' parts: [0] category id, [1]
			// contract id, [2] owner part, [3] bool flag. Fewer parts throw
			// IndexOutOfRangeException.
			string[] advanceData = advance.Split('~');
			string contractCategoryIDsWhere = "";
			string contractIDWhere = "";
			string empIDsWhere = "";

			// An empty flag skips all category and contract filtering. Otherwise the value must
			// parse with bool.Parse, or the exception reaches BindGrid's handler.
			if (advanceData[3] != string.Empty)//是否选中枚举值
			{
				ChooseContractChecked = bool.Parse(advanceData[3]);
				if (ChooseContractChecked)//对合同进行过滤
				{
					if (advanceData[0] != string.Empty)
					{
						contractCategoryIDsWhere = advanceData[0];
						if (contractCategoryIDsWhere != "")
						{
							contractCategoryIDsWhere = " AND s__HM_EM_Contracts.ContractCategoryID ='" + contractCategoryIDsWhere.Replace("'", "''") + "'";
						}
					}
					else
					{
						// The alert and redirect script is written, but the method goes on and
						// caches a query with no category condition.
						ltscript.Text = "alert('" + HRResource.GetResource(" 合同类别不能为空，请重新查询！", "009019031231")
							+ "');location.href('../Public/ReportFilter.aspx?usedfor=HumanManage&Type=HTGL"
							+ "&path=../HumanManage/ContractOfEmployeesManage.aspx"
							+ "&URL=../Report/WebReport_Main.aspx?ReportType=2');";
					}
					if (advanceData[1] != string.Empty)
					{
						contractIDWhere = advanceData[1];
						ContractID = contractIDWhere;
						if (contractIDWhere != "")
							contractIDWhere = " AND s__HM_EM_Contracts.ContractID ='" + contractIDWhere.Replace("'", "''") + "'";
					}
				}
				else
				{
					// With the flag false, contracts are limited to the categories LeafageList
					// returns. For example, IDs a and b give " AND
					// s__HM_EM_Contracts.ContractCategoryID in ('a','b')".
					DataTable dt = new DataTable();
					string Ids = "";
					dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractCategory.LeafageList();
					int count = dt.Rows.Count;
					// With no categories, only the alert is written and no category condition is
					// added.
					if (count == 0)
					{
						ltscript.Text = "alert('" + HRResource.GetResource("您没有任何一个合同类别的查询权限！只有成为合同类别的拥有者后，才能查询该类别的合同记录。", "009019031244")
							+ "');location.href('../Public/ReportFilter.aspx?usedfor=HumanManage&Type=HTGL"
							+ "&path=../HumanManage/ContractOfEmployeesManage.aspx"
							+ "&URL=../Report/WebReport_Main.aspx?ReportType=2');";
					}
					else
					{
						for (int i = 0; i < count; i++)
						{
							Ids += "'" + dt.Rows[i]["ID"].ToString() + "',";
						}

						while (Ids.EndsWith(","))
							Ids = Ids.Substring(0, Ids.Length - 1);

						if (Ids.Length > 0)
						{
							contractCategoryIDsWhere = " AND s__HM_EM_Contracts.ContractCategoryID in (" + Ids + ")";
						}
					}
				}
			}

			// Part [2] must contain '!', because owner[1] is read; the text after it is a comma
			// list of employee ids. For "x!e1,e2", keys becomes ", 'e1' , 'e2' ", and Substring(1)
			// drops the leading comma.
			if (advanceData[2] != string.Empty)//授权范围+员工
			{
				string[] owner = advanceData[2].Split('!');

				if (owner[1] != string.Empty)
				{
					string[] Owners = owner[1].Split(',');
					string keys = "";
					for (int ii = 0; ii < Owners.Length; ii++)
					{
						keys += ", '" + Owners[ii].Replace("'", "''") + "' ";
					}
					if (keys != "")
					{
						empIDsWhere = " AND s__HM_Employees.EM_ID in(" + keys.Substring(1) + ") ";
					}
					else
					{
						empIDsWhere = " AND (1=2)";
					}
				}
			}

			// Each piece begins with " AND", so they chain directly after the where clause. Empty
			// pieces add nothing, and the permission range always comes last.
			contractAdvance = contractCategoryIDsWhere + contractIDWhere + empIDsWhere + strRangeCode;
			#endregion

			sbSql.Append(contractAdvance);
			sbSql.Append(order);
      SqlString = sbSql.ToString();
			return SqlString;
		}

		/// <summary>
		/// 检查列
		/// </summary>
		private void CreateGridColumn(DataColumn column)
		{
			// Only columns whose type is not Guid get a BoundColumn, headed and bound by the
			// column name, with wrapping off.
			if (column.DataType != System.Type.GetType("System.Guid"))
			{
				System.Web.UI.WebControls.BoundColumn bc = new System.Web.UI.WebControls.BoundColumn();
				bc.HeaderText = column.ColumnName;
				bc.DataField = column.ColumnName;
				bc.ItemStyle.Wrap = false;
			}
		}

		/// <summary>
		/// The fixed joins attach contract details, employee, work, position, unit and public-code
		/// tables under fixed aliases. tablesString records every alias already joined, so each
		/// further table named by the schema's Select, Where and Order sections is added at most
		/// once.
		/// </summary>
		private string GetFromSql(string select, string where, string order)	   //构建From剪缀
		{
			StringBuilder sbJoins = new StringBuilder();

			#region 组织From剪缀
			sbJoins.Append("\r\nFROM HM_EM_Contracts s__HM_EM_Contracts");
			sbJoins.Append("\r\nLEFT JOIN HM_EM_ContractInfo s__HM_EM_ContractInfo ON s__HM_EM_ContractInfo.ContractID=s__HM_EM_Contracts.ContractID");
			sbJoins.Append("\r\nLEFT JOIN HM_Employees s__HM_Employees ON s__HM_EM_Contracts.EM_ID = s__HM_Employees.EM_ID ");
			sbJoins.Append("\r\nLEFT JOIN HM_Employees HM_Employees1 ON s__HM_EM_Contracts.A_DelegatePerson = HM_Employees1.EM_ID ");
			sbJoins.Append("\r\nLEFT JOIN HM_EmployeesAddInfo s__HM_EmployeesAddInfo ON s__HM_Employees.EM_ID = s__HM_EmployeesAddInfo.EM_ID ");
			sbJoins.Append("\r\nLEFT JOIN HM_EM_SkillInfo s__HM_EM_SkillInfo ON s__HM_Employees.EM_ID = s__HM_EM_SkillInfo.EM_ID AND s__HM_EM_SkillInfo.IsDefaultSingletonValue = 1 ");
			sbJoins.Append("\r\nLEFT JOIN HM_EM_WorkInfo s__HM_EM_WorkInfo ON s__HM_EM_WorkInfo.EM_ID = s__HM_Employees.EM_ID ");
			sbJoins.Append("\r\nLEFT JOIN HM_EM_WorkAddInfo s__HM_EM_WorkAddInfo ON s__HM_EM_WorkAddInfo.EM_ID = s__HM_EM_WorkInfo.EM_ID ");
			sbJoins.Append("\r\nLEFT JOIN HM_EM_WorkType s__HM_EM_WorkType ON s__HM_EM_WorkType.ID = s__HM_Em_WorkInfo.Type_");
			sbJoins.Append("\r\nLEFT JOIN ORG_JobClass s__ORG_JobClass ON s__ORG_JobClass.ID=s__HM_Em_WorkInfo.GradeID");
			sbJoins.Append("\r\nLEFT JOIN ORG_Job s__ORG_Job ON s__ORG_Job.ID = s__ORG_JobClass.JobID");
			sbJoins.Append("\r\nLEFT JOIN ORG_Position_Employee s__ORG_Position_Employee ON s__ORG_Position_Employee.EmID = s__HM_Employees.EM_ID ");
			sbJoins.Append("\r\nLEFT JOIN ORG_Position s__ORG_Position ON s__ORG_Position.ID = s__ORG_Position_Employee.PositionID ");
			sbJoins.Append("\r\nLEFT JOIN ORG_Unit s__ORG_Unit ON s__ORG_Unit.ID = s__ORG_Position.UnitID ");
			sbJoins.Append("\r\nLEFT JOIN ORG_Unit s__OrgUnitA ON s__OrgUnitA.ID = s__HM_EM_Contracts.A_UnitID");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_PublicCode s__HR_Base_PublicCode ON s__HR_Base_PublicCode.FID = s__HM_EmployeesAddInfo.FCostCenterID");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_PublicCode HR_Base_PublicCode1 ON HR_Base_PublicCode1.FID = s__HM_EM_Contracts.ContractStatus");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc ON s__hbpc.FID = s__HM_EM_Contracts.FWorkContractType");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc1 ON s__hbpc1.FID = s__HM_EM_Contracts.FEndWorkContractReason");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc2 ON s__hbpc2.FEnum = s__HM_Em_WorkInfo.FIsReserved AND s__hbpc2.FCategoryTypeID='36923DC7-D782-4A8E-AB5E-BB97F80D069B'");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc3 ON s__hbpc3.FEnum = s__HM_Em_WorkInfo.FIsReview AND s__hbpc3.FCategoryTypeID='36923DC7-D782-4A8E-AB5E-BB97F80D069B'");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc4 ON s__hbpc4.FID = s__HM_EmployeesAddInfo.WorkAddress AND s__hbpc4.FCategoryTypeID='8BC4238B-6F41-4B69-8510-95B63F687FE2'");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_PublicCode s__hbpc5 ON s__hbpc5.FID = s__HM_EmployeesAddInfo.OtherUnit AND s__hbpc5.FCategoryTypeID='58E7EF4A-FEA1-4242-866B-F8F341F718CF'");
			sbJoins.Append("\r\nLEFT JOIN HR_Base_Item s__HR_Base_Item ON s__HR_Base_Item.FItemID=s__HM_EM_ContractInfo.CategoryID");
			#endregion

			// Lookups search for "[name]", so the pipes only separate entries, and the last three,
			// written without pipes, still match.
			string tablesString =
				"[s__HM_EM_Contracts]" +
				"|[s__HM_EM_ContractInfo]" +
				"|[s__HM_Employees]" +
				"|[HM_Employees1]" +
				"|[s__HM_EmployeesAddInfo]" +
				"|[s__HM_EM_SkillInfo]" +
				"|[s__HM_EM_WorkInfo]" +
				"|[s__HM_EM_WorkAddInfo]" +
				"|[s__HM_EM_WorkType]" +
				"|[s__ORG_JobClass]" +
				"|[s__ORG_Job]" +
				"|[s__ORG_Position_Employee]" +
				"|[s__ORG_Position]" +
				"|[s__ORG_Unit]" +
				"|[s__OrgUnitA]" +
				"|[s__HR_Base_PublicCode]" +
				"|[HR_Base_PublicCode1]" +
				"|[s__hbpc]" +
				"|[s__hbpc1]" +
				"|[s__HR_Base_Item]" +
				"|[s__HM_EM_Data]" +
        "|[s__hbpc2]" +
				"|[s__hbpc3][s__hbpc4][s__hbpc5]";

			sbJoins.Append(GetLeftJoinTable("Select", ref tablesString));
			sbJoins.Append(GetLeftJoinTable("Where", ref tablesString));
			sbJoins.Append(GetLeftJoinTable("Order", ref tablesString));

			return sbJoins.ToString();
		}

		/// <summary>
		/// Reads the same SchemaSession again and walks the children of the first element named
		/// nodeName; each child needs sysName and tableName attributes. A table not yet in
		/// strTables is recorded there, and its join text comes from
		/// ContractControlReport.GetSqlFromPart on a new line.
		/// </summary>
		private string GetLeftJoinTable(string nodeName, ref string strTables)
		{
			StringBuilder sbText = new StringBuilder();

			SchemaSession sch =SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
			if (sch != null)
			{
				XmlNodeList xmlNodes = sch.SchemaContent.GetElementsByTagName(nodeName);

				foreach (XmlNode xmlNode in xmlNodes[0].ChildNodes)
				{
					string sysName = xmlNode.Attributes["sysName"].Value;
					string table = xmlNode.Attributes["tableName"].Value;

					if (strTables.IndexOf("[" + table + "]") == -1)	//当前表还没有进入SQL，此时应该在最后设置表的关联关系
					{
						strTables += "|[" + table + "]";
						sbText.Append("\r\n" + ContractControlReport.GetSqlFromPart(sysName, table));
					}
				}
			}
			return sbText.ToString();
		}

		/// <summary>
		/// 报表
		/// </summary>
		/// <returns></returns>
		private DataTable GetDataSource()
		{
			DataTable dt;
			DbUtils.RunSelectCommand(this.GetSqlString(), out dt);

			for (int i = 0; i < dt.Columns.Count; i++)
			{
				//首先添加grid 列头
				this.CreateGridColumn(dt.Columns[i]);
			}
			return dt;
		}

		/// <summary>
		/// Puts the schema's where text in parentheses ahead of the fixed conditions, so an OR
		/// inside it cannot loosen them. For example, "a=1 OR b=2" gives " WHERE (a=1 OR b=2) AND
		/// s__HM_Employees.Status = 1 ...". Blank or whitespace-only text yields only the fixed
		/// conditions.
		/// </summary>
		private string GetWhereSql(string data)					//构建Where剪缀
		{
			string where = "s__HM_Employees.Status = 1 AND s__HM_EM_Contracts.IsCurrentStatus=1 "
				+ "AND s__HM_EM_Contracts.ContractStatus<>'53E9D1C7-B37C-477B-8526-39EA0EF31666' "
				+ "AND s__HM_EM_Contracts.ContractStatus<>'19249139-ADB8-457F-9790-ADED8FB75042' "
				+ "AND s__ORG_Position_Employee.IsPrimary = 1 "
				+ " AND s__ORG_Position.IsDelete = 0 "
				+ "AND s__ORG_Unit.StatusID = 1 ";

			if (data.Trim().Length == 0)
				return " WHERE " + where;
			else
				return " WHERE (" + data + ") AND " + where;
		}

		private string GetSelectSql(string data)		//构建Select剪缀
		{
			// Every result therefore starts with Em_ID and ID, the two leading columns that match
			// HideColsCount 2 on the report.
			return (data == "") ? "" : "SELECT s__HM_EM_Contracts.Em_ID,s__HM_EM_Contracts.ID," + data;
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
			this.lbnRefresh.Click += new System.EventHandler(this.lbnRefresh_Click);
		}
		#endregion
	}
}
