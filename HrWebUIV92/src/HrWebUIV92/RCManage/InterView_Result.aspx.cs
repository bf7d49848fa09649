/*
 * Shows recruitment applicants of one status in an HRPrint ledger and lets the user reset selected
 * interviews. GetDatasource takes the SQL of the report schema chosen by the Type request value,
 * points it at V_RECReport_Type0, inserts five key columns, and adds filters for the chosen
 * status, the user's unit ranges and the schema's advanced settings. Page_Load binds the ledger on
 * first load; the query button, a status change and the reset button rebuild it through InitLeger.
 * The dropdown must be filled before GetDatasource runs, since it parses the selected value.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Xml;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.Caching;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessEntity.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UnitedData;
using Kingdee.ERP.HRMS.BusinessFacade;

using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.BusinessEntity.SalarySystem;

using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Human.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Org;
using Kingdee.ERP.HRMS.BusinessEntity.Org;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// InterView_Result 的摘要说明。
	/// </summary>
	public class InterView_Result : Kingdee.HR.Base.KDBasePage
	{
			
	
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.WebControls.LinkButton lbBackUp;
	
		protected System.Web.UI.WebControls.DropDownList drdApplicantType;
	
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectIds;
		
		
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;
		protected string Condition;
		/// <summary>
		/// Comma-joined permitted range codes, reset on every GetDatasource call.
		/// </summary>
		protected string rangeCodes;
	
		private void Page_Load(object sender, System.EventArgs e)
		{

            PrepareResources(typeof(InterView_Result));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("录用管理", "009039046949");
			if(!IsPostBack)
			{
				//检查工作流是否启动 4B472EDB-8AB3-4bfa-BA16-5CED7FAD41DA

                Service service = ServiceFactory.Instance.GetService(new Guid("4B472EDB-8AB3-4bfa-BA16-5CED7FAD41DA"));
                // The workflow setting goes into a hidden field for the client side, with both 1
                // and 2 counted as using workflow.
                if (service.IsUseWorkflow == 1 || service.IsUseWorkflow == 2)
                {
                    hdUseWorkFlow.Value = "1";
                }
                else
                {
                    hdUseWorkFlow.Value = "0";
                }
			
				// Values 9, 10 and 11 feed the Status filter; the first is selected before the
				// first query because GetDatasource parses SelectedValue.
				drdApplicantType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("可录用人员", "009039046950"),"9"));
                drdApplicantType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("已录用人员", "009039046951"), "10"));
                drdApplicantType.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("已入职人员", "009039046952"), "11"));

				drdApplicantType.SelectedIndex = 0;
				
                DataTable dt = GetDatasource();
                myLedger.DataSource = dt;
                string myHeaderText = "";
                string widthText = "";
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    myHeaderText = myHeaderText + dt.Columns[i].ColumnName;
                    myHeaderText = myHeaderText + "|";

					// Width follows the column name length: up to 11 characters get 16 per
					// character, longer names 8, so Name gives 64 and a 12-character name 96.
					if (dt.Columns[i].ColumnName.Length <= 11)
                    {
                        widthText = widthText + ((int)(dt.Columns[i].ColumnName.Length * 16)).ToString();
                    }
                    else
                    {
                        widthText = widthText + ((int)(dt.Columns[i].ColumnName.Length * 8)).ToString();
                    }
                    widthText = widthText + "|";
                }
                // The first five columns are the key columns GetDatasource inserts at the front of
                // the SELECT.
                myLedger.HideColsCount = 5;//从0开始 0、1、2……
                myLedger.FixedCols = 8;
                myLedger.ShowOrder = true;
                myLedger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("录用管理", "009039046949");
                myLedger.HeaderText = myHeaderText;
                // The trailing "|" is dropped from FieldText and ItemWidthText but kept on
                // HeaderText; the five inserted key columns mean the strings are never empty.
                myLedger.FieldText = myHeaderText.Substring(0, myHeaderText.Length - 1);
                myLedger.ItemWidthText = widthText.Substring(0, widthText.Length - 1);
            }

		}
        protected DataTable GetDatasource()
        {

           
			Guid functionID = new Guid("8AEDF25A-F9B2-4F3C-9D21-80CD5881D8F8");
            string[] rangeCodeList = WebUtils.GetUserPermissionRanges(functionID);
            string ranges = "";
            foreach (string range in rangeCodeList)
            {
                if (ranges != "")
                {
                    ranges += ",";
                }
                ranges += range;
            }
            rangeCodes = ranges;

            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            XmlDocument xmlDoc = schemaSession.SchemaContent;
            SchemaContentParser schemaContentParser = new SchemaContentParser(xmlDoc, true);

            string sql = schemaContentParser.Sql;
			// Every occurrence of V_RECReport_Type is renamed to V_RECReport_Type0, the name the
			// inserted key columns and all added filters use.
			sql=sql.Replace("V_RECReport_Type","V_RECReport_Type0");

            string strReportParam = schemaContentParser.Advance.InnerText;

            // Case-sensitive substring checks: only uppercase WHERE and ORDER are found, anywhere
            // in the text.
            bool bHasWhere = (sql.IndexOf("WHERE") != -1) ? true : false;
            bool bHasOrder = (sql.IndexOf("ORDER") != -1) ? true : false;

			string keyFieldSql="  V_RECReport_Type0.ApplicantID,V_RECReport_Type0.InterviewID,V_RECReport_Type0.Positionid,V_RECReport_Type0.IdentityTypeCode,V_RECReport_Type0.Applicantname,  ";
			// Inserts seven characters past the first SELECT, after SELECT and one more character,
			// so SELECT a FROM t gets the key fields before a; the trailing comma in keyFieldSql
			// joins them to the existing column list.
			sql=sql.Insert(sql.IndexOf("SELECT")+7,keyFieldSql);

			//人员类型过滤
			string PermissionCondition="";
			// int.Parse keeps the status literal numeric; choosing 10 adds and
			// V_RECReport_Type0.Status = '10'.
			int SelectApplicantType=int.Parse(drdApplicantType.SelectedValue);
			PermissionCondition =PermissionCondition+" and V_RECReport_Type0.Status = '"+SelectApplicantType.ToString()+"' ";
            //权限过滤
            StringBuilder permitCondition = new StringBuilder();
            // Permitted ranges become unit-code prefix tests joined by OR inside one AND group;
            // with no ranges nothing is added.
            for (int i = 0; i < rangeCodeList.Length; i++)
            {
                if (i != 0)
                {
                    permitCondition.Append(" or ");
                }
                permitCondition.AppendFormat(" (V_RECReport_Type0.UnitCode like '{0}%') ", rangeCodeList[i]);
            }
            if (permitCondition.Length > 0)
            {
                PermissionCondition += string.Format(" and ({0}) ", permitCondition.ToString());
            }
            // Emptied so the builder can be reused for the organisation filter below.
            permitCondition.Length = 0;
            //岗位权限过滤
            if (strReportParam != "")
            {
                // Advance is split on ~: part 0 equal to 1 with a non-empty part 2 adds a
                // unit-code prefix filter from its comma list; part 3 equal to 0 searches part 4
                // in PositionName or AllInfor; part 3 equal to 1 with a non-empty part 6 limits to
                // those position IDs. Part 3 is always read, so the text needs at least four
                // parts, and the later branches five or seven.
                string[] tmpArr = strReportParam.Split('~');
                if (tmpArr[0] == "1" && tmpArr[2] != "")
                {
                    string[] arrOrgIDs = tmpArr[2].Split(',');
                    for (int i = 0; i < arrOrgIDs.Length; i++)
                    {
                        if (i != 0)
                        {
                            permitCondition.Append(" or ");
                        }
                        permitCondition.AppendFormat(" (V_RECReport_Type0.UnitCode like '{0}%' ) ", arrOrgIDs[i].Replace("'", "''"));
                    }//Ext for
                    if (permitCondition.Length > 0)
                    {
                        PermissionCondition += string.Format(" and ({0}) ", permitCondition.ToString());
                    }
                }

                if (tmpArr[3] == "0")
                {
                    PermissionCondition = PermissionCondition + " and (V_RECReport_Type0.PositionName like '%" + tmpArr[4].Replace("'", "''") + "%' or V_RECReport_Type0.AllInfor like '%" + tmpArr[4].Replace("'", "''") + "%') ";
                }
                else if (tmpArr[3] == "1" && tmpArr[6] != "")
                {
                    string[] tmpStr = tmpArr[6].Split(',');
                    for (int j = 0; j < tmpStr.Length; j++)
                    {
                        if (j == 0)
                        {
                            PermissionCondition = PermissionCondition + " and (V_RECReport_Type0.positionid='" + tmpStr[j].Replace("'", "''") + "' ";
                        }
                        else
                        {
                            PermissionCondition = PermissionCondition + " or V_RECReport_Type0.positionid ='" + tmpStr[j].Replace("'", "''") + "' ";
                        }
                    }//ENd For
                    PermissionCondition += ") ";
                }
            }
			//最终的过滤条件绝对为真
			if (bHasWhere ==false && PermissionCondition.Length>0 )
			{
				PermissionCondition=" WHERE 1<>2 "+ PermissionCondition;
			} 
			//开始组合SQL
			if (bHasOrder==false)
			{
				sql=sql.Insert(sql.Length,PermissionCondition);
				string Strorder=" ORDER by V_RECReport_Type0.UnitCode,V_RECReport_Type0.PositionCode";
				sql=sql.Insert(sql.Length,Strorder);
			}
			else
			{
				sql=sql.Insert(sql.IndexOf("ORDER"),PermissionCondition);
			}
			
            DataTable dt;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, Isolation.ReadUncommitted, out dt);
            return dt;
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
            this.InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			this.lbBackUp.Click += new System.EventHandler(this.lbBackUp_Click);
			this.drdApplicantType.SelectedIndexChanged += new System.EventHandler(this.drdApplicantType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
	

		#endregion

		private void lbQuery_Click(object sender, System.EventArgs e)
		{ 
			//查询
			InitLeger();        
		}
		/// <summary>
		/// Resets each interview key in hdSelectIds to INITIALIZED. An exception stops the loop at
		/// the failing key, leaving later keys unchanged, and is shown as a warning; the ledger is
		/// rebuilt either way.
		/// </summary>
		private void lbBackUp_Click(object sender, System.EventArgs e)
		{
			
			string selectIds=hdSelectIds.Value;
			if (selectIds=="")
			{
				return;
			}

			string[] pks=selectIds.Split(',');
			try
			{				
				foreach(string pk in pks)
				{
					Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView.UpdateStatus(pk,InterviewStatus.INITIALIZED);
				}
			}
			catch(Exception ex)
			{
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),ShowMessage.ShowMsg("warn","",ex.Message));
			}
			InitLeger();
		}

		private void drdApplicantType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//查询
			InitLeger();  
		}
        protected string GetWorkTime(InterView view)
        {
            if (drdApplicantType.SelectedItem.Value == "1"|| drdApplicantType.SelectedItem.Value == "1")
            {
                return "--";
            }
            else
            {
                return CodeConvert.GetFormatDateTime(view.ToPositionDate, 0);
            }
        }
        protected string GetCheckNames(InterView view)
        {
            return view.CheckNames;
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void InitLeger()
        {
            // Rebuilds the ledger for the status now selected, with the same header and width
            // rules as the first load in Page_Load.
            DataTable dt = GetDatasource();
            myLedger.DataSource = dt;

            string myHeaderText = "";
            string widthText = "";
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                myHeaderText = myHeaderText + dt.Columns[i].ColumnName;
                myHeaderText = myHeaderText + "|";

                if (dt.Columns[i].ColumnName.Length <= 11)
                {
                    widthText = widthText + ((int)(dt.Columns[i].ColumnName.Length * 16)).ToString();
                }
                else
                {
                    widthText = widthText + ((int)(dt.Columns[i].ColumnName.Length * 8)).ToString();
                }
                widthText = widthText + "|";
            }
            myLedger.HideColsCount = 5;//从0开始 0、1、2……
            myLedger.ShowOrder = true;
            myLedger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("录用管理", "009039046949");
            myLedger.HeaderText = myHeaderText;
            myLedger.FieldText = myHeaderText.Substring(0, myHeaderText.Length - 1);
            myLedger.ItemWidthText = widthText.Substring(0, widthText.Length - 1);
        }
		
	}
}
