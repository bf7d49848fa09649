/*
 * Builds the training requirement report on its first load. GetDataSource takes the query schema
 * chosen by Type and adds two hidden leading columns and some text conversions to its SQL. It then
 * builds a filter from the pipe-separated advanced condition plus the user's permission ranges,
 * runs the query, and appends a total row. Page_Load binds the table to the myLedger grid, taking
 * headers and widths from the column names. When nothing comes back, it alerts and closes the
 * window instead.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.KDHRWebControls;
using System.Runtime.InteropServices;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// TrainRequirementReport 的摘要说明。
	/// </summary>
	public class TrainRequirementReport : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		/// <summary>
		/// Set to the 1-based position of the appended total row. For example, 5 data rows give 6.
		/// </summary>
		protected int LastRow = 0;
		protected HRPrint myLedger;

		#region 权限范围
		private string _unitCodeConditon
		{
			get
			{
				// The clause is built once and cached in ViewState, so later reads within the same
				// page's postbacks reuse it.
				if (ViewState["code"] != null)
				{
					return (string)ViewState["code"];
				}
				else
				{
					//培训需求 功能ID
					Guid requirementAppId = new Guid("87caf59a-4cf7-4408-8bc4-18c593cb077a");

					string[] permissionRangeUnitCode = WebUtils.GetUserPermissionRanges(requirementAppId);
					// Starting from "1=2" means an empty permission list matches no rows. For
					// example, codes "01" and "02" give " (1=2 or v_HR_RequirementReport.UnitCode
					// like '01%'  or v_HR_RequirementReport.UnitCode like '02%' )", a prefix match
					// on each code.
					string code = " (1=2";
					foreach (string cd in permissionRangeUnitCode)
					{
						code = code + " or " + "v_HR_RequirementReport.UnitCode" + " like " + "'" + cd + "%' ";
					}
					code = code + ")";
					ViewState["code"] = code;
					return code;
				}
			}
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(TrainRequirementReport));
			// 在此处放置用户代码以初始化页面
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训需求列表", "009039046098") ;


			if(!IsPostBack)
			{
				DataTable resultTable=this.GetDataSource();
				// GetDataSource returns null when the query throws. It returns a table with no
				// columns when the status checkboxes exclude everything. Both cases end the
				// response here.
				if(resultTable ==null || resultTable.Rows.Count <= 0)
				{
					string _msg= "<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有符合要求的结果，请重新查询！  ", "009039046099") + "'); window.close();</script>";
					Response.Write(_msg);
					Response.End();
				}
				myLedger.DataSource= resultTable;

				string columstr="";
				string widthstr="";

				for(int i=0;i<resultTable.Columns.Count;i++)
				{
					columstr+=resultTable.Columns[i].ColumnName;
					columstr+="|";
					
					// Each column's width is its name length times 20, so an 8-character name gets
					// 160.
					widthstr+=(resultTable.Columns[i].ColumnName.Length*20).ToString();
					widthstr+="|";
				}
				// The two hidden columns are the ApplicationID and Type that GetDataSource inserts
				// at the front of the SELECT list.
				myLedger.HideColsCount=2;
				myLedger.ShowOrder=true;

				myLedger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训需求报表", "009039046100");
				myLedger.HeaderText=columstr;
				// FieldText and ItemWidthText drop the trailing "|"; HeaderText keeps it.
				myLedger.FieldText=columstr.Substring(0,columstr.Length-1);
				myLedger.ItemWidthText=widthstr.Substring(0,widthstr.Length-1);


			}
		}


		private DataTable GetDataSource()
		{
			string sql,sqlWhereAdvance;
			SchemaSession  schemaSession  = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
			XmlDocument xd = schemaSession.SchemaContent ;
			
			SchemaContentParser	schemaContentParse = new SchemaContentParser(xd,true);


			sql = schemaContentParse.Sql;

			sqlWhereAdvance = schemaSession.SqlWhereAdvance  ;

			// These checks run on the schema SQL before it is uppercased. Any occurrence of the
			// words counts, even inside a subquery.
			bool isWherePresent = ((-1== sql.IndexOf("WHERE")) ?	false:true );
			bool isOrderByPresent =((-1 == sql.IndexOf("ORDER"))? false:true);			
            //加置申请标识
            //加表名，避免字段冲突
            string strFilter = " v_HR_RequirementReport.ApplicationID,v_HR_RequirementReport.Type,";
            // Inserts the two hidden columns right after "SELECT " (six letters plus a space),
            // which places them first in the result.
            sql = sql.Insert(sql.IndexOf("SELECT") + 7, strFilter);

            //for sql 2005
            sql = sql.ToUpper();

            if (sql.IndexOf("V_HR_REQUIREMENTREPORT.CLASSDATE AS") != -1)
            {
                // Style 25 formats the date as text in "yyyy-mm-dd hh:mi:ss.mmm" form.
                sql = sql.Replace("V_HR_REQUIREMENTREPORT.CLASSDATE AS", "CONVERT(NVARCHAR(50),V_HR_REQUIREMENTREPORT.CLASSDATE,25) AS");
            }
            if (sql.IndexOf("V_HR_REQUIREMENTREPORT.PARTNUM AS") != -1)
            {
                sql = sql.Replace("V_HR_REQUIREMENTREPORT.PARTNUM AS", "CONVERT(NVARCHAR(50),V_HR_REQUIREMENTREPORT.PARTNUM) AS");
            }

            #region 组合sql where
            string[] sqlWhereAdvancearray;
            string[] quote2 = new string[] { "|" };
            // Parts of the advanced condition: 1 holds comma-separated unit Guids, 2 and 3 the
            // start and end ApplyDate, 4 the request kind, and 5 to 7 the status checkbox flags.
            // Part 0 is not read here.
            sqlWhereAdvancearray = sqlWhereAdvance.Split(quote2, StringSplitOptions.None);
            StringBuilder sb = new StringBuilder();
            //开始
            if (sqlWhereAdvancearray[2] != "")
            {
                // Single quotes in the date text are doubled before it goes into the SQL literal.
                sb.Append(" v_HR_RequirementReport.ApplyDate>='" + sqlWhereAdvancearray[2].Replace("'", "''") + "' and ");
            }

            //结束
            if (sqlWhereAdvancearray[3] != "")
            {
                sb.Append(" v_HR_RequirementReport.ApplyDate<='" + sqlWhereAdvancearray[3].Replace("'", "''") + "' and ");
            }
            //组织
            if (sqlWhereAdvancearray[1] != "")
            {
                string[] sqlWhereAdvancearray_UnitIds;
                char[] quote_UnitIds = new char[] { ',' };
                sqlWhereAdvancearray_UnitIds = sqlWhereAdvancearray[1].Split(quote_UnitIds);
                string conditionUnits = "";
                OrganizationalUnit org;
                for (int i = 0; i < sqlWhereAdvancearray_UnitIds.Length; i++)
                {
                    // Each Guid is resolved to its unit's code, and the code becomes a prefix
                    // match, so sub-units are included.
                    org = OrganizationalUnit.GetOrganizationalUnit(new Guid(sqlWhereAdvancearray_UnitIds[i]));

                    if (i != 0)
                    {
                        conditionUnits += " or ";
                    }
                    conditionUnits = conditionUnits + "" + " v_HR_RequirementReport.UnitCode" + " like " + "'" + org.Code + "%'";
                }
                sb.Append(" (" + conditionUnits + ") and ");
            }
            //单选框
            switch (sqlWhereAdvancearray[4])
            {
                case "0":
                    //单据状态
                    if (sqlWhereAdvancearray[5] == "1" && sqlWhereAdvancearray[6] == "0")
                    {
                        sb.Append(" v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未审核", "009039044901") + "' and ");
                    }
                    else if (sqlWhereAdvancearray[5] == "0" && sqlWhereAdvancearray[6] == "1")
                    {
                        sb.Append(" v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已审核  ", "009039044902") + "' and ");
                    }
                    else if (sqlWhereAdvancearray[5] == "0" && sqlWhereAdvancearray[6] == "0")
                    {
                        return new DataTable();
                    }
                    //单据类型 
                    sb.Append(" v_HR_RequirementReport.Type='" + HRResource.GetResource("部门申请", "009039044897") + "' and ");
                    break;
                case "1":
                    // Kind "1" has three flags: unaudited, audited and in approval. The set flags
                    // are OR-ed in parentheses. For example, flags 1,0,1 give
                    // "(StatusShowed='unaudited-text' or StatusShowed='in-approval-text' ) and".
                    if (sqlWhereAdvancearray[5] == "0" && sqlWhereAdvancearray[6] == "0" && sqlWhereAdvancearray[7] == "0")
                    {
                        return new DataTable();
                    }
                    bool isFirst = true;
                    if (sqlWhereAdvancearray[5] == "1")
                    {
                        sb.Append(" (v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未审核", "009039044901") + "' ");
                        isFirst = false;
                    }
                    if (sqlWhereAdvancearray[6] == "1")
                    {
                        if (isFirst)
                        {
                            sb.Append(" (v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已审核  ", "009039044902") + "' ");
                            isFirst = false;
                        }
                        else
                        {
                            sb.Append(" or v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已审核  ", "009039044902") + "' ");
                        }
                    }

                    if (sqlWhereAdvancearray[7] == "1")
                    {
                        if (isFirst)
                        {
                            sb.Append(" (v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批中  ", "009039044903") + "' ");
                            isFirst = false;
                        }
                        else
                        {
                            sb.Append(" or v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批中  ", "009039044903") + "' ");
                        }
                    }
                    if (!isFirst) 
                    {
                        sb.Append(") and ");
                    }
                    sb.Append(" v_HR_RequirementReport.Type='" + HRResource.GetResource("个人申请", "009039044898")  + "' and ");
                    break;
                case "2":
                    if (sqlWhereAdvancearray[5] == "1" && sqlWhereAdvancearray[6] == "0")
                    {
                        sb.Append(" v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未审核", "009039044901") + "' and ");
                    }
                    else if (sqlWhereAdvancearray[5] == "0" && sqlWhereAdvancearray[6] == "1")
                    {
                        sb.Append(" v_HR_RequirementReport.StatusShowed='" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已审核  ", "009039044902") + "' and ");
                    }
                    else if (sqlWhereAdvancearray[5] == "0" && sqlWhereAdvancearray[6] == "0")
                    {
                        return new DataTable();
                    }
                    //单据类型 
                    sb.Append(" v_HR_RequirementReport.Type='" + HRResource.GetResource("需求征集", "009039044899") + "' and ");
                    break;
                default:
                    break;
            }
            //权限
            string strWareAdv = sb.ToString();
            // Every clause the builder appends ends with "and ", so the permission clause finishes
            // the chain.
            if (strWareAdv.EndsWith("and "))
                strWareAdv += this._unitCodeConditon;
            else
                strWareAdv += " and " + this._unitCodeConditon;
            #endregion
            if (!isWherePresent)//WHERE
            {
                if (strWareAdv.Length > 0)
                {
                    strWareAdv = " WHERE " + strWareAdv;
                }
            }
            else
            {
                // When the schema SQL already has a WHERE, the new conditions are joined to it
                // with "and".
                strWareAdv = " and " + strWareAdv;
            }

            // The filter is inserted just before the first "ORDER". When there is no ORDER, it is
            // appended, followed by a default newest-first sort on ApplyDate.
            if (isOrderByPresent)//ORDER
                sql = sql.Insert(sql.IndexOf("ORDER"), strWareAdv);
            else
            {
                sql = sql.Insert(sql.Length, strWareAdv);
                string strOrder = " ORDER by v_HR_RequirementReport.ApplyDate desc";
                sql = sql.Insert(sql.Length, strOrder);
            }


            try
            {
                DataTable dsContionReport;
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Kingdee.ERP.HRMS.Data.Isolation.AutoUnCommitted, out dsContionReport);
                //将合计行放到datatable中

                if (dsContionReport.Rows.Count > 0)
                {
                    // The total row fills the hidden Guid and Type columns with blanks and puts
                    // the label in column 2. When there are at least four columns, column 3 holds
                    // the data row count, taken before the total row is added.
                    object[] obj = new object[dsContionReport.Columns.Count];
                    obj[0] = Guid.Empty;
                    obj[1] = "";
                    obj[2] = Kingdee.ERP.HRMS.Common.HRResource.GetResource("合计", "009039046101");
                    if (dsContionReport.Columns.Count >= 4)
                    {
                        obj[3] = dsContionReport.Rows.Count;
                        for (int i = 4; i < dsContionReport.Columns.Count; i++)
                        {
                            obj[i] = null;
                        }
                    }
                    LastRow = dsContionReport.Rows.Count + 1;
                    dsContionReport.Rows.Add(obj);
                }
                return dsContionReport;
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                // The error text is dropped and null is returned, which Page_Load handles the same
                // way as an empty result.
                return null;
            }
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Load is attached to Page_Load before the base class runs its initialization.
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
