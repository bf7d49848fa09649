/*
 * Builds a read-only grid of the child records linked to one owner record in a configurable table,
 * and lets a page delete the rows whose checkbox is ticked. CreateChildControls resolves the
 * table, owner ID, item type, key field name and source ID from the query string or view state. It
 * then picks the field list by category or by the user's data rights, writes a header row, and
 * writes one row per record with each value formatted by field kind. DeleteSelected reads the row
 * IDs set during that build, so it only works after the grid has been built in the same request.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using System.Collections.Specialized;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using System.Drawing;
using Table = System.Web.UI.WebControls.Table;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace Kingdee.ERP.HRMS.WebControls
{
    /// <summary>
    /// OrganizationalMultiInputShowControl 的摘要说明。
    /// </summary>
    [
    DefaultProperty("Text"),
    ToolboxData("<{0}:OrganizationalMultiInputShowControl runat=server></{0}:OrganizationalMultiInputShowControl>"),
    ParseChildren(false, "OrganizationalMultiInputShowControl"),
    ]
    public class OrganizationalMultiInputShowControl : Control, IPostBackDataHandler, IPostBackEventHandler, INamingContainer
    {
        /// <summary>
        /// Paired view and input category IDs. GetViewcategoryID and GetFieldcategoryID pick one
        /// pair by itemType: 1 employee, 2 unit, 3 position, 4 applicant, and any other value falls
        /// back to the employee pair.
        /// </summary>
        private readonly Guid unitViewId = new Guid("DCB51886-4057-4FF9-9E14-927FACD57ABD");

        private readonly Guid unitInputId = new Guid("21315438-0125-4BC9-86B5-0CB77BC0385F");

        private readonly Guid PositionViewId = new Guid("398583E1-C162-4332-B318-811D61C41917");

        private readonly Guid PositionInputId = new Guid("4FE4242C-8A4E-4AFF-9473-5A0A9B182F3F");

        private readonly Guid EmployeeInputId = new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA");

        private readonly Guid EmployeeViewId = new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}");

        private readonly Guid ApplicantViewId = new Guid("ED39E5DD-FB48-4409-9734-703D9AFB51F5");

        private readonly Guid ApplicantInputId = new Guid("F753C4F2-DBF6-417E-AEAA-C259343E445C");

        /// <summary>
        /// Created in CreateChildControls and null until then; DeleteSelected returns early while
        /// it is null.
        /// </summary>
        private Table tbInfo;

        /// <summary>
        /// Effective table ID for this request: the query-string TableID, replaced by the TableID
        /// property when that is set.
        /// </summary>
        private Guid tableid;

        /// <summary>
        /// Owner record ID whose child rows are loaded, resolved with the same precedence as
        /// tableid: query string first, then the OID property.
        /// </summary>
        private Guid oid;

        /// <summary>
        /// Field ID of the column named by keyItemName, or Guid.Empty when no key name is given;
        /// GetTableData uses it to match records against oid.
        /// </summary>
        private Guid keyFieldID;

        /// <summary>
        /// Input category that limits the visible columns when DisplayAll is off.
        /// </summary>
        private Guid fieldcategoryID;

        private Guid viewcategoryID;

        /// <summary>
        /// Set only on the DisplayAll path for tables other than one fixed table ID; it decides
        /// whether fields are restricted to the user's own employee record.
        /// </summary>
        private User CurrentUser;
        /// <summary>
        /// Records loaded for the owner; each DataRow becomes one grid row.
        /// </summary>
        protected DataTable datatable;

        protected DataTable fields;
        private string userName;

        /// <summary>
        /// 表格，查看页面中拿到此联系人的信息显示部分
        /// </summary>
        public Table TbInfo
        {
            get { return tbInfo; }
        }

        public void btn_onclick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Guid 表id
        /// </summary>
        public Guid TableID
        {
            // Kept in ViewState so the value survives postbacks. Guid.Empty means unset, and in
            // that case CreateChildControls keeps the query-string TableID.
            get
            {
                if (ViewState["tableID"] != null)
                {
                    return new Guid(ViewState["tableID"].ToString());
                }
                return Guid.Empty;
            }

            set
            {
                ViewState["tableID"] = value;
            }
        }

        /// <summary>
        /// int 'itemType' type
        /// </summary>
        public int itemType
        {
            // Returns 0 when unset or empty, which both category lookups treat as the employee
            // case. A non-numeric stored value makes int.Parse throw.
            get
            {
                if (ViewState["itemType"] != null && ViewState["itemType"].ToString() != String.Empty)
                {
                    return int.Parse(ViewState["itemType"].ToString());
                }
                return 0;
            }
            set
            {
                ViewState["itemType"] = value;
            }
        }

        /// <summary>
        /// string 'keyItemName'
        /// </summary>
        public string keyItemName
        {
            // Empty string when unset; an empty key name makes GetFieldID skip its lookup and
            // leave keyFieldID as Guid.Empty.
            get
            {
                if (ViewState["keyItemName"] != null && ViewState["keyItemName"].ToString() != String.Empty)
                {
                    return ViewState["keyItemName"].ToString();
                }
                return String.Empty;
            }

            set
            {
                ViewState["keyItemName"] = value;
            }
        }

        /// <summary>
        /// oid
        /// </summary>
        public Guid OID
        {
            // Same ViewState pattern as TableID; when set, it overrides the OID query parameter.
            get
            {
                if (ViewState["OID"] != null)
                {
                    return new Guid(ViewState["OID"].ToString());
                }
                return Guid.Empty;
            }

            set
            {
                ViewState["OID"] = value;
            }
        }

        /// <summary>
        /// 数据表信息来源ID
        /// </summary>
        protected Guid SourceID
        {
            // When non-empty, CreateChildControls adds a sourceID condition to the data query.
            get
            {
                if (ViewState["SourceID"] != null &&
                    ViewState["SourceID"].ToString() != String.Empty)
                {
                    return new Guid(ViewState["SourceID"].ToString());
                }
                return Guid.Empty;
            }

            set
            {
                ViewState["SourceID"] = value;
            }
        }
        /// <summary>
        ///  获得当前用户名
        /// </summary>
        public string UserName
        {
            // An explicitly assigned name wins; otherwise the current request's identity name is
            // used. When that is empty, CreateChildControls falls back to a session value.
            get
            {
                if (userName != null)
                {
                    return userName;
                }

                return HttpContext.Current.User.Identity.Name;
            }

            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// Builds the whole grid on each request in four steps: resolve the parameters, choose the
        /// field list, write the header row, then write one row per record. It returns with an
        /// empty table when no table ID can be found. The header loop and the data loop must apply
        /// the same skip and category rules, or cells shift under the wrong headings.
        /// </summary>
        protected override void CreateChildControls()
        {
            tbInfo = new Table();
            Controls.Add(tbInfo);
            tbInfo.CssClass = "solidborder reportTable content";
            // Client-side hook: selecting a row calls the page script f_domodify().
            tbInfo.Attributes.Add("onrowselected", "f_domodify();");
            tbInfo.GridLines = GridLines.Both;
            tbInfo.BorderColor = Color.FromName("#9e9e9e");
            tbInfo.Attributes.Add("bordercolor", "#737373");
            TableRow newRow;
            TableCell newCell;
            CheckBox nchk;
            TableFactory tableFac = new TableFactory();

            // The query-string TableID is read first, and a non-empty TableID property then
            // overrides it. new Guid throws on a malformed parameter.
            if (Page.Request.Params["TableID"] != null &&
                Page.Request.Params["TableID"].ToString() != String.Empty)
            {
                tableid = new Guid(Page.Request.Params["TableID"]);
            }
            if (TableID != Guid.Empty)
            {
                tableid = TableID;
            }
            // Without a table nothing can be loaded, so only the empty table added above is
            // rendered.
            if (tableid == Guid.Empty)
            {
                return;
            }
            if (Page.Request.Params["OID"] != null &&
                Page.Request.Params["OID"].ToString() != String.Empty)
            {
                oid = new Guid(Page.Request.Params["OID"]);
            }
            // Query values are written into the ViewState-backed properties, so they persist in
            // view state across postbacks.
            if (Page.Request.Params["itemType"] != null &&
                Page.Request.Params["itemType"].ToString() != String.Empty)
            {
                itemType = int.Parse(Page.Request.Params["itemType"].ToString());
            }
            if (Page.Request.Params["keyItemName"] != null &&
                Page.Request.Params["keyItemName"].ToString() != String.Empty)
            {
                keyItemName = Page.Request.Params["keyItemName"].ToString();
            }
            if (Page.Request.Params["SourceID"] != null &&
                Page.Request.Params["SourceID"].ToString() != String.Empty)
            {
                SourceID = new Guid(Page.Request.Params["SourceID"].ToString());
            }

            // Unlike TableID, the OID parameter goes straight into the field, and the OID property
            // replaces it when set.
            if (OID != Guid.Empty)
            {
                oid = OID;
            }
            //ID
            object id = oid;

            // GetFieldID reads tableid and keyItemName, so it must run after both are resolved
            // above.
            keyFieldID = GetFieldID();

            // The category IDs must be set before the field list is chosen, because the
            // non-DisplayAll path and the column filters both use fieldcategoryID.
            GetViewcategoryID(itemType);
            GetFieldcategoryID(itemType);

            bool displayAll = false;
            // DisplayAll is lower-cased before parsing. For example, "TRUE" becomes true, while
            // "yes" makes bool.Parse throw and falls back to false.
            string displayAllQS = Page.Request.QueryString["DisplayAll"];
            if (displayAllQS != null)
            {
                try
                {
                    displayAll = bool.Parse(displayAllQS.ToLower());
                }
                catch
                {
                    displayAll = false;
                }
            }
            bool appentNew = false;
            // IsApplicant=true makes DisplayAll show every field without the per-user restriction.
            string strAppentNew = Page.Request.QueryString["IsApplicant"];
            if (strAppentNew != null)
            {
                try
                {
                    appentNew = bool.Parse(strAppentNew.ToLower());
                }
                catch
                {
                    appentNew = false;
                }
            }
            bool IsShowPrivacy = false;
            // Privacy filtering is on only when FValue in the first row of system parameter
            // EmpDataRight is "1" after trimming; a missing parameter or empty result leaves it
            // off.
            DataTable dtPrivacyLookUp = BaseInfo.GetSysParamValue("EmpDataRight");
            if (dtPrivacyLookUp != null && dtPrivacyLookUp.Rows.Count > 0)
            {
                string privacyLookUpValue = dtPrivacyLookUp.Rows[0]["FValue"].ToString().ToLower();
                IsShowPrivacy = privacyLookUpValue.Trim() == "1" ? true : false;
            }

            DataTable fields;
            // Without DisplayAll, only the item type's input category is used. With DisplayAll
            // every field is used, except that a non-admin, non-anonymous user with privacy on
            // gets only the fields allowed for their own employee record. That exception does not
            // apply on the applicant path or for one fixed table ID.
            if (!displayAll)
            {
                fields = tableFac.GetFieldsByCategory(tableid, fieldcategoryID);
            }
            else
            {
                if (!appentNew)
                {
                    if (new Guid("E013AE15-5ED6-404E-A862-FF1E9230434F") == tableid)
                    {
                        fields = tableFac.GetFields(tableid);
                    }
                    else
                    {
                        string userName = UserName;
                        // An empty request identity falls back to the UserNameForK3 session value
                        // when one is present.
                        if (userName.Length == 0 && HttpContext.Current.Session.Contents["UserNameForK3"] != null)
                        {
                            userName = HttpContext.Current.Session.Contents["UserNameForK3"].ToString();
                        }

                        CurrentUser = User.GetUser(userName);
                        if (SysManager.GetAdminType(CurrentUser.Account) == AdminTypeEnum.None && IsShowPrivacy != false && CurrentUser.UserType != UserTypeEnum.Anonymous)
                        {
                            fields = tableFac.GetFieldsByEmployee(tableid, CurrentUser.Owner.ID);
                        }
                        else
                        {
                            fields = tableFac.GetFields(tableid);
                        }
                    }
                }
                else
                {
                    fields = tableFac.GetFields(tableid);
                }
            }
            // fieldsCount is the full field count, including ID, key and other columns that the
            // loops below skip.
            tbInfo.Attributes.Add("fieldsCount", fields.Rows.Count.ToString());
            tbInfo.Attributes.Add("id", ClientID);

            // Defaults to true; only a parseable false hides the checkbox column. DeleteSelected
            // expects that checkbox in the first cell of each row.
            bool displayCheckbox = true;
            string displayCheckboxQS = Page.Request.QueryString["DisplayCheckBox"];
            if (displayCheckboxQS != null)
            {
                try
                {
                    displayCheckbox = bool.Parse(displayCheckboxQS.ToLower());
                }
                catch
                {
                    displayCheckbox = true;
                }
            }

            // Header row: an optional selection column, a sequence-number column, then one heading
            // per shown field.
            newRow = new TableRow();
            newRow.CssClass = "DataListTitle";
            newRow.Height = new Unit("38px");
            if (displayCheckbox)
            {
                newCell = new TableCell();
                newCell.Attributes.Add("nowrap", "");
                newCell.BorderWidth = new Unit("1px");
                newCell.Text = HRResource.GetResource("选择","009008048809");
                newRow.Cells.Add(newCell);
            }

            newCell = new TableCell();
            newCell.Attributes.Add("nowrap", "");
            newCell.BorderWidth = new Unit("1px");

            newCell.Text = HRResource.GetResource("序号","009008048810");
            newRow.Cells.Add(newCell);

            for (int i = 0; i < fields.Rows.Count; i++)
            {
                Guid id1 = new Guid(fields.Rows[i]["ID"].ToString());
                // ID, the key field and ApplicantID are never shown, and the data loop below skips
                // the same names so columns stay aligned.
                if (fields.Rows[i]["SysName"].ToString() == "ID" ||
                    fields.Rows[i]["SysName"].ToString() == keyItemName ||
                    fields.Rows[i]["SysName"].ToString() == "ApplicantID")
                {
                    continue;
                }
                if (displayAll ||
                    (fields.Rows[i]["CategoryID"] != null &&
                    fields.Rows[i]["CategoryID"].ToString() != String.Empty &&
                    fields.Rows[i]["CategoryID"].ToString() == fieldcategoryID.ToString()))
                {
                    newCell = new TableCell();
                    newCell.Attributes.Add("nowrap", "");
                    newCell.BorderWidth = new Unit("1px");
                    // Two fixed field IDs get localized headings instead of the field Name; the
                    // data loop fills their values from FPositionName and FUnitFullName.
                    switch (id1.ToString().ToUpper())
                    {
                        case "EF4DEC59-4E07-4DE9-AB5D-E39241A18447":
                            newCell.Text = HRResource.GetResource("职位", "009008048816");
                            break;
                        case "75FC2949-F3BF-47BB-AB16-A1041ED61C1C":
                            newCell.Text = HRResource.GetResource("组织单元全名称", "009008048817");
                            break;
                        default:
                            newCell.Text = fields.Rows[i]["Name"].ToString();
                            break;
                    }  
                    newRow.Cells.Add(newCell);
                }
            }
            tbInfo.Rows.Add(newRow);


            if (id != null)
            {
                if (SourceID != Guid.Empty)
                {
                    // Loads the records whose key field equals oid; with a SourceID, the extra
                    // condition also limits them to that source.
                    datatable = tableFac.GetTableData(tableid, keyFieldID, id,
                                            "  and sourceID ='" + SourceID.ToString() + "'");
                }
                else
                {
                    datatable = tableFac.GetTableData(tableid, keyFieldID, id);
                }
            }
            else
            {
                datatable = new DataTable();
            }
            // One grid row per record, in the order GetTableData returns them.
            for (int k = 0; k < datatable.Rows.Count; k++)
            {
                DataRow dr = datatable.Rows[k];

                newRow = new TableRow();
                newRow.Height = new Unit("19px");
                newRow.BorderColor = Color.FromName("#bfbfbf");
                // The record ID becomes the row's server ID and its itemID attribute;
                // DeleteSelected parses this ID back into a Guid.
                newRow.ID = dr["ID"].ToString();
                newRow.Attributes.Add("itemID", dr["ID"].ToString());
                if (displayCheckbox)
                {
                    newCell = new TableCell();
                    newCell.Attributes.Add("nowrap", "");
                    newCell.BorderWidth = new Unit("1px");
                    nchk = new CheckBox();
                    newCell.Controls.Add(nchk);

                    newRow.Cells.Add(newCell);
                }

                newCell = new TableCell();
                newCell.BorderWidth = new Unit("1px");
                // 1-based sequence number; for example, the third record shows 3.
                newCell.Text = (k + 1).ToString();
                newRow.Cells.Add(newCell);


                for (int j = 0; j < fields.Rows.Count; j++)
                {
                    string name = fields.Rows[j]["SysName"].ToString();
                    Guid id2 = new Guid(fields.Rows[j]["ID"].ToString());
                    if (name == keyItemName || name == "ID" || name == "ApplicantID")
                    {
                        continue;
                    }
                    // This check runs before the category filter, so ownerID is set on the row
                    // even when that field's column is hidden.
                    if (id2 == new Guid("E85F46D2-3E4D-4FBA-9170-BC2835462CB4"))
                    {
                        newRow.Attributes.Add("ownerID", dr[name].ToString());
                    }
                    if (displayAll ||
                        (fields.Rows[j]["CategoryID"] != null &&
                        fields.Rows[j]["CategoryID"].ToString() != String.Empty &&
                        fields.Rows[j]["CategoryID"].ToString() == fieldcategoryID.ToString()))
                    {

                        // DataType is parsed into SqlDbType ignoring case, so "datetime" gives
                        // DateTime, and an unknown name throws. The branches below are tried in
                        // order: the two fixed fields, reference fields, input-option fields, then
                        // the data type.
                        SqlDbType sqldbtype = (SqlDbType)Enum.Parse(typeof(SqlDbType), fields.Rows[j]["DataType"].ToString(), true);
              
                        if (id2.ToString().ToUpper() == "EF4DEC59-4E07-4DE9-AB5D-E39241A18447" ||
                            id2.ToString().ToUpper() == "75FC2949-F3BF-47BB-AB16-A1041ED61C1C")
                        {
                            newCell = new TableCell();
                            newCell.BorderWidth = new Unit("1px");
                            if (datatable.Rows.Count > 0)
                            {
                                if (id2.ToString().ToUpper() == "EF4DEC59-4E07-4DE9-AB5D-E39241A18447")
                                {
                                    newCell.Text = HttpUtility.HtmlEncode(dr["FPositionName"].ToString());
                                }
                                else
                                {
                                    newCell.Text = HttpUtility.HtmlEncode(dr["FUnitFullName"].ToString());
                                }
                            }
                            else
                            {
                                newCell.Text = "&nbsp;";
                            }
                            newRow.Cells.Add(newCell);
                        }
                        else if (fields.Rows[j]["RefFieldID"] != null && fields.Rows[j]["RefFieldID"].ToString() != String.Empty)
                        {
                            newCell = new TableCell();
                            newCell.BorderWidth = new Unit("1px");
                            // The lookup value is shown only when RefShowFieldID is set.
                            // FBusinessTypeID is passed when present, otherwise Guid.Empty. A null
                            // result leaves the cell blank.
                            Guid referenceTableId = new Guid(fields.Rows[j]["RefFieldID"].ToString());
                            Guid refShowTableId = Guid.Empty;
                            Object displayValue = null;
                            if (fields.Rows[j]["RefShowFieldID"] != null &&
                                fields.Rows[j]["RefShowFieldID"].ToString() != String.Empty)
                            {
                                refShowTableId = new Guid(fields.Rows[j]["RefShowFieldID"].ToString());
                                if (fields.Rows[j]["FBusinessTypeID"] != null && fields.Rows[j]["FBusinessTypeID"].ToString() != String.Empty)
                                {
                                    displayValue = tableFac.RefDisplayValue(id2, referenceTableId,
                                        refShowTableId, dr[name], new Guid(fields.Rows[j]["FBusinessTypeID"].ToString()));
                                }
                                else
                                {
                                    displayValue = tableFac.RefDisplayValue(id2, referenceTableId,
                                    refShowTableId, dr[name], Guid.Empty);
                                }
                            }
                            if (displayValue != null)
                            {
                                newCell.Text = HttpUtility.HtmlEncode(displayValue.ToString());
                            }
                            else
                            {
                                newCell.Text = "&nbsp;";
                            }

                            newRow.Cells.Add(newCell);
                        }
                        else if (fields.Rows[j]["InputOptionID"] != null &&
                            fields.Rows[j]["InputOptionID"].ToString() != String.Empty)
                        {
                            newCell = new TableCell();
                            newCell.BorderWidth = new Unit("1px");
                            // Bit fields with an option list show a localized yes/no via
                            // DbUtils.GetBooleanValue, and a blank cell for DBNull. Other option
                            // fields show the option text for the stored value.
                            if (sqldbtype == SqlDbType.Bit)
                            {
                                if (dr[name] != DBNull.Value)
                                {
                                    string strDisplayValue = DbUtils.GetBooleanValue(dr[name].ToString()).ToString().ToLower();
                                    newCell.Text = (strDisplayValue == "true") ? HRResource.GetResource("是","009008048811") : HRResource.GetResource("否","009008048812");
                                }
                                else
                                {
                                    newCell.Text = "&nbsp;";
                                }
                            }
                            else
                            {
                                newCell.Text = HttpUtility.HtmlEncode(tableFac.GetInputOptionTextByValue(id2, dr[name].ToString()));
                            }
                            newRow.Cells.Add(newCell);
                        }
                        else if (sqldbtype == SqlDbType.Bit)
                        {
                            newCell = new TableCell();
                            newCell.BorderWidth = new Unit("1px");
                            if (dr[name] != DBNull.Value)
                            {
                                string bolDBvalue = DbUtils.GetBooleanValue(dr[name].ToString()).ToString().ToLower();
                                newCell.Text = (bolDBvalue == "true") ? HRResource.GetResource("是", "009008048813") : HRResource.GetResource("否", "009008048808");
                            }
                            else
                            {
                                newCell.Text = "&nbsp;";
                            }
                            newRow.Cells.Add(newCell);

                        }
                        else if ((sqldbtype == SqlDbType.DateTime) || (sqldbtype == SqlDbType.SmallDateTime))
                        {
                            newCell = new TableCell();
                            newCell.BorderWidth = new Unit("1px");
                            // Null dates render blank, except for one fixed field ID, which shows
                            // a localized resource label instead.
                            if ((datatable.Rows.Count > 0) && (dr[name] != null) && (!Convert.IsDBNull(dr[name])))
                            {
                                try
                                {
                                    DateTime DBDateTimeValue = (DateTime)dr[name];

                                    // DateTime.MinValue and 1900-01-01 both count as no date and
                                    // are shown blank. A value that does not cast to DateTime goes
                                    // to the catch and is shown as encoded text.
                                    if ((DBDateTimeValue != DateTime.MinValue) && (DBDateTimeValue != DateTime.Parse("1900-1-1")))
                                    {
                                        newCell.Text = DBDateTimeValue.ToShortDateString();
                                    }
                                    else
                                    {
                                        newCell.Text = "&nbsp;";
                                    }
                                }
                                catch
                                {
                                    newCell.Text = HttpUtility.HtmlEncode(dr[name].ToString());
                                }
                            }
                            else
                            {
                                if (fields.Rows[j]["ID"].ToString() == "ac84316b-56a9-4cc1-ab91-6a545f601048")
                                {
                                    newCell.Text = HRResource.GetResource("至今", "009008048814");
                                }
                                else
                                {
                                    newCell.Text = "&nbsp;";
                                }
                            }
                            newRow.Cells.Add(newCell);
                        }
                        else if (sqldbtype == SqlDbType.Image)
                        {
                            newCell = new TableCell();
                            newCell.BorderWidth = new Unit("1px");

                            // Image data is not rendered. The cell shows an icon whose click calls
                            // the page script hrefclick with the row ID and the URL-encoded
                            // session ConnectionString.
                            newCell.Text = "<img src='../images/amail_1.gif ' style='cursor:hand' onclick=\"hrefclick('" +
                                dr["ID"].ToString() + "','" + Page.Server.UrlEncode(Page.Session["ConnectionString"].ToString()) + "')\" border='0' />";
                            newRow.Cells.Add(newCell);
                        }
                        else
                        {
                            newCell = new TableCell();
                            newCell.BorderWidth = new Unit("1px");
                            if (datatable.Rows.Count > 0)
                            {
                                // For one fixed table ID, the Name column becomes a link that
                                // calls hrefclick like the image cell; all other text is
                                // HTML-encoded.
                                if (name == "Name" && tableid == new Guid("9B262E37-B055-4C74-8665-BA570919B5A9"))
                                {
                                    newCell.Text = "<a style=\"CURSOR: hand; COLOR: blue; TEXT-DECORATION: underline\" onclick=\"hrefclick('" + dr["ID"].ToString() + "','" + Page.Server.UrlEncode(Page.Session["ConnectionString"].ToString()) + "')\">" + HttpUtility.HtmlEncode(dr[name].ToString()) + "</a>";
                                }
                                else
                                {
                                    newCell.Text = HttpUtility.HtmlEncode(dr[name].ToString());
                                }
                            }
                            else
                            {
                                newCell.Text = "&nbsp;";
                            }
                            newRow.Cells.Add(newCell);
                        }
                    }
                }
                tbInfo.Rows.Add(newRow);
            }
        }



        /// <summary>
        /// GetViewcategoryID
        /// </summary>
        /// <param name="itemtype"></param>
        private void GetViewcategoryID(int itemType)
        {
            System.Int32 varEnumValue = (System.Int32)(itemType);
            // Stores the view category for itemType in viewcategoryID. For example, 3 selects
            // PositionViewId, and 0 or any unlisted value falls back to EmployeeViewId.
            switch (varEnumValue)
            {
                case 1:
                    viewcategoryID = EmployeeViewId;
                    break;
                case 2:
                    viewcategoryID = unitViewId;
                    break;
                case 3:
                    viewcategoryID = PositionViewId;
                    break;
                case 4:
                    viewcategoryID = ApplicantViewId;
                    break;
                default:
                    viewcategoryID = EmployeeViewId;
                    break;
            }
            return;
        }

        /// <summary>
        /// GetFieldcategoryID
        /// </summary>
        /// <param name="itemtype"></param>
        private void GetFieldcategoryID(int itemType)
        {
            // Reads the itemType property, which CreateChildControls also passes in. For example,
            // 2 gives unitInputId, and unlisted values give EmployeeInputId.
            switch (this.itemType)
            {
                case 1:
                    fieldcategoryID = EmployeeInputId;
                    break;
                case 2:
                    fieldcategoryID = unitInputId;
                    break;
                case 3:
                    fieldcategoryID = PositionInputId;
                    break;
                case 4:
                    fieldcategoryID = ApplicantInputId;
                    break;
                default:
                    fieldcategoryID = EmployeeInputId;
                    break;
            }
            return;
        }
        /// <summary>
        /// GetFieldID
        /// 
        /// </summary>
        /// <returns></returns>
        private Guid GetFieldID()
        {
            TableFactory tableFac = new TableFactory();
            Guid fieldID = Guid.Empty;
            // Without a key name the lookup is skipped and Guid.Empty is returned.
            if (keyItemName != String.Empty)
            {

                fieldID = tableFac.GetTableFieldBySysName(
                   tableid, keyItemName);
            }
            return fieldID;
        }

        /// <summary>
        /// DeleteSelected
        /// </summary>
        public void DeleteSelected()
        {
            // Needs the grid built by CreateChildControls in this request; before that, tbInfo is
            // null and nothing is deleted.
            if (tbInfo == null)
            {
                return;
            }
            Guid itemID;
            Guid tabltID = Guid.Empty;
            // Here the query-string TableID wins, otherwise the tableid resolved during
            // CreateChildControls is used, where the property overrides the query.
            if (Page.Request.Params["TableID"] != null &&
               Page.Request.Params["TableID"].ToString() != String.Empty)
            {
                tabltID = new Guid(Page.Request.Params["TableID"]);
            }
            else
            {
                tabltID = tableid;
            }
            TableCell nCell;
            CheckBox nchk;
            TableFactory tableFac = new TableFactory();
            // Walks from the last row down to 1 so that RemoveAt does not shift rows not yet
            // visited; row 0 is the header, which has no ID. Each checked row is dropped from the
            // table using its ID, the key name and oid, then removed from the grid.
            for (int i = tbInfo.Rows.Count - 1; i > 0; i--)
            {
                itemID = new Guid(tbInfo.Rows[i].ID);
                nCell = tbInfo.Rows[i].Cells[0];
                // Assumes the first cell holds the selection checkbox that is added when
                // DisplayCheckBox is on.
                nchk = (CheckBox)nCell.Controls[0];

                if (nchk.Checked)
                {
                    tableFac.DropTableRow(tabltID, itemID, keyItemName, oid);
                    tbInfo.Rows.RemoveAt(i);
                }
            }
        }



        #region IPostBackDataHandler LoadPostData

        /// <summary>
        /// LoadPostData
        /// </summary>
        /// <param name="postDataKey"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
        {
            // Always reports changed data, so whenever ASP.NET calls this, the empty
            // RaisePostDataChangedEvent follows.
            return true;
        }


        #endregion


        #region IPostBackEventHandler RaisePostBackEvent

        /// <summary>
        /// RaisePostBackEvent
        /// </summary>
        /// <param name="eventArgument"></param>
        public void RaisePostBackEvent(string eventArgument)
        {

        }

        #endregion

        #region IPostBackDataHandler RaisePostDataChangedEvent

        /// <summary>
        /// RaisePostDataChangedEvent
        /// </summary>
        public virtual void RaisePostDataChangedEvent()
        {

        }
        #endregion
    }
}
