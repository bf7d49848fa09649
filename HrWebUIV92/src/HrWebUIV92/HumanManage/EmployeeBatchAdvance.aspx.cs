/*
 * An ASP.NET Web Forms code-behind that prepares a batch filter form, reading its state from three
 * places: the current user's permissions, session and view state, and a saved filter schema. On
 * every request it relabels the operator and relation dropdowns with localized text, sets the date
 * fields to today, and disables the two checkboxes when their permission checks fail. On the first
 * load only, it stores the user's permission ranges in ViewState and fills ddlMultiTables from
 * GetMutiTable, which runs a culture- and data-right-specific SQL query. It then reselects the
 * table remembered in session. When a table is picked, the handler saves it to session and emits
 * script that reloads the parent window, so the next first load restores that choice.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.FilterController;
using System.Web.Security;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Resource;
using AdminTypes = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// PrepareResources and Resources are not declared in this non-partial class, so they come from
	/// the base page; Page_Load relies on both.
	/// </summary>
	public class EmployeeBatchAdvance : Kingdee.HR.Base.KDBasePage
	{
	    /// <summary>
	    /// Holds the Guid text of the organisational unit read from a saved schema; it is only
	    /// written when the schema scope is not "default".
	    /// </summary>
	    protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
        /// <summary>
        /// Set to "default" or "select" from the first '~'-separated part of a saved schema's
        /// HighLevels value.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRadio;

        /// <summary>
        /// Disabled on every request in which HasApprailRight returns false.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox check1;
        /// <summary>
        /// The six-item operator lists must keep their item order in the markup, because
        /// IniDropDownListOper relabels items by index.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList oper1;
        protected System.Web.UI.WebControls.TextBox objectMark;
        protected System.Web.UI.WebControls.DropDownList oper2;
        protected System.Web.UI.WebControls.TextBox surveyMark;
        protected System.Web.UI.WebControls.DropDownList oper3;
        protected System.Web.UI.WebControls.DropDownList oper15;
        protected System.Web.UI.WebControls.DropDownList oper16;
        protected System.Web.UI.WebControls.TextBox totalMark;
        protected System.Web.UI.WebControls.DropDownList oper4;
        protected System.Web.UI.WebControls.TextBox editMark;
        /// <summary>
        /// No code here reads or writes this hidden field.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;
        protected System.Web.UI.WebControls.TextBox selectedPeriod;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        /// <summary>
        /// Each relation list needs at least two items, since IniDropDownListOper relabels indexes
        /// 0 and 1.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList relation1;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator2;
        protected System.Web.UI.WebControls.DropDownList relation2;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator3;
        protected System.Web.UI.WebControls.DropDownList relation3;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator4;
        protected System.Web.UI.WebControls.DropDownList relation4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Period;
        /// <summary>
        /// Disabled on every request in which HasTMRight returns false.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox Check2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected System.Web.UI.WebControls.RangeValidator Rangevalidator5;
        protected System.Web.UI.WebControls.TextBox txtTrainActivity;
        protected System.Web.UI.WebControls.DropDownList oper13;
        protected System.Web.UI.WebControls.TextBox txtTrainMarkLevel;
        protected System.Web.UI.WebControls.DropDownList relation14;
        protected System.Web.UI.WebControls.DropDownList oper5;
        protected System.Web.UI.WebControls.DropDownList relation5;
        protected System.Web.UI.WebControls.DropDownList oper6;
        protected System.Web.UI.WebControls.TextBox txtTrainClass;
        protected System.Web.UI.WebControls.DropDownList relation6;
        protected System.Web.UI.WebControls.DropDownList oper7;
        protected System.Web.UI.WebControls.TextBox txtRealOutNum;
        protected System.Web.UI.WebControls.DropDownList relation7;
        protected System.Web.UI.WebControls.DropDownList oper8;
        protected System.Web.UI.WebControls.TextBox txtTrainExp;
        protected System.Web.UI.WebControls.DropDownList relation8;
        protected System.Web.UI.WebControls.DropDownList oper9;
        protected System.Web.UI.WebControls.DropDownList relation9;
        protected System.Web.UI.WebControls.DropDownList oper10;
        protected System.Web.UI.WebControls.TextBox txtTrainCer;
        protected System.Web.UI.WebControls.DropDownList relation10;
        protected System.Web.UI.WebControls.DropDownList oper11;
        protected System.Web.UI.WebControls.TextBox txtTrainExamMark;
        protected System.Web.UI.WebControls.DropDownList relation11;
        protected System.Web.UI.WebControls.DropDownList oper12;
        protected System.Web.UI.WebControls.DropDownList relation12;
        protected System.Web.UI.WebControls.DropDownList relation15;
        protected System.Web.UI.WebControls.DropDownList relation16;
        protected System.Web.UI.WebControls.DropDownList relation13;
        protected System.Web.UI.WebControls.DropDownList oper14;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden4;
		/// <summary>
		/// Both date fields are overwritten with today's short date on every request, postbacks
		/// included, in the server's current culture format.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartDate; 
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStopDate; 
		
        protected System.Web.UI.WebControls.TextBox txtTrainCont; 
		protected System.Web.UI.WebControls.TextBox txtUnitName;
        /// <summary>
        /// Despite the prefix this is a dropdown; items 1 and 2 get localized text and item 0 keeps
        /// its markup text.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList txtTrainMark; 
		protected System.Web.UI.WebControls.DropDownList txtTrainStatus; 
        /// <summary>
        /// Filled once on first load; later requests rely on view state to keep its items.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlMultiTables; 
        /// <summary>
        /// Its text is rendered into the page; ddlMultiTables_SelectedIndexChanged fills it with a
        /// reload statement.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Comma-joined permission range codes kept in ViewState so they survive postbacks; returns
        /// an empty string when the entry was never set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// Any admin type other than None grants the right without a permission lookup; otherwise
        /// the result is the permission check for the fixed id. Any exception, such as a failed
        /// user lookup, yields false, so the related checkbox is disabled rather than the page
        /// failing.
        /// </summary>
        public bool HasApprailRight {
            get {
                try {
                    string CurrentUserName = WebUtils.GetCurrentUserName();
                    User CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(CurrentUserName);

                    // An admin account short-circuits here, so the permission id is only checked
                    // for ordinary users.
                    if (SysManager.GetAdminType(CurrentUser.Account) != AdminTypes.None) return true;

                    return WebUtils.ValidatePermission(new Guid("91F0E7FB-70B8-438A-994C-845A9970FE04"));
                }
                catch { return false; }
            }
        }

        /// <summary>
        /// Same pattern as HasApprailRight with a different permission id; each access repeats the
        /// user lookup, and Page_Load reads it once per request.
        /// </summary>
        public bool HasTMRight {
            get {
                try {
                    string CurrentUserName = WebUtils.GetCurrentUserName();
                    User CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(CurrentUserName);

                    if (SysManager.GetAdminType(CurrentUser.Account) != AdminTypes.None) return true;

                    return WebUtils.ValidatePermission(new Guid("E7EE50D5-2094-4EE9-A787-C8DEB178754F"));
                }
                catch { return false; }
            }
        }

#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the handlers before base.OnInit; without InitializeComponent, neither Page_Load
		/// nor the dropdown change handler would run.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
     
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            this.ddlMultiTables.SelectedIndexChanged += new System.EventHandler(this.ddlMultiTables_SelectedIndexChanged);

		}
		#endregion

		/// <summary>
		/// Runs on every request; only the block under !IsPostBack is limited to the first load,
		/// while the SchemaId block runs on postbacks too.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(HrWebUIV92.HumanManage.EmployeeBatchAdvance));
			// The onclick calls name client functions that the page's script must define; each
			// passes a lowercase form of the checkbox id.
			this.check1.Attributes.Add("onclick","f_click1onClick('check1');") ;
			this.Check2.Attributes.Add("onclick","f_click2onClick('check2');") ;
			selectedPeriod.Attributes.Add("onclick","selectPeriod_onclick();");

            // Resetting on every request means any date value posted back from the client is
            // replaced by today before rendering.
            this.hdStartDate.Value = DateTime.Today.ToShortDateString();
            this.hdStopDate.Value = DateTime.Today.ToShortDateString();
	        // Called on every request because item texts are set after the markup is parsed, and
	        // Resources must already be prepared.
	        this.IniDropDownListOper();
            // All four validators share the resource text keyed "1020200".
            this.RangeValidator1.ErrorMessage = Resources["1020200"];
            this.Rangevalidator2.ErrorMessage = Resources["1020200"];
            this.Rangevalidator3.ErrorMessage = Resources["1020200"];
            this.Rangevalidator4.ErrorMessage = Resources["1020200"];
            // These checks run after the client attributes are added, so a disabled checkbox still
            // carries its onclick attribute.
            if (!HasApprailRight)
            {
                check1.Enabled = false;
            }
            if (!HasTMRight)
            {
                Check2.Enabled = false;
            }
            // The table list is only built here; adding items again on a postback would duplicate
            // the entries already restored from view state.
            if (!IsPostBack)
            {
                //权限范围
                string strID = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
                // Returns the user's range codes for this permission id; an empty array leads to
                // an empty RangesCode.
                string[] strRanges = WebUtils.GetUserPermissionRanges(new Guid(strID));
                if (strRanges.Length > 0)
                {
                    // The loop joins codes with commas and no trailing separator, for example
                    // {"01","0102"} becomes "01,0102".
                    string strCode = string.Empty;
                    foreach (string tmpCode in strRanges)
                    {
                        if (strCode != string.Empty)
                            strCode += ",";
                        strCode += tmpCode;
                    }

                    this.RangesCode = strCode;
                }
                else
                {
                    // An empty value here matches what the getter returns when nothing was stored.
                    this.RangesCode = "";
                }

                // May return null when the query fills nothing; the null check below then leaves
                // only the blank item.
                DataTable tmpTable = GetMutiTable();

                // A blank first item with an empty value means no table is selected unless the
                // session value matches another item.
                ListItem ListItem_Single = new ListItem();
                ListItem_Single.Text = "";
                ListItem_Single.Value = "";
                this.ddlMultiTables.Items.Add(ListItem_Single);
                if (tmpTable != null)
                {
                    // The query's OR clause can return this table id, but this filter drops it, so
                    // it never appears in the list.
                    DataRow[] arrDataRow = tmpTable.Select("TableID <> '95526CA7-4FDB-4584-9138-BC7715938274'");
                    if (arrDataRow.Length > 0)
                    {
                        foreach (DataRow dr in arrDataRow)
                        {
                            ListItem tmpItem = new ListItem();
                            tmpItem.Text = dr["TableName"].ToString();
                            tmpItem.Value = dr["TableID"].ToString();

                            this.ddlMultiTables.Items.Add(tmpItem);
                        }
                    }
                }
                // Restores the value stored by ddlMultiTables_SelectedIndexChanged. Matching is by
                // item value, the first match wins, and if nothing matches the blank item stays
                // selected.
                if (Session["BatchSelectedMultiTable"] != null)
                {
                    for (int i = 0; i < ddlMultiTables.Items.Count; i++)
                    {
                        if (ddlMultiTables.Items[i].Value == Session["BatchSelectedMultiTable"].ToString())
                        {
                            ddlMultiTables.Items[i].Selected = true;
                            break;
                        }
                    }
                }
            }

            // SchemaId must be a Guid string or the Guid constructor throws. The schema's
            // HighLevels value is split on '~': "default" as its first part selects the default
            // scope, and otherwise the second part is a unit Guid, as in "x~<guid>".
            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                string scopeValue = schema.HighLevels;
                string[] s = scopeValue.Split('~');
                if (s[0] == "default")
                {
                    hdRadio.Value = "default";
                }
                else
                {
                    hdRadio.Value = "select";
                    Guid unitId = new Guid(s[1]);
                    // The unit's name fills the visible text box, while the hidden field keeps its
                    // id for the next post.
                    this.txtUnitName.Text = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(unitId).Name;
                    this.hdUnitId.Value = unitId.ToString();
                }

            }
		}

        /// <summary>
        /// Only item Text is replaced and item values are left alone, so posted operator and
        /// relation values do not change with the user's language. Each list must already hold the
        /// indexed items from the markup, or the indexer throws.
        /// </summary>
        private void IniDropDownListOper()
        {
            // The Chinese text paired with each resource key reads equal, greater than, less than,
            // greater or equal, less or equal, and not equal, in that order.
            this.oper1.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper1.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper1.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper1.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper1.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper1.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper2.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper2.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper2.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper2.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper2.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper2.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper3.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper3.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper3.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper3.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper3.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper3.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper4.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper4.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper4.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper4.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper4.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper4.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            // The two-item operator lists (oper5, 6, 9, 10, 12 and 14) offer only equal and not
            // equal.
            this.oper5.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper5.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper6.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper6.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper7.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper7.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper7.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper7.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper7.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper7.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper8.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper8.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper8.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper8.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper8.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper8.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper9.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper9.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper10.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper10.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper11.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper11.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper11.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper11.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper11.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper11.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper12.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper12.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper13.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper13.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper13.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper13.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper13.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper13.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper14.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper14.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper15.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper15.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper15.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper15.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper15.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper15.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            this.oper16.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等于", "009019031402");
            this.oper16.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于", "009019031419");
            this.oper16.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于", "009019031404");
            this.oper16.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("大于等于", "009019031398");
            this.oper16.Items[4].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("小于等于", "009019031399");
            this.oper16.Items[5].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不等于", "009019031405");

            // The relation lists hold the joining words "and" and "or", always at indexes 0 and 1.
            this.relation1.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation1.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation2.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation2.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation3.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation3.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation4.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation4.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation5.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation5.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation6.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation6.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation7.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation7.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation8.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation8.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation9.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation9.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation10.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation10.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation11.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation11.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation12.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation12.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation13.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation13.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation14.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation14.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation15.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation15.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");

            this.relation16.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("且", "009019031408");
            this.relation16.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("或", "009019031049");


            // The Chinese text reads fail for item 1 and pass for item 2.
            txtTrainMark.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不通过", "009019031377");
            txtTrainMark.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("通过", "009019031378");


            // Items 1 to 3 read not started, in progress and completed; item 0 keeps its markup
            // text.
            txtTrainStatus.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未开始", "009019031381");
            txtTrainStatus.Items[2].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("进行中", "009019031382");
            txtTrainStatus.Items[3].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已完成", "009019031383");
        }

        /// <summary>
        /// Returns TableID/TableName rows ordered by FSequence, then ID. It uses an unrestricted
        /// query when data rights are off or the user is an admin, and otherwise a query limited to
        /// tables the current employee holds right type 2 on.
        /// </summary>
        private DataTable GetMutiTable()
        {
            string strUserName = WebUtils.GetCurrentUserName();
            string strSql;
            DataTable myTable;
            User CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(strUserName);

            bool isRightLimit = false;
            // The system parameter "EmpDataRight" turns restriction on only when its first row's
            // FValue, trimmed and lowercased, equals "1". A missing table or no rows leaves the
            // query unrestricted.
            DataTable tmpDataTable = BaseInfo.GetSysParamValue("EmpDataRight");
            if (tmpDataTable != null && tmpDataTable.Rows.Count > 0)
            {
                isRightLimit = tmpDataTable.Rows[0]["FValue"].ToString().ToLower().Trim() == "1" ? true : false;
            }
            Guid EmployeeID;


            // Any admin type other than None bypasses the employee data-right filter even when the
            // parameter is on.
            if (!isRightLimit || SysManager.GetAdminType(CurrentUser.Account) != AdminTypes.None)
            {
                // The culture picks the name column: "zh-cht" uses Name_CHT, "en" uses Name_En,
                // and any other culture uses Name. All three are aliased as TableName, so
                // Page_Load reads one column name.
                switch (this.Resources.CultureName.ToLower())
                {
                    case "zh-cht":
                        strSql = "SELECT A.ID As TableID, A.Name_CHT As TableName";
                        break;
                    case "en":
                        strSql = "SELECT A.ID As TableID, A.Name_En As TableName";
                        break;
                    default:
                        strSql = "SELECT  A.ID As TableID, A.Name As TableName";
                        break;
                }
                // Keeps unlocked tables that belong to the first category and also to the second
                // category checked by EXISTS, excluding three listed ids.
                strSql += @" FROM HRMS_Tables A
								Inner Join HRMS_TableCategoryMembers B ON A.ID = B.TableID
								Where B.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215' 
								And A.IsLocked <> 1
								And (A.ID NOT IN ('0597D86F-4EBF-475D-9E99-B210BBADF0D2','9362F665-2E14-4904-8665-6DDA7528B898','ABDBF650-145C-40E6-A683-E62359185E0A') or A.ID IN('95526CA7-4FDB-4584-9138-BC7715938274'))
								And  Exists
									(SELECT TableID
									FROM HRMS_TableCategoryMembers
									Where categoryID = '3D8926E5-AF3E-4F51-82F8-8665FAA2488D' and TableID = A.ID) Order by A.FSequence, A.ID";

                // The result arrives through the out parameter; Page_Load copes with a null table.
                DbUtils.RunSelectCommand(strSql, out myTable);
            }
            else
            {
                // Only this branch needs the current employee, and its Guid is written into the
                // SQL in its hyphenated string form.
                EmployeeID = WebUtils.CurrentEmployee.ID;

                switch (this.Resources.CultureName.ToLower())
                {
                    case "zh-cht":
                        strSql = "SELECT A.ID As TableID, A.Name_CHT As TableName";
                        break;
                    case "en":
                        strSql = "SELECT A.ID As TableID, A.Name_En As TableName";
                        break;
                    default:
                        strSql = "SELECT  A.ID As TableID, A.Name As TableName";
                        break;
                }

                // Subquery C gathers, per table, the highest right type from two sources. One is
                // the employee's direct rows with RightType 2. The other is data-right schemes
                // owned by the employee, by any active position held in an active unit, or by an
                // active unit whose code is a prefix of the employee's unit code. With rows 1 and
                // 2, the max is 2 and the table is kept; with only 1, it is dropped.
                strSql += @" FROM HRMS_Tables A
								Inner Join HRMS_TableCategoryMembers B ON A.ID = B.TableID 
                                inner Join 
								( select Fr.TableID as TableID,max(Fr.rightType) as rightType
													from (
														select TableID,rightType from HRMS_EmployeeRight_Table where  RightType = 2 And  em_id =  '"+ EmployeeID.ToString() +@"'
														union
														select distinct hdf.FTableID as TableID,hdf.FRightType as rightType from HRMS_DataRightScheme_Table hdf 
															join (select hdo.schemaid as SchemaId
																	from hm_employees hm
																		join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
																		join org_position op on op.id = ope.positionid and op.isdelete=0
																		join org_unit ou on ou.id = op.unitid and ou.statusid=1 
																		join HRMS_DataRightSchema_Owner hdo on ((hdo.ownerid = hm.em_id and hdo.ownertype='employee') or (hdo.ownerid =op.id and hdo.ownertype='position'))
																		where hdo.schemaid is not null and hm.EM_ID = '" + EmployeeID.ToString() + @"'
																union
																select hou.schemaid as SchemaId
																	from hm_employees hm
																		join org_position_employee ope on ope.emid=hm.EM_ID and hm.status=1
																		join org_position op on op.id = ope.positionid and op.isdelete=0
																		join org_unit ou on ou.id = op.unitid and ou.statusid=1 
																		join (select a.*,b.code from HRMS_DataRightSchema_Owner a join org_unit b on a.ownerid = b.id and b.statusid=1 and a.ownertype='orgunit') hou on ou.code like hou.code+'%'
																		where hou.schemaid is not null and hm.EM_ID = '" + EmployeeID.ToString() + @"') hs on hs.SchemaID = hdf.FSchemeID
																	) Fr group by Fr.TableID 
								) C ON A.ID =C.TableID                             
								Where B.CategoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'                               
								And A.IsLocked <> 1 
                                And C.RightType = 2 
								And (A.ID NOT IN ('0597D86F-4EBF-475D-9E99-B210BBADF0D2','9362F665-2E14-4904-8665-6DDA7528B898','ABDBF650-145C-40E6-A683-E62359185E0A')or A.ID IN('95526CA7-4FDB-4584-9138-BC7715938274'))
                                And Exists
									(SELECT TableID
									FROM HRMS_TableCategoryMembers
									Where categoryID = '3D8926E5-AF3E-4F51-82F8-8665FAA2488D' and TableID = A.ID)Order by A.FSequence, A.ID";

                // Same call as the unrestricted branch, so both paths return tables with the same
                // column shape.
                DbUtils.RunSelectCommand(strSql, out myTable);
            }
            return myTable;
        }

        /// <summary>
        /// No check is made here on whether the chosen table has data, so the selection can always
        /// change; the client side handles that case.
        /// </summary>
        private void ddlMultiTables_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //切换多行表。这里不判断多行表是否有数据，要不就无法切换。交给客户端处理
            Session["BatchSelectedMultiTable"] = this.ddlMultiTables.SelectedItem.Value;
            // Assigning the parent's location to itself reloads that window; the reloaded page's
            // first load reads the session value saved above and reselects the table.
            ltscript.Text = "parent.self.location = parent.self.location";
        }
	}
}
