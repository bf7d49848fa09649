/*
 * Builds ASP.NET WebForms input controls for table fields described by TableField, attaches
 * validators by SQL type, reads the entered values back and writes them to the database.
 * BuildFieldControl picks a builder from the field's DataType, RefField and InputControlType,
 * while BuildF7 assembles a lookup made of a hidden ID input, a script block, a name textbox and
 * an icon. On the way back, GetValue finds a control by ID and hands its text to Convert for typed
 * parsing, and SetValue updates a single column. IntegrationProcess groups consecutive FieldValue
 * entries by table and passes each group to ClearStacks, which validates it and then inserts or
 * updates the row keyed by EM_ID. Only when every group succeeds does it update the speciality and
 * grade tables that those fields map to.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.WebControls
{

	/// <summary>
	/// Stateless helper: every method works only on its arguments and the database, and no fields
	/// are shared between calls.
	/// </summary>
	public class ControlUtils
	{
		/// <summary>
		/// Holds no state; an instance is needed only for IntegrationProcess and ClearStacks, which
		/// are not static.
		/// </summary>
		public ControlUtils()
		{
			
		}

		/// <summary>
		/// 根据提供的表字段信息，生成相应的WEB控件来供用户手动输入
		/// </summary>
		public static Control BuildFieldControl(TableField field, object fieldvalue, string ctrlId)
		{
			Control ctrl;

			// Bit is tested first, so a Bit field gets a checkbox even when it has a RefField; a
			// RefField in turn overrides the InputControlType switch below, which reads its
			// options from GetOptions instead of the referenced table.
			if (field.DataType == SqlDbType.Bit)
			{
				ctrl = BuildCheckBox(field,fieldvalue,ctrlId);
			}
			else if (field.RefField != null)
			{
				ctrl = BuildRefFieldControl(field, fieldvalue, ctrlId);
			}
			else
			{
				// Image columns throw here before any control is chosen.
				if (field.DataType == SqlDbType.Image)
				{
					throw new Exception("To be supplied");
				}

				// CheckedListBox and ListBox fall to the default branch and throw here; they are
				// built only through the RefField path.
				switch(field.InputControlType)
				{
					case InputControlType.DropDownList:
						ctrl = BuildDropDownList(field, fieldvalue, ctrlId);
						break;
					case InputControlType.RadioButtonList:
						ctrl = BuildRadioButtonList(field, fieldvalue, ctrlId);
						break;
					case InputControlType.TextBox:
						ctrl = BuildTextBox(field, fieldvalue, ctrlId);
						break;
					case InputControlType.TextArea:
                        ctrl = BuildTextArea(field, fieldvalue, ctrlId);
						break;
                    // A rich text field gets the same plain multi-line textbox as a text area.
                    case InputControlType.RichTextBox:
                        ctrl = BuildTextArea(field, fieldvalue, ctrlId);
						break;
					default:
						throw new Exception("To be supplied");
				}
			}

			return ctrl;
		}

		/// <summary>
		/// 构建RefField类型(编码表下拉列表).
		/// </summary>
		public static Control BuildRefFieldControl(TableField field, object fieldvalue, string ctrlId)
		{
			ListControl lst;
			// The list type follows InputControlType; any other value, including TextBox, falls
			// back to a DropDownList, which here gets no CSS class.
			switch (field.InputControlType)
			{
				case InputControlType.DropDownList:
					lst = new DropDownList();
					lst.CssClass = "selectStyle";
					break;
				case InputControlType.RadioButtonList:
					lst = new RadioButtonList();
					break;
				case InputControlType.CheckedListBox:
					lst = new CheckBoxList();
					break;
				case InputControlType.ListBox:
					lst = new ListBox();
					break;
				default:
					lst = new DropDownList();
					break;
			}

			// The referenced table's rows are read unfiltered and must have "Name" and "ID"
			// columns: Name becomes the item text and ID the submitted value.
			TableFactory fac = new TableFactory();
			System.Data.DataTable tbl = fac.GetDataWithoutFilter(field);
			
			ListItem li;
			// A nullable field gets a leading item with empty text and value, so choosing it makes
			// GetValue read "" and Convert then return null for non-string types.
			if (field.AllowNull)
			{
				lst.Items.Add("");
			}
			for(int i=0; i<tbl.Rows.Count; i++)
			{
                li = new ListItem(tbl.Rows[i]["Name"].ToString(), tbl.Rows[i]["ID"].ToString());
				// Both sides are trimmed before the compare, so an ID of "5 " selects the row "5";
				// if nothing matches, no item is marked selected.
				if (tbl.Rows[i]["ID"].ToString().Trim().Equals(fieldvalue.ToString().Trim()))
				{
					li.Selected = true;
				}
				lst.Items.Add(li);
			}
			// The ID is set last, after the items are added; GetValue later finds the control by
			// this same ID.
			lst.ID = ctrlId;
			return lst;
		}
			
		/// <summary>
		/// 构建DP类型(下拉列表).
        /// </summary>
        /// <param name="field">所表示的字段</param>
        /// <param name="fieldvalue">表示的值</param>
        /// <param name="ctrlId">生成控件ID</param>
        /// <returns>返回选项控件</returns>
		public static DropDownList BuildDropDownList(TableField field, object fieldvalue, string ctrlId)
		{
			DropDownList lst = new DropDownList();
			lst.ID = ctrlId;
			lst.CssClass = "selectStyle";

			ListItem li;
			TableFactory fac = new TableFactory();
			// Options for a plain field come from GetOptions keyed by the field's ID and must have
			// "Text_" and "FieldValue" columns.
			System.Data.DataTable tbl = fac.GetOptions(field.ID);
			for(int i=0; i<tbl.Rows.Count; i++)
			{
				li = new ListItem();
				li.Text = tbl.Rows[i]["Text_"].ToString();
				li.Value = tbl.Rows[i]["FieldValue"].ToString();
				// Exact string compare with no trimming, unlike BuildRefFieldControl: a stored "1
				// " does not select the option "1".
				if (li.Value == fieldvalue.ToString())
				{
					li.Selected = true;
				}
				lst.Items.Add(li);
			}

			return lst;
		}

		/// <summary>
		/// 构建RB类型(单选按钮).
		/// </summary>
		public static RadioButtonList BuildRadioButtonList(TableField field, object fieldvalue, string ctrlId)
		{
			RadioButtonList lst = new RadioButtonList();
			lst.ID = ctrlId;

			ListItem li;
			TableFactory fac = new TableFactory();
			// Same option source and matching rule as BuildDropDownList; when nothing matches, no
			// radio is chosen and GetValue reads SelectedIndex -1 as "".
			System.Data.DataTable tbl = fac.GetOptions(field.ID);
			for(int i=0; i<tbl.Rows.Count; i++)
			{
				li = new ListItem();
				li.Text = tbl.Rows[i]["Text_"].ToString();
				li.Value = tbl.Rows[i]["FieldValue"].ToString();
				if (li.Value == fieldvalue.ToString())
				{
					li.Selected = true;
				}
				lst.Items.Add(li);
			}

			return lst;
		}
	
		/// <summary>
		/// 构建TEXTAREA类型(多行文本框).
		/// </summary>
		public static TextBox BuildTextArea(TableField field, object fieldvalue, string ctrlId)
		{
			TextBox tb = new TextBox();
			tb.ID = ctrlId;
			tb.CssClass = "textArea";
			// MultiLine makes the textbox render as a textarea; the value's ToString text is shown
			// as is, with no formatting by data type.
			tb.TextMode = TextBoxMode.MultiLine;
			tb.Text = fieldvalue.ToString();			
			return tb;
		}
		
		/// <summary>
		/// 构建TEXTBOX类型(单行文本框).
		/// </summary>
		public static TextBox BuildTextBox(TableField field, object fieldvalue, string ctrlId)
		{		
			TextBox tb=new TextBox();
			tb.ID=ctrlId;
			tb.CssClass="kdtext";
			// Only DateTime and the four character types get special handling; every other type
			// shows the value's ToString text.
			switch(field.DataType)
			{
				case System.Data.SqlDbType.DateTime:
					try
					{
						// The parsed date keeps only its culture short date form, with each "/"
						// turned into "-", so a "d/M/yyyy" culture shows "d-M-yyyy"; any time part
						// is dropped.
						DateTime tmpdt = DateTime.Parse(fieldvalue.ToString());
						tb.Text=tmpdt.ToShortDateString().Replace("/","-");
					}
					catch
					{
						// If the text does not parse as a date it is still shown, with slashes
						// replaced the same way.
						tb.Text=fieldvalue.ToString().Replace("/","-");
					}
					break;
				case System.Data.SqlDbType.Char:
				case System.Data.SqlDbType.NChar:
				case System.Data.SqlDbType.NVarChar:
				case System.Data.SqlDbType.VarChar:
                    // Adds a custom attribute with a fixed value; nothing in this class reads it.
                    tb.Attributes.Add("Keycodevalue", "186");
					// MaxLength comes from the column's DataLength, which is why
					// BuildValidateControl adds no length check for string types.
					tb.MaxLength = field.DataLength;
					tb.Text=fieldvalue.ToString();
					break;
				default:
					tb.Text=fieldvalue.ToString();
					break;
			}
			return tb;
		}


		/// <summary>
		/// 建CHECKBOX类型(勾选).
		/// </summary>
		public static CheckBox BuildCheckBox(TableField field, object fieldvalue, string ctrlId)
		{
			CheckBox chk = new CheckBox();
			chk.ID = ctrlId;
			// A boxed bool is used directly; any other value must parse as the integer 1 to check
			// the box.
			if (fieldvalue is bool)
			{
				chk.Checked = (bool)fieldvalue;
			}
			else
			{
				try
				{
					// "1" gives checked, while "0", "2" and the text "True" give unchecked, the
					// last because int.Parse throws on it.
					chk.Checked = (int.Parse(fieldvalue.ToString()) == 1);
				}
				catch
				{
					// Any value that does not parse, such as DBNull (whose text is empty), leaves
					// the box unchecked.
					chk.Checked = false;
				}
			}	
			return chk;
		}



		/// <summary>
		/// 根据F7查询区域，返回F7控件
		/// </summary>
		/// <param name="rangeCode"></param>
		/// <param name="row"></param>
		/// <param name="col"></param>
		public static Control BuildF7(TableField field,object fieldvalue,string ctrlId,bool isReadOnly,string rangeCode,int row,int col)
		{
			// A plain Control serves only as a container, so its children render one after
			// another: hidden ID, script, name textbox, icon, then the required marker and
			// validator when the field is not nullable.
			Control container = new Control();
			Guid fieldId = field.ID;
			
			System.Web.UI.HtmlControls.HtmlInputHidden hid = new System.Web.UI.HtmlControls.HtmlInputHidden();
			// The hidden input holds the selected record's ID; the script from InitF7Event writes
			// ret.id into it by this ID.
			hid.ID = "hdF7Return_"+ctrlId;
			// Null, DBNull and empty text all leave the hidden value null, which skips the name
			// lookup below and leaves the textbox empty.
			if (fieldvalue != null && fieldvalue != DBNull.Value && fieldvalue.ToString() != string.Empty)
			{
				hid.Value = fieldvalue.ToString();
			}
			else
			{
				hid.Value = null;
			}
			container.Controls.Add(hid);
			System.Web.UI.WebControls.Literal liteFormula = new System.Web.UI.WebControls.Literal();

			string dest = "textBox_"+ctrlId;
			string source = hid.ID;									
			string strShowTextName = string.Empty;
			// The lowercased culture name picks which name column "pubcode" lookups read.
			string strTag = HRResource.GetCultureInfo().Name.ToLower();
			string strScript;						
			string sF7Para= "";
			string[] strParameters;
			string strF7Type ="";
			string strF7Parameter="";
			string strF7ShowField="";
			//function函数的名称（如果有多个控件）
			//把Row和Col一起作为函数名的后缀
			string f7Event ="f7_event"+row.ToString()+col.ToString()+"()";			
			// The parameter string must hold at least three '~'-separated parts (type, parameter,
			// show field), e.g. "a~b~c"; with fewer, the index reads below throw.
			sF7Para = TableField .GetF7Parameters(fieldId);
			strParameters = sF7Para.Split('~');
			strF7Type = strParameters [0].ToString();
			strF7Parameter = strParameters [1].ToString();
			strF7ShowField = strParameters [2].ToString();	


			// The lowercased, trimmed type decides how the stored ID is turned into display text;
			// every branch skips the lookup when the value is null, empty or the empty GUID.
			switch (strF7Type.ToLower().Trim())
			{														 
				//取得部门名称
				case "orgunit":					
					if (hid.Value != null && hid.Value != Guid.Empty.ToString() && hid.Value !=string.Empty)
					{
						// The stored value must be GUID text here; new Guid throws on anything
						// else.
						strShowTextName = OrganizationalUnit.GetOrganizationalUnit(new Guid(hid.Value)).Name;
					}	
					break;

				//取得所属成员名称
				case "employee":
					if (hid.Value != null && hid.Value != Guid.Empty.ToString() && hid.Value !=string.Empty)
					{
						strShowTextName = Employee.GetNameByEmployeeID(new Guid(hid.Value));
					}														
					break;

				//取得岗位名称
				case "position":
					if (hid.Value!=null && hid.Value!=Guid.Empty.ToString()&& hid.Value!=string.Empty)
					{
						strShowTextName = Position.GetPosition(new Guid(hid.Value)).Name;
					}														
					break;

				//取得对应职务的ID
				case "job":
					if (hid.Value!=null && hid.Value!=Guid.Empty.ToString()&& hid.Value!=string.Empty)
					{
						strShowTextName = new Job (new Guid(hid.Value)).Name;								
					}														
					break;

				//取得公共编码项目名称
				case "pubcode":
					if (hid.Value!=null && hid.Value!=Guid.Empty.ToString()&& hid.Value!=string.Empty)
					{
						// Only the exact names "zh-cht" and "en" choose the alternate columns; a
						// specific culture such as "en-us" does not equal "en" and falls through
						// to FName.
						if (strTag.Equals("zh-cht"))
						{
							strShowTextName = new BasePublicCode (new Guid(hid.Value)).FName_CHT;	
						}
						else if (strTag.Equals("en"))
						{
							strShowTextName = new BasePublicCode (new Guid(hid.Value)).FName_EN;									  
						}
						else
						{
							strShowTextName = new BasePublicCode (new Guid(hid.Value)).FName;									  
						}	
					}														
					break;

				case "hrbaseitem":
					if (hid.Value!=null && hid.Value!=Guid.Empty.ToString()&& hid.Value!=string.Empty)
					{
						strShowTextName = new HRBaseItem (new Guid(hid.Value)).FName;										  
					}														
					break;

				default:
					if(hid.Value!=null && hid.Value!=Guid.Empty.ToString() && hid.Value!=string.Empty)
					{
						// Unknown types go to a generic lookup that is given the type text, the
						// show field, the key column "ID" and the stored ID.
						strShowTextName = F7Item.GetF7TableShowName(strF7Type ,strF7ShowField,"ID",hid.Value);	
					}
					break;
			}

			// The script is built from the same dest and source IDs that the textbox and hidden
			// input use, so the client function writes back into exactly these two controls.
			strScript = InitF7Event(dest , source,f7Event,strF7Type,strF7Parameter,strF7ShowField,rangeCode);
			liteFormula.Text = strScript;			
			container.Controls.Add(liteFormula);
			
			// 参照
			System.Web.UI.WebControls.TextBox textBox = new System.Web.UI.WebControls.TextBox();	
			textBox.CssClass = "f7textbox";
			textBox.ID = dest;
			textBox.Text = strShowTextName ;			
			// A read-only textbox still carries the click attributes, so the lookup can still fill
			// it through script.
			if (isReadOnly) textBox.ReadOnly =true;				
			// Both custom attributes carry the same call expression; the icon below uses the
			// standard onclick.
			textBox.Attributes.Add("doubleclick", f7Event);	
			textBox.Attributes.Add("onF7click", f7Event);
			container.Controls.Add(textBox);				

			System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
			
			img.Attributes.Add("onclick",f7Event);			
			img.Style.Add("CURSOR","hand");
			img.Height = new System.Web.UI.WebControls.Unit("18px");
			img.Width = new System.Web.UI.WebControls.Unit("18px");
			// Relative path, so it resolves against the page's own folder.
			img.ImageUrl = "../images/lookup.gif";
			img.ID = "Reason_IMG_"+ctrlId;
			img.ImageAlign = ImageAlign.AbsMiddle;

			// 显示"搜索"图标.
			container.Controls.Add(img);	

			//必填项标志控件
			if(!field .AllowNull)
			{												
				

				System.Web.UI.WebControls.Label label= new System.Web.UI.WebControls.Label();
				label.ForeColor = System.Drawing.Color.Red;
				label.Width = new System.Web.UI.WebControls.Unit(1);
				label.ID = "REDSTAR_"+ctrlId;
				label.Text = "*";
				label.ToolTip = HRResource.GetResource("必填项！", "009008048967");
				container.Controls.Add(label);


				System.Web.UI.WebControls.RequiredFieldValidator req=new System.Web.UI.WebControls.RequiredFieldValidator();

				req.ControlToValidate = textBox.ID;				
				// An empty message leaves the star label as the only visible sign of the required
				// field.
				req.ErrorMessage="";
				container.Controls.Add(req);
			}
			

			return container; 
		}




		/// <summary>
		/// 根据f7的类型，确定选择的查询界面
		/// </summary>
		/// <param name="textBoxID">显示的控件的ID</param>
		/// <param name="hdF7ReturnID">存放ID的控件的ID</param>
		/// <param name="f7Event">生成的函数名称</param>
		/// <param name="f7Type">F7类型</param>
		/// <param name="f7Parameter">界面生成参数</param>
		/// <param name="f7ShowField">字符串显示的字段</param>
		/// <param name="rangeCode">控制可显示内容</param>
      public static string InitF7Event(string textBoxID,string hdF7ReturnID,string f7Event,string f7Type,string f7Parameter,string f7ShowField,string rangeCode)
		{
			// The emitted function calls GeneralSearch with the type, "false", 3, the range code,
			// the parameter and the show field; on a non-null result it copies ret.name into the
			// textbox and ret.id into the hidden input. The values are placed between double
			// quotes as they are.
			string script = "<script language=\"javascript\">function "+f7Event+
                " { var ret = GeneralSearch(\"" +
                f7Type + "\",\"false\", 3, \"" +
                rangeCode + "\", \"" +
				f7Parameter + "\", \"" +
				f7ShowField + "\");" +
				"\tif(ret != null){ document.all('" + textBoxID + "').value =ret.name;" +
					"document.all('" + hdF7ReturnID + "').value = ret.id;" +
				"}}</script>";
			
			return script;
		}

		/// <summary>
		/// 构建检查控件.
		/// </summary>
		/// <param name="page">WEB页（用来生成全亮的TaxRateTable.ClientID'</param>
		/// <param name="field">表字段</param>
		/// <param name="controlToValidate">被检查的WEB控件</param>
		/// <param name="isCheckNotAllowNull">要求该字段不能为空</param>
		public static Control BuildValidateControl(Page page,TableField field,Control controlToValidate,bool isCheckNotAllowNull)
		{
			// Validators are collected under a plain Control; the caller adds it next to the
			// input, and each validator points at controlToValidate.ID, so that control needs its
			// ID set before this call.
			Control retControl=new Control();
			//依据列的数据类型
			//构建要求必要输入的检查控件
			//构建值范围和格式的检查控件
			RegularExpressionValidator expre;
			RequiredFieldValidator requ;
			SqlDbType dataType = field.DataType;
			// Both conditions must hold: the caller asks for the check and the field is not
			// nullable.
			if (isCheckNotAllowNull==true && field.AllowNull==false)
			{
				requ=new RequiredFieldValidator();
				requ.ControlToValidate = controlToValidate.ID;
				requ.ErrorMessage = "*";
				retControl.Controls.Add(requ);
			}

			// Exactly one type branch runs. Apart from the required check, these validators do not
			// fire on empty input, and a regular expression validator must match the whole value.
			if (dataType == SqlDbType.BigInt)
			{
				//正负整数
				expre = new RegularExpressionValidator();
				// Accepts an optional minus and digits: "-12" passes, "1.5" and "+3" fail.
				expre.ValidationExpression = @"((-)?(\d)+)";
				expre.ControlToValidate = controlToValidate.ID;
				expre.ErrorMessage = "*";
				retControl.Controls.Add(expre);
				
			}
				//布尔型
			
			else if (dataType == SqlDbType.Bit)
			{
				expre = new RegularExpressionValidator();
				// Accepts only lowercase forms: "0", "1", "true" and "false". "True" fails here
				// although Convert would accept it.
				expre.ValidationExpression = @"((0)|(1)|((t)(r)(u)(e))|((f)(a)(l)(s)(e)))";
				expre.ControlToValidate = controlToValidate.ID;
				expre.Display=ValidatorDisplay.Dynamic;
				expre.ErrorMessage = HRResource.GetResource("不正确的布尔类型格式。", "009008048721");
				retControl.Controls.Add(expre);
			}
			else if (dataType == SqlDbType.DateTime || dataType == SqlDbType.SmallDateTime)
			{
				//>=1900-1-1
				//yyyy-MM-dd mm:hh
				expre = new RegularExpressionValidator();
				// Years starting 19 or 2, month 1-12 with an optional leading zero, day 1-31, and
				// an optional " H:mm" with hour 0-23 and minute 00-60. Day and month are not
				// checked against each other, so day 31 passes in every month and Convert then
				// returns null.
				expre.ValidationExpression = @"(((((1)(9))|((2)(\d)))(\d\d)(-)(((0)?([1-9]))|((1)[0-2]))(-)(((3)([0-1]))|(([1-2])(\d))|((0)?([1-9]))))( ((([0-1])?(\d))|((2)([0-3]))):((([0-5])\d)|(60)))?)";
				expre.ControlToValidate = controlToValidate.ID;
				expre.Display=ValidatorDisplay.Dynamic;
				expre.ErrorMessage = HRResource.GetResource("不正确的日期格式（格式应为：年-月-日）或日期早于了1900年。", "009008048722");
				retControl.Controls.Add(expre);
			}
			else if (dataType == SqlDbType.Decimal)
			{
				//非浮点数
				expre = new RegularExpressionValidator();
				// No sign is allowed, so "-1" fails while ".5" and "3." pass.
				expre.ValidationExpression = @"(((\d)+)((\.)(\d)*)?)|(\.(\d)+)";				
				expre.ControlToValidate = controlToValidate.ID;
				expre.ErrorMessage = HRResource.GetResource("非法数值", "009008048723");
				retControl.Controls.Add(expre);
			}
			else if (dataType == SqlDbType.Float)
			{
				//非浮点数
				expre = new RegularExpressionValidator();
				expre.ValidationExpression = @"(((\d)+)((\.)(\d)*)?)|(\.(\d)+)";
				expre.ControlToValidate = controlToValidate.ID;
				expre.ErrorMessage = HRResource.GetResource("非法数值", "009008048723");
				retControl.Controls.Add(expre);
			}
			else if (dataType == SqlDbType.Int)
			{
				//非整数
				RangeValidator rang;
				rang = new RangeValidator();
				rang.ControlToValidate = controlToValidate.ID;
				rang.ErrorMessage = HRResource.GetResource("非法正整数", "009008048724");
				// Integer range checks reject non-integer text as well as values outside the Int32
				// limits set below.
				rang.Type = ValidationDataType.Integer;
				rang.MinimumValue = "-2147483648";
				rang.MaximumValue = "2147483647";
				retControl.Controls.Add(rang);
				
			}
			else if (dataType == SqlDbType.NVarChar || dataType == SqlDbType.VarChar ||
				dataType == SqlDbType.Char || dataType == SqlDbType.NChar || dataType == SqlDbType.Text)
			{
				//不检查,因为HTML表单的TextBox的maxLength属性可以决定输入字符的长度

				//身份证号邮箱检查
				Guid strID;
				strID = field.ID;
				// The field ID is compared as uppercase text against a fixed ID; only that field
				// gets the 15-or-18 character check below.
				if (strID.ToString().ToUpper() == "B6A68988-EC02-4397-A650-1FA54F4DBEB4")
				{
					//身份证号检查（15，18）
					expre = new RegularExpressionValidator();
					// A non-zero digit and 14 more digits, optionally followed by 3 digits or 2
					// digits and x or X: 15 or 18 characters in all.
					expre.ValidationExpression =@"([1-9]\d{14})(\d{3}|\d{2}x|\d{2}X)?";               
					expre.ControlToValidate = controlToValidate.ID;
					expre.ErrorMessage = HRResource.GetResource("身份证号必须为15或18位", "009008048725");
					retControl.Controls.Add(expre);
				}
				// A second fixed field ID gets the address pattern below; every other string field
				// gets no check.
				if (strID.ToString().ToUpper() == "CA0EBD54-318F-4F71-BC4E-E3A726BD2A1D")
				{
					//邮箱检测
					expre = new RegularExpressionValidator();
					expre.ValidationExpression = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
					expre.ControlToValidate = controlToValidate.ID;
					expre.ErrorMessage = HRResource.GetResource("Email地址错误", "009008048898");
					retControl.Controls.Add(expre);
				}
			}
			else if (dataType == SqlDbType.SmallInt)
			{
				//非整数
				RangeValidator rang;
				rang = new RangeValidator();
				rang.ControlToValidate = controlToValidate.ID;
				rang.ErrorMessage = HRResource.GetResource("非法正整数", "009008048724");
				rang.Type = ValidationDataType.Integer;
				// Limits match Int16, the range Convert accepts for SmallInt.
				rang.MinimumValue = "-32768";
				rang.MaximumValue = "32767"; 
				retControl.Controls.Add(rang);
				
			}
			else if (dataType == SqlDbType.TinyInt)
			{
				//非正整数
				RangeValidator rang; 
				rang = new RangeValidator();
				rang.ControlToValidate = controlToValidate.ID;
				rang.ErrorMessage = HRResource.GetResource("非法正整数", "009008048724");
				rang.Type = ValidationDataType.Integer;
				// Limits match byte, so negative values fail even though the text is a valid
				// integer.
				rang.MinimumValue = "0";
				rang.MaximumValue = "255";
				retControl.Controls.Add(rang);
			}
			else if (dataType == SqlDbType.UniqueIdentifier || dataType == SqlDbType.NText)
			{
				//不处理
			}
			else
			{
				// Types with no branch here, such as Image, Binary or Money, throw with the type
				// name appended.
				throw new Exception(HRResource.GetResource("不支持数据类型！", "009008048726")+dataType.ToString());
			}	
			return retControl;
		}

		/// <summary>
		/// 序列化TABLE把用户输入的数据转成参数值
		/// </summary>
		/// <param name="table"></param>
		/// <param name="ctrlId"></param>
		/// <param name="dataType"></param>
		public static object GetValue(System.Web.UI.WebControls.Table table,string ctrlId, SqlDbType dataType)
		{
			//用户输入控件中的值转换成字符串 
			string textStr;
			//得到用户输入控件
			Control control = null;
			// A null table or a missing ID both return null before any conversion.
			if (table != null)
			{
				control=table.FindControl(ctrlId);
				
			}
			if (control == null)
			{
				return null;
			}
			//判断用户所使用的控件类型

			//文本编辑框
			if (control is TextBox)
			{
				// TextBox is tested first; the list and checkbox branches below handle the other
				// built controls.
				textStr = ((TextBox)control).Text; 
			}
				//列表控件
			else if (control is ListControl)
			{
				ListControl lst = (ListControl)control;  
				// With no selection the text is "", which Convert maps to null for non-string
				// types and keeps as "" for strings.
				if (lst.SelectedIndex >= 0)
				{
					// For multi-select lists, SelectedItem gives only the first selected item.
					textStr = lst.SelectedItem.Value;
				}
				else
				{
					textStr = ""; 
				}

   
			}
				//选择检查框
			else if (control is CheckBox)
			{
				// Checked gives "True" or "False"; Convert's Bit branch lowercases this before
				// Boolean.Parse, so both round-trip.
				textStr = ((CheckBox)control).Checked.ToString();
				
			}
				//其他类型
			else
			{
				// Controls of any other type, such as the plain container BuildF7 returns, throw
				// here.
				throw new Exception(HRResource.GetResource("不支持的WebControl类型： ", "009008048727")+ control.GetType().FullName);
			}
			// The declared column type, not the control type, decides the parse; a TextBox holding
			// "12" returns a boxed Int32 for Int and a string for NVarChar.
			return Convert(dataType, textStr); 
		}
        
		/// <summary>
		/// 转换静态方法
		/// </summary>
		/// <param name="dataType"></param>
		/// <param name="strValue"></param>
		public static object Convert(SqlDbType dataType, string strValue)
		{
			//把用户输入的数据存放在sqlserver中
			//因为用户输入时期类型数据的格式跟在sqlserver中存放的格式不一样
			//所以要另作处理
			//比如date（type为smalldatetime）保留小数点

			//整数 
			if (dataType == SqlDbType.BigInt)
			{
				try
				{
					// Each numeric and date branch returns null on any parse failure, so "" and
					// "abc" both give null rather than throwing; parsing uses the current culture.
					return Int64.Parse(strValue);
				}
				catch
				{
					return null;
				}
			}
				//布尔型
			else if (dataType == SqlDbType.Bit)
			{
				// "1" and "0" are checked before Boolean.Parse because Boolean.Parse rejects
				// digits; "TRUE" becomes true and "yes" gives null.
				if (strValue == "1")
				{
					return true;
				}
				else if (strValue == "0")
				{
					return false;
				}
				else
				{
					try
					{
					
						return Boolean.Parse(strValue.ToLower()); 
                    }
					catch
					{
						return null;
					}
				}
			}
				//时期小时型
			else if (dataType == SqlDbType.DateTime || 
				dataType == SqlDbType.SmallDateTime)
			{
				try
				{
					return DateTime.Parse(strValue); 
				}
				catch
				{
					return null;
				}
			}
				//浮点数
			else if (dataType == SqlDbType.Decimal)
			{
				try
				{
                    return Decimal.Parse(strValue);
				}
				catch
				{
					return null;
				}
			}
				//浮点数
			else if (dataType == SqlDbType.Float)
			{
				try
				{
					return double.Parse(strValue); 
				}
				catch
				{
					return null;
				}
			}
				//整数
			else if (dataType == SqlDbType.Int)
			{
				try
				{
					return Int32.Parse(strValue);
				}
				catch
				{
					return null;
				}

				
			}
				//字符串
			else if (dataType == SqlDbType.NVarChar || 
				dataType == SqlDbType.VarChar ||
				dataType == SqlDbType.Char ||
				dataType == SqlDbType.NChar ||
				dataType == SqlDbType.NText ||
				dataType == SqlDbType.Text)
			{
				try
				{
					// Strings come back unchanged, including "" and null.
					return strValue;
				}
				catch
				{
					return null;
				}
			}
				//整数
			else if (dataType == SqlDbType.SmallInt)
			{  
				try
				{
					return Int16.Parse(strValue);
				}
				catch
				{
					return null;
				}

				
			}
				//正整数
			else if (dataType == SqlDbType.TinyInt)
			{
				try
				{
					// byte.Parse rejects negative numbers and values above 255, so those give
					// null.
					return byte.Parse(strValue);
				}
				catch
				{
					return null;
				}

			}
				//16字节的GUID
			else if (dataType == SqlDbType.UniqueIdentifier)
			{
				try
				{
					// Empty or malformed GUID text gives null, which SetValue and ClearStacks
					// write as NULL.
					return new Guid(strValue);
				}
				catch
				{
					return null;
				}
			}
			else
			{
				// Types with no branch here, such as Image, throw.
				throw new Exception(HRResource.GetResource("不支持数据类型！", "009008048726")+dataType.ToString());
			}
		}
		
		/// <summary>
		/// 将对象的一个属性值保存入数据库
		/// </summary>
		/// <param name="tableSysName">数据库表名</param>
		/// <param name="fieldSysName">需要保存的属性</param>
		/// <param name="fieldValue">需要保存的属性对应的值</param>
		/// <param name="dataType"></param>
		/// <param name="pkName">主键表名</param>
		/// <param name="pkValue">主键值</param>
		public static void SetValue(string tableSysName,
			string fieldSysName,
			object fieldValue,
			SqlDbType dataType,
			string pkName,
			string pkValue)
		{
			// All four names and the key value must be non-empty; each is checked in turn and the
			// first missing one throws.
			if (tableSysName == null || tableSysName == "")
			{
				throw new Exception("tableSysName is null ");
			}
			if (fieldSysName == null || fieldSysName == "")
			{
				throw new Exception("fieldSysName is null ");
			}
			if (pkName == null || pkName == "")
			{
				throw new Exception("pkName is null ");
			}
			if (pkValue == null || pkValue == "")
			{
				throw new Exception("pkValue is null ");
			}

			string cmdSql ;
			
			string strVal;
			ArrayList cmdParams = new ArrayList();
			// The key is always sent as a string parameter, whatever the key column's type.
			cmdParams.Add(MakeValueParam("@PkValue", pkValue));
			// Null and DBNull are written as the literal NULL, so no @Value parameter is added.
			if (fieldValue == null)
			{
				strVal = "NULL";
			}
			else if (fieldValue == DBNull.Value)
			{
				strVal = "NULL";
			}
			else if (dataType == SqlDbType.BigInt ||
				dataType == SqlDbType.Binary ||
				dataType == SqlDbType.Bit||
				dataType == SqlDbType.Decimal ||
				dataType == SqlDbType.Float ||
				dataType == SqlDbType.Int ||
				dataType == SqlDbType.SmallInt ||
				dataType == SqlDbType.TinyInt)
			{
				// A bool in a numeric column is written as the literal 1 or 0; other numeric
				// values go as typed parameters.
				if (fieldValue is bool)
				{
					if ((bool) fieldValue)
					{
						strVal = "1";
					}
					else
					{
						strVal = "0";
					}
				}
				else
				{
					strVal = "@Value";
					cmdParams.Add(MakeValueParam("@Value", fieldValue));
				}
			}
			else
			{
				strVal = "@Value";
				// All non-numeric types, dates and GUIDs included, are sent as their ToString
				// text, and the server converts them to the column type.
				cmdParams.Add(MakeValueParam("@Value", fieldValue.ToString()));
			}

			// Table, column and key names are wrapped in brackets, e.g. UPDATE [T]  SET [F]=@Value
			// WHERE [K]=@PkValue.
			cmdSql = "UPDATE ["+tableSysName+"]  SET ["+fieldSysName+"]="+strVal+
				" WHERE ["+pkName+"]=@PkValue";
		
			DbUtils.RunCommand(cmdSql, (IDbDataParameter[])cmdParams.ToArray(typeof(IDbDataParameter)));
        
		}

		/// <summary>
		/// 构建SQL参数
		/// </summary>
		private static IDbDataParameter MakeValueParam(string name, object value)
		{
			// Null is mapped to DBNull so the parameter sends SQL NULL; the SqlParameter infers
			// its type from the value's runtime type.
			return new System.Data.SqlClient.SqlParameter(name, value ?? DBNull.Value);
		}

        /// <summary>
        /// 通过字段取得表中记录完整性
        /// </summary>
        /// <param name="emId"></param>
        /// <param name="field"></param>
        public static bool IsExistRecordByField(Guid emId, TableField field)
        {
            DataTable dt = null;
            string sql = null;
            // Two fixed field IDs belong to a separate employee table, so both check that table;
            // all other fields check their own table by em_id.
            if (field.ID.ToString().Trim().ToUpper() == "C3DBC58C-2556-44B8-95F1-DF73E96981E1")
            {
                //表示特长取得不就是该表下的字段值而是在他的那个表的ID值
                //特长
                sql = "Select * From HM_EM_Speciality_Employee Where EM_ID = '" + emId.ToString() + "'";
            }
            else if (field.ID.ToString().Trim().ToUpper() == "86A960F9-5C2D-4FE5-B425-F1D0FE54837E")
            {
                //表示表是不同的查询条件是判断他们的外键相同
                //特长日期
                sql = "Select * From HM_EM_Speciality_Employee Where EM_ID = '" + emId.ToString() + "'";
            }
            else
                sql = "Select * From " + field.Table.SysName + " where em_id = '" + emId.ToString() + "'";

            DbUtils.RunSelectCommand(sql, out dt);
            // Any row for the employee counts as existing, and ClearStacks uses this to choose
            // between INSERT and UPDATE.
            if (dt.Rows.Count <= 0)
                return false;
            else
                return true;
        }

        /// <summary>
        ///这个方法主要是用来处理一行有多个字段来自不同的表的情况，有些表还采取表头关系
        ///意思是如果这个表有记录Update否则的话就是Insert，这个方法主要是根据组装成数组结构从而
        ///判定插入更新的处理,这个和以前7.0的方法不同因为此方法是插入个字段，而7.0是先生成一个
        ///SQL是完整的语句，然后在去判断UPDATE、INSERT
        ///param fieldValueList:应该是包含字段的相关信息和数据，来自界面上的信息,emID:员工的ID
        /// </summary>
        public bool IntegrationProcess(ArrayList fieldValueList, Guid emId, IControlUtils iControlUtils)
        {
            // A true result means at least one group failed validation and was not written; false
            // means everything was saved.
            bool return_value = false;
            ArrayList alStack = new ArrayList();
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table currentTable = null;
            TableField field = null;
            string strFieldId = null;
            foreach (FieldValue fieldvalue in fieldValueList)
            {
                field = fieldvalue.Field;
                strFieldId = field.ID.ToString().Trim().ToUpper();
                // Three fixed field IDs are left out of the grouping and handled in the second
                // pass below.
                if (strFieldId == "C3DBC58C-2556-44B8-95F1-DF73E96981E1"
                    || strFieldId == "86A960F9-5C2D-4FE5-B425-F1D0FE54837E"
                    || strFieldId == "BA67FADA-E67A-46AF-9E02-CB5D0CD13281")
                    continue;
                //首先要取得表名，根据表名判断是不是在表头附属表头也对应一个表名
                if (alStack.Count == 0)
                    currentTable = field.Table;//为了确定表名
                else
                {
                    // Grouping follows the list order, not the table: for fields A1, A2, B1, A3,
                    // the group [A1,A2] is written when B1 arrives, [B1] when A3 arrives, and [A3]
                    // after the loop, by which time A's row exists, so it is updated.
                    if (currentTable.ID.Equals(field.Table.ID))
                    {
                        //到这说明他们还是同一个表的字段
                    }
                    else
                    {
                        //不相同的话进行数据验证
                        //特别注意：此时必须把当前表加入数组，这样才能更新我们的当前节点。。。。。。。
                        //比如ORG_Employee_Speciality表因为某条数据不正确，验证提示错误，如果此时不加入
                        //当前的节点则不能进行下面的更新操作，因为数组被清空了，导致界面上的这一行更新的
                        //数据无法在Update了，所有特别要注意这个问题
                        if (!ClearStacks(alStack, emId, iControlUtils, currentTable))
                            return_value = true;
                        // ClearStacks empties the list whether or not it wrote, so the current
                        // table must be reset here for the next group.
                        currentTable = field.Table;
                    }
                }
                alStack.Add(fieldvalue);
            }
            //处理最后的数据，和当前的表名相同
            if (alStack.Count > 0)
            {
                // The final group is never followed by a table change, so it is written here.
                if (!ClearStacks(alStack, emId, iControlUtils, currentTable))
                    return_value = true;
            }
            // The second pass runs only when every group was saved, so a failed group leaves these
            // tables unchanged as well.
            if (!return_value)
            {
                object infoValue = null;
                //处理附属表
                foreach (FieldValue fieldvalue in fieldValueList)
                {
                    field = fieldvalue.Field;
                    strFieldId = field.ID.ToString().Trim().ToUpper();
                    infoValue = fieldvalue.Value;
                    // An empty speciality value skips this block entirely, so an existing
                    // speciality row is not cleared.
                    if (strFieldId == "C3DBC58C-2556-44B8-95F1-DF73E96981E1" && infoValue != null && infoValue.ToString() != string.Empty)
                    {
                        string strSql = string.Empty;
                        //专长附表处理
                        if (!IsExistRecordByField(emId, field))
                        {
                            //当不存在记录的时候处理Insert
                            strSql = @"INSERT INTO HM_EM_Speciality_Employee(EM_ID,SpecialityID,AwardDate)
                                        VALUES('" + emId.ToString() + "',@SpecialityID,null)";
                        }
                        else
                        {
                            //记录存在
                            strSql = "UPDATE HM_EM_Speciality_Employee Set SpecialityID=@SpecialityID WHERE EM_ID = '" + emId.ToString() + "'";
                        }
                        if (strSql != string.Empty)
                            DbUtils.RunCommand(strSql, new IDbDataParameter[] { MakeValueParam("@SpecialityID", infoValue.ToString()) });
                    }
                    else if (strFieldId == "86A960F9-5C2D-4FE5-B425-F1D0FE54837E")
                    {
                        //判断附属表是否有记录，没有的话啥也不做，有的话处理
                        if (IsExistRecordByField(emId, field))
                        {
                            string strSql;
                            if (infoValue != null && infoValue.ToString() != string.Empty)
                            {
                                // The value is parsed and written as yyyy-MM-dd text, so any time
                                // part is dropped; text that does not parse throws.
                                strSql = "UPDATE HM_EM_Speciality_Employee Set AwardDate='" + DateTime.Parse(infoValue.ToString()).ToString("yyyy-MM-dd") + "' WHERE EM_ID = '" + emId.ToString() + "'";
                            }
                            else
                            {
                                strSql = "UPDATE HM_EM_Speciality_Employee Set AwardDate=null WHERE EM_ID = '" + emId.ToString() + "'";                            
                            }
                            DbUtils.RunCommand(strSql);
                        }
                    }
                    else if (strFieldId == "BA67FADA-E67A-46AF-9E02-CB5D0CD13281")
                    {
                        //职位等级连动，员工的等级由等级得来
                        if (infoValue != null && infoValue.ToString() != string.Empty)
                        {
                            string strSql;
                            //判断该等级是否在该员工的级别中
                            strSql = @"SELECT 1 FROM ORG_Position_Employee a 
                                    INNER JOIN ORG_Position ON a.PositionID=ORG_Position.ID 
                                    INNER JOIN Org_JobClass b ON ORG_Position.JobID = b.JobID
                                    WHERE a.EmID='" + emId.ToString() + "'AND  b.ID = @GradeID";
                            DataTable dt;
                            DbUtils.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { MakeValueParam("@GradeID", infoValue.ToString()) });
                            // A grade that matches none of these positions is ignored, and the
                            // stored grade stays unchanged.
                            if (dt.Rows.Count > 0)
                            {
                                strSql = "UPDATE HM_EM_WorkInfo SET GradeID = @GradeID WHERE EM_ID ='" + emId.ToString() + "'";
                                DbUtils.RunCommand(strSql, new IDbDataParameter[] { MakeValueParam("@GradeID", infoValue.ToString()) });
                            }
                        }
                        else
                        {
                            string strSql;
                            // An empty grade clears the stored grade without any check.
                            strSql = "UPDATE HM_EM_WorkInfo SET GradeID = null WHERE EM_ID ='" + emId.ToString() + "'";
                            DbUtils.RunCommand(strSql);
                        }
                    }
                }
            }
            return return_value;
        }

        /// <summary>
        /// 插入方法，就为栈中的所有字段插入到数据库或者UPDATE
        /// </summary>
        /// <param name="stacks"></param>
		private bool ClearStacks(ArrayList stacks, Guid emId, IControlUtils iControlUtils, Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table currentTable)
		{
			bool bIsValid = true;
            //首先验证必填字段
            bool bRecovery = false;
            // The loop stops at the first non-nullable field whose value is null or empty text.
            foreach (FieldValue fieldvalue in stacks)
            {
                if (!fieldvalue.Field.AllowNull)
                {
                    if (fieldvalue.Value == null || fieldvalue.Value.ToString() == string.Empty)
                    {
                        bRecovery = true;
                        break;
                    }
                }
            }
            // Runs even when the required check has already failed, so the caller's validation
            // sees every group.
            if (!iControlUtils.IsValidValue(stacks, emId))
			{
				bIsValid = false;
			}
			if (!bIsValid || bRecovery)
			{
				// A failed group is discarded unwritten; IntegrationProcess relies on this empty
				// list to start the next group.
				stacks.Clear();
			}
			else
			{
                //先判断是Insert还是Update
                string sql = "";
                string values = "";
                TableField field;
                SqlDbType fieldType;
                ArrayList sqlParams = new ArrayList();
                string paramName;


                // The first field's table decides insert or update; the callers only pass
                // non-empty groups from a single table.
                field = ((FieldValue)stacks[0]).Field;
                if (!IsExistRecordByField(emId, field))
                {
                    //Insert
                    sql = "ID,EM_ID";
                    // A new row gets a fresh GUID for ID and the employee's ID before the group's
                    // own columns are added.
                    values = "'" + Guid.NewGuid().ToString() + "','" + emId.ToString() + "'";
                    foreach (FieldValue fieldvalue in stacks)
                    {
                        field = fieldvalue.Field;
                        fieldType = field.DataType;

                        sql += ",[" + field.SysName + "]";

                        if (fieldvalue.Value == null)
                        {

                            values += ",NULL";
                        }
                        else if (fieldvalue.Value == DBNull.Value)
                        {
                            values += ",NULL";
                        }
                        else if (fieldType == SqlDbType.BigInt ||
                            fieldType == SqlDbType.Binary ||
                            fieldType == SqlDbType.Bit ||
                            fieldType == SqlDbType.Decimal ||
                            fieldType == SqlDbType.Float ||
                            fieldType == SqlDbType.Int ||
                            fieldType == SqlDbType.SmallInt ||
                            fieldType == SqlDbType.TinyInt)
                        {
                            if (fieldvalue.Value is bool)
                            {
                                if ((bool)fieldvalue.Value)
                                {
                                    values += ",1";
                                }
                                else
                                {
                                    values += ",0";
                                }
                            }
                            else
                            {
                                // Parameters are numbered by how many exist so far: Int 5, Bit
                                // true, NVarChar "x" give values "...,@P0,1,@P1".
                                paramName = "@P" + sqlParams.Count.ToString();
                                values += "," + paramName;
                                sqlParams.Add(MakeValueParam(paramName, fieldvalue.Value));
                            }
                        }
                        else if (fieldType == SqlDbType.DateTime)
                        {
                            paramName = "@P" + sqlParams.Count.ToString();
                            values += "," + paramName;
                            // DateTime values are truncated to the date; SmallDateTime falls to
                            // the last branch and goes as text.
                            sqlParams.Add(MakeValueParam(paramName, DateTime.Parse(fieldvalue.Value.ToString()).Date));
                        }
                        else if (fieldType == SqlDbType.UniqueIdentifier) 
                        {
                            // Empty GUID text becomes NULL instead of a parameter that would fail
                            // conversion.
                            if (fieldvalue.Value.ToString() == string.Empty)
                            {
                                values += ",NULL";
                            }
                            else
                            {
                                paramName = "@P" + sqlParams.Count.ToString();
                                values += "," + paramName;
                                sqlParams.Add(MakeValueParam(paramName, fieldvalue.Value.ToString()));
                            }
                        }
                        else
                        {
                            paramName = "@P" + sqlParams.Count.ToString();
                            values += "," + paramName;
                            sqlParams.Add(MakeValueParam(paramName, fieldvalue.Value.ToString()));
                        }
                    }
                    sql = "Insert Into " + currentTable.SysName + "(" + sql + ") Values(" + values + ")";
                }
                else
                {
                    //Update
                    string strSet = "";
                    foreach (FieldValue fieldvalue in stacks)
                    {
                        field = fieldvalue.Field;
                        fieldType = field.DataType;

                        strSet += "[" + field.SysName + "]=";
                        if (fieldvalue.Value == null)
                        {
                            strSet += "NULL,";
                        }
                        else if (fieldvalue.Value == DBNull.Value)
                        {
                            strSet += "NULL,";
                        }
                        else if (fieldType == SqlDbType.BigInt
                            || fieldType == SqlDbType.Binary
                            || fieldType == SqlDbType.Bit
                            || fieldType == SqlDbType.Decimal
                            || fieldType == SqlDbType.Float
                            || fieldType == SqlDbType.Int
                            || fieldType == SqlDbType.SmallInt
                            || fieldType == SqlDbType.TinyInt)
                        {
                            if (fieldvalue.Value is bool)
                            {
                                if ((bool)fieldvalue.Value)
                                {
                                    strSet += "1,";
                                }
                                else
                                {
                                    strSet += "0,";
                                }
                            }
                            else
                            {
                                paramName = "@P" + sqlParams.Count.ToString();
                                strSet += paramName + ",";
                                sqlParams.Add(MakeValueParam(paramName, fieldvalue.Value));
                            }
                        }
                        else if (fieldType == SqlDbType.DateTime)
                        {
                            paramName = "@P" + sqlParams.Count.ToString();
                            strSet += paramName + ",";
                            sqlParams.Add(MakeValueParam(paramName, DateTime.Parse(fieldvalue.Value.ToString()).Date));
                        }
                        else if (fieldType == SqlDbType.UniqueIdentifier) 
                        {
                            if (fieldvalue.Value.ToString() == string.Empty)
                            {
                                strSet += "NULL,";
                            }
                            else
                            {
                                paramName = "@P" + sqlParams.Count.ToString();
                                strSet += paramName + ",";
                                sqlParams.Add(MakeValueParam(paramName, fieldvalue.Value.ToString()));
                            }
                        }
                        else
                        {
                            paramName = "@P" + sqlParams.Count.ToString();
                            strSet += paramName + ",";
                            sqlParams.Add(MakeValueParam(paramName, fieldvalue.Value.ToString()));
                        }
                    }
                    // Every assignment ends with a comma, so the last one is cut:
                    // "[A]=@P0,[B]=NULL," becomes "[A]=@P0,[B]=NULL".
                    strSet = strSet.Remove(strSet.Length - 1, 1);

                    // Updates every row of the table with this EM_ID; the table name here is not
                    // bracketed.
                    sql = "Update " + currentTable.SysName + " Set " + strSet + " Where EM_ID = '" + emId.ToString() + "'";
                }
                DbUtils.RunCommand(sql, (IDbDataParameter[])sqlParams.ToArray(typeof(IDbDataParameter)));
                //处理合同
                if (currentTable.ID == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
                {
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(emId);

                    string strProc = "SP_HR_InPositionhistoryInfo";

                    IDbDataParameter[] ProcParams =
							new IDbDataParameter[] 
							{
                                DbUtils.MakeInt32InParam("@OptType", 12),
								DbUtils.MakeGuidInParam("@EmpID", emId),
								DbUtils.MakeDateTimeInParam("@AppDate", DateTime.MinValue),
								DbUtils.MakeGuidInParam("@EnterType",Guid.Empty)
							};

                    DbUtils.RunStoredProcedure(strProc, ProcParams);
                    //更新人员的职位对应的类型
                    foreach (FieldValue fieldvalue in stacks)
                    {
                        if (fieldvalue.Field.SysName == "Type_")
                        {
                            string type = fieldvalue.Value.ToString();
                            // The "Type_" value must parse as Int16, or this throws after the row
                            // has already been written.
                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.UpdatePositionSettingByEmpType(emId, Int16.Parse(type));
                        }
                    }                   
                }
                // The list is emptied on success too, so the caller can start the next group in
                // the same list.
                stacks.Clear();
			}
        	// A group dropped for a missing required value is a failure too, so the caller reports it.
        	return bIsValid && !bRecovery;
		}
	}
}
