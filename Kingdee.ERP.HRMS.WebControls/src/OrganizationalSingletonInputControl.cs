/*
 * Renders one record of a configurable data table as a two-column ASP.NET table of field labels
 * and values, and writes edits back. CreateChildControls resolves the table id, record key and
 * mode flags from the request or view state, loads the record and a field list through
 * TableFactory, and adds for each field either read-only text or an input from the Build* helpers,
 * plus a hidden metadata cell. Save must run afterwards in the same request: it reuses fields and
 * datatable, reads inputs through GetValue, and hands SQL fragments to one TableFactory write.
 * Field-id based control IDs link builders, GetValue and client scripts.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Table = System.Web.UI.WebControls.Table;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace Kingdee.ERP.HRMS.WebControls
{
    /// <summary>
    /// Acts as a naming container, so child IDs such as "hdDate_&lt;id&gt;" render with this
    /// control's ClientID and an underscore in front; that is why the F7 and date scripts build
    /// client ids as ClientID + "_" + id. The postback interfaces have empty bodies, and posted
    /// values are read straight from child controls in Save.
    /// </summary>
    public class OrganizationalSingletonInputControl : System.Web.UI.Control, IPostBackDataHandler, IPostBackEventHandler, INamingContainer
    {
        #region 私有变量
        /// <summary>
        /// Root table built in CreateChildControls. GetValue and Save search it with FindControl,
        /// so before child controls exist GetValue reports every field as not found.
        /// </summary>
        private Table tbInfo;

        /// <summary>
        /// When true, the chosen field list is narrowed afterwards to the session-held
        /// FilterFieldCollection; set from the SingletonFields query value and forced on by the
        /// SingletonFields property.
        /// </summary>
        private bool isFromFilter = false;	//用于判断是否是由过滤的字段信息翻过来的

        /// <summary>
        /// Working table id: the TableID query value, replaced by the TableID property whenever
        /// that is non-empty. If both are empty, CreateChildControls stops after adding the empty
        /// table.
        /// </summary>
        private Guid tableid;

        /// <summary>
        /// Key value of the record, matched against the keyItemName column when loading, in Save's
        /// WHERE clause and in every create call. The OID property wins over the query string when
        /// non-empty.
        /// </summary>
        private Guid oid;

        /// <summary>
        /// Specific row to edit. Non-empty, it selects the row-id overload of GetTableData, makes
        /// multi-input mode use the first loaded row, and makes Save call UpdateMulti when data
        /// exists.
        /// </summary>
        private Guid rowid;

        /// <summary>
        /// Fallback F7 lookup type used when a field's FF7Parameter does not split into three '~'
        /// parts; taken from the F7Type query value and overridden by the F7Type property.
        /// </summary>
        private string type;

        /// <summary>
        /// Id of the field whose SysName equals keyItemName, found by GetFieldID; Guid.Empty when
        /// keyItemName is blank. Passed to the TableFactory loaders together with the key value.
        /// </summary>
        private Guid keyFieldID;

        /// <summary>
        /// Input category chosen from itemType by GetFieldcategoryID. Outside DisplayAll mode only
        /// fields whose CategoryID equals it are rendered and saved, except that the OtherInputId
        /// value lets every field with a non-empty CategoryID through.
        /// </summary>
        private Guid fieldcategoryID;

        /// <summary>
        /// Set from itemType by GetViewcategoryID.
        /// </summary>
        private Guid viewcategoryID;

        /// <summary>
        /// Shared TableFactory created in the constructor; it serves the record load, field lists,
        /// option lists and every write issued by Save. Several helpers create their own
        /// TableFactory instead.
        /// </summary>
        private TableFactory table;
        /// <summary>
        /// Resolved in CreateChildControls from the request identity; its admin type, UserType and
        /// Owner decide whether a rights-restricted field list is loaded.
        /// </summary>
        private User CurrentUser;

        /// <summary>
        /// Record data loaded in CreateChildControls. Besides supplying values, its row count is
        /// the signal used both for prefilling inputs and for Save's choice between updating and
        /// creating a row.
        /// </summary>
        protected DataTable datatable;
        /// <summary>
        /// Field metadata, one row per column, read through columns such as SysName, ID, Name,
        /// DataType, InputType, AllowNull, IsLocked, CategoryID, RefFieldID and the F7 settings.
        /// Save returns at once when this is null or empty, so it depends on CreateChildControls
        /// having filled it.
        /// </summary>
        protected DataTable fields;
        /// <summary>
        /// Each BuildF7 overload names its client function f7_event1(), f7_event2() and so on from
        /// this counter and then increments it; BuildFixedF7 names its function from SysFieldName
        /// and leaves the counter alone.
        /// </summary>
        private int _f7Count = 1;//用于f7控件中习惯文件编译的JS函数名称

        /// <summary>
        /// Fixed category ids: GetViewcategoryID and GetFieldcategoryID map itemType 1 to 5 onto
        /// the matching view and input pair, and OtherInputId is both the input-category fallback
        /// and the value that disables the category filter.
        /// </summary>
        private Guid unitViewId = new Guid("DCB51886-4057-4FF9-9E14-927FACD57ABD");
        private Guid unitInputId = new Guid("21315438-0125-4BC9-86B5-0CB77BC0385F");
        private Guid PositionViewId = new Guid("398583E1-C162-4332-B318-811D61C41917");
        private Guid PositionInputId = new Guid("4FE4242C-8A4E-4AFF-9473-5A0A9B182F3F");
        private Guid EmployeeInputId = new Guid("8B6C9D54-3C40-4F37-8D95-972DA66D59CA");
        private Guid EmployeeViewId = new Guid("{A7EBAFF2-BB3B-4CD2-B97B-846383CE18F6}");
        private Guid ApplicantViewId = new Guid("ED39E5DD-FB48-4409-9734-703D9AFB51F5");
        private Guid ApplicantInputId = new Guid("F753C4F2-DBF6-417E-AEAA-C259343E445C");
        private Guid TrainningRecordViewId = new Guid("ED3967DD-FB48-4409-9734-703D9AFB51F5");
        private Guid TrainningRecordInputId = new Guid("F75774F2-DBF6-417E-AEAA-C259343E445C");
        private Guid OtherInputId = new Guid("095D44FA-3EE3-4627-81D6-269586678115");

        #endregion

        #region 属性
        /// <summary>
        /// 表格行
        /// </summary>
        public Table TbInfo
        {
            // Null until CreateChildControls has run.
            get
            {
                return this.tbInfo;
            }
        }

        /// <summary>
        /// Stored in view state and 0 when absent; a non-empty itemType query value overwrites it
        /// on every CreateChildControls, and int.Parse throws on non-numeric text. Values outside 1
        /// to 5 fall to the default categories, and 1 also enables the certificate rules in
        /// BuildValidateControl.
        /// </summary>
        public int itemType
        {
            get
            {
                if (ViewState["itemType"] != null && ViewState["itemType"].ToString() != string.Empty)
                    return int.Parse(ViewState["itemType"].ToString());
                return 0;
            }
            set
            {
                ViewState["itemType"] = value;
            }
        }

        /// <summary>
        /// SysName of the key column. Fields with this SysName are never rendered, Save only
        /// records their DataType, and Save's WHERE clause compares this column with oid. Blank
        /// leaves keyFieldID at Guid.Empty.
        /// </summary>
        public string keyItemName
        {
            get
            {
                if (ViewState["keyItemName"] != null && ViewState["keyItemName"].ToString() != string.Empty)
                    return ViewState["keyItemName"].ToString();
                return string.Empty;
            }
            set
            {
                ViewState["keyItemName"] = value;
            }
        }

        /// <summary>
        /// Width text for the label column; an empty stored string counts as unset and yields
        /// "20%". It is passed to the Unit constructor, so it must be a form Unit can parse, such
        /// as "120px" or "30%".
        /// </summary>
        public string FirstColWidth
        {
            get
            {
                if (ViewState["FirstColWidth"] != null && ViewState["FirstColWidth"].ToString() != string.Empty)
                    return ViewState["FirstColWidth"].ToString();
                return "20%";
            }
            set
            {
                ViewState["FirstColWidth"] = value;
            }
        }

        /// <summary>
        /// Same rules as FirstColWidth for the value column, defaulting to "80%".
        /// </summary>
        public string SecondColWidth
        {
            get
            {
                if (ViewState["SecondColWidth"] != null && ViewState["SecondColWidth"].ToString() != string.Empty)
                    return ViewState["SecondColWidth"].ToString();
                return "80%";
            }
            set
            {
                ViewState["SecondColWidth"] = value;
            }
        }

        /// <summary>
        /// Stored as a Guid and read back by parsing its text. When non-empty it overrides the
        /// TableID query value; the ApplicantID removal step in DisplayAll mode compares this
        /// property, not the working tableid.
        /// </summary>
        public Guid TableID
        {
            get
            {
                if (ViewState["tableID"] != null)
                    return new Guid(ViewState["tableID"].ToString());
                return Guid.Empty;
            }
            set
            {
                ViewState["tableID"] = value;
            }
        }

        /// <summary>
        /// When non-empty it replaces the OID query value in CreateChildControls.
        /// BuildValidateControl also reads this property directly to load the employee for
        /// certificate checks.
        /// </summary>
        public Guid OID
        {
            get
            {
                if (ViewState["OID"] != null)
                    return new Guid(ViewState["OID"].ToString());
                return Guid.Empty;
            }
            set
            {
                ViewState["OID"] = value;
            }
        }

        /// <summary>
        /// Non-empty switches loading to GetAccessoryTableData, leaves one fixed field out of the
        /// table, and makes Save pass the id to the create overloads; a new multi-input entry then
        /// starts from the first existing accessory row instead of a blank one.
        /// </summary>
        public Guid AccessoryID
        {
            get
            {
                if (ViewState["AccessoryID"] != null)
                    return new Guid(ViewState["AccessoryID"].ToString());
                return Guid.Empty;
            }
            set
            {
                ViewState["AccessoryID"] = value;
            }
        }

        /// <summary>
        /// Overrides the RowID query value when non-empty.
        /// </summary>
        public Guid RowID
        {
            get
            {
                if (ViewState["RowID"] != null)
                    return new Guid(ViewState["RowID"].ToString());
                return Guid.Empty;
            }
            set
            {
                ViewState["RowID"] = value;
            }
        }

        /// <summary>
        /// Only a true value matters: it forces isFromFilter on, while false leaves whatever the
        /// query string set. bool.Parse throws if view state holds other text.
        /// </summary>
        public bool SingletonFields
        {
            get
            {
                if (ViewState["SingletonFields"] != null && bool.Parse(ViewState["SingletonFields"].ToString()))
                    return true;
                return false;
            }
            set
            {
                ViewState["SingletonFields"] = value;
            }
        }

        /// <summary>
        /// In DisplayAll mode this selects the report-specific field list for users with restricted
        /// data rights; a non-empty query value overwrites it.
        /// </summary>
        public bool IsFromOutOfPosition
        {
            get
            {
                if (ViewState["IsFromOutOfPosition"] != null && bool.Parse(ViewState["IsFromOutOfPosition"].ToString()))
                    return true;
                return false;
            }
            set
            {
                ViewState["IsFromOutOfPosition"] = value;
            }
        }

        /// <summary>
        /// Name passed to OutOfPositionFactory.CreateOutOfPosition and to GetFieldsByEmployee when
        /// IsFromOutOfPosition applies.
        /// </summary>
        public string OutOfPositionReportName
        {
            get
            {
                if (ViewState["OutOfPositionReportName"] != null)
                    return ViewState["OutOfPositionReportName"].ToString();
                return string.Empty;
            }
            set
            {
                ViewState["OutOfPositionReportName"] = value;
            }
        }

        /// <summary>
        /// Kept in session rather than view state, so every instance in the same session reads and
        /// replaces the same collection. Null when nothing is stored, and that null is handed as is
        /// to GetFieldsFromFieldCollection.
        /// </summary>
        public TableFieldCollection FilterFieldCollection
        {
            get
            {
                if (System.Web.HttpContext.Current.Session["SingletonFieldCollection"] != null)
                {
                    return (TableFieldCollection)System.Web.HttpContext.Current.Session["SingletonFieldCollection"];
                }
                return null;
            }
            set
            {
                System.Web.HttpContext.Current.Session["SingletonFieldCollection"] = value;
            }
        }

        /// <summary>
        /// Height applied by both BuildTextArea overloads, "60px" by default; TextAreaWidth below
        /// works the same way with "75%".
        /// </summary>
        public Unit TextAreaHeight
        {
            get
            {
                if (ViewState["TextAreaHeight"] == null)
                    return new Unit("60px");
                else
                    return (Unit)ViewState["TextAreaHeight"];
            }
            set
            {
                ViewState["TextAreaHeight"] = value;
            }
        }

        public Unit TextAreaWidth
        {
            get
            {
                if (ViewState["TextAreaWidth"] == null)
                    return new Unit("75%");
                else
                    return (Unit)ViewState["TextAreaWidth"];
            }
            set
            {
                ViewState["TextAreaWidth"] = value;
            }
        }

        /// <summary>
        /// Written when the SourceID query value is present. Save adds it only to the INSERT column
        /// list, so updates never change that column.
        /// </summary>
        protected Guid SourceID
        {
            get
            {
                if (ViewState["SourceID"] != null && ViewState["SourceID"].ToString() != string.Empty)
                    return new Guid(ViewState["SourceID"].ToString());
                return Guid.Empty;
            }
            set
            {
                ViewState["SourceID"] = value;
            }
        }

        /// <summary>
        /// 判断该实例是否有数据
        /// </summary>
        public bool HasData
        {
            // True once CreateChildControls has loaded a row or has started a new multi-input
            // entry. Nothing here sets it back to false, so a true value persists in view state
            // across postbacks.
            get
            {
                if (ViewState["HasData"] != null && ViewState["HasData"].ToString() != string.Empty && bool.Parse(ViewState["HasData"].ToString()))
                    return true;
                return false;
            }
            set
            {
                ViewState["HasData"] = value;
            }
        }

        /// <summary>
        /// Overrides the F7Type query value as the fallback F7 type when non-empty.
        /// </summary>
        public string F7Type
        {
            get
            {
                if (ViewState["F7Type"] != null)
                    return ViewState["F7Type"].ToString();
                return string.Empty;
            }
            set
            {
                ViewState["F7Type"] = value;
            }
        }

        /// <summary>
        /// Read by both InitF7Event overloads as the fourth GeneralSearch argument for every F7
        /// field on the control, whatever range the field's own FF7Parameter holds.
        /// </summary>
        public string F7Range
        {
            get
            {
                if (ViewState["F7Range"] != null)
                    return ViewState["F7Range"].ToString();
                return string.Empty;
            }
            set
            {
                ViewState["F7Range"] = value;
            }
        }

        /// <summary>
        /// Fallback range piece when a field's FF7Parameter cannot be split into three parts.
        /// </summary>
        public string F7Parameter
        {
            get
            {
                if (ViewState["F7Parameter"] != null)
                    return ViewState["F7Parameter"].ToString();
                return string.Empty;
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
                    return ViewState["F7ParShowText"].ToString();
                return string.Empty;
            }
            set
            {
                ViewState["F7ParShowText"] = value;
            }
        }

        /// <summary>
        /// Fallback parameter piece for F7 fields. Together with a non-empty F7InputHiddenValue it
        /// also makes empty F7 fields render as a disabled preset text box with a hidden value
        /// instead of a lookup.
        /// </summary>
        public string F7ShowText
        {
            get
            {
                if (ViewState["F7ShowText"] != null)
                    return ViewState["F7ShowText"].ToString();
                return string.Empty;
            }
            set
            {
                ViewState["F7ShowText"] = value;
            }
        }

        /// <summary>
        /// Preset id written into the hidden "hdF7Return_" input of an empty F7 field when
        /// F7ShowText is also set, so GetValue returns it on save.
        /// </summary>
        public string F7InputHiddenValue
        {
            get
            {
                if (ViewState["F7InputHiddenValue"] != null)
                    return ViewState["F7InputHiddenValue"].ToString();
                return string.Empty;
            }
            set
            {
                ViewState["F7InputHiddenValue"] = value;
            }
        }

        /// <summary>
        /// Rewritten by every F7 builder from whether the field has an FF7NameFieldID and read back
        /// at once, so after rendering it holds the state of the last F7 field built. True means a
        /// read-only text box filled only through the lookup.
        /// </summary>
        public bool F7ReadOnly
        {
            get
            {
                if (ViewState["F7ReadOnly"] != null && bool.Parse(ViewState["F7ReadOnly"].ToString()))
                    return true;
                return false;
            }
            set
            {
                ViewState["F7ReadOnly"] = value;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Only the shared TableFactory is created here; everything else is set up in
        /// CreateChildControls.
        /// </summary>
        public OrganizationalSingletonInputControl()
        {
            table = new TableFactory();
        }
        #endregion

        #region 方法
        /// <summary>
        /// 注册一段特定的脚本到页面上
        /// </summary>
        public void RegisterCustomerJs()
        {
            // The include is registered under the key "Startup"; if anything on the page has
            // already registered a startup script with that key, this include is skipped.
            string script = "<script language=JavaScript src='../js/OrganizationalSingletonInputControl.js'>";
            script += "</script>";
            if (!Page.IsStartupScriptRegistered("Startup"))
            {
                Page.RegisterStartupScript("Startup", script);
            }
        }

        /// <summary>
        /// Runs the whole build in a fixed order: resolve ids and flags, compute the key field and
        /// categories, load the record and pick dr, resolve the user's rights, choose the field
        /// list, emit one row per field, then adjust the change-type markers. Field filtering needs
        /// fieldcategoryID and prefilling needs dr, so the earlier steps cannot move later.
        /// </summary>
        protected override void CreateChildControls()
        {
            RegisterCustomerJs();
            // The table is added before any early return, so once this method has run GetValue and
            // Save always find tbInfo, even without a table id.
            tbInfo = new Table();
            Controls.Add(tbInfo);
            tbInfo.CssClass = "solid_border content";
            tbInfo.BackColor = Color.FromName("#f9faf3");
            tbInfo.BorderColor = Color.FromName("#9e9e9e");
            tbInfo.GridLines = GridLines.Both;

            // new Guid throws FormatException on malformed text, so a bad TableID, OID, SourceID
            // or RowID in the request fails the page before anything is rendered.
            if (Page.Request.Params["TableID"] != null && Page.Request.Params["TableID"].ToString() != string.Empty)
            {
                tableid = new Guid(Page.Request.Params["TableID"]);
            }

            if (TableID != Guid.Empty)
                tableid = TableID;
            // With no table id nothing else is built; fields stays null, which later makes Save
            // return without writing.
            if (tableid == Guid.Empty)
                return;
            // Page.Request[...] searches the query string, form, cookies and server variables, so
            // these values may also arrive with a post; IsApplicant, and Save's DisplayAll and
            // MultiInput, are read from the query string only.
            if (Page.Request["OID"] != null && Page.Request["OID"] != string.Empty)
            {
                this.oid = new Guid(Page.Request["OID"]);
            }

            if (Page.Request["itemType"] != null && Page.Request["itemType"] != string.Empty)
            {
                itemType = int.Parse(Page.Request["itemType"]);
            }
            if (Page.Request["keyItemName"] != null && Page.Request["keyItemName"] != string.Empty)
            {
                keyItemName = Page.Request["keyItemName"];
            }

            if (Page.Request.Params["SourceID"] != null && Page.Request.Params["SourceID"].ToString() != string.Empty)
            {
                this.SourceID = new Guid(Page.Request.Params["SourceID"].ToString());
            }
            if (Page.Request["RowID"] != null && Page.Request["RowID"] != string.Empty)
            {
                this.rowid = new Guid(Page.Request["RowID"]);
            }

            if (Page.Request["SingletonFields"] != null && Page.Request["SingletonFields"] != string.Empty)
            {
                this.isFromFilter = bool.Parse(Page.Request["SingletonFields"]);
            }

            if (Page.Request["F7Type"] != null && Page.Request["F7Type"] != string.Empty)
            {
                this.type = Page.Request["F7Type"];
            }

            if (Page.Request["IsFromOutOfPosition"] != null && Page.Request["IsFromOutOfPosition"] != string.Empty)
            {
                IsFromOutOfPosition = bool.Parse(Page.Request["IsFromOutOfPosition"]);
            }

            if (Page.Request["OutOfPositionReportName"] != null && Page.Request["OutOfPositionReportName"] != string.Empty)
            {
                OutOfPositionReportName = Page.Request["OutOfPositionReportName"];
            }

            // The view-state properties win over the query values read above whenever they hold a
            // non-empty or true value.
            if (F7Type != string.Empty)
                type = F7Type;

            if (this.OID != Guid.Empty)
            {
                oid = OID;
            }

            if (this.RowID != Guid.Empty)
            {
                rowid = RowID;
            }

            if (this.SingletonFields)
            {
                isFromFilter = SingletonFields;
            }

            //参数DisplayAll，用于显示所有的人事单据对话框中点击修改时显示当前数据

            TableRow tr;

            TableCell tc;

            // Only the text "true", trimmed and in any case, turns these flags on. DisplayAll
            // drops the header row and lets per-field RightType decide editability; Save reads
            // DisplayAll from the query string alone, so it must be in the URL for both methods to
            // agree.
            bool DisplayAll = false;
            string strDisplayAll = Page.Request["DisplayAll"];
            if (strDisplayAll != null && strDisplayAll.ToLower().Trim() == "true")
            {
                DisplayAll = true;
            }

            bool IsApplicant = false;
            string strIsApplicant = Page.Request.QueryString["IsApplicant"];
            if (strIsApplicant != null && strIsApplicant.ToLower().Trim() == "true")
            {
                IsApplicant = true;
            }

            // MultiInput changes how dr is chosen below and makes Save create a row instead of
            // updating the loaded one.
            bool MultiInput = false;
            string strMultiInput = Page.Request["MultiInput"];
            if (strMultiInput != null && strMultiInput.ToLower().Trim() == "true")
            {
                MultiInput = true;
            }
            // The key is boxed from oid, so the loaders receive Guid.Empty when no OID was given.
            object keyValue = oid;
            //判断DisplayAll 若为True则用修改界面的方式取数据
            keyFieldID = GetFieldID();
            GetViewcategoryID(itemType);
            GetFieldcategoryID(itemType);
            if (!DisplayAll)
            {
                // Header row only outside DisplayAll; its two cells take the same widths as the
                // data columns.
                tr = new TableRow();
                tr.CssClass = "DataListTitle";
                tr.Height = new Unit("28px");
                tr.ID = "HeadTitle";
                tc = new TableCell();
                tc.Attributes.Add("nowrap", "");
                tc.BorderWidth = new Unit("1px");

                tc.Width = new Unit(FirstColWidth);
                tc.Text = HRResource.GetResource("类别","009008048857");
                tr.Cells.Add(tc);

                tc = new TableCell();
                tc.Attributes.Add("nowrap", "");
                tc.BorderWidth = new Unit("1px");

                tc.Width = new Unit(SecondColWidth);
                tc.Text = HRResource.GetResource("值","009008048858");
                tr.Cells.Add(tc);
                tbInfo.Rows.Add(tr);
            }

            DataRow dr;
            // A row id selects a single row; the dr picked in this branch is replaced by the
            // MultiInput block below in every case.
            if (rowid != Guid.Empty)
            {
                //获取表的附加字段
                if (AccessoryID != Guid.Empty)
                {
                    datatable = table.GetAccessoryTableData(tableid, keyFieldID, keyValue, AccessoryID);
                }
                else
                {
                    datatable = table.GetTableData(tableid, keyFieldID, keyValue, rowid);
                }
                if (datatable.Rows.Count > 0)
                {
                    dr = datatable.Rows[0];
                }
                else
                {
                    dr = datatable.NewRow();
                }
            }
            else if (keyValue != null)
            {
                //获取表的附加字段
                if (AccessoryID != Guid.Empty)
                {
                    // Without a row id every row with this key is loaded; only the first one is
                    // used for a single record.
                    datatable = table.GetAccessoryTableData(tableid, keyFieldID, keyValue, AccessoryID);
                }
                else
                {
                    datatable = table.GetTableData(tableid, keyFieldID, keyValue);
                }
            }
            else
            { //不执行数据初始化，目的：为了在不插入数据的情况下，让下面的默认值设置为Ture的时候，让DataTable有数据

                datatable = new DataTable();
            }

            // NewRow creates a detached row that is never added, so datatable.Rows.Count stays 0
            // and every column reads DBNull; later checks use Rows.Count > 0 to tell a loaded
            // record from this blank one.
            if (!MultiInput)
            {
                if (datatable.Rows.Count > 0)
                {
                    HasData = true;
                    dr = datatable.Rows[0];
                }
                else
                {
                    dr = datatable.NewRow();
                }
            }
            else
            {
                // Multi-input: without a row id and without an accessory id a blank row is always
                // used, so the form opens empty while HasData is still set true. With a row id the
                // first loaded row is used, which requires the lookup to have found one; Rows[0]
                // on an empty table throws.
                if (rowid == Guid.Empty)
                {
                    if (this.AccessoryID != Guid.Empty)
                    {
                        if (datatable.Rows.Count > 0)
                        {
                            HasData = true;
                            dr = datatable.Rows[0];
                        }
                        else
                        {
                            dr = datatable.NewRow();
                        }
                    }
                    else
                    {
                        HasData = true;
                        dr = datatable.NewRow();
                    }
                }
                else
                {
                    HasData = true;
                    dr = datatable.Rows[0];
                }
            }

            //获取用户所属单位
            string username = HttpContext.Current.User.Identity.Name;
            // Falls back to a session entry only when the request identity has no name;
            // User.GetUser then receives that name.
            if (username.Length == 0 && HttpContext.Current.Session.Contents["UserNameForK3"] != null)
            {
                username = HttpContext.Current.Session.Contents["UserNameForK3"].ToString();
            }
            this.CurrentUser = User.GetUser(username);
            // Any admin type other than None counts as administrator.
            bool IsAdmin = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdminType(CurrentUser.Account) == AdminTypes.None ? false : true;
            bool employeeRight = false;

            // The EmpDataRight system parameter turns per-employee field rights on when its first
            // row's FValue is exactly "1" after trimming; no row leaves them off.
            DataTable dataRight = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("EmpDataRight");
            if (dataRight != null && dataRight.Rows.Count > 0)
            {
                employeeRight = dataRight.Rows[0]["FValue"].ToString().ToLower().Trim()=="1" ? true : false;
            }

            //根据控制的权限加载表的附加字段
            //1.若存在视图,则使用视图显示字段。
            //2.若不存在视图,则使用附加字段

            if (!DisplayAll)
            {
                // Field list choice: outside DisplayAll, the fields of the input category. In
                // DisplayAll, users who are not admins, not OriginalUser and have data rights on
                // get a per-employee list keyed by CurrentUser.Owner.ID, from the report object
                // when IsFromOutOfPosition is set; everyone else gets all fields, as do one fixed
                // table and the applicant case.
                fields = table.GetFieldsByCategory(tableid, fieldcategoryID);
            }
            else if (IsFromOutOfPosition)
            {
                if (!IsAdmin && CurrentUser.UserType != UserTypeEnum.OriginalUser && employeeRight != false)
                {
                    // The report object is created by name for each build and asked for the fields
                    // visible to the current user's owner id.
                    Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition.BaseOutOfPosition o = Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition.OutOfPositionFactory.CreateOutOfPosition(OutOfPositionReportName);
                    //有数据权限  
                    fields = o.GetFieldsByEmployee(tableid, CurrentUser.Owner.ID, OutOfPositionReportName);
                }
                else //没有数据权限 和 管理员
                {
                    fields = table.GetFields(tableid);
                }
            }
            else if(!IsApplicant)	//从档案中查看数据（不是候选人中取数据）
            {
                if (tableid == new Guid("E013AE15-5ED6-404E-A862-FF1E9230434F"))
                {
                    fields = table.GetFields(tableid);

                }
                else if (!IsAdmin && CurrentUser.UserType != UserTypeEnum.OriginalUser && employeeRight != false)
                {
                    //有数据权限  
                    fields = table.GetFieldsByEmployee(tableid, CurrentUser.Owner.ID);
                }
                else //没有数据权限 和 管理员
                {
                    fields = table.GetFields(tableid);
                }

            }
            else
            {
                fields = table.GetFields(tableid);
            }
            // The session filter is applied on top of whichever list was chosen, so it can only
            // narrow it.
            if (isFromFilter)
            {
                fields = table.GetFieldsFromFieldCollection(fields, this.FilterFieldCollection);
            }

            if (!DisplayAll)
            {
                this.fields = fields;
            }

            else
            {//候选人新建操作，不存在职名称字段
                // Only the first row with SysName ApplicantID is removed, and the break keeps the
                // loop index valid after the removal shifts later rows.
                if (this.TableID == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"))// 候选人新建时操作修改屏蔽查询职位名称
                {
                    for (int i = 0; i < fields.Rows.Count; i++)
                    {
                        string sysName = fields.Rows[i]["SysName"].ToString();
                        if (sysName == "ApplicantID")
                        {
                            fields.Rows.Remove(fields.Rows[i]);
                            break;
                        }
                    }
                }
                this.fields = fields;
            }
            // One table row per surviving field, in the order the field list returns them.
            for (int i = 0; i < fields.Rows.Count; i++)
            {
                string sysName = fields.Rows[i]["SysName"].ToString();
                Guid fieldid = new Guid(fields.Rows[i]["ID"].ToString());
                // With an accessory id one fixed field is left out entirely, hidden cell included.
                if (AccessoryID != Guid.Empty)
                {
                    if (fieldid == new Guid("397B935A-F785-4FD8-814A-90ED91965D0B"))
                        continue;
                }
                // These empty branches give the key column, the ID column and ApplicantID no row
                // at all; all row building lives in the final else, so adding output here would
                // need its own row.
                if (sysName == keyItemName)
                {
                    ;
                }
                else if (sysName == "ID")
                {
                    ;
                }
                else if (sysName == "ApplicantID")
                {
                    ;
                }
                else if (fieldid.ToString().ToUpper() == "51C8538A-A616-4DC7-B03F-581196CC619F" || fieldid.ToString().ToUpper() == "144E664C-3805-4D03-B0A1-5CB49C906727")
                {//"作废人" "作废时间"这两个字段禁止录入
                    // continue skips both the visible row and the hidden metadata cell for these
                    // two fields; with no control present, GetValue in Save reports them as not
                    // found and they are skipped there too.
                    continue;
                }
                else
                {
                    bool CanInputAsDispalyAll = false;
                    int RightType = 1;

                    // Outside DisplayAll a field is dropped when it is locked (unless it belongs
                    // to one fixed table or is one of two fixed field ids), when its CategoryID is
                    // empty, or when its CategoryID differs from fieldcategoryID while that is not
                    // OtherInputId; && binds tighter than ||, giving that last grouping. A DBNull
                    // cell is never == null, so the empty-string test catches missing values.
                    // Example: with fieldcategoryID = OtherInputId, an unlocked field of any
                    // non-empty category passes.
                    if (!DisplayAll)
                    {
                        //参用界面只录入当前设置的类别的字段
                        if ((fields.Rows[i]["TableID"].ToString().ToLower().Trim() != "ED4D348C-8CBF-40AA-8192-3E3AA0797B27".ToLower()
                          && fields.Rows[i]["ID"].ToString().ToLower().Trim() != "073E06E2-B609-4DED-ABCB-EAB7691FFF0B".ToLower()
                          && fields.Rows[i]["ID"].ToString().ToLower().Trim() != "338021F9-A607-40D2-A8CA-141E11DCF310".ToLower()
                          && fields.Rows[i]["IsLocked"] != null
                          && fields.Rows[i]["IsLocked"].ToString() != string.Empty
                          && bool.Parse(fields.Rows[i]["IsLocked"].ToString())
                          == true) || (fields.Rows[i]["CategoryID"] == null || fields.Rows[i]["CategoryID"].ToString() == string.Empty) || fields.Rows[i]["CategoryID"].ToString() != this.fieldcategoryID.ToString() && this.fieldcategoryID != OtherInputId)
                        {
                            continue;
                        }

                        // Fields admitted here are editable unless locked; the exempt table and
                        // field ids can arrive locked and then show as text unless forced below.
                        CanInputAsDispalyAll = true;
                    }
                    else
                    {
                        // In DisplayAll, RightType 2 means editable. It is 2 for one fixed table,
                        // when data rights are off, and for applicants or admins; otherwise it
                        // comes from the field's RightType column and stays 1 when that column is
                        // blank. Example: a restricted user with RightType "1" sees plain text.
                        if (tableid == new Guid("E013AE15-5ED6-404E-A862-FF1E9230434F"))//增加必填标记只在Reason_TB界面
                        {
                            RightType = 2;
                        }
                        else
                        {
                            if (!employeeRight)
                                RightType = 2;
                            else if (IsApplicant == false && IsAdmin == false)
                            {
                                if (fields.Rows[i]["RightType"] != null && fields.Rows[i]["RightType"].ToString() != string.Empty)
                                    RightType = int.Parse(fields.Rows[i]["RightType"].ToString());
                            }
                            else
                            {
                                RightType = 2;
                            }
                        }

                    }
                    tr = new TableRow();
                    tr.Height = new Unit("19px");
                    tr.BorderColor = Color.FromName("#BFBFBF");
                    tc = new TableCell();
                    tc.Attributes.Add("nowrap", "");
                    tc.BorderWidth = new Unit("1px");
                    tc.BackColor = Color.FromName("#DFE3E6");
                    tc.Width = new Unit(FirstColWidth);

                    // Three SysNames get a localized unit suffix appended to the label; all others
                    // show Name unchanged.
                    switch (sysName)
                    { //"继续工作年限（年）"
                        case "ContinueWorkTime":
                            tc.Text = fields.Rows[i]["Name"].ToString()+HRResource.GetResource("（年）","009008048859");
                            break;
                        case "Height":
                            tc.Text = fields.Rows[i]["Name"].ToString() + HRResource.GetResource("（厘米）", "009008048860");
                            break;
                        case "Weight":
                            tc.Text = fields.Rows[i]["Name"].ToString() + HRResource.GetResource("（Kg）", "009008048897");
                            break;
                        default:
                            tc.Text = fields.Rows[i]["Name"].ToString();
                            break;
                    }

                    tr.Cells.Add(tc);
                    tc = new TableCell();
                    tc.Attributes.Add("wrap", "true");
                    tc.BorderWidth = new Unit("1px");
                    tc.BackColor = Color.FromName("#f9faf3");
                    tc.Width = new Unit(SecondColWidth);

                    // A blank or missing IsLocked counts as locked; only an explicit false unlocks
                    // the field.
                    bool IsLocked = true;
                    if (fields.Rows[i]["IsLocked"] != null && fields.Rows[i]["IsLocked"].ToString() != string.Empty && !bool.Parse(fields.Rows[i]["IsLocked"].ToString()))
                    {
                        IsLocked = false;
                    }

                    // An input is shown when (DisplayAll with RightType 2) or the category filter
                    // admitted the field, and the field is unlocked. Example: DisplayAll,
                    // RightType 2, IsLocked false gives an input; IsLocked blank gives text.
                    bool ShowInputControl = false;
                    if (((DisplayAll && RightType == 2) || CanInputAsDispalyAll))
                    {
                        if (!IsLocked)
                        {
                            ShowInputControl = true;
                        }
                    }

                    // One fixed table shows inputs for every field, and eight fixed field ids get
                    // inputs even when locked or read-only by rights. Save has its own forced list
                    // holding the first six of these ids, so the last two are saved only when
                    // Save's lock and category checks admit them.
                    if (tableid == new Guid("E013AE15-5ED6-404E-A862-FF1E9230434F"))
                    {
                        ShowInputControl = true;
                    }
                    else if (fieldid.ToString().ToUpper() == "198D6B22-77D4-4304-9997-622E254C6072"
                        || fieldid.ToString().ToUpper() == "43EA7EF2-8B48-4603-8DED-867E2413B24B"
                        || fieldid.ToString().ToUpper() == "ED448BB8-92DB-4C8F-B1FB-02CF7AABBC17"
                        || fieldid.ToString().ToUpper() == "A38C93B9-2563-411B-9AD4-832C8232390B"
                        || fieldid.ToString().ToUpper() == "4AC748D1-D2DB-4F02-A5C1-02536A964F23"
                        || fieldid.ToString().ToUpper() == "D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C"
                        || fieldid.ToString().ToUpper() == "338021F9-A607-40D2-A8CA-141E11DCF310"
                        || fieldid.ToString().ToUpper() == "073E06E2-B609-4DED-ABCB-EAB7691FFF0B")
                    {
                        ShowInputControl = true;
                    }
                    if (ShowInputControl)
                    {
                        // Prefill only when a real row was loaded (Rows.Count > 0) and this column
                        // holds a non-empty value; otherwise the empty-input builders run. The
                        // short-circuit keeps dr[sysName] from being read for a blank record.
                        if (datatable.Rows.Count > 0 && dr[sysName] != null && dr[sysName] != System.DBNull.Value && dr[sysName].ToString() != string.Empty)
                        {

                            // Bit fields go through BuildFieldControl even when they also have a
                            // RefFieldID, so a bit reference never becomes a list of referenced
                            // rows.
                            if (fields.Rows[i]["DataType"].ToString().ToLower() == "bit")
                            {
                                //下拉列表
                                Control ct = BuildFieldControl(fields.Rows[i], dr[sysName]);
                                tc.Controls.Add(ct);

                            }
                            else if (fields.Rows[i]["DataType"].ToString().ToLower() == "datetime")
                            {
                                // The date builder returns a new cell that replaces tc, so the
                                // width, colour and border set on tc above do not apply to date
                                // cells; the same holds for both BuildF7 calls.
                                tc = BuildDatePicker(fields.Rows[i], dr[sysName]);

                            }
                            else if (fields.Rows[i]["RefFieldID"] != null && fields.Rows[i]["RefFieldID"].ToString() != string.Empty)
                            {
                                if (fields.Rows[i]["inputtype"].ToString().ToLower() == "f7")
                                {
                                    object showText = string.Empty;
                                    // The display text for an F7 field comes from the companion
                                    // column named by FF7NameFieldID; dr[fF7NameField] requires
                                    // that column in the loaded record. Without a companion column
                                    // BuildF7 resolves the name from the stored id.
                                    if (fields.Rows[i]["FF7NameFieldID"] != null && fields.Rows[i]["FF7NameFieldID"] != System.DBNull.Value && fields.Rows[i]["FF7NameFieldID"].ToString() != string.Empty)
                                    {
                                        TableFactory tableFac = new TableFactory();
                                        string fF7NameField = tableFac.GetFieldName(new Guid(fields.Rows[i]["FF7NameFieldID"].ToString()));
                                        if (fF7NameField != string.Empty)
                                        {
                                            showText = dr[fF7NameField];
                                        }
                                    }
                                    tc = BuildF7(fields.Rows[i], dr[sysName], showText);
                                }
                                else
                                {
                                    //参照其他表的下拉控件
                                    Control ct = BuildRefFieldControl(fields.Rows[i], dr[sysName]);
                                    tc.Controls.Add(ct);
                                }
                            }
                            else
                            {
                                //其他的控件
                                Control ct = BuildFieldControl(fields.Rows[i], dr[sysName]);
                                tc.Controls.Add(ct);
                                if (ct is TextBox)
                                {
                                    // Validators are added only beside text boxes. They point at
                                    // ct.ID, which BuildFieldControl has already set, and sit in
                                    // the same cell, so ControlToValidate resolves within the same
                                    // naming container.
                                    Control tt = BuildValidateControl(fields.Rows[i], ct);	//数据验证
                                    tc.Controls.Add(tt);
                                }
                            }
                        }
                        else
                        {
                            if (fields.Rows[i]["DataType"].ToString().ToLower() == "bit")
                            {
                                //下拉列表
                                Control ct = BuildFieldControl(fields.Rows[i]);
                                tc.Controls.Add(ct);

                            }
                            else if (fields.Rows[i]["DataType"].ToString().ToLower() == "datetime")
                            {
                                tc = BuildDatePicker(fields.Rows[i]);
                            }
                            else if (fields.Rows[i]["RefFieldID"] != null && fields.Rows[i]["RefFieldID"].ToString() != string.Empty)
                            {
                                if (fields.Rows[i]["inputtype"].ToString().ToLower() == "f7")
                                {
                                    // An empty F7 field with preset values renders a hidden input
                                    // carrying F7InputHiddenValue and a disabled text box with no
                                    // ID and no lookup button, so GetValue reads the preset id and
                                    // the user cannot change it.
                                    if (F7ShowText != "" && F7InputHiddenValue != "")
                                    {
                                        HtmlInputHidden hid = new HtmlInputHidden();
                                        hid.ID = "hdF7Return_" + fields.Rows[i]["id"].ToString();
                                        hid.Value = F7InputHiddenValue;
                                        tc.Controls.Add(hid);
                                        TextBox textbox = new TextBox();
                                        textbox.CssClass = "kdtext";
                                        textbox.Text = F7ShowText;
                                        textbox.Enabled = false;
                                        tc.Controls.Add(textbox);
                                    }
                                    else
                                    {
                                        tc = BuildF7(fields.Rows[i]);
                                    }
                                }
                                else
                                {
                                    //参照其他表的下拉控件
                                    Control ct = BuildRefFieldControl(fields.Rows[i]);
                                    tc.Controls.Add(ct);
                                }
                            }
                            else
                            {
                                //其他的控件
                                Control ct = BuildFieldControl(fields.Rows[i]);
                                tc.Controls.Add(ct);
                                if (ct is TextBox)
                                {
                                    Control tt = BuildValidateControl(fields.Rows[i], ct);	//数据验证
                                    tc.Controls.Add(tt);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Read-only cells: bit values become localized yes or no text, reference
                        // values are looked up through RefDisplayValue, fields with an option list
                        // show the option text, dates show the short date, and other text is
                        // HTML-encoded with CRLF turned into <br>.
                        tc.Height = new Unit("23px");
                        if (fields.Rows[i]["DataType"] != null
                            && fields.Rows[i]["DataType"].ToString() != string.Empty
                            && fields.Rows[i]["DataType"].ToString().ToLower() == "bit")
                        {
                            string ftValue = dr[sysName].ToString();
                            if (ftValue != String.Empty)
                            {
                                // DbUtils.GetBooleanValue is given false as its default. A blank
                                // value, including DBNull from a blank row, shows nothing rather
                                // than either word.
                                if (DbUtils.GetBooleanValue(ftValue, false))
                                {
                                    tc.Text = HRResource.GetResource("是","009008048886");
                                }
                                else
                                {
                                    tc.Text = HRResource.GetResource("否", "009008048887");
                                }
                            }
                            else
                            {
                                tc.Text = string.Empty;
                            }
                        }
                        else if (fields.Rows[i]["RefFieldID"] != null && fields.Rows[i]["RefFieldID"].ToString() != string.Empty)
                        {
                            Guid refFieldID = new Guid(fields.Rows[i]["RefFieldID"].ToString());
                            Guid refShowFieldID = Guid.Empty;
                            object refDisplayValue = null;
                            // Without a RefShowFieldID no lookup is made and the cell shows a
                            // non-breaking space. The business type id, when present, is passed on
                            // to the lookup, otherwise Guid.Empty.
                            if (fields.Rows[i]["RefShowFieldID"] != null && fields.Rows[i]["RefShowFieldID"].ToString() != string.Empty)
                            {
                                refShowFieldID = new Guid(fields.Rows[i]["RefShowFieldID"].ToString());
                                if (fields.Rows[i]["FBusinessTypeID"] != null && fields.Rows[i]["FBusinessTypeID"].ToString() != string.Empty)
                                {
                                    refDisplayValue = table.RefDisplayValue(fieldid, refFieldID, refShowFieldID, dr[sysName], new Guid(fields.Rows[i]["FBusinessTypeID"].ToString()));
                                }
                                else
                                {
                                    refDisplayValue = table.RefDisplayValue(fieldid, refFieldID, refShowFieldID, dr[sysName], Guid.Empty);
                                }
                            }
                            if (refDisplayValue != null)
                            {
                                tc.Text = refDisplayValue.ToString();
                            }
                            else
                            {
                                tc.Text = "&nbsp;";
                            }
                        }
                        else if (table.GetOptions(fieldid).Rows.Count > 0)
                        {
                            // GetOptions is queried for every read-only field reaching this
                            // branch; a non-empty option list means the stored value is shown as
                            // its option text.
                            tc.Text = table.GetInputOptionTextByValue(fieldid, dr[sysName].ToString());
                        }
                        else
                        {
                            if (datatable.Rows.Count > 0)
                            {
                                if (fields.Rows[i]["DataType"].ToString().ToLower()=="datetime")
                                {
                                    if (dr[sysName] != null && dr[sysName].ToString() != string.Empty)
                                    {
                                        // DateTime.Parse and ToShortDateString use the current
                                        // culture, here and in the picker builders, so the shown
                                        // format follows the request culture.
                                        tc.Text = DateTime.Parse(dr[sysName].ToString()).ToShortDateString();
                                    }
                                    else
                                    {
                                        tc.Text = string.Empty;
                                    }
                                }
                                else
                                {
                                    // Encoding runs before the line-break replacement, so the
                                    // inserted <br> tags stay markup while any markup inside the
                                    // value is shown as text.
                                    tc.Text = HttpUtility.HtmlEncode(dr[sysName].ToString()).Replace("\r\n", "<br>");
                                }
                                
                            }
                            else{
                                tc.Text = "&nbsp;";
                            }
                        }

                    }
                    tr.Cells.Add(tc);

                    // Every rendered field gets a hidden cell with ID "XMLDoc_<id>"; for inputs it
                    // carries the GetHiddenTD string describing the field, for read-only fields it
                    // is empty, so its presence alone does not mean the field is editable.
                    if (ShowInputControl)
                    {
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("0px");
                        tc.Width = new Unit("0px");
                        tc.Wrap = false;
                        tc.Style.Add("display", "none");

                        string hiddenTable = GetHiddenTD(fields.Rows[i]);	//取得所需数据的表
                        tc.ID = "XMLDoc_" + fields.Rows[i]["id"].ToString(); //加入标识
                        tc.Text = hiddenTable;
                        tc.HorizontalAlign = HorizontalAlign.Center;

                    }
                    else
                    {
                        tc = new TableCell();
                        tc.BorderWidth = new Unit("0px");
                        tc.Width = new Unit("0px");
                        tc.Wrap = false;
                        tc.Style.Add("display", "none");
                        tc.ID = "XMLDoc_" + fields.Rows[i]["id"].ToString();//加入标识
                        tc.Text = "";
                        tc.HorizontalAlign = HorizontalAlign.Center;
                    }
                    tr.Cells.Add(tc);
                    tbInfo.Rows.Add(tr);
                }
            }

            /////若是确定异动行政类型是无时，则不添加异动类别输入框的黄色处理
            Control changeTypeControl = this.FindControl("fbe8457c-d399-4f10-bb95-524decc60685");
            if (changeTypeControl != null)
            {
                // The cast requires that field to have been rendered as a DropDownList; any other
                // list type throws here. SelectedItem returns the first item when nothing is
                // selected.
                DropDownList ddl = (DropDownList)changeTypeControl;
                //根据选择的值进行显示处理工作
                if (ddl.Items.Count > 0 && ddl.SelectedItem.Text.Trim() == "无")
                {
                    // When the selected text equals the literal in the condition, each label named
                    // "<ID upper-cased>_REDSTAR" is hidden; F7 stars, named "REDSTAR_<ID>", do not
                    // match that pattern and stay visible.
                    foreach (DataRow fieldRow in fields.Rows)
                    {
                        Control ctButton = this.FindControl(fieldRow["ID"].ToString().ToUpper() + "_REDSTAR");
                        if (ctButton != null)
                        {
                            Label lb = (Label)ctButton;

                            lb.Attributes.Add("style", "display:none");

                        }
                    }


                }
            }
        }

        #region  得到视图类别

        /// <summary>
        /// Maps itemType 1 to 5 onto a view category, with the employee view as the default.
        /// </summary>
        private void GetViewcategoryID(int itemType)
        {
            switch (itemType)
            {
                case 1:
                    viewcategoryID = this.EmployeeViewId;
                    break;
                case 2:
                    viewcategoryID = this.unitViewId;
                    break;
                case 3:
                    viewcategoryID = this.PositionViewId;
                    break;
                case 4:
                    viewcategoryID = this.ApplicantViewId;
                    break;
                case 5:
                    viewcategoryID = this.TrainningRecordViewId;
                    break;
                default:
                    viewcategoryID = this.EmployeeViewId;
                    break;
            }
        }
        #endregion

        #region 得到显示类别

        /// <summary>
        /// Switches on the itemType property rather than the parameter; the only call passes that
        /// same property, so both agree. Unknown values fall to OtherInputId, which switches the
        /// category filter off.
        /// </summary>
        private void GetFieldcategoryID(int itemType)
        {
            switch (this.itemType)
            {
                case 1:
                    fieldcategoryID = this.EmployeeInputId;
                    break;
                case 2:
                    fieldcategoryID = this.unitInputId;
                    break;
                case 3:
                    fieldcategoryID = this.PositionInputId;
                    break;
                case 4:
                    fieldcategoryID = this.ApplicantInputId;
                    break;
                case 5:
                    fieldcategoryID = this.TrainningRecordInputId;
                    break;
                default:
                    fieldcategoryID = this.OtherInputId;
                    break;
            }
        }
        #endregion

        #region 得到关键字ID
        /// <summary>
        /// Returns Guid.Empty without a lookup when keyItemName is blank; otherwise asks a new
        /// TableFactory for the field of tableid with that SysName, so tableid must already be
        /// resolved.
        /// </summary>
        private Guid GetFieldID()
        {
            TableFactory tableFac = new TableFactory();
            Guid fieldID = Guid.Empty;
            if (this.keyItemName != string.Empty)
            {
                fieldID = tableFac.GetTableFieldBySysName(tableid, keyItemName);
            }
            return fieldID;
        }
        #endregion

        #region 数据验证控件

        /// <summary>
        /// Builds a plain Control holding the red-star marker and validators for one text box; the
        /// caller adds it beside that box. DataType is parsed case-insensitively into SqlDbType and
        /// throws on unknown names, and a missing AllowNull throws too. The ASP.NET
        /// regular-expression validator needs the whole input to match and skips empty input, so
        /// the unanchored patterns below still check full values and only RequiredFieldValidator
        /// enforces presence.
        /// </summary>
        public Control BuildValidateControl(DataRow dr, Control validatectrl)
        {
            System.Data.SqlDbType datatype = (System.Data.SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), dr["DataType"].ToString(), true);

            Control ct = new Control();
            if (dr["AllowNull"] == null || System.Convert.IsDBNull(dr["AllowNull"]))
                throw new Exception(HRResource.GetResource("获取数据是否为空出错！","009008048863"));

            if (dr["ID"].ToString().ToUpper() == "CA0EBD54-318F-4F71-BC4E-E3A726BD2A1D")
            {
                RegularExpressionValidator rev = new RegularExpressionValidator();
                rev.ValidationExpression = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
                rev.Text = HRResource.GetResource("Email地址错误","009008048898");
                rev.ControlToValidate = validatectrl.ID;
                ct.Controls.Add(rev);
            }

            //员工身份证号必输
            if (this.itemType == 1
                && (dr["ID"].ToString().ToUpper() == "B6A68988-EC02-4397-A650-1FA54F4DBEB4"
                    || dr["ID"].ToString().ToUpper() == "DA7DC23B-441F-493E-AA4D-B51BAD2E784D"))
            {
                // For itemType 1, two fixed field ids follow the employee's UniqueCertificateClass
                // instead of the AllowNull rule below: class 1 makes the first id required and
                // pattern-checked, class 2 only pattern-checks the first id and makes the second
                // required, and other classes add no presence rule for either. The employee is
                // loaded from the OID property on each call.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee obEmp = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(this.OID);
                if (obEmp.UniqueCertificateClass == 1 && dr["ID"].ToString().ToUpper() == "B6A68988-EC02-4397-A650-1FA54F4DBEB4")
                {
                    Label lbmarker = new Label();
                    lbmarker.ForeColor = Color.Red;

                    lbmarker.ID = dr["ID"].ToString().ToUpper() + "_REDSTAR";
                    lbmarker.Width = new Unit(1);
                    lbmarker.Text = "*";
                    lbmarker.ToolTip = HRResource.GetResource("必填项！","009008048865");
                    ct.Controls.Add(lbmarker);

                    RegularExpressionValidator rev = new RegularExpressionValidator();
                    // The pattern takes 15 digits, optionally followed by 3 digits or by 2 digits
                    // and x or X; with whole-input matching that means 15 or 18 characters, so 15
                    // digits pass and 16 digits fail.
                    rev.ValidationExpression = @"(\d{15})(\d{3}|\d{2}x|\d{2}X)?";
                    rev.ControlToValidate = validatectrl.ID;
                    rev.ErrorMessage = HRResource.GetResource("非法身份证号码","009008048864");
                    ct.Controls.Add(rev);
                    RequiredFieldValidator rbtn = new RequiredFieldValidator();
                    rbtn.ControlToValidate = validatectrl.ID;
                    rbtn.ErrorMessage = HRResource.GetResource("必填项！","009008048866");
                    ct.Controls.Add(rbtn);
                }

                //出生证验证
                else if (obEmp.UniqueCertificateClass == 2 && dr["ID"].ToString().ToUpper() == "B6A68988-EC02-4397-A650-1FA54F4DBEB4")
                {
                    RegularExpressionValidator rev = new RegularExpressionValidator();
                    rev.ValidationExpression = @"(\d{15})(\d{3}|\d{2}x|\d{2}X)?";
                    rev.ControlToValidate = validatectrl.ID;
                    rev.ErrorMessage = HRResource.GetResource("非法身份证号码","009008048867");
                    ct.Controls.Add(rev);
                }
                if (obEmp.UniqueCertificateClass == 2 && dr["ID"].ToString().ToUpper() == "DA7DC23B-441F-493E-AA4D-B51BAD2E784D")
                {
                    Label lbmarker = new Label();
                    lbmarker.ForeColor = Color.Red;
                    lbmarker.Width = new Unit(1);
                    lbmarker.ID = dr["ID"].ToString().ToUpper() + "_REDSTAR";
                    lbmarker.Text = "*";
                    lbmarker.ToolTip = HRResource.GetResource("必填项！","009008048868");
                    ct.Controls.Add(lbmarker);
                    RequiredFieldValidator rbtn = new RequiredFieldValidator();
                    rbtn.ControlToValidate = validatectrl.ID;
                    rbtn.ErrorMessage = HRResource.GetResource("必填项！","009008048869"); ;
                    ct.Controls.Add(rbtn);
                }
            }
            else
            {

                // Direct cast: AllowNull must hold a bool, not text.
                if (!(bool)dr["AllowNull"])
                {
                    Label lbmarker = new Label();
                    lbmarker.ForeColor = Color.Red;
                    lbmarker.Width = new Unit(1);
                    lbmarker.ID = dr["ID"].ToString().ToUpper() + "_REDSTAR";
                    lbmarker.Text = "*";
                    lbmarker.ToolTip = HRResource.GetResource("必填项！","009008048870");
                    ct.Controls.Add(lbmarker);
                    RequiredFieldValidator rbtn = new RequiredFieldValidator();
                    rbtn.ControlToValidate = validatectrl.ID;
                    rbtn.ErrorMessage = HRResource.GetResource("必填项！","009008048871");
                    ct.Controls.Add(rbtn);
                }
            }

            //数据类型方法无法执行，故使用CustomValidator
            if (datatype == SqlDbType.Image)
            {
                Label lbType = new Label();
                lbType.ForeColor = Color.Red;
                lbType.Width = new Unit(1);
                // Image fields get only this note label; its ID, "<ID>_NOTE" without upper-casing,
                // is what GetValue looks up to report an oversized upload.
                lbType.ID = dr["ID"].ToString() + "_NOTE";
                lbType.Text = HRResource.GetResource("上传文件的大小不能超过2M！","009008048872");
                ct.Controls.Add(lbType);
            }
            else if (datatype == SqlDbType.BigInt)
            {
                RegularExpressionValidator rev = new RegularExpressionValidator();
                // Optional minus and digits only: "-42" passes, "4.2" and "+4" fail. No range is
                // checked, so an overlong number passes here and Convert then yields null for it.
                rev.ValidationExpression = @"((-)?(\d)+)";
                rev.ControlToValidate = validatectrl.ID;
                rev.ErrorMessage = "*";
                ct.Controls.Add(rev);
            }
            else if (datatype == SqlDbType.Bit)
            {
                RegularExpressionValidator rev = new RegularExpressionValidator();
                // Case-sensitive: "0", "1", "true" and "false" pass, "True" fails.
                rev.ValidationExpression = @"((0)|(1)|((t)(r)(u)(e))|((f)(a)(l)(s)(e)))";
                rev.ControlToValidate = validatectrl.ID;
                rev.Display = ValidatorDisplay.Dynamic;
                rev.ErrorMessage = HRResource.GetResource("非法布尔类型","009008048873");
                ct.Controls.Add(rev);
            }
            else if (datatype == SqlDbType.DateTime || datatype == SqlDbType.SmallDateTime)
            {
                RegularExpressionValidator rev = new RegularExpressionValidator();
                // Accepts a year 1900 to 2999, month 1 to 12 and day 1 to 31, each optionally
                // without a leading zero and joined by "-", with an optional " H:MM" time whose
                // hour runs 0 to 23 and minutes 00 to 59 or 60; "2010-3-5" and "1999-12-31 23:59"
                // pass, "2010/3/5" fails.
                rev.ValidationExpression = @"(((((1)(9))|((2)(\d)))(\d\d)(-)(((0)?([1-9]))|((1)[0-2]))(-)(((3)([0-1]))|(([1-2])(\d))|((0)?([1-9]))))( ((([0-1])?(\d))|((2)([0-3]))):((([0-5])\d)|(60)))?)";
                rev.ControlToValidate = validatectrl.ID;
                rev.Display = ValidatorDisplay.Dynamic;
                rev.ErrorMessage = HRResource.GetResource("非法日期格式（格式应为：年-月-日）或日期前于了1900年。","009008048874");
                ct.Controls.Add(rev);
            }
            else if (datatype == SqlDbType.Decimal)
            {
                RegularExpressionValidator rev = new RegularExpressionValidator();
                // Optional minus, digits and an optional fraction: "-3.5" passes, ".5", "3." and
                // "1e3" fail. Float uses the same pattern.
                rev.ValidationExpression = @"^-?\d+(\.\d+)?$";
                rev.ControlToValidate = validatectrl.ID;
                rev.ErrorMessage = HRResource.GetResource("非法实数。","009008048875");
                ct.Controls.Add(rev);
            }
            else if (datatype == SqlDbType.Float)
            {
                RegularExpressionValidator rev = new RegularExpressionValidator();
                rev.ValidationExpression = @"^-?\d+(\.\d+)?$";
                rev.ControlToValidate = validatectrl.ID;
                rev.ErrorMessage = HRResource.GetResource("非法浮点数。","009008048876");
                ct.Controls.Add(rev);
            }
            else if (datatype == SqlDbType.Int)
            {
                // RangeValidator of Integer type spanning the full 32-bit range; SmallInt and
                // TinyInt below use -32768 to 32767 and 0 to 255.
                RangeValidator rgv = new RangeValidator();
                rgv.ControlToValidate = validatectrl.ID;
                rgv.ErrorMessage = HRResource.GetResource("非法正整数","009008048877");
                rgv.Type = ValidationDataType.Integer;
                rgv.MinimumValue = "-2147483648";
                rgv.MaximumValue = "2147483647";
                ct.Controls.Add(rgv);
            }
            else if (datatype == SqlDbType.NVarChar || datatype == SqlDbType.VarChar || datatype == SqlDbType.Char || datatype == SqlDbType.NChar || datatype == SqlDbType.Text)
            {
                if (Page != null)
                {
                    //数据验证
                    CustomValidator cv = new CustomValidator();
                    cv.ControlToValidate = validatectrl.ID;
                    cv.ErrorMessage = HRResource.GetResource("输入字符个数不能大于","009008048878") + dr["DataLength"].ToString() + HRResource.GetResource("！","009036042669");
                    // The client function name is the first 22 characters of "ClientValidate" plus
                    // the control ID, meaning the 14-letter prefix and the ID's first 8
                    // characters: an ID beginning "ab12cd34-" gives "ClientValidateab12cd34".
                    // Substring throws if the ID is shorter than 8 characters. The block is
                    // registered under the untruncated text, the limit comes from DataLength, and
                    // with no server handler attached the check runs in the browser only.
                    string clientValidate = "ClientValidate" + validatectrl.ID.ToString();
                    cv.ClientValidationFunction = clientValidate.Substring(0, 22);
                    ct.Controls.Add(cv);
                    Page.RegisterClientScriptBlock(clientValidate, Utils.ScriptBlock(clientValidate.Substring(0, 22), int.Parse(dr["DataLength"].ToString())));
                }
            }
            else if (datatype == SqlDbType.SmallInt)
            {
                RangeValidator rgv = new RangeValidator();
                rgv.ControlToValidate = validatectrl.ID;
                rgv.ErrorMessage = HRResource.GetResource("非法正整数", "009008048879");
                rgv.Type = ValidationDataType.Integer;
                rgv.MinimumValue = "-32768";
                rgv.MaximumValue = "32767";
                ct.Controls.Add(rgv);
            }
            else if (datatype == SqlDbType.TinyInt)
            {
                RangeValidator rgv = new RangeValidator();
                rgv.ControlToValidate = validatectrl.ID;
                rgv.ErrorMessage = HRResource.GetResource("非法正整数", "009008048880");
                rgv.Type = ValidationDataType.Integer;
                rgv.MinimumValue = "0";
                rgv.MaximumValue = "255";
                ct.Controls.Add(rgv);
            }
            else if (datatype == SqlDbType.UniqueIdentifier || datatype == SqlDbType.NText)
            {
                //不需数据验证
            }
            else
            {
                // Types not listed above, such as Money or Xml, fail the whole page instead of
                // rendering the field without validation.
                throw new Exception(HRResource.GetResource("不支持数据类型！ ","009008048881") + datatype.ToString());
            }

            return ct;
        }
        #endregion

        #region 创建参考类型的控件：下拉菜单

        /// <summary>
        /// Builds a list control for a field that references another table: column 0 of the option
        /// table gives values and column 1 gives texts, loaded by business type id when one is set
        /// and unfiltered otherwise. "rediorbuttonlist" is accepted as a second spelling, unknown
        /// types give a drop-down, and the ID is the raw ID text of the field row.
        /// </summary>
        public Control BuildRefFieldControl(DataRow dr)
        {
            ListControl ctrl;
            string inputtype = dr["InputType"].ToString();

            switch (inputtype.ToLower())
            {
                case "dropdownlist":
                    ctrl = new DropDownList();
                    // For two fixed table and field pairs the drop-down calls onDegreeFieldChange
                    // with ClientID + "_" + field id, the client id this list renders with inside
                    // the naming container.
                    if (this.TableID.ToString().ToUpper() == "1317CF83-6500-437C-A547-85204DCDAAD6" && dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")
                    {
                        //处理异动信息中无时切换单据类型的情况
                        ctrl.Attributes.Add("onchange", "onDegreeFieldChange('" + this.ClientID + "_" + dr["ID"].ToString() + "')");
                    }
                    if (this.TableID.ToString().ToUpper() == "0597D86F-4EBF-475D-9E99-B210BBADF0D2" && dr["ID"].ToString().ToUpper() == "CF3F8B40-A3C0-47AA-93FC-2455F144D151")
                    {
                        //处理试用转正时兼职转全职的情况
                        ctrl.Attributes.Add("onchange", "onDegreeFieldChange('" + this.ClientID + "_" + dr["ID"].ToString() + "')");
                    }
                    break;
                case "radiobuttonlist":
                    ctrl = new RadioButtonList();
                    break;
                case "rediorbuttonlist":
                    ctrl = new RadioButtonList();
                    break;
                case "checkboxlist":
                    ctrl = new CheckBoxList();
                    break;
                case "listbox":
                    ctrl = new ListBox();
                    break;
                default:
                    ctrl = new DropDownList();
                    break;
            }

            // For one fixed table and field pair the list holds a single empty item and no options
            // are loaded.
            if (this.TableID.ToString().ToUpper() == "0597D86F-4EBF-475D-9E99-B210BBADF0D2" && dr["ID"].ToString().ToUpper() == "CF3F8B40-A3C0-47AA-93FC-2455F144D151")
            {
                //处理试用转正时兼职转全职的情况
                ListItem li = new ListItem();
                li.Value = "";
                li.Text = "";
                ctrl.Items.Add(li);

                ctrl.ID = dr["ID"].ToString();
                return ctrl;
            }

            DataTable dt;
            TableFactory tableFac = new TableFactory();
            if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
            {
                dt = tableFac.GetPubCodeByBusinessTypeID(dr);
            }
            else
            {
                dt = tableFac.GetDataWithoutFilter(dr);
            }
            //在人员异动中默认转岗事由为空时人力资源转入为空
            if (tableid == new Guid("7A1B34EE-E4F8-4947-91D1-311CCA244A98")
                && dr["ID"].ToString().ToUpper() == "B1A4B1AB-49B4-4319-9BB0-CDE9943820B3"
                && Page.Request["trainflag"]!=null && Page.Request["trainflag"] != "")
            {
                // When the trainflag request value is non-empty for one fixed table and field, the
                // list offers only one fixed option row; rows[0] throws if the option table lacks
                // it.
                DataRow[] rows = dt.Select("ID ='52C8CBCE-262A-43E2-8D75-AC9CC82E8A14'");
                ListItem li = new ListItem();
                li.Value = rows[0][0].ToString();
                li.Text = rows[0][1].ToString();
                ctrl.Items.Add(li);
                ctrl.ID = dr["ID"].ToString();
                return ctrl;
            }




            // AllowNull must be a bool; true adds a leading item with value "", which GetValue
            // passes to Convert, giving null for numeric types or "NULL" for text.
            if ((bool)dr["AllowNull"])
            {
                ListItem li = new ListItem();
                li.Value = "";
                li.Text = "";
                ctrl.Items.Add(li);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListItem li = new ListItem();
                li.Value = dt.Rows[i][0].ToString();
                li.Text = dt.Rows[i][1].ToString();
                ctrl.Items.Add(li);
            }
            ctrl.ID = dr["ID"].ToString();
            return ctrl;
        }

        /// <summary>
        /// Same construction as the one-argument overload, but selects the item whose value matches
        /// showValue after trimming and ignoring case. showValue must be non-null;
        /// CreateChildControls passes only non-empty values.
        /// </summary>
        private Control BuildRefFieldControl(DataRow dr, object showValue)
        {
            ListControl ctrl;
            string inputtype = dr["InputType"].ToString();

            switch (inputtype.ToLower())
            {
                case "dropdownlist":
                    ctrl = new DropDownList();
                    if (this.TableID.ToString().ToUpper() == "1317CF83-6500-437C-A547-85204DCDAAD6" && dr["ID"].ToString().ToUpper() == "FBE8457C-D399-4F10-BB95-524DECC60685")
                    {
                        //处理异动信息中无时切换单据类型的情况
                        ctrl.Attributes.Add("onchange", "onDegreeFieldChange('" + this.ClientID + "_" + dr["ID"].ToString() + "');");
                    }
                    if (this.TableID.ToString().ToUpper() == "0597D86F-4EBF-475D-9E99-B210BBADF0D2" && dr["ID"].ToString().ToUpper() == "CF3F8B40-A3C0-47AA-93FC-2455F144D151")
                    {
                        //处理试用转正时兼职转全职的情况
                        ctrl.Attributes.Add("onchange", "onDegreeFieldChange('" + this.ClientID + "_" + dr["ID"].ToString() + "')");
                    }
                    break;
                case "radiobuttonlist":
                    ctrl = new RadioButtonList();
                    break;
                case "rediorbuttonlist":
                    ctrl = new RadioButtonList();
                    break;
                case "checkboxlist":
                    ctrl = new CheckBoxList();
                    break;
                case "listbox":
                    ctrl = new ListBox();
                    break;
                default:
                    ctrl = new DropDownList();
                    break;
            }

            // For the fixed pair the list holds only the stored job level, named through JobLevel
            // and selected, so showValue must parse as a Guid; a blank value gives one selected
            // empty item.
            if (this.TableID.ToString().ToUpper() == "0597D86F-4EBF-475D-9E99-B210BBADF0D2" && dr["ID"].ToString().ToUpper() == "CF3F8B40-A3C0-47AA-93FC-2455F144D151")
            {
                //处理试用转正时兼职转全职的情况
                ListItem li = new ListItem();
                if (showValue != null && showValue.ToString() != string.Empty)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel jobLeval = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobLevel(new Guid(showValue.ToString()));
                    li.Value = showValue.ToString();
                    li.Text = jobLeval.Name;
                }
                else
                {
                    li.Value = "";
                    li.Text = "";
                }
                li.Selected = true;
                ctrl.Items.Add(li);
                ctrl.ID = dr["ID"].ToString();
                return ctrl;
            }


            DataTable dt;
            if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
            {
                dt = table.GetPubCodeByBusinessTypeID(dr);
            }
            else
            {
                dt = table.GetDataWithoutFilter(dr);
            }
            //在人员异动中默认转岗事由为空时人力资源转入为空
            if (tableid == new Guid("7A1B34EE-E4F8-4947-91D1-311CCA244A98") 
                && dr["ID"].ToString().ToUpper() == "B1A4B1AB-49B4-4319-9BB0-CDE9943820B3"
                && Page.Request["trainflag"] != null && Page.Request["trainflag"] != "")
            {
                // As in the one-argument overload, the fixed option becomes the only, selected
                // item regardless of the stored value.
                DataRow[] rows = dt.Select("ID ='52C8CBCE-262A-43E2-8D75-AC9CC82E8A14'");
                ListItem li = new ListItem();
                li.Value = rows[0][0].ToString();
                li.Text = rows[0][1].ToString();
                ctrl.Items.Add(li);
                li.Selected = true;
                ctrl.ID = dr["ID"].ToString();
                return ctrl;  
            }
           
            if ((bool)dr["AllowNull"])
            {
                ListItem li = new ListItem();
                li.Value = "";
                li.Text = "";
                ctrl.Items.Add(li);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListItem li = new ListItem();
                li.Value = dt.Rows[i][0].ToString().Trim();
                li.Text = dt.Rows[i][1].ToString();

                // ClearSelection runs before each match, so if several option values match, the
                // last one stays selected.
                if (dt.Rows[i][0].ToString().ToLower().Trim() == showValue.ToString().ToLower().Trim())
                {
                    ctrl.ClearSelection();
                    li.Selected = true;
                }

                ctrl.Items.Add(li);
            }

            ctrl.ID = dr["ID"].ToString();
            return ctrl;
        }
        #endregion

        #region 创建字段对应的控件
        /// <summary>
        /// 创建字段对应的控件
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public Control BuildFieldControl(DataRow dr)
        {
            // Chooses the input for an empty field: Bit types get a drop-down, radio list or check
            // box, reference fields get the fixed F7 cell or a reference list, and other types go
            // by InputType with a text box as default. The result always takes the field id as its
            // ID, which GetValue searches for plain fields; an F7 cell under that ID holds the
            // "hdF7Return_" input GetValue reads.
            SqlDbType datatype = (SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), dr["DataType"].ToString(), true);
            Control cTemp;
            // int.Parse throws when dataLength is blank, so every field row reaching this builder
            // needs it.
            int datalength = int.Parse(dr["dataLength"].ToString());
            string inputtype = dr["InputType"].ToString();

            Guid fieldID = new Guid(dr["ID"].ToString());

            if (datatype == SqlDbType.Bit)
            {
                switch (inputtype.ToLower())
                {
                    case "dropdownlist":
                        cTemp = BuildDropDownList(dr);
                        break;
                    case "radiobuttonlist":
                        cTemp = BuildRadioButtonList(fieldID);
                        break;
                    case "rediorbuttonlist":
                        cTemp = BuildRadioButtonList(fieldID);
                        break;
                    default:
                        cTemp = BuildCheckBox();
                        break;
                }
            }
            else if (dr["RefFieldID"] != null && dr["RefFieldID"].ToString() != string.Empty)
            {
                if (dr["InputType"].ToString().ToLower() == "f7")
                {
                    cTemp = BuildFixedF7(dr);
                }
                else
                {
                    cTemp = BuildRefFieldControl(dr);
                }
            }
            else
            {
                string sInputType = inputtype.ToLower();
                switch (sInputType)
                {
                    case "dropdownlist":
                        cTemp = BuildDropDownList(dr);
                        break;
                    case "radiobuttonlist":
                        cTemp = BuildRadioButtonList(fieldID);
                        break;
                    case "rediorbuttonlist":
                        cTemp = BuildRadioButtonList(fieldID);
                        break;
                    case "textbox":
                        cTemp = BuildTextBox(dr);
                        break;
                    case "textarea":
                        cTemp = BuildTextArea();
                        break;
                    case "multilinetextbox":
                        cTemp = BuildTextArea();
                        break;
                    case "inputfile":
                        cTemp = BuildInputFile();
                        break;
                    case "password":
                        cTemp = BuildPasswordTextBox(dr);
                        break;
                    default:
                        cTemp = BuildTextBox(dr);
                        break;
                }
            }

            cTemp.ID = fieldID.ToString();
            return cTemp;
        }




        /// <summary>
        /// Same dispatch with the stored value; reference fields all go to BuildRefFieldControl,
        /// because CreateChildControls sends F7 references to BuildF7 before calling this. File
        /// inputs cannot be prefilled and are rendered empty.
        /// </summary>
        public Control BuildFieldControl(DataRow dr, object showValue)
        {
            Control cTemp;
            Guid fieldID = new Guid(dr["ID"].ToString());
            int datalength = int.Parse(dr["dataLength"].ToString());
            SqlDbType datatype = (SqlDbType)Enum.Parse(typeof(SqlDbType), dr["DataType"].ToString(), true);
            string inputtype = dr["InputType"].ToString();

            if (datatype == SqlDbType.Bit)
            {
                switch (inputtype.ToLower())
                {
                    case "dropdownlist":
                        cTemp = BuildDropDownList(dr, showValue);
                        break;
                    case "radiobuttonlist":
                        cTemp = BuildRadioButtonList(fieldID, showValue);
                        break;
                    case "rediorbuttonlist":
                        cTemp = BuildRadioButtonList(fieldID, showValue);
                        break;
                    default:
                        cTemp = BuildCheckBox(showValue);
                        break;
                }
            }
            else if (dr["RefFieldID"] != null && dr["RefFieldID"].ToString() != string.Empty)
            {
                cTemp = BuildRefFieldControl(dr, showValue);
            }
            else
            {
                switch (inputtype.ToLower())
                {
                    case "dropdownlist":
                        cTemp = BuildDropDownList(dr, showValue);
                        break;
                    case "radiobuttonlist":
                        cTemp = BuildRadioButtonList(fieldID, showValue);
                        break;
                    case "rediorbuttonlist":
                        cTemp = BuildRadioButtonList(fieldID, showValue);
                        break;
                    case "textbox":
                        cTemp = BuildTextBox(showValue, datatype, datalength);
                        break;
                    case "textarea":
                        cTemp = BuildTextArea(showValue);
                        break;
                    case "multilinetextbox":
                        cTemp = BuildTextArea(showValue);
                        break;
                    case "inputfile":
                        cTemp = BuildInputFile();
                        break;
                    case "password":
                        cTemp = BuildPasswordTextBox(showValue, datatype, datalength);
                        break;
                    default:
                        cTemp = BuildTextBox(showValue, datatype, datalength);
                        break;
                }
            }

            cTemp.ID = fieldID.ToString();
            return cTemp;
        }
        #endregion

        #region 创建日期控件
        /// <summary>
        /// 创建日期控件
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public TableCell BuildDatePicker(DataRow dr)
        {
            // Renders a hidden input "hdDate_<id>" and a client-side DatePicker tag whose onchange
            // passes that input's client id to hdDate_Onchange. GetValue reads only the hidden
            // input, so a date reaches Save only through what the client writes there. Required
            // fields get a red star in a wrapping table but no validator; GetValue enforces them
            // by throwing. The required string is always empty.
            TableCell tCell = new TableCell();
            HtmlInputHidden htmlHdDate = new HtmlInputHidden();
            htmlHdDate.ID = "hdDate_" + dr["id"].ToString();
            htmlHdDate.Value = "";
            tCell.Controls.Add(htmlHdDate);
            if (dr["AllowNull"] == null || System.Convert.IsDBNull(dr["AllowNull"]))
                throw new Exception(HRResource.GetResource("获取数据是否为空出错！","009008048882"));

            //输入验证
            string required = "";

            Literal TBdate = new Literal();

            string pickID = "DatePicker_" + dr["id"].ToString();

            //替换script标签
            //调用时间控件（第二版）
            string thisClientID = string.Empty;
            if (this.ClientID != string.Empty)
            {
                thisClientID = this.ClientID + "_";
            }

            // The culture name from HRResource sets the picker's culture; the value attribute
            // stays empty for a new field.
            TBdate.Text = "<kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='"+ pickID + "' value='" + htmlHdDate.Value
             + "' enabled='true' " + required + " onchange=\"hdDate_Onchange('" + thisClientID + "hdDate_" + dr["id"].ToString() + "');\" style='WIDTH:140px;HEIGHT:20px'></kdweb:DatePicker>";

            if (!(bool)dr["AllowNull"])
            {
                TBdate.Text = @"<table width=100% cellSpacing=0 cellPadding=0  border=0><tr align=left ><td align=left width=140px><kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='" 
                    + pickID + "' value='" + htmlHdDate.Value + "' enabled='true' " + required + " onchange=\"hdDate_Onchange('" + thisClientID + "hdDate_" + dr["id"].ToString() + "');\" style='WIDTH:140px;HEIGHT:20px'></kdweb:DatePicker></td><td align=left><font color=red>*</font></td></tr></table>";

            }

            tCell.Controls.Add(TBdate);
            return tCell;
        }

        /// <summary>
        /// 带给窗体元素名称的生成方法
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="controlId">窗体element ID的后半部分</param>
        /// <returns></returns>
        public TableCell BuildDatePicker(DataRow dr, string controlId)
        {
            // Same markup with a caller-supplied suffix for the hidden input and picker IDs;
            // GetValue looks for "hdDate_<field id>", so it finds the value only when the suffix
            // is the field id.
            TableCell tCell = new TableCell();
            HtmlInputHidden htmlHdDate = new HtmlInputHidden();
            htmlHdDate.ID = "hdDate_" + controlId;
            htmlHdDate.Value = "";
            tCell.Controls.Add(htmlHdDate);
            if (dr["AllowNull"] == null || System.Convert.IsDBNull(dr["AllowNull"]))
                throw new Exception(HRResource.GetResource("获取数据是否为空出错！","009008048882"));

            //输入验证
            string required = "";

            Literal TBdate = new Literal();

            //替换script标签
            //调用时间控件（第二版）
            string thisClientID = string.Empty;
            if (this.ClientID != string.Empty)
            {
                thisClientID = this.ClientID + "_";
            }

            string pickID = "DatePicker_" + controlId;

            TBdate.Text = "<kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='"+ pickID + "' value='" + htmlHdDate.Value
             + "' enabled='true' " + required + " onchange=\"hdDate_Onchange('" + thisClientID + "hdDate_" + controlId + "');\" style='WIDTH:140px;HEIGHT:20px'></kdweb:DatePicker>";
            if (!(bool)dr["AllowNull"])
            {

                TBdate.Text = @"<table width=100% cellSpacing=0 cellPadding=0  border=0><tr align=left ><td align=left width=140px><kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='" + 
                    pickID + "' value='" + htmlHdDate.Value + "' enabled='true' " + required + " onchange=\"hdDate_Onchange('" + thisClientID + "hdDate_" + controlId
                    + "');\" style='WIDTH:140px;HEIGHT:20px'></kdweb:DatePicker></td><td align=left><font color=red>*</font></td></tr></table>";
            }
            tCell.Controls.Add(TBdate);
            return tCell;
        }

        /// <summary>
        /// Prefills both the hidden input and the picker with the stored date as a current-culture
        /// short date string; DateTime.Parse throws on text it cannot read. The required-field
        /// wrapper here has no width or alignment attributes.
        /// </summary>
        public TableCell BuildDatePicker(DataRow dr, object showValue)
        {
            TableCell tCell = new TableCell();
            HtmlInputHidden htmlHdDate = new HtmlInputHidden();

            htmlHdDate.ID = "hdDate_" + dr["id"].ToString();

            if (showValue != null && showValue != System.DBNull.Value && showValue.ToString() != string.Empty)
            {
                htmlHdDate.Value = DateTime.Parse(showValue.ToString()).ToShortDateString();
            }
            else
            {
                htmlHdDate.Value = "";
            }

            //调用时间控件（第二版）
            string thisClientID = string.Empty;
            if (this.ClientID != string.Empty)
            {
                thisClientID = this.ClientID + "_";
            }

            tCell.Controls.Add(htmlHdDate);
            if (dr["AllowNull"] == null || System.Convert.IsDBNull(dr["AllowNull"]))
                throw new Exception(HRResource.GetResource("获取数据是否为空出错！","009008048884"));

            //输入验证
            string required = "";

            Literal TBdate = new Literal();

            //替换script标签
            
            string pickID = "DatePicker_" + dr["id"].ToString();

            TBdate.Text = "<kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='"+ pickID + "' value='" + htmlHdDate.Value
              + "' enabled='true' " + required + " onchange=\"hdDate_Onchange('" + thisClientID + "hdDate_" + dr["id"].ToString() + "');\" style='WIDTH:140px;HEIGHT:20px'></kdweb:DatePicker>";

            if (!(bool)dr["AllowNull"])
            {
                TBdate.Text = @"<table><tr><td><kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='"+ pickID + "' value='" + htmlHdDate.Value
                  + "' enabled='true' " + required + " onchange=\"hdDate_Onchange('" + thisClientID + "hdDate_" + dr["id"].ToString() + "');\" style='WIDTH:140px;HEIGHT:20px'></kdweb:DatePicker></td><td><font color=red>" + "*" + "</font></td></tr></table>";
            }

            tCell.Controls.Add(TBdate);
            return tCell;
        }

        /// <summary>
        /// Produces the same controls and markup as BuildDatePicker(DataRow, object).
        /// </summary>
        public TableCell BuildDatePickerData(DataRow dr,  object showValue)
        {
            TableCell tCell = new TableCell();
            HtmlInputHidden htmlHdDate = new HtmlInputHidden();

            htmlHdDate.ID = "hdDate_" + dr["id"].ToString();

            if (showValue != null && showValue != System.DBNull.Value && showValue.ToString() != string.Empty)
            {
                htmlHdDate.Value = DateTime.Parse(showValue.ToString()).ToShortDateString();
            }
            else
            {
                htmlHdDate.Value = "";
            }

            tCell.Controls.Add(htmlHdDate);
            if (dr["AllowNull"] == null || System.Convert.IsDBNull(dr["AllowNull"]))
                throw new Exception(HRResource.GetResource("获取数据是否为空出错！","009008048884"));

            //输入验证
            string required = "";

            Literal TBdate = new Literal();

            //替换script标签
            //调用时间控件（第二版）
            string thisClientID = string.Empty;
            if (this.ClientID != string.Empty)
            {
                thisClientID = this.ClientID + "_";
            }

            string pickDataID = "DatePicker_" + dr["id"].ToString();

            TBdate.Text = "<kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='"+pickDataID+"' value='" + htmlHdDate.Value
             + "' enabled='true' " + required + " onchange=\"hdDate_Onchange('" + thisClientID + "hdDate_" + dr["id"].ToString() + "');\" style='WIDTH:140px;HEIGHT:20px'></kdweb:DatePicker>";

            if (!(bool)dr["AllowNull"])
            {
                TBdate.Text = @"<table><tr><td><kdweb:DatePicker cultureName='" + HRResource.GetCultureInfo().Name + "' id='"+ pickDataID + "' value='" + htmlHdDate.Value
                  + "' enabled='true' " + required + " onchange=\"hdDate_Onchange('" + thisClientID + "hdDate_" + dr["id"].ToString() + "');\" style='WIDTH:140px;HEIGHT:20px'></kdweb:DatePicker></td><td><font color=red>" + "*" + "</font></td></tr></table>";
            }

            tCell.Controls.Add(TBdate);
            return tCell;
        }

        #endregion

        #region 创建不同输入控件

        private CheckBox BuildCheckBox()
        {
            CheckBox cbTemp = new CheckBox();
            return cbTemp;
        }

        /// <summary>
        /// Bool values are used directly; other values go through bool.Parse on the lowercased
        /// text, so "true" and "false" work, while "1" or "0" throw inside the try and leave the
        /// box unchecked.
        /// </summary>
        private CheckBox BuildCheckBox(object showValue)
        {
            CheckBox cbTemp = new CheckBox();
            object temp = showValue;
            if (temp is bool)
            {
                cbTemp.Checked = (bool)temp;
            }
            else
            {
                try
                {
                    cbTemp.Checked = bool.Parse(temp.ToString().ToLower());
                }
                catch
                {
                    cbTemp.Checked = false;
                }
            }
            return cbTemp;
        }

        /// <summary>
        /// Both text-area builders size from TextAreaWidth and TextAreaHeight; the value overload
        /// calls ToString on showValue, so it must not be null.
        /// </summary>
        private TextBox BuildTextArea()
        {
            TextBox tbTemp = new TextBox();
            tbTemp.CssClass = "textarea";
            tbTemp.TextMode = TextBoxMode.MultiLine;

            tbTemp.Width = this.TextAreaWidth;
            tbTemp.Height = this.TextAreaHeight;
            return tbTemp;
        }

        private TextBox BuildTextArea(object showValue)
        {
            TextBox tbTemp = new TextBox();
            tbTemp.CssClass = "textarea";
            tbTemp.TextMode = TextBoxMode.MultiLine;

            tbTemp.Width = this.TextAreaWidth;
            tbTemp.Height = this.TextAreaHeight;
            tbTemp.Text = showValue.ToString();
            return tbTemp;
        }

        /// <summary>
        /// DataLength is unboxed with a direct int cast, so that column must hold an int. String
        /// types limit input to DataLength characters and Decimal to DataLength + 1, so DataLength
        /// 10 allows 11 characters.
        /// </summary>
        private TextBox BuildTextBox(DataRow dr)
        {
            TextBox txTemp = new TextBox();
            txTemp.CssClass = "kdtext";
            if ((int)dr["DataLength"] >= 50)
            {
                txTemp.Width = new Unit("145px");
            }
            else
            {
                txTemp.Width = new Unit("145px");
            }
            SqlDbType datatype = (SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), dr["DataType"].ToString(), true);
            
            switch (datatype)
            {

                case SqlDbType.NVarChar:
                case SqlDbType.VarChar:
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.Text:

                    txTemp.MaxLength = (int)dr["DataLength"];
                    break;
                default:
                    break;
            }


            if (datatype == SqlDbType.Decimal)
            {
                //小数要多一位(小数点)
                txTemp.MaxLength = (int)dr["DataLength"] + 1;
            }
            else if (datatype == SqlDbType.DateTime || datatype == SqlDbType.SmallDateTime)
            {
                txTemp.CssClass = "kdcelltextdate";
            }

            return txTemp;
        }

        /// <summary>
        /// Width is set to 250px only for lengths of 50 or more. Date types cast showValue straight
        /// to DateTime, so a stored value held as text throws, while DBNull leaves the box empty.
        /// Float values use format "F", so 3.14159 shows as "3.14" with the culture's decimal
        /// separator.
        /// </summary>
        private TextBox BuildTextBox(object showValue, SqlDbType dataType, int dataLength)
        {
            TextBox txTemp = new TextBox();
            txTemp.CssClass = "kdtext";
            if (dataLength >= 50)
            {
                txTemp.Width = new Unit("250px");
            }
            SqlDbType dt = dataType;
            object oshowValue = showValue;
            if (dt == SqlDbType.DateTime || dt == SqlDbType.SmallDateTime)
            {
                txTemp.CssClass = "kdcelltextdate";
                if (!System.Convert.IsDBNull(oshowValue))
                {
                    txTemp.Text = ((DateTime)oshowValue).ToShortDateString();
                }
            }
            else
            {
                switch (dt)
                {
                    case SqlDbType.NVarChar:
                    case SqlDbType.VarChar:
                    case SqlDbType.Char:
                    case SqlDbType.NChar:
                    case SqlDbType.Text:
                        txTemp.Text = oshowValue.ToString();
                        txTemp.MaxLength = dataLength;
                        break;
                    default:
                        if (dt == SqlDbType.Decimal)
                        {
                            txTemp.Text = oshowValue.ToString();
                            txTemp.MaxLength = dataLength + 1;
                        }
                        else if (dt == SqlDbType.Float)
                        {
                            txTemp.Text = double.Parse(showValue.ToString()).ToString("F");
                        }
                        else
                        {
                            txTemp.Text = showValue.ToString();
                        }
                        break;
                }
            }
            return txTemp;
        }

        /// <summary>
        /// Options come from GetOptions, with Text_ as display text and FieldValue as value; an
        /// empty option table gives an empty list.
        /// </summary>
        private RadioButtonList BuildRadioButtonList(Guid fieldID)
        {
            RadioButtonList radiolist = new RadioButtonList();
            ListItem li;
            DataTable dt = table.GetOptions(fieldID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                li = new ListItem();
                li.Text = dt.Rows[i]["Text_"].ToString();
                li.Value = dt.Rows[i]["FieldValue"].ToString();
                radiolist.Items.Add(li);
            }
            return radiolist;
        }

        private RadioButtonList BuildRadioButtonList(Guid fieldID, object showValue)
        {
            RadioButtonList radiolist = new RadioButtonList();
            ListItem li;
            DataTable dt = table.GetOptions(fieldID);
            bool SelectedFlag = false;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                li = new ListItem();
                li.Text = dt.Rows[i]["Text_"].ToString();
                li.Value = dt.Rows[i]["FieldValue"].ToString().Trim();
                // Only the first matching option is selected; the comparison trims and ignores
                // case, so a stored "A " selects an option valued "a".
                if (!SelectedFlag)
                {
                    if (li.Value.ToLower().Trim() == (showValue.ToString().ToLower().Trim()))
                    {
                        li.Selected = true;
                        SelectedFlag = true;
                    }
                }
                radiolist.Items.Add(li);
            }
            return radiolist;
        }

        /// <summary>
        /// Builds a drop-down for a field with a fixed option list or a Bit type. A leading blank
        /// item is added when AllowNull is true, or when the field is neither Bit nor has the
        /// SysName "IsDefaultSingletonValue" (SysFieldName wins when both columns exist). So a
        /// required Bit field shows only the localized no and yes items, valued 0 and 1, while a
        /// nullable one starts with a blank.
        /// </summary>
        private DropDownList BuildDropDownList(DataRow dr)
        {
            SqlDbType datatype = (SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), dr["DataType"].ToString(), true);

            DropDownList ddl = new DropDownList();
            ListItem li;
            Guid fieldID = new Guid(dr["ID"].ToString());
            TableFactory tableFac = new TableFactory();
            //在表字段配置界面计算的
            DataTable dt = tableFac.GetOptions(fieldID);

            #region 建立空值选项
            DataColumnCollection drc = dr.Table.Columns;
            string sSysName = "";				//查看SysName应该是一个字段用于是否创建空条件的选项
            if (drc != null && drc.Count > 0)
            {
                if(drc.Contains("SysName"))
                {
                    sSysName = dr["SysName"].ToString().ToLower();
                }
                if(drc.Contains("SysFieldName"))
                {
                    sSysName = dr["SysFieldName"].ToString().ToLower();
                }
            }
            if ((bool)dr["AllowNull"] == true)
            {
                li = new ListItem();
                li.Value = "";
                li.Text = "";
                ddl.Items.Add(li);
            }	//增加默认值为空的设置 (为了用户方便选择空值)
            else if (sSysName != "isdefaultsingletonvalue" && datatype != SqlDbType.Bit)
            {
                //默认项修改成空白
                li = new ListItem();
                li.Text = "";
                li.Value = "";
                ddl.Items.Add(li);
            }

            #endregion

            //类型为Bit时，调用表中设置的否，是，
            if (datatype == SqlDbType.Bit)
            {
                li = new ListItem();
                li.Text = HRResource.GetResource("否","009008048887");
                li.Value = "0";
                ddl.Items.Add(li);

                li = new ListItem();
                li.Text = HRResource.GetResource("是","009008048886");
                li.Value = "1";
                ddl.Items.Add(li);
            }
            //设置表中设置的选项
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Text = dt.Rows[i]["Text_"].ToString();
                    li.Value = dt.Rows[i]["FieldValue"].ToString();
                    ddl.Items.Add(li);
                }
            }
            return ddl;
        }

        private DropDownList BuildDropDownList(DataRow dr, object showValue)
        {
            SqlDbType datatype = (SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), dr["DataType"].ToString(), true);

            DropDownList ddl = new DropDownList();
            ListItem li;
            Guid fieldID = new Guid(dr["ID"].ToString());
            DataTable dt = table.GetOptions(fieldID);
            bool SelectedFlag = false;


            #region 建立空值选项
            DataColumnCollection drc = dr.Table.Columns;
            string sSysName = "";				//查看SysName应该是一个字段用于是否创建空条件的选项
            if (drc != null && drc.Count > 0)
            {
                if(drc.Contains("SysName"))
                {
                    sSysName = dr["SysName"].ToString().ToLower();
                }
                if(drc.Contains("SysFieldName"))
                {
                    sSysName = dr["SysFieldName"].ToString().ToLower();
                }
            }
            if ((bool)dr["AllowNull"] == true)
            {
                li = new ListItem();
                li.Value = "";
                li.Text = "";
                ddl.Items.Add(li);
            }	//增加默认值为空的设置 (为了用户方便选择空值)
            else if (sSysName != "isdefaultsingletonvalue" && datatype != SqlDbType.Bit)
            {
                //默认项修改成空白
                li = new ListItem();
                li.Text = "";
                li.Value = "";
                ddl.Items.Add(li);
            }

            #endregion

            // For Bit, "false" or "0" selects the no item and "true" or "1" the yes item, ignoring
            // case; any other value leaves the default selection.
            if (datatype == SqlDbType.Bit)
            {
                li = new ListItem();
                li.Text = HRResource.GetResource("否","009008048889");
                li.Value = "0";
                if (!SelectedFlag)
                {
                    if (showValue.ToString().ToLower() == "false" || showValue.ToString().ToLower() == "0")
                    {
                        li.Selected = true;
                        SelectedFlag = true;
                    }
                }
                ddl.Items.Add(li);

                li = new ListItem();
                li.Text = HRResource.GetResource("是","009008048888");
                li.Value = "1";
                if (!SelectedFlag)
                {
                    if (showValue.ToString().ToLower() == "true" || showValue.ToString().ToLower() == "1")
                    {
                        li.Selected = true;
                        SelectedFlag = true;
                    }
                }
                ddl.Items.Add(li);
            }
            else
            {
                int rowcount = dt.Rows.Count;
                for (int i = 0; i < rowcount; i++)
                {
                    li = new ListItem();
                    li.Text = dt.Rows[i]["Text_"].ToString();
                    li.Value = dt.Rows[i]["FieldValue"].ToString().Trim();
                    ddl.Items.Add(li);
                }

                // SelectedIndex is i + 1 to count the blank item added above; a match on the third
                // option row selects index 3.
                for (int i = 0; i < rowcount; i++)
                {
                    if (!SelectedFlag)
                    {
                        if (dt.Rows[i]["FieldValue"].ToString().ToLower().Trim() == showValue.ToString().ToLower().Trim())
                        {
                            ddl.ClearSelection();
                            ddl.SelectedIndex = i + 1;
                            SelectedFlag = true;
                            break;
                        }
                    }
                }
            }

            return ddl;
        }
        #endregion

        #region BuildInputFile
        private HtmlInputFile BuildInputFile()
        {
            HtmlInputFile upFile = new HtmlInputFile();
            return upFile;
        }
        #endregion

        #region BuildF7
        /// <summary>
        /// 构造一个F7控件
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private TableCell BuildF7(DataRow dr)
        {
            // Builds an F7 lookup cell: a hidden "hdF7Return_<id>" input for the chosen id, a
            // script defining f7_event<n>(), a text box "textBox_<id>", a lookup image calling
            // that function and, for required fields, a red star and a required validator.
            // FF7Parameter splits on '~' into type, range and parameter, as in "employee~r~p";
            // with fewer than three parts, DBNull included, the index error is caught and type,
            // F7Parameter and F7ShowText are used instead.
            TableCell tCell = new TableCell();
            tCell.BorderWidth = new Unit("1px");
            HtmlInputHidden htmlF7Hidden = new HtmlInputHidden();
            htmlF7Hidden.ID = "hdF7Return_" + dr["id"].ToString();
            htmlF7Hidden.Value = null;
            tCell.Controls.Add(htmlF7Hidden);

            //编写HTML文本
            Literal tBoxLiteral = new Literal();
            string txtF7ID = "textBox_" + dr["id"].ToString();
            // The script addresses elements by client id, so the server ids are prefixed with
            // ClientID and "_" as ASP.NET renders them inside this naming container.
            string textBoxID = this.ClientID + "_" + txtF7ID;
            string hdF7ReturnID = this.ClientID + "_" + htmlF7Hidden.ID;
            string script = "";

            string f7Parameter = "";
            string f7Type;
            string f7Range;

            #region 取得类型
            try
            {
                f7Parameter = dr["FF7Parameter"].ToString();
                string[] f7Parameters = f7Parameter.Split('~');
                f7Type = f7Parameters[0].ToString();
                f7Range = f7Parameters[1].ToString();
                f7Parameter = f7Parameters[2].ToString();
            }
            catch
            {
                f7Type = this.type;
                f7Range = this.F7Parameter;
                f7Parameter = this.F7ShowText;
            }
            #endregion
            string f7Event = "f7_event" + _f7Count.ToString() + "()";	//根据控件的个数定义JS函数的名称
            // One fixed field id also calls onPartTimeJobGradeFieldChange() at the end of its
            // generated function.
            if (dr["ID"].ToString().ToLower() == "198d6b22-77d4-4304-9997-622e254c6072")
            {
                script = InitF7Event(textBoxID, hdF7ReturnID, f7Event,f7Type, f7Range, f7Parameter, "onPartTimeJobGradeFieldChange();");
            }
            else
            {
                script = InitF7Event(textBoxID, hdF7ReturnID, f7Event,f7Type, f7Range, f7Parameter);
            }
            tBoxLiteral.Text = script;
            tCell.Controls.Add(tBoxLiteral);
            //创建输入框
            TextBox textbox = new TextBox();
            textbox.ID = txtF7ID;
            // A field with a companion name column gets an editable text box whose text Save
            // stores in that column; without one the box is read-only and carries the function
            // call in two custom attributes.
            if (dr["FF7NameFieldID"] != null && dr["FF7NameFieldID"] != System.DBNull.Value && dr["FF7NameFieldID"].ToString() != string.Empty)
            {
                textbox.CssClass = "kdtext";
                this.F7ReadOnly = false;
            }
            else
            {
                textbox.CssClass = "f7textbox";
                this.F7ReadOnly = true;
            }

            if (this.F7ReadOnly)
            {
                textbox.ReadOnly = true;
                textbox.Attributes.Add("doubleclick", f7Event);
                textbox.Attributes.Add("onF7click", f7Event);
            }
            else
            {
                textbox.ReadOnly = false;
            }

            tCell.Controls.Add(textbox);
            //创建查询按钮
            System.Web.UI.WebControls.Image imgOpenF7 = new System.Web.UI.WebControls.Image();
            imgOpenF7.Attributes.Add("onclick", f7Event);
            imgOpenF7.Style.Add("CURSOR", "hand");
            imgOpenF7.Height = new Unit("18px");
            imgOpenF7.Width = new Unit("18px");
            imgOpenF7.ImageUrl = "../images/lookup.gif";
            imgOpenF7.ID = "Reason_IMG_" + dr["id"].ToString();
            imgOpenF7.ImageAlign = ImageAlign.AbsMiddle;
            tCell.Controls.Add(imgOpenF7);

            if (!(bool)dr["AllowNull"])
            {
                Label lbB = new Label();
                lbB.ForeColor = Color.Red;
                lbB.Width = new Unit(1);
                // The star's ID uses a "REDSTAR_" prefix, unlike the "_REDSTAR" suffix from
                // BuildValidateControl, so the hiding loop in CreateChildControls leaves it alone.
                // The validator's message is empty, so only the star marks the requirement.
                lbB.ID = "REDSTAR_" + dr["ID"].ToString().ToUpper();
                lbB.Text = "*";
                lbB.ToolTip = HRResource.GetResource("必填项！","009008048870");
                tCell.Controls.Add(lbB);

                RequiredFieldValidator rev = new RequiredFieldValidator();
                rev.ControlToValidate = textbox.ID;
                rev.ErrorMessage = "";
                tCell.Controls.Add(rev);
            }
            // Incremented after the script was generated, so the next F7 field gets the next
            // function name.
            _f7Count++;
            return tCell;
        }

        /// <summary>
        /// Same structure as BuildF7(DataRow), but passes the raw server ids "textBox_&lt;id&gt;"
        /// and "hdF7Return_&lt;id&gt;" to the script without the ClientID prefix, names the
        /// function from the SysFieldName column, draws no cell border and leaves _f7Count alone. A
        /// field row without a SysFieldName column throws here.
        /// </summary>
        public TableCell BuildFixedF7(DataRow dr)
        {
            TableCell tCell = new TableCell();
            tCell.BorderWidth = new Unit("0px");
            HtmlInputHidden htmlF7Hidden = new HtmlInputHidden();
            htmlF7Hidden.ID = "hdF7Return_" + dr["id"].ToString();
            htmlF7Hidden.Value = null;
            tCell.Controls.Add(htmlF7Hidden);

            //编写HTML文本
            Literal tBoxLiteral = new Literal();
            string txtF7ID = "textBox_" + dr["id"].ToString();
            // Holds the hidden input's ID, and is passed as the script's hidden-input target.
            string textBoxID = htmlF7Hidden.ID;
            string script = "";

            string f7Parameter = "";
            string f7Type;
            string f7Range;

            #region 取得类型
            try
            {
                f7Parameter = dr["FF7Parameter"].ToString();
                string[] f7Parameters = f7Parameter.Split('~');
                f7Type = f7Parameters[0].ToString();
                f7Range = f7Parameters[1].ToString();
                f7Parameter = f7Parameters[2].ToString();

            }
            catch
            {
                f7Type = this.type;
                f7Range = this.F7Parameter;
                f7Parameter = this.F7ShowText;
            }
            #endregion
            string f7Event = "f7_event" + dr["SysFieldName"].ToString() + "()";
            if (dr["ID"].ToString().ToLower() == "198d6b22-77d4-4304-9997-622e254c6072")
            {
                script = InitF7Event(txtF7ID, textBoxID, f7Event, f7Type, f7Range, f7Parameter, "onPartTimeJobGradeFieldChange();");
            }
            else
            {
                script = InitF7Event(txtF7ID, textBoxID, f7Event, f7Type, f7Range, f7Parameter);
            }
            tBoxLiteral.Text = script;
            tCell.Controls.Add(tBoxLiteral);
            //创建输入框
            TextBox textbox = new TextBox();
            textbox.ID = txtF7ID;
            if (dr["FF7NameFieldID"] != null && dr["FF7NameFieldID"] != System.DBNull.Value && dr["FF7NameFieldID"].ToString() != string.Empty)
            {
                textbox.CssClass = "kdtext";
                this.F7ReadOnly = false;
            }
            else
            {
                textbox.CssClass = "f7textbox";
                this.F7ReadOnly = true;
            }
            if (this.F7ReadOnly)
            {
                textbox.ReadOnly = true;
                textbox.Attributes.Add("doubleclick", f7Event);
                textbox.Attributes.Add("onF7click", f7Event);
            }
            else
            {
                textbox.ReadOnly = false;
            }

            tCell.Controls.Add(textbox);
            //创建查询按钮
            System.Web.UI.WebControls.Image imgOpenF7 = new System.Web.UI.WebControls.Image();
            imgOpenF7.Attributes.Add("onclick", f7Event);
            imgOpenF7.Style.Add("CURSOR", "hand");
            imgOpenF7.Height = new Unit("18px");
            imgOpenF7.Width = new Unit("18px");
            imgOpenF7.ImageUrl = "../images/lookup.gif";
            imgOpenF7.ID = "Reason_IMG_" + dr["id"].ToString();
            imgOpenF7.ImageAlign = ImageAlign.AbsMiddle;
            tCell.Controls.Add(imgOpenF7);
            if (!(bool)dr["AllowNull"])
            {
                Label lbB = new Label();
                lbB.ForeColor = Color.Red;
                lbB.Width = new Unit(1);
                lbB.ID = "REDSTAR_" + dr["ID"].ToString().ToUpper();
                lbB.Text = "*";
                lbB.ToolTip = HRResource.GetResource("必填项！","009008048870"); ;
                tCell.Controls.Add(lbB);

                RequiredFieldValidator rev = new RequiredFieldValidator();
                rev.ControlToValidate = textbox.ID;
                rev.ErrorMessage = "";
                tCell.Controls.Add(rev);
            }
            return tCell;
        }

        /// <summary>
        /// Edit version: the hidden input holds the stored id and the text box shows a name. With a
        /// companion name column the passed showText is shown and the box is editable; otherwise
        /// the name is resolved from the id according to the F7 type.
        /// </summary>
        private TableCell BuildF7(DataRow dr, object showValue, object showText)
        {
            TableCell tCell = new TableCell();
            tCell.BorderWidth = new Unit("1px");
            HtmlInputHidden htmlF7Hidden = new HtmlInputHidden();

            htmlF7Hidden.ID = "hdF7Return_" + dr["id"].ToString();
            if (showValue != null && showValue != System.DBNull.Value && showValue.ToString()!=string.Empty)
            {
                htmlF7Hidden.Value = showValue.ToString();
            }
            else
            {
                htmlF7Hidden.Value = null;
            }
            tCell.Controls.Add(htmlF7Hidden);
            string showTextF7 = string.Empty;

            //编写HTML文本
            string languange = "zh-chs";
            string f7Parameter = "";

            string f7Type;
            string f7Range;
            #region 取得类型
            try
            {
                f7Parameter = dr["FF7Parameter"].ToString();
                string[] f7Parameters = f7Parameter.Split('~');
                f7Type = f7Parameters[0].ToString();
                f7Range = f7Parameters[1].ToString();
                f7Parameter = f7Parameters[2].ToString();

            }
            catch
            {
                f7Type = this.type;
                f7Range = this.F7Parameter;
                f7Parameter = this.F7ShowText;
            }
            #endregion

            // The lowercased culture name picks the public-code name column: only exactly "zh-cht"
            // or "en" match, so "en-us" falls back to FName.
            languange = Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower();
            string fF7NameField = string.Empty;
            if (dr["FF7NameFieldID"] != null && dr["FF7NameFieldID"] != System.DBNull.Value && dr["FF7NameFieldID"].ToString() != string.Empty)
            {
                TableFactory tableFac = new TableFactory();
                fF7NameField = tableFac.GetFieldName(new Guid(dr["FF7NameFieldID"].ToString()));
                this.F7ReadOnly = false;
                if (showText != null && showText.ToString() != string.Empty)
                {
                    showTextF7 = showText.ToString();
                }
            }
            else
            {
                this.F7ReadOnly = true;
            }

            // Runs when no companion column is configured or its name came back empty. Each case
            // loads the object for the stored id and takes its name; one fixed field shows the org
            // unit's FullName, matching the ret.fullname InitF7Event writes for it. Unknown types
            // ask F7Item.GetF7TableShowName with the type, parameter piece and "ID" key column.
            if (fF7NameField == string.Empty)
            {
                switch (f7Type.ToLower().Trim())
                {
                    case "orgunit":
                        if (htmlF7Hidden.Value != null && htmlF7Hidden.Value.ToString() != string.Empty)
                        {
                            if (dr["id"].ToString().ToUpper() == "75FC2949-F3BF-47BB-AB16-A1041ED61C1C")
                            {
                                showTextF7 = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(new Guid(htmlF7Hidden.Value)).FullName;
                            }
                            else
                            {
                                showTextF7 = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(new Guid(htmlF7Hidden.Value)).Name;
                            }
                        }
                        else
                        {
                            showTextF7 = "";
                        }
                        break;
                    case "employee":
                        //取得名称
                        if (htmlF7Hidden.Value != null && htmlF7Hidden.Value.ToString() != string.Empty)
                        {
                            showTextF7 = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetNameByEmployeeID(new Guid(htmlF7Hidden.Value));
                        }
                        else
                        {
                            showTextF7 = "";
                        }
                        break;
                    case "position":
                        if (htmlF7Hidden.Value != null && htmlF7Hidden.Value.ToString() != string.Empty)
                        {
                            showTextF7 = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(new Guid(htmlF7Hidden.Value)).Name;
                        }
                        else
                        {
                            showTextF7 = "";
                        }
                        break;
                    case "job":
                        if (htmlF7Hidden.Value != null && htmlF7Hidden.Value.ToString() != string.Empty)
                        {
                            showTextF7 = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Job(new Guid(htmlF7Hidden.Value)).Name;
                        }
                        else
                        {
                            showTextF7 = "";
                        }
                        break;
                    case "pubcode":
                        if (htmlF7Hidden.Value != null && htmlF7Hidden.Value.ToString() != string.Empty)
                        {
                            if (languange.Equals("zh-cht"))
                            {
                                showTextF7 = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BasePublicCode(new Guid(htmlF7Hidden.Value)).FName_CHT;
                            }
                            else if (languange.Equals("en"))
                            {
                                showTextF7 = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BasePublicCode(new Guid(htmlF7Hidden.Value)).FName_EN;
                            }
                            else
                            {
                                showTextF7 = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BasePublicCode(new Guid(htmlF7Hidden.Value)).FName;
                            }
                        }
                        else
                        {
                            showTextF7 = "";
                        }
                        break;
                    case "hrbaseitem":
                        if (htmlF7Hidden.Value != null && htmlF7Hidden.Value.ToString() != string.Empty)
                        {
                            showTextF7 = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.HRBaseItem(new Guid(htmlF7Hidden.Value)).FName;
                        }
                        else
                        {
                            showTextF7 = "";
                        }
                        break;
                    default:
                        if (htmlF7Hidden.Value != null && htmlF7Hidden.Value.ToString() != string.Empty)
                        {
                            showTextF7 = F7Item.GetF7TableShowName(f7Type, f7Parameter, "ID", htmlF7Hidden.Value);
                        }
                        else
                        {
                            showTextF7 = "";
                        }
                        break;
                }
            }
            Literal tBoxLiteral = new Literal();
            string txtF7ID = "textBox_" + dr["id"].ToString();
            string textBoxID = this.ClientID + "_" + txtF7ID;
            string hdF7ReturnID = this.ClientID + "_" + htmlF7Hidden.ID;
            string script = "";
            // Named from the same counter as BuildF7(DataRow), so both kinds of F7 cell share one
            // numbering on this control.
            string f7Event = "f7_event" + _f7Count.ToString() + "()";	//根据控件的个数定义JS函数的名称
            if (dr["ID"].ToString().ToLower() == "198d6b22-77d4-4304-9997-622e254c6072")
            {
                script = InitF7Event(textBoxID, hdF7ReturnID, f7Event, f7Type, f7Range, f7Parameter, "onPartTimeJobGradeFieldChange();");
            }
            else
            {
                script = InitF7Event(textBoxID, hdF7ReturnID, f7Event, f7Type, f7Range, f7Parameter);
            }
            tBoxLiteral.Text = script;
            tCell.Controls.Add(tBoxLiteral);
            //创建输入框
            TextBox textbox = new TextBox();
            textbox.ID = txtF7ID;
            textbox.Text = showTextF7;

            //显示文本
            if (this.F7ReadOnly)
            {
                textbox.CssClass = "f7textbox";
                textbox.ReadOnly = true;
                textbox.Attributes.Add("doubleclick", f7Event);
                textbox.Attributes.Add("onF7click", f7Event);
            }
            else
            {
                textbox.CssClass = "kdtext";
                textbox.ReadOnly = false;
            }

            tCell.Controls.Add(textbox);
            //创建查询按钮
            System.Web.UI.WebControls.Image imgOpenF7 = new System.Web.UI.WebControls.Image();
            imgOpenF7.Attributes.Add("onclick", f7Event);
            imgOpenF7.Style.Add("CURSOR", "hand");
            imgOpenF7.Height = new Unit("18px");
            imgOpenF7.Width = new Unit("18px");
            imgOpenF7.ImageUrl = "../images/lookup.gif";
            imgOpenF7.ID = "Reason_IMG_" + dr["id"].ToString();
            imgOpenF7.ImageAlign = ImageAlign.AbsMiddle;
            tCell.Controls.Add(imgOpenF7);
            if (!(bool)dr["AllowNull"])
            {
                Label lbB = new Label();
                lbB.ForeColor = Color.Red;
                lbB.Width = new Unit(1);
                lbB.ID = "REDSTAR_" + dr["ID"].ToString().ToUpper();
                lbB.Text = "*";
                lbB.ToolTip = HRResource.GetResource("必填项！","009008048870"); ;
                tCell.Controls.Add(lbB);

                RequiredFieldValidator rev = new RequiredFieldValidator();
                rev.ControlToValidate = textbox.ID;
                rev.ErrorMessage = "";
                tCell.Controls.Add(rev);
            }
            _f7Count++;
            return tCell;
        }

        /// <summary>
        /// Returns a script block defining the lookup function: it calls GeneralSearch and, when a
        /// result comes back, writes ret.name into the text box and ret.id into the hidden input
        /// through document.all. Callers pass type, range and parameter in that order, so the
        /// parameters named f7Parameter and f7ShowField receive the range and parameter pieces,
        /// while the fourth GeneralSearch argument comes from the F7Range property.
        /// </summary>
        private string InitF7Event(string textBoxID, string hdF7ReturnID, string f7Event, string f7Type, string f7Parameter, string f7ShowField)
        {
            // Encoding keeps quotes and backslashes in the type from closing the quoted JavaScript
            // argument early.
            f7Type = HttpUtility.JavaScriptStringEncode(f7Type);
            string script = "<script language=\"javascript\">function "
                + f7Event
                + "{ \tvar ret = GeneralSearch(\"" + f7Type + "\",\"false\", 3, \"" + F7Range + "\", \"" + f7Parameter + "\", \"" + f7ShowField + "\");"
                + "\tif(ret != null){"
                + " document.all('" + textBoxID + "').value =ret.name;"
                + "document.all('" + hdF7ReturnID + "').value = ret.id;"
                + "}}</script>";

            //人员信息机构名称转换
            if (textBoxID.ToString().ToUpper().IndexOf("75FC2949-F3BF-47BB-AB16-A1041ED61C1C") !=-1)
            {
                // When the upper-cased text box id contains one fixed field id, the function
                // writes ret.fullname instead, matching the FullName BuildF7 shows for that field
                // on reload.
                script = "<script language=\"javascript\">function "
                + f7Event
                + "{ \tvar ret = GeneralSearch(\"" + f7Type + "\",\"false\", 3, \"" + F7Range + "\", \"" + f7Parameter + "\", \"" + f7ShowField + "\");"
                + "\tif(ret != null){"
                + " document.all('" + textBoxID + "').value =ret.fullname;"
                + "document.all('" + hdF7ReturnID + "').value = ret.id;"
                + "}}</script>";
            }
            return script;
        }

        /// <summary>
        /// Same as the six-argument overload, but eventName is placed after the if block, so that
        /// call runs every time the function runs, even when the lookup returned null.
        /// </summary>
        private string InitF7Event(string textBoxID, string hdF7ReturnID, string f7Event, string f7Type, string f7Parameter, string f7ShowField, string eventName)
        {
            f7Type = HttpUtility.JavaScriptStringEncode(f7Type);
            string script = "<script language=\"javascript\">function "
                + f7Event
                + "{ \tvar ret = GeneralSearch(\"" + f7Type + "\",\"false\", 3, \"" + F7Range + "\", \"" + f7Parameter + "\", \"" + f7ShowField + "\");"
                + "\tif(ret != null){"
                + " document.all('" + textBoxID + "').value =ret.name;"
                + "document.all('" + hdF7ReturnID + "').value = ret.id;"
                + "}  "
                + eventName
                + "}</script>";

            //前台支持人员信息机构名称转换
            if (textBoxID.ToString().ToUpper().IndexOf("75FC2949-F3BF-47BB-AB16-A1041ED61C1C") != -1)
            {
                script = "<script language=\"javascript\">function "
                + f7Event
                + "{ \tvar ret = GeneralSearch(\"" + f7Type + "\",\"false\", 3, \"" + F7Range + "\", \"" + f7Parameter + "\", \"" + f7ShowField + "\");"
                + "\tif(ret != null){"
                + " document.all('" + textBoxID + "').value =ret.fullname;"
                + "document.all('" + hdF7ReturnID + "').value = ret.id;"
                 + "}  "
                + eventName
                + "}</script>";
            }
            return script;
        }
        #endregion

        #region 创建密码控件

        /// <summary>
        /// Password input for an empty field; string types take MaxLength from DataLength, again
        /// read with a direct int cast.
        /// </summary>
        private TextBox BuildPasswordTextBox(DataRow dr)
        {
            TextBox txTemp = new TextBox();
            txTemp.CssClass = "kdtext";
            if ((int)dr["DataLength"] >= 50)
            {
                txTemp.Width = new Unit("145px");
            }
            else
            {
                txTemp.Width = new Unit("145px");
            }
            SqlDbType dataType = (SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), dr["DataType"].ToString(), true);
            switch (dataType)
            {
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.VarChar:
                    txTemp.MaxLength = (int)dr["DataLength"];
                    break;
                default:
                    break;
            }
            txTemp.TextMode = TextBoxMode.Password;
            return txTemp;
        }

        /// <summary>
        /// The stored value goes through Decrypto before being assigned. showValue.ToString() needs
        /// a non-null value; CreateChildControls passes only non-empty ones.
        /// </summary>
        private TextBox BuildPasswordTextBox(object showValue, SqlDbType dataType, int dataLength)
        {
            TextBox txTemp = new TextBox();
            txTemp.CssClass = "kdtext";
            if (dataLength >= 50)
            {
                txTemp.Width = new Unit("250px");
            }
            string encodingValue;
            Security.Cryptography cryptography = new Security.Cryptography();
            encodingValue = cryptography.Decrypto(showValue.ToString());
            switch (dataType)
            {
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.VarChar:
                    txTemp.Text = encodingValue;
                    txTemp.MaxLength = dataLength;
                    break;
                default:
                    txTemp.Text = encodingValue;
                    break;
            }
            // 密码不写入页面（Password 模式不输出 Text）；未输入时保存不改原值
            txTemp.TextMode = TextBoxMode.Password;
            return txTemp;
        }
        #endregion

        #region Save
        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // Must run after CreateChildControls in the same request, since it reuses fields,
            // datatable, tbInfo, tableid, oid, rowid and fieldcategoryID from it. It walks the
            // fields with a rule close to the rendering rule, reads each input through GetValue,
            // and builds "[col] = value" pairs for UPDATE plus leading-comma column and value
            // lists for INSERT. Nothing is written until the loop ends, except the hire-type
            // history update, which runs as soon as that field is read.
            if (fields == null || fields.Rows.Count <= 0)
                return;

            bool DisplayAll = false;
            string strDisplayAll = Page.Request.QueryString["DisplayAll"];
            if (strDisplayAll != null && strDisplayAll.ToLower().Trim() == "true")
            {
                DisplayAll = true;
            }

            object fieldValue;
            bool isExistsAccessory = false;
            StringBuilder updateSQL = new StringBuilder();//updateSql
            StringBuilder insertSQL = new StringBuilder();//InsertSql
            StringBuilder insertValue = new StringBuilder();//InsertSql
            SqlDbType datatype = SqlDbType.BigInt;
            bool isDefaultSingletonField = false;
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position obPosition = null;
            for (int i = 0; i < fields.Rows.Count; i++)
            {
                string sysName = fields.Rows[i]["SysName"].ToString();
                string fieldid = fields.Rows[i]["ID"].ToString();
                // Rows of one fixed table are never saved, although rendering may show them as
                // inputs.
                if (fields.Rows[i]["TableID"].ToString().ToLower().Trim() == "ED4D348C-8CBF-40AA-8192-3E3AA0797B27".ToLower())	//生成职务明细信息所在的界面（如：Create_AADetail_TB）中排除对职务信息明细的编辑
                    continue;
                if (sysName == keyItemName)
                {
                    // The key column is never written; only its DataType is taken.
                    datatype = (SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), fields.Rows[i]["DataType"].ToString(), true);
                }
                else if (sysName == "ID")
                {
                    continue;
                }
                else
                {
                    bool CanInputAsDispalyAll = false;

                    // Same category filter as rendering but without the exemptions for the fixed
                    // table and field ids, so locked fields are always skipped here.
                    if (!DisplayAll)
                    {
                        //参用界面只录入当前设置的类别的字段
                        if ((fields.Rows[i]["IsLocked"] != null
                            && fields.Rows[i]["IsLocked"].ToString() != string.Empty
                            && bool.Parse(fields.Rows[i]["IsLocked"].ToString()) == true)
                            || (fields.Rows[i]["CategoryID"] == null
                            || fields.Rows[i]["CategoryID"].ToString() == string.Empty)
                            || (fields.Rows[i]["CategoryID"].ToString() != fieldcategoryID.ToString())
                            && this.fieldcategoryID != OtherInputId)
                        {
                            continue;
                        }

                        CanInputAsDispalyAll = true;
                    }

                    bool IsLocked = true;
                    if (fields.Rows[i]["IsLocked"] != null && fields.Rows[i]["IsLocked"].ToString() != string.Empty && !bool.Parse(fields.Rows[i]["IsLocked"].ToString()))
                    {
                        IsLocked = false;
                    }

                    bool ShowInputControl = false;
                    // Unlike rendering, DisplayAll does not consult RightType here; fields shown
                    // as text have no control, so GetValue returns its not-found marker and they
                    // are skipped below.
                    if ((DisplayAll || CanInputAsDispalyAll) && !IsLocked)
                    {
                        ShowInputControl = true;
                    }

                    // Forced fields as in rendering; this list holds six of the eight ids forced
                    // there.
                    if (tableid == new Guid("E013AE15-5ED6-404E-A862-FF1E9230434F"))
                    {
                        ShowInputControl = true;
                    }
                    else if (fieldid.ToUpper() == "198D6B22-77D4-4304-9997-622E254C6072"
                        || fieldid.ToUpper() == "43EA7EF2-8B48-4603-8DED-867E2413B24B"
                        || fieldid.ToUpper() == "ED448BB8-92DB-4C8F-B1FB-02CF7AABBC17"
                        || fieldid.ToUpper() == "A38C93B9-2563-411B-9AD4-832C8232390B"
                        || fieldid.ToUpper() == "4AC748D1-D2DB-4F02-A5C1-02536A964F23"
                        || fieldid.ToUpper() == "D14FDEFE-C87C-4C7E-8E25-F4EE7DF74C3C")
                    {
                        ShowInputControl = true;
                    }

                    if (ShowInputControl)
                    {
                        datatype = (SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), fields.Rows[i]["DataType"].ToString(), true);
                        fieldValue = GetValue(fields.Rows[i]);

                        // GetValue signals through marker strings: a missing control skips the
                        // field, and an oversized upload ends Save with nothing written, apart
                        // from any hire-type update already made.
                        if (fieldValue != null)
                        {
                            if (fieldValue.ToString() == "find Control failed！")
                            {
                                continue;
                            }
                            else if (fieldValue.ToString() == "input error,ContentLength is too large!")
                            {
                                return;
                            }
                        }

                        //密码：未输入时不改原值，输入时编码保存（显示时解码）
                        if (fields.Rows[i]["InputType"].ToString().ToLower().Trim() == "password")
                        {
                            // Convert turns empty text into the string "NULL", so a blank password
                            // box matches here and the stored password stays unchanged; a typed
                            // one goes through Encrypto first.
                            if (fieldValue == null || fieldValue.ToString() == "NULL")
                                continue;
                            fieldValue = new Security.Cryptography().Encrypto(fieldValue.ToString());
                        }

                        // Adds the separator whenever the update builder already holds text, since
                        // each field appends its "[col] = value" pair without one.
                        if (updateSQL.ToString().PadRight(1) != "," && updateSQL.ToString() != "")
                        {
                            updateSQL.Append(",");
                        }
                        // GetValueSql turns the typed value into the SQL text used in both the SET
                        // list and the VALUES list.
                        string thisValueText = TableFactory.GetValueSql(datatype, fieldValue);
                        // IsDefaultSingletonValue is cast directly to bool, so it must come from a
                        // check box or a Bit conversion; a NULL or empty SQL text is written as 0.
                        // The flag is passed on to the update and create calls.
                        if (sysName == "IsDefaultSingletonValue")
                        {
                            if (fieldValue != null)
                            {
                                isDefaultSingletonField = (bool)fieldValue;
                            }
                            if (thisValueText.ToUpper().Trim() == "NULL" || thisValueText.ToUpper().Trim() == string.Empty)
                            {
                                thisValueText = "0";
                            }
                        }
                        updateSQL.Append("[" + sysName + "] = ");
                        updateSQL.Append(thisValueText);
                        insertSQL.Append(",[" + sysName + "]");
                        insertValue.Append("," + thisValueText);

                        #region 设置老员工试用期类别
                        // Reading the hire-type field updates the job history for oid immediately;
                        // a value that is not Guid text sends Guid.Empty.
                        if (fieldid.ToUpper().Trim() == "C2985FCC-92D8-4423-A7BF-240E5B126D88")//雇员类别
                        {
                            Guid hireTypeID = Guid.Empty;
                            try
                            {
                                hireTypeID = new Guid(fieldValue.ToString().Trim());
                            }
                            catch
                            {
                                hireTypeID = Guid.Empty;
                            }

                            UpdateHireTypeInJobHistory(this.oid, hireTypeID);
                        }
                        #endregion

                        //异动信息批量插入时手动加入兼职字段
                        if (tableid == new Guid("0597D86F-4EBF-475D-9E99-B210BBADF0D2") && fieldid.ToUpper() == "198D6B22-77D4-4304-9997-622E254C6072" && fieldValue != null)
                        {
                            // For one fixed table and position field, the position's job id (when
                            // it has a job) and unit id are appended as extra columns to both
                            // fragments. fieldValue must be Guid text or the constructor call
                            // throws.
                            obPosition = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position(new Guid(fieldValue.ToString()));

                            if (obPosition != null)
                            {
                                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Job tmpJob = obPosition.Job;
                                if (tmpJob != null)
                                {
                                    string tmpValueJID = tmpJob.ID.ToString();
                                    updateSQL.Append(",[jobID] = ");
                                    updateSQL.Append("'" + tmpValueJID + "'");
                                    insertSQL.Append(",[jobID]");
                                    insertValue.Append(",'" + tmpValueJID + "'");
                                }
                                string tmpValueUID = obPosition.OrgUnitID.ToString();
                                updateSQL.Append(",[UnitID] = ");
                                updateSQL.Append("'" + tmpValueUID + "'");
                                insertSQL.Append(",[UnitID]");
                                insertValue.Append(",'" + tmpValueUID + "'");
                            }

                        }

                        //判断F7控件是否存在对应的名称字段
                        if (fields.Rows[i]["FF7NameFieldID"] != null && fields.Rows[i]["FF7NameFieldID"] != System.DBNull.Value && fields.Rows[i]["FF7NameFieldID"].ToString() != string.Empty)
                        {
                            TableFactory tableFactory = new TableFactory();
                            // The companion name column is filled from the "textBox_<id>" text
                            // box, so the field must have been rendered by a builder that sets
                            // that ID. Single quotes are doubled inside the literal, so O'Neil
                            // becomes 'O''Neil', and empty or "undefined" text becomes NULL.
                            string fF7NameField = tableFactory.GetFieldName(new Guid(fields.Rows[i]["FF7NameFieldID"].ToString()));
                            string tbF7ID = "textBox_" + fieldid.ToString();

                            string hdF7ReturnValue = ((TextBox)tbInfo.FindControl(tbF7ID)).Text;
                            if (hdF7ReturnValue == string.Empty || hdF7ReturnValue == "undefined")
                                hdF7ReturnValue = "NULL";
                            else
                                hdF7ReturnValue = "'" + hdF7ReturnValue.Replace("'", "''") + "'";

                            if (fF7NameField != string.Empty)
                            {
                                updateSQL.Append(",[" + fF7NameField + "] = ");
                                updateSQL.Append(hdF7ReturnValue);
                                insertSQL.Append(",[" + fF7NameField + "]");
                                insertValue.Append("," + hdF7ReturnValue);
                            }
                        }
                    }
                }
            }

            string sqlWhere = "";
            if (sqlWhere.PadRight(1) != "AND " && sqlWhere != "")
            {
                sqlWhere += " AND ";
            }

            // WHERE clause for single-record updates: key EmpID gives ([EmpID] = '<oid>'), and a
            // "]" in the name is doubled so it stays inside the bracketed identifier.
            sqlWhere += "([" + keyItemName.Replace("]", "]]") + "] = '" + oid + "')";

            if (this.AccessoryID != Guid.Empty)
            {
                isExistsAccessory = true;
            }

            // SourceID goes into the INSERT lists only.
            if (this.SourceID != Guid.Empty)
            {
                insertSQL.Append(",[SourceID]");
                insertValue.Append(",'" + SourceID + "'");
            }

            //添加多条目在也用新建
            bool bMultiInput = false;
            // MultiInput is read from the query string only, while CreateChildControls accepts it
            // from any request collection.
            string strMultiInput = Page.Request.QueryString["MultiInput"];
            if (strMultiInput != null && strMultiInput.ToLower().Trim() == "true")
            {
                bMultiInput = true;
            }

            // Write choice, by whether CreateChildControls loaded rows: with rows, a row id means
            // UpdateMulti, a single record means UpdateSingleton with the WHERE clause, and
            // multi-input means creating a row with or without the accessory id. Without rows a
            // row is always created: CreateRow for a single record, the singleton-value overload
            // for multi-input, or the accessory overload, which receives rowid. In multi-input
            // mode existing entries therefore lead to an insert unless a row id was given.
            if (datatable.Rows.Count > 0)
            {
                if (rowid != Guid.Empty)
                {
                    table.UpdateMulti(tableid, updateSQL.ToString(), rowid, keyItemName, oid, isDefaultSingletonField);
                }
                else if (!bMultiInput)
                {
                    table.UpdateSingleton(tableid, updateSQL.ToString(), sqlWhere);
                }
                else if (!isExistsAccessory)
                {
                    table.CreateRowWithSingletonValueSet(tableid, insertSQL.ToString(), insertValue.ToString(), keyItemName, oid, isDefaultSingletonField);
                }
                else
                {
                    table.CreateRowWithSingletonValueSet(tableid, insertSQL.ToString(), insertValue.ToString(), this.AccessoryID, keyItemName, oid, isDefaultSingletonField);
                }
            }
            else
            {
                if (!isExistsAccessory)
                {
                    if (bMultiInput)
                    {
                        table.CreateRowWithSingletonValueSet(tableid, insertSQL.ToString(), insertValue.ToString(), keyItemName, oid, isDefaultSingletonField);
                    }
                    else
                        table.CreateRow(tableid, insertSQL.ToString(), insertValue.ToString(), oid, keyItemName);
                }
                else
                {
                    table.CreateRowWithSingletonValueSet(tableid, insertSQL.ToString(), insertValue.ToString(), rowid, keyItemName, oid, isDefaultSingletonField);
                }
            }
        }
        #endregion

        /// <param name="employeeId"></param>
        /// <param name="hireTypeId"></param>
        private void UpdateHireTypeInJobHistory(Guid employeeId, Guid hireTypeId)
        {
            // Uses a fresh TableFactory for the history update.
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFactory tableFactory = new TableFactory();

            tableFactory.UpdateHireTypeInJobHistory(employeeId, hireTypeId);
        }

        /// <summary>
        /// 获取表字段内容，目前不支持如下类型：XML
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public object GetValue(DataRow dr)
        {
            // Finds the input for one field in tbInfo and returns its value: DateTime fields read
            // "hdDate_<id>", F7 fields "hdF7Return_<id>", everything else the control named by the
            // field id. Results are a date string or "NULL", an F7 id string or null, a posted
            // file, a bool from a check box, or Convert's result for text and list controls;
            // marker strings report a missing control or an oversized upload.
            Control tempCtr = null;
            string sValue;
            string inputedValue;
            string inputType = dr["InputType"].ToString();
            SqlDbType datatype = (SqlDbType)Enum.Parse(typeof(System.Data.SqlDbType), dr["DataType"].ToString(), true);
            // Only DateTime uses the hidden picker input; SmallDateTime fields are read from their
            // text box and go through Convert.
            if (datatype == SqlDbType.DateTime)
            {
                inputedValue = "hdDate_" + dr["ID"].ToString();
            }
            else if (inputType.ToLower().Trim() == "f7")
            {
                inputedValue = "hdF7Return_" + dr["ID"].ToString();
            }
            else
            {
                inputedValue = dr["ID"].ToString();
            }

            if (tbInfo != null)
            {
                tempCtr = tbInfo.FindControl(inputedValue);
            }

            // A required DateTime field whose picker is missing raises an error naming the field;
            // every other missing control returns the marker that makes Save skip the field.
            if (tempCtr == null)
            {
                if (datatype == SqlDbType.DateTime)
                {
                    if (((bool)dr["AllowNull"]) == false)
                    {
                        throw new Exception(HRResource.GetResource("以下字段不能为空：","009008048896") + dr["Name"].ToString());
                    }
                }
                return "find Control failed！";
            }
            if (datatype == SqlDbType.DateTime)
            {
                string dateValue = ((HtmlInputHidden)tempCtr).Value;
                // An empty hidden value, or one parsing to DateTime.MinValue, counts as no date;
                // text DateTime.Parse cannot read throws. The date is returned as the posted
                // string, not as a DateTime.
                if (dateValue == null || dateValue == string.Empty || DateTime.Parse(dateValue) == DateTime.MinValue)
                {
                    if (((bool)dr["AllowNull"]) == false)
                    {
                        throw new Exception(HRResource.GetResource("以下字段不能为空：","009008048896") + dr["Name"].ToString());
                    }
                    dateValue = "NULL";
                }
                return dateValue;
            }
            else
                if (inputType.ToLower().Trim() == "f7")
                {
                    string f7Value = ((HtmlInputHidden)tempCtr).Value;
                    // An empty F7 id becomes null, or an error naming the field when it is
                    // required.
                    if (f7Value == null || f7Value == string.Empty)
                    {
                        if (((bool)dr["AllowNull"]) == false)
                        {
                            throw new Exception(HRResource.GetResource("以下字段不能为空：","009008048896") + dr["Name"].ToString());
                        }
                        f7Value = null;
                    }
                    return f7Value;
                }

            #region 选择控件或文本控件获得值
            if (datatype == SqlDbType.Image)
            {
                // The whole upload is read into Content before the size check; at 2097152 bytes (2
                // MiB) or more, the "_NOTE" label from BuildValidateControl receives a message and
                // the marker string is returned. Smaller files return the HttpPostedFile itself
                // rather than the bytes read.
                HttpPostedFile upFile = ((HtmlInputFile)tempCtr).PostedFile;
                int uploadContentLength = upFile.ContentLength;
                Byte[] Content = new Byte[uploadContentLength];
                upFile.InputStream.Read(Content, 0, uploadContentLength);
                if (upFile.ContentLength >= 2097152)
                {
                    tempCtr = tbInfo.FindControl(dr["ID"].ToString() + "_NOTE");
                    //解决大于2M中超过2M问题
                    ((Label)tempCtr).Text = HRResource.GetResource("上传文件的大小超过了2M！","009008048893");

                    return "input error,ContentLength is too large!";
                }
                else
                {
                    return upFile;
                }
            }
            else if (tempCtr is TextBox)
            {
                sValue = ((TextBox)tempCtr).Text;
            }
            else if (tempCtr is ListControl)
            {
                ListControl ddl = (ListControl)tempCtr;
                // A list with no selection yields an empty string, which Convert maps to null for
                // numeric types and to "NULL" for text.
                if (ddl.SelectedIndex >= 0)
                {
                    sValue = ddl.SelectedItem.Value;
                }
                else
                {
                    sValue = "";
                }
            }
            else if (tempCtr is CheckBox)
            {
                // Check boxes return a bool directly and bypass Convert.
                return ((CheckBox)tempCtr).Checked;
            }
            else
                throw new Exception(HRResource.GetResource("不支持的WebControl类型： ","009008048894")
                    + tempCtr.GetType().FullName);
            #endregion

            return Convert(datatype, sValue);
        }
        /// <summary>
        /// 转换Value
        /// </summary>
        /// <param name="sqldbtype"></param>
        /// <param name="strvalue"></param>
        /// <returns></returns>
        public object Convert(SqlDbType sqldbtype, string strvalue)
        {
            // Converts posted text into a typed value for one SqlDbType, treating all character
            // types as NVarChar. Parse failures give null, so "" for Int gives null while "12"
            // gives 12; empty text for a string type gives the literal "NULL" instead. Numbers and
            // dates parse with the current culture, and unlisted types such as Image or Money
            // throw.
            if (sqldbtype == SqlDbType.VarChar || sqldbtype == SqlDbType.Char || sqldbtype == SqlDbType.NChar
                || sqldbtype == SqlDbType.Text || sqldbtype == SqlDbType.NText)
            {
                sqldbtype = SqlDbType.NVarChar;
            }
            object converted;
            switch (sqldbtype)
            {
                case SqlDbType.BigInt:
                    try
                    {
                        converted = Int64.Parse(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.Float:
                    try
                    {
                        converted = double.Parse(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.Bit:
                    // Checked before bool.Parse because bool.Parse rejects "1" and "0"; afterwards
                    // "True" or "FALSE" still work through the lowercased parse.
                    if (strvalue == "1")
                        return true;
                    else if (strvalue == "0")
                        return false;
                    else
                        try
                        {
                            converted = bool.Parse(strvalue.ToLower());
                        }
                        catch
                        {
                            converted = null;
                        }
                    break;
                case SqlDbType.DateTime:
                    try
                    {
                        converted = DateTime.Parse(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.SmallDateTime:
                    try
                    {
                        converted = DateTime.Parse(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.Decimal:
                    try
                    {
                        converted = Decimal.Parse(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.Int:
                    try
                    {
                        converted = Int32.Parse(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.NVarChar:
                    try
                    {
                        if (strvalue == string.Empty)
                        {
                            converted = "NULL";
                        }
                        else
                            converted = strvalue;
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.SmallInt:
                    try
                    {
                        converted = Int16.Parse(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.TinyInt:
                    try
                    {
                        converted = Byte.Parse(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                case SqlDbType.UniqueIdentifier:
                    try
                    {
                        converted = new Guid(strvalue);
                    }
                    catch
                    {
                        converted = null;
                    }
                    break;
                default:
                    throw new Exception(HRResource.GetResource("不支持数据类型！ ","009008048895")
                        + sqldbtype.ToString());
            }
            return converted;
        }



        /// <summary>
        /// 取得特定数据行中的对应数据，以!$!分隔拼成字符串
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public string GetHiddenTD(DataRow dr)
        {
            // Joins ID, name, DataType, SysName, InputType, TableID and AllowNull with "!$!", as
            // in "<id>!$!Age!$!int!$!Age!$!textbox!$!<table id>!$!False". Returns an empty string
            // when the row is null or its first column is empty; this is the text placed in each
            // editable field's hidden "XMLDoc_" cell.
            string hiddenTable = "";

            if (dr != null && dr[0] != null && dr[0].ToString() != string.Empty)
            {
                hiddenTable += dr["ID"] + "!$!";
                hiddenTable += dr["name"] + "!$!";
                hiddenTable += dr["DataType"] + "!$!";
                hiddenTable += dr["SysName"] + "!$!";
                hiddenTable += dr["InputType"] + "!$!";
                hiddenTable += dr["TableID"] + "!$!";
                hiddenTable += dr["AllowNull"];
            }
            return hiddenTable;
        }

        #region IPostBackDataHandler 成员

        /// <summary>
        /// Returning true asks the page to call RaisePostDataChangedEvent whenever it processes
        /// post data for this control; that method does nothing, and posted values are read later
        /// from child controls by GetValue.
        /// </summary>
        public virtual bool LoadPostData(string postDataKey,
                NameValueCollection values)
        {
            return true;
        }

        #endregion

        #region IPostBackEventHandler 成员

        /// <summary>
        /// No action is taken when a postback event targets this control.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
        }

        #endregion

        #region IPostBackDataHandler 成员

        /// <summary>
        /// There is no changed-data event to raise.
        /// </summary>
        public virtual void RaisePostDataChangedEvent()
        {
        }

        #endregion
        #endregion
    }
}
