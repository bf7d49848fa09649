/*
 * Lets a user upload an .xls worksheet of rows for a chosen multi-row applicant table, and inserts
 * each valid row under the matching applicant. Page_Load fills the table drop-down and reads the
 * status query value. lbnSure_Click checks the upload, loads the named sheet through ExcelLoader,
 * checks the sheet's headers against the chosen Table's fields, and then runs ImportData inside
 * RunInTransaction. ImportData matches each row to an applicant, validates and translates every
 * field value, skips duplicates through IsExistSameRecord, writes the row with SaveMultiRecord and
 * rebuilds a text summary on the applicant with SaveToBaseinfo. The chosen table and its fields
 * live in instance fields that the click handler sets before ImportData runs.
 */
using System;

using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data.SqlClient;
using System.Data.SqlTypes;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BasicSite;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;

namespace SylaTro.RCManage
{
	/// <summary>
	/// Import page; messages reach the browser as script text placed in ltmessage and ltscript, or
	/// as script blocks registered from ShowMessage.ShowMsg.
	/// </summary>
	public class ApplicantImportMulti : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtSheetName;
		protected System.Web.UI.WebControls.Literal ltmessage;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.LinkButton lbnSure;
		protected System.Web.UI.WebControls.DropDownList ddlApplicantMulti;

		/// <summary>
		/// Applicant status from the query string, "0" when absent; it picks the permission user in
		/// ImportData and filters Applicant.GetApplicantList.
		/// </summary>
		string status = "0";
		/// <summary>
		/// Set by lbnSure_Click before the transaction starts; ImportData reads its SysName and ID
		/// and would fail if run without the click handler setting it first.
		/// </summary>
		Table mutiTable;
        TableFieldCollection fields;

		/// <summary>
		/// Clears both message literals on every request, so a message shows only on the response
		/// that set it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(ApplicantImportMulti));
			this.ltmessage.Text="";
			this.ltscript.Text="";
			if (!IsPostBack)
			{
				InitDDLApplicantMulti();
			}

