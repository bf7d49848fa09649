/*
 * Shows an editable grid for a batch of employee contracts and writes the edits back. Page_Load
 * reads a comma-separated list of contract IDs from the query string and loads the matching rows
 * of v_HM_EM_ContractManage into dt. It then calls CreateTableHead and calls CreateRow once for
 * each ID. Each row has a text box, drop-downs, hidden fields and date pickers. On save,
 * lbSave_Click calls SaveRow for each ID; SaveRow finds the row by its ID, reads the controls at
 * fixed cell and control positions, and runs one UPDATE per contract. The grid is rebuilt on every
 * request, postbacks included, so the cell layout in CreateRow and the indexes in SaveRow must
 * stay in step.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.K3.HR.Web;

namespace HrWebUIV92.MessageCenter
{
	/// <summary>
	/// ContractOfEmployeesMutliModifyStep2 的摘要说明。
	/// </summary>
	public partial class ContractOfEmployeesMutliModifyStep2 : Kingdee.HR.Base.KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Table oTable;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		/// <summary>
		/// This table is shared between Page_Load, which fills it, and CreateRow, which looks rows
		/// up in it. It stays null when no IDs were passed.
		/// </summary>
		protected System.Data.DataTable dt;
		protected System.Web.UI.WebControls.Literal ltScript;
		/// <summary>
		/// Collects the original serial numbers in row order, joined by "$~$", for example
		/// "A1$~$A2".
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdOldSerialNos;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(ContractOfEmployeesMutliModifyStep2));
            this.MyBanner1.text = HRResource.GetResource("批维护合同", "009019031324");
            int frameIndex = SystemManager.K3Log.LogStart(this);

			// The script literal is cleared on every load, so the close-window script appears only
			// in the response to a save click.
			ltScript.Text = "";
			
			if(Request.QueryString["IDs"] != null && Request.QueryString["IDs"] != "")
			{
				string ids = Request.QueryString["IDs"];
				string[] id = ids.Split(',');
				// The ID list becomes a quoted IN list: "a,b" gives "('a','b')", with each single
				// quote inside an ID doubled. A non-empty query string always yields at least one
				// element after Split, so the closing parenthesis is always added.
				string strSql = "select * from v_HM_EM_ContractManage where id in ";
				string IDs = "";
				foreach(string s in id)
				{
					if(IDs == "")
					{
						IDs = "('" + EscapeQuotes(s) + "'";
					}
					else
					{
						IDs = IDs + ",'" + EscapeQuotes(s) + "'";
					}
				}
				if(IDs != "")
				{
					IDs = IDs + ")";
				}
				strSql = strSql + IDs;
				Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql,out dt);
				DataTable dtContractCategoryLeafageList = ContractCategory.LeafageList();
                // The header must be added before the data rows so that it stays row 0 of oTable.
                CreateTableHead();
				int position = 0;
				foreach(string s in id)
				{
					// Positions start at 1. They number the rows, name the per-row controls (for
					// example "contract1" and "remark1"), and decide the alternating row colour.
					position++;
                    CreateRow(s, position, dtContractCategoryLeafageList);
				}
			}

            SystemManager.K3Log.LogEnd(frameIndex, 0);
		}

		/// <summary>
		/// 单引号转义
		/// </summary>
		private static string EscapeQuotes(string value)
		{
			if(value == null)
			{
				return value;
			}
			// Doubles each single quote for use inside a SQL string literal, so O'Neil becomes
			// O''Neil. A null input is returned unchanged.
			return value.Replace("'", "''");
		}
		
		/// <summary>
		/// 表头
		/// </summary>
        protected void CreateTableHead()
		{
			// The header cells are in the order that CreateRow fills: 0 row number, 1 unit, 2
			// position, 3 employee code, 4 name, 5 serial no, 6 category, 7 contract, 8 to 11
			// dates, 12 remark. SaveRow depends on the same positions.
			TableRow row = new TableRow();
            row.CssClass = "DataListTitle";
			row.Height = Unit.Pixel(28);
			TableCell c_SerialId = new TableCell();
			c_SerialId.BorderWidth = Unit.Pixel(1);
			c_SerialId.Attributes.Add("nowrap", "");
			c_SerialId.Text = HRResource.GetResource( "序号", "009019027994");
			row.Cells.Add(c_SerialId);

			TableCell c_UnitName = new TableCell();
			c_UnitName.BorderWidth = Unit.Pixel(1);
            c_UnitName.Text = HRResource.GetResource("组织单元", "009019027990");
			row.Cells.Add(c_UnitName);

			TableCell c_PositionName = new TableCell();
			c_PositionName.BorderWidth = Unit.Pixel(1);
            c_PositionName.Text = HRResource.GetResource("职位", "009019027989");
			row.Cells.Add(c_PositionName);

			TableCell c_EmployeeCode = new TableCell();
			c_EmployeeCode.BorderWidth = Unit.Pixel(1);
            c_EmployeeCode.Text = HRResource.GetResource("职员代码", "009019028259");
			row.Cells.Add(c_EmployeeCode);

			TableCell c_EmployeeName = new TableCell();
			c_EmployeeName.BorderWidth = Unit.Pixel(1);
            c_EmployeeName.Text = HRResource.GetResource("姓名", "009019027988");
			row.Cells.Add(c_EmployeeName);

			TableCell c_SerialNo = new TableCell();
			c_SerialNo.BorderWidth = Unit.Pixel(1);
            // The red asterisk marks a field the user is expected to fill. Contract name and begin
            // date are marked the same way.
            c_SerialNo.Text = HRResource.GetResource("合同编号", "009019031204") + "<font color=red>*</font>";
			row.Cells.Add(c_SerialNo);

			TableCell c_ContractCategory = new TableCell();
			c_ContractCategory.BorderWidth = Unit.Pixel(1);
            c_ContractCategory.Text = HRResource.GetResource("合同类别", "009019031154");
			row.Cells.Add(c_ContractCategory);

			TableCell c_Contract = new TableCell();
			c_Contract.BorderWidth = Unit.Pixel(1);
            c_Contract.Text = HRResource.GetResource("合同名称", "009019031155") + "<font color=red>*</font>";
			row.Cells.Add(c_Contract);

			TableCell c_SignatureDate = new TableCell();
			c_SignatureDate.BorderWidth = Unit.Pixel(1);
			c_SignatureDate.Text = HRResource.GetResource("合同签订日期", "009019031326");
			row.Cells.Add(c_SignatureDate);

			TableCell c_BeginDate = new TableCell();
			c_BeginDate.BorderWidth = Unit.Pixel(1);
			c_BeginDate.Text = HRResource.GetResource("合同生效日期", "009019031327")+ "<font color=red>*</font>";
			row.Cells.Add(c_BeginDate);

			TableCell c_EndDate = new TableCell();
			c_EndDate.BorderWidth = Unit.Pixel(1);
			c_EndDate.Text = HRResource.GetResource("合同到期日期", "009019031328");
			row.Cells.Add(c_EndDate);

			TableCell c_Terminatedate = new TableCell();
			c_Terminatedate.BorderWidth = Unit.Pixel(1);
			c_Terminatedate.Text = HRResource.GetResource("合同终止日期", "009019031329");
			row.Cells.Add(c_Terminatedate);

			TableCell c_Remark = new TableCell();
			c_Remark.BorderWidth = Unit.Pixel(1);
			c_Remark.Text = HRResource.GetResource("备注", "009019031159");
			row.Cells.Add(c_Remark);

			oTable.Rows.Add(row);
		}

		/// <summary>
		/// 创建table的一行
		/// </summary>
        protected void CreateRow(string id, int position, DataTable contractCategoryLeafageList)
		{
			// 如果dt为空则不创建行
			if(dt == null)
			{
				return;
			}

			TableRow row = new TableRow();
			// Indexing [0] requires that every ID from the query string matches a row in dt; an
			// unmatched ID throws.
			DataRow dr = dt.Select("id = '" + EscapeQuotes(id) + "'")[0];
			row.Height = Unit.Pixel(19);
			// The row takes the contract ID as its control ID so that SaveRow can find it again
			// with FindControl.
			row.ID = id;
			// Only even positions get the shaded background, so rows 2, 4, 6 and so on are shaded.
			if(position%2 == 0)
			{
				row.Style.Add("background-color", "#EFF3F4"); // 背景色交替
			}
			TableCell c_SerialId = new TableCell();
			c_SerialId.BorderWidth = Unit.Pixel(1);
			c_SerialId.Attributes.Add("nowrap", "");
			c_SerialId.Text = position.ToString();
			row.Cells.Add(c_SerialId);

			TableCell c_UnitName = new TableCell();
			c_UnitName.BorderWidth = Unit.Pixel(1);
			c_UnitName.Attributes.Add("nowrap", "");
			c_UnitName.Text = HttpUtility.HtmlEncode(dr["UnitName"].ToString());
			row.Cells.Add(c_UnitName);

			TableCell c_PositionName = new TableCell();
			c_PositionName.BorderWidth = Unit.Pixel(1);
			c_PositionName.Attributes.Add("nowrap", "");
			c_PositionName.Text = HttpUtility.HtmlEncode(dr["PositionName"].ToString());
			row.Cells.Add(c_PositionName);

			TableCell c_EmployeeCode = new TableCell();
			c_EmployeeCode.BorderWidth = Unit.Pixel(1);
			c_EmployeeCode.Attributes.Add("nowrap", "");
			c_EmployeeCode.Text = HttpUtility.HtmlEncode(dr["employeeCode"].ToString());
			row.Cells.Add(c_EmployeeCode);

			TableCell c_EmployeeName = new TableCell();
			c_EmployeeName.BorderWidth = Unit.Pixel(1);
			c_EmployeeName.Attributes.Add("nowrap", "");
			c_EmployeeName.Text = HttpUtility.HtmlEncode(dr["EmployeeName"].ToString());
			row.Cells.Add(c_EmployeeName);

			TableCell c_SerialNo = new TableCell();
			c_SerialNo.BorderWidth = Unit.Pixel(1);
			c_SerialNo.Attributes.Add("nowrap", "");
			//创建合同编号
			TextBox txtSerialNo = new TextBox();
            txtSerialNo.MaxLength = 50;
            txtSerialNo.CssClass = "kdtext";

			// A separator is added only when the field already holds text, so the first row's
			// serial number has no leading "$~$".
			if(this.hdOldSerialNos.Value.Length > 0)
			{
				this.hdOldSerialNos.Value += "$~$" + dr["SerialNo"].ToString();
			}
			else
			{
				this.hdOldSerialNos.Value = dr["SerialNo"].ToString();
			}

            txtSerialNo.Text = dr["SerialNo"].ToString();
            c_SerialNo.Controls.Add(txtSerialNo);
			row.Cells.Add(c_SerialNo);

			TableCell c_ContractCategory = new TableCell();
			c_ContractCategory.BorderWidth = Unit.Pixel(1);
			c_ContractCategory.Attributes.Add("nowrap", "");
			//创建合同类别
			DropDownList drpContractCategory = new DropDownList();
			drpContractCategory.ID = "ContractCategory" + position.ToString();
			drpContractCategory.DataValueField = "ID";
			drpContractCategory.DataTextField = "Name";
			drpContractCategory.DataSource = contractCategoryLeafageList;
			drpContractCategory.DataBind();
			// The client handler receives this drop-down's ID and the ID of the same row's
			// contract drop-down, which is built below as "contract" + position.
			drpContractCategory.Attributes.Add("onchange", "f_changecategory('" + drpContractCategory.ID + "','contract" + position.ToString() + "')");
			c_ContractCategory.Controls.Add(drpContractCategory);
			row.Cells.Add(c_ContractCategory);

			// After DataBind, SelectedItem is the first item. Clearing it lets the loop below
			// select the stored category, compared case-insensitively. This line needs at least
			// one category in the list. If no item matches, the first category stays in effect.
			drpContractCategory.SelectedItem.Selected = false;
			foreach(ListItem li in drpContractCategory.Items)
			{
				if(li.Value.ToUpper() == dr["contractCategoryID"].ToString().ToUpper())
				{
					li.Selected = true;
					break;
				}
			}

			TableCell c_contract = new TableCell();
			c_contract.BorderWidth = Unit.Pixel(1);
			c_contract.Attributes.Add("nowrap", "");
			//创建合同
			DropDownList drpContract = new DropDownList();
			drpContract.ID = "contract" + position.ToString();
			drpContract.DataValueField = "ContractID";
			drpContract.DataTextField = "Name";

			// The contract list depends on the category now selected. That value must be a GUID,
			// because new Guid throws otherwise.
			string contractCategoryID = drpContractCategory.SelectedItem.Value;
			drpContract.DataSource = ContractInfo.List(new Guid(contractCategoryID));
			drpContract.DataBind();
			drpContract.Attributes.Add("onchange", "f_ChangeContract('contract" + position.ToString() + "','hdcontract" + position.ToString() +"')");
			c_contract.Controls.Add(drpContract);
			//原来的合同id
			HtmlInputHidden hdcontract = new HtmlInputHidden();
			// The hidden field holds the chosen contract ID that SaveRow reads as Controls[1] of
			// cell 7. It is filled only if the stored contract appears in the list; otherwise it
			// stays empty and is saved as NULL.
			hdcontract.ID = "hdcontract" + position.ToString();
			c_contract.Controls.Add(hdcontract);
			row.Cells.Add(c_contract);

			if(drpContract.SelectedItem != null)
			{
				drpContract.SelectedItem.Selected = false;
			}
			// The stored contract is selected by a case-insensitive match on its ID. If none
			// matches, the hidden field stays empty.
			foreach(ListItem li in drpContract.Items)
			{
				if(li.Value.ToUpper() == dr["contractID"].ToString().ToUpper())
				{
					li.Selected = true;
					hdcontract.Value = dr["contractID"].ToString();
					break;
				}
			}
			string culture = this.CultureName;
			// Passes 0 to 3 add the signature, begin, end and terminate date cells in that order,
			// giving cells 8 to 11. Each cell holds the hidden original value at Controls[0],
			// which SaveRow reads, followed by the picker literal.
			for(int i =0; i < 4; i ++)
			{
				TableCell cellDate = new TableCell();
				cellDate.BorderWidth = Unit.Pixel(1);
				cellDate.Attributes.Add("nowrap", "");
				//原来的值。
				HtmlInputHidden hdvalue = new HtmlInputHidden();
				cellDate.Controls.Add(hdvalue);
				//创建datepicker对象
				Literal ltDate = new Literal();
				switch(i)
				{
					case 0:
						hdvalue.ID = "hdsignatureDate_" + position.ToString();
						hdvalue.Value = dr["SignatureDate"].ToString();
                        // The picker is written as raw markup. It receives the DataRow value as
                        // text, and Date_Onchange receives both the picker ID and the hidden field
                        // ID.
                        ltDate.Text = "<kdweb:DatePicker cultureName='" + culture + "' id='" + "SignatureDate_" + position.ToString() + "' value='" + hdvalue.Value + "' enabled='true' onchange=\"Date_Onchange('" + "SignatureDate_" + position.ToString() + "','" + hdvalue.ID + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
						break;
					case 3:
						hdvalue.ID = "hdTerminatedate_" + position.ToString();
						hdvalue.Value = dr["Terminatedate"].ToString();
                        ltDate.Text = "<kdweb:DatePicker cultureName='" + culture + "'  id='" + "Terminatedate_" + position.ToString() + "' value='" + hdvalue.Value + "' enabled='true' onchange=\"Date_Onchange('" + "Terminatedate_" + position.ToString() + "','" + hdvalue.ID + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
						break;
					case 1:
						hdvalue.ID = "hdbeginDate_" + position.ToString();
						hdvalue.Value = dr["beginDate"].ToString();
                        ltDate.Text = "<kdweb:DatePicker cultureName='" + culture + "'  id='" + "beginDate_" + position.ToString() + "' value='" + hdvalue.Value + "' enabled='true' onchange=\"Date_Onchange('" + "beginDate_" + position.ToString() + "','" + hdvalue.ID + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
						break;
					case 2:
						hdvalue.ID = "hdendDate_" + position.ToString();
						hdvalue.Value = dr["endDate"].ToString();
                        ltDate.Text = "<kdweb:DatePicker cultureName='" + culture + "'  id='" + "endDate_" + position.ToString() + "' value='" + hdvalue.Value + "' enabled='true' onchange=\"Date_Onchange('" + "endDate_" + position.ToString() + "','" + hdvalue.ID + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
						break;
				}
				cellDate.Controls.Add(ltDate);
				row.Cells.Add(cellDate);
			}

			TableCell c_Remark = new TableCell();
			c_Remark.BorderWidth = Unit.Pixel(1);
			c_Remark.Attributes.Add("nowrap", "");
			//创建备注
			TextBox txtRemark = new TextBox();
            txtRemark.MaxLength = 500;
            txtRemark.CssClass = "textArea";
			txtRemark.TextMode = TextBoxMode.MultiLine;
            txtRemark.Text = dr["remark"].ToString();
			// The remark box is the only control in cell 12, so SaveRow reads it as Controls[0].
			txtRemark.ID = "remark" + position.ToString();
			c_Remark.Controls.Add(txtRemark);
			row.Cells.Add(c_Remark);

			oTable.Rows.Add(row);
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Load and the save button's Click are attached here, before base.OnInit runs.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
        }

		private void SaveRow(string id)
		{
			// The row exists on a postback because Page_Load, which runs before the click handler,
			// rebuilt the grid with the same IDs.
			TableRow row = (TableRow)this.FindControl(id);
			string ID = id;
			// These cell and control indexes must match the layout built in CreateRow. Moving a
			// cell there breaks every read here.
			string SerialNo = ((TextBox)row.Cells[5].Controls[0]).Text;
			string contractCategoryID = ((DropDownList)row.Cells[6].Controls[0]).SelectedValue;
			string contractID = ((HtmlInputHidden)row.Cells[7].Controls[1]).Value;
			// An empty contract, or the text "undefined", is written as SQL NULL. Any other value
			// is quoted with its single quotes doubled.
			if(contractID.Trim() == string.Empty || contractID == "undefined")
			{
				contractID = "NULL";
			}
			else
			{
				contractID = "'" + EscapeQuotes(contractID) + "'";
			}
			string signatureDate = ((HtmlInputHidden)row.Cells[8].Controls[0]).Value;
			string beginDate = ((HtmlInputHidden)row.Cells[9].Controls[0]).Value;
			string endDate = ((HtmlInputHidden)row.Cells[10].Controls[0]).Value;
			string terminateDate = ((HtmlInputHidden)row.Cells[11].Controls[0]).Value;
			string remark = ((TextBox)row.Cells[12].Controls[0]).Text;
			// Empty optional fields become the unquoted word NULL; others are quoted. For example,
			// a remark of "" gives remark=NULL, and "x'y" gives remark='x''y'.
			if(signatureDate == "")
			{
				signatureDate = "NULL";
			}
			else
			{
				signatureDate = "'" + EscapeQuotes(signatureDate) + "'";
			}
			if(terminateDate == "")
			{
				terminateDate = "NULL";
			}
			else
			{
				terminateDate = "'" + EscapeQuotes(terminateDate) + "'";
			}
			if(endDate == "")
			{
				endDate = "NULL";
			}
			else
			{
				endDate = "'" + EscapeQuotes(endDate) + "'";
			}
			if(remark == "")
			{
				remark = "NULL";
			}
			else
			{
				remark = "'" + EscapeQuotes(remark) + "'";
			}
			// Unlike the other dates, beginDate has no NULL branch and is always written as a
			// quoted string.
			string strSql = "update HM_EM_Contracts set SerialNo='" + EscapeQuotes(SerialNo) + "',contractCategoryID='" + EscapeQuotes(contractCategoryID) + "',contractID=" + contractID + ",signatureDate=" + signatureDate + ",terminateDate=" + terminateDate + ",beginDate='" + EscapeQuotes(beginDate) + "',endDate=" + endDate + ",remark=" + remark + " where id='" + EscapeQuotes(ID.ToString()) + "'";
			Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(strSql);
		}

		private void lbSave_Click(object sender, System.EventArgs e)
		{
			// The same query-string IDs that built the grid decide which rows are saved, one
			// UPDATE per ID in list order.
			if(Request.QueryString["IDs"] != null && Request.QueryString["IDs"] != "")
			{
				string ids = Request.QueryString["IDs"];
				string[] id = ids.Split(',');
				foreach(string s in id)
				{
					SaveRow(s);
				}
				// The script runs only after every row has been saved. It sets m_dictReturn to
				// true and closes the window.
				ltScript.Text = "m_dictReturn=true;window.close();";
			}
		}
	}
}
