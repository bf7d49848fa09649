/*
 * Lets a user enter rows for one chosen sub-table and insert the same rows for many employees at
 * once. The left panel shows one checkbox per employee from the session table "MultiDT". The right
 * grid has one column per field of the table picked in tableList, and each row holds input
 * controls whose IDs combine the field ID and the row number. The row list lives in the
 * session-held NewRowIDs, and Page_Load rebuilds the header and, when the client asks for it,
 * every row, so the click handlers can find the controls by ID. lb_Save_Click reads each grid row
 * through GetValues and inserts it for every checked employee through SaveSingleEmp, then resets
 * the grid to one empty row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.ConstantSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;
using HRMSUIV92.UserControls;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;
using DropDownList = System.Web.UI.WebControls.DropDownList;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// EmployeeMultiBatchInsert 的摘要说明。
	/// </summary>
	public class EmployeeMultiBatchInsert :Kingdee.HR.Base.KDBasePage
	{
		protected framebase MyBanner1;
		protected System.Web.UI.WebControls.Panel LeftPanel;
		protected System.Web.UI.WebControls.Panel RightPanel;
		protected System.Web.UI.WebControls.Table RightTable;
		protected System.Web.UI.WebControls.LinkButton lb_Save;
		protected System.Web.UI.WebControls.LinkButton lb_Add;
		protected System.Web.UI.WebControls.Table LeftTable;
		protected System.Web.UI.WebControls.DropDownList tableList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden windowMode;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSql;
		protected System.Web.UI.WebControls.LinkButton lbFilter;
		protected System.Web.UI.HtmlControls.HtmlInputHidden refresh;
		protected System.Web.UI.WebControls.Literal message;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
		protected System.Web.UI.WebControls.Literal ltInfo;
		/// <summary>
		/// Comma-joined permission range codes, filled in Page_Load and copied into F7Range for the
		/// lookup popups.
		/// </summary>
		protected string RangesCode;

		#region F7基础资料
		/// <summary>
		/// The F7 properties are kept in ViewState, so they survive postbacks; the string ones
		/// return an empty string, never null, when nothing has been stored.
		/// </summary>
		public string F7Type
		{
			get
			{
				if (ViewState["F7Type"] != null) 
				{
					return ViewState["F7Type"].ToString();
				}
				return string.Empty;
			}
			set{ViewState["F7Type"]=value;}
		}
		public string F7Range
		{
			get
			{
				if (ViewState["F7Range"] != null) 
				{
					return ViewState["F7Range"].ToString();
				}
				return string.Empty;
			}
			set{ViewState["F7Range"]=value;}
		}
		public string F7Parameter
		{
			get
			{
				if (ViewState["F7Parameter"] != null) 
				{
					return ViewState["F7Parameter"].ToString();
				}
				return string.Empty;
			}
			set{ViewState["F7Parameter"]=value;}
		}
		public string F7ParShowText
		{
			get
			{
				if (ViewState["F7ParShowText"] != null) 
				{
					return ViewState["F7ParShowText"].ToString();
				}
				return string.Empty;
			}
			set{ViewState["F7ParShowText"]=value;}
		}
		public string F7ShowText
		{
			get
			{
				if (ViewState["F7ShowText"] != null) 
				{
					return ViewState["F7ShowText"].ToString();
				}
				return string.Empty;
			}
			set{ViewState["F7ShowText"]=value;}
		}
		public string F7InputHiddenValue
		{
			get
			{
				if (ViewState["F7InputHiddenValue"] != null) 
				{
					return ViewState["F7InputHiddenValue"].ToString();
				}
				return string.Empty;
			}
			set{ViewState["F7InputHiddenValue"]=value;}
		}
		public bool F7ReadOnly
		{
			get
			{
				// Gives false when unset; the setter stores a bool, whose ToString yields "True"
				// or "False", which bool.Parse reads back.
				return ViewState["F7ReadOnly"] != null && bool.Parse(ViewState["F7ReadOnly"].ToString());
			}
			set{ViewState["F7ReadOnly"]=value;}
		}
		#endregion
        #region Page_Load
        /// <summary>
        /// Steps run in a fixed order: resolve permission ranges, build the employee panel, fill
        /// the table list on first load only, then rebuild the grid header and rows for the
        /// selected table. Event handlers such as lb_Add_Click run after this and build on the rows
        /// made here.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmployeeMultiBatchInsert));

            MyBanner1.text = HRResource.GetResource("批修改", "009019031228");
            string[] rangesCodes = null;
            message.Text = "";
            hdSalarySyn.Value = "";
            ltInfo.Text = "";
            string strUserId = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
            // Gets the permission range codes for the user ID in strUserId; a null or empty result
            // leaves RangesCode empty.
            rangesCodes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(strUserId));
            if (rangesCodes != null && rangesCodes.Length > 0)
            {
                #region 预处理，将组织范围值处理为“1,2,3,4”的字符串格式
                // Joins the codes with commas and no trailing comma; for example {"01","02","03"}
                // gives "01,02,03".
                string ranges = string.Empty;
                foreach (string rangeCode in rangesCodes)
                {
                    if (ranges != string.Empty)
                    {
                        ranges += ",";
                    }
                    ranges += rangeCode;
                }
                RangesCode = ranges;
                #endregion
            }
            else
            {
                RangesCode = "";
            }
            // F7Range is written into every lookup script by InitF7Event, so the popups search
            // only within these ranges.
            F7Range = RangesCode;
            // Without the employee table in the session there is nothing to edit, so no panels are
            // built.
            if (EmployeeTable == null)
            {
                return;
            }
            // The checkboxes are rebuilt on every request under stable EM_ID IDs, so their posted
            // checked state is restored before lb_Save_Click reads it.
            CreateLeftPanel();
            if (!IsPostBack)
            {
                // On postback the list items and the user's selection come back from view state,
                // so the list is filled only once.
                CreateTableList();
            }
            if (tableList.SelectedValue == null || tableList.SelectedValue == "")
            {
                return;
            }
            // The list values are table ID strings written by CreateTableList, so they parse as
            // GUIDs.
            Guid table_id = new Guid(tableList.SelectedValue);
            Table table = new Table(table_id);
            // CreateTableHeader clears RightTable first, so any rows are added after this call.
            CreateTableHeader(table);
            if (!IsPostBack)
            {
                // Drops row IDs left in the session from an earlier visit, so the new grid starts
                // with row 1 alone.
                NewRowIDs = null;
                CreateNewRow(table, Guid.NewGuid(), 1);
            }
            else
            {
                // Input rows and their posted values exist on a postback only when the client set
                // refresh to "required". GetValues and SaveSingleEmp find the controls by ID, so
                // saving depends on this rebuild. Rows are numbered in list order, 1, 2, 3 and so
                // on.
                if (refresh.Value == "required" && NewRowIDs != null)
                {
                    int rowNum = 1;
                    foreach (Guid newID in NewRowIDs)
                    {
                        CreateRow(table, newID, rowNum);
                        rowNum++;
                    }
                }
            }
            // Cleared so a later postback rebuilds the rows only if the client asks again.
            refresh.Value = "";
        }
        #endregion

        #region 属性

		/// <summary>
		/// Ordered GUIDs of the grid rows, kept in the session. Its count gives the next row number
		/// in lb_Add_Click and the number of rows lb_Save_Click reads.
		/// </summary>
		public ArrayList NewRowIDs
		{
			get
			{
				if (Session["NewRowIDs"] == null)
					return null;
				return (ArrayList)Session["NewRowIDs"];
			}
			set{Session["NewRowIDs"]=value;}
		}

		/// <summary>
		/// Builds one row per employee. The checkbox ID is the EM_ID value, which lb_Save_Click
		/// parses back into a Guid, and the tooltip shows UName/PName.
		/// </summary>
		private void CreateLeftPanel() 
		{
			LeftTable.Rows.Clear();
			foreach(DataRow empRow in EmployeeTable.Rows) 
			{
				TableRow tRow = new TableRow();
				tRow.Height = new Unit("30px");
				TableCell tCell = new TableCell();

				CheckBox cb = new CheckBox();
				cb.ID = empRow["EM_ID"].ToString();
				cb.Text = empRow["EName"].ToString();
				cb.Attributes.Add("title",  empRow["UName"].ToString()+  "/" + empRow["PName"].ToString()    );
				tCell.Controls.Add(cb);
				tRow.Cells.Add(tCell);
				LeftTable.Rows.Add(tRow);
			}
		}

		/// <summary>
		/// Lists every table from the session collection except the two excluded IDs, with the
		/// table ID as the item value.
		/// </summary>
		private void CreateTableList() 
		{
			tableList.Items.Clear();
			foreach(Table table in TableCollection) 
			{
				if(table.ID.ToString().ToUpper()!="95526CA7-4FDB-4584-9138-BC7715938274")
				{
					if(table.ID.ToString().ToUpper()!="ABDBF650-145C-40E6-A683-E62359185E0A")
				    {
						tableList.Items.Add(new ListItem(table.Name, table.ID.ToString()));
					}
				}
			}
		}

		/// <summary>
		/// Records the row ID before building the row, so NewRowIDs and the grid stay the same
		/// length.
		/// </summary>
		private void CreateNewRow(Table table, Guid newRowID, int RowNum) 
		{
			if(NewRowIDs == null) 
			{
				NewRowIDs = new ArrayList();
			}
			NewRowIDs.Add(newRowID);
			CreateRow(table, newRowID, RowNum);
		}		

		/// <summary>
		/// The first cell shows the row number, then one cell per field in the same order as the
		/// header columns. Date and F7 builders return a ready TableCell, which is added as it is.
		/// Other controls are wrapped in a new cell, and text boxes also get validators.
		/// </summary>
		private void CreateRow(Table table, Guid newRowID, int RowNum) 
		{		
			RightTable.CssClass="solidborder datalist";
			RightTable.GridLines=GridLines.Both;
			RightTable.BorderColor= Color.FromName("#9e9e9e");

			TableFieldCollection tableFieldCollection = GetFieldCollectionByTable(table);

			TableRow tRow = new TableRow();
			tRow.Height = new Unit("30px");
			tRow.ID = newRowID.ToString();

			TableCell tCell = new TableCell();
            tCell.Attributes.Add("nowrap", "");

            Label label = new Label();
            label.Text = RowNum.ToString();
            tCell.Controls.Add(label);
			tRow.Cells.Add(tCell);

			// The column number is passed on to BuildFieldControl, where BuildF7 uses it to name
			// its script function.
			int col = 1;
			foreach(TableField tableField in tableFieldCollection) 
			{
				Control conField = BuildFieldControl(tableField, RowNum, col);
                Control conValidation = null;
                if (conField is TableCell)
                {
                    tRow.Cells.Add((TableCell)conField);
                }
                else
                {
                    tCell = new TableCell();
                    tCell.Controls.Add(conField);
                    tRow.Cells.Add(tCell);
                    if (conField is System.Web.UI.WebControls.TextBox)
                    {
                        // A required text box gets a red star and a RequiredFieldValidator tied to
                        // the ID set in BuildFieldControl.
                        if (!tableField.AllowNull)
                        {
                            // 添加红色的*。
                            Label redStar = new Label();
                            redStar.ForeColor = System.Drawing.Color.Red;
                            redStar.Width = new Unit(1);
                            redStar.Text = "*";
                            redStar.ToolTip = HRResource.GetResource("必填项！", "009019031681");
                            tCell.Controls.Add(redStar);
                            RequiredFieldValidator fieldValidator = new RequiredFieldValidator();
                            fieldValidator.ControlToValidate = conField.ID;
                            fieldValidator.ErrorMessage = HRResource.GetResource("必填项", "009019031682");
                            tCell.Controls.Add(fieldValidator);
                        }
                        // Extra validation for the field; the helper may return null, in which
                        // case nothing is added.
                        conValidation = ControlUtils.BuildValidateControl(this, tableField, conField, false);
                        if (conValidation != null)
                            tCell.Controls.Add(conValidation);
                    }
                }
				col++;
			}
			RightTable.Rows.Add(tRow);
		}

		/// <summary>
		/// Chooses the list control from InputOptions and falls back to a DropDownList for unknown
		/// values. GetValues switches on the same InputOptions, so its casts match the control
		/// built here. Items take their text from column 0 and their value from column 1 of the
		/// lookup data.
		/// </summary>
		private Control BuildRefFieldControl(TableField field, int rowNum) 
		{
			ListControl ctrRefField;
			string controlType = field.InputOptions.ToString();
			switch (controlType.ToLower()) 
			{
				case "dropdownlist":
					ctrRefField = new DropDownList();
					break;
				case "radiobuttonlist":
					ctrRefField = new RadioButtonList();
					break;
				case "checkboxlist":
					ctrRefField = new CheckBoxList();
					break;
				case "listbox":
					ctrRefField = new ListBox();
					break;
				default:
					ctrRefField = new DropDownList();
					break;
			}

			TableFactory tableFac = new TableFactory();
            // 这里的返回的列 有两列值 一列是是名称 一列是ID号
			DataTable dt = tableFac.GetDataWithoutFilter(field);
			for (int i = 0; i < dt.Rows.Count; i++) 
			{
				ListItem listItem = new ListItem();
				string text = dt.Rows[i][0].ToString();
				listItem.Value = dt.Rows[i][1].ToString();
				listItem.Text = text;
				ctrRefField.Items.Add(listItem);
			}
			
			// The ID is fieldID_rowNum, the form GetValues searches for; BuildFieldControl sets
			// the same ID again.
			ctrRefField.ID = field.ID.ToString() + "_" + rowNum.ToString();
			return ctrRefField;
		}

		
		/// <summary>
		/// Checks run in order of precedence: the singleton flag field, then reference fields (F7
		/// lookup or list), then Bit, then DateTime, then the InputControlType. For example, a Bit
		/// field whose type is "textbox" still gets a checkbox, and a DateTime field always gets
		/// the date picker.
		/// </summary>
		private Control BuildFieldControl(TableField field, int  rowNum, int colNum) 
		{		
			SqlDbType dataType = field.DataType;
			int dataLength = field.DataLength;
			string controlType = field.InputControlType.ToString();

			Guid fieldID = field.ID;
			Control controlField;

			if(field.SysName.ToLower() == "isdefaultsingletonvalue")
			{
				controlField = BuildUnicodeControl(field, rowNum);
			}
            else if (field.RefField != null)
            {
                if (controlType.ToLower().Trim() == "f7")
                {
                    controlField = BuildF7(field, rowNum, colNum);
                }
                else
                {
                    controlField = BuildRefFieldControl(field, rowNum);
                }
            }
			else if (dataType == SqlDbType.Bit)
			{
				if (controlType.ToLower() == "dropdownlist") 
				{
					controlField = BuildDropDownList(field);					
				} 
				else 
				{
					controlField = BuildCheckBox();
				}
			}
			else if (dataType == SqlDbType.DateTime) 
			{
				controlField = BuildDatePicker(field, rowNum);
			} 
			else 
			{
				switch (controlType.ToLower()) 
				{
					case "dropdownlist":
						controlField = BuildDropDownList(field);
						break;
					case "textbox":
						controlField = BuildTextBox(field);
						break;
					case "textarea":
						controlField = BuildTextArea();
						break;
					case "multilinetextbox":
						controlField = BuildTextArea();
						break;
					default:
						controlField = BuildTextBox(field);
						break;
				}
			}
			// For date and F7 fields this names the wrapping TableCell. Their inner inputs keep
			// their own prefixed IDs, which GetValues uses.
			controlField.ID = fieldID.ToString() + "_" + rowNum.ToString();
			return controlField;
		}

		/// <summary>
		/// The hidden input holds the value GetValues reads on save. The literal emits a client
		/// date picker whose onchange calls hdDate_Onchange with "fieldID_rowNum", the suffix of
		/// the hidden input's ID. The default is today's date in the server's short date format,
		/// except for one table and one field, which start empty.
		/// </summary>
		private TableCell  BuildDatePicker(TableField field, int rowNum) 
		{
			TableCell tc = new TableCell();
			tc.BorderWidth=new Unit("1px");
			HtmlInputHidden inHid = new HtmlInputHidden();
			inHid.ID = "hdDate_" + field.ID.ToString() +"_" + rowNum.ToString(); 
			if(field.Table.ID ==new Guid("48B7DE06-6A19-4496-A089-94A067775B4D"))
			{
				inHid.Value ="";
			}
			else if(field.ID.ToString().ToUpper()=="590801F1-1906-4BF2-9AA9-8D3908C4406A")
			{
				inHid.Value ="";
			}
			else
			{
				inHid.Value = DateTime.Today.ToShortDateString();
			}
			tc.Controls.Add(inHid);
			Literal ltl = new Literal();
			string dtPickerID = "DatePicker_" + field.ID.ToString()+"_" + rowNum.ToString();
			// A required date only gets a red star; no validator is added, and GetValues rejects
			// the empty value on save.
			if (field.AllowNull == false)
				ltl.Text = "<kdweb:DatePicker cultureName='" + this.CultureName + "'  id='" + dtPickerID + "' value='"+inHid.Value +"' enabled='true' onchange=\"hdDate_Onchange('" + field.ID.ToString()+"_" + rowNum.ToString()  + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker><font color=red>*</font>";
			else
				ltl.Text = "<kdweb:DatePicker cultureName='" + this.CultureName + "'  id='" + dtPickerID + "' value='"+inHid.Value +"' enabled='true' onchange=\"hdDate_Onchange('" + field.ID.ToString()+"_" + rowNum.ToString()  + "');\" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
			tc.Controls.Add(ltl);
			return tc;
		}

		private CheckBox BuildCheckBox() 
		{
			CheckBox cb = new CheckBox();
			return cb;
		}

		private TextBox BuildTextArea() 
		{
			TextBox tb = new TextBox();
			tb.CssClass="kdtext";
			tb.TextMode = TextBoxMode.MultiLine;
			return tb;
		}

		/// <summary>
		/// Character types are limited to their DataLength; date types only get a different CSS
		/// class.
		/// </summary>
		private TextBox BuildTextBox(TableField field) 
		{
			TextBox tb = new TextBox();
			tb.CssClass="kdtext";
			SqlDbType dataType = field.DataType;
			if (dataType == SqlDbType.VarChar || dataType == SqlDbType.Char 
				|| dataType == SqlDbType.NChar || dataType == SqlDbType.NVarChar) 
			{
				tb.MaxLength = field.DataLength;
			}
			else if(dataType == SqlDbType.DateTime || dataType == SqlDbType.SmallDateTime ) 
			{
				tb.CssClass="kdcelltextdate";
			}
			return tb;
		}

		/// <summary>
		/// Bit fields get fixed yes "1" and no "0" items. Other fields get a blank item first when
		/// nulls are allowed, then the configured options from the Text_ and FieldValue columns.
		/// Choosing the blank item gives "", which GetValues turns into null.
		/// </summary>
		private DropDownList BuildDropDownList(TableField field) 
		{
			DropDownList dl = new DropDownList();
			SqlDbType dataType = field.DataType;
			bool allowNull = field.AllowNull;
			TableFactory tableFac = new TableFactory();
			DataTable dt = tableFac.GetOptions(field.ID);
			if (dataType == SqlDbType.Bit) 
			{
				ListItem li = new ListItem();
				li.Text = HRResource.GetResource("是", "009019027833");
				li.Value = "1";
				dl.Items.Add(li);
				li = new ListItem();
				li.Text = HRResource.GetResource("否", "009019027834");
				li.Value = "0";
				dl.Items.Add(li);
			} 
			else
			{
				if (allowNull) 
				{
					ListItem li = new ListItem();
					li.Value = "";
					li.Text = "";
					dl.Items.Add(li);
				}
				for (int i = 0; i < dt.Rows.Count; i++) 
				{
					ListItem li = new ListItem();
					li.Text = dt.Rows[i]["Text_"].ToString();
					li.Value = dt.Rows[i]["FieldValue"].ToString();
					dl.Items.Add(li);
				}
			}
			return dl;
		}

		private Control BuildUnicodeControl(TableField field, int rowNum)
		{
			CheckBox chkBox = new CheckBox();
			// Passes the grid's client ID and this control's fieldID_rowNum suffix to the client
			// function SetDefaultSingletonValue.
			chkBox.Attributes.Add("onclick", "SetDefaultSingletonValue('" + RightTable.ClientID + "','" + field.ID.ToString() + "_" + rowNum.ToString() + "')");
			chkBox.Attributes.Add("name","defaultSingletonValueSet");
			return chkBox;
		}

        #region F7相关
		/// <summary>
		/// F7类型
		/// </summary>
		/// <param name="field">字段，TableField类型，不能为空</param>
		/// <returns>TableCell类型，返回TableCell控件，控件中包含了TextBox控件，HtmlInputHidden控件</returns>
		private TableCell BuildF7(TableField field, int rowNum, int colNum)
		{
			TableCell tc = new TableCell();
			tc.BorderWidth=new Unit("1px");
			//创建用于保存弹出窗口返回值的HtmlInputHidden控件
			Guid fieldID = field.ID;
			HtmlInputHidden hiddenField = new HtmlInputHidden();
			// The F7 IDs join the field ID and row with "&" rather than "_"; GetValues and
			// SaveSingleEmp build the same strings to find these controls.
			hiddenField.ID = "hdF7Return_" + fieldID.ToString()+"&"+rowNum.ToString();
			hiddenField.Value = null;
			tc.Controls.Add(hiddenField);
			//添加弹出窗口执行的JavaScript脚本
			Literal ltl = new Literal();
			//__textBoxID
			string textBoxID = "textBox_" + fieldID.ToString()+"&"+rowNum.ToString();
			//__hdF7ReturnID
			string hdF7ReturnID = hiddenField.ID;
			//F7弹出窗口脚本
			string script = "";
			//窗口执行问F7弹出窗口脚本的应用场景
			string f7Event = "f7_event"+rowNum.ToString()+colNum.ToString()+"()";
			//F7弹出窗口脚本的参数
			string para = "";
			// The parameter string is expected as "type~parameter~showfield"; with fewer than
			// three parts the indexing below throws.
			para = TableField.GetF7Parameters(fieldID);
			//__f7Type
			string f7Type = "";
			//__f7Parameter
			string f7Parameter = "";
			//__f7ShowField
			string f7ShowField = "";
			string[] paras = para.Split('~');
			f7Type = paras[0].ToString();
			f7Parameter = paras[1].ToString();
			f7ShowField = paras[2].ToString();
			script = InitF7Event(textBoxID, hdF7ReturnID, f7Event, f7Type, f7Parameter, f7ShowField);
			ltl.Text = script;
			tc.Controls.Add(ltl);
			//添加TextBox控件
			TextBox textBox = new TextBox();
			textBox.ID = textBoxID;
			string f7NameFieldID = TableField.GetF7NameFieldID(field.ID);
			// With no separate name field, the box behaves as a lookup that opens the popup.
			// Otherwise it is a plain editable box whose text SaveSingleEmp writes to the name
			// field.
			if (f7NameFieldID == string.Empty)
			{
				textBox.CssClass = "f7textbox";
				textBox.Attributes.Add("doubleclick", f7Event);
				textBox.Attributes.Add("onF7click", f7Event);
			}
			else
			{
				textBox.CssClass = "kdtext";
				textBox.ReadOnly = false;
			}
			tc.Controls.Add(textBox);
            System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
			image.Attributes.Add("onclick", f7Event);
			image.Style.Add("CURSOR", "hand");
			image.Height = new Unit("18px");
			image.Width = new Unit("18px");
            image.ImageUrl = "../images/lookup.gif";
            image.ID = "Reason_IMG_" + fieldID.ToString() + "&" + rowNum.ToString();
            image.ImageAlign = ImageAlign.AbsMiddle;
            tc.Controls.Add(image);

			//如果该F7不能为空，在F7旁边添加一个红色的
			if (!(field.AllowNull))
			{
				//添加红色的*。
				Label redStar = new Label();
				redStar.ForeColor = System.Drawing.Color.Red;
				redStar.Width = new Unit(1);
				redStar.ID = "REDSTAR_" + fieldID.ToString().ToUpper() +"&"+rowNum.ToString();
				redStar.Text = "*";
				redStar.ToolTip = HRResource.GetResource("必填项！", "009019031683");
				tc.Controls.Add(redStar);
				RequiredFieldValidator fieldValidator = new RequiredFieldValidator();
				fieldValidator.ControlToValidate = textBox.ID;
				// The message is empty because the red star next to the box already marks the
				// field as required.
				fieldValidator.ErrorMessage = "";
				tc.Controls.Add(fieldValidator);
			}
			return tc;
		}

		/// <summary>
		/// Emits a script that defines the named function. It calls GeneralSearch with the lookup
		/// type, F7Range, the parameter and the show field, puts the result's name in the text box
		/// and its id in the hidden field. GetValues saves the hidden id, not the shown text.
		/// </summary>
		private string InitF7Event(string textBoxID,string hdF7ReturnID,string f7Event,string f7Type,string f7Parameter,string f7ShowField)
		{
			string script="<script language=\"javascript\">"+
				"function "+f7Event+
				"{ "+
				"\tvar ret = GeneralSearch(\""+f7Type+"\",\"false\", 3, \""+F7Range+"\", \""+f7Parameter+"\", \""+f7ShowField+"\");"+
				"\tif(ret != null){ document.all('"+ textBoxID +"').value =ret.name;document.all('"+ hdF7ReturnID +"').value = ret.id;}"+
				"}</script>";
			
			// For text boxes of this one field, the script shows ret.fullname instead of ret.name.
			if(textBoxID.ToString().ToUpper().IndexOf("75FC2949-F3BF-47BB-AB16-A1041ED61C1C")!=-1)
			{
				script="<script language=\"javascript\">"+
					"function "+f7Event+
					"{ "+
					"\tvar ret = GeneralSearch(\""+f7Type+"\",\"false\", 3, \""+F7Range+"\", \""+f7Parameter+"\", \""+f7ShowField+"\");"+
					"\tif(ret != null){ document.all('"+ textBoxID +"').value =ret.fullname;document.all('"+ hdF7ReturnID +"').value = ret.id;}"+
					"}</script>";
			} 
			return script;
		}

		#endregion

		#endregion

		#region 私有方法

		/// <summary>
		/// Keeps the session field order, so the header, the rows, GetValues and SaveSingleEmp all
		/// walk the fields in the same sequence and their columns line up.
		/// </summary>
		private TableFieldCollection GetFieldCollectionByTable(Table table) 
		{
			TableFieldCollection fieldColl = new TableFieldCollection();
			foreach(TableField field in TableFieldCollection) 
			{
				if (field.Table.ID == table.ID) 
				{
					fieldColl.Add(field);
				}
			}
			return fieldColl;
		}

		private static string AddSqlParameter(ArrayList parameters, string value)
		{
			string name = "@p" + parameters.Count.ToString();
			parameters.Add(new SqlParameter(name, value));
			return name;
		}

		#endregion

		#region 属性

		/// <summary>
		/// These read shared session objects and return null when the key was never set.
		/// </summary>
		private DataTable EmployeeTable {
			get{return (DataTable)Session["MultiDT"];}
		}

		private TableFieldCollection TableFieldCollection {
			get{return (TableFieldCollection)Session["MultiFields"];}
		}

		private TableCollection TableCollection {
			get{return (TableCollection)Session["MultiTables"];}
		}

		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers are wired before base.OnInit, so they are in place before the page
			// lifecycle raises Load and the postback events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lb_Save.Click+=new EventHandler(lb_Save_Click);
			this.lb_Add.Click+=new EventHandler(lb_Add_Click);
			this.tableList.SelectedIndexChanged+=new EventHandler(tableList_Changed);
			this.Load+=new EventHandler(Page_Load);
            lbFilter.Click +=new EventHandler(lbFilter_OnClick);
		}
		#endregion
		/// <summary>
		/// Runs after Page_Load has rebuilt the existing rows, so the new row comes after them;
		/// with two rows in NewRowIDs it is numbered 3.
		/// </summary>
		private void lb_Add_Click(object sender, System.EventArgs e)
		{
			if(tableList.SelectedValue == null || tableList.SelectedValue == "") 
			{
				return;
			}
			Guid table_id = new Guid(tableList.SelectedValue);
			Table table = new Table(table_id);
			if(NewRowIDs != null) 
			{
				CreateNewRow(table, Guid.NewGuid(), NewRowIDs.Count + 1);
			} 
			else 
			{
				CreateNewRow(table, Guid.NewGuid(), 1);
			}
		}
		/// <summary>
		/// Page_Load has already built the header for the new selection; this clears the grid again
		/// and starts the new table with a single empty row.
		/// </summary>
		private void tableList_Changed(object sender, System.EventArgs e)
		{
			NewRowIDs = null;
			if(tableList.SelectedValue == null || tableList.SelectedValue == "") 
			{
				return;
			}
			Guid table_id = new Guid(tableList.SelectedValue);
			Table table = new Table(table_id);
			CreateTableHeader(table);
			NewRowIDs = null;
			CreateNewRow(table, Guid.NewGuid(), 1);
		}

		private void CreateTableHeader(Table table) 
		{
			RightTable.Rows.Clear();
			TableRow tRow = new TableRow();
			tRow.CssClass="DataListTitle";
			tRow.Height = new Unit("30px");

			TableCell tCell = new TableCell();
            tCell.Attributes.Add("nowrap", "");
			tCell.BorderWidth = new Unit("1px");
			tCell.Text = HRResource.GetResource("序号", "009019027994");
			tRow.Cells.Add(tCell);

			TableFieldCollection  fieldCollection = GetFieldCollectionByTable(table);
			foreach(TableField tableField in fieldCollection) 
			{
                tCell = new TableCell();
                tCell.Attributes.Add("nowrap", "");
                tCell.Text = tableField.Name;
                tRow.Cells.Add(tCell);
			}
			RightTable.Rows.Add(tRow);
		}

		/// <summary>
		/// Reads each grid row once and inserts it for every checked employee, so 2 rows and 3
		/// checked employees give 6 inserts. A required field left empty makes GetValues throw
		/// during its row, and inserts already run for earlier rows stay.
		/// </summary>
		private void lb_Save_Click(object sender, System.EventArgs e)
		{
            if (tableList.SelectedValue == null || tableList.SelectedValue == "")
            {
                return;
            }
            Guid table_id = new Guid(tableList.SelectedValue);
            Table table = new Table(table_id);
            TableFieldCollection fieldCollection = GetFieldCollectionByTable(table);
            string curDate = string.Empty;
            for (int i = 0; i < NewRowIDs.Count; i++)
            {
                FieldValueCollection fieldValueColl = GetValues(fieldCollection, i + 1);                
                
                foreach (TableRow tRow in LeftTable.Rows)
                {
                    // Relies on the layout from CreateLeftPanel, where each row's first cell holds
                    // only the checkbox.
                    CheckBox cb = (CheckBox)tRow.Cells[0].Controls[0];
                    if (cb.Checked)
                    {

                        this.SaveSingleEmp(new Guid(cb.ID), table, fieldValueColl, i + 1);

                        try
                        {
                            // Failures to create the sync job are ignored, so the loop goes on
                            // with the other employees.
                            Employee.CreatePaSyncJobForModify(new Guid(cb.ID), System.DateTime.Now);
                        }
                        catch
                        { }
                    }
                }
            }
            // After saving, the grid goes back to its header and one fresh row.
            this.CreateTableHeader(table);
            Guid newID = Guid.NewGuid();
            NewRowIDs = null;
            this.CreateNewRow(table, newID, 1); 

            hdSalarySyn.Value = curDate;
            // Both values are script snippets, an info call and a success alert.
            ltInfo.Text = "window_info();";
            message.Text = "alert('" + HRResource.GetResource(" 保存成功! ", "009019030116") + "');";

		}

		private void SaveSingleEmp(Guid empID, Table table, FieldValueCollection fieldValueColl, int row) 
		{
			string strSql = "";
			string strField = "";
			string strValue = "";
			bool singletonValue = false;
			ArrayList parameters = new ArrayList();
			foreach(FieldValue feildValue in fieldValueColl) 
			{
				string fieldName = feildValue.Field.SysName;
				if (fieldName.ToLower() == "isdefaultsingletonvalue")
				{	
					// The singleton flag is also stored as a normal column; it is kept here for
					// the SetDefaultSingletonValue call after the insert.
					singletonValue= DbUtils.GetBooleanValue(feildValue.Value);						
				}

				strField = strField + "," + fieldName;
				if(feildValue.Field.DataType == SqlDbType.UniqueIdentifier)
				{
					try
					{
						Guid objGuid = new Guid(feildValue.Value.ToString());
						if(objGuid != Guid.Empty)	
							strValue = strValue + ",'" + feildValue.Value.ToString() +"'";
						else
							strValue +=",null";
					}
					catch
					{
						strValue +=",null";
					}

				}
				else if(feildValue.Value is bool) 
				{
					if((bool)feildValue.Value) 
					{
						strValue += ",1";
					} 
					else 
					{
						strValue += ",0";
					}
				} 
				else if (feildValue.Value == null || feildValue.Value.ToString() == "") 
				{
					strValue += ",null";
				} 
				else 
				{
					strValue = strValue + "," + AddSqlParameter(parameters, feildValue.Value.ToString());
				}
                string controlType = feildValue.Field.InputControlType.ToString();
                if (controlType.ToLower().Trim() == "f7")
                {
                    // Same ID format as BuildF7; the text box exists only if the row was rebuilt
                    // on this postback.
                    string controlID = "textBox_" + feildValue.Field.ID.ToString()+"&"+row.ToString();
                    string f7NameFieldID = TableField.GetF7NameFieldID(feildValue.Field.ID);
                    if (f7NameFieldID != string.Empty)
                    {
                        TableFactory tableFactory = new TableFactory();
                        string f7NameFieldName = tableFactory.GetFieldName(new Guid(f7NameFieldID));
                        if (f7NameFieldName != string.Empty)
                        {
                            // Adds an extra column for the F7 name field, filled with the text
                            // shown in the box, or NULL when the box is empty.
                            strField = strField + "," + f7NameFieldName;
                            string dispText=((TextBox)this.FindControl(controlID)).Text;
                            if (dispText != string.Empty)
                            {
                                strValue = strValue + "," + AddSqlParameter(parameters, dispText);
                            }
                            else
                            {
                                strValue += ",NULL";
                            }
                        }
                    }
                }
			}

			// The new record's ID is used in the insert and again to apply the singleton setting
			// to this record.
			Guid newGuid = Guid.NewGuid();
			strSql = "INSERT INTO " + table.SysName + "(ID,EM_ID" + strField + ") " +
				"VALUES('" + newGuid.ToString() + "','" + empID.ToString() + "'"+ strValue + ")";
			DbUtils.RunCommand(strSql, (IDbDataParameter[])parameters.ToArray(typeof(IDbDataParameter)));
			
			TableFactory tableFac = new TableFactory();


            //是否加入单例设置。
			tableFac.SetDefaultSingletonValue(table.ID,newGuid, "EM_ID", empID, singletonValue);

            // Loads the employee to write the name and code into the modification log entry.
            Employee emp = Employee.GetEmployee(empID);
            Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00007", string.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752"), emp.Name, emp.Code));


		}

		/// <summary>
		/// Finds each field's control for one grid row by rebuilding the ID its builder used:
		/// hdDate_ for dates, hdF7Return_ with "&amp;" for F7, and fieldID_rowNum otherwise. It
		/// then reads the value with a cast that matches the builder. Empty values become null, and
		/// an empty required field throws with the field's name.
		/// </summary>
		private FieldValueCollection GetValues(TableFieldCollection fieldCollection, int rowNum) 
		{
			FieldValueCollection valueColl = new FieldValueCollection();
			int i = 1;
			foreach (TableField field in fieldCollection) 
			{
				object val;

                //日期
				string  controlID;
				string  controlType = field.InputControlType.ToString();
				// The DateTime test comes first, so a date field always reads the picker's hidden
				// input.
				if(field.DataType==SqlDbType.DateTime)
				{
					controlID = "hdDate_" + field.ID.ToString()+"_" + rowNum.ToString(); 
				}
                else if (controlType.ToLower().Trim() == "f7")
                {
                    controlID = "hdF7Return_" + field.ID.ToString() + "&" + rowNum.ToString();
                }
                else
				{
					controlID =  field.ID.ToString()+"_" + rowNum.ToString();
				}

				Control con = this.FindControl(controlID);

				if (field.RefField != null) 
				{
					//此类字段为引用字段
					string refType = field.InputOptions.ToString();
                    if (controlType.ToLower().Trim() == "f7")
                    {
                        // F7 fields save the id returned by the popup, held in the hidden input.
                        val = ((HtmlInputHidden)con).Value;
                        if (val == null || val.ToString() == string.Empty)
                        {
                            if (!(field.AllowNull))
                                throw new Exception(HRResource.GetResource("以下字段不能为空：", "009019031684") + field.Name.ToString());
                            val = null;
                        }
                    }
                    else
                    {
                        switch (refType.ToLower())
                        {
	                        case "dropdownlist":
		                        val = ((DropDownList)con).SelectedValue;
		                        break;
	                        case "radiobuttonlist":
		                        val = ((RadioButtonList)con).SelectedValue;
		                        break;
	                        case "checkboxlist":
		                        val = ((CheckBoxList)con).SelectedValue;
		                        break;
	                        case "listbox":
		                        val = ((ListBox)con).SelectedValue;
		                        break;
	                        default:
		                        val = ((DropDownList)con).SelectedValue;
		                        break;
                        }
                    }
				} 
				else if(field.DataType == SqlDbType.Bit) 
				{
					if (field.SysName.ToLower() == "isdefaultsingletonvalue") 
					{
						// The singleton flag field is always a checkbox, whatever its
						// InputControlType.
						val = ((CheckBox)con).Checked;
					}
					else if (field.InputControlType.ToString().ToLower() == "dropdownlist") 
					{
						val = ((DropDownList)con).SelectedValue;
					} 
					else 
					{
						val = ((CheckBox)con).Checked;
					}
				}else if(field.DataType==SqlDbType.DateTime)
				{
					val = ((HtmlInputHidden )con).Value ;

				}else
				{
					switch (field.InputControlType.ToString().ToLower()) 
					{
						case "dropdownlist":
							val = ((DropDownList)con).SelectedValue;
							break;
						case "textbox":
							val = ((TextBox)con).Text;
							break;
						case "textarea":
							val = ((TextBox)con).Text;
							break;
						case "multilinetextbox":
							val = ((TextBox)con).Text;							
							break;
						case "checkbox" :
							val=((CheckBox)con).Checked;
							break;
						default:
							val = ((TextBox)con).Text;
							break;
					}
				}
				// Checkbox values are bools and never empty, so they always pass this check; an
				// empty selection or text becomes null.
				if (val == null || val.ToString() == string.Empty) 
				{
					if (!(field.AllowNull))
						throw new Exception(HRResource.GetResource("以下字段不能为空：", "009019031684") + field.Name.ToString() );
					val = null;
				}
				FieldValue fieldValue = new FieldValue(field, val);
				valueColl.Add(fieldValue);
				i++;
			}
			return valueColl;
		}

		/// <summary>
		/// Runs only when the client has put a marker in hdSql. The value is then replaced with the
		/// filter SQL stored in the session under "ReportFilter:YGPCX" and copied to "BatchSql".
		/// </summary>
		private void lbFilter_OnClick(object sender, EventArgs e)
		{
            if (hdSql.Value == null || hdSql.Value == string.Empty)
            {
                return;
            }

            hdSql.Value = Convert.ToString(Session["ReportFilter:YGPCX"]);
            Session["BatchSql"] = hdSql.Value;

            //高级过滤sql，带有组织层级的过滤sql
            if (Session["BatchSelectedMultiTable"] != null && Session["BatchSelectedMultiTable"].ToString() != string.Empty)
            {
                //201110以上版本只支持在职员表上过滤
                string[] strFilterSql = hdSql.Value.Split('$');
                // Keeps the text before the first '$'; for "A$B" the advanced filter is "A".
                if (strFilterSql.Length > 0)
                    Session["BatchAdvanceSql"] = strFilterSql[0];
                else
                    Session["BatchAdvanceSql"] = null;
            }
            else
            {
                Session["BatchAdvanceSql"] = null;
            }

            EmployeeBatchXmlDoc employeeBatchXmlDoc = new EmployeeBatchXmlDoc();
            employeeBatchXmlDoc.GetDataSourceByFilter(hdSql.Value);
            // Cleared so a later postback does not run the filter again without a new marker.
            hdSql.Value = "";

            if (EmployeeTable != null)
            {
                CreateLeftPanel();
                
                // Filling the list again clears the earlier selection, so the first listed table
                // becomes the selected one.
                CreateTableList();
            
                if (tableList.SelectedValue == null || tableList.SelectedValue == "")
                {
                    // With no tables to offer, the grid is emptied completely.
                    RightTable.Rows.Clear();
                    return;
                }
                Guid table_id = new Guid(tableList.SelectedValue);
                Table table = new Table(table_id);
                CreateTableHeader(table);
                NewRowIDs = null;
                CreateNewRow(table, Guid.NewGuid(), 1);
            }
		}
    }
}
