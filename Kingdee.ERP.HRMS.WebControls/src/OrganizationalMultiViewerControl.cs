/*
 * Renders a read-only HTML table of the rows in a configured data table that belong to one
 * employee, organizational unit or position. CreateChildControls reads the table and key ids from
 * request parameters and lets non-empty ViewState-backed properties override them. It then picks
 * the key column and the view and input category ids for that key type. Next it decides which
 * field definitions to show from the query string, writes a header row of field names, fetches the
 * matching rows through TableFactory, and formats each cell by reference, input option or SQL data
 * type. The postback members accept post data but raise no events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace Kingdee.ERP.HRMS.WebControls
{
	/// <summary>
	/// ParseChildren(false) makes nested markup parse as child controls, and INamingContainer
	/// prefixes the row IDs set below with this control's ID.
	/// </summary>
	[DefaultProperty("Text")]
	[ToolboxData("<{0}:OrganizationalMultiViewerControl runat=server></{0}:OrganizationalMultiViewerControl>")]
	[ParseChildren(false, "OrganizationalMultiViewerControl")]
	public class OrganizationalMultiViewerControl : Control,IPostBackDataHandler, IPostBackEventHandler, INamingContainer
	{

        public void btn_onclick(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Holds a user name set explicitly; while it stays null, the getter falls back to the
        /// request identity.
        /// </summary>
        private string userName = null;

        /// <summary>
        /// These form three pairs, a view category and an input category for each key type;
        /// CreateChildControls copies one pair by itemType.
        /// </summary>
        readonly Guid unitViewId = new Guid("DCB51886-4057-4FF9-9E14-927FACD57ABD");
        readonly Guid unitInputId = new Guid("21315438-0125-4BC9-86B5-0CB77BC0385F");
        readonly Guid PositionViewId = new Guid("398583E1-C162-4332-B318-811D61C41917");
        readonly Guid PositionInputId = new Guid("4FE4242C-8A4E-4AFF-9473-5A0A9B182F3F");
        readonly Guid EmployeeInputId = new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA");
        readonly Guid EmployeeViewId = new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}");

        /// <summary>
        /// 如果Page.Session["UserName"]未定义。建议使用该属性。
        /// </summary>
        public string UserName
        {
            get
            {
             
                // Only null falls back, so an explicitly set empty string is returned as is, and
                // CreateChildControls then tries the session value.
                if (userName != null)
                {
                    return userName;
                }
                // Needs a live HttpContext; outside a request this dereferences null.
                return HttpContext.Current.User.Identity.Name;
            }
            set
            {
                userName = value;
            }
        }
		#region 属性

        public Guid TableID
        {
            get
            {
                // The Guid is stored in ViewState and rebuilt from its string, so the value
                // survives postbacks; Guid.Empty means not set, and CreateChildControls then keeps
                // the request value.
                if (ViewState["tableID"] != null)
                    return new Guid(ViewState["tableID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["tableID"] = value;
            }
        }

        public Guid EmployeeID
        {
            get
            {
                // Same ViewState pattern as TableID; a non-empty value overrides the EmployeeID
                // request parameter.
                if (ViewState["EmployeeID"] != null)
                    return new Guid(ViewState["EmployeeID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["EmployeeID"] = value;
            }
        }

        public Guid UnitID
        {
            get
            {
                // Same ViewState pattern; a non-empty value overrides the UnitID request
                // parameter.
                if (ViewState["UnitID"] != null)
                    return new Guid(ViewState["UnitID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["UnitID"] = value;
            }
        }

        public Guid PositionID
        {
            get
            {
                // Same ViewState pattern; a non-empty value overrides the PositionID request
                // parameter.
                if (ViewState["PositionID"] != null)
                    return new Guid(ViewState["PositionID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["PositionID"] = value;
            }
        }
        #endregion

    

		#region Render()

        /// <summary>
        /// The only child control; every header and data row is added to it.
        /// </summary>
        private System.Web.UI.WebControls.Table tbInfo;
        private Guid tableid;
        private Guid emid;
        private Guid unitid;
        private Guid positionid;
        /// <summary>
        /// Column used to filter GetTableData; set by the last key block that runs.
        /// </summary>
        private Guid fieldID;
        private Guid keyItemID;
        private Guid fieldcategoryID;
        private Guid viewcategoryID;
        //数据键名
        protected string keyItemName;
        //用于区分数据键类型
        protected int itemType;
        /// <summary>
        /// Stays null when no key id is given, which later yields an empty DataTable and a
        /// header-only table.
        /// </summary>
        protected object fieldvalue;
        protected DataTable datatable;
        protected DataTable fields;
		protected override void CreateChildControls()
		{
            
            // The table is added before any checks, so an early return still leaves an empty table
            // in the control tree.
            tbInfo = new System.Web.UI.WebControls.Table();
            Controls.Add(tbInfo);
            
            tbInfo.CssClass = "solidborder reportTable content";
            tbInfo.GridLines = GridLines.Both;
            tbInfo.BorderColor = Color.FromName("#9e9e9e");

            // Request.Params searches the query string, form, cookies and server variables; a
            // value that is not a Guid makes the Guid constructor throw a FormatException.
            if (Page.Request.Params["TableID"] != null && Page.Request.Params["TableID"].ToString() != string.Empty)
            {
                tableid = new Guid(Page.Request.Params["TableID"]);
            }
            if (Page.Request.Params["EmployeeID"] != null && Page.Request.Params["EmployeeID"].ToString() != string.Empty)
            {
                emid = new Guid(Page.Request.Params["EmployeeID"]);
            }
            if (Page.Request.Params["UnitID"] != null && Page.Request.Params["UnitID"].ToString() != string.Empty)
            {
                unitid = new Guid(Page.Request.Params["UnitID"]);
            }
            if (Page.Request.Params["PositionID"] != null && Page.Request.Params["PositionID"].ToString() != string.Empty)
            {
                positionid = new Guid(Page.Request.Params["PositionID"]);
            }

            #region 获取参数（相关信息表（T_BD_BASETABLE）中存储的containTable， 员工id（mid），组织单元id（unitid），职位id（positionid），
            //如果已设置属性则设置
            if (TableID != Guid.Empty)
            {
                // Properties set in code or markup win over request parameters.
                tableid = TableID;
            }
            if (EmployeeID != Guid.Empty)
            {
                emid = EmployeeID;
            }
            if (UnitID != Guid.Empty)
            {
                unitid = UnitID;
            }
            if (PositionID != Guid.Empty)
            {
                positionid = PositionID;
            }
            // Without a table id nothing else is built, not even the header row.
            if (tableid == Guid.Empty) return;
            #endregion

            TableFactory tableFactory = new TableFactory();
            // The employee, unit and position blocks run in this order, and each overwrites
            // fieldID, keyItemName, keyItemID, itemType and fieldvalue. If several ids are given,
            // position wins over unit and unit over employee. For example, EmployeeID and UnitID
            // together give itemType 2 and filter rows by the unit column.
            if (emid != Guid.Empty)
            {
                    // Candidate key columns are tried by system name EM_ID, then EMID, then ID,
                    // and last by display name; the first non-empty field id wins.
                    fieldID = tableFactory.GetTableFieldBySysName(tableid, "EM_ID");
                    keyItemName = "EM_ID";
                    keyItemID = emid;
                    itemType = 1;
                if (fieldID == Guid.Empty)
                {
                    fieldID = tableFactory.GetTableFieldBySysName(tableid, "EMID");
                    keyItemName = "EMID";
                }
                if (fieldID == Guid.Empty)
                {
                    fieldID = tableFactory.GetTableFieldBySysName(tableid, "ID"); keyItemName = "ID";
                }
                if (fieldID == Guid.Empty)
                {
                    // This lookup by display name does not touch keyItemName, so it stays "ID".
                    fieldID = tableFactory.GetTableFieldByName(tableid, "员工ID");
                }
                if (fieldID == Guid.Empty)
                {
                    // No usable key column means the table does not fit this key type, so
                    // rendering fails with a localized message.
                    throw new Exception(HRResource.GetResource("不合法的员工信息表", "009008048819"));
                }
                fieldvalue = emid;
            }
            if (unitid != Guid.Empty)
            {
                // Candidates are UnitID, then ID, then two display names; the same overwrite rules
                // apply.
                fieldID = tableFactory.GetTableFieldBySysName(tableid, "UnitID");
                keyItemName = "UnitID";
                keyItemID = unitid;
                itemType = 2;
                if (fieldID == Guid.Empty)
                {
                    fieldID = tableFactory.GetTableFieldBySysName(tableid, "ID");
                    keyItemName = "ID";
                }
                if (fieldID == Guid.Empty)
                {
                    fieldID = tableFactory.GetTableFieldByName(tableid, "组织单元ID");
                }
                if (fieldID == Guid.Empty)
                {
                    fieldID = tableFactory.GetTableFieldByName(tableid, "组织单元");
                }
                if (fieldID == Guid.Empty)
                {
                    throw new Exception(HRResource.GetResource("不合法的组织单元信息表", "009008048822"));
                }
                fieldvalue = unitid;
            }
            if (positionid != Guid.Empty)
            {
                // Candidates are PositionID, then ID, then one display name.
                fieldID = tableFactory.GetTableFieldBySysName(tableid, "PositionID");
                keyItemName = "PositionID";
                keyItemID = positionid;
                itemType = 3;
                if (fieldID == Guid.Empty)
                {
                    fieldID = tableFactory.GetTableFieldBySysName(tableid, "ID");
                    keyItemName = "ID";
                }
                if (fieldID == Guid.Empty)
                {
                    fieldID = tableFactory.GetTableFieldByName(tableid, "职位ID");
                }
                if (fieldID == Guid.Empty)
                {
                    throw new Exception(HRResource.GetResource("不合法的职位信息表", "009008048824"));
                }
                fieldvalue = positionid;
            }

			//获取设置
            switch(itemType)
            {
                // With no key id, itemType is still 0 and falls to the default employee pair;
                // fieldvalue is null, so no data rows follow.
                case 1:
                    {
                        viewcategoryID = EmployeeViewId;
                        fieldcategoryID = EmployeeInputId;
                    }; break;
                case 2:
                    {
                        viewcategoryID = unitViewId;
                        fieldcategoryID = unitInputId;
                    }; break;
                case 3:
                    {
                        viewcategoryID = PositionViewId;
                        fieldcategoryID = PositionInputId;
                    }; break;
                default:
                    {
                        viewcategoryID = EmployeeViewId;
                        fieldcategoryID = EmployeeInputId;
                    }; break;
            }

			//添加标题
            TableRow titleRow = new TableRow();
            // The first header cell titles the 1-based sequence column added to each data row.
            titleRow.CssClass = "DataListTitle";
            titleRow.Height = new Unit("38px");
            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            cell.Text = HRResource.GetResource("序号", "009008048825");
            titleRow.Cells.Add(cell);
            bool displayAll = false;
            //查询字符串里是否定义了displayAll参数
            string displayAllStr = Page.Request.QueryString["DisplayAll"];
            if (displayAllStr != null)
            {
                try
                {
                    displayAll = Boolean.Parse(displayAllStr.ToLower());
                }
                catch
                {
                    displayAll = false;
                }
            }
            //是否来自员工查询界面
            bool isFromEmpBaseInfo = false;
            // Parsed the same way; when true, this flag takes priority over DisplayAll both in
            // picking the fields and in the visibility test.
            string isFromEmpBaseInfoStr = Page.Request.QueryString["IsFromEmpBaseInfo"];
            if (isFromEmpBaseInfoStr != null)
            {
                try
                {
                    isFromEmpBaseInfo = Boolean.Parse(isFromEmpBaseInfoStr.ToLower());
                }
                catch
                {
                    isFromEmpBaseInfo = false;
                }
            }

            if (isFromEmpBaseInfo)
            {
                // For this one table, every field is listed with no user lookup.
                if (tableid == new Guid("E013AE15-5ED6-404E-A862-FF1E9230434F"))
                {
                    fields = tableFactory.GetFields(tableid);
                }
                else
                {

                    // The explicit or identity user name is tried first; if it is empty, the
                    // session value is used. The user's Owner.ID then selects a per-owner field
                    // list.
                    string userName = this.UserName;
                    if (userName.Length == 0 && HttpContext.Current.Session.Contents["UserNameForK3"] != null)
                    {
                        userName = HttpContext.Current.Session.Contents["UserNameForK3"].ToString();
                    }

                    User user = User.GetUser(userName);
                    fields = tableFactory.GetEmployeeFieldList(tableid, user.Owner.ID);
                }
            } 
            else if (!displayAll)
            {
                // The default path lists only the fields of the view category chosen by itemType.
                fields = tableFactory.GetFieldsByCategory(tableid, viewcategoryID);
            }
            else
            {
                fields = tableFactory.GetFields(tableid);
            }
            // The count includes the ID and key columns that the loops skip, so it can exceed the
            // visible columns. For example, ten fields including ID and EM_ID give "10" but at
            // most eight named header cells.
            tbInfo.Attributes.Add("fieldsCount", fields.Rows.Count.ToString());
            //增加客户端id属性
            tbInfo.Attributes.Add("id", ClientID);
            for (int i = 0; i < fields.Rows.Count; i++)
			{
                //排除掉ID和keyItemName相同的数据
                if (fields.Rows[i]["SysName"].ToString() == "ID" || fields.Rows[i]["SysName"].ToString() == keyItemName)
                    continue;
				//当不显示全部字段并且该字段不是查看类型字段当时候，不显示该字段
                if (isFromEmpBaseInfo || displayAll || ((!displayAll && fields.Rows[i]["CategoryID"] != null && fields.Rows[i]["CategoryID"].ToString() != string.Empty && fields.Rows[i]["CategoryID"].ToString() == viewcategoryID.ToString())))
				{
                    cell = new TableCell();
                    cell.Attributes.Add("nowrap", "");
					cell.BorderWidth = new Unit("1px");
                    cell.Text = fields.Rows[i]["Name"].ToString();
					titleRow.Cells.Add(cell);
				}
			}

			//添加标题行
			tbInfo.Rows.Add(titleRow);

			//获取表数据
            if (fieldvalue != null)
            {
                // Returns the rows of the table whose key column equals the chosen key id.
                datatable = tableFactory.GetTableData(tableid, fieldID, fieldvalue);
            }
            else
            {
                datatable = new DataTable();
            }
			//添加数据行

            for (int j = 0; j < datatable.Rows.Count; j++)
			{
                DataRow dataRow = datatable.Rows[j];
                TableRow row = new TableRow();
                row.Height = new Unit("19px");
                row.BorderColor = Color.FromName("#bfbfbf");
                // Every data table must have an ID column; its value becomes both the row ID and
                // the itemID attribute for client script.
                row.ID = dataRow["ID"].ToString();
                row.Attributes.Add("itemID", dataRow["ID"].ToString());

                cell = new TableCell();

                cell.BorderWidth = new Unit("1px");
                // j starts at 0, so the first row shows 1.
                cell.Text = (j + 1).ToString();
                row.Cells.Add(cell);

                for (int i = 0; i < fields.Rows.Count; i++)
				{
                    string sysName = fields.Rows[i]["SysName"].ToString();
                    // The field's own ID drives the reference and input-option lookups below.
                    Guid ID = new Guid(fields.Rows[i]["ID"].ToString());
                    //排除掉ID和keyItemName相同的数据
                    if (sysName == keyItemName || sysName == "ID")
                        continue;
					//当不显示全部字段并且该字段不是查看类型字段当时候，不显示该字段
                    if (isFromEmpBaseInfo || displayAll || (fields.Rows[i]["CategoryID"] != null && fields.Rows[i]["CategoryID"].ToString() != string.Empty && fields.Rows[i]["CategoryID"].ToString() == viewcategoryID.ToString()))
                    {
                        // DataType names are parsed case-insensitively into SqlDbType; a name that
                        // is not a member throws.
                        SqlDbType dataType = (SqlDbType)Enum.Parse(typeof(SqlDbType), fields.Rows[i]["DataType"].ToString(), true);
                        // A cell's format is picked in order: reference field, then input option,
                        // then plain data type.
                        if (fields.Rows[i]["RefFieldID"] != null && fields.Rows[i]["RefFieldID"].ToString() != string.Empty)
                        {
                            cell = new TableCell();
							cell.BorderWidth = new Unit("1px");
                            Guid myRefFieldID = new Guid(fields.Rows[i]["RefFieldID"].ToString());
                            Guid RefShowFieldID = Guid.Empty;
                            object valueText = null;
                            // The display value is only looked up when a show field is set; the
                            // business type id is passed when present and Guid.Empty otherwise.
                            if(fields.Rows[i]["RefShowFieldID"]!=null&&fields.Rows[i]["RefShowFieldID"].ToString()!=string.Empty)
                           {
                                    RefShowFieldID = new Guid(fields.Rows[i]["RefShowFieldID"].ToString());
                                    if (fields.Rows[i]["FBusinessTypeID"] != null && fields.Rows[i]["FBusinessTypeID"].ToString() != string.Empty)
                                    {
                                        valueText = tableFactory.RefDisplayValue(ID, myRefFieldID, RefShowFieldID, dataRow[sysName], new Guid(fields.Rows[i]["FBusinessTypeID"].ToString()));
                                    }
                                    else
                                    {
                                        valueText = tableFactory.RefDisplayValue(ID, myRefFieldID, RefShowFieldID, dataRow[sysName], Guid.Empty);
                                    }
                            }
                            if (valueText != null)
                            {
                                cell.Text = valueText.ToString();
                            }
                            else
                            {
                                // A non-breaking space keeps empty cells drawn with their borders;
                                // the other branches use the same filler.
                                cell.Text = "&nbsp;";
                            }
                            row.Cells.Add(cell);
                        }
                        else if (fields.Rows[i]["InputOptionID"] != null && fields.Rows[i]["InputOptionID"].ToString() != string.Empty)
                        {
							cell = new TableCell();
							cell.BorderWidth = new Unit("1px");
                            // Bit values show a localized yes or no rather than option text;
                            // DBNull gets the filler.
                            if (dataType == SqlDbType.Bit)
                            {
                                if (dataRow[sysName] != System.DBNull.Value)
                                {
                                    bool boolValue = Data.DbUtils.GetBooleanValue(dataRow[sysName].ToString());
                                    string boolText = boolValue.ToString().ToLower();
                                    cell.Text = boolText == "true" ? HRResource.GetResource("是", "009008048827") : HRResource.GetResource("否", "009008048828");
                                }
                                else
                                {
                                    cell.Text = "&nbsp;";
                                }
                            }
                            else
                            {
                                // Other option fields map the stored value, as a string, to its
                                // option text.
                                cell.Text = tableFactory.GetInputOptionTextByValue(ID, dataRow[sysName].ToString());
                            }
                            row.Cells.Add(cell);
                        }
                        else
                        {
                            cell = new TableCell();
							cell.BorderWidth = new Unit("1px");
                            switch (dataType)
                            {
                                case SqlDbType.Bit:
                                    if (dataRow[sysName] != System.DBNull.Value)
                                    {
                                        string boolText = Data.DbUtils.GetBooleanValue(dataRow[sysName].ToString()).ToString().ToLower();
                                        cell.Text = boolText == "true" ? HRResource.GetResource("是", "009008048829") : HRResource.GetResource("否", "009008048830");
                                    }
                                    else
                                    {
                                        cell.Text = "&nbsp;";
                                    }
                                    break;
                                case SqlDbType.DateTime:
                                case SqlDbType.SmallDateTime:

                                    if (datatable.Rows.Count > 0 && dataRow[sysName] != null && !Convert.IsDBNull(dataRow[sysName]))
                                    {
                                        try
                                        {
                                            DateTime datetime = (DateTime)dataRow[sysName];
                                            // MinValue and 1900-01-01 both count as no date;
                                            // DateTime.Parse and ToShortDateString follow the
                                            // current culture.
                                            if (datetime != DateTime.MinValue && datetime != DateTime.Parse("1900-1-1"))
                                            {
                                                cell.Text = datetime.ToShortDateString();
                                            }
                                            else
                                            {
                                                cell.Text = "&nbsp;";
                                            }
                                        }
                                        catch
                                        {
                                            // A value that is not a DateTime fails the cast and is
                                            // shown as its raw string.
                                            cell.Text = dataRow[sysName].ToString();
                                        }
                                    }
                                    else
                                    {
                                        cell.Text = "&nbsp;";
                                    }
                                    break;
                                case SqlDbType.Image:
                                    cell.Text = "<img src='../images/amail_1.gif ' style='cursor:hand' onclick=\"hrefclick('" + dataRow["ID"].ToString() + "','" + Page.Server.UrlEncode(Page.Session["ConnectionString"].ToString()) + "')\" border='0' />";
                                    break;
                                case SqlDbType.Decimal:
                                    if (datatable.Rows.Count > 0)
                                    {
										if (fields.Rows[i]["FWeiSu"] != System.DBNull.Value)
										{
											// FWeiSu sets the decimal places, using the en-US
											// format with no group separator. For example, weiSu 2
											// and 1234.5 give "1234.50". The cast needs FWeiSu to
											// be an int column.
											int weiSu = (int)fields.Rows[i]["FWeiSu"];
											System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
											numberFormat.NumberGroupSeparator = string.Empty;                               
											numberFormat.NumberDecimalDigits = weiSu;
											if (dataRow[sysName] != System.DBNull.Value)
											{
												cell.Text = ((decimal)(dataRow[sysName])).ToString("N", numberFormat);
											}
										}
										else
										{
											// With no FWeiSu, the decimal is shown by its default
											// ToString.
											cell.Text = dataRow[sysName].ToString();
										}
                                    }
                                    else
                                    {
                                        cell.Text = "&nbsp;";
                                    }
                                    break;
                                default:
                                    // Text of all other types is HTML-encoded before it goes into
                                    // the cell.
                                    cell.Text = datatable.Rows.Count > 0 ? HttpUtility.HtmlEncode(dataRow[sysName].ToString()) : "&nbsp;";
                                    break;
                            }
                            row.Cells.Add(cell);
                        }
                    }

				}
				tbInfo.Rows.Add(row);
			}
		}
		#endregion

        public virtual Boolean LoadPostData(String postDataKey, System.Collections.Specialized.NameValueCollection values)
        {
            // Always reports changed data, so wherever the page passes post data here it will call
            // RaisePostDataChangedEvent, which is empty.
            return true;
        }

        public void RaisePostBackEvent(String eventArgument)
        {
        }

        public virtual void RaisePostDataChangedEvent()
        {
        }
    }
}
