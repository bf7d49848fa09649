/*
 * Renders an editable grid of child-table records that belong to one employee, organizational unit
 * or position, and writes the user's edits back through TableFactory. CreateChildControls first
 * reads the table and owner IDs from the request, letting non-empty ViewState values override
 * them. It then resolves the owner's key column and input field category, and builds a header row,
 * one row per stored record and, if asked, one blank row for insertion. For each field it chooses
 * a list, F7 lookup, date picker, checkbox or validated text box. Every input gets an ID of the
 * form "<fieldID>&<rowNum>" (with an hdDate_ or hdF7Return_ prefix for dates and F7 fields), which
 * GetValue later uses to find it again. ModifySelected and DeleteSelected walk the checked rows
 * and call Save or DropTableRow, relying on the fields, datatable, keyItemName and itemType state
 * that CreateChildControls left in the same request.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data ;
using System.Data.SqlClient ;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common ;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using TableRow = System.Web.UI.WebControls.TableRow;
using Table = System.Web.UI.WebControls.Table;
namespace Kingdee.ERP.HRMS.WebControls
{
	/// <summary>
	///		多行录入控件：按员工、组织单元或职位显示并编辑子表数据。
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:OrganizationalMultiInputControl runat=server></{0}:OrganizationalMultiInputControl>")]
	public class OrganizationalMultiInputControl : System.Web.UI.Control, IPostBackDataHandler, IPostBackEventHandler , System.Web.UI.INamingContainer
	{
		/// <summary>
		/// Appended to "startTime " when the data rows are selected for display, so records come
		/// out newest first unless btn_onclick has switched this to "asc" before the rows are
		/// built.
		/// </summary>
		string sort = "desc";//排序
		/// <summary>
		/// Serves only as the fallback F7 type in BuildF7 when a field's FF7Parameter cannot be
		/// split into three parts. It is never reassigned in this class, so that fallback is always
		/// the empty string.
		/// </summary>
		string type = string.Empty;
		/// <summary>
		/// Returns the inner table created in OnInit, or null when OnInit has not run yet.
		/// </summary>
		public System.Web.UI.WebControls.Table TbInfo
		{
			get{return tbInfo;}
		}
		public void btn_onclick(object sender, EventArgs e)
		{
			sort = "asc";
		}
		#region Private Variables

		/// <summary>
		/// The single child control. Row 0 is the header and each later row is a record whose ID is
		/// the record's GUID and whose first cell holds a selection checkbox; ModifySelected and
		/// DeleteSelected depend on exactly that layout.
		/// </summary>
		private System.Web.UI.WebControls.Table tbInfo ;
		/// <summary>
		/// True when a blank insert row is appended. It comes from the "creatRow" request parameter
		/// or the CreatRows ViewState flag, and it also switches Save from update mode to insert
		/// mode.
		/// </summary>
		private bool creatRow ;
		/// <summary>
		/// When true, the column list is narrowed through the session-wide FilterFieldCollection
		/// after it is loaded.
		/// </summary>
		private bool isFromFilter ;
		/// <summary>
		/// Regenerated every time CreatNewRow builds the blank row, and passed to Save as the ID of
		/// the record to insert, so it only matches the row built in the same request.
		/// </summary>
		private Guid newRowID;
		/// <summary>
		/// ID of the column that links child records to their owner, resolved by GetFieldID and
		/// used as the filter column when the records are queried.
		/// </summary>
		private Guid fieldID;
		/// <summary>
		/// The owner's own ID. Update, insert and delete calls receive it together with keyItemName
		/// so that they stay scoped to that owner.
		/// </summary>
		private Guid keyItemID;
		private Guid fieldcategoryID;
		private Guid viewcategoryID;
		/// <summary>
		/// 修改过的表id
		/// </summary>
		private Guid tableid;
		/// <summary>
		/// 员工id
		/// </summary>
		private Guid emid;
		/// <summary>
		/// 组织单元id
		/// </summary>
		private Guid unitid;
		/// <summary>
		/// 职位id
		/// </summary>
		private Guid positionid;

        /// <summary>
        /// These fixed IDs pick the view and input field categories for each owner type in
        /// GetViewcategoryID and GetFieldcategoryID; the code gives them no other meaning.
        /// </summary>
        private readonly Guid unitViewId = new Guid("DCB51886-4057-4FF9-9E14-927FACD57ABD");
        private readonly Guid unitInputId = new Guid("21315438-0125-4BC9-86B5-0CB77BC0385F");
        private readonly Guid PositionViewId = new Guid("398583E1-C162-4332-B318-811D61C41917");
        private readonly Guid PositionInputId = new Guid("4FE4242C-8A4E-4AFF-9473-5A0A9B182F3F");
        private readonly Guid EmployeeInputId = new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA");
        private readonly Guid EmployeeViewId =new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}");

		/// <summary>
		/// Counts the rows added after the header, including the blank row. ModifySelected passes
		/// it to Save as the blank row's row number, which only works because CreatNewRow numbers
		/// that row the same way.
		/// </summary>
		protected int rowCount ;
		/// <summary>
		/// SysName of the owner key column found by GetFieldID. That column is never rendered as an
		/// input, and the same name is handed to the save and delete calls as the owner column.
		/// </summary>
		protected string keyItemName ;
		protected int itemType ; //ItemType=1,Employee; ItemType=2,Unit; ItemType=3,Position;
		/// <summary>
		/// The owner ID boxed as an object. It stays null when no owner ID was supplied, in which
		/// case an empty DataTable is displayed instead of querying.
		/// </summary>
		protected object fieldvalue ;
		/// <summary>
		/// Stored child records for the owner. Save uses its row count to decide whether an update
		/// or an insert is needed.
		/// </summary>
		protected DataTable datatable ;
		/// <summary>
		/// Field metadata as rendered by CreateChildControls. Save removes the key and ID rows from
		/// this very table, so the metadata changes after the first save in a request.
		/// </summary>
		protected DataTable fields ;

		/// <summary>
		/// Client script that keeps exactly one checked box in the default-singleton column.
		/// Checking a box clears the same column in every other data row, with the loop starting at
		/// 1 to skip the header. Clearing the last checked box re-checks it and shows an alert. The
		/// column is located through the clicked box's parent cell index, so every row must have
		/// the same cell layout. The table is looked up by the part of the passed ID before the
		/// first underscore, and a box's element ID is that part plus "_" plus the item ID.
		/// </summary>
		private string functionFrame=
			@"		
		function SetDefaultSingletonValue(tableid,itemid)
		{
            var tableid = tableid.split('_')[0];
            var table = document.all(tableid);
            var id = tableid + '_' + itemid
            var item = document.all(id);
            var itemValue = item.checked;
			var td =  item.parentNode ;
            var cellIndex = td.cellIndex

            if(itemValue)
            {
                for(var i=1;i<table.rows.length;i++)
			    {
				    var tr = table.rows[i];	
    				if(tr.cells[cellIndex].childNodes[0].id != id)
                    {
					    tr.cells[cellIndex].childNodes[0].checked = false;
                    }
                }
            }
            else
            {
                var defaultSingletonValueSetted = false;
			    for(var i=1;i<table.rows.length;i++)
			    {
				    var tr =table.rows[i];	    				
					if(tr.cells[cellIndex].childNodes[0].checked)
					{
                        defaultSingletonValueSetted = true;
                        break;
                    }                     				     
                }
                
                if(!defaultSingletonValueSetted)
                {
                    item.checked = true;
                    alert('Must select one!');
                }
                
            }
		}		";
		#endregion

		#region Public Property
		/// <summary>
		/// 获取客户端表格的ID
		/// </summary>
		public string MultiTableClientID
		{
			// Returns the literal text "Null" rather than a null reference when the table has not
			// been created, so callers that splice the value into script always receive a string.
			get
			{
				if (tbInfo!= null)
				{
					return tbInfo.ClientID;
				}
				else
				{
					return "Null";
				}
			}
		}
		/// <summary>
		/// 修改过的表id
		/// </summary>
		public Guid TableID
		{
			get
			{
				// The Guid is stored in ViewState and read back through its string form. A missing
				// entry reads as Guid.Empty, which CreateChildControls treats as "not set" and so
				// keeps the request value instead. EmployeeID, UnitID and PositionID below follow
				// the same rule.
				if (ViewState["tableID"] != null)
				{
					return new Guid(ViewState["tableID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				ViewState["tableID"] = value;
			}
		}
		/// <summary>
		/// 员工id
		/// </summary>
		public Guid EmployeeID
		{
			get
			{
				if (ViewState["EmployeeID"] != null)
				{
					return new Guid(ViewState["EmployeeID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				ViewState["EmployeeID"] = value;
			}
		}

		/// <summary>
		/// 组织单元id
		/// </summary>
		public Guid UnitID
		{
			get
			{
				if (ViewState["UnitID"] != null)
				{
					return new Guid(ViewState["UnitID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				ViewState["UnitID"] = value;
			}
		}
		/// <summary>
		/// 职位id
		/// </summary>
		public Guid PositionID
		{
			get
			{
				if (ViewState["PositionID"] != null)
				{
					return new Guid(ViewState["PositionID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				ViewState["PositionID"] = value;
			}
		}

        public string F7Type
        {
            get
            {
                if (ViewState["F7Type"] != null)
                {
                    return ViewState["F7Type"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["F7Type"] = value;
            }
        }
        /// <summary>
        /// Inserted into every generated F7 search script as the range argument of GeneralSearch.
        /// </summary>
        public string F7Range
        {
            get
            {
                if (ViewState["F7Range"] != null)
                {
                    return ViewState["F7Range"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["F7Range"] = value;
            }
        }
        /// <summary>
        /// Fallback F7 parameter for fields whose FF7Parameter does not split into three
        /// "~"-separated parts. F7ShowText below is the matching fallback for the show field.
        /// </summary>
        public string F7Parameter
        {
            get
            {
                if (ViewState["F7Parameter"] != null)
                {
                    return ViewState["F7Parameter"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["F7Parameter"] = value;
            }
        }
        public string F7ParShowText
        {
            get
            {
                if (ViewState["F7ParShowText"] != null)
                {
                    return ViewState["F7ParShowText"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["F7ParShowText"] = value;
            }
        }
        public string F7ShowText
        {
            get
            {
                if (ViewState["F7ShowText"] != null)
                {
                    return ViewState["F7ShowText"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["F7ShowText"] = value;
            }
        }
        public string F7InputHiddenValue
        {
            get
            {
                if (ViewState["F7InputHiddenValue"] != null)
                {
                    return ViewState["F7InputHiddenValue"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["F7InputHiddenValue"] = value;
            }
        }
        /// <summary>
        /// BuildF7 overwrites this flag for every F7 cell it builds, so after rendering it only
        /// reflects the last F7 field processed and is not a page-wide setting.
        /// </summary>
        public bool F7ReadOnly
        {
            get
            {
                if (ViewState["F7ReadOnly"] != null)
                {
                    return bool.Parse(ViewState["F7ReadOnly"].ToString());
                }
                else
                {
                    return false;
                }
            }
            set
            {
                ViewState["F7ReadOnly"] = value;
            }
        }

		/// <summary>
		/// 新建数据行
		/// </summary>
		public bool CreatRows
		{
			// When true, this ViewState flag forces creatRow on even if the request parameter is
			// absent. ModifySelected resets it to false after inserting the blank row, so from
			// then on only the request parameter can turn insert mode on again.
			get
			{
				if (ViewState["CreatRows"] != null)
				{
					return bool.Parse(ViewState["CreatRows"].ToString());
				}
				else
				{
					return false;
				}
			}
			set
			{
				ViewState["CreatRows"] = value;
			}
		}
		/// <summary>
		/// 列出所有项
		/// </summary>
		public bool MultiFields
		{
			// When true, it forces isFromFilter on, which narrows the columns through
			// FilterFieldCollection.
			get
			{
				if (ViewState["MultiFields"] != null)
				{
					return bool.Parse(ViewState["MultiFields"].ToString());
				}
				else
				{
					return false;
				}
			}
			set
			{
				ViewState["MultiFields"] = value;
			}
		}
		/// <summary>
		/// 表列筛选器
		/// </summary>
		public TableFieldCollection FilterFieldCollection
		{
			get
			{
				// Stored in Session under a fixed key, so every instance of this control in the
				// same user session reads and writes the same collection.
				if (System.Web.HttpContext.Current.Session["MultiFieldCollection"] != null)
				{
					return (TableFieldCollection)System.Web.HttpContext.Current.Session["MultiFieldCollection"];
				}
				else
				{
					return null;
				}
			}
			set
			{
				System.Web.HttpContext.Current.Session["MultiFieldCollection"] = value;
			}
		}

		/// <summary>
		/// 条件SQL
		/// </summary>
		public string ConditionSQL
		{
			get
			{
				// An empty string and a missing entry both read as empty. The condition is only
				// used when SourceFrom is "INEMPLOYEEBATCH"; otherwise it is ignored.
				if (ViewState["ConditionSQL"] != null && ViewState["ConditionSQL"].ToString() != string.Empty)
				{
					return ViewState["ConditionSQL"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
				ViewState["ConditionSQL"] = value;
			}
		}
		/// <summary>
		/// 数据源表
		/// </summary>
		public string SourceFrom
		{
			get
			{
				if (ViewState["SourceFrom"] != null && ViewState["SourceFrom"].ToString() != string.Empty)
				{
					return ViewState["SourceFrom"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
				ViewState["SourceFrom"] = value;
			}
		}

		#endregion
		#region Public Method
		/// <summary>
		/// 注册客户端脚本
		/// </summary>
		public void RegisterCustomerJs()
		{
			// Builds one script element that references the external control script and also
			// carries the inline SetDefaultSingletonValue function.
			string js = "<script language=JavaScript src='../js/OrganizationalMultiInputControl.js'>";
			js += this.functionFrame;
			js += "</script>";

			// The key is the fixed string "Startup", so when several instances sit on one page
			// only the first one registers anything.
			if(!Page.IsStartupScriptRegistered("Startup"))
				//脚本在页面中只产生一次
				Page.RegisterStartupScript("Startup",js);
		}

		/// <summary>
		/// The table is created here rather than in CreateChildControls, so TbInfo and
		/// MultiTableClientID have a target early in the page life cycle and the table is always
		/// the first child control.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			tbInfo = new Table() ;
			Controls.Add(tbInfo);
		}

		/// <summary>
		/// 构建用户多行录入界面
		/// </summary>
		protected override void CreateChildControls()
		{	
			// Registering the script here means it is emitted whenever the grid is built,
			// including builds that end early for lack of a table ID.
			RegisterCustomerJs();
			// Reset because every build adds the rows again from scratch.
			rowCount = 0 ;

			// border reset
			tbInfo.CssClass="solidborder datalist" ;
			tbInfo.GridLines = System.Web.UI.WebControls.GridLines.Both ;
			tbInfo.BorderColor = Color.FromName("#9e9e9e") ;

			// local vars
			TableRow row ;
			TableCell cell ;
			CheckBox checkbox ;
			DataRow dr ;

			TableFactory tablefactory = new TableFactory() ;
			int rowNum ;

			//对象参数
			if(Page.Request.Params["TableID"] != null && Page.Request.Params["TableID"].ToString() != string.Empty)
			{
				// Each request value is parsed only when it is present and non-empty. A malformed
				// GUID or boolean text makes the Guid constructor or bool.Parse throw, and the
				// build stops there.
				tableid = new Guid(Page.Request.Params["TableID"]) ;
			}
			if(Page.Request.Params["EmployeeID"] != null && Page.Request.Params["EmployeeID"].ToString() != string.Empty)
			{
				emid = new Guid(Page.Request.Params["EmployeeID"]) ;
			}
			if(Page.Request.Params["UnitID"] != null && Page.Request.Params["UnitID"].ToString() != string.Empty)
			{
				unitid = new Guid(Page.Request.Params["UnitID"]) ;
			}
			if(Page.Request.Params["PositionID"] != null && Page.Request.Params["PositionID"].ToString() != string.Empty)
			{
				positionid = new Guid(Page.Request.Params["PositionID"]) ;
			}
			if(Page.Request.Params["creatRow"] != null && Page.Request.Params["creatRow"].ToString() != string.Empty)
			{
				creatRow = bool.Parse(Page.Request.Params["creatRow"]) ;
			}
			if(Page.Request.Params["MultiFields"] != null && Page.Request.Params["MultiFields"].ToString() != string.Empty)
			{
				isFromFilter = bool.Parse(Page.Request.Params["MultiFields"]) ;
			}

			// over write
			if (TableID != Guid.Empty) tableid = TableID ;
			if (EmployeeID != Guid.Empty) emid = EmployeeID ;
			if (UnitID != Guid.Empty) unitid = UnitID ;
			if (PositionID != Guid.Empty) positionid = PositionID ;
			if (CreatRows) creatRow = CreatRows ;
			if (MultiFields) isFromFilter = MultiFields ;
			#region 获取keyItemID、fieldID
			// Without a table ID nothing is built, not even the header row, so the table stays
			// empty. Save also returns at once in that case.
			if(tableid == Guid.Empty)
			{
				return ;
			}
			// The three checks run in order and each later match overwrites the earlier one. If
			// more than one ID is supplied, position wins over unit and unit wins over employee.
			// If none is supplied, itemType stays 0 and fieldvalue stays null.
			if(emid != Guid.Empty)
			{
				keyItemID = emid ;
				itemType = 1 ;
				fieldvalue = emid ;
			}
			if(unitid != Guid.Empty)
			{
				keyItemID = unitid ;
				itemType = 2 ;
				fieldvalue = unitid ;
			}
			if(positionid != Guid.Empty)
			{
				keyItemID = positionid ;
				itemType =3 ;
				fieldvalue = positionid ;
			}
			// GetFieldID must run first because it also sets keyItemName, which the header and row
			// loops use to skip the key column. GetFieldcategoryID reads the itemType field, so it
			// must run after itemType has been set above. With itemType 0, GetFieldID matches no
			// case and returns Guid.Empty.
			fieldID = GetFieldID(itemType) ;
			GetViewcategoryID(itemType) ;
			GetFieldcategoryID(itemType) ;
			#endregion

			bool displayAll = false ;
			// DisplayAll is compared case-insensitively through bool.Parse. For example "True"
			// gives true, while text that does not parse, such as "yes", falls back to false
			// instead of failing the page.
			string qs = Page.Request.QueryString["DisplayAll"] ;
			if(qs != null)
			{
				try
				{
					displayAll = bool.Parse(qs.ToLower()) ;
					
				}
				catch
				{
					displayAll = false ;
				}
			}
			bool displayData = true;

			#region 构建Table的标题行
			row = new TableRow() ;
			row.CssClass = "DataListTitle" ;
			row.Height = new Unit("38px") ;

			if(displayData)
			{
				cell = new TableCell() ;
				cell.Attributes.Add("nowrap","") ;
				cell.BorderWidth = new Unit("1px");
				cell.Text = HRResource.GetResource("选择","009008048770");
				row.Cells.Add(cell) ;
			}

			// 序号
			cell = new TableCell() ;
			cell.Attributes.Add("nowrap","") ;
			cell.BorderWidth = new Unit("1px");
			cell.Text = HRResource.GetResource("序号","009008048771");
			row.Cells.Add(cell) ;
			
			// fields
			DataTable fields;
			// Normally only fields in the input category are listed; DisplayAll lists every field
			// of the table. The optional filter is applied afterwards to whichever list was
			// chosen.
			if(!displayAll)
			{
				fields = tablefactory.GetFieldsByCategory(tableid,fieldcategoryID);
			}
			else
			{
				fields = tablefactory.GetFields(tableid);
			}
			if(isFromFilter)
			{
				fields = tablefactory.GetFieldsFromFieldCollection(fields,FilterFieldCollection) ;
			}

			this.fields = fields ;
			// The count covers every metadata row, including the ID and key columns that are never
			// rendered, so it can be larger than the number of visible columns.
			tbInfo.Attributes.Add("fieldsCount",fields.Rows.Count.ToString()) ; // for sort
			bool hasShowFields = false ;
			for(int i = 0 ; i < fields.Rows.Count ; i ++)
			{
				// The ID column and the owner key column never get a header cell, and the data
				// loops skip them in the same way.
				if(! fields.Rows[i]["SysName"].ToString().Equals("ID"))
				{
					if(fields.Rows[i]["SysName"].ToString().Equals(keyItemName)) continue ;
					bool isShowField ;
					//条件判断
					if(
						displayAll ||
						(fields.Rows[i]["IsLocked"] != null && fields.Rows[i]["IsLocked"].ToString() != string.Empty && bool.Parse(fields.Rows[i]["IsLocked"].ToString()) == false)
						&&( fields.Rows[i]["CategoryID"] != null && fields.Rows[i]["CategoryID"].ToString() != string.Empty && fields.Rows[i]["CategoryID"].ToString().Equals(fieldcategoryID.ToString()))
						)
					{
						isShowField = true ;
					}
					else
					{
						isShowField = false ;
					}
					// 表头添加字段列名
					if(isShowField)
					{
						cell = new TableCell() ;
						cell.Attributes.Add("nowrap","") ;
						cell.BorderWidth = new Unit("1px");
						// The header cell's ID is the field ID plus "_head", which keeps it
						// distinct from the "&rowNum" IDs used by the input controls.
						cell.ID = fields.Rows[i]["ID"].ToString()+"_head";
						cell.Text = fields.Rows[i]["Name"].ToString()  ;
						row.Cells.Add(cell);
						hasShowFields = true ;
					}
				}
			}
			
			tbInfo.Rows.Add(row);
			// When no column qualifies, only the header is kept and neither data rows nor the
			// blank row are built.
			if(!hasShowFields) return ;
			#endregion

			#region 获取数据集table
			// get all row of data
			
			if(fieldvalue != null)
			{
				// The batch query with ConditionSQL applies only when SourceFrom names the
				// employee batch source, compared after trimming and upper-casing. Every other
				// case loads all of the owner's records by the key column.
				if(ConditionSQL != string.Empty)
				{
					switch(SourceFrom.ToUpper().Trim())
					{
						case "INEMPLOYEEBATCH":
							datatable = tablefactory.GetTableDataInEmployeeBatch(tableid,fieldID,fieldvalue,ConditionSQL) ;

							break;
						default:
							datatable = tablefactory.GetTableData(tableid,fieldID,fieldvalue) ;
							break ;
					}
				}
				else
				{
					datatable = tablefactory.GetTableData(tableid,fieldID,fieldvalue) ;
				}
			}
			else
			{
				datatable = new DataTable() ;
			}

			DataRow[] drs ;
			try
			{
				// When the data has no startTime column, Select throws, and the catch falls back
				// to the rows in their stored order. For example, with sort "desc" the sort text
				// is "startTime desc".
				drs = datatable.Select("","startTime " + sort);
			}
			catch
			{
				drs = datatable.Select() ;
			}

			// Create all data row
			for(rowNum = 0 ; rowNum < drs.Length ; rowNum ++)
			{
				dr = drs[rowNum] ;

				row = new TableRow() ;
				row.Height = new Unit("19px") ;
				row.BorderColor = Color.FromName("#bfbfbf") ;
				// The row ID is the record's GUID. ModifySelected and DeleteSelected parse it back
				// with new Guid, so the ID column must hold GUID values.
				row.ID = dr["ID"].ToString() ;
				row.Attributes.Add("itemID",dr["ID"].ToString()) ;
				if(displayData)
				{
					cell = new TableCell() ;
					cell.Attributes.Add("nowrap","") ;
					cell.BorderWidth = new Unit("1px");
					checkbox = new CheckBox() ;
					// Every record row starts checked, so ModifySelected saves all rows unless the
					// user clears some boxes.
					checkbox.Checked = true ;
					cell.Controls.Add(checkbox) ;
					row.Cells.Add(cell) ;
				}

				// 序号
				cell = new TableCell() ;
				cell.Attributes.Add("nowrap","") ;
				cell.BorderWidth = new Unit("1px");
				// The visible number is 1-based, while rowNum in control IDs is 0-based. For
				// example, the third record shows "3" and its inputs end in "&2".
				cell.Text = (rowNum + 1).ToString();
				row.Cells.Add(cell) ;

				// 循环显示每个字段
				for (int i = 0 ; i < fields.Rows.Count ; i ++)
				{
					string inputName = fields.Rows[i]["SysName"].ToString() ;
					// The field ID is parsed before the key and ID columns are skipped, so every
					// metadata row must hold a GUID in its ID column.
					Guid fieldItemident = new Guid(fields.Rows[i]["ID"].ToString());

					if (inputName.Equals(keyItemName) || inputName.Equals("ID"))
					{
					}
					else
					{
						if(displayAll ||
							(
							fields.Rows[i]["IsLocked"] != null &&
							fields.Rows[i]["IsLocked"].ToString() != string.Empty &&
							bool.Parse(fields.Rows[i]["IsLocked"].ToString()) == false &&
							fields.Rows[i]["CategoryID"] != null && fields.Rows[i]["CategoryID"].ToString() != string.Empty &&  fields.Rows[i]["CategoryID"].ToString().Equals(fieldcategoryID.ToString()))
							)
						{
							// In DisplayAll mode this stays false and the check below lets
							// DisplayAll through on its own. In normal mode every column reaching
							// this point already matched the input category, so it becomes true.
							bool isEditableField = false ;
							if(!displayAll && fields.Rows[i]["CategoryID"].ToString()==fieldcategoryID.ToString())
							{
								isEditableField = true ;
							}
							
							// A field is writable when IsLocked parses to false. A locked field
							// stays read-only unless its ID is one of the two listed below, and a
							// missing IsLocked value also leaves the field read-only.
							bool isReadOnly = true ;
							if(fields.Rows[i]["IsLocked"] != null && fields.Rows[i]["IsLocked"].ToString() != string.Empty)
							{
								if(bool.Parse(fields.Rows[i]["IsLocked"].ToString()) == false)
								{
									isReadOnly = false ;
								}
								else
								{
									if(fieldItemident.ToString().ToUpper() == "4AC748D1-D2DB-4F02-A5C1-02536A964F23" || 
										fieldItemident.ToString().ToUpper() == "D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C"
										)//EMID和EM_ID字段
									{
										isReadOnly = false ;
									}
								}
							}

							if(displayAll || isEditableField)
							{
								if(!isReadOnly)
								{
									// Editors are chosen in a fixed order: a default-singleton
									// checkbox first, then reference fields (F7 or list), then
									// datetime pickers, and finally the generic control. Each
									// branch adds its own cell and moves on to the next field.
									if (fields.Rows[i]["SysName"].ToString().ToLower().Equals("isdefaultsingletonvalue"))
									{
										cell = new TableCell() ;
										cell.Attributes.Add("nowrap","") ;
										cell.BorderWidth = new Unit("1px");
										Control unicontrol = BuildUnicodeControl(fields.Rows[i],dr[inputName],rowNum) ;
										cell.Controls.Add(unicontrol);
										row.Cells.Add(cell);

										continue ;
									}
									if (fields.Rows[i]["RefFieldID"] != null && fields.Rows[i]["RefFieldID"].ToString() != string.Empty)
									{
										cell = new TableCell() ;
										cell.Attributes.Add("nowrap","") ;
										cell.BorderWidth = new Unit("1px");
										if (fields.Rows[i]["inputtype"].ToString().ToLower() == "f7")
										{
											// When FF7NameFieldID names another column, that
											// column of the same record supplies the F7 text box's
											// initial text. If the name lookup returns an empty
											// string, the text stays empty.
											object f7InputHiddenValue = string.Empty;
											if (fields.Rows[i]["FF7NameFieldID"] != null && fields.Rows[i]["FF7NameFieldID"] != System.DBNull.Value && fields.Rows[i]["FF7NameFieldID"].ToString() != string.Empty)
											{
												TableFactory tb = new TableFactory();
												string ff7nameFieldName = tb.GetFieldName(new Guid(fields.Rows[i]["FF7NameFieldID"].ToString()));
												if (ff7nameFieldName != string.Empty)
												{
													f7InputHiddenValue = dr[ff7nameFieldName];
												}
											}
											// BuildF7 returns its own finished cell, which
											// replaces the cell created just above. The field's
											// position i is passed as the column number used in
											// the script function name.
											cell = BuildF7(fields.Rows[i],dr[inputName],f7InputHiddenValue,rowNum,i) ;
										}
										else
										{
											Control refcontrol = BuildRefFieldControl(fields.Rows[i],dr[inputName],rowNum) ;
											cell.Controls.Add(refcontrol) ;
										}
										row.Cells.Add(cell) ;
										continue ;
									}
									// Only a DataType of exactly "datetime" (case-insensitive)
									// gets a date picker. A smalldatetime field goes on to
									// BuildFieldControl and becomes a text box with the date CSS
									// class.
									if(string.Compare(fields.Rows[i]["DataType"].ToString(),"datetime",true) == 0)
									{
										cell = BuildDatePicker(fields.Rows[i],dr[inputName],rowNum);
										row.Cells.Add(cell);
										continue ;
									}

									// 每行每列的的编辑控件
									cell = new TableCell() ;
									cell.Attributes.Add("nowrap","") ;
									cell.BorderWidth = new Unit("1px");
									Control control = BuildFieldControl(fields.Rows[i],dr[inputName],rowNum) ;
									cell.Controls.Add(control) ;
									// Validators are attached only to text inputs; lists and
									// checkboxes get none.
									if(control is TextBox)
									{
										// build validate control
										Control valcontrol = BuildValidateControl(fields.Rows[i],control) ;
										cell.Controls.Add(valcontrol) ;
									}
									row.Cells.Add(cell);
									continue ;
								}
							}
			

							// 只读显示
							if(fields.Rows[i]["RefFieldID"] != null && fields.Rows[i]["RefFieldID"].ToString() != string.Empty)
							{
								Guid refFieldItemident = new Guid(fields.Rows[i]["RefFieldID"].ToString()) ;
								Guid refShowFieldItemident = Guid.Empty ;
								object refShowFieldValue = null ;
								if (fields.Rows[i]["RefShowFieldID"] != null && fields.Rows[i]["RefShowFieldID"].ToString() != String.Empty)
								{
									refShowFieldItemident = new Guid(fields.Rows[i]["RefShowFieldID"].ToString()) ;

									if (fields.Rows[i]["FBusinessTypeID"] != null && fields.Rows[i]["FBusinessTypeID"].ToString() != String.Empty)
									{
										// The business type ID is passed when the field has one,
										// and Guid.Empty otherwise. Without RefShowFieldID no
										// lookup is made and the cell shows a non-breaking space.
										refShowFieldValue = tablefactory.RefDisplayValue(fieldItemident, refFieldItemident, refShowFieldItemident, dr[inputName],new Guid(fields.Rows[i]["FBusinessTypeID"].ToString()));
									}
									else
									{
										refShowFieldValue = tablefactory.RefDisplayValue(fieldItemident, refFieldItemident, refShowFieldItemident, dr[inputName],System.Guid.Empty);
									}
								}

								cell = new TableCell() ;
								cell.Attributes.Add("nowrap","") ;
								cell.BorderWidth = new Unit("1px");
								if (refShowFieldValue != null)
								{
									cell.Text = refShowFieldValue.ToString() ;
								}
								else
								{
									cell.Text = "&nbsp;" ;
								}
								row.Cells.Add(cell) ;
							}
							else if(tablefactory.GetOptions(fieldItemident).Rows.Count > 0)
							{
								cell = new TableCell() ;
								cell.Attributes.Add("nowrap","") ;
								cell.BorderWidth = new Unit("1px");
								cell.Text = tablefactory.GetInputOptionTextByValue(fieldItemident,dr[inputName].ToString()) ;
								row.Cells.Add(cell) ;
							}
							else
							{
								cell = new TableCell() ;
								cell.Attributes.Add("nowrap","") ;
								cell.BorderWidth = new Unit("1px");
								if(drs.Length > 0)
								{
									// Plain values are HTML-encoded before being written as cell
									// text.
									cell.Text = System.Web.HttpUtility.HtmlEncode(dr[inputName].ToString()) ;
								}
								else
								{
									cell.Text = "&nbsp;";
								}
								row.Cells.Add(cell) ;
							}
						}
			
					}
				}// 循环显示每个字段结束
				rowCount ++ ;
				tbInfo.Rows.Add(row) ;
			}
			#endregion
			#region 新建新行
			// add new row
			if (creatRow)
			{
				// The blank row takes its template and its row number from the records just
				// loaded, so it must be built after them.
				row = CreatNewRow(this.datatable,fields,displayAll) ;
				rowCount ++ ;
				tbInfo.Rows.Add(row) ;
			}
			#endregion
		}
		#region 为itemtype赋值
		/// <summary>
		/// Maps owner types 1, 2 and 3 to their view category; any other value, including 0, gets
		/// the employee view.
		/// </summary>
		private void GetViewcategoryID(int itemType)
		{
			switch (itemType)
			{
				case 1 :
					viewcategoryID = EmployeeViewId ;
					break ;
				case 2 :
					viewcategoryID = unitViewId;
					break ;
				case 3 :
					viewcategoryID = PositionViewId;
					break ;
				default :
					viewcategoryID = EmployeeViewId;
					break ;
			}
		}
		#endregion

		#region 获取输入视图
		/// <summary>
		/// The switch reads the itemType field rather than the parameter; at the only call site
		/// both hold the same value. An unknown type gets the employee input category.
		/// </summary>
		private void GetFieldcategoryID(int itemType)
		{
			switch (this.itemType)
			{
				case 1 :
					fieldcategoryID = EmployeeInputId;
					break ;
				case 2 :
					fieldcategoryID = unitInputId;
					break ;
				case 3 :
					fieldcategoryID = PositionInputId;
					break ;
				default :
					fieldcategoryID = EmployeeInputId;
					break ;
			}
		}
		#endregion

		#region 依据参数类型获取对应的字段id
		/// <summary>
		/// Looks up the owner key column through a fallback chain and records its SysName in
		/// keyItemName. For an employee table, if "EM_ID" is missing it tries "EMID", then "ID",
		/// and then the display name. The display-name lookups leave keyItemName at "ID" from the
		/// step before. If nothing matches, a localized exception stops the build. An unknown
		/// itemType skips the switch and returns Guid.Empty.
		/// </summary>
		private Guid GetFieldID(int itemType)
		{
			TableFactory tablefactory = new TableFactory() ;
			Guid fieldid = Guid.Empty ;
			switch(itemType)
			{
				case 1:
					fieldid = tablefactory.GetTableFieldBySysName(tableid,"EM_ID");
					keyItemName = "EM_ID";
					if(fieldid == Guid.Empty)
					{
						fieldid =tablefactory.GetTableFieldBySysName(tableid,"EMID");
						keyItemName = "EMID";
					}
					if(fieldid == Guid.Empty)
					{
						fieldid =tablefactory.GetTableFieldBySysName(tableid,"ID");
						keyItemName = "ID";
					}
					if(fieldid == Guid.Empty)
					{
						fieldid = tablefactory.GetTableFieldByName(tableid,"员工ID");
					}
					if(fieldid == Guid.Empty)
					{
						throw new Exception(HRResource.GetResource("不合法的员工信息表","009008048773")) ;
					}
					break ;
				case 2:
					fieldid = tablefactory.GetTableFieldBySysName(tableid,"UnitID");
					keyItemName = "UnitID";
					if(fieldid == Guid.Empty)
					{
						fieldid =tablefactory.GetTableFieldBySysName(tableid,"ID");
						keyItemName = "ID";
					}
					if(fieldid == Guid.Empty)
					{
						fieldid = tablefactory.GetTableFieldByName(tableid,"组织单元ID");
					}
					if(fieldid == Guid.Empty)
					{
						fieldid = tablefactory.GetTableFieldByName(tableid,"组织单元");
					}
					if(fieldid == Guid.Empty)
					{
						throw new Exception(HRResource.GetResource("不合法的组织单元信息表","009008048776")) ;
					}
					break ;
				case 3:
					fieldid = tablefactory.GetTableFieldBySysName(tableid,"PositionID");
					keyItemName = "PositionID";
					if(fieldid == Guid.Empty)
					{
						fieldid =tablefactory.GetTableFieldBySysName(tableid,"ID");
						keyItemName = "ID";
					}
					if(fieldid == Guid.Empty)
					{
						fieldid = tablefactory.GetTableFieldByName(tableid,"职位ID");
					}
					if(fieldid == Guid.Empty)
					{
						throw new Exception(HRResource.GetResource("不合法的职位信息表","009008048778")) ;
					}
					break ;
			}
			return fieldid ;
		}
		#endregion
		#region 验证规则
		private Control BuildValidateControl(DataRow dr,Control validatectrl)
		{
			// A plain Control serves only as a container, so a required marker and several
			// validators can be returned as one child.
			Control ctrl = new Control();

			// DataType is parsed case-insensitively as a SqlDbType name. A name that is not in the
			// enum throws here.
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;
			
			// null or not
			if (dr["AllowNull"] == null || System.Convert.IsDBNull(dr["AllowNull"]) )
			{
				throw new Exception(HRResource.GetResource("获取数据是否为空出错！","009008048779")) ;
			}
			
			if(!((bool)dr["AllowNull"]))
			{
				#region 需要有输入必要的控制信息，如下所示。
				Label label;
				label = new Label();
				label.ForeColor = Color.Red;
				label.Width = new Unit(1);
				label.Text = "*";
				label.ToolTip = HRResource.GetResource("必填项！","009008048780");
				ctrl.Controls.Add(label);

				// Required fields get a red star with a tooltip plus a RequiredFieldValidator
				// bound to the input's server ID.
				RequiredFieldValidator required = new RequiredFieldValidator();
				required.ControlToValidate = validatectrl.ID ;
				required.ErrorMessage = HRResource.GetResource("必填项","009008048781");
				ctrl.Controls.Add(required);
				#endregion
			}

			// different detail validate base on datatype
			if (sqlType == SqlDbType.BigInt) // bigint
			{
				RegularExpressionValidator regular = new RegularExpressionValidator() ;
				// Accepts an optional minus sign followed by digits; no range check is applied for
				// bigint.
				regular.ValidationExpression = @"((-)?(\d)+)" ;
				regular.ControlToValidate = validatectrl.ID ;
				regular.ErrorMessage = HRResource.GetResource("非法整数","009008048782");
				ctrl.Controls.Add(regular);
			}
			else if (sqlType == SqlDbType.Bit) 
			{ // bit
				RegularExpressionValidator regular = new RegularExpressionValidator() ;
				// Accepts 0, 1, or lower-case true or false.
				regular.ValidationExpression = @"((0)|(1)|((t)(r)(u)(e))|((f)(a)(l)(s)(e)))" ;
				regular.ControlToValidate = validatectrl.ID ;
				regular.Display = ValidatorDisplay.Dynamic ;
				regular.ErrorMessage = HRResource.GetResource("非法布尔类型","009008048783");
				ctrl.Controls.Add(regular);
			}
			else if (sqlType == SqlDbType.DateTime || sqlType == SqlDbType.SmallDateTime) // datetime,smalldatetime
			{
				RegularExpressionValidator regular = new RegularExpressionValidator() ;
				// Expects year-month-day with a year from 1900 to 2999, a month from 1 to 12, a
				// day from 1 to 31 with optional leading zeros, and an optional " hour:minute"
				// part.
				regular.ValidationExpression = @"(((((1)(9))|((2)(\d)))(\d\d)(-)(((0)?([1-9]))|((1)[0-2]))(-)(((3)([0-1]))|(([1-2])(\d))|((0)?([1-9]))))( ((([0-1])?(\d))|((2)([0-3]))):((([0-5])\d)|(60)))?)" ;
				regular.ControlToValidate = validatectrl.ID ;
				regular.Display = ValidatorDisplay.Dynamic ;
				regular.ErrorMessage = HRResource.GetResource("非法日期格式（格式应为：年-月-日）或日期前于了1900年。","009008048784");
				ctrl.Controls.Add(regular);
			}
			else if (sqlType == SqlDbType.Decimal) // decimal
			{
				RegularExpressionValidator regular = new RegularExpressionValidator() ;
				// Accepts an optional sign and digits with an optional fractional part, or a
				// leading dot followed by digits. Float uses the same pattern below.
				regular.ValidationExpression = @"(((\-)|(\+))?)((((\d)+)((\.)(\d)*)?)|(\.(\d)+))" ;
				regular.ControlToValidate = validatectrl.ID ;
				regular.ErrorMessage = HRResource.GetResource("非法小数","009008048785");
				ctrl.Controls.Add(regular);
			}
			else if (sqlType == SqlDbType.Float) // float
			{
				RegularExpressionValidator regular = new RegularExpressionValidator() ;
				regular.ValidationExpression = @"(((\-)|(\+))?)((((\d)+)((\.)(\d)*)?)|(\.(\d)+))" ;
				regular.ControlToValidate = validatectrl.ID ;
				regular.ErrorMessage = HRResource.GetResource("非法小数","009008048786");
				ctrl.Controls.Add(regular);
			}
			else if (sqlType == SqlDbType.Int) // integer
			{
				RangeValidator range = new RangeValidator();
				range.ControlToValidate = validatectrl.ID ;
				range.ErrorMessage = HRResource.GetResource("非法整数","009008048787");
				range.Type = ValidationDataType.Integer;
				// Int32 limits, enforced by a RangeValidator.
				range.MinimumValue = "-2147483648";
				range.MaximumValue = "2147483647";
				ctrl.Controls.Add(range);
			}
			else if (sqlType == SqlDbType.NChar || sqlType == SqlDbType.NVarChar || sqlType == SqlDbType.Char || sqlType == SqlDbType.VarChar  || sqlType == SqlDbType.NText  || sqlType == SqlDbType.Text) // nchar,nvarchar,char,varchar,ntext,text
			{
				// The identity-number pattern is used only when the field's name equals the
				// localized label and its input type is exactly "textbox". It accepts 15 digits,
				// optionally followed by 3 digits or by 2 digits and x or X.
				if(dr["name"].ToString().Trim() == HRResource.GetResource("身份证号","009008048788") && dr["InputType"].ToString() == "textbox")
				{
					RegularExpressionValidator regular = new RegularExpressionValidator() ;
					regular.ValidationExpression = @"(\d{15})(\d{3}|\d{2}x|\d{2}X)?" ;
					regular.ControlToValidate = validatectrl.ID ;
					regular.ErrorMessage = HRResource.GetResource("非法身份证号码","009008048789");
					ctrl.Controls.Add(regular);
				}
				else
				{
					CustomValidator validator = new CustomValidator() ;
					validator.ControlToValidate = validatectrl.ID ;
					validator.ErrorMessage = HRResource.GetResource("输入字符个数不能大于","009008048790")+ dr["DataLength"].ToString() + HRResource.GetResource("！","009036042669");
					// The client function name is cut to 22 characters. "ClientValidate" takes 14
					// of them, so only the first 8 characters of the input ID remain; for example,
					// an ID starting "3f2a9c1e" gives "ClientValidate3f2a9c1e". The script block
					// is registered under the full untruncated name, and Utils.ScriptBlock
					// receives the truncated name and the DataLength limit.
					string validatefunc = "ClientValidate"+validatectrl.ID.ToString() ;
					validator.ClientValidationFunction = validatefunc.Substring(0,22) ;
					ctrl.Controls.Add(validator);
					Page.RegisterClientScriptBlock(validatefunc,Utils.ScriptBlock(validatefunc.Substring(0,22),int.Parse(dr["DataLength"].ToString()) ));
				}
			}
			else if (sqlType == SqlDbType.SmallInt) // smallint
			{
				RangeValidator range = new RangeValidator();
				range.ControlToValidate = validatectrl.ID ;
				range.ErrorMessage = HRResource.GetResource("非法正整数","009008048791");
				range.Type = ValidationDataType.Integer;
				// Int16 limits.
				range.MinimumValue = "-32768";
				range.MaximumValue = "32767";
				ctrl.Controls.Add(range);
			}
			else if (sqlType == SqlDbType.TinyInt) // tinyint
			{
				RangeValidator range = new RangeValidator();
				range.ControlToValidate = validatectrl.ID ;
				range.ErrorMessage = HRResource.GetResource("非法正整数","009008048792");
				range.Type = ValidationDataType.Integer;
				// The unsigned byte range 0 to 255.
				range.MinimumValue = "0";
				range.MaximumValue = "255";
				ctrl.Controls.Add(range);
			}
			else if (sqlType == SqlDbType.UniqueIdentifier) // guid
			{
				// 不做验证
			}
			else 
			{
				// Any other SQL type, such as money or image, stops rendering with an exception
				// that names the type.
				throw new Exception(HRResource.GetResource("不支持数据类型！ ","009008048793")+ sqlType.ToString());
			}

			return ctrl ;
			
		}
		#endregion

		#region 静态时，根据行进行控件构建
		#region 单行下拉列表框方法

		/// <summary>
		/// 单行下拉列表框方法
		/// </summary>
		/// <param name="dr">行</param>
		/// <param name="rowNum">行数</param>
		/// <returns></returns>
		private Control BuildRefFieldControl(DataRow dr, int rowNum)
		{
			// Builds the list control for a reference field on the blank row, with no preselected
			// value. Its type follows InputType, defaulting to a drop-down list.
			string inputtype = dr["InputType"].ToString() ;
			ListControl listcontrol ;
			switch(inputtype.ToLower())
			{
				case "dropdownlist":
					listcontrol = new DropDownList() ;
					break ;
				case "radiobuttonlist":
					listcontrol = new RadioButtonList() ;
					break ;
				case "checkboxlist":
					listcontrol = new CheckBoxList() ;
					break ;
				case "listbox":
					listcontrol = new ListBox() ;
					break ;
				default:
					listcontrol = new DropDownList() ;
					break ;
			}	

			ListItem item ;

			TableFactory tableFactory = new TableFactory() ;
			DataTable datatable ;
			// Items come from public codes when the field has a business type; otherwise they come
			// from the referenced data without filtering.
			if(dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
			{
				datatable = tableFactory.GetPubCodeByBusinessTypeID(dr) ;
			}
			else
			{
				datatable = tableFactory.GetDataWithoutFilter(dr) ;
			}
			// The cast requires AllowNull to hold a boolean; a DBNull value throws here. Nullable
			// fields get a leading blank item with an empty value.
			if((bool)dr["AllowNull"])
			{
				item = new ListItem() ;
				item.Value = "" ;
				item.Text = "" ;
				listcontrol.Items.Add(item) ;
			}
			for(int i=0;i<datatable.Rows.Count ; i ++)
			{
				item = new ListItem() ;
				// The first column of the item data is the value and the second is the text, so
				// the column order of the returned table matters.
				string id = datatable.Rows[i][0].ToString() ;
				item.Value = id ;
				item.Text = datatable.Rows[i][1].ToString() ;
				listcontrol.Items.Add(item) ;
			}

			// The ID must match the "<fieldID>&<rowNum>" name that GetValue searches for.
			listcontrol.ID = dr["ID"].ToString()+"&"+rowNum;
			return listcontrol ;
		}
		/// <summary>
		/// 单行下拉列表框
		/// </summary>
		/// <param name="dr">列表框数据源</param>
		/// <param name="fieldvalue">列表框初始化值</param>
		/// <param name="rowNum">行数</param>
		/// <returns></returns>
		private Control BuildRefFieldControl(DataRow dr, object fieldvalue,int rowNum)
		{
			// Same as the overload above, but it marks as selected every item whose trimmed value
			// equals the trimmed stored value.
			string inputtype = dr["InputType"].ToString() ;
			TableFactory table = new TableFactory() ;
			ListControl listcontrol ;
			switch(inputtype.ToLower())
			{
				case "dropdownlist":
					listcontrol = new DropDownList() ;
					break ;
				case "radiobuttonlist":
					listcontrol = new RadioButtonList() ;
					break ;
				case "checkboxlist":
					listcontrol = new CheckBoxList() ;
					break ;
				case "listbox":
					listcontrol = new ListBox() ;
					break ;
				default:
					listcontrol = new DropDownList() ;
					break ;
			}	

			ListItem item ;

			DataTable datatable ;
			if(dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
			{
				datatable = table.GetPubCodeByBusinessTypeID(dr) ;
			}
			else
			{
				datatable = table.GetDataWithoutFilter(dr) ;
			}

			if((bool)dr["AllowNull"])
			{
				item = new ListItem() ;
				item.Value = "" ;
				item.Text = "" ;
				listcontrol.Items.Add(item) ;
			}
			for(int i=0;i<datatable.Rows.Count ; i ++)
			{
				item = new ListItem() ;
				string id = datatable.Rows[i][0].ToString().Trim() ;
				item.Value = id ;
				item.Text = datatable.Rows[i][1].ToString() ;

				if(id == fieldvalue.ToString().Trim())
				{
					item.Selected = true ;
				}

				listcontrol.Items.Add(item) ;
			}
			listcontrol.ID = dr["ID"].ToString()+"&"+rowNum;
			return listcontrol ;
		}
		/// <summary>
		/// 根据表进行控件构建
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="rowNum"></param>
		/// <returns></returns>
		private Control BuildFieldControl(DataRow dr, int rowNum)
		{
			// Builds an empty editor for the blank row. Reference fields get a list, bit fields
			// get a drop-down or checkbox, and everything else follows InputType. Unknown input
			// types fall back to a text box.
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;
			Control webcontrol ;
			Guid itemident = new Guid(dr["ID"].ToString()) ;
			int length = int.Parse(dr["dataLength"].ToString()) ;
			// Image fields are not supported and stop the build.
			if(sqlType == SqlDbType.Image)
			{
				throw new Exception("To be supplied") ;
			}
			string inputtype = dr["InputType"].ToString() ;
			if(dr["RefFieldID"] != null && dr["RefFieldID"].ToString() != string.Empty)
			{
				webcontrol = BuildRefFieldControl(dr,rowNum) ;
			}
			else if (sqlType == SqlDbType.Bit)
			{
				if(inputtype.ToLower() == "dropdownlist")
				{
					webcontrol = BuildDropDownList(dr) ;
				}
				else
				{
					webcontrol = BuildCheckBox(dr) ;
				}	    
			}
			else if (sqlType == SqlDbType.DateTime)
			{
				webcontrol = BuildDatePicker(dr,rowNum);
			}
			else
			{
				switch(inputtype.ToLower())
				{
					case "dropdownlist":
						webcontrol = BuildDropDownList(dr) ;
						break ;
					case "radiobuttonlist":
						webcontrol = BuildRadioButtonList(itemident,dr) ;
						break ;
					case "textbox":
						webcontrol = BuildTextBox(dr) ;
						break ;
					case "textarea":
						webcontrol = BuildTextArea(dr) ;
						break ;
					case "multilinetextbox":
						webcontrol = BuildTextArea(dr) ;
						break ;
					default:
						webcontrol = BuildTextBox(dr) ;
						break ;
				}	
			}
			// The ID is assigned after the builder returns, overwriting any ID the builder set.
			// This is what makes GetValue able to find the control.
			webcontrol.ID = itemident.ToString() + "&"+rowNum.ToString();
			return webcontrol ;
		}
		#endregion
		#region 根据表进行控件构建
		/// <summary>
		/// 根据表字段进行控件构建
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="fieldvalue"></param>
		/// <param name="rowNum"></param>
		/// <returns></returns>
		private Control BuildFieldControl(DataRow dr, object fieldvalue,int rowNum)
		{
			// Builds an editor pre-filled with a record's value. There is no datetime branch here
			// because CreateChildControls routes datetime fields to BuildDatePicker before calling
			// this.
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;
			int length = int.Parse(dr["dataLength"].ToString()) ;
			Control webcontrol ;
			Guid itemident = new Guid(dr["ID"].ToString()) ;
			if(sqlType == SqlDbType.Image)
			{
				throw new Exception("To be supplied") ;
			}
			string inputtype = dr["InputType"].ToString() ;
			if(dr["RefFieldID"] != null && dr["RefFieldID"].ToString() != string.Empty)
			{
				webcontrol = BuildRefFieldControl(dr,fieldvalue,rowNum) ;
			}
			else if (sqlType == SqlDbType.Bit)
			{   
				if(inputtype.ToLower() == "dropdownlist")
				{
					webcontrol = BuildDropDownList(dr,fieldvalue) ;
				}
				else
				{
					// The checkbox overload takes the value only, so it gets no field-specific
					// settings.
					webcontrol = BuildCheckBox(fieldvalue) ;
				}	    
			}
			else
			{
				switch(inputtype.ToLower())
				{
					case "dropdownlist":
						webcontrol = BuildDropDownList(dr,fieldvalue) ;
						break ;
					case "radiobuttonlist":
						webcontrol = BuildRadioButtonList(itemident,fieldvalue) ;
						break ;
					case "textbox":
						webcontrol = BuildTextBox(fieldvalue,sqlType,length) ;
						break ;
					case "textarea":
						webcontrol = BuildTextArea(fieldvalue);
						break ;
					case "multilinetextbox":
						webcontrol = BuildTextArea(fieldvalue);
						break ;
					default:
						webcontrol = BuildTextBox(fieldvalue,sqlType,length) ;
						break ;
				}	
			}
			webcontrol.ID = itemident.ToString()+ "&"+rowNum.ToString();
			return webcontrol ;
		}
		#endregion
		#region UnicodeControl
		/// <summary>
		/// 构建默认值单选复选框
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="rowNum"></param>
		/// <returns></returns>
		private Control BuildUnicodeControl(DataRow dr, int rowNum)
		{
			// Builds the blank row's checkbox for the default-singleton column. Its onclick passes
			// the table's client ID and this box's server ID to SetDefaultSingletonValue.
			Control webcontrol ;
			Guid itemident = new Guid(dr["ID"].ToString()) ;
			CheckBox checkbox = new CheckBox() ;
			checkbox.Attributes.Add("onclick","SetDefaultSingletonValue('"+tbInfo.ClientID+"','"+itemident.ToString()+"&"+rowNum+"')");
			checkbox.ID = itemident.ToString()+ "&"+rowNum;
			webcontrol = checkbox ;
			return webcontrol ;
		}
		/// <summary>
		/// Pre-filled variant of the default-singleton checkbox.
		/// </summary>
		private Control BuildUnicodeControl(DataRow dr, object fieldvalue, int rowNum)
		{
			Control webcontrol ;
			Guid itemident = new Guid(dr["ID"].ToString()) ;
			CheckBox checkbox = new CheckBox() ;
			checkbox.Attributes.Add("onclick","SetDefaultSingletonValue('"+tbInfo.ClientID+"','"+itemident.ToString()+"&"+rowNum+"')");

			object wrapValue = fieldvalue;	
			// A boolean is used as is, and the text "1" or "true" checks the box. Any other value
			// goes through bool.Parse, and anything that does not parse, including DBNull, leaves
			// the box unchecked.
			if(wrapValue is bool)
			{
				checkbox.Checked = (bool)wrapValue ;
			}
			else
			{
				string strBuff= wrapValue.ToString().ToLower();
				if( strBuff == "1" || strBuff == "true")
				{
					checkbox.Checked = true ;
				}
				else
				{
					try
					{
						checkbox.Checked = bool.Parse(wrapValue.ToString().ToLower()) ;
					}
					catch
					{
						checkbox.Checked = false ;
					}
				}
			}
			checkbox.ID = itemident.ToString()+ "&"+rowNum;
			webcontrol = checkbox ;
			return webcontrol ;
		}
		#endregion
		#region 日期
		/// <summary>
		/// 构建日期下拉控件
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="rowNum"></param>
		/// <returns></returns>
		private TableCell BuildDatePicker(DataRow dr, int rowNum)
		{
			// Date fields are edited through two parts. A server-side hidden input holds the date
			// text and is what GetValue reads under the "hdDate_" ID. A literal DatePicker tag
			// calls hdDate_Onchange with the hidden input's client ID (this control's ClientID,
			// "_", then the hidden ID), which copies the picked date into the hidden input.
			TableCell tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			HtmlInputHidden hInput = new HtmlInputHidden();
			hInput.ID = "hdDate_" + dr["id"].ToString() + "&" + rowNum.ToString();
			// On a blank row, one particular table and one particular field start empty; every
			// other date field defaults to today's short date.
			if (this.tableid == new Guid("48B7DE06-6A19-4496-A089-94A067775B4D"))
			{
				hInput.Value = "";
			}
			else
			{
				switch (dr["id"].ToString().ToUpper())
				{
					case "590801F1-1906-4BF2-9AA9-8D3908C4406A":
						hInput.Value = "";
						break;
					default :
						hInput.Value = DateTime.Today.ToShortDateString();
						break;
				}
			}
			tc.Controls.Add(hInput);

			Literal lit = new Literal();
			string DateID = "DatePicker_" + dr["id"].ToString() + "&" + rowNum.ToString();			
			
			// Required dates only get a red star here. Emptiness is enforced in GetValue when the
			// row is saved.
			if (!((bool)dr["allownull"]))
			{
				lit.Text = "<kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='" + DateID +
					"' value='" + hInput.Value + "' enabled='true' onchange=\"hdDate_Onchange('" + ClientID + "_hdDate_" + dr["id"].ToString() + "&" + rowNum.ToString() + "');\"" +
					" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker><font color=red>*</font>";
			}
			else
			{
				lit.Text = "<kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='" + DateID +
					"' value='" + hInput.Value + "' enabled='true' onchange=\"hdDate_Onchange('" + ClientID + "_hdDate_" + dr["id"].ToString() + "&" + rowNum.ToString() + "');\"" +
					" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
			}
			tc.Controls.Add(lit);

			return tc;
		}
		/// <summary>
		/// 构建日期下拉控件
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="fieldvalue"></param>
		/// <param name="rowNum"></param>
		/// <returns></returns>
		private TableCell BuildDatePicker(DataRow dr, object fieldvalue,int rowNum)
		{
			TableCell tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			HtmlInputHidden hInput = new HtmlInputHidden();
			hInput.ID = "hdDate_" + dr["id"].ToString() + "&" + rowNum.ToString();
			if (this.tableid == new Guid("48B7DE06-6A19-4496-A089-94A067775B4D"))
			{
				// For the one particular table, the stored value is shown empty when its
				// short-date text equals "1900-1-1". That text only appears when the current
				// culture formats short dates that way.
				if (fieldvalue != null && fieldvalue != System.DBNull.Value)
				{
					if(DateTime.Parse(fieldvalue.ToString()).ToShortDateString() == "1900-1-1" )
					{
						hInput.Value = "";
					}
					else
					{
						hInput.Value = DateTime.Parse(fieldvalue.ToString()).ToShortDateString();
					}
				}
				else
				{
					hInput.Value = "";
				}

			}
			else
			{
				// Otherwise a non-empty stored value is re-parsed and shown as a short date, and
				// DateTime.Parse throws on text it cannot read. Empty values fall back to the same
				// blank-or-today default as the blank-row overload.
				if (fieldvalue != null && fieldvalue != System.DBNull.Value && fieldvalue.ToString() != string.Empty)
				{
					hInput.Value = DateTime.Parse(fieldvalue.ToString()).ToShortDateString();
				}
				else
				{
					switch (dr["id"].ToString().ToUpper())
					{
						case "590801F1-1906-4BF2-9AA9-8D3908C4406A":
							hInput.Value = "";
							break;
						default :
							hInput.Value = DateTime.Today.ToShortDateString();
							break;
					}
				}
			}

			tc.Controls.Add(hInput);

			Literal lit = new Literal();
			string DateID = "DatePicker_" + dr["id"].ToString() + "&" + rowNum.ToString();			
			
			if (!((bool)dr["allownull"]))
			{
				lit.Text = "<kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='" + DateID +
					"' value='" + hInput.Value + "' enabled='true' onchange=\"hdDate_Onchange('" + ClientID + "_hdDate_" + dr["id"].ToString() + "&" + rowNum.ToString() + "');\"" +
					" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker><font color=red>*</font>";
			}
			else
			{
				lit.Text = "<kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='" + DateID +
					"' value='" + hInput.Value + "' enabled='true' onchange=\"hdDate_Onchange('" + ClientID + "_hdDate_" + dr["id"].ToString() + "&" + rowNum.ToString() + "');\"" +
					" style='WIDTH:145px;HEIGHT:20px'></kdweb:DatePicker>";
			}
			tc.Controls.Add(lit);

			return tc;
		}
		#endregion
		#region 静态Checkbox
		/// <summary>
		/// Checkbox
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		private CheckBox BuildCheckBox(DataRow dr)
		{
			// The blank-row checkbox starts unchecked; the metadata row is not consulted.
			CheckBox checkbox = new CheckBox() ;
			return checkbox ;
		}
		/// <summary>
		/// Checkbox
		/// </summary>
		/// <param name="fieldvalue"></param>
		/// <returns></returns>
		private CheckBox BuildCheckBox(object fieldvalue)
		{
			CheckBox checkbox = new CheckBox() ;
			object wrapValue = fieldvalue;	
			// Booleans are used directly. Other values go through bool.Parse, so only "true" or
			// "false" text in any case is understood, and anything else, including "1" or DBNull,
			// leaves the box unchecked.
			if(wrapValue is bool)
			{
				checkbox.Checked = (bool)wrapValue ;
			}
			else
			{
				try
				{
					checkbox.Checked = bool.Parse(wrapValue.ToString().ToLower()) ;
				}
				catch
				{
					checkbox.Checked = false ;
				}
			}
			return checkbox ;
		}
		#endregion
		#region 静态TextBox
		/// <summary>
		/// 文本框
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		private TextBox BuildTextArea(DataRow dr)
		{
			// Multi-line text input has no MaxLength. Because it is still a TextBox,
			// CreateChildControls attaches the length CustomValidator to it for character fields.
			TextBox textbox = new TextBox() ;
			textbox.CssClass = "kdtext" ;
			textbox.TextMode = TextBoxMode.MultiLine;
			return textbox ;
		}
		/// <summary>
		/// 构建文本框
		/// </summary>
		/// <param name="fieldvalue"></param>
		/// <returns></returns>
		private TextBox BuildTextArea(object fieldvalue)
		{
			// DBNull.ToString() is empty, so a null stored value shows as an empty text area.
			TextBox textbox = new TextBox() ;
			textbox.CssClass = "kdtext" ;
			textbox.TextMode = TextBoxMode.MultiLine;
			textbox.Text = fieldvalue.ToString() ;
			return textbox ;
		}
		/// <summary>
		/// 构建文本框
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		private TextBox BuildTextBox(DataRow dr)
		{
			TextBox textbox = new TextBox() ;
			textbox.CssClass = "kdtext" ;
			// MaxLength is set from DataLength for char, nchar, nvarchar, text and varchar; ntext
			// gets no limit. Date types only get a date CSS class.
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;
            switch (sqlType)
            {
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.VarChar:
                    textbox.MaxLength = int.Parse(dr["DataLength"].ToString()) ;
                    break;
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime:
                    textbox.CssClass = "kdcelltextdate";
                    break;
            } 
			return textbox ;
		}
		/// <summary>
		/// 构建文本框
		/// </summary>
		/// <param name="fieldvalue"></param>
		/// <param name="DataType"></param>
		/// <param name="DataLength"></param>
		/// <returns></returns>
		private TextBox BuildTextBox(object fieldvalue, SqlDbType DataType, int DataLength)
		{
			TextBox textbox = new TextBox() ;
			textbox.CssClass = "kdtext" ;
			SqlDbType sqlType = DataType ;
			object wrapValue = fieldvalue;

			switch (sqlType)
			{
				case SqlDbType.DateTime:
				case SqlDbType.SmallDateTime:
					textbox.CssClass = "kdcelltextdate";
					// The cast requires a DateTime value whenever the value is not DBNull; a
					// DBNull value leaves the box empty.
					if (!System.Convert.IsDBNull(wrapValue))
					{
						textbox.Text = ((DateTime)wrapValue).ToShortDateString();
					}
					break;
				case SqlDbType.Char:
				case SqlDbType.NChar:
				case SqlDbType.NVarChar:
				case SqlDbType.Text:
				case SqlDbType.VarChar:
					textbox.Text = fieldvalue.ToString() ;
					textbox.MaxLength = DataLength ;
					break;
				default:
					textbox.Text = fieldvalue.ToString() ;
					break ;
			} 
			return textbox ;
		}
		#endregion
		#region 静态RadioButtonList
		/// <summary>
		/// RadioButtonList 静态
		/// </summary>
		/// <param name="fieldID"></param>
		/// <param name="dr"></param>
		/// <returns></returns>
		private RadioButtonList BuildRadioButtonList(Guid fieldID, DataRow dr)
		{
			// The options table supplies "Text_" as the item text and "FieldValue" as the item
			// value. The blank row gets no preselected item.
			RadioButtonList radiobuttonlist = new RadioButtonList() ;
			TableFactory table = new TableFactory() ;
			ListItem item ;
			DataTable datatable  = table.GetOptions(fieldID) ;
			for(int i=0;i<datatable.Rows.Count ; i ++)
			{
				item = new ListItem() ;
				item.Text = datatable.Rows[i]["Text_"].ToString() ;
				item.Value = datatable.Rows[i]["FieldValue"].ToString() ;
				radiobuttonlist.Items.Add(item) ;
			}
			return radiobuttonlist ;
		}
		/// <summary>
		/// RadioButtonList
		/// </summary>
		/// <param name="fieldID"></param>
		/// <param name="fieldvalue"></param>
		/// <returns></returns>
		private RadioButtonList BuildRadioButtonList(Guid fieldID, object fieldvalue)
		{
			// Marks the option whose trimmed value equals the trimmed stored value; with no match,
			// nothing is selected.
			RadioButtonList radiobuttonlist = new RadioButtonList() ;
			TableFactory table = new TableFactory() ;
			ListItem item ;
			DataTable datatable  = table.GetOptions(fieldID) ;
			for(int i=0;i<datatable.Rows.Count ; i ++)
			{
				item = new ListItem() ;
				item.Text = datatable.Rows[i]["Text_"].ToString() ;
				item.Value = datatable.Rows[i]["FieldValue"].ToString().Trim() ;
				if(item.Value == fieldvalue.ToString().Trim())
				{
					item.Selected = true ;
				}
				radiobuttonlist.Items.Add(item) ;
			}
			return radiobuttonlist ;
		}
		#endregion
		#region 静态DropDownList
		/// <summary>
		/// DropDownList 静态
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		private DropDownList BuildDropDownList(DataRow dr)
		{
			// Bit fields get a localized yes item ("1") and no item ("0"), preceded by a blank
			// item when the field is nullable. Other fields list their options from GetOptions.
			// The yes and no selection compares against the control's fieldvalue field.
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;
			DropDownList dropdownlist = new DropDownList() ;
			ListItem item ;
			Guid itemident = new Guid(dr["ID"].ToString()) ;
			TableFactory table = new TableFactory() ;
			DataTable datatable = table.GetOptions(itemident) ;
			if (sqlType == SqlDbType.Bit)
			{
				if((bool)dr["AllowNull"])
				{
					item = new ListItem() ;
					item.Value = "" ;
					item.Text = "" ;
					dropdownlist.Items.Add(item) ;
				}
				item = new ListItem() ;
				item.Text = HRResource.GetResource("是","009008048794");
				item.Value = "1";
				if(fieldvalue.ToString().ToLower() == "true")
				{
					item.Selected = true ;
				}
				dropdownlist.Items.Add(item) ;
				item = new ListItem() ;
				item.Text = HRResource.GetResource("否","009008048795");
				item.Value = "0";
				if(fieldvalue.ToString().ToLower() == "false")
				{
					item.Selected = true ;
				}
				dropdownlist.Items.Add(item) ;
			}
			else
			{
				if((bool)dr["AllowNull"])
				{
					item = new ListItem() ;
					item.Value = "" ;
					item.Text = "" ;
					dropdownlist.Items.Add(item) ;
				}
				for(int i=0;i<datatable.Rows.Count ; i ++)
				{
					item = new ListItem() ;
					item.Text = datatable.Rows[i]["Text_"].ToString() ;
					item.Value = datatable.Rows[i]["FieldValue"].ToString() ;
					dropdownlist.Items.Add(item) ;
				}
			}
			return dropdownlist ;
		}
		/// <summary>
		/// DropDownList 静态
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="fieldvalue"></param>
		/// <returns></returns>
		private DropDownList BuildDropDownList(DataRow dr, object fieldvalue)
		{
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;

			DropDownList dropdownlist = new DropDownList() ;
			ListItem item ;
			Guid itemident = new Guid(dr["ID"].ToString()) ;
			TableFactory table = new TableFactory() ;
			DataTable datatable = table.GetOptions(itemident) ;
			// Ensures at most one option is marked selected, even if several option values match.
			bool dropdowned = false;//表示静态下拉框是否已经被设置value
			if (sqlType == SqlDbType.Bit)
			{
				if((bool)dr["AllowNull"])
				{
					item = new ListItem() ;
					item.Value = "" ;
					item.Text = "" ;
					dropdownlist.Items.Add(item) ;
				}
				item = new ListItem() ;
				item.Text = HRResource.GetResource("是","009008048796");
				item.Value = "1";
				// A bit value selects "yes" for "true" or "1" and "no" for "false" or "0",
				// compared in lower case. DBNull selects nothing, so the blank item, if present,
				// is shown.
				if(fieldvalue.ToString().ToLower() == "true" || fieldvalue.ToString().ToLower() == "1")
				{
					dropdowned = true;
					item.Selected = true ;
				}
				dropdownlist.Items.Add(item) ;
				item = new ListItem() ;
				item.Text = HRResource.GetResource("否","009008048797");
				item.Value = "0";
				if(fieldvalue.ToString().ToLower() == "false"|| fieldvalue.ToString().ToLower() == "0")
				{
					dropdowned = true;
					item.Selected = true ;
				}
				dropdownlist.Items.Add(item) ;
			}
			else
			{
				if((bool)dr["AllowNull"])
				{
					item = new ListItem() ;
					item.Value = "" ;
					item.Text = "" ;
					dropdownlist.Items.Add(item) ;
				}
				for(int i=0;i<datatable.Rows.Count ; i ++)
				{
					item = new ListItem() ;
					item.Text = datatable.Rows[i]["Text_"].ToString() ;
					item.Value = datatable.Rows[i]["FieldValue"].ToString().Trim() ;
					if(!dropdowned)
					{	   
						// Option values are compared case-insensitively after trimming, and only
						// the first match is selected.
						if(item.Value.ToLower().Trim() == fieldvalue.ToString().ToLower().Trim())
						{
							item.Selected = true ;
							dropdowned = true;
						}
					}
					dropdownlist.Items.Add(item) ;
				}
			}
			return dropdownlist ;
		}
		#endregion
		/// <summary>
		/// 保存指定行的数据
		/// </summary>
		/// <param name="rowid"></param>
		/// <param name="rowNum"></param>
		public void Save(Guid rowid,int rowNum)
		{
			// check ident
			if (tableid == Guid.Empty )
			{
				// Without a table ID there is nothing to save. tableid is only set by
				// CreateChildControls, so that method must have run earlier in the same request.
				return ;
			}

			// Writes one grid row back. The rowNum suffix locates each input control, rowid
			// identifies the record, and creatRow chooses insert or update.
			TableFactory tablefactory = new TableFactory() ;

			// build values
			string condition = "" ;
			bool isSettingDefaultSingletonValue = false ;
			string guidname = string.Empty;
			SqlDbType gum = SqlDbType.BigInt;//guid
			bool displayAll = false ;
			// DisplayAll is read again because the value computed during CreateChildControls was a
			// local variable.
			string qs = Page.Request.QueryString["DisplayAll"] ;
			if(qs != null)
			{
				try
				{
					displayAll = bool.Parse(qs.ToLower()) ;
					
				}
				catch
				{
					displayAll = false ;
				}
			}
			DataTable dt ;
			if(!displayAll)
			{
				// dt refers to the same DataTable as fields, so every row removed through dt is
				// removed from fields as well.
				dt = fields;
				// itemType 0 means no owner was identified, so the row is not saved.
				if (itemType == 0)
				{
					return ;
				}
				bool isShow = false ;
				// The owner key column is removed from the metadata so it is not written as an
				// ordinary column. Its name and SQL type are kept in guidname and gum; employee
				// tables try "EM_ID" before "EMID".
				switch(itemType)
				{
					case 1:
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{			
							if(dt.Rows[i]["SysName"].ToString()=="EM_ID")
							{
								gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),dt.Rows[i]["DataType"].ToString(), true) ;
								if(guidname == string.Empty)
								{
									guidname = dt.Rows[i]["SysName"].ToString();
								}
								dt.Rows.Remove(dt.Rows[i]) ;
								isShow = true ;
								break ;				
							}
						}
						if (!isShow)
						{
							for(int i = 0 ; i < fields.Rows.Count ; i ++)
							{			
								if(dt.Rows[i]["SysName"].ToString()=="EMID")
								{
									gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),dt.Rows[i]["DataType"].ToString(), true) ;
									if(guidname == string.Empty)
									{
										guidname = dt.Rows[i]["SysName"].ToString();
									}
									dt.Rows.Remove(dt.Rows[i]) ;
									isShow = true ;
									break ;				
								}
							}
						}
						break ;
					case 2:
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{			
							if(dt.Rows[i]["SysName"].ToString()=="UnitID")
							{
								gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),dt.Rows[i]["DataType"].ToString(), true) ;
								if(guidname == string.Empty)
								{
									guidname = dt.Rows[i]["SysName"].ToString();
								}
								dt.Rows.Remove(dt.Rows[i]) ;
								isShow = true ;
								break ;				
							}
						}
						break ;
					case 3:
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{						
							if(dt.Rows[i]["SysName"].ToString()=="PositionID")
							{
								gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),dt.Rows[i]["DataType"].ToString(), true) ;
								if(guidname == string.Empty)
								{
									guidname = dt.Rows[i]["SysName"].ToString();
								}
								dt.Rows.Remove(dt.Rows[i]) ;
								isShow = true ;
								break ;				
							}
						}
						break ;
				}

				// Removes the "ID" column so the record key is never written as a value. Its name
				// and type are only used when no key column was recorded above.
				for(int i = 0 ; i < dt.Rows.Count ; i ++)
				{
					if(i < dt.Rows.Count && dt.Rows[i]["SysName"].ToString()== "ID")
					{
						gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),dt.Rows[i]["DataType"].ToString(), true) ;
						if(guidname == string.Empty)
						{
							guidname = dt.Rows[i]["SysName"].ToString();
						}
						dt.Rows.Remove(dt.Rows[i]) ;
						break ;
					}
				}

				// When only the key and ID columns were present, nothing is left to save.
				if(dt.Rows.Count <= 0)
				{	
					return ;
				}
			}
			// This guard also covers DisplayAll mode, where fields is null or empty when
			// CreateChildControls returned before loading it.
			if(fields == null || fields.Rows.Count <= 0)
			{
				return ;
			}

			for(int i = 0 ; i < fields.Rows.Count ; i ++)
			{
				if(fields.Rows[i]["SysName"].ToString() == "ApplicantID" )
				{
					break ;
				}
			}
			#region remove the not valid field
			// A second removal pass runs in both modes, this time also matching display names. In
			// normal mode the key row is usually already gone, so these loops find nothing. The
			// removal is permanent for the request, so later Save calls from ModifySelected see
			// the already-reduced metadata. guidname and gum are only taken when the matched
			// column is the one GetFieldID chose as keyItemName.
			bool isContain = false;
			switch(itemType)//依types而定
			{
				case 1:
					for(int i = 0 ; i < fields.Rows.Count ; i ++)
					{			
						if(fields.Rows[i]["SysName"].ToString()=="EM_ID")
						{
							if(fields.Rows[i]["SysName"].ToString() == keyItemName)
							{
								gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
								if(guidname == string.Empty)
								{
									guidname = fields.Rows[i]["SysName"].ToString();
								}
							}
							fields.Rows.Remove(fields.Rows[i]) ;
							isContain = true ;
							break ;				
						}
					}
					if (!isContain)
					{
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{			
							if(fields.Rows[i]["SysName"].ToString()=="EMID")
							{
								if(fields.Rows[i]["SysName"].ToString() == keyItemName)
								{
									gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
									if(guidname == string.Empty)
									{
										guidname = fields.Rows[i]["SysName"].ToString();
									}
								}
								fields.Rows.Remove(fields.Rows[i]) ;
								isContain = true ;
								break ;				
							}
						}
					}
					if (!isContain)
					{
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{			
							if(fields.Rows[i]["name"].ToString()=="员工ID")
							{
								if(fields.Rows[i]["SysName"].ToString() == keyItemName)
								{
									gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
									if(guidname == string.Empty)
									{
										guidname = fields.Rows[i]["SysName"].ToString();
									}
								}
								fields.Rows.Remove(fields.Rows[i]) ;
								isContain = true ;
								break ;				
							}
						}
					}
					break ;
				case 2:
					for(int i = 0 ; i < fields.Rows.Count ; i ++)
					{			
						if(fields.Rows[i]["SysName"].ToString()=="UnitID")
						{
							if(fields.Rows[i]["SysName"].ToString() == keyItemName)
							{
								gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
								if(guidname == string.Empty)
								{
									guidname = fields.Rows[i]["SysName"].ToString();
								}
							}
							fields.Rows.Remove(fields.Rows[i]) ;
							isContain = true ;
							break ;				
						}
					}
					if (!isContain)
					{
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{			
							if(fields.Rows[i]["name"].ToString()=="组织单元ID")
							{
								if(fields.Rows[i]["SysName"].ToString() == keyItemName)
								{
									gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
									if(guidname == string.Empty)
									{
										guidname = fields.Rows[i]["SysName"].ToString();
									}
								}
								fields.Rows.Remove(fields.Rows[i]) ;
								isContain = true ;
								break ;				
							}
						}
					}
					if (!isContain)
					{
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{			
							if(fields.Rows[i]["name"].ToString()=="组织单元")
							{
								if(fields.Rows[i]["SysName"].ToString() == keyItemName)
								{
									gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
									if(guidname == string.Empty)
									{
										guidname = fields.Rows[i]["SysName"].ToString();
									}
								}
								fields.Rows.Remove(fields.Rows[i]) ;
								isContain = true ;
								break ;				
							}
						}
					}
					break ;
				case 3:
					for(int i = 0 ; i < fields.Rows.Count ; i ++)
					{						
						if(fields.Rows[i]["SysName"].ToString()=="PositionID")
						{
							if(fields.Rows[i]["SysName"].ToString() == keyItemName)
							{
								gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
								if(guidname == string.Empty)
								{
									guidname = fields.Rows[i]["SysName"].ToString();
								}
							}
							fields.Rows.Remove(fields.Rows[i]) ;
							isContain = true ;
							break ;				
						}
					}
					if (!isContain)
					{
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{			
							if(fields.Rows[i]["name"].ToString()=="职位ID")
							{
								if(fields.Rows[i]["SysName"].ToString() == keyItemName)
								{
									gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
									if(guidname == string.Empty)
									{
										guidname = fields.Rows[i]["SysName"].ToString();
									}
								}
								fields.Rows.Remove(fields.Rows[i]) ;
								isContain = true ;
								break ;				
							}
						}
					}
					if (!isContain)
					{
						for(int i = 0 ; i < fields.Rows.Count ; i ++)
						{			
							if(fields.Rows[i]["name"].ToString()=="职位")
							{
								if(fields.Rows[i]["SysName"].ToString() == keyItemName)
								{
									gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
									if(guidname == string.Empty)
									{
										guidname = fields.Rows[i]["SysName"].ToString();
									}
								}
								fields.Rows.Remove(fields.Rows[i]) ;
								isContain = true ;
								break ;				
							}
						}
					}
					break ;

				default:
					
					break ;
			}

			// Same as the ID removal above, for the DisplayAll path.
			for(int i = 0 ; i < fields.Rows.Count ; i ++)
			{
				if(fields.Rows[i]["SysName"].ToString()== "ID")
				{
					if(fields.Rows[i]["SysName"].ToString() == keyItemName)
					{
						gum = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;
						if(guidname == string.Empty)
						{
							guidname = fields.Rows[i]["SysName"].ToString();
						}
					}
					fields.Rows.Remove(fields.Rows[i]) ;
					break ;
				}
			}
			#endregion
			#region 构建值
			string keysName ;
			string keysValue ;
			string strValue ;
			string strInputName;
			SqlDbType sqlType;
			object value;
			keysName = "";
			keysValue = "";
			strValue = "";
			// Three strings are built in parallel: keysName holds "[Col] = value" pairs for an
			// update, keysValue a column list, and strValue the matching value list. The last two
			// each start with a comma.
			for(int i = 0 ; i < fields.Rows.Count ; i ++)
			{
				// Unlike the rendering filter, this also accepts unlocked fields with a missing or
				// empty CategoryID. Each accepted field still needs an input control for this row,
				// or GetValue returns its "not found" text and the field is left out.
				if(displayAll || 
					(
					fields.Rows[i]["IsLocked"] != null &&
					fields.Rows[i]["IsLocked"].ToString() != string.Empty &&
					bool.Parse(fields.Rows[i]["IsLocked"].ToString()) == false &&
					(fields.Rows[i]["CategoryID"] == null || fields.Rows[i]["CategoryID"].ToString() == string.Empty ||  fields.Rows[i]["CategoryID"].ToString().Equals(fieldcategoryID.ToString())))
					)
				{
					strInputName = fields.Rows[i]["ID"].ToString() ;
					sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),fields.Rows[i]["DataType"].ToString(), true) ;

					// GetValue finds this row's input by the "&rowNum" suffix and converts its
					// text to the field's type.
					value = GetValue(fields.Rows[i],rowNum) ;

					//判断是不是参入默认员工序列数据表中的默认员工的标识字段
					if(fields.Rows[i]["SysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue" && value != null)
					{
						isSettingDefaultSingletonValue = (bool)value;
					}
					// A null value is still written, as NULL. Only the "not found" text returned
					// by GetValue causes a field to be skipped.
					if( value == null || value.ToString() != "find Control failed！")//找到了该字段的输入控件
					{
						// set the keys
						if (keysName.PadRight(1) != "," && keysName != "")
						{
							// A comma goes before every assignment except the first.
							keysName += "," ;
						}
						keysName = keysName + "[" + fields.Rows[i]["SysName"].ToString() + "] = " ;
				
						// In insert mode the raw value is appended without SQL formatting. That is
						// harmless because keysName is not passed to the insert calls below.
						if(creatRow)
						{
							if(value == null)
							{
								keysName += "null" ;
							}
							else
							{
								keysName += value.ToString().Trim();
							}
						}
						else
						{
							// For updates the value is formatted by TableFactory.GetValueSql
							// according to the column's SQL type.
							keysName += TableFactory.GetValueSql(sqlType,value) ;
						}
						// set the Value
						keysValue = keysValue + ",[" + fields.Rows[i]["SysName"].ToString() + "]";
						// Bit values are written unquoted. A boolean becomes 1 or 0, an int 1
						// becomes 1 and any other int becomes 0, and a string is written trimmed
						// as is.
						if(value != null && sqlType == SqlDbType.Bit)
						{
							if(value is bool)
							{
								if((bool)value) strValue += ",1" ;
								else strValue += ",0" ;
							}
							else if(value is string)
							{
								strValue = strValue + ","+ value.ToString().Trim() ;
							}
							else if(value is int)
							{
								if((int)value == 1) strValue += ",1" ;
								else strValue += ",0" ;
							}
						}
						else if(value != null)
						{
							if(value == System.DBNull.Value)
							{
								strValue += ",NULL" ;
							}
							else
							{
								// Single quotes are doubled inside the quoted literal; for
								// example, O'Neil becomes 'O''Neil'.
								strValue = strValue + ",'"+ value.ToString().Trim().Replace("'", "''")+"'" ;
							}
						}
						else
						{
							strValue += ",NULL";
						}

						//加入存储在数据库中的值保存F7控件中显示值
						if (fields.Rows[i]["InputType"] != null && fields.Rows[i]["InputType"] != System.DBNull.Value && fields.Rows[i]["InputType"].ToString().ToLower().Trim() == "f7" && fields.Rows[i]["FF7NameFieldID"] != null && fields.Rows[i]["FF7NameFieldID"] != System.DBNull.Value && fields.Rows[i]["FF7NameFieldID"].ToString() != string.Empty)
						{
							TableFactory do_tableFactory=new TableFactory();
							string ff7nameFieldName = do_tableFactory.GetFieldName(new Guid(fields.Rows[i]["FF7NameFieldID"].ToString()));
							
					
							// The text box ID must match the "textBox_<fieldID>&<rowNum>" name
							// used by BuildF7.
							string textBox = "textBox_"+strInputName + "&" + rowNum.ToString();
							string textBoxApplicantCode = ((TextBox)tbInfo.FindControl(textBox)).Text;
							// set the keys
							if (ff7nameFieldName != string.Empty)
							{
								if (keysName.PadRight(1) != "," && keysName != "")
								{
									keysName += "," ;
								}
								keysName = keysName + "[" + ff7nameFieldName + "] = " ;
								if(creatRow)
								{
									if(textBoxApplicantCode == null || textBoxApplicantCode.Trim() == string.Empty)
									{
										keysName += "null";
									}
									else
									{
										keysName += textBoxApplicantCode.Trim();
									}
								}
								else
								{
									if(textBoxApplicantCode == null || textBoxApplicantCode.Trim() == string.Empty)
									{
										keysName += "NULL" ;
									}
									else
									{
										keysName += "'" + textBoxApplicantCode.Trim().Replace("'", "''") + "'";
									}
								}
				
								// set the Value
								keysValue = keysValue + ",[" + ff7nameFieldName + "]";
				
								if(textBoxApplicantCode != null && textBoxApplicantCode.Trim() != string.Empty)
								{
									strValue = strValue + ",'"+ textBoxApplicantCode.ToString().Trim().Replace("'", "''")+"'" ;
								}
								else
								{
									strValue += ",NULL";
								}
							}
						}
					}
				}
			}

			// 构建条件
			if (condition.PadRight(1) != "AND " && condition != "") condition += " AND " ;
			condition = condition + "([" + guidname + "] = " ;

			condition = condition + TableFactory.GetValueSql(gum,fieldvalue) + ")" ;
			#endregion
			#region update exist row or insert new row
			// is new row ? insert a row
			if (creatRow)
			{
				// Insert mode inserts the new record under rowid. Otherwise an existing record is
				// updated with keysName, but when the owner had no stored records at all, a fresh
				// record is inserted without an explicit row ID. Both calls carry
				// isSettingDefaultSingletonValue so that the singleton flag is handled with the
				// write.
				tablefactory.CreateRowWithSingletonValueSet(tableid, keysValue, strValue, rowid,keyItemName,keyItemID,isSettingDefaultSingletonValue) ;
			}
			else
			{
				//update the row
				if (datatable.Rows.Count > 0)
					tablefactory.UpdateMulti(tableid, keysName, rowid,keyItemName,keyItemID,isSettingDefaultSingletonValue) ;
				else
					tablefactory.CreateRowWithSingletonValueSet(tableid, keysValue, strValue, keyItemName,keyItemID,isSettingDefaultSingletonValue) ;
			}
			#endregion
		}
		#endregion

		#region 修改控件当前的datatable中的数据
		#region 根据DataRow取字段的值（修改表格时，根据行进行控件取值）
		/// <summary>
		/// 根据DataRow取字段的值
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="rowNum"></param>
		/// <returns></returns>
		private object GetFieldInputValue(DataRow dr,int rowNum)
		{
			string strInputType = "" ;
			string fieldInputName = "" ;
			Control webcontrol = null ;
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;
			if (sqlType == SqlDbType.DateTime)
			{
				fieldInputName = "hdDate_" + dr["ID"].ToString() + "&" + rowNum.ToString();
			}
			else
			{
				fieldInputName = dr["ID"].ToString() + "&"+ rowNum.ToString();
			}
			if (tbInfo != null)
			{
				webcontrol = tbInfo.FindControl(fieldInputName) ;
			}
			strInputType = dr["InputType"].ToString() ;
			if (webcontrol == null)
			{
				return null ;
			}
			else
			{
				string strValue ;
				if (sqlType == SqlDbType.Bit)
				{
					if (strInputType.ToLower() == "checkboxlist")
					{
						strValue = ((CheckBoxList)webcontrol).SelectedItem.Value ;
					}
					else if (strInputType.ToLower() == "dropdownlist")
					{
						try
						{
							if(((DropDownList)webcontrol).SelectedIndex > 0)
							{
								if(((DropDownList)webcontrol).SelectedItem.Value.ToLower() == "0")
								{
									strValue = bool.FalseString.ToLower() ;
								}
								else
								{
									strValue = bool.TrueString.ToLower() ;
								}
							}
							else
							{
								string name = dr["Name"].ToString() ;
								throw new Exception(name) ;
							}
						}
						catch
						{
							string name = dr["Name"].ToString() ;
							throw new Exception(name) ;
						}
					}
					else
					{
						strValue = false.ToString().ToLower() ;
					}
					return bool.Parse(strValue) ; 
				}
				else if ( sqlType == SqlDbType.DateTime) //datetime
				{
					return ((HtmlInputHidden)webcontrol).Value ; 
				}
				else if (strInputType.ToLower() == "radiobuttonlist")
				{
					try
					{
						ListItem selitem = ((ListControl)webcontrol).SelectedItem ;
						return selitem == null ? null : selitem.Value ;
					}
					catch
					{
						string name = dr["Name"].ToString() ;
						throw new Exception(webcontrol.GetType().Name) ;
					}
				}
				else if (
					dr["RefFieldID"] != null && dr["RefFieldID"].ToString() != string.Empty
					) 
				{
					try
					{
						if(((DropDownList)webcontrol).SelectedIndex > 0)
						{
							strValue =((DropDownList)webcontrol).SelectedItem.Value;
						}
						else
						{
							strValue = string.Empty ;
						}
					}
					catch
					{
						throw new Exception(webcontrol.GetType().FullName) ;
					}
					return strValue ;
				}
				else if (strInputType.ToLower() == "checkboxlist")
				{
					return ((CheckBoxList)webcontrol).SelectedItem.Value;
				}
				else if (strInputType.ToLower() == "dropdownlist")
				{
					try
					{
						if(((DropDownList)webcontrol).SelectedIndex > 0)
						{
							strValue =((DropDownList)webcontrol).SelectedItem.Value;
						}
						else
						{
							strValue = string.Empty ;
						}
					}
					catch
					{
						string name = dr["Name"].ToString() ;
						throw new Exception(name) ;
					}
					
					return strValue;
				}
				else if (strInputType.ToLower() == "textbox")
				{
					try
					{
						strValue = ((TextBox)webcontrol).Text ;
						if(strValue != null && strValue != "")
						{
							return strValue ;
						}
						else
						{
							if(sqlType == SqlDbType.Decimal || sqlType == SqlDbType.Float || sqlType == SqlDbType.SmallInt || sqlType == SqlDbType.Int || sqlType == SqlDbType.BigInt || sqlType == SqlDbType.TinyInt) // decimal,float,smallint,int,bigint,tinyint
							{
								return DBNull.Value ;
							}
							if (sqlType == SqlDbType.DateTime || sqlType == SqlDbType.SmallDateTime) // datetime,smalldatetime
							{
								return DBNull.Value ;
							}
							else
							{
								return strValue ;
							}
						}
					}
					catch
					{
						string name = dr["Name"].ToString() ;
						throw new Exception(name) ;
					}
				}
				else if (strInputType.ToLower() == "password")
				{
					return ((TextBox)webcontrol).Text ;
				}
				else if (strInputType.ToLower() == "textarea")
				{
					return ((TextBox)webcontrol).Text ;
				}
				else if (strInputType.ToLower() == "multilinetextbox")
				{
					return ((TextBox)webcontrol).Text ;
				}
				else if (strInputType.ToLower() == "radiobutton")
				{
					return ((RadioButton)webcontrol).Checked ;
				}
				else if (strInputType.ToLower() == "checkbox")
				{
					return ((CheckBox)webcontrol).Checked ;
				}
				else if (strInputType.ToLower() == "file")
				{
					return ((HtmlInputFile)webcontrol).PostedFile ;
				}
				else
				{
					throw new Exception("To be suplied") ;
				}
			}
		}
		
		#endregion
		/// <summary>
		/// 取字段的值
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="rowNum"></param>
		/// <returns></returns>
		public object GetValue(DataRow dr,int rowNum)
		{
			// Finds a field's input control in this row by ID and returns its typed value. Date
			// fields are read from their "hdDate_" hidden input, F7 fields from their
			// "hdF7Return_" hidden input, and all others from "<fieldID>&<rowNum>".
			Control webcontrol = null ;
			string inputtype = dr["InputType"].ToString() ;
			string fieldInputName = "" ;
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;
			if (sqlType == SqlDbType.DateTime)
			{
				fieldInputName = "hdDate_" + dr["ID"].ToString() + "&" + rowNum.ToString();
			}
			else if (inputtype.ToLower().Trim() == "f7")
			{
				fieldInputName = "hdF7Return_" + dr["ID"].ToString() + "&" + rowNum.ToString();
			}
			else
			{
				fieldInputName = dr["ID"].ToString() + "&" + rowNum.ToString();
			}
			if (tbInfo != null)
			{
				webcontrol = tbInfo.FindControl(fieldInputName) ;
			}
			
			if (webcontrol == null)
			{
				// A missing control yields this exact text instead of null. Save compares against
				// it to tell "no input for this field" apart from an empty value.
				return "find Control failed！" ;
			}
			else
			{
				string strValue ;
				if (sqlType == SqlDbType.DateTime) 
				{
					string strDateValue = ((HtmlInputHidden)webcontrol).Value;
					// The short-circuit means DateTime.Parse only sees non-empty text, and text it
					// cannot parse throws a FormatException. An empty date or DateTime.MinValue is
					// treated as no value, which is an error for required fields and null
					// otherwise.
					if (strDateValue == null || strDateValue.Trim() == string.Empty || DateTime.Parse(strDateValue)== DateTime.MinValue)
					{
						if(!((bool)dr["AllowNull"]))
						{
							throw new Exception(HRResource.GetResource(HRResource.GetResource("以下字段不能为空：","009008048896")
								,"009008048896")+dr["Name"].ToString()) ;
						}
						strDateValue = null ;
					}
					return strDateValue ; 
				}
				if (inputtype.ToLower().Trim() == "f7") 
				{

					// The hidden input holds the ID returned by the F7 search, not the text shown
					// to the user. An empty ID is an error for required fields and null otherwise.
					string returnValue = ((HtmlInputHidden)webcontrol).Value;
					if (returnValue == null || returnValue == string.Empty)
					{
						if(!((bool)dr["AllowNull"]))
						{
							throw new Exception(HRResource.GetResource("以下字段不能为空：","009008048896")+dr["Name"].ToString()) ;
						}
						returnValue = null ;
					}
					return returnValue ; 
				}
				else
				{
					if (webcontrol is TextBox)
					{
						strValue = ((TextBox)webcontrol).Text ;
					}
					else if (webcontrol is ListControl)
					{
						ListControl listcontrol = (ListControl)webcontrol;
						// The blank leading item of a nullable list has index 0, so choosing it
						// gives an empty string rather than no value.
						if(listcontrol.SelectedIndex >= 0)
						{
							strValue = listcontrol.SelectedItem.Value.ToString() ;
						}
						else
						{
							strValue = "";
						}
					}
					else if (webcontrol is CheckBox)
					{
						// Checkbox values are returned as booleans directly and skip Convert.
						return ((CheckBox)webcontrol).Checked ;
					}
					else
					{
						throw new Exception(HRResource.GetResource("不支持的WebControl类型： ","009008048806")+ webcontrol.GetType().FullName) ;
					}
					
					// Text from text boxes and lists is converted to the field's SQL type before
					// being returned.
					return this.Convert(dr,strValue) ;
				}
			}
		}

		#region 输入值数据类型的转换
		/// <summary>
		/// 输入值数据类型的转换
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="strvalue"></param>
		/// <returns></returns>
		public object Convert(DataRow dr, string strvalue)
		{
			// Parses input text into the CLR type that matches the field's SQL type. Text that
			// does not parse returns null rather than throwing; for example, "" or "abc" for an
			// int field gives null, which Save writes as NULL. Character types return the text
			// unchanged, and unsupported types throw.
			SqlDbType sqlType = (SqlDbType)Enum.Parse(typeof(SqlDbType),dr["DataType"].ToString(), true) ;
			// bigint
			if ( sqlType == SqlDbType.BigInt) 
			{
				try
				{
					return  long.Parse(strvalue) ; 
				}
				catch
				{
					return null ;
				}
			}
				// bit
			else if (sqlType == SqlDbType.Bit)
			{
				// "1" and "0" are accepted before falling back to true or false text in any case.
				if(strvalue == "1") return true ;
				if(strvalue == "0") return false ;
				try
				{
					return bool.Parse(strvalue.ToLower()) ;
				}
				catch
				{
					return null ;
				}
			}
				// datetime,smalldatetime
			else if (sqlType == SqlDbType.DateTime || sqlType == SqlDbType.SmallDateTime)
			{
				try
				{
					return DateTime.Parse(strvalue) ;
				}
				catch
				{
					return null ;
				}
			}
				// decimal
			else if (sqlType == SqlDbType.Decimal)
			{
				try
				{
					return decimal.Parse(strvalue) ;
				}
				catch
				{
					return null ;
				}
			}
				// float
			else if (sqlType == SqlDbType.Float)
			{
				try
				{
					return double.Parse(strvalue) ;
				}
				catch
				{
					return null ;
				}
			}
				// int
			else if (sqlType == SqlDbType.Int)
			{
				try
				{
					return int.Parse(strvalue) ;
				}
				catch
				{
					return null ;
				}
			}
			else if (sqlType == SqlDbType.NChar || sqlType == SqlDbType.NVarChar || sqlType == SqlDbType.Char || sqlType == SqlDbType.VarChar  || sqlType == SqlDbType.NText  || sqlType == SqlDbType.Text) // varchar,nvarchar,char,nchar,text,ntext
			{
				try
				{
					return strvalue ;
				}
				catch
				{
					return null ;
				}
			}
				// smallint
			else if (sqlType == SqlDbType.SmallInt)
			{
				try
				{
					return short.Parse(strvalue) ;
				}
				catch
				{
					return null ;
				}
			}
				// tinyint
			else if (sqlType == SqlDbType.TinyInt)
			{
				try
				{
					return byte.Parse(strvalue) ;
				}
				catch
				{
					return null ;
				}
			}
				// guid
			else if (sqlType == SqlDbType.UniqueIdentifier)
			{
				try
				{
					return new Guid(strvalue) ;
				}
				catch
				{
					return null ;
				}
			}
			else
			{
				throw new Exception(HRResource.GetResource("不支持数据类型！ ","009008048807")+ sqlType.ToString());
			}
		}
		#endregion
		#endregion
		#region F7

		/// <summary>
		/// Builds an F7 lookup cell for the blank row with an empty hidden ID. The cell holds the
		/// hidden return input, the search script, the text box and a lookup image, plus a required
		/// marker and validator for non-nullable fields.
		/// </summary>
		private TableCell BuildF7(DataRow dr, int rowNum, int colNum)
		{
			TableCell tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			Label label;
			HtmlInputHidden hInput = new HtmlInputHidden();
			hInput.ID = "hdF7Return_" + dr["id"].ToString() + "&" + rowNum.ToString();
			hInput.Value = null;
			tc.Controls.Add(hInput);

			Literal lit = new Literal();
			string textBox = "textBox_" + dr["id"].ToString() + "&" + rowNum.ToString();
			
			string textBoxID = this.ClientID + "_" + textBox;				
			string hInputId = this.ClientID + "_" + hInput.ID;
			string strInitF7 = "";
			string f7Parameter = "";
			string type = "";
			string F7Parameter = "";
			string f7ShowText = "";
			// The script function name joins the row and column numbers; for example, row 2 and
			// column 5 give "f7_event25()". The text box events and the image's onclick call it.
			string f7Event = "f7_event" + rowNum.ToString() + colNum.ToString() + "()";
			try
			{
				f7Parameter = dr["FF7Parameter"].ToString();
				
				// FF7Parameter must have three "~"-separated parts: type, parameter and show
				// field. With fewer parts the array index throws, and the catch uses the
				// control-level fallbacks instead; a missing or DBNull value gives one empty part
				// and falls back the same way.
				string[] strF7Parameters = f7Parameter.Split('~');
				type = strF7Parameters[0].ToString();
				F7Parameter = strF7Parameters[1].ToString();
				f7ShowText = strF7Parameters[2].ToString();
			}
			catch
			{
				type = this.type;
				F7Parameter = this.F7Parameter;
				f7ShowText = this.F7ShowText;
			}

			strInitF7 = InitF7Event(textBoxID ,hInputId,f7Event,type,F7Parameter,f7ShowText);

			lit.Text = strInitF7;
			tc.Controls.Add(lit);
			
			TextBox ApplicantCode = new TextBox();
			ApplicantCode.ID = textBox;
			// A field with its own name column gets an editable text box. Otherwise the box is
			// read-only and can only be filled through the search.
			if (dr["FF7NameFieldID"] != null && dr["FF7NameFieldID"] != System.DBNull.Value && dr["FF7NameFieldID"].ToString() != string.Empty)
			{
				ApplicantCode.CssClass = "kdtext";
				F7ReadOnly = false;
			}
			else
			{
				ApplicantCode.CssClass = "f7textbox";
				F7ReadOnly	= true;
			}
			
			if (F7ReadOnly)
			{
				ApplicantCode.ReadOnly = true;
				ApplicantCode.Attributes.Add("doubleclick",f7Event);
				ApplicantCode.Attributes.Add("onF7click",f7Event);
			}
			tc.Controls.Add(ApplicantCode);
			
			System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
			image.Attributes.Add("onclick",f7Event);
			image.Style.Add("CURSOR","hand");	
			image.Height =new Unit("18px");
			image.Width = new Unit("18px");
			image.ImageUrl = "../images/lookup.gif";
			image.ID = "Reason_IMG_" + dr["id"].ToString() + "&" + rowNum.ToString();
			image.ImageAlign = ImageAlign.AbsMiddle;
			tc.Controls.Add(image);

			if (!((bool)dr["allownull"]))
			{
				label = new Label();
				label.ForeColor = Color.Red;
				label.Width = new Unit(1);
				label.ID = "REDSTAR_" + dr["ID"].ToString().ToUpper() + "&" + rowNum.ToString();
				label.Text = "*";
				label.ToolTip = HRResource.GetResource("必填项！","009008048720");
				tc.Controls.Add(label);

				// The required validator checks the visible text box, not the hidden ID, and its
				// error message is empty, so only the star signals the rule.
				RequiredFieldValidator required = new RequiredFieldValidator();
				required.ControlToValidate = ApplicantCode.ID;
				required.ErrorMessage = "";
				tc.Controls.Add(required);
			}

			return tc;
		}

		/// <summary>
		/// Builds an F7 lookup cell pre-filled with a stored ID (showValue) and its name-column
		/// text (showText). When the field has no name column, the display text is looked up from
		/// the ID according to the F7 type.
		/// </summary>
		private TableCell BuildF7(DataRow dr, object showValue, object showText, int rowNum, int colNum)
		{
			TableCell tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			Label label;
			HtmlInputHidden hInput = new HtmlInputHidden();
			hInput.ID = "hdF7Return_" + dr["id"].ToString() + "&" + rowNum.ToString();
			if (showValue != null && showValue != System.DBNull.Value && showValue.ToString() != string.Empty)
			{
				hInput.Value = showValue.ToString();
			}
			else
			{
				hInput.Value = null;
			}
			tc.Controls.Add(hInput);

			string displayData = string.Empty;
			string Language = "zh-chs";
			string f7Parameter = "";
			string type = "";
			string F7Parameter = "";
			string f7ShowText = "";
			string f7Event = "f7_event" + rowNum.ToString() + colNum.ToString() + "()";
			try
			{
				f7Parameter = dr["FF7Parameter"].ToString();
				
				string[] strF7Parameters = f7Parameter.Split('~');
				type = strF7Parameters[0].ToString();
				F7Parameter = strF7Parameters[1].ToString();
				f7ShowText = strF7Parameters[2].ToString();
			}
			catch
			{
				type = this.type;
				F7Parameter = this.F7Parameter;
				f7ShowText = this.F7ShowText;
			}
			
			// The culture name, lower-cased, chooses which public-code name is shown below.
			Language = HRResource.GetCultureInfo().Name.ToLower();

			string f7nameFieldName = string.Empty;
			if (dr["FF7NameFieldID"] != null && dr["FF7NameFieldID"] != System.DBNull.Value && dr["FF7NameFieldID"].ToString() != string.Empty)
			{
				TableFactory tbFactory = new TableFactory();
				f7nameFieldName = tbFactory.GetFieldName(new Guid(dr["FF7NameFieldID"].ToString()));
				F7ReadOnly = false;
				if (showText != null && showText.ToString() != string.Empty)
				{
					displayData = showText.ToString();
				}
			}
			else
			{
				F7ReadOnly	= true;
			}

			#region 可能是通过获取F7的值转换得到中文名称
			// Each lookup branch runs only when the hidden input holds an ID, and it needs a valid
			// GUID there. Unknown types use the generic F7 name lookup with the show field and the
			// "ID" key column.
			if (f7nameFieldName == string.Empty)
			{
				switch(type.ToLower().Trim())
				{
					case "orgunit":
						if(hInput.Value != null && hInput.Value.ToString() != string.Empty)
						{
							//处理机构的时候，显示全名
							if (dr["id"].ToString().ToUpper() == "75FC2949-F3BF-47BB-AB16-A1041ED61C1C")
							{
								displayData = OrganizationalUnit.GetOrganizationalUnit(new Guid(hInput.Value)).FullName;
							}
							else
							{
								displayData = OrganizationalUnit.GetOrganizationalUnit(new Guid(hInput.Value)).Name;
							}
						}
						else
						{
							displayData = "";
						}
						break;
					case "employee":
						if(hInput.Value != null && hInput.Value.ToString() != string.Empty)
						{
							displayData = Employee.GetNameByEmployeeID(new Guid(hInput.Value));
						}
						else
						{
							displayData = "";
						}
						break;
					case "position":
						if(hInput.Value != null && hInput.Value.ToString() != string.Empty)
						{
							displayData = Position.GetPosition(new Guid(hInput.Value)).Name;
						}
						else
						{
							displayData = "";
						}
						break;
					case "job":
						if(hInput.Value != null && hInput.Value.ToString() != string.Empty)
						{
							displayData = new Job(new Guid(hInput.Value)).Name;
						}
						else
						{
							displayData = "";
						}
						break;
					case "pubcode":
						if(hInput.Value != null && hInput.Value.ToString() != string.Empty)
						{
							// zh-cht and en cultures get their own name columns, and every other
							// culture gets the default name. The break statements leave the switch
							// once a name is chosen.
							if (Language.Equals("zh-cht"))
							{
								displayData = new BasePublicCode(new Guid(hInput.Value)).FName_CHT;
								break;
							}
							if (Language.Equals("en"))
							{
								displayData = new BasePublicCode(new Guid(hInput.Value)).FName_EN;
								break;
							}
							displayData = new BasePublicCode(new Guid(hInput.Value)).FName;
						}
						else
						{
							displayData = "";
						}
						break;
					case "hrbaseitem":
						if(hInput.Value != null && hInput.Value.ToString() != string.Empty)
						{
							displayData = new HRBaseItem(new Guid(hInput.Value)).FName;
						}
						else
						{
							displayData = "";
						}
						break;
					default:
						if(hInput.Value != null && hInput.Value.ToString() != string.Empty)
						{
							displayData = Kingdee.ERP.HRMS.BusinessFacade.F7Search.F7Item.GetF7TableShowName(type, f7ShowText, "ID", hInput.Value);
						}
						else
						{
							displayData = "";
						}
						break;
				}
			}
			#endregion

			Literal lit = new Literal();
			string textBox = "textBox_" + dr["id"].ToString() + "&" + rowNum.ToString();
			string textBoxID = this.ClientID + "_" + textBox;				
			string hInputId = this.ClientID + "_" + hInput.ID;
			string strInitF7 = "";
			strInitF7 = InitF7Event(textBoxID,hInputId,f7Event,type,F7Parameter,f7ShowText);

			lit.Text = strInitF7;
			tc.Controls.Add(lit);
			
			TextBox ApplicantCode = new TextBox();
			// Whether the text box is read-only follows F7ReadOnly, which was just set from the
			// presence of a name column.
			ApplicantCode.CssClass = "f7textbox";
			ApplicantCode.ID = textBox;
			ApplicantCode.Text = displayData;
			if (F7ReadOnly)
			{
				ApplicantCode.CssClass = "f7textbox";
				ApplicantCode.ReadOnly = true;
                ApplicantCode.Attributes.Add("doubleclick", f7Event);
                ApplicantCode.Attributes.Add("onF7click", f7Event);
			}
			else
			{
				ApplicantCode.CssClass = "kdtext";
				ApplicantCode.ReadOnly = false;
			}
			tc.Controls.Add(ApplicantCode);
			
			System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
			image.Attributes.Add("onclick",f7Event);
			image.Style.Add("CURSOR","hand");
			image.Height =new Unit("18px");
			image.Width = new Unit("18px");
			image.ImageUrl = "../images/lookup.gif";
			image.ID = "Reason_IMG_" + dr["id"].ToString() + "&" + rowNum.ToString();
			image.ImageAlign = ImageAlign.AbsMiddle;

			tc.Controls.Add(image);

			if (!((bool)dr["allownull"]))
			{
				label = new Label();
				label.ForeColor = Color.Red;
				label.Width = new Unit(1);
				label.ID = "REDSTAR_" + dr["ID"].ToString().ToUpper() + "&" + rowNum.ToString();
				label.Text = "*";
				label.ToolTip = HRResource.GetResource("必填项！","009008048720");
				tc.Controls.Add(label);
				RequiredFieldValidator required = new RequiredFieldValidator();
				required.ControlToValidate = ApplicantCode.ID;
				required.ErrorMessage = "";
				tc.Controls.Add(required);
			}

			return tc;
		}

		/// <summary>
		/// Returns a script element defining the F7 search function. It calls GeneralSearch with
		/// the type, "false", 3, F7Range, the parameter and the show field. When the search returns
		/// a result, it copies the result's name into the text box and its id into the hidden
		/// input, which is what GetValue later reads.
		/// </summary>
		private string InitF7Event(string textBoxID , string hdF7ReturnID, string f7Event,string f7Type,string f7Parameter,string f7ShowField)
		{
			string strScript;

			strScript = "<script language=\"javascript\">function " + f7Event + "{ \t"+
				"var ret = GeneralSearch(\""+f7Type+"\",\"false\", 3, \"" + this.F7Range +
				"\", \"" + f7Parameter + "\", \"" + f7ShowField + "\");\t"+
				"if(ret != null){ document.all('" + textBoxID + "').value =ret.name;"+
				"document.all('" + hdF7ReturnID + "').value = ret.id;"+
				"}}</script>";

			//处理机构的时候，显示全名
			if (textBoxID.ToString().ToUpper().IndexOf("75FC2949-F3BF-47BB-AB16-A1041ED61C1C") != -1)
			{
				strScript = "<script language=\"javascript\">function " + f7Event + 
					"{ \t"+
					"var ret = GeneralSearch(\""+f7Type+"\",\"false\", 3, \"" + this.F7Range +
					"\", \"" + f7Parameter + "\", \"" + f7ShowField + "\");\t"+
					"if(ret != null){ document.all('" + textBoxID + "').value =ret.fullname;"+
					"document.all('" + hdF7ReturnID + "').value = ret.id;" +
					"}}</script>";
			}
			return strScript;
		}

		private string InitF7Event(string textBoxID , string hdF7ReturnID, string f7Event,string f7Type,string f7Parameter,string f7ShowField, string eventName)
		{
			string strScript;

			strScript = "<script language=\"javascript\">function " + f7Event + "{ \t"+
				"var ret = GeneralSearch(\""+f7Type+"\",\"false\", 3, \"" + this.F7Range +
				"\", \"" + f7Parameter + "\", \"" + f7ShowField + "\");\t"+
				"if(ret != null){ document.all('" + textBoxID + "').value =ret.name;"+
				"document.all('" + hdF7ReturnID + "').value = ret.id;}  " + eventName + "}</script>";

			//处理机构的时候，显示全名
			if (textBoxID.ToString().ToUpper().IndexOf("75FC2949-F3BF-47BB-AB16-A1041ED61C1C") != -1)
			{
				strScript = "<script language=\"javascript\">function " + f7Event + 
					"{ \t"+
					"var ret = GeneralSearch(\""+f7Type+"\",\"false\", 3, \"" + this.F7Range +
					"\", \"" + f7Parameter + "\", \"" + f7ShowField + "\");\t"+
					"if(ret != null){ document.all('" + textBoxID + "').value =ret.fullname;"+
					"document.all('" + hdF7ReturnID + "').value = ret.id;}  "	+eventName + "}</script>";
			}
			return strScript;
		}
		#endregion
		#region 产生缺省行
		/// <summary>
		/// 产生缺省行
		/// </summary>
		/// <param name="tableData"></param>
		/// <param name="tablefields"></param>
		/// <param name="displayall"></param>
		/// <returns></returns>
		private TableRow CreatNewRow(DataTable tableData,DataTable tablefields,bool displayall)
		{
			// Builds the blank insert row. It mirrors the rendering rules of the record rows but
			// creates empty editors, and it uses the first stored record, or a new empty row, only
			// as a template for option text.
			TableRow row ;
			TableCell cell ;
			CheckBox checkbox ;

			DataRow dr ;
			TableFactory tablefactory = new TableFactory() ;
			if(tableData.Rows.Count > 0)
			{
				dr = tableData.Rows[0] ;
			}
			else
			{
				dr = tableData.NewRow() ;
			}
			// The new row is numbered stored count + 1, and ModifySelected passes rowCount, which
			// ends at the same number. For example, with 3 records the existing inputs end in "&0"
			// to "&2", the new row's inputs end in "&4", and rowCount is 4.
			int rowNum = tableData.Rows.Count + 1 ;
			row = new TableRow() ;
			row.Height = new Unit("19px") ;
			row.BorderColor = Color.FromName("#bfbfbf") ;
			newRowID = Guid.NewGuid() ;
			row.ID = newRowID.ToString() ;
			row.Attributes.Add("itemID",newRowID.ToString()) ;
			cell = new TableCell() ;
			cell.Attributes.Add("nowrap","") ;
			cell.BorderWidth = new Unit("1px");
			checkbox = new CheckBox() ;
			// Starts checked like the record rows; in insert mode ModifySelected saves the new row
			// without looking at this box.
			checkbox.Checked = true ;
			cell.Controls.Add(checkbox) ;
			row.Cells.Add(cell) ;
			cell = new TableCell() ;
			cell.Attributes.Add("nowrap","") ;
			cell.BorderWidth = new Unit("1px");
			cell.Text = rowNum.ToString();
			row.Cells.Add(cell) ;
			for (int i = 0 ; i < tablefields.Rows.Count ; i ++)
			{
				string inputName = tablefields.Rows[i]["SysName"].ToString() ;
				Guid fieldItemident = new Guid(tablefields.Rows[i]["ID"].ToString());
				

				if (inputName.Equals(keyItemName) || inputName.Equals("ID"))
				{
				}
				else
				{
					// Same column filter and editability rules as the record rows in
					// CreateChildControls, so both kinds of row line up under the header.
					if(displayall || (
						tablefields.Rows[i]["IsLocked"] != null && 
						tablefields.Rows[i]["IsLocked"].ToString() != string.Empty && 
						bool.Parse(tablefields.Rows[i]["IsLocked"].ToString()) == false &&
						tablefields.Rows[i]["CategoryID"] != null && tablefields.Rows[i]["CategoryID"].ToString() != string.Empty &&  tablefields.Rows[i]["CategoryID"].ToString().Equals(fieldcategoryID.ToString()))
						)
					{

						bool isEditableField = false ;

						if(!displayall && tablefields.Rows[i]["CategoryID"].ToString()==fieldcategoryID.ToString())
						{
							isEditableField = true ;
						}
						
						bool isReadOnly = true ;
						if(tablefields.Rows[i]["IsLocked"] != null && tablefields.Rows[i]["IsLocked"].ToString() != string.Empty)
						{
							if(bool.Parse(tablefields.Rows[i]["IsLocked"].ToString()) == false)
							{
								isReadOnly = false ;
							}
							else
							{
								if(fieldItemident.ToString().ToUpper() == "4AC748D1-D2DB-4F02-A5C1-02536A964F23" || 
									fieldItemident.ToString().ToUpper() == "D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C"
									)//EMID和EM_ID字段
								{
									isReadOnly = false ;
								}
							}
						}

						if(displayall || isEditableField)
						{
							if(!isReadOnly )
							{
								if(tablefields.Rows[i]["SysName"].ToString().ToLower().Trim() == "isdefaultsingletonvalue")
								{
									cell = new TableCell() ;
									cell.Attributes.Add("nowrap","") ;
									cell.BorderWidth = new Unit("1px");
									Control unicontrol = BuildUnicodeControl(tablefields.Rows[i],rowNum) ;
									cell.Controls.Add(unicontrol);
									row.Cells.Add(cell);


									continue ;
								}

								//绑定F7操作
								if (tablefields.Rows[i]["RefFieldID"] != null && tablefields.Rows[i]["RefFieldID"].ToString() != string.Empty)
								{
									cell = new TableCell() ;
									cell.Attributes.Add("nowrap","") ;
									cell.BorderWidth = new Unit("1px");
									if (tablefields.Rows[i]["inputtype"].ToString().ToLower() == "f7")
									{
										cell = BuildF7(tablefields.Rows[i],rowNum,i) ;
									}
									else
									{
										Control refcontrol = BuildRefFieldControl(tablefields.Rows[i],rowNum) ;
										cell.Controls.Add(refcontrol) ;
									}
									row.Cells.Add(cell) ;
									continue ;
								}
							
								if(string.Compare(tablefields.Rows[i]["DataType"].ToString(),"datetime",true) == 0)
								{
									cell = BuildDatePicker(tablefields.Rows[i],rowNum);
									row.Cells.Add(cell);
									continue ;
								}

								cell = new TableCell() ;
								cell.Attributes.Add("nowrap","") ;
								cell.BorderWidth = new Unit("1px");
								Control control = BuildFieldControl(tablefields.Rows[i],rowNum) ;
								cell.Controls.Add(control) ;
								if(control is System.Web.UI.WebControls.TextBox)
								{
									// build validate control
									Control valcontrol = BuildValidateControl(tablefields.Rows[i],control) ;
									cell.Controls.Add(valcontrol) ;
								}
								row.Cells.Add(cell) ;
								continue ;
							}
						}
			

						// 只读显示
						if(tablefields.Rows[i]["RefFieldID"] != null && tablefields.Rows[i]["RefFieldID"].ToString() != string.Empty)
						{
							Guid refFieldItemident = new Guid(tablefields.Rows[i]["RefFieldID"].ToString()) ;
							Guid refShowFieldItemident = Guid.Empty ;
							object refShowFieldValue = null ;

							if (tablefields.Rows[i]["RefShowFieldID"] != null && tablefields.Rows[i]["RefShowFieldID"].ToString() != String.Empty)
							{
								cell = new TableCell() ;
								cell.Attributes.Add("nowrap","") ;
								cell.BorderWidth = new Unit("1px");
								if (tablefields.Rows[i]["inputtype"].ToString().ToLower() == "f7")
								{
									cell = BuildF7(tablefields.Rows[i],rowNum,i) ;
								}
								else
								{
									Control refcontrol = BuildRefFieldControl(tablefields.Rows[i],i) ;
									cell.Controls.Add(refcontrol) ;
								}
								row.Cells.Add(cell) ;
								continue ;
							}
							else
							{
								cell = new TableCell() ;
								cell.Attributes.Add("nowrap","") ;
								cell.BorderWidth = new Unit("1px");
								if (refShowFieldValue != null)
								{
									cell.Text = refShowFieldValue.ToString() ;
								}
								else
								{
									cell.Text = "&nbsp;" ;
								}
								row.Cells.Add(cell) ;
							}
						}
						else if(tablefactory.GetOptions(fieldItemident).Rows.Count > 0)
						{
							cell = new TableCell() ;
							cell.Attributes.Add("nowrap","") ;
							cell.BorderWidth = new Unit("1px");
							// Option-backed read-only fields show the option text of the first
							// stored record's value, or a non-breaking space when there are no
							// records.
							if(tableData.Rows.Count > 0)
							{
								cell.Text = tablefactory.GetInputOptionTextByValue(fieldItemident,dr[inputName].ToString()) ;
							}
							else
							{
								cell.Text = "&nbsp;";
							}
							row.Cells.Add(cell) ;
						}
						else
						{
							cell = new TableCell() ;
							cell.Attributes.Add("nowrap","") ;
							cell.BorderWidth = new Unit("1px");
							cell.Text = "&nbsp;" ;
							row.Cells.Add(cell) ;
						}
					}
			
				}
			}
			return row ;
		}
		#endregion
		#endregion
		#region 修改、删除 行
		/// <summary>
		/// 修改多行数据
		/// </summary>
		public void ModifySelected()
		{
			// Saves the grid. It needs the table, row state and metadata built by
			// CreateChildControls in the same request, so it must run after the child controls
			// exist.
			if (tbInfo == null)
			{
				return ;
			}

			// In insert mode only the new row is saved, using the ID and row number generated for
			// it in this request. CreatRows is then cleared so that ViewState no longer forces
			// insert mode.
			if(creatRow)
			{
				Save(newRowID,rowCount) ;
				CreatRows = false ;
			}
			else
			{
				// Walks from the last row down to row 1, skipping the header. Table row i holds
				// record number i - 1, so that number is passed as the control suffix.
				for(int i = tbInfo.Rows.Count - 1 ; i > 0 ; i --)
				{					
					Guid id = new Guid(tbInfo.Rows[i].ID) ;
					TableCell cell = tbInfo.Rows[i].Cells[0] ;
					// The first control of the first cell must be the row's selection checkbox; a
					// different cell layout would make this cast fail.
					CheckBox checkbox = (CheckBox)cell.Controls[0] ;
					if(checkbox.Checked)
					{
						Save(id,i-1) ;
					}
				
				}
			}
		}
		/// <summary>
		/// 删除选择的行
		/// </summary>
		public void DeleteSelected()
		{
			// Deletes every checked record row from the database and from the displayed table.
			if (tbInfo == null)
			{
				return ;
			}
			Guid rowId = Guid.Empty ;
			// The table ID comes from ViewState when set, otherwise from the request. When neither
			// is present, the Guid constructor throws.
			Guid deleteTableId = TableID != Guid.Empty ? TableID : new Guid(Page.Request.Params["TableID"]);

			TableFactory tablefactory = new TableFactory() ;
			// Walking backwards keeps the indexes of unvisited rows valid while rows are removed,
			// and index 0, the header, is never visited.
			for(int i = tbInfo.Rows.Count - 1 ; i > 0 ; i --)
			{
				rowId = new Guid(tbInfo.Rows[i].ID);
				TableCell tableCell = tbInfo.Rows[i].Cells[0];
				CheckBox checkbox = (CheckBox)tableCell.Controls[0] ;
				if(checkbox.Checked)
				{
					// Each delete passes the owner column and owner ID along with the row ID, and
					// the row is then removed from the table so the page shows the result without
					// rebuilding.
					tablefactory.DropTableRow(deleteTableId, rowId ,keyItemName ,keyItemID) ;
					tbInfo.Rows.RemoveAt(i) ;
				}
			}
		}
		#endregion

		#region Interface
		/// <summary>
		/// Always reports that posted data changed; RaisePostDataChangedEvent and
		/// RaisePostBackEvent below do nothing, so the postback interfaces trigger no server-side
		/// work.
		/// </summary>
		public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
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
