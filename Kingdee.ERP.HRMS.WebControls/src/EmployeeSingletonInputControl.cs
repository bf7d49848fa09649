/*
 * Shows one employee's record from a configurable table as a two-column label/value HTML table,
 * and writes edited values back to that table. CreateChildControls first resolves the table and
 * employee IDs: it reads request parameters, then raises DoDataSourceChange, then lets the TableID
 * and EmployeeID properties override. It then finds the employee key field and loads the matching
 * row. For each field it emits either read-only text or an input control whose ID is the field's
 * ID, with validators after text boxes. Save repeats the ID resolution and reads each editable
 * field back through GetValue and Convert by finding that ID inside tbInfo. It then updates the
 * existing row or creates a new one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using BaseSystem = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.WebControls
{
	public class EmployeeSingletonInputControl : Control, IPostBackDataHandler, IPostBackEventHandler, INamingContainer
	{
		/// <summary>
		/// Raised with a null EventArgs in both CreateChildControls and Save, after the request
		/// parameters are parsed but before the TableID/EmployeeID properties are applied. A
		/// handler can therefore set __tableid/__emid or the properties, and non-empty properties
		/// still win.
		/// </summary>
		public event EventHandler DoDataSourceChange;

		/// <summary>
		/// A non-empty value overrides both the request parameter and anything a DoDataSourceChange
		/// handler set, in CreateChildControls and in Save; Guid.Empty means "not set".
		/// </summary>
		public Guid TableID
		{
			get
			{
				return m_tableid;
			}

			set
			{
				m_tableid = value;
			}
		}

		/// <summary>
		/// Same precedence as TableID. Guid.Empty leaves the request or handler value in place.
		/// </summary>
		public Guid EmployeeID
		{
			get
			{
				return m_emid;
			}

			set
			{
				m_emid = value;
			}
		}

		/// <summary>
		/// Created in CreateChildControls and searched by GetValue. While it is null, GetValue
		/// returns null for every field.
		/// </summary>
		private Table tbInfo;

		private Guid m_tableid = Guid.Empty;

		private Guid m_emid = Guid.Empty;

		/// <summary>
		/// Resolved table ID from the last CreateChildControls run. When DoDataSourceChange has
		/// subscribers, Save starts from this value and __emid instead of the request parameters.
		/// </summary>
		public Guid __tableid = Guid.Empty;

		public Guid __emid = Guid.Empty;

		#region 构造方法

		public EmployeeSingletonInputControl()
		{
		}

		#endregion

		#region 重载方法

		protected override void CreateChildControls()
		{
			BaseSystem.Table tb;
			TableRow tr; 
			TableCell tdName;
			TableCell tdValue;

			BaseSystem.TableField tbField;
			BaseSystem.FieldValue fv;

			// fc1 marks fields that get editable controls, and fc2 marks fields that are listed at
			// all; both apply only while DisplayAll is off.
			BaseSystem.TableFieldCategory fc1 = new BaseSystem.TableFieldCategory(new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA"));
			BaseSystem.TableFieldCategory fc2 = new BaseSystem.TableFieldCategory(new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}"));

			tbInfo = new Table();
			Controls.Add(tbInfo);
			tbInfo.CssClass = "solidborder content";

			tbInfo.BackColor = Color.FromName("#f9faf3");
			tbInfo.BorderColor = Color.FromName("#9e9e9e");
			//直接设定，方便以后导出Excel
			tbInfo.GridLines = GridLines.Both;

			try
			{
				// Request.Params spans the query string, form, cookies and server variables. A
				// missing key passes null and a malformed value fails to parse; either exception
				// is caught and yields Guid.Empty.
				__tableid = new Guid(this.Page.Request.Params["TableID"]);
			}
			catch
			{
				__tableid = Guid.Empty;
			}

			try
			{
				__emid = new Guid(this.Page.Request.Params["EmployeeID"]);
			}
			catch
			{
				__emid = Guid.Empty;
			}

			if (DoDataSourceChange != null)
			{
				DoDataSourceChange(this,null);
			}

			// Final precedence, lowest to highest: request parameter, DoDataSourceChange handler,
			// non-empty property.
			if ( TableID != Guid.Empty)
			{
				__tableid = TableID;		
			}

			if ( EmployeeID != Guid.Empty)
			{
				__emid = EmployeeID;		
			}


			// With no table the control renders only the empty bordered table, without even the
			// header row.
			if (__tableid == Guid.Empty)
			{
				return;
			}

			tb = new BaseSystem.Table(__tableid);
			// Employee key lookup tries the display name first, then three system names in turn. A
			// table matching none of them is rejected with an exception.
			BaseSystem.TableField fld1 = tb.GetField("员工");

			if (fld1 == null)
			{
				fld1 = tb.GetFieldBySysName("EM_ID");
			}

			if (fld1 == null)
			{
				fld1 = tb.GetFieldBySysName("EMID");
			}

			if (fld1 == null)
			{
				fld1 = tb.GetFieldBySysName("员工ID");
			}

			if (fld1 == null)
			{
				throw new Exception("不合法的员工信息表");
			}

			// Filter on the employee key column. An empty __emid is still used as the filter
			// value.
			fv = new BaseSystem.FieldValue((BaseSystem.TableField)fld1, __emid);

			tr = new TableRow();
			tr.CssClass = "DataListTitle";
			tdName = new TableCell();
			tdName.BorderWidth = new Unit("1px");

			tdName.Text = "类别";
			tr.Cells.Add(tdName);
			tdValue = new TableCell();
			tdValue.BorderWidth = new Unit("1px");
	
			tdValue.Text = "值";
			tr.Cells.Add(tdValue);

			tbInfo.Rows.Add(tr);

			DataTable dt;
			// Only Rows[0] of this result is ever read; an empty result marks a new record.
			dt =  tb.GetData(fv);


			bool displayall = false;
			
			// Only a value bool.Parse accepts after lowercasing turns this on: "True" gives true,
			// while "1" or "yes" throws and falls back to false.
			string displayAll = Page.Request.QueryString["DisplayAll"];
			if (displayAll != null)
			{
				try
				{
					displayall = bool.Parse(displayAll.ToLower());
				}
				catch
				{
					displayall = false;
				}

			}
			
			for (int i = 0; i < tb.Fields.Count; i++)
			{
				tbField = tb.Fields[i];

				// Only these two system names are hidden; the other key names tried above are
				// still listed if they fall in fc2.
				if (tbField.SysName == "EM_ID" || tbField.SysName == "ID")
				{
					continue;
				}
				// Without DisplayAll, fields outside fc2 produce no row at all.
				if (!displayall && !tbField.InCategory(fc2))
				{
					continue;
				}


				tr = new TableRow();
				tdName = new TableCell();
				tdName.BorderWidth = new Unit("1px");
				tdName.BorderColor = Color.FromName("#BFBFBF");
				tdName.Text = tbField.Name + "：";
				tdName.Attributes.Add("align","right");
				tr.Cells.Add(tdName);
				tdValue = new TableCell();
				tdValue.BorderWidth = new Unit("1px");
				tdValue.BorderColor = Color.FromName("#BFBFBF");

				// Listed but not editable: the field is in fc2 but not fc1, so its value is
				// rendered as encoded text and GetValue will not find a control for it.
				if (!displayall && !tbField.InCategory(fc1))
				{
					if (dt.Rows.Count == 0)
					{
						tdValue.Text = "&nbsp;";
					}
					else if (tbField.RefField != null)
					{
						// fv is reused here. The lookup on the referenced table comes from
						// FieldValue.RefDisplayValue, and a null result renders as a blank cell.
						fv = new BaseSystem.FieldValue(tbField,dt.Rows[0][tbField.SysName]);
						if ( fv.RefDisplayValue != null )
						{
							tdValue.Text = HttpUtility.HtmlEncode(fv.RefDisplayValue.ToString());
						}
						else
						{
							tdValue.Text = "&nbsp;";
						}
					}
					else if (tbField.InputOptions.Count > 0)
					{
						// For option fields the stored value is mapped to its option text, for
						// example a stored "1" shows the text of the option whose value is "1".
						tdValue.Text = HttpUtility.HtmlEncode(tbField.GetInputOptionTextByValue(dt.Rows[0][tbField.SysName].ToString()));
					}
					else
						if (dt.Rows.Count > 0)
						{
							tdValue.Text = HttpUtility.HtmlEncode(dt.Rows[0][tbField.SysName].ToString());
						}
						else
							tdValue.Text = "&nbsp;";
				}
				else
				{
					// Editable branch. With a row, the FieldValue overloads preselect or fill the
					// stored value; without one, the TableField overloads build empty controls.
					if (dt.Rows.Count > 0)
					{
						if (tbField.RefField != null)
						{
							Control ctrl;

							fv = new BaseSystem.FieldValue(tbField,dt.Rows[0][tbField.SysName]);
							ctrl = BuildRefFieldControl(fv);
							tdValue.Controls.Add(ctrl);

						}
						else
						{
							Control ctrl;
							fv = new BaseSystem.FieldValue(tbField,dt.Rows[0][tbField.SysName]);
							ctrl = BuildFieldControl(fv);
							tdValue.Controls.Add(ctrl);
							// Text areas are TextBox instances too, so they also get validators.
							// Check boxes and list controls get none.
							if ( ctrl is TextBox )
							{
								Control ctrl2;
								ctrl2 = BuildValidateControl(tbField, ctrl);
								tdValue.Controls.Add(ctrl2);
							}
						}
					}
					else
					{
						// Reference fields get a list control built from the referenced table,
						// with no validator attached.
						if (tbField.RefField != null)
						{
							Control ctrl;
							ctrl = BuildRefFieldControl(tbField);

							tdValue.Controls.Add(ctrl);

						}
						else
						{
							Control ctrl;
							ctrl = BuildFieldControl(tbField);
							tdValue.Controls.Add(ctrl);
							if ( ctrl is TextBox )
							{
								Control ctrl2;
								ctrl2 = BuildValidateControl(tbField, ctrl);
								tdValue.Controls.Add(ctrl2);
							}
						}
					}
				}

				tr.Cells.Add(tdValue);
				tbInfo.Rows.Add(tr);

			}



		}


		#endregion

		#region public and private methods

		/// <summary>
		/// Returns a plain container holding the validators for validatectrl. A required-field
		/// validator is added when the field disallows null, plus one format or range validator
		/// chosen by SQL type. UniqueIdentifier gets no format validator, and any type not listed
		/// throws.
		/// </summary>
		private Control BuildValidateControl(BaseSystem.TableField field, Control validatectrl)
		{
			Control ctrl = new Control();

			RegularExpressionValidator valid;
			RequiredFieldValidator requiredvalid;

			SqlDbType datatype = field.DataType;

			if (!field.AllowNull)
			{
				requiredvalid = new RequiredFieldValidator();
				requiredvalid.ControlToValidate = validatectrl.ID;
				requiredvalid.ErrorMessage = "不能为空！";

				ctrl.Controls.Add(requiredvalid);
			}

			// ASP.NET matches the whole input, so "-42" passes while "+42" and "4.2" fail.
			if (datatype == SqlDbType.BigInt)
			{
				valid = new RegularExpressionValidator();
				valid.ValidationExpression = @"((-)?(\d)+)";
				valid.ControlToValidate = validatectrl.ID;
				valid.ErrorMessage = "*";
				ctrl.Controls.Add(valid);
			}
			else if (datatype == SqlDbType.Bit)
			{
				valid = new RegularExpressionValidator();
				// Only lowercase text passes here: "0", "1", "true" or "false". "True" is
				// rejected, although Convert would accept it.
				valid.ValidationExpression = @"((0)|(1)|((t)(r)(u)(e))|((f)(a)(l)(s)(e)))";
				valid.ControlToValidate = validatectrl.ID;
				valid.Display = ValidatorDisplay.Dynamic;
				valid.ErrorMessage = "不正确的布尔类型格式。";
				ctrl.Controls.Add(valid);
			}
			else if (datatype == SqlDbType.DateTime || datatype == SqlDbType.SmallDateTime) 
			{
				//验证时间格式, (年)(-)(月)(-)(日)

				valid = new RegularExpressionValidator();
				// Accepts year-month-day with a year of 19xx or 2xxx, optional leading zeros on
				// month and day, and an optional " HH:MM". For example "2005-3-07" and "2005-03-07
				// 14:30" pass, while "1899-01-01" and "2005/03/07" fail.
				valid.ValidationExpression = @"(((((1)(9))|((2)(\d)))(\d\d)(-)(((0)?([1-9]))|((1)[0-2]))(-)(((3)([0-1]))|(([1-2])(\d))|((0)?([1-9]))))( ((([0-1])?(\d))|((2)([0-3]))):((([0-5])\d)|(60)))?)";
				valid.ControlToValidate = validatectrl.ID;
				valid.Display = ValidatorDisplay.Dynamic;
				valid.ErrorMessage = "不正确的日期格式（格式应为：年-月-日）或日期前于了1900年。";
				ctrl.Controls.Add(valid);
			}
			else if (datatype == SqlDbType.Decimal)
			{
				valid = new RegularExpressionValidator();
				// Unsigned digits with an optional fraction: "12", "12.", "12.5" and ".5" pass,
				// while "-1" and "1e3" fail.
				valid.ValidationExpression = @"(((\d)+)((\.)(\d)*)?)|(\.(\d)+)";
				valid.ControlToValidate = validatectrl.ID;
				valid.ErrorMessage = "不正确的小数格式。";
				ctrl.Controls.Add(valid);
			}
			else if (datatype == SqlDbType.Float)
			{
				valid = new RegularExpressionValidator();
				valid.ValidationExpression = @"(((\d)+)((\.)(\d)*)?)|(\.(\d)+)";
				valid.ControlToValidate = validatectrl.ID;
				valid.ErrorMessage = "不正确的小数格式";
				ctrl.Controls.Add(valid);
			}
			else if (datatype == SqlDbType.Int)
			{
				// Range bounds equal int.MinValue and int.MaxValue, so any text that converts to a
				// 32-bit integer passes.
				RangeValidator rvalid = new RangeValidator();
				rvalid.ControlToValidate = validatectrl.ID;
				rvalid.ErrorMessage = "*";
				rvalid.Type = ValidationDataType.Integer;
				rvalid.MinimumValue = "-2147483648";
				rvalid.MaximumValue = "2147483647";
				ctrl.Controls.Add(rvalid);
			}
			else if (datatype == SqlDbType.NVarChar
				|| datatype == SqlDbType.VarChar
				|| datatype == SqlDbType.Char
				|| datatype == SqlDbType.NChar)
			{
				// The field name is compared exactly after trimming, and only a TextBox input type
				// gets the ID-number pattern instead of the length check.
				if (field.Name.Trim() == "身份证号" && field.InputControlType == BaseSystem.InputControlType.TextBox)
				{
					valid = new RegularExpressionValidator();
					// Accepts 15 digits, optionally followed by three more digits or by two digits
					// and x/X, so both 15- and 18-character forms pass.
					valid.ValidationExpression = @"(\d{15})(\d{3}|\d{2}x|\d{2}X)?";
					valid.ControlToValidate = validatectrl.ID;
					valid.ErrorMessage = "不正确的身份证号码";
					ctrl.Controls.Add(valid);
				}
				else
				{
					CustomValidator cvalid = new CustomValidator();
					cvalid.ControlToValidate = validatectrl.ID;
					cvalid.ErrorMessage = "输入字符个数不能大于" + field.DataLength.ToString() + "！";
					string varname = "ClientValidate" + validatectrl.ID.ToString();
					// "ClientValidate" is 14 characters, so Substring(0,22) keeps it plus the
					// first eight characters of the control ID. The same truncated name is passed
					// to Utils.ScriptBlock, so the validator and the script must agree.
					cvalid.ClientValidationFunction = varname.Substring(0,22);
					ctrl.Controls.Add(cvalid);
					// Client script 中，不能以数字开头；
					Page.RegisterClientScriptBlock(varname, Utils.ScriptBlock(varname.Substring(0,22), field.DataLength));
				}

			}
			else if (datatype == SqlDbType.SmallInt)
			{
				RangeValidator rvalid = new RangeValidator();
				rvalid.ControlToValidate = validatectrl.ID;
				rvalid.ErrorMessage = "*";
				rvalid.Type = ValidationDataType.Integer;
				rvalid.MinimumValue = "-32768";
				rvalid.MaximumValue = "32767";
				ctrl.Controls.Add(rvalid);
			}
			else if (datatype == SqlDbType.TinyInt)
			{
				RangeValidator rvalid = new RangeValidator();
				rvalid.ControlToValidate = validatectrl.ID;
				rvalid.ErrorMessage = "*";
				rvalid.Type = ValidationDataType.Integer;
				// TinyInt maps to byte, hence 0 to 255 rather than a signed range.
				rvalid.MinimumValue = "0";
				rvalid.MaximumValue = "255";
				ctrl.Controls.Add(rvalid);
			}
			else if (datatype == SqlDbType.UniqueIdentifier)
			{
				//guid
			}
			else
			{
				// Unsupported SQL types fail loudly rather than rendering an unchecked input.
				throw new Exception("不支持数据类型！ " + datatype.ToString());
			}

			return ctrl;
		}

		/// <summary>
		/// Builds an unselected list of every row in the referenced table. The list type follows
		/// InputControlType, and unknown types fall back to a drop-down.
		/// </summary>
		private Control BuildRefFieldControl(BaseSystem.TableField field)
		{
			// 构造关联字段
			ListControl ctlist;

			BaseSystem.TableField neofield = field.RefField;
			BaseSystem.Table neotb = neofield.Table;

			BaseSystem.InputControlType ctrltype = field.InputControlType;
			switch (ctrltype)
			{
				case BaseSystem.InputControlType.DropDownList:
					ctlist = new DropDownList();
					break;
				case BaseSystem.InputControlType.RadioButtonList:
					ctlist = new RadioButtonList();
					break;
				case BaseSystem.InputControlType.CheckBoxList:
					ctlist = new CheckBoxList();
					break;
				case BaseSystem.InputControlType.ListBox:
					ctlist = new ListBox();
					break;
				default:
					ctlist = new DropDownList();
					break;
			}

			DataTable dt;

			// Column 0 is read as the stored value and column 1 as the visible text.
			dt =  neotb.GetDataWithoutFilter(neofield, field.RefDisplayField);

			ListItem listitem;
			string strValue;
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				listitem = new ListItem();
				// Both columns are stringified, so a DBNull in either becomes an empty string.
				strValue = (string)dt.Rows[i][0].ToString();
				listitem.Value = strValue;
				listitem.Text = (string)dt.Rows[i][1].ToString();
				ctlist.Items.Add(listitem);
			}

			// Setting the ID to the field's ID is what lets GetValue find this control again on
			// save.
			ctlist.ID = field.ID.ToString();
			return ctlist;
		}

		/// <summary>
		/// Same list as the TableField overload, but items whose value string equals the stored
		/// value's ToString() are marked selected.
		/// </summary>
		private Control BuildRefFieldControl(BaseSystem.FieldValue fieldvalue)
		{
			// 构造关联字段
			ListControl ctlist;

			BaseSystem.TableField field = fieldvalue.Field;

			BaseSystem.TableField neofield = field.RefField;
			BaseSystem.Table neotb = neofield.Table;

			BaseSystem.InputControlType ctrltype = field.InputControlType;
			switch (ctrltype)
			{
				case BaseSystem.InputControlType.DropDownList:
					ctlist = new DropDownList();
					break;
				case BaseSystem.InputControlType.RadioButtonList:
					ctlist = new RadioButtonList();
					break;
				case BaseSystem.InputControlType.CheckBoxList:
					ctlist = new CheckBoxList();
					break;
				case BaseSystem.InputControlType.ListBox:
					ctlist = new ListBox();
					break;
				default:
					ctlist = new DropDownList();
					break;
			}

			DataTable dt;

			dt =  neotb.GetDataWithoutFilter(neofield, field.RefDisplayField);

			ListItem listitem;
			string strValue;
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				listitem = new ListItem();
				strValue = (string)dt.Rows[i][0].ToString();
				listitem.Value = strValue;
				listitem.Text = (string)dt.Rows[i][1].ToString();
				// Matching is by exact string, so a stored Guid or number must format the same way
				// as column 0 to be preselected.
				if (strValue == fieldvalue.Value.ToString())
				{
					listitem.Selected = true;
				}

				ctlist.Items.Add(listitem);
			}

			ctlist.ID = field.ID.ToString();
			return ctlist;
		}

		/// <summary>
		/// Chooses the empty input control for a field. Image fields throw, reference fields go to
		/// a list built from the referenced table, and Bit fields always become a check box
		/// whatever their InputControlType. Everything else follows InputControlType, and unknown
		/// types throw.
		/// </summary>
		private Control BuildFieldControl(BaseSystem.TableField field)
		{
			System.Data.SqlDbType datatype = field.DataType;

			if (datatype == System.Data.SqlDbType.Image)
			{
				throw new Exception("To be supplied");
			}

			BaseSystem.InputControlType ctrltype = field.InputControlType;

			Control control;

			if (field.RefField != null)
			{
				control = BuildRefFieldControl(field);
			}
			else if (datatype == System.Data.SqlDbType.Bit)
			{
				control = BuildCheckBox(field);
			}
			else 
			{
				switch (ctrltype)
				{
					case BaseSystem.InputControlType.DropDownList:
						control = BuildDropDownList(field);
						break;
					case BaseSystem.InputControlType.RadioButtonList:
						control = BuildRadioButtonList(field);
						break;
					case BaseSystem.InputControlType.TextBox:
						control = BuildTextBox(field);
						break;
					case BaseSystem.InputControlType.TextArea:
						control = BuildTextArea(field);
						break;
					// DisableEdit gets the same multiline text box as TextArea.
					case BaseSystem.InputControlType.DisableEdit:
						control = BuildTextArea(field);
						break;
					default:
						throw new Exception("To be supplied");
				}
			}

			// Every returned control carries the field's ID so GetValue can look it up inside
			// tbInfo.
			control.ID = field.ID.ToString();
			return control;
		}

		/// <summary>
		/// Mirror of the TableField overload that passes the stored value down so each builder can
		/// preselect or fill it.
		/// </summary>
		private Control BuildFieldControl(BaseSystem.FieldValue fieldvalue)
		{
			BaseSystem.TableField field = fieldvalue.Field;

			System.Data.SqlDbType datatype = field.DataType;

			if (datatype == System.Data.SqlDbType.Image)
			{
				throw new Exception("To be supplied");
			}

			BaseSystem.InputControlType ctrltype = field.InputControlType;

			Control control;

			if (field.RefField != null)
			{
				control = BuildRefFieldControl(fieldvalue);
			}
			else if (datatype == System.Data.SqlDbType.Bit)
			{
				control = BuildCheckBox(fieldvalue);
			}
			else 
			{
				switch (ctrltype)
				{
					case BaseSystem.InputControlType.DropDownList:
						control = BuildDropDownList(fieldvalue);
						break;
					case BaseSystem.InputControlType.RadioButtonList:
						control = BuildRadioButtonList(fieldvalue);
						break;
					case BaseSystem.InputControlType.TextBox:
						control = BuildTextBox(fieldvalue);
						break;
					case BaseSystem.InputControlType.TextArea:
						control = BuildTextArea(fieldvalue);
						break;
					case BaseSystem.InputControlType.DisableEdit:
						control = BuildTextArea(fieldvalue);
						break;
					default:
						throw new Exception("To be supplied");
				}
			}

			control.ID = field.ID.ToString();
			return control;
		}


		/// <summary>
		/// A bool value is used directly, and anything else is stringified and parsed. DBNull
		/// becomes "" and fails to parse, so it shows unchecked.
		/// </summary>
		private CheckBox BuildCheckBox(BaseSystem.FieldValue fieldvalue)
		{
			CheckBox cb;
			
			cb = new CheckBox();

			object strval;
			strval = fieldvalue.Value;
			if ( strval is bool )
			{
				cb.Checked = (bool)strval;
			}
			else
			{
				try
				{
					// Lowercasing lets "True" or "TRUE" parse; "1" throws and falls back to
					// unchecked.
					cb.Checked = bool.Parse(strval.ToString().ToLower());
				}
				catch
				{
					cb.Checked = false;
				}
			}

			return cb;
		}

		private CheckBox BuildCheckBox(BaseSystem.TableField field)
		{
			CheckBox cb;
			
			cb = new CheckBox();

			return cb;
		}


		/// <summary>
		/// DBNull.ToString() is an empty string, so a null column shows an empty area.
		/// </summary>
		private TextBox BuildTextArea(BaseSystem.FieldValue fieldvalue)
		{
			TextBox tb;
			
			tb = new TextBox();
			tb.CssClass = "kdtext";
			tb.TextMode = TextBoxMode.MultiLine;
			tb.Text = fieldvalue.Value.ToString();
			return tb;
		}

		private TextBox BuildTextArea(BaseSystem.TableField field)
		{
			TextBox tb;
			
			tb = new TextBox();
			tb.CssClass = "kdtext";
			tb.TextMode = TextBoxMode.MultiLine;

			return tb;
		}

		/// <summary>
		/// Builds a single-line text box filled with the stored value. Dates get the date style and
		/// string types get MaxLength from the column length.
		/// </summary>
		private TextBox BuildTextBox(BaseSystem.FieldValue fieldvalue)
		{
			TextBox tb;
			
			tb = new TextBox();
			tb.CssClass = "kdtext";

			System.Data.SqlDbType datatype = fieldvalue.Field.DataType;

			object strval;
			strval = fieldvalue.Value;

			if (datatype == SqlDbType.DateTime || datatype == SqlDbType.SmallDateTime)
			{
				tb.CssClass = "kdcelltextdate";
				// DBNull leaves the box empty. Otherwise only the short date is shown, so any time
				// part is dropped and saved back as midnight.
				if (!System.Convert.IsDBNull(strval))
				{
					tb.Text = ((System.DateTime)strval).ToShortDateString();
				}
				
			}
			else if (datatype == SqlDbType.NVarChar 
				|| datatype == SqlDbType.VarChar
				|| datatype == SqlDbType.Char
				|| datatype == SqlDbType.NChar)
			{
				tb.Text = fieldvalue.Value.ToString();
				// Caps the client-side length at the column length, alongside the CustomValidator
				// added for string fields.
				tb.MaxLength = fieldvalue.Field.DataLength;
			}
			else
			{
				tb.Text = fieldvalue.Value.ToString();
			}
			return tb;
		}

		private TextBox BuildTextBox(BaseSystem.TableField field)
		{
			TextBox tb;
			
			tb = new TextBox();
			tb.CssClass = "kdtext";
			if((field.DataType == SqlDbType.NVarChar || field.DataType == SqlDbType.VarChar || field.DataType == SqlDbType.Char || field.DataType == SqlDbType.NChar))
			{
				tb.MaxLength = field.DataLength;
			}
            else if(field.DataType == SqlDbType.DateTime || field.DataType == SqlDbType.SmallDateTime)
			{
				tb.CssClass = "kdcelltextdate";
			}

			return tb;
		}


		/// <summary>
		/// Lists the field's InputOptions in order and selects the option whose value equals the
		/// stored value's string form.
		/// </summary>
		private RadioButtonList BuildRadioButtonList(BaseSystem.FieldValue fieldvalue)
		{
			RadioButtonList lstbtn;

			BaseSystem.TableField field = fieldvalue.Field;

			lstbtn = new RadioButtonList();
			ListItem li;

			for ( int i = 0; i < field.InputOptions.Count; i++)
			{
				li = new ListItem();
				li.Text = field.InputOptions[i].Text;
				li.Value = field.InputOptions[i].Value;
				if (li.Value == fieldvalue.Value.ToString())
				{
					li.Selected = true;
				}
				lstbtn.Items.Add(li);
			}

			return lstbtn;
		}
		private RadioButtonList BuildRadioButtonList(BaseSystem.TableField field)
		{
			RadioButtonList lstbtn = new RadioButtonList();

			ListItem li;

			for ( int i = 0; i < field.InputOptions.Count; i++)
			{
				li = new ListItem();
				li.Text = field.InputOptions[i].Text;
				li.Value = field.InputOptions[i].Value;
				lstbtn.Items.Add(li);
			}

			return lstbtn;
		}

		private DropDownList BuildDropDownList(BaseSystem.FieldValue fieldvalue)
		{
			DropDownList ddl;
			BaseSystem.TableField field = fieldvalue.Field;

			ddl = new DropDownList();

			ListItem li;

			for ( int i = 0; i < field.InputOptions.Count; i++)
			{
				li = new ListItem();
				li.Text = field.InputOptions[i].Text;
				li.Value = field.InputOptions[i].Value;
				if (li.Value == fieldvalue.Value.ToString())
				{
					li.Selected = true;
				}

				ddl.Items.Add(li);
			}

			return ddl;
		}

		private DropDownList BuildDropDownList(BaseSystem.TableField field)
		{
			DropDownList ddl;
			ddl = new DropDownList();

			ListItem li;

			for ( int i = 0; i < field.InputOptions.Count; i++)
			{
				li = new ListItem();
				li.Text = field.InputOptions[i].Text;
				li.Value = field.InputOptions[i].Value;
				ddl.Items.Add(li);
			}

			return ddl;
		}
		/// <summary>
		/// Persists the edited values for the resolved table and employee. It repeats
		/// CreateChildControls' ID resolution and key-field lookup, then reads values only from
		/// controls that CreateChildControls built. If the employee's row exists it is updated;
		/// otherwise a new row is created with the employee key added.
		/// </summary>
		public void Save()
		{

			Guid tableid;
			Guid employeeid;

			BaseSystem.Table tb;

			BaseSystem.TableFieldCategory fc1 = new BaseSystem.TableFieldCategory(new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA"));
			BaseSystem.TableFieldCategory fc2 = new BaseSystem.TableFieldCategory(new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}"));

		
			try
			{
				tableid = new Guid(this.Page.Request.Params["TableID"]);
			}
			catch
			{
				tableid = Guid.Empty;
			}

			try
			{
				employeeid = new Guid(this.Page.Request.Params["EmployeeID"]);
			}
			catch
			{
				employeeid = Guid.Empty;
			}

			// When a handler is attached, the request values are discarded in favour of
			// __tableid/__emid as they stand after the handler runs, which includes values left by
			// CreateChildControls.
			if (DoDataSourceChange != null)
			{
				DoDataSourceChange(this,null);
				tableid = __tableid;
				employeeid = __emid;
			}

			// Non-empty properties still take precedence last, as in CreateChildControls.
			if ( TableID != Guid.Empty)
			{
				tableid = TableID;		
			}

			if ( EmployeeID != Guid.Empty)
			{
				employeeid = EmployeeID;		
			}
			
			if (tableid == Guid.Empty)
			{
				return;
			}


			tb = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(tableid);
			BaseSystem.TableField fld1 = tb.GetField("员工");

			if (fld1 == null)
			{
				fld1 = tb.GetFieldBySysName("EM_ID");
			}

			if (fld1 == null)
			{
				fld1 = tb.GetFieldBySysName("EMID");
			}

			if (fld1 == null)
			{
				fld1 = tb.GetFieldBySysName("员工ID");
			}

			if (fld1 == null)
			{
				throw new Exception("不合法的员工信息表");
			}

			bool displayall = false;
			
			string displayAll = Page.Request.QueryString["DisplayAll"];
			if (displayAll != null)
			{
				try
				{
					displayall = bool.Parse(displayAll.ToLower());
				}
				catch
				{
					displayall = false;
				}

			}
			// Without DisplayAll, only fc1 fields are writable. The key columns are removed first,
			// and if nothing editable remains the save is skipped entirely.
			if (!displayall)
			{
				BaseSystem.TableFieldCategory tfc = new BaseSystem.TableFieldCategory(new Guid("{8B6C9D54-3C40-4F37-8D95-972DA66D59CA}"));
				BaseSystem.TableFieldCollection tflc = tb.GetFields(tfc);
				// Iterating backwards keeps indexes valid while items are removed.
				for (int k = tflc.Count - 1; k >= 0; k--)
				{
					BaseSystem.TableField tf = tflc[k];
					if (tf.SysName == "EM_ID")
					{
						tflc.Remove(tf);
					}
					if (tf.SysName == "ID")
					{
						tflc.Remove(tf);
					}
				}
				// 一个必须是唯一的非空字段，不能修改
				if (tflc.Count <= 0)
				{
					// 如果没有任何需要修改的字段，则返回
					return;
				}
			}

			BaseSystem.FieldValue fv;
			fv = new BaseSystem.FieldValue((BaseSystem.TableField)fld1, employeeid);

			DataTable dt;

			// Used only to decide between update and insert below.
			dt =  tb.GetData(fv);

			BaseSystem.TableField tmptbField;
			BaseSystem.FieldValueCollection fvc = new BaseSystem.FieldValueCollection();

			BaseSystem.TableFieldCollection tblfieldcol;
			// The writable set matches what was rendered as inputs: all fields with DisplayAll,
			// otherwise fc1 fields.
			if (displayall)
			{
				tblfieldcol = tb.Fields;
			}
			else
			{
				tblfieldcol = tb.GetFields(fc1);//获取用于修改的字段
			}

			// break right after Remove stops enumeration immediately after the collection changes.
			// Only the first "ID" field is dropped.
			foreach (BaseSystem.TableField templfield in tblfieldcol)
			{
				if (templfield.SysName == "ID")
				{
					tblfieldcol.Remove(templfield);
					break;
				}
			}

			// Drops the first employee key column found, trying the same three system names as the
			// lookup, so the key is never written as an ordinary value.
			bool foundlinker = false;
			foreach (BaseSystem.TableField temptbfield in tblfieldcol)
			{
				if (temptbfield.SysName == "EM_ID")
				{
					tblfieldcol.Remove(temptbfield);
					foundlinker = true;
					break;
				}

			}
			if (!foundlinker)
			{
				foreach (BaseSystem.TableField temptbfield in tblfieldcol)
				{
					if (temptbfield.SysName == "EMID")
					{
						tblfieldcol.Remove(temptbfield);
						foundlinker = true;
						break;
					}

				}
			}
			if (!foundlinker)
			{
				foreach (BaseSystem.TableField temptbfield in tblfieldcol)
				{
					if (temptbfield.SysName == "员工ID")
					{
						tblfieldcol.Remove(temptbfield);
						foundlinker = true;
						break;
					}

				}
			}

			object varobj;
			BaseSystem.FieldValue tempfv;
			// A field whose control is missing, or whose text fails to convert, contributes a null
			// value.
			for (int i = 0; i < tblfieldcol.Count; i++)
			{
				tmptbField = tblfieldcol[i];
				varobj = GetValue(tmptbField);
				tempfv = new BaseSystem.FieldValue(tmptbField, varobj);
				fvc.Add(tempfv);
			}

			// Update filters on fv, the employee key and value. On insert fv is appended, so the
			// new row carries the employee ID.
			if (dt.Rows.Count > 0)
			{
				tb.Update(fvc, fv);
			}
			else
			{
				fvc.Add(fv);
				tb.CreateRow(fvc);
			}
		}


		/// <summary>
		/// Looks up the control with the field's ID inside tbInfo and returns null if it is absent.
		/// Text boxes and list selections go through Convert, while check boxes return their bool
		/// directly. Any other control type throws.
		/// </summary>
		public object GetValue(BaseSystem.TableField field)
		{
			Control ctrl = null;
			if (tbInfo != null)
			{
				ctrl = tbInfo.FindControl(field.ID.ToString());
			}

			if (ctrl == null)
			{
				return null;
			}

			string strValue;

			if (ctrl is TextBox)
			{
				strValue = ((TextBox)ctrl).Text;
			}
			else if (ctrl is ListControl)
			{
				ListItem selitem = ((ListControl)ctrl).SelectedItem;
				// A list with no selection yields null, which Convert turns into null for every
				// type except strings, where null passes through unchanged.
				strValue = selitem == null ? null : selitem.Value;
			}
			else if (ctrl is CheckBox)
			{
				return ((CheckBox)ctrl).Checked;
			}
			else
			{
				throw new Exception("不支持的WebControl类型： " + ctrl.GetType().FullName);
			}
			return Convert(field, strValue);
		}

		/// <summary>
		/// Parses posted text into the CLR type matching the field's SQL type. A parse failure,
		/// including null input, returns null instead of throwing; only an unsupported type throws.
		/// For example, Int "12" gives 12 and "12.5" gives null.
		/// </summary>
		public object Convert(BaseSystem.TableField field, string strvalue)
		{
			SqlDbType datatype = field.DataType;

			if (datatype == SqlDbType.BigInt)
			{
				try
				{
					long varobj;
					varobj = long.Parse(strvalue);
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.Bit)
			{
				// "1" and "0" are checked before bool.Parse because bool.Parse accepts only
				// "true"/"false" text. For example "1" gives true, "True" gives true, and "yes"
				// gives null.
				if (string.Compare(strvalue,"1") == 0)
				{
					return true;
				}
				else if (string.Compare(strvalue,"0") == 0)
				{
					return false;
				}
				try
				{
					bool varobj;
					varobj = bool.Parse(strvalue.ToLower());
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.DateTime || datatype == SqlDbType.SmallDateTime)
			{
				try
				{
					System.DateTime varobj;
					// DateTime.Parse uses the current culture, so "2005-03-07" parses while text
					// that is not a date returns null.
					varobj = System.DateTime.Parse(strvalue);
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.Decimal)
			{
				try
				{
					decimal varobj;
					varobj = decimal.Parse(strvalue);
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.Float)
			{
				try
				{
					double varobj;
					varobj = double.Parse(strvalue);
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.Int)
			{
				try
				{
					int varobj;
					varobj = int.Parse(strvalue);
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.NVarChar
				|| datatype == SqlDbType.VarChar
				|| datatype == SqlDbType.Char
				|| datatype == SqlDbType.NChar)
			{
				try
				{
					// String types are returned unchanged, with no trimming or length check here.
					return strvalue;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.SmallInt)
			{
				try
				{
					short varobj;
					varobj = short.Parse(strvalue);
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.TinyInt)
			{
				try
				{
					byte varobj;
					varobj = byte.Parse(strvalue);
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else if (datatype == SqlDbType.UniqueIdentifier)
			{
				try
				{
					Guid varobj;
					varobj = new Guid(strvalue);
					return varobj;
				}
				catch
				{
					return null;
				}
			}
			else
			{
				throw new Exception("不支持数据类型！ " + datatype.ToString());
			}
		}

		#endregion


		#region IPostBackDataHandler,IPostBackEventHandler

		/// <summary>
		/// Returning true makes ASP.NET call RaisePostDataChangedEvent, which does nothing, so
		/// posted values are read only through the child controls.
		/// </summary>
		public virtual bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)
		{
			return true;
		}

		public void RaisePostBackEvent(string eventArgument)
		{
		}

		public virtual void RaisePostDataChangedEvent()
		{
		}

		#endregion
	}
}
