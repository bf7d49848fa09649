/*
 * Renders a form for one new employee record tied to the position named by the PositionID request
 * parameter, and writes that record back as a new row. CreateChildControls reads the employee
 * table's field list and drops the ID and position fields. It then adds one row to mytable per
 * field, with a label and an input control, choosing the control and validators from the field's
 * data type, foreign key and input control type. Each input control's ID is the field ID, and
 * GetFieldInputValue uses that ID to find it again. Save walks the field list, gathers each value
 * through GetFieldInputValue, adds the position ID and creates the row.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace Kingdee.ERP.HRMS.WebControls
{
	[
	ToolboxData("<{0}:PositionMultiInputControl runat=server></{0}:PositionMultiInputControl>"),
	DefaultProperty("Text"),
	ParseChildren(false,"PositionMultiInputControl")
	]
	public class PositionMultiInputControl : UserControl, IPostBackDataHandler, IPostBackEventHandler, INamingContainer
	{
		/// <summary>
		/// Built by CreateChildControls and searched by GetFieldInputValue, so Save needs
		/// CreateChildControls to have run in the same request.
		/// </summary>
		private System.Web.UI.WebControls.Table mytable;

        public PositionMultiInputControl()
        {
            // The handlers are chained: the constructor hooks Init, and Init hooks Load, so the
            // Load handler is attached only once the control is initialised.
            this.Init += new EventHandler(PositionMultiInputControl_Init);
        }

        void PositionMultiInputControl_Init(object sender, EventArgs e)
        {
            this.Load+=new EventHandler(PositionMultiInputControl_Load);
        }

        void PositionMultiInputControl_Load(object sender, EventArgs e)
        {
            // With this registration the page calls LoadPostData for this control on each
            // postback, even without a form field named after its UniqueID.
            this.Page.RegisterRequiresPostBack(this);
        }

		#region Properties

		[
		Category("Appearance"),
		Bindable(true),
		DefaultValue("")

		]
		public string Text
		{
			get 
			{
				return text;
			}
			set 
			{
				text = value;
			}
		}

		private string text;

		#endregion
		
		#region Public Methods

		#region Overrides

		/// <summary>
		/// The form is built only when RowId is absent or an empty Guid; any other RowId makes the
		/// method return before any row is added.
		/// </summary>
		protected override void CreateChildControls() 
		{
			// Create HTML table
			mytable = new System.Web.UI.WebControls.Table();
			mytable.CssClass = "solidborder  content"; 
			mytable.BackColor = System.Drawing.Color.FromName("#f9faf3");
			mytable.BorderColor = System.Drawing.Color.FromName("#9e9e9e");
			mytable.GridLines =GridLines.Both;
			

			// PositionID must be present and a valid Guid: new Guid throws on a null or malformed
			// string, which stops the page.
			Guid PositionID = new Guid(Request.Params["PositionID"]);

			// Fixed identifier of the employee table; Save builds the same Table from the same
			// value.
			Guid EmployeesTableID = new Guid("C645DE4E-FCF5-47A8-83A7-CB30660D21A4");
			if(Request.Params["RowId"]!=null)
			{
				if(new Guid(Request.Params["RowId"]) != Guid.Empty)
				{
					return;
				}
			}
			

			Table employeesTable = new Table(EmployeesTableID);
			// The position field is looked up first by display name, then by system name with each
			// of the two literals; if none matches, the table is rejected with an exception.
			TableField fieldEmpPositionID = employeesTable.GetField("职位ID");
			if (fieldEmpPositionID == null)
				fieldEmpPositionID = employeesTable.GetFieldBySysName("PositionID");
			if (fieldEmpPositionID == null)
				fieldEmpPositionID = employeesTable.GetFieldBySysName("职位ID");
			if (fieldEmpPositionID == null)
				throw new Exception("不合法的员工信息表");
			FieldValue fv = new FieldValue(fieldEmpPositionID, PositionID);

			//在系统描述中查找这个职位所对应的员工
			employeesTable.HasRow(fv);

			// This category selects the subset of fields shown when DisplayAll is not set.
			TableFieldCategory tfc = TableFieldCategory.GetTableFieldCategory("个人信息查看字段");

			// 创建所需要的控件
			//是否显示全部

			TableFieldCollection recordFields;
			bool displayAll = false;
			// DisplayAll is lowercased before parsing, so True and TRUE work; any other text falls
			// into the catch and leaves displayAll false, so only an explicit true shows every
			// field.
			string strDisplayAll = Page.Request.QueryString["DisplayAll"];
			if(strDisplayAll != null)
			{
				try
				{
					displayAll = bool.Parse(strDisplayAll.ToLower());
				}
				catch(Exception e)
				{
					e.GetBaseException();
					displayAll = false;
				}
			}


			if(!displayAll)
			{
				recordFields = employeesTable.GetFields(tfc);
			}
			else
			{
				recordFields = employeesTable.Fields;
			}

			//去除ID的选择
			foreach(TableField tf in recordFields)
			{
				// The loop breaks right after the removal, so enumeration does not go on over the
				// changed collection; only the first field with this system name is dropped.
				if(tf.SysName == "ID")
				{
					recordFields.Remove(tf);
					break;
				}
			}
			
			TableRow tr;
			TableCell tc;
			// Header row with the two column titles; one field row follows per remaining field, in
			// recordFields order.
			tr = new TableRow();
			tr.CssClass = "DataListTitle";
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = "类别";
			tc.HorizontalAlign = HorizontalAlign.Right;
			tr.Cells.Add(tc);
			tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			tc.Text = "值";
			tr.Cells.Add(tc);

			mytable.Rows.Add(tr);

			//去掉记录中职位的显示
			foreach(TableField tf in recordFields)
			{
				if(tf.SysName == "PositionID")
				{
					recordFields.Remove(tf);
					break;
				}
			}

			foreach(TableField tf in recordFields)
			{
				tr = new TableRow();
				tc = new TableCell();
				tc.HorizontalAlign = HorizontalAlign.Right;
				// The left cell shows the field's display name followed by a full-width colon; the
				// right cell receives the input control chosen below.
				tc.Text = tf.Name + "：";
				tr.Cells.Add(tc);
				tc = new TableCell();
				tc.HorizontalAlign = HorizontalAlign.Left;

				// Image fields get an empty value cell and no control, so GetFieldInputValue finds
				// nothing for them and returns null.
				if (tf.DataType == SqlDbType.Image)
				{
				}
				else if (tf.DataType == SqlDbType.Bit)
				{
					DropDownList ddl = new DropDownList();
					// The field ID as text becomes the control ID, the key GetFieldInputValue
					// later passes to FindControl.
					ddl.ID = tf.ID.ToString();
					ddl.CssClass = "selectStyle";
					ListItem li = new ListItem();
					// Item values are lowercase true and false, which GetFieldInputValue turns
					// back into a bool with bool.Parse.
					li.Value = "true";
					li.Text = "是";
					ddl.Items.Add(li);
					li = new ListItem();
					li.Value = "false";
					li.Text = "否";
					ddl.Items.Add(li);
					tc.Controls.Add(ddl);
				}
				else if (tf.RefField != null)
				{
					DropDownList ddl = new DropDownList();
					ddl.CssClass = "selectStyle";
					ddl.ID = tf.ID.ToString();
					ListItem li;
					//如果是职位
					if (tf.SysName == "PositionID")
					{
						//选择职位
						Guid positionID = new Guid(Request.Params["PositionID"]);
						Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position posi;
						posi = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(positionID);
						li = new ListItem();
						li.Value = positionID.ToString();
						if(posi != null)
							li.Text = posi.Name;
						else
							li.Text = "";
						ddl.Items.Add(li);
					}
					else
					{
						//根据字段外键约束得到外键表
						Table tb = tf.RefField.Table;
						// Each row of the referenced table becomes one item, valued by the
						// referenced key column and labelled by the trimmed display column; the
						// item whose label equals the literal below starts selected.
						DataTable dt = tb.Data;
						foreach (DataRow dr in dt.Rows)
						{
							li = new ListItem();
							string s = dr[tf.RefDisplayField.SysName].ToString().Trim();
							li.Value = dr[tf.RefField.SysName].ToString();
							li.Text = s;
							if(s=="中国")
								li.Selected = true;
							ddl.Items.Add(li);
						}
					}
					tc.Controls.Add(ddl);
				}
				else if (tf.InputControlType ==InputControlType.SelectOne)
				{
					throw new Exception("To be suplied");
				}
				else if (tf.InputControlType ==InputControlType.SelectMore)
				{
					throw new Exception("To be suplied");
				}
				else if (tf.InputControlType ==InputControlType.CheckMore)
				{
					DropDownList ddl = new DropDownList();
					ddl.CssClass = "selectStyle";
					ddl.ID= tf.ID.ToString();
					foreach(TableFieldInputOption tfio in tf.InputOptions)
					{
						ddl.Items.Add(new ListItem(tfio.Text,tfio.Value));
					}
					tc.Controls.Add(ddl);
				}
				else if (tf.InputControlType ==InputControlType.ListMore)
				{
					throw new Exception("To be suplied");
				}
				else if (tf.InputControlType ==InputControlType.ListOne)
				{
					ListBox lb = new ListBox();
					lb.CssClass="TextArea";
					lb.ID = tf.ID.ToString();
					foreach(TableFieldInputOption tfio in tf.InputOptions)
					{
						lb.Items.Add(new ListItem(tfio.Text,tfio.Value));
					}
					tc.Controls.Add(lb);
				}
				else if (tf.InputControlType ==InputControlType.Password)
				{
					throw new Exception("To be suplied");
				}
				else if (tf.InputControlType ==InputControlType.MultiLineTextBox)
				{
					throw new Exception("To be suplied");
				}
				else if (tf.InputControlType ==InputControlType.RadioButtonList)
				{
					RadioButtonList rbl = new RadioButtonList();
					rbl.ID = tf.ID.ToString();
					foreach(TableFieldInputOption tfio in tf.InputOptions)
					{
						rbl.Items.Add(new ListItem(tfio.Text,tfio.Value));
					}
					tc.Controls.Add(rbl);
				}
				else if (tf.InputControlType ==InputControlType.CheckBoxList)
				{
					throw new Exception("To be suplied");
				}
				else if (tf.InputControlType ==InputControlType.TextArea)
				{
					//TexterArea
					TextBox tb = new TextBox();
					tb.CssClass = "kdtext";
					tb.ID=tf.ID.ToString();
					tb.TextMode = TextBoxMode.MultiLine;
					tb.Rows = 4;
					tc.Controls.Add(tb);
					// A required validator is added only when the field does not allow nulls.
					if (!tf.AllowNull)
					{
						RequiredFieldValidator rfv1 = new RequiredFieldValidator();
						rfv1.ControlToValidate=tb.ID;
						rfv1.Text = "不能为空！";
						tc.Controls.Add(rfv1);
					}
					tb.MaxLength = tf.DataLength;
					// Length is checked on the client by a custom validator whose script function
					// is registered below.
					CustomValidator rfv = new CustomValidator();
					rfv.ControlToValidate=tb.ID;
					rfv.ErrorMessage = "输入字符个数不能大于"+tf.DataLength+"！";
					// The script key keeps the whole string, but the function name is cut to 22
					// characters, which is the 14-character prefix plus the first 8 characters of
					// the ID; an ID shorter than 8 characters would make Substring throw.
					string i =("ClientValidate"+tb.ID.ToString());
					rfv.ClientValidationFunction = i.Substring(0,22);
					tc.Controls.Add(rfv);
					// The same truncated name is passed to Utils.ScriptBlock with the field
					// length, matching the name set in ClientValidationFunction.
					Page.RegisterClientScriptBlock(i,Utils.ScriptBlock(i.Substring(0,22),tf.DataLength));
				}
				else if (tf.InputControlType ==InputControlType.TextBox)
				{
					TextBox tb = new TextBox();
					tb.CssClass = "kdtext";
					tb.ID=tf.ID.ToString();
					tc.Controls.Add(tb);
					if (!tf.AllowNull)
					{
						RequiredFieldValidator rfv1 = new RequiredFieldValidator();
						rfv1.ControlToValidate=tb.ID;
						rfv1.Text = "不能为空！";
						tc.Controls.Add(rfv1);
					}

					if (tf.DataType == SqlDbType.DateTime||tf.DataType == SqlDbType.SmallDateTime)
					{
						// Date fields get a date style class, replaced by the allow-null variant
						// when the field permits nulls.
						tb.CssClass = "kdcelltextdate";
						RegularExpressionValidator revd = new RegularExpressionValidator();  
						revd.Text = "*您输入了非法的日期。日期必须为：年-月-日的格式";
						revd.ControlToValidate=tb.ID;
						// The pattern takes a year starting with 19 or 2 and a month from 1 to 12.
						// The day runs from 1 to 31; month and day may have a leading zero, and
						// hyphens separate the parts. An optional space and hour:minute time may
						// follow, with the hour from 0 to 23.
						revd.ValidationExpression=@"(((((1)(9))|((2)(\d)))(\d\d)(-)(((0)?([1-9]))|((1)[0-2]))(-)(((3)([0-1]))|(([1-2])(\d))|((0)?([1-9]))))( ((([0-1])?(\d))|((2)([0-3]))):((([0-5])\d)|(60)))?)"; 
						if(tf.AllowNull)
							tb.CssClass = "kdcelltextdateAllowNull";
						tc.Controls.Add(revd);
					}
					else if (tf.DataType == SqlDbType.NVarChar|| tf.DataType == SqlDbType.VarChar||tf.DataType == SqlDbType.Char||tf.DataType == SqlDbType.NChar)
					{
						// Character fields limit input to the field's declared length.
						tb.MaxLength = tf.DataLength;
						// An identity-card field, matched by its display name, needs 15 digits,
						// optionally followed by three digits or by two digits and an x or X, so
						// 15 or 18 characters.
						if(tf.Name.Trim()=="身份证号" && tf.InputControlType ==InputControlType.TextBox)
						{
							RegularExpressionValidator rev1 = new RegularExpressionValidator();
							rev1.ValidationExpression = @"(\d{15})(\d{3}|\d{2}x|\d{2}X)?";
							rev1.ControlToValidate = tb.ID;
							rev1.ErrorMessage = "不正确的身份证号码";
							tc.Controls.Add(rev1);
						}
					}
					else if(tf.DataType ==SqlDbType.Decimal||tf.DataType ==SqlDbType.Float)
					{
						RegularExpressionValidator rev = new RegularExpressionValidator();
						rev.Text = "不正确的小数格式";
						rev.ControlToValidate=tb.ID;
						// Accepts digits with an optional dot and fraction, such as 12 or 12.5, or
						// a leading-dot form such as .5; no sign is accepted.
						rev.ValidationExpression=@"(((\d)+)((\.)(\d)*)?)|(\.(\d)+)"; 
						tc.Controls.Add(rev);
					}
					else if(tf.DataType ==SqlDbType.TinyInt)
					{
						RegularExpressionValidator rev = new RegularExpressionValidator();
						rev.Text = "必须为小于256大于0的整数";
						rev.ControlToValidate=tb.ID;
						// Accepts one to three digits, where a three-digit value must start with 1
						// or 2; for example 7, 42 and 199 match.
						rev.ValidationExpression=@"([1-2])?((\d)?\d)"; 
						tc.Controls.Add(rev);
					}
					else if(tf.DataType ==SqlDbType.SmallInt||tf.DataType ==SqlDbType.Int||tf.DataType ==SqlDbType.BigInt)
					{
						RegularExpressionValidator rev = new RegularExpressionValidator();
						rev.Text = "必须为小于256大于0的整数";
						rev.ControlToValidate=tb.ID;
						// Accepts any run of digits, with no sign.
						rev.ValidationExpression=@"\d+"; 
						tc.Controls.Add(rev);
					}
				}
				else
				{
					throw new Exception("To be suplied");
				}
				
				tr.Cells.Add(tc);
				mytable.Rows.Add(tr);

				Controls.Add(mytable);
			}
		}

		/// <summary>
		/// Reads back the value of the control built for a field, found by the field's ID, and
		/// returns null when no control exists, as for image fields or fields outside the shown
		/// set. The branch chosen depends first on the data type, then on the reloaded field's
		/// foreign key, then on the lowercase input control type name. A control of another kind
		/// than the cast expects raises an exception.
		/// </summary>
		private object GetFieldInputValue(TableField field)
		{
			string itorString = field.InputControlType.ToString();
			TableField fd;
			Control c = mytable.FindControl(field.ID.ToString());
			if (c == null)
				return null;
			// The field is reloaded by ID, and only the reloaded copy's RefField is consulted
			// below.
			fd = TableField.GetTableField(field.ID);
			if (field.DataType == SqlDbType.Bit)
			{
				string s = ((DropDownList) c).SelectedItem.Value;
				// The selected value is one of the true/false items created for Bit fields.
				return bool.Parse(s);
			}
			else if(itorString.ToLower() == "radiobuttonlist")
			{
				try
				{
					ListItem selitem = ((ListControl) c).SelectedItem;
					// No selection yields null instead of an exception.
					return selitem == null ? null : selitem.Value;
				}
				catch
				{
					string parserFeildName = field.Name;
					throw new Exception(c.GetType().Name);
				}
			}
			else if (fd.RefField != null)
			{
				try
				{
					return ((DropDownList) c).SelectedItem.Value;
				}
				catch
				{
					throw new Exception(c.GetType().FullName);
				}
			}
			else
			{
				if (itorString.ToLower() == "checkboxlist")
				{
					return ((CheckBoxList) c).SelectedItem.Value;
				}
				else if (itorString.ToLower() == "dropdownlist")
				{
					//下拉框
					return ((DropDownList) c).SelectedItem.Value;
				}
				else if (itorString.ToLower() == "textbox")
				{
					//输入框
					try
					{
						string temp = ((TextBox) c).Text;
						// Non-empty text is returned as entered; empty text becomes DBNull for
						// numeric and date fields so they are stored as null, while other types
						// keep the empty string.
						if(temp!=null && temp!="")
                        {
							return temp;
						}
						else if(field.DataType == SqlDbType.Decimal
							|| field.DataType == SqlDbType.Float 
							|| field.DataType == SqlDbType.SmallInt
							|| field.DataType == SqlDbType.Int
							|| field.DataType == SqlDbType.BigInt
							|| field.DataType == SqlDbType.TinyInt
							)
						{
							return System.DBNull.Value;
						}
						else if (field.DataType == SqlDbType.DateTime||field.DataType == SqlDbType.SmallDateTime)
						{
							return System.DBNull.Value;
						}
						else
							return temp;
					}
					catch
					{
						string parserFeildName = field.Name;
						throw new Exception(parserFeildName);
					}
				}
				else if (itorString.ToLower() == "password")
				{
					return (((TextBox) c).Text);
				}
				else if (itorString.ToLower() == "textarea")
				{
					return (((TextBox) c).Text);
				}
				else if (itorString.ToLower() == "multilinetextbox")
				{
					return (((TextBox) c).Text);
				}
				else if (itorString.ToLower() == "radiobutton")
				{
					return ((RadioButton) c).Checked;
				}
				else if (itorString.ToLower() == "checkbox")
				{
					return ((CheckBox) c).Checked;
				}
				else if (itorString.ToLower() == "file")
				{
					return ((HtmlInputFile) c).PostedFile;
				}
				else if (itorString.ToLower() == "checkmore")
				{
					return ((DropDownList) c).SelectedValue;
				}
				else if (itorString.ToLower() == "listone")
				{
					return ((ListBox) c).SelectedValue;
				}
				else
				{
					throw new Exception("To be suplied");
				}
			}
		}

		/// <summary>
		/// Builds a new employee row from the posted form and adds the position ID from the request
		/// last. It reads controls from mytable, so CreateChildControls must have built the form in
		/// this request. It walks the table's full field list, not the category subset, so fields
		/// that got no control contribute null values.
		/// </summary>
		public void Save()
		{
			Guid EmployeesTableID = new Guid("C645DE4E-FCF5-47A8-83A7-CB30660D21A4");
			Guid PositionID = new Guid(Request.Params["PositionID"]);
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position posi;
			posi = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(PositionID);
			Table employeesTable = new Table(EmployeesTableID);
			FieldValueCollection fvc = new FieldValueCollection();
			FieldValue fv;
			TableFieldCollection recordFields = employeesTable.Fields;
			foreach(TableField tf in recordFields)
			{
				if(tf.SysName == "ID")
				{
					recordFields.Remove(tf);
					break;
				}
			}
			//去掉记录中职位的显示
			{
				// The position field is removed by system name; each further pass runs only if
				// nothing was removed, and the last one tries the other literal.
				bool hasRemove = false;
				foreach(TableField tf in recordFields)
				{
					if(tf.SysName == "PositionID")
					{
						recordFields.Remove(tf);
						hasRemove = true;
						break;
					}
				}
				if(!hasRemove)
				{
					foreach(TableField tf in recordFields)
					{
						if(tf.SysName == "PositionID")
						{
							recordFields.Remove(tf);
							hasRemove = true;
							break;
						}
					}
				}
				if(!hasRemove)
				{
					foreach(TableField tf in recordFields)
					{
						if(tf.SysName == "职位ID")
						{
							recordFields.Remove(tf);
							hasRemove = true;
							break;
						}
					}
				}
			}
            foreach (TableField tf in recordFields)
            {
                object o = GetFieldInputValue(tf);
                fv = new FieldValue(tf, o);
                fvc.Add(fv);
            }
			// The position field is found the same way as in CreateChildControls and set to the
			// request's PositionID, linking the new row to that position.
			TableField fieldEmpPositionID = employeesTable.GetField("职位ID");
			if (fieldEmpPositionID == null)
				fieldEmpPositionID = employeesTable.GetFieldBySysName("PositionID");
			if (fieldEmpPositionID == null)
				fieldEmpPositionID = employeesTable.GetFieldBySysName("职位ID");
			if (fieldEmpPositionID == null)
				throw new Exception("不合法的职位信息表");
			fv = new FieldValue(fieldEmpPositionID,PositionID);
			fvc.Add(fv);
			employeesTable.CreateRow(fvc);
		}
		#endregion

		#endregion

		/// <summary>
		/// Returning true makes the page also call RaisePostDataChangedEvent, which does nothing;
		/// posted values are read from the controls in Save instead.
		/// </summary>
		public virtual bool LoadPostData(string postDataKey, NameValueCollection values) 
		{
			return true;
		}

		public void RaisePostBackEvent(string eventArgument){}

		public virtual void RaisePostDataChangedEvent() {} 
	}
}
