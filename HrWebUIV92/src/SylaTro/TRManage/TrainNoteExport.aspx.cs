/*
 * Fills an HRPrint ledger with employee rows and training-record columns for export. Page_Load
 * sets the employee grid captions on the first request. On every request it joins the user's
 * permission ranges into Code and resets the ledger to empty. lbExport_Click runs after Page_Load
 * on its postback. It parses the employee grid's XML into a DataTable, appends fixed columns and
 * one column per custom field of HR_TR_TrainNoteEx, then passes the table and its header, field
 * and width strings to the ledger and emits a call to iLdgExportData. Any failure in that handler
 * is shown as a JavaScript alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SylaTro.TRManage
{
	/// <summary>
	/// TrainNoteExport 的摘要说明。
	/// </summary>
	public class TrainNoteExport : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;		
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbExport;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgEmployee;
		/// <summary>
		/// Holds the comma-joined permission ranges. A new page instance is created for each
		/// request, so it starts empty each time and does not accumulate across postbacks.
		/// </summary>
		protected string Code="";
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(TrainNoteExport));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员列表", "009039045744");
            if (!IsPostBack)
			{
                this.InitialXGrid();
			}
			// The permission item is identified by this fixed Guid, and the call returns the
			// ranges granted to the current user for it.
			Guid gId = new Guid("2c607b54-391a-414c-aeac-6cc3202501ff");

			string[] permittedRanges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(gId);

			// Joins the ranges with commas and no trailing comma. For example, ["A","B","C"]
			// becomes "A,B,C", one range becomes just that range, and an empty array leaves Code
			// as "".
			for (int i=0;i<permittedRanges.Length;i++)
			{
				if(i == permittedRanges.Length-1)
				{
                    Code += permittedRanges[i];
				}
				else
				{
                    Code += permittedRanges[i] + ",";
				}
			}


			// The ledger is reset on every load, including postbacks. lbExport_Click runs after
			// Load and overwrites these values, so any other postback leaves the ledger empty.
			this.myLedger.DataSource = new DataTable();
			this.myLedger.HeaderText = "";
			this.myLedger.FieldText = "";
		}
        #region 动态表头
        private void InitialXGrid()
        {
            xgEmployee.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元全称", "009039045745");
            xgEmployee.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009039044392");
            xgEmployee.Headers[0].Columns[2].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009039045746");
            xgEmployee.Headers[0].Columns[3].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员代码", "009039045770");
            xgEmployee.Headers[0].Columns[4].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("选择", "009039045747");
            // The selection column's choices come from a localized resource string passed as the
            // column Param.
            xgEmployee.Headers[0].Columns[4].Param = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是|,否", "009039045468");
        }
        #endregion
		#region 事件

		private void lbExport_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The grid's XML uses the same DATA/ROWGROUP/ROW/CELL layout that is read below.
				string employeeXml = this.xgEmployee.DataXml;
				DataTable dtEmployee = new DataTable();
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元全称", "009039045745"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009039044392"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009039045746"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员代码", "009039045770"), typeof(string));
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				xmlDoc.LoadXml(employeeXml);
				// If a row has fewer than four cells or a cell lacks a text attribute, a null is
				// dereferenced below. The resulting exception is reported through the catch's
				// alert.
				System.Xml.XmlNodeList rowList = xmlDoc.SelectNodes("DATA/ROWGROUP/ROW");
				if (rowList != null)
				{
					foreach (System.Xml.XmlNode row in rowList)
					{
						System.Xml.XmlNodeList cellList = row.ChildNodes; 
						// Only the first four cells are read, in the order unit, position, name
						// and code, matching the first four columns. The selection cell at index 4
						// is not read.
						dtEmployee.Rows.Add(new object[] { cellList[0].Attributes["text"].Value, cellList[1].Attributes["text"].Value,
															 cellList[2].Attributes["text"].Value, cellList[3].Attributes["text"].Value});
					}
				}
                // These columns are added after the employee rows already exist, so those rows
                // hold DBNull in every later column and those cells export empty.
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程编码", "009039045590"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训记录状态", "009039045748"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程性质", "009039045375"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训类别", "009039045749"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("实际开课时间", "009039045750"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("实际结课时间", "009039045751"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("课时", "009039045752"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训考试", "009039044246"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("考分等级", "009039045753"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("考试分数", "009039045754"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("是否通过", "009039045771"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("是否请假", "009039045755"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("应出勤次数", "009039045756"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("实出勤次数", "009039045757"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训渠道", "009039045042"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训讲师编码", "009039045758"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训地点", "009039045759"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训费用合计", "009039045760"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("讲师费用", "009039045761"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("教材费用", "009039045762"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("场地费用", "009039045763"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("器材费用", "009039045764"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("文具费用", "009039045765"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("差旅费用", "009039045766"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("食宿费用", "009039045767"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("其他费用", "009039045768"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("本次课程是否有合同", "009039045772"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同编号", "009039045773"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同名称", "009039045774"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("合同生效日期", "009039045775"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("本次课程是否有证书", "009039045776"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("证书名称", "009039045777"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("证书有效期（月）", "009039045778"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("证书开始日期", "009039045779"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("证书结束日期", "009039045780"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("证书备注", "009039045781"), typeof(string));
                dtEmployee.Columns.Add(Kingdee.ERP.HRMS.Common.HRResource.GetResource("证书顺序号", "009039045782"), typeof(string));

				// Selects the display name, data type and system field name of each field of
				// HR_TR_TrainNoteEx that is not built in. Ordering by system field name keeps the
				// appended columns in a stable order.
				string sql = @"SELECT a.Name,a.DataType,a.sys_field_name_
							FROM HRMS_Fields a inner join HRMS_Tables b on a.TableID=b.ID
							where b.sys_table_name = 'HR_TR_TrainNoteEx' and a.Built_in = 0
							order by a.sys_field_name_
							";
				DataTable helpTable;
				Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out helpTable);

				foreach (DataRow row in helpTable.Rows)
				{
					string code = row["sys_field_name_"].ToString();
					// The key fields ID and TrainningNoteID are skipped. Each other field becomes
					// a column named by its display Name, and a Name that matches an existing
					// column throws DuplicateNameException, which ends in the alert.
					if (code == "ID" || code == "TrainningNoteID") continue;
					string name = row["Name"].ToString();
					dtEmployee.Columns.Add(name, typeof(string));
				}

				this.myLedger.DataSource = dtEmployee;
				string header = "";
				string width = "";
				// Builds pipe-separated lists, each with a trailing pipe, such as "Unit|Name|".
				// Each width is the column name's length times 20, so a 4-character name gives
				// "80".
				for (int i = 0; i < dtEmployee.Columns.Count; i++)
				{
					header += dtEmployee.Columns[i].ColumnName;
					header += "|";
					width += (dtEmployee.Columns[i].ColumnName.Length * 20).ToString();
					width += "|";
				}
				this.myLedger.ShowOrder = true;
                this.myLedger.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工培训记录导入模板", "009039045769");
				this.myLedger.HeaderText = header;
				// HeaderText keeps the trailing pipe, while FieldText and ItemWidthText drop their
				// last character. The table always has at least four columns, so Substring never
				// gets a negative length.
				this.myLedger.FieldText = header.Substring(0, header.Length - 1);
				this.myLedger.ItemWidthText = width.Substring(0, width.Length - 1);
				// Once the ledger is populated, the emitted script calls the client function
				// iLdgExportData.
				this.ltscript.Text = "iLdgExportData();";
			}
			catch (Exception e1)
			{
				// A null message becomes "". Backslashes are escaped first, so the backslashes
				// added for quotes, CR, LF and '<' (written as \x3C) are not doubled. This keeps
				// the text inside the single-quoted string and stops it from closing the script
				// element.
				string message = (e1.Message ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3C");
				this.ltscript.Text = "alert('" + message + "');";
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
		/// before the Load event fires.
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbExport.Click += new System.EventHandler(this.lbExport_Click);
		}
		#endregion
	}
}
