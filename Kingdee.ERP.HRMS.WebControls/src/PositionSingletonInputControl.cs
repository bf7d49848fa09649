/*
 * Shows one position's record as a two-column ASP.NET table, with a field label on the left and an
 * input control on the right, and writes the posted values back. CreateChildControls parses the
 * PositionID request parameter and loads the matching row. It picks either every field or one
 * category's fields, depending on the DisplayAll query string, and drops the key columns. It then
 * builds one prefilled control per field, plus validators for text boxes, using the field's ID as
 * the control ID. Save repeats the same field selection, reads each control back through GetValue
 * and Convert, then updates the existing row or creates a new one carrying the position key. Save
 * needs tbInfo from CreateChildControls in the same request, because GetValue searches it for
 * controls by field ID.
 */
namespace Kingdee.ERP.HRMS.WebControls
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI;
	using System.Collections.Specialized;
	using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.SalaryManage;
	using Kingdee.ERP.HRMS.BusinessFacade.PositionManage;
	using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;
	using TableRow = System.Web.UI.WebControls.TableRow;

	/// <summary>
	/// 职位信息输入控件
	/// </summary>
	public class PositionSingletonInputControl : System.Web.UI.Control, IPostBackDataHandler, IPostBackEventHandler, INamingContainer
	{
		/// <summary>
		/// Table holding the header row and one row per field. It is created only by
		/// CreateChildControls, so GetValue and Save fail on a null reference if they run before
		/// the child controls exist.
		/// </summary>
		private System.Web.UI.WebControls.Table tbInfo;
		public PositionSingletonInputControl()
		{}
  
		/// <summary>
		/// 构造职位信息输入控件
		/// </summary>
		protected override void CreateChildControls()
		{
			tbInfo = new System.Web.UI.WebControls.Table();
			this.Controls.Add(tbInfo);

			tbInfo.CssClass = "solidborder content";
			tbInfo.BackColor = Color.FromName("#f9faf3");
			tbInfo.BorderColor = Color.FromName("#9e9e9e");
			tbInfo.GridLines =  GridLines.Both;
            
			//获取所有的非职位系统分类的职位基本信息字段
			Guid PositionInfoCategoryEntityID = new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA");
			// Save uses the same table and category ids. If either changes here, change it there
			// too, or the saved fields will not match the rendered ones.
			Guid PositionBaseInfoID=new Guid("C645DE4E-FCF5-47A8-83A7-CB30660D21A4");
			// With DisplayAll off, only fields in this category are listed and edited.
			TableFieldCategory FieldCategory = new TableFieldCategory(PositionInfoCategoryEntityID);
			TableFieldCategory PositionSysFieldCategory=new TableFieldCategory(new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}"));

			//获取当前职位信息表格对象
			Guid PositionID = new Guid(this.Page.Request.Params["PositionID"]);
			// The PositionID value parsed just above must be a Guid string. A missing or malformed
			// value makes the Guid constructor throw before any row is built.
			Table table = new Table(PositionBaseInfoID);

			//PositionID 外键字段
			TableField PositionIDField = table.GetField("职位ID");
			// Looks up the key column in order: by display name "职位ID", then by SysName
			// "PositionID", "ID" and "职位ID". The first non-null result wins, and if none is found
			// the page throws. Save tries only the first two lookups.
			if (PositionIDField == null)
				PositionIDField = table.GetFieldBySysName("PositionID");
			if (PositionIDField == null)
				PositionIDField = table.GetFieldBySysName("ID");
			if (PositionIDField == null)
				PositionIDField = table.GetFieldBySysName("职位ID");
			
			if (PositionIDField == null)
				throw new Exception("不合法的职位信息表");

			// Pairs the key field with the requested position. It filters GetData here, and in
			// Save it is the Update filter or the extra value passed to CreateRow.
			FieldValue FKPositionFV = new FieldValue(PositionIDField, PositionID);

			// Header row. The per-field rows below follow it in the same column order.
			TableRow tr = new TableRow();
			tr.CssClass = "DataListTitle";
			TableCell cell = new TableCell();
			cell.BorderWidth = new Unit("1px");
			cell.Text = "类别";
			tr.Cells.Add(cell);
			cell = new TableCell();
			cell.BorderWidth = new Unit("1px");
			cell.Text = "值";
			tr.Cells.Add(cell);
			tbInfo.Rows.Add(tr);

			// Rows for this position. Only Rows[0] is read; an empty table means no record exists
			// yet.
			DataTable data = table.GetData(FKPositionFV);
			bool DisplayAll = false;
			// Lowercases the value and then calls bool.Parse, so "True" or "TRUE" turn DisplayAll
			// on. Values such as "1" or "yes" throw inside the try and leave it false.
			string displayall = Page.Request.QueryString["DisplayAll"];
			if (displayall != null)
			{
				try
				{
					DisplayAll = bool.Parse(displayall.ToLower());
				}
				catch
				{
					DisplayAll = false;
				}
			}

			TableFieldCollection positionfields;
			// true takes every table field; false takes only fields in FieldCategory.
			if (DisplayAll)
			{
				positionfields = table.Fields;
			}
			else
			{
				positionfields = table.GetFields(FieldCategory);
			}

			// Removes the first field whose SysName is "ID". The break leaves the loop right after
			// Remove, so enumeration never continues over the changed collection.
			foreach(TableField field in positionfields)
			{
				if (field.SysName == "ID")
				{
					positionfields.Remove(field);
					break;
				}
			}
			
			// Removes the key column so it never gets an input row. Save appends it itself when
			// creating a row.
			bool found = false;
			foreach(TableField field in positionfields)
			{
				if (field.SysName == "PositionID")
				{
					positionfields.Remove(field);
					found = true;
					break;
				}
			}	
			if (!found)
			{
				foreach(TableField field in positionfields)
				{
					if (field.SysName == "PositionID")
					{
						positionfields.Remove(field);
						found = true;
						break;
					}
				}	
			}

			// Last fallback for the key column: a field whose SysName is "职位ID".
			if (!found)
			{
				foreach(TableField field in positionfields)
				{
					if (field.SysName == "职位ID")
					{
						positionfields.Remove(field);
						found = true;
						break;
					}
                }
			}

			// Each remaining field yields one row: the HTML-encoded name followed by a full-width
			// colon, then the input or the read-only text.
			for (int i=0; i<positionfields.Count; i++)
			{
				TableField field = positionfields[i];
				tr = new TableRow();
				cell = new TableCell();
				cell.BorderWidth = new Unit("1px");
				cell.BorderColor = Color.FromName("#BFBFBF");
				cell.Text = HttpUtility.HtmlEncode(field.Name) + "：";
				cell.Attributes.Add("align","right");
				tr.Cells.Add(cell);
				cell = new TableCell();
				cell.BorderWidth = new Unit("1px");
				cell.BorderColor = Color.FromName("#BFBFBF");
				// Editable branch. The read-only else branch shows the stored value as encoded
				// text instead.
				if (DisplayAll || field.InCategory(FieldCategory))
				{
                    
					// When a record exists, the control is prefilled from Rows[0] by the field's
					// SysName. Otherwise an empty control is built from the field alone.
					if (data.Rows.Count > 0)
					{
						// Reference fields become list controls filled from the referenced table,
						// and no validator is attached to them.
						if (field.RefField != null)
						{
							FieldValue fv = new FieldValue(field, data.Rows[0][field.SysName]);
							Control control = this.BuildRefFieldControl(fv);
							cell.Controls.Add(control);
						}
						else
						{
							FieldValue fv = new FieldValue(field, data.Rows[0][field.SysName]);
							Control control = this.BuildFieldControl(fv);
							cell.Controls.Add(control);
							// Validators are attached only when the built control is a TextBox.
							// Lists, radio lists and check boxes get none.
							if (control is TextBox)
							{
								Control ValidatorControl = this.BuildValidateControl(field, control);
								cell.Controls.Add(ValidatorControl);
							}
						}
					}
					else	//没数据空的默认值
					{
						if (field.RefField != null)
						{
							Control control = this.BuildRefFieldControl(field);
							cell.Controls.Add(control);
						}
						else
						{
							Control control = this.BuildFieldControl(field);
							cell.Controls.Add(control);
							if (control is TextBox)
							{
								Control ValidatorControl = this.BuildValidateControl(field, control);
								cell.Controls.Add(ValidatorControl);
							}
						}
					}
				}
				else
				{
					// Read-only output: a reference field shows its RefDisplayValue, an option
					// field shows the option text for the stored value, and any other field shows
					// the raw value. "&nbsp;" keeps an empty cell from collapsing.
					if (field.RefField != null)
					{
						FieldValue fv = new FieldValue(field, data.Rows[0][field.SysName]);
						if (fv.RefDisplayValue != null)
						{
							cell.Text = HttpUtility.HtmlEncode(fv.RefDisplayValue.ToString());
						}
						else
						{
							cell.Text = "&nbsp;";
						}
					}
					else if (field.InputOptions.Count > 0)
					{
						cell.Text = HttpUtility.HtmlEncode(field.GetInputOptionTextByValue(data.Rows[0][field.SysName].ToString()));

					}
					else if (data.Rows.Count > 0)
					{
						cell.Text = HttpUtility.HtmlEncode(data.Rows[0][field.SysName].ToString());
					}
					else
					{
						cell.Text = "&nbsp;";
					}
				}
				tr.Cells.Add(cell);
				tbInfo.Rows.Add(tr);
			}
		}


		/// <summary>
		/// 构造对应控件的验证控件
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <param name="validatectrl">需校验的控件</param>
		/// <returns></returns>
		private Control BuildValidateControl(TableField field, Control validatectrl)
		{
			// A plain Control acts as a container, so a required validator and a format validator
			// can be returned together as one child.
			Control BoxValidator = new Control();
			
			SqlDbType FieldType=field.DataType;

			// Non-nullable fields get a required check. The format and range validators below let
			// empty text pass in ASP.NET, so this is the only check against blanks.
			if (field.AllowNull==false)
			{
				RequiredFieldValidator RequiredValidator = new RequiredFieldValidator();
				RequiredValidator.ControlToValidate = validatectrl.ID;
				RequiredValidator.ErrorMessage ="不能为空！";
				BoxValidator.Controls.Add(RequiredValidator);
			}

			// At most one format validator is added, chosen by SqlDbType. A
			// RegularExpressionValidator must match the whole text: here "-12" passes while "1.5"
			// and "+3" fail.
			if (FieldType==SqlDbType.BigInt)
			{
				RegularExpressionValidator regularExpressionValidator = new RegularExpressionValidator();
				regularExpressionValidator.ValidationExpression = @"((-)?(\d)+)"; 
				regularExpressionValidator.ControlToValidate = validatectrl.ID;
				regularExpressionValidator.ErrorMessage = "*";
				BoxValidator.Controls.Add(regularExpressionValidator);
			}
			else if (FieldType==SqlDbType.Bit)
			{
				RegularExpressionValidator regularExpressionValidator = new RegularExpressionValidator();
				// Accepts only "0", "1", "true" or "false" in lowercase, so "True" is rejected on
				// the page.
				regularExpressionValidator.ValidationExpression = @"((0)|(1)|((t)(r)(u)(e))|((f)(a)(l)(s)(e)))"; 
				regularExpressionValidator.ControlToValidate = validatectrl.ID;
				regularExpressionValidator.Display = ValidatorDisplay.Dynamic;
				regularExpressionValidator.ErrorMessage = "不正确的布尔类型格式。";
				BoxValidator.Controls.Add(regularExpressionValidator);
			}
			else if (FieldType==SqlDbType.DateTime || FieldType==SqlDbType.SmallDateTime)
			{
				RegularExpressionValidator regularExpressionValidator = new RegularExpressionValidator();
				// Accepts years 1900–2999, months 1–12 and days 1–31, with optional leading zeros,
				// plus an optional " H:MM" part with hours 0–23 and minutes 00–60. For example,
				// "2008-3-5" and "1999-12-31 23:59" pass. Days are not checked against the month,
				// so "2001-2-31" passes here and later becomes null in Convert.
				regularExpressionValidator.ValidationExpression = @"(((((1)(9))|((2)(\d)))(\d\d)(-)(((0)?([1-9]))|((1)[0-2]))(-)(((3)([0-1]))|(([1-2])(\d))|((0)?([1-9]))))( ((([0-1])?(\d))|((2)([0-3]))):((([0-5])\d)|(60)))?)"; 
				regularExpressionValidator.ControlToValidate = validatectrl.ID;
				regularExpressionValidator.Display = ValidatorDisplay.Dynamic;
				regularExpressionValidator.ErrorMessage = "不正确的日期格式。格式应为：年-月-日"; 
				BoxValidator.Controls.Add(regularExpressionValidator);
			}
			else if (FieldType==SqlDbType.Decimal)
			{
				RegularExpressionValidator regularExpressionValidator = new RegularExpressionValidator();
				// Unsigned decimal: "12", "12.", "12.50" and ".5" pass, while "-1" and "1e5" fail.
				regularExpressionValidator.ValidationExpression = @"(((\d)+)((\.)(\d)*)?)|(\.(\d)+)"; 
				regularExpressionValidator.ControlToValidate = validatectrl.ID;
				regularExpressionValidator.ErrorMessage = "不正确的小数格式。"; 
				BoxValidator.Controls.Add(regularExpressionValidator);
			}
			else if (FieldType==SqlDbType.Float)
			{
				RegularExpressionValidator regularExpressionValidator = new RegularExpressionValidator();
				// Same pattern as Decimal, so negative or exponent values are rejected for Float
				// as well.
				regularExpressionValidator.ValidationExpression = @"(((\d)+)((\.)(\d)*)?)|(\.(\d)+)"; 
				regularExpressionValidator.ControlToValidate = validatectrl.ID;
				regularExpressionValidator.ErrorMessage ="不正确的小数格式";
				BoxValidator.Controls.Add(regularExpressionValidator);
			}
			else if (FieldType==SqlDbType.Int)
			{

				// The bounds are the Int32 limits, so "2147483648" is rejected on the page before
				// int.Parse would overflow.
				RangeValidator rangeValidator = new RangeValidator();
				rangeValidator.ControlToValidate = validatectrl.ID;
				rangeValidator.ErrorMessage = "*";
				rangeValidator.Type = ValidationDataType.Integer;
				rangeValidator.MinimumValue = "-2147483648";
				rangeValidator.MaximumValue = "2147483647";
				BoxValidator.Controls.Add(rangeValidator);
				
			}
			else if (FieldType==SqlDbType.NChar ||
				FieldType==SqlDbType.VarChar ||
				FieldType==SqlDbType.NVarChar||
				FieldType==SqlDbType.Char)
			{
				// A field whose trimmed name is "身份证号" and which uses a TextBox must be 15 digits,
				// optionally followed by 3 more digits or by 2 digits and x/X, giving 15 or 18
				// characters in total.
				if (field.Name.Trim()=="身份证号" && field.InputControlType==InputControlType.TextBox)
				{
					RegularExpressionValidator regularExpressionValidator = new RegularExpressionValidator();
					regularExpressionValidator.ValidationExpression = @"(\d{15})(\d{3}|\d{2}x|\d{2}X)?"; 
					regularExpressionValidator.ControlToValidate = validatectrl.ID;
					regularExpressionValidator.ErrorMessage = "不正确的身份证号码"; 
					BoxValidator.Controls.Add(regularExpressionValidator);
				}
				else
				{
					// Other strings get a client-side length check against DataLength. The script
					// comes from Utils.ScriptBlock and is registered once per full function name.
					CustomValidator chartextBoxValidator = new CustomValidator();
					chartextBoxValidator.ControlToValidate = validatectrl.ID;
					chartextBoxValidator.ErrorMessage ="输入字符个数不能大于"+field.DataLength.ToString()+"！";
					string ClientFunctionName = "ClientValidate"+validatectrl.ID.ToString();
					// The name keeps "ClientValidate" (14 characters) plus the first 8 characters
					// of the control ID. An ID shorter than 8 characters makes Substring throw.
					chartextBoxValidator.ClientValidationFunction = ClientFunctionName.Substring(0,22);
					BoxValidator.Controls.Add(chartextBoxValidator);
					Page.RegisterClientScriptBlock(ClientFunctionName,Utils.ScriptBlock(ClientFunctionName.Substring(0,22),field.DataLength));
				}
				
			}
			else if (FieldType==SqlDbType.SmallInt)
			{

				// The bounds are the Int16 limits, matching Int16.Parse in Convert.
				RangeValidator rangeValidator = new RangeValidator();
				rangeValidator.ControlToValidate = validatectrl.ID;
				rangeValidator.ErrorMessage = "*";
				rangeValidator.Type = ValidationDataType.Integer;
				rangeValidator.MinimumValue = "-32768";
				rangeValidator.MaximumValue = "32767";
				BoxValidator.Controls.Add(rangeValidator);
				
			}
			else if (FieldType==SqlDbType.TinyInt)
			{
				// TinyInt range 0–255 matches byte.Parse, so "256" and "-1" are rejected on the
				// page.
				RangeValidator rangeValidator = new RangeValidator();
				rangeValidator.ControlToValidate = validatectrl.ID;
				rangeValidator.ErrorMessage = "*";
				rangeValidator.Type = ValidationDataType.Integer;
				rangeValidator.MinimumValue = "0";
				rangeValidator.MaximumValue = "255";
				BoxValidator.Controls.Add(rangeValidator);
            
			}
			else if (FieldType==SqlDbType.UniqueIdentifier)
			{
				//取消数据验证
			}
			else
			{
				// Any other SqlDbType, for example Money or Text, throws and stops the whole page
				// build. Convert rejects the same set.
				throw new Exception("不支持数据类型！ "+FieldType.ToString());
			}

			return BoxValidator;

		}
    
		/// <summary>
		/// 根据字段生成相应控件
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <returns>返回控件</returns>
		private Control BuildRefFieldControl(TableField field)
		{
			// Builds a list of the referenced table's rows with nothing selected. The list type
			// follows InputControlType, and any unlisted type falls back to DropDownList.
			ListControl lisCtrl;
			TableField refField = field.RefField;
			InputControlType inputtype = field.InputControlType;
			
			//设置控件类型
			switch (inputtype)
			{
				case InputControlType.DropDownList:
					lisCtrl = new DropDownList();
					break;
				case InputControlType.RadioButtonList:
					lisCtrl = new RadioButtonList();
					break;
				case InputControlType.CheckBoxList:
					lisCtrl = new CheckBoxList();
					break;
				case InputControlType.ListBox:
					lisCtrl = new ListBox();
					break;
				default:
					lisCtrl = new DropDownList();
					break;
			} 

			//从基础数据类别索引生成

			Table pable = refField.Table;

			// Column 0 becomes each item's Value and column 1 its Text, so the result must hold
			// the referenced key first and the display field second.
			DataTable data = pable.GetDataWithoutFilter(refField, field.RefDisplayField);

			for (int i=0; i<data.Rows.Count; i++)
			{
				ListItem lisItem = new ListItem();
				string _value = data.Rows[i][0].ToString();
                
				lisItem.Value = _value;
				lisItem.Text = data.Rows[i][1].ToString();
				lisCtrl.Items.Add(lisItem);
			}
			
			// The ID is the field's ID, which is what GetValue looks up on postback.
			lisCtrl.ID = field.ID.ToString();
			return lisCtrl;
		}

		/// <summary>
		/// 根据字段生成相应带参数值控件
		/// </summary>
		/// <param name="fieldvalue">字段值对象</param>
		/// <returns>返回控件</returns>
		private Control BuildRefFieldControl(FieldValue fieldvalue)
		{

			ListControl lisCtrl;
			TableField field = fieldvalue.Field;
			TableField refField = field.RefField;
			InputControlType inputtype = field.InputControlType;
			
			//设置控件类型
			switch (inputtype)
			{
				case InputControlType.DropDownList:
					lisCtrl = new DropDownList();
					break;
				case InputControlType.RadioButtonList:
					lisCtrl = new RadioButtonList();
					break;
				case InputControlType.CheckBoxList:
					lisCtrl = new CheckBoxList();
					break;
				case InputControlType.ListBox:
					lisCtrl = new ListBox();
					break;
				default:
					lisCtrl = new DropDownList();
					break;
			} 

			//从基础数据类别索引生成

			Table pable = refField.Table;

			DataTable data = pable.GetDataWithoutFilter(refField, field.RefDisplayField);

			for (int i=0; i<data.Rows.Count; i++)
			{
				ListItem lisItem = new ListItem();
				string _value = data.Rows[i][0].ToString();
                
				lisItem.Value = _value;
				lisItem.Text = data.Rows[i][1].ToString();
				// An item is selected when its text equals the stored value's ToString. A DBNull
				// value gives "", so only an item with an empty value would match.
				if (_value == fieldvalue.Value.ToString())
					lisItem.Selected = true;
				lisCtrl.Items.Add(lisItem);
			}
			
			lisCtrl.ID = field.ID.ToString();
			return lisCtrl;

		}

		/// <summary>
		/// 根据字段生成相应控件
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <returns>返回控件</returns>
		private Control BuildFieldControl(TableField field)
		{
			SqlDbType datatype = field.DataType;

			// Image fields cannot be edited and throw here; the valued overload does the same.
			if (datatype == SqlDbType.Image)
				throw new Exception("To be supplied");

			InputControlType inputtype = field.InputControlType;
			// After the branches below, ctrl is given the field ID as its ID, which lets GetValue
			// find it on postback. The checks run in order: a reference field becomes a list, a
			// Bit field becomes a CheckBox whatever its InputControlType, and anything else
			// follows InputControlType.
			Control ctrl;

			//生成对应关系字段
			if (field.RefField != null)
			{
				ctrl = this.BuildRefFieldControl(field);
			}
			//生成Bool类型输入框
			else if (datatype == SqlDbType.Bit)
			{
				ctrl = this.BuildCheckBox(field);
			}
				//生成其他类型的Field
			else
			{
				switch(inputtype)
				{
					case InputControlType.DropDownList:
						ctrl = this.BuildDropDownList(field);
						break;
					case InputControlType.RadioButtonList:
						ctrl = this.BuildRadioButtonList(field);
						break;
					case InputControlType.TextBox:
						ctrl = this.BuildTextBox(field);
						break;
					case InputControlType.TextArea:
						ctrl = this.BuildTextArea(field);
						break;
					case InputControlType.PasswordBox:
						ctrl = this.BuildTextArea(field);
						break;
					default:
						throw new Exception("To be supplied");
				}
			}
			//对生成的Control设置一些公共属性
			ctrl.ID = field.ID.ToString();
			return ctrl;
		}

		/// <summary>
		/// 根据字段生成相应带值控件
		/// </summary>
		/// <param name="fieldvalue">字段值对象</param>
		/// <returns>返回控件</returns>
		private Control BuildFieldControl(FieldValue fieldvalue)
		{
			TableField field = fieldvalue.Field;
			SqlDbType datatype = field.DataType;
            

			if (datatype == SqlDbType.Image)
				throw new Exception("To be supplied");

			// Same dispatch as the field-only overload, but every control built here is prefilled
			// from fieldvalue, except the password box.
			InputControlType inputtype = field.InputControlType;
			Control ctrl;

			//生成对应关系字段
			if (field.RefField != null)
			{
				ctrl = this.BuildRefFieldControl(fieldvalue);
			}
			//生成Bool类型输入框
			else if (datatype == SqlDbType.Bit)
			{
				ctrl = this.BuildCheckBox(fieldvalue);
			}
				//生成其他类型的Field
			else
			{
				switch(inputtype)
				{
					case InputControlType.DropDownList:
						ctrl = this.BuildDropDownList(fieldvalue);
						break;
					case InputControlType.RadioButtonList:
						ctrl = this.BuildRadioButtonList(fieldvalue);
						break;
					case InputControlType.TextBox:
						ctrl = this.BuildTextBox(fieldvalue);
						break;
					case InputControlType.TextArea:
						ctrl = this.BuildTextArea(fieldvalue);
						break;
					case InputControlType.PasswordBox:
						TextBox pwdBox = this.BuildTextBox(field);
						//密码不写入页面；未输入时保存不改原值
						pwdBox.TextMode = TextBoxMode.Password;
						ctrl = pwdBox;
						break;
					default:
						throw new Exception("To be supplied");
				}
			}
			//对生成的Control设置一些公共属性
			ctrl.ID = field.ID.ToString();
			return ctrl;
			
		}
    

		/// <summary>
		/// 根据字段生成相应带值CheckBox控件
		/// </summary>
		/// <param name="fieldvalue">字段值对象</param>
		/// <returns>返回控件</returns>
		private CheckBox BuildCheckBox(FieldValue fieldvalue)
		{
            
			CheckBox cb = new CheckBox();

			// A bool is used directly. Other values are lowercased and parsed, so "True" checks
			// the box, while "1" or DBNull (text "") throw inside the try and leave it unchecked.
			object rawValue = fieldvalue.Value;
			if (rawValue is bool)
			{
				cb.Checked = (bool)rawValue;
			}
			else
			{
		            
				try
				{
					cb.Checked = bool.Parse(rawValue.ToString().ToLower());
				}
				catch
				{
					cb.Checked = false;
				}
			}
            
			return cb;
			
		}
		
		/// <summary>
		/// 根据字段生成相应CheckBox控件
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <returns>返回控件</returns>
		private CheckBox BuildCheckBox(TableField field)
		{
            
			// Unchecked by default, which GetValue reads back as false.
			CheckBox cb = new CheckBox();
            
			return cb;
			
		}



		/// <summary>
		/// 根据字段生成相应带值多行文本框
		/// </summary>
		/// <param name="fieldvalue">字段值对象</param>
		/// <returns>返回控件</returns>
		private TextBox BuildTextArea(FieldValue fieldvalue)
		{
            
			TextBox txb = new TextBox();
			txb.CssClass = "kdtext";
			txb.TextMode = TextBoxMode.MultiLine;

			// DBNull renders as empty text.
			txb.Text = fieldvalue.Value.ToString();
            
			return txb;
		}

		/// <summary>
		/// 根据字段生成相应多行文本框
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <returns>返回控件</returns>
		private TextBox BuildTextArea(TableField field)
		{
            
			TextBox txb = new TextBox();
			txb.CssClass = "kdtext";
			txb.TextMode = TextBoxMode.MultiLine;
            
			return txb;
		}



		/// <summary>
		/// 根据字段生成相应带值Input框
		/// </summary>
		/// <param name="fieldvalue">字段值对象</param>
		/// <returns>返回控件</returns>
		private TextBox BuildTextBox(FieldValue fieldvalue)
		{
            
			TextBox txb = new TextBox();   
			txb.CssClass = "kdtext";         
                        
			SqlDbType datatype = fieldvalue.Field.DataType;
			object objValue = fieldvalue.Value;

			// A non-null date shows only its date part, in the current culture's short date
			// format. That text passes the year-month-day validator only when the culture's
			// pattern has that order. The cast requires the stored value to be a DateTime.
			if ((datatype == SqlDbType.DateTime || datatype == SqlDbType.SmallDateTime) && !System.Convert.IsDBNull(objValue))
			{
				txb.Text = ((DateTime)objValue).ToShortDateString();
				txb.CssClass = "kdcelltextdate";
			}
			else
			{
				txb.Text = fieldvalue.Value.ToString();
			}

			return txb;
		}
    
		/// <summary>
		/// 根据字段生成相应Input框
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <returns>返回控件</returns>
		private TextBox BuildTextBox(TableField field)
		{
            
			TextBox txb = new TextBox();
            
			txb.CssClass = "kdtext";
                        
			// MaxLength is set only for NVarChar; other string types rely on the client length
			// validator.
			if (field.DataType == SqlDbType.NVarChar)
			{
				txb.MaxLength = field.DataLength;
			}
                     
			return txb;
		}

		/// <summary>
		/// 根据字段生成相应带值的单选列表控件
		/// </summary>
		/// <param name="fieldvalue">字段值对象</param>
		/// <returns>返回控件</returns>
		private RadioButtonList BuildRadioButtonList(FieldValue fieldvalue)
		{
            
			RadioButtonList rbtlist;
			TableField field = fieldvalue.Field;
			rbtlist = new RadioButtonList();
            
            
			for (int i=0; i<field.InputOptions.Count;i++)
			{
				ListItem lisItem = new ListItem();
                
				lisItem.Text = field.InputOptions[i].Text;
                
				lisItem.Value = field.InputOptions[i].Value;

				// Matched by string equality with the stored value, so "01" does not select an
				// option whose value is "1".
				if (lisItem.Value == fieldvalue.Value.ToString())
					lisItem.Selected = true;
                  
                
				rbtlist.Items.Add(lisItem);
			}
            
			return rbtlist;
		}

		/// <summary>
		/// 根据字段生成相应单选列表控件
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <returns>返回控件</returns>
		private RadioButtonList BuildRadioButtonList(TableField field)
		{
            
			RadioButtonList rbtlist;
			rbtlist = new RadioButtonList();
            
			for (int i=0; i<field.InputOptions.Count;i++)
			{
				ListItem lisItem = new ListItem();
                
				lisItem.Text = field.InputOptions[i].Text;
                
				lisItem.Value = field.InputOptions[i].Value;
                
				rbtlist.Items.Add(lisItem);
			}
            
			return rbtlist;
            
    	}

		/// <summary>
		/// 根据字段生成相应带值的下拉菜单控件
		/// </summary>
		/// <param name="fieldvalue">字段值对象</param>
		/// <returns>返回控件</returns>
		private DropDownList BuildDropDownList(FieldValue fieldvalue)
		{
            
			DropDownList lisDL;
			TableField field = fieldvalue.Field;
			lisDL = new DropDownList();
            
			for (int i=0; i<field.InputOptions.Count;i++)
			{
				ListItem lisItem = new ListItem();
                
				lisItem.Text = field.InputOptions[i].Text;
                
				lisItem.Value = field.InputOptions[i].Value;

				// Same string match as the radio list. When nothing matches, the browser shows the
				// first option, and that option's value is what posts back.
				if (lisItem.Value == fieldvalue.Value.ToString())
					lisItem.Selected = true;
                
				lisDL.Items.Add(lisItem);
			}
            
			return lisDL;
		}

		/// <summary>
		/// 根据字段生成相应下拉菜单控件
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <returns>返回控件</returns>
		private DropDownList BuildDropDownList(TableField field)
		{
            
			DropDownList lisDL;
			lisDL = new DropDownList();
            
			for (int i=0; i<field.InputOptions.Count;i++)
			{
				ListItem lisItem = new ListItem();
                
				lisItem.Text = field.InputOptions[i].Text;
                
				lisItem.Value = field.InputOptions[i].Value;
                
				lisDL.Items.Add(lisItem);
			}
            
			return lisDL;
			
    	}

		#region clear up code
		/// <summary>
		/// 职位信息保存
		/// </summary>
		public void Save()
		{
			//存取职位系统字段值

			//获取所有的非系统分类的职位基本信息字段
			Guid PositionInfoCategoryEntityID = new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA");	
			// The table, key lookup and field selection repeat CreateChildControls, so the fields
			// read back match the rows rendered. Keep both in step.
			Guid PositionBaseInfoID=new Guid("C645DE4E-FCF5-47A8-83A7-CB30660D21A4");
			TableFieldCategory FieldCategory = new TableFieldCategory(PositionInfoCategoryEntityID);
			TableFieldCategory PositionSysFieldCategory=new TableFieldCategory(new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}"));

			//获取当前职位信息表格对象
			Guid PositionID = new Guid(this.Page.Request.Params["PositionID"]);
			Table table = new Table(PositionBaseInfoID);

			//PositionID 外键字段
			TableField PositionIDField = table.GetField("职位ID");
			// Only the display name and the "PositionID" SysName are tried here. Without either,
			// Save throws.
			if (PositionIDField == null)
				PositionIDField = table.GetFieldBySysName("PositionID");
			if (PositionIDField == null)
				throw new Exception("不合法的职位信息表");

			FieldValue FKPositionFV = new FieldValue(PositionIDField, PositionID);

			// Read only to choose between updating and inserting.
			DataTable data = table.GetData(FKPositionFV);

			bool DisplayAll = false;
			string displayall = Page.Request.QueryString["DisplayAll"];
			if (displayall != null)
			{
				try
				{
					DisplayAll = bool.Parse(displayall.ToLower());
				}
				catch
				{
					DisplayAll = false;
				}
			}
            
			FieldValueCollection values = new FieldValueCollection();

			TableFieldCollection positionfields;

			if (DisplayAll)
			{
				positionfields = table.Fields;
			}
			else
			{
				positionfields = table.GetFields(FieldCategory);
			}

			// Removes the same key columns as CreateChildControls, so they are not read from
			// controls.
			foreach(TableField field in positionfields)
			{
				if (field.SysName == "ID")
				{
					positionfields.Remove(field);
					break;
				}
			}
			bool found = false;
			foreach(TableField field in positionfields)
			{
				if (field.SysName == "PositionID")
				{
					positionfields.Remove(field);
					found = true;
					break;
				}
			}
			if (!found)
			{
				foreach(TableField field in positionfields)
				{
					if (field.SysName == "PositionID")
					{
						positionfields.Remove(field);
						found = true;
						break;
					}
				}	
			}

			if (!found)
			{
				foreach(TableField field in positionfields)
				{
					if (field.SysName == "职位ID")
					{
						positionfields.Remove(field);
						found = true;
						break;
					}
				}
			}


			for (int i=0; i<positionfields.Count; i++)
			{
				TableField field = positionfields[i];
				// Returns null when no control has the field's ID, and that null is still saved as
				// the field's value.
				object strvalue = this.GetValue(field);
				//密码：未输入时不改原值
				if (field.InputControlType == InputControlType.PasswordBox && System.Convert.ToString(strvalue) == "")
					continue;
				// Bad text that Convert cannot parse also arrives here as null.
				FieldValue fieldvalue = new FieldValue(field, strvalue);
				values.Add(fieldvalue);
			}
            
			//更新已有数据行
			if (data.Rows.Count > 0)
			{

				if (values !=null)
				{
					// Writes every collected value to the rows matching the position key.
					table.Update(values, FKPositionFV);
				}
			}
				//追加数据行
			else
			{	
				// The key field was removed from the list above, so it is added only here to link
				// the new row to the position.
				values.Add(FKPositionFV);
				table.CreateRow(values);
			}
		}


		/// <summary>
		/// 获取相应控件值
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <returns>返回字段类型值</returns>
		public object GetValue(TableField field)
		{

			// Looks the control up by the ID that BuildFieldControl and BuildRefFieldControl gave
			// it.
			Control ctrl = tbInfo.FindControl(field.ID.ToString());
			if (ctrl == null)
				return null;
            
			string strvalue;
            
			// A TextBox yields its text, and a list yields its selected value, or "" when nothing
			// is selected. CheckBoxList is a ListControl, so it returns only its first selected
			// item. A CheckBox returns its bool directly without calling Convert, and any other
			// control type throws.
			if (ctrl is TextBox)
			{
				strvalue = ((TextBox)ctrl).Text;
			}
			else if (ctrl is ListControl)
			{
				ListControl lc =(ListControl)ctrl;
				if (lc.Items.Count > 0 && lc.SelectedItem != null)
				{
					strvalue = lc.SelectedItem.Value;
				}
				else
				{
					strvalue = "";
				}
			}
			else if (ctrl is CheckBox)
			{
				CheckBox cb = (CheckBox)ctrl;
				return cb.Checked;
			}
			else
			{
				throw new Exception ("不支持的WebControl类型： " + ctrl.GetType().FullName);
			}
            
			return this.Convert(field, strvalue);
		}

		/// <summary>
		/// 字段类型转换
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <param name="strvalue">输入控件值</param>
		/// <returns></returns>
		public object Convert(TableField field, string strvalue)
		{
			// Each parse failure returns null instead of throwing. For Int, "" and "abc" both give
			// null, and "2147483648" overflows to null. Numbers and dates are parsed with the
			// current culture.
			SqlDbType FieldType=field.DataType;

			if (FieldType==SqlDbType.BigInt)
			{
				try
				{
					return Int64.Parse(strvalue);
				}
				catch
				{
					return null;
				}
			}
			else if (FieldType==SqlDbType.Bit)
			{
				// "1" and "0" map directly; other text is lowercased and parsed, so "TRUE" gives
				// true and "yes" gives null.
				if (strvalue == "1")
					return true;
				if (strvalue == "0")
					return false;
				try
				{
					return bool.Parse(strvalue.ToLower());
				}
				catch
				{
					return null;
				}
			}
			else if (FieldType==SqlDbType.DateTime || FieldType==SqlDbType.SmallDateTime)
			{
				try
				{
					return DateTime.Parse(strvalue);
				}
				catch
				{
					return null;
				}
			}
			else if (FieldType==SqlDbType.Decimal)
			{
				try
				{
					return Decimal.Parse(strvalue);
				}
				catch
				{
					return null;
				}
			}
			else if (FieldType==SqlDbType.Float)
			{
				try
				{
					return double.Parse(strvalue);
				}
				catch
				{
					return null;
				}
			}
			else if (FieldType==SqlDbType.Int)
			{
				try
				{
					return int.Parse(strvalue);
				}
				catch
				{
					return null;
				}
				
			}
			else if (FieldType==SqlDbType.NChar ||
				FieldType==SqlDbType.VarChar ||
				FieldType==SqlDbType.NVarChar||
				FieldType==SqlDbType.Char)
			{
				try
				{
					// Strings are returned unchanged, so an empty box saves "" rather than null.
					return strvalue;
				}
				catch
				{
					return null;
				}
				
			}
			else if (FieldType==SqlDbType.SmallInt)
			{
				try
				{
					return Int16.Parse(strvalue);
				}
				catch
				{
					return null;
				}
				
			}
			else if (FieldType==SqlDbType.TinyInt)
			{
				try
				{
					// "256" throws OverflowException and returns null.
					return byte.Parse(strvalue);
				}
				catch
				{
					return null;
				}
            
			}
			else if (FieldType==SqlDbType.UniqueIdentifier)
			{
				try
				{
					// Accepts the Guid constructor's string formats, with or without braces.
					return new Guid(strvalue);
				}
				catch
				{
					return null;
				}
            
			}
			else
			{
				throw new Exception("不支持数据类型！ "+FieldType.ToString());
			}
		}
		#endregion

		#region 实现 IPostBackDataHandler，IPostBackEventHandler接口

		/// <summary>
		/// Returning true makes the framework call RaisePostDataChangedEvent, which does nothing.
		/// Posted values are read later through GetValue instead.
		/// </summary>
		public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
		{
			return true;
		}

		/// <summary>
		/// Postback events raised on this control are ignored.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
		}

		public virtual void RaisePostDataChangedEvent()
		{

		}
		#endregion
	}
}