			// Read on every request, postbacks included, because instance fields do not survive
			// between requests and ImportData needs the value on the postback.
			if (this.Request["status"] != null)
				status = this.Request["status"];
		}

		/// <summary>
		/// Binds the drop-down to the multi-row table list, showing the name column for the current
		/// culture and using ID as the value that lbnSure_Click turns into a Table.
		/// </summary>
		private void InitDDLApplicantMulti()
		{
			string lang = this.CultureName.ToLower();

			// Any culture other than "zh-cht" or "en" (after lower-casing) falls back to the Name
			// column.
			string LangField = "Name"; ;

			if (lang == "zh-cht")
				LangField = "Name_cht";
			else if (lang == "en")
				LangField = "Name_en";

			DataTable dtApp = Applicant.GetApplicantMultiTable();
			ddlApplicantMulti.DataSource = dtApp;
			ddlApplicantMulti.DataTextField = LangField;
			ddlApplicantMulti.DataValueField = "ID";
			ddlApplicantMulti.DataBind();

			ddlApplicantMulti.SelectedIndex = 0;
		}

		/// <summary>
		/// Checks run in order and stop at the first failure: a file is present, a sheet name is
		/// given, the extension is .xls, and the size is within the limit.
		/// </summary>
		private void lbnSure_Click(object sender, System.EventArgs e)
		{
  
            if (uploadFile.PostedFile == null || uploadFile.PostedFile.ContentLength <= 0)
            {
                this.ltmessage.Text = "alert('" + HRResource.GetResource("导入的文件不能空！", "009039046441") + "');";
                return;
            }

            if (this.txtSheetName.Text == string.Empty)
            {
                this.ltmessage.Text = "alert('" + HRResource.GetResource("工作表名称不能为空！", "009039045791") + "');";
                return;
            }

            // The extension check ignores case, so "A.XLS" passes; any other extension is rejected
            // before the file is read.
            if (!uploadFile.PostedFile.FileName.ToLower().EndsWith(".xls"))
            {
                this.ltmessage.Text = "alert('" + HRResource.GetResource("导入的文件格式必须是Excel！", "009039045788") + "');";
                return;
            }

            // The limit is 4 * 1024 * 1024 = 4,194,304 bytes; a file of exactly that size is
            // accepted.
            if (uploadFile.PostedFile.ContentLength > 4 * 1024 * 1024)
            {
                this.ltmessage.Text = "alert('" + HRResource.GetResource("导入的文件大小不能超过4M！", "009039045789") + "');";
                return;
            }

            try
            {
                // Reads the sheet named in txtSheetName from the upload stream; an unknown sheet
                // or unreadable file ends up in the catch below.
                ExcelLoader ex = new ExcelLoader(uploadFile.PostedFile.InputStream, this.txtSheetName.Text);
                DataTable dt = ex.Load();

                if (dt.Rows.Count <= 0)
                {
                    this.ltmessage.Text = "alert('" + HRResource.GetResource("导入文件没有数据！", "009039045832") + "');";
                    return;
                }

                // The selected drop-down value must parse as a Guid; it identifies the target
                // table, whose Fields drive both the header check and ImportData.
                mutiTable = new Table(new Guid(this.ddlApplicantMulti.SelectedValue));
                fields = mutiTable.Fields;

                // Columns 0 to 4 are fixed (1 to 4 hold applicant, position, unit and unit full
                // name), so only headers from index 5 on are gathered, each followed by "|", e.g.
                // "Score|Remark|".
                string importTableColumn = "";
                int i = 0;
                for (i = 5; i < dt.Columns.Count; i++)
                {
                    importTableColumn = importTableColumn + dt.Columns[i].ColumnName.Trim() + "|";
                }
                // Every field that is not UniqueIdentifier or Bit must appear in the gathered
                // headers; IndexOf matches any substring of the joined string, so a field named
                // "Score" is found inside "Score|Remark|".
                bool v_TableFormatRight = true;
                foreach (TableField tc in fields)
                {
                    if (tc.DataType != System.Data.SqlDbType.UniqueIdentifier 
                        && tc.DataType != System.Data.SqlDbType.Bit)
                    {
                        if (importTableColumn.IndexOf(tc.Name) == -1)
                        {
                            v_TableFormatRight = false;
                            break;
                        }
                    }

                }
            
                if (v_TableFormatRight == false)
                {
                    ltmessage.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("导入模板不正确,请下载对应的多行表数据补充导入模板！", "009039050564") + "');";
                    return;
                }

                // ImportData receives the sheet as the first element of its params array; every
                // insert and summary update for the whole sheet runs through this one
                // RunInTransaction call.
                RunInTransaction rt = new RunInTransaction();
                RunInTransactionWithParamsDelegate deleg = new RunInTransactionWithParamsDelegate(ImportData);
                rt.Run(deleg, dt);



            }
            catch (Exception ex)
            {
                // Any exception reaching here, from loading, the header check or the import,
                // closes the client window objW when it exists and shows a warning whose details
                // carry the exception message.
                this.ltscript.Text = "if(objW != null){objW.close();}";
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("导入数据失败！点高级查看详情.", "009039050553"), ex.Message));
            }	
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Click and Load handlers are
		/// attached before the page lifecycle raises them.
		/// </summary>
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
			this.lbnSure.Click += new System.EventHandler(this.lbnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);

			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");
			this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
		}
		#endregion

		#region "导入数据"

		
		/// <summary>
		/// 检查日期的格式是否正确格式是否正确，如果格式不正确返回"error"
		/// </summary>
		/// <param name="strDt"></param>
		/// <returns></returns>
		private string checkDateTime(string strDt)
		{
			// Gives back the input unchanged when SqlDateTime.Parse accepts it and "error"
			// otherwise; callers only compare the result with "error".
			string backvalue = "";
			try
			{
				SqlDateTime sd = SqlDateTime.Parse(strDt);
				backvalue = strDt;
			}
			catch
			{
				backvalue = "error";
			}
			return backvalue;
		}


		/// <summary>
		/// 检查小数的格式，如果格式不正确返回"error"
		/// </summary>
		/// <param name="strVal"></param>
		/// <returns></returns>
		private string GetDecimalType(string strVal)
		{
			// Gives back the parsed decimal as a string, or "error" when Decimal.Parse throws;
			// ImportData only tests for "error" and stores the original cell text, not this
			// result.
			string backvalue = "0";
			try
			{
				decimal sm = Decimal.Parse(strVal);
				backvalue = sm.ToString();
			}
			catch
			{
				backvalue = "error";
			}
			return backvalue;
		}

        /// <summary>
        /// Runs inside the transaction started by lbnSure_Click and relies on mutiTable and fields
        /// already being set; it processes rows one by one, collecting per-row failures in ErrRow
        /// instead of stopping.
        /// </summary>
        private void ImportData(params object[] list)
		{
			this.ltmessage.Text="";
			// list[0] is the DataTable passed to rt.Run; Num is the total row count used for the
			// final success and failure counts.
			DataTable dt=(DataTable)list[0];
			int Num=dt.Rows.Count;			
			string tableSysName = this.mutiTable.SysName;
			
			string ErrRow="";
			int i=0;
			int SuccessRow=0;


            // i counts data rows from 1 for the messages, and it still advances for rows that are
            // skipped.
            foreach (DataRow dr in dt.Rows)
			{
				//首先判断导入模板中有无数据，如果有数据，那么判断数据
				i=i+1;

                string column = "";
                string value = "";
                string condition = "";

                // Each of these four cells must be non-empty after trimming, or the row is
                // reported and skipped before any lookup is made.
                string applicantName = dr[1].ToString().Trim();
                string applicantPosition = dr[2].ToString().Trim();
                string applicantUnit = dr[3].ToString().Trim();
                string applicantUnitFullName = dr[4].ToString().Trim();
				
				//导入模板中的应聘人为空
                if (applicantName == null || applicantName.Length == 0)
				{
					ErrRow=ErrRow + String.Format(HRResource.GetResource("第{0}行的应聘人为空，该行记录导入失败！", "009039050554"),i) + "\r\n";
					continue;
				}
				//导入模板中的应聘职位为空
				if (applicantPosition == null || applicantPosition.Length == 0)
				{
					ErrRow=ErrRow + String.Format(HRResource.GetResource("第{0}行的应聘职位为空，该行记录导入失败！", "009039046657"),i) + "\r\n";
					continue;
				}
				//导入模板中的应聘组织单元为空
                if (applicantUnit == null || applicantUnit.Length == 0)
				{
					ErrRow=ErrRow + String.Format(HRResource.GetResource("第{0}行的应聘组织单元为空，该行记录导入失败！", "009039050555"),i) + "\r\n";
					continue;
				}
				//导入模板中的应聘组织单元(全名称)为空
                if (applicantUnitFullName == null || applicantUnitFullName.Length == 0)
				{
					ErrRow=ErrRow + String.Format(HRResource.GetResource("第{0}行的应聘组织单元(全名称)为空，该行记录导入失败！", "009039050556"),i) + "\r\n";
					continue;
				}

                
				// Chooses one of three fixed user IDs by status group, statuses 9 to 11 and
				// statuses 2 and 4 to 8 having their own, and that user's permission ranges limit
				// which applicants GetApplicantList returns.
				string strApplicantUser="ea99f40c-a3d0-4442-ac4c-4abf67d4e039";

				if (status == "9" || status == "10" || status == "11")
				{
					strApplicantUser = "8AEDF25A-F9B2-4F3C-9D21-80CD5881D8F8";
				}
				else if (status == "2" || status == "4" || status == "5" || status == "6" || status == "7" || status == "8")
				{
					strApplicantUser = "a6cb5b0a-6d08-47ea-88fb-a2c9724ce32d";
				}
				// The permission ranges and the applicant list are fetched again for every row,
				// even though status does not change during the import.
				string[] userPermissionRanges = WebUtils.GetUserPermissionRanges(new Guid(strApplicantUser));
				DataTable dtApplicant = Applicant.GetApplicantList(userPermissionRanges,status);

				// Single quotes are doubled so each value fits inside a quoted DataTable.Select
				// literal; all four values must match exactly.
				DataRow[] dra = dtApplicant.Select("ApplicantName='" + applicantName.Replace("'", "''") + "' AND PositionName='" + applicantPosition.Replace("'", "''") + "' AND UnitName='" + applicantUnit.Replace("'", "''") + "' AND UnitFullName='" + applicantUnitFullName.Replace("'", "''") + "'");
				if (dra.Length <= 0)
				{
					ErrRow = ErrRow + String.Format(HRResource.GetResource("在第{0}行的应聘职位或应聘组织单元中无对应的应聘人，该行记录导入失败！", "009039050557"),i) + "\r\n";
					continue;
				}
				
				//通过表示数据中的所有列
				bool isError = false;
                // When several applicants match, the first one returned by Select is used.
                string appID = dra[0]["ApplicantID"].ToString();

				// Builds three strings from the row: column, e.g. "A,B,"; value, e.g. "'x','g',";
				// and condition, e.g. "A='x' AND B='g'". Empty optional cells are left out of all
				// three, so they take no part in the duplicate check.
				foreach (TableField tc in fields)
				{
					if (tc.DataType != System.Data.SqlDbType.UniqueIdentifier
                        && tc.DataType != System.Data.SqlDbType.Bit)
					{
						// A required field (AllowNull false) with an empty trimmed cell fails the
						// row; break stops checking further fields and isError keeps the row from
						// being saved.
						if (!tc.AllowNull && (dr[tc.Name] == null || dr[tc.Name].ToString().Trim().Length == 0))
						{
							ErrRow=ErrRow + String.Format(HRResource.GetResource("第{0}行的{1}为必填项，该行记录导入失败！", "009039050558"),i,tc.Name) + "\r\n";
							isError = true;
							break;
						}

                        // Only non-empty cells are validated and added; the type checks below test
                        // only DateTime and Decimal fields.
                        if (dr[tc.Name] != null && dr[tc.Name].ToString().Trim().Length!=0)
						{
							// The date check uses the untrimmed cell text, and the same untrimmed
							// text is what gets stored.
							if (tc.DataType == System.Data.SqlDbType.DateTime && dr[tc.Name].ToString().Trim().Length != 0 && checkDateTime(dr[tc.Name].ToString())=="error")
							{
								ErrRow = ErrRow + String.Format(HRResource.GetResource("第{0}行的{1}格式不正确，该行记录导入失败！", "009039050559"),i,tc.Name) + "\r\n";
								isError = true;
								break;
							}
							
							if (tc.DataType == System.Data.SqlDbType.Decimal && dr[tc.Name].ToString().Trim().Length != 0 && GetDecimalType(dr[tc.Name].ToString())=="error")
							{
								ErrRow = ErrRow + String.Format(HRResource.GetResource("第{0}行的{1}格式不正确，该行记录导入失败！", "009039050559"),i,tc.Name) + "\r\n";
								isError = true;
								break;
							}
							
                            // A field with a reference is looked up by display text, and the
                            // referenced key replaces the text, e.g. a cell "Foo" whose ref row
                            // has key "g" is stored as 'g'.
                            if (tc.RefField != null)//该列的数据，需要处理
							{
								DataTable refCode = GetCode(tc.RefField.Table.SysName, tc.RefDisplayField.SysName, dr[tc.Name].ToString().Trim());
								if (refCode.Rows.Count == 0)//excel中的数据，无法对应
								{   
									ErrRow = ErrRow + String.Format(HRResource.GetResource("第{0}行的{1}在系统中不存在，该行记录导入失败！", "009039050560"), i, tc.Name) + "\r\n";
									isError = true;
									break;
								}
                                else//excel中的数据，可以对应
								{
									column = column + tc.SysName+",";
									// When several reference rows match, only the first row's key
									// is used.
									value = value + "'" + refCode.Rows[0][tc.RefField.SysName].ToString().Replace("'", "''") + "',";
									if (condition != "")
									{
										condition = condition + " AND ";
									}
									condition = condition + tc.SysName + "='" + refCode.Rows[0][tc.RefField.SysName].ToString().Replace("'", "''") + "'";
								}
							}
							else//该列数据，不需要处理
							{
								// Fields without a reference store the raw cell text with single
								// quotes doubled.
								column = column + tc.SysName+",";
								value = value + "'" + dr[tc.Name].ToString().Replace("'", "''") + "',";
								if (condition != "")
								{
									condition = condition + " AND ";
								}
								condition = condition + tc.SysName + "='" + dr[tc.Name].ToString().Replace("'", "''") + "'";
							}
						}
					}
				}

				//数据没有错误
				if (!isError)
				{
					// A row whose imported fields are all empty is reported even though it matched
					// an applicant.
					if (column.Length == 0)
					{
						ErrRow = ErrRow + String.Format(HRResource.GetResource("第{0}行的信息为空，该行记录导入失败！", "009039050561"), i) + "\r\n";
					}
					else
					{
                        // A row already present for this applicant with equal values in every
                        // imported column is reported in ErrRow, so it counts among the rows not
                        // imported.
                        if (IsExistSameRecord(appID, tableSysName, condition))
						{
							ErrRow = ErrRow + String.Format(HRResource.GetResource("第{0}行记录已经存在，该行记录不被导入！", "009039050562"),i) + "\r\n";
						}
						else
						{
                            // Insert first, then rebuild the applicant's summary, so
                            // SaveToBaseinfo reads the row just added.
                            SaveMultiRecord(appID, tableSysName, column, value);
                            SaveToBaseinfo(this.mutiTable.ID.ToString(), appID);
							SuccessRow=SuccessRow+1;
						}
					}
				}					
			}

			
			this.ltscript.Text = "if(objW != null){objW.close();}";
			// Full success needs no messages at all and every row saved; otherwise a warning shows
			// the saved count, Num - SuccessRow as the unsaved count, and the collected messages
			// as details.
			if (ErrRow == "" && SuccessRow == Num)
			{
                this.ltmessage.Text = "alert('" + String.Format(HRResource.GetResource("导入数据成功，共导入{0}条数据！", "009039046658"), SuccessRow) + "');";
			}
			else
			{
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", String.Format(HRResource.GetResource("导入数据完成，成功导入{0}条数据，有{1}条数据未成功导入！", "009039046659"), SuccessRow, Num - SuccessRow), ErrRow));
			}
		}

		/// <summary>
		/// 返回字段字典值
		/// </summary>
		/// <param name="table"></param>
		/// <param name="field"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private DataTable GetCode(string table, string field, string value)
		{
			// Returns every column of the rows whose display field equals value; value goes in as
			// an NVarChar parameter of length 200, while the table and field names are joined into
			// the SQL text.
			DataTable dt;
			string strSql = "select * from "+ table +" where "+field+"=?";
			DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("",value,200));
			return dt;
		}

		/// <summary>
		/// 检查同名记录是否存在
		/// </summary>
		/// <param name="applicantId">应聘人ID</param>
		/// <returns>存在为True</returns>
        private bool IsExistSameRecord(string applicantId, string table, string condition)
		{
			DataTable dt;
            // Matches rows of the given table belonging to the applicant that also meet the
            // condition built in ImportData; any match at all counts as a duplicate.
            string sql = "select * from " + table + " where " + condition + "AND ApplicantID='" + applicantId + "'";
			DbUtils.RunSelectCommand(sql, out dt);
			if (dt.Rows.Count > 0)
			{
				return true;
			}
			return false;
		}

        private void SaveMultiRecord(string applicantId, string table, string fields, string values)
		{
            // Both statements run as one command: first every existing row of the applicant loses
            // IsDefaultSingletonValue, then the new row is inserted with it set to 1, so the
            // newest imported row is the applicant's only default.
            string sql = "update " + table + " set IsDefaultSingletonValue = 0 where ApplicantID='" + applicantId + "' ";
            sql += Environment.NewLine;
            // fields and values both end with a comma, so they fit directly between "ID," and
            // ApplicantID, e.g. "(ID,A,B,ApplicantID,IsDefaultSingletonValue)".
            sql += "insert into " + table + "(ID," + fields + "ApplicantID,IsDefaultSingletonValue)values('"+ Guid.NewGuid().ToString() +"'," + values + "'" + applicantId + "','1')";
			DbUtils.RunCommand(sql);
		}

        /// <summary>
        /// Picks a branch by the upper-cased table ID; each branch reads all of the applicant's
        /// rows of one kind and writes one summary string back through an Applicant update method,
        /// and unknown IDs change nothing.
        /// </summary>
        private void SaveToBaseinfo(string tableid, string applicantid)
        {
            string eduSchoolName, eduDipCode, eduSpcCode;
            DataTable dtTableData;
            switch (tableid.ToUpper())
            {
                //学历，更新教育经历中的毕业学校、专业、学历、专业说明，以及applicant表
                case "21679441-71B8-4ED9-97B9-B48EE2A705F8":
                    // When GetHighDiploma returns a row, its school, speciality code and diploma
                    // code are written first, before the summary string is built.
                    dtTableData = Applicant.GetHighDiploma(applicantid);
                    if (dtTableData.Rows.Count > 0)
                    {
                        eduSchoolName = dtTableData.Rows[0]["graduateschool"].ToString();
                        eduSpcCode = dtTableData.Rows[0]["specialitycode"].ToString();
                        eduDipCode = dtTableData.Rows[0]["diplomacode"].ToString();

                        Applicant.UpdateEducourseFileds(eduSchoolName, eduDipCode, eduSpcCode, applicantid);
                    }
                    //更新applicant表的教育经历
                    dtTableData = Applicant.GetApplicantEduCourse(new Guid(applicantid));
                    // Each entry starts with "begin--end", with the localized resource text in
                    // place of the end when enddate is null, then adds non-empty parts after a
                    // space; e.g. "B--E School Major\".
                    StringBuilder educourse = new StringBuilder();

                    for (int i = 0; i < dtTableData.Rows.Count; i++)
                    {
                        educourse.Append(dtTableData.Rows[i]["begindate"].ToString() + "--");
                        // enddate is cast to DateTime when not null, so a non-date value in that
                        // column would throw.
                        educourse.Append(dtTableData.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : ((DateTime)dtTableData.Rows[i]["enddate"]).ToShortDateString());

                        if (dtTableData.Rows[i]["graduateschool"].ToString() != "")
                        {
                            educourse.Append(" " + dtTableData.Rows[i]["graduateschool"].ToString());
                        }

                        if (dtTableData.Rows[i]["Speciality"].ToString() != "")
                        {
                            educourse.Append(" " + dtTableData.Rows[i]["Speciality"].ToString());
                        }

                        if (dtTableData.Rows[i]["Diploma"].ToString() != "")
                        {
                            educourse.Append(" " + dtTableData.Rows[i]["Diploma"].ToString());
                        }

                        if (dtTableData.Rows[i]["SpecialityDesc"].ToString() != "")
                        {
                            educourse.Append(" " + dtTableData.Rows[i]["SpecialityDesc"].ToString());
                        }
                        // "\\" in C# is one backslash character, which ends each entry in the
                        // summary.
                        educourse.Append("\\");
                    }
                    //更新教育经历
                    Applicant.UpdateEducourseField(educourse.ToString(), applicantid);
                    break;
                //培训并考试经历，更新applicant表
                case "8913DA06-BE95-4D85-81F5-EB2D3CE53D50":
                    // Same begin--end pattern as the branch above, over organization, place,
                    // courses, certificate and detaildesc.
                    dtTableData = Applicant.GetApplicantTrainingCourse(new Guid(applicantid));

                    StringBuilder trainingCourse = new StringBuilder();

                    for (int i = 0; i < dtTableData.Rows.Count; i++)
                    {
                        trainingCourse.Append(dtTableData.Rows[i]["begindate"].ToString() + "--");
                        trainingCourse.Append(dtTableData.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : ((DateTime)dtTableData.Rows[i]["enddate"]).ToShortDateString());

                        if (dtTableData.Rows[i]["organization"].ToString() != "")
                        {
                            trainingCourse.Append(" " + dtTableData.Rows[i]["organization"].ToString());
                        }

                        if (dtTableData.Rows[i]["place"].ToString() != "")
                        {
                            trainingCourse.Append(" " + dtTableData.Rows[i]["place"].ToString());
                        }

                        if (dtTableData.Rows[i]["courses"].ToString() != "")
                        {
                            trainingCourse.Append(" " + dtTableData.Rows[i]["courses"].ToString());
                        }

                        if (dtTableData.Rows[i]["certificate"].ToString() != "")
                        {
                            trainingCourse.Append(" " + dtTableData.Rows[i]["certificate"].ToString());
                        }

                        if (dtTableData.Rows[i]["detaildesc"].ToString() != "")
                        {
                            trainingCourse.Append(dtTableData.Rows[i]["detaildesc"].ToString());
                        }

                        trainingCourse.Append("\\");

                    }

                    Applicant.UpdateTrainingField(trainingCourse.ToString(), applicantid);
                    break;
                //项目经历
                case "6DEFE3FF-1F6E-477E-B89C-A86A9F1C5BE7":
                    // Same begin--end pattern, over the project name, environments, tools and
                    // descriptions.
                    dtTableData = Applicant.GetApplicantPrjExperience(new Guid(applicantid));

                    StringBuilder prjExperience = new StringBuilder();

                    for (int i = 0; i < dtTableData.Rows.Count; i++)
                    {
                        prjExperience.Append(dtTableData.Rows[i]["begindate"].ToString() + "--");
                        prjExperience.Append(dtTableData.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : ((DateTime)dtTableData.Rows[i]["enddate"]).ToShortDateString());

                        if (dtTableData.Rows[i]["projectname"].ToString() != "")
                        {
                            prjExperience.Append(" " + dtTableData.Rows[i]["projectname"].ToString());
                        }

                        if (dtTableData.Rows[i]["softwareenv"].ToString() != "")
                        {
                            prjExperience.Append(" " + dtTableData.Rows[i]["softwareenv"].ToString());
                        }

                        if (dtTableData.Rows[i]["hardwareenv"].ToString() != "")
                        {
                            prjExperience.Append(" " + dtTableData.Rows[i]["hardwareenv"].ToString());
                        }

                        if (dtTableData.Rows[i]["devtools"].ToString() != "")
                        {
                            prjExperience.Append(" " + dtTableData.Rows[i]["devtools"].ToString());
                        }

                        if (dtTableData.Rows[i]["projectdesc"].ToString() != "")
                        {
                            prjExperience.Append(" " + dtTableData.Rows[i]["projectdesc"].ToString());
                        }

                        if (dtTableData.Rows[i]["dutydesc"].ToString() != "")
                        {
                            prjExperience.Append(dtTableData.Rows[i]["dutydesc"].ToString());
                        }

                        prjExperience.Append("\\");
                    }

                    Applicant.UpdateProjectField(prjExperience.ToString(), applicantid);
                    break;
                //工作经历
                case "80D96740-BC6D-4D33-AB9F-7000CB49FF04":
                    // Same begin--end pattern, appending each non-empty work-history column in a
                    // fixed order.
                    dtTableData = Applicant.GetApplicantWorkCourse(new Guid(applicantid));
                    StringBuilder workCourse = new StringBuilder();

                    for (int i = 0; i < dtTableData.Rows.Count; i++)
                    {
                        workCourse.Append(dtTableData.Rows[i]["begindate"].ToString() + "--");
                        workCourse.Append(dtTableData.Rows[i]["enddate"] == DBNull.Value ? HRResource.GetResource("至今", "009039046510") : ((DateTime)dtTableData.Rows[i]["enddate"]).ToShortDateString());

                        if (dtTableData.Rows[i]["companyname"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["companyname"].ToString());
                        }

                        if (dtTableData.Rows[i]["tradename"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["tradename"].ToString());
                        }

                        if (dtTableData.Rows[i]["deptname"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["deptname"].ToString());
                        }

                        if (dtTableData.Rows[i]["position"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["position"].ToString());
                        }

                        if (dtTableData.Rows[i]["positiondesc"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["positiondesc"].ToString());
                        }

                        if (dtTableData.Rows[i]["reporttarget"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["reporttarget"].ToString());
                        }

                        if (dtTableData.Rows[i]["underingempcount"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["underingempcount"].ToString());
                        }

                        if (dtTableData.Rows[i]["attestor"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["attestor"].ToString());
                        }

                        if (dtTableData.Rows[i]["achievement"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["achievement"].ToString());
                        }

                        if (dtTableData.Rows[i]["dimissionreason"].ToString() != "")
                        {
                            workCourse.Append(" " + dtTableData.Rows[i]["dimissionreason"].ToString());
                        }

                        workCourse.Append("\\");
                    }
                    Applicant.UpdateWorkCourseField(workCourse.ToString(), applicantid);
                    break;
                //专业技能
                case "FB5CED21-9081-42C2-B864-61B760DE8C66":
                    // No dates here; each entry is skill, grade and duration, each part added only
                    // when non-empty.
                    dtTableData = Applicant.GetApplicantITSkills(new Guid(applicantid));
                    StringBuilder skill = new StringBuilder();

                    for (int i = 0; i < dtTableData.Rows.Count; i++)
                    {
                        if (dtTableData.Rows[i]["skill"].ToString() != "")
                        {
                            skill.Append(dtTableData.Rows[i]["skill"].ToString());
                        }

                        if (dtTableData.Rows[i]["skillgrade"].ToString() != "")
                        {
                            skill.Append(" " + dtTableData.Rows[i]["skillgrade"].ToString());
                        }

                        if (dtTableData.Rows[i]["duration"].ToString() != "")
                        {
                            skill.Append(" " + dtTableData.Rows[i]["duration"].ToString());
                        }

                        skill.Append("\\");
                    }

                    Applicant.UpdateSkillField(skill.ToString(), applicantid);
                    break;
                //获得证书
                case "92E075DD-DA87-417C-B4F3-07535D49877D":
                    // gaindate, when present, is followed by "--", then the certificate and score;
                    // with no gaindate the entry starts with a space.
                    dtTableData = Applicant.GetApplicantCertificates(new Guid(applicantid));
                    StringBuilder certificate = new StringBuilder();

                    for (int i = 0; i < dtTableData.Rows.Count; i++)
                    {
                        if (dtTableData.Rows[i]["gaindate"].ToString() != "")
                        {
                            certificate.Append(dtTableData.Rows[i]["gaindate"].ToString() + "--");
                        }

                        if (dtTableData.Rows[i]["Certificate"].ToString() != "")
                        {
                            certificate.Append(" " + dtTableData.Rows[i]["Certificate"].ToString());
                        }

                        if (dtTableData.Rows[i]["score"].ToString() != "")
                        {
                            certificate.Append(" " + dtTableData.Rows[i]["score"].ToString());
                        }

                        certificate.Append("\\");
                    }

                    Applicant.UpdateCertificateField(certificate.ToString(), applicantid);
                    break;
                //语言能力
                case "D8CEB032-97A4-4D9A-AC2C-DF07BAC9C73E":
                    dtTableData = Applicant.GetApplicantLanguageAbility(new Guid(applicantid));
                    StringBuilder language = new StringBuilder();

                    // Language and LanguageAbility are always appended, empty or not, so an empty
                    // row still yields " \".
                    for (int i = 0; i < dtTableData.Rows.Count; i++)
                    {
                        language.Append(dtTableData.Rows[i]["language"].ToString());
                        language.Append(" " + dtTableData.Rows[i]["LanguageAbility"].ToString());
                        language.Append("\\");
                    }

                    Applicant.UpdateLanguageField(language.ToString(), applicantid);
                    break;
                // Tables without a summary branch return without touching the applicant.
                default:
                    return;
            }
          
        }

		#endregion

		
	}
}
