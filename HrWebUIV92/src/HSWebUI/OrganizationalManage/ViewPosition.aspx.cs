/*
 * Shows one position, named by the PositionID query value, without allowing edits. On the first
 * request Page_Load checks the user's organizational permission range, then fills the labels and
 * four data lists from a Position object. On every request it points the extension-attribute
 * viewer controls at a fixed table and records in ViewState whether that table is shown single- or
 * multi-column. convert and DisplayEmployees return employee name text, and both add the localized
 * part-time marker for people whose primary post is elsewhere. DisplayEmployees reads the
 * assignments straight from the database. The constructor hooks Page_Init, which runs
 * InitializeComponent, which in turn attaches Page_Load.
 */
namespace HSWebUI.OrganizationalManage
{
	using System;
	using System.Data;
	using System.Text;
	
	using System.Web;
	using System.Web.UI.WebControls;

	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.BusinessFacade.CompensationSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
	
	using Kingdee.ERP.HRMS.WebUI;
	using Kingdee.ERP.HRMS.WebControls;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationManagementInterface;

	/// <summary>
	///		ViewPosition 的摘要说明。
	/// </summary>
    public class ViewPosition : KDBasePage
	{
		/// <summary>
		/// Subscribing to Page.Init here is what gets InitializeComponent called, and that call is
		/// the only place Page_Load is attached; without it the page would render with nothing
		/// filled in.
		/// </summary>
		public ViewPosition() 
		{
            Page.Init += new System.EventHandler(this.Page_Init);
        }


        #region 代码生成的字段
		/// <summary>
		/// Parsed from the PositionID query value on every request, postbacks included, and passed
		/// to the extension-attribute viewer controls.
		/// </summary>
		protected System.Guid m_position;

        /// <summary>
        /// Title for the extension-attribute table, taken from a resource at the end of every
        /// Page_Load.
        /// </summary>
        public string tagName = "";
		/// <summary>
		/// 类型(单列,多列)
		/// </summary>
		protected string singleton
		{
			// Returns string.Empty until Page_Load has stored "yes" or "no"; keeping it in
			// ViewState lets the value survive postbacks.
			get
			{
				if(this.ViewState["singleton"]!=null)	
					return this.ViewState["singleton"].ToString();
				else
					return string.Empty;
			}
			set
			{
				this.ViewState["singleton"]=value;
			}
		}
        #endregion

        #region 代码生成的控件


        /// <summary>
        /// lbname 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label lbname;

        /// <summary>
        /// txtUnit 控件。
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtUnit;

        /// <summary>
        /// lbjob 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label lbjob;

        /// <summary>
        /// lbnum 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label lbnum;

        /// <summary>
        /// NextPosNum 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label NextPosNum;

        /// <summary>
        /// AllPostNum 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label AllPostNum;

        /// <summary>
        /// lbInPosNum 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label lbInPosNum;

        /// <summary>
        /// lbPartNum 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label lbPartNum;

        /// <summary>
        /// lbInPositionNum 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label lbInPositionNum;

        /// <summary>
        /// lbup 控件。
        /// </summary>
        protected System.Web.UI.WebControls.Label lbup;

		
		/// <summary>
		///		ltscript URL 控件。
		/// </summary>
		protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// dlNextPos 控件。
        /// </summary>
        protected System.Web.UI.WebControls.DataList dlNextPos;

        /// <summary>
        /// Datalist1 控件。
        /// </summary>
        protected System.Web.UI.WebControls.DataList Datalist1;


        /// <summary>
        /// Datalist2 控件。
        /// </summary>
        protected System.Web.UI.WebControls.DataList Datalist2;

        /// <summary>
        /// Datalist3 控件。
        /// </summary>
        protected System.Web.UI.WebControls.DataList Datalist3;

        /// <summary>
        /// singletonview 控件。
        /// </summary>
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl singletonview;

        /// <summary>
        /// MultiViewerControl 控件。
        /// </summary>
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalMultiViewerControl MultiViewerControl;
        #endregion


        private void DoDataSourceChange(object sender, EventArgs e)
        {
            OrganizationalSingletonInfoControl control = (OrganizationalSingletonInfoControl)sender;
        }

		#region Web 窗体设计器生成的代码
        /// <summary>
        /// Assigned only inside the !IsPostBack branch of Page_Load, so it holds a Position only
        /// during the first request for the page.
        /// </summary>
        private Position _Position;
        /// <summary>
        /// Text copies of the position name and number, filled alongside the matching labels on the
        /// first request.
        /// </summary>
        protected string m_PositionName;
        protected string m_PositionNumber;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(ViewPosition));
			// new Guid throws ArgumentNullException when PositionID is absent and FormatException
			// when it is not a GUID, so every request, postbacks included, needs a valid id.
			this.m_position = new Guid(Request.QueryString["PositionID"]);
			if (!IsPostBack)
			{
				this._Position = new Position(m_position);
                string[] strControlRange;
                // A session flag picks which permission menu's ranges apply: when it is absent or
                // equals "true" in any letter case the first menu is used, and any other value
                // selects the second.
                if (Session["IsFromRenShiGuanLiPosition"] == null || Session["IsFromRenShiGuanLiPosition"].ToString().ToLower() == "true")
                {
                    strControlRange = WebUtils.GetUserPermissionRanges(new Guid("CE990C5C-0939-4C44-9942-1BC7BFBC6F70"));
                }
                else
                {
                    strControlRange = WebUtils.GetUserPermissionRanges(new Guid("5456CD48-9639-453E-8DBD-EDC7BAE00294"));
                }
                string myLevelCode = this._Position.OrganizationalUnit.Code;
                bool hasPermission = false;
                // A range grants access when the unit's code starts with it under ordinal
                // comparison. For a unit coded 010203, a range of 0102 matches and 0103 does not.
                // Empty or null entries are skipped rather than matching every code, and the loop
                // stops at the first hit.
                foreach (string strPermissionOrgPath in strControlRange)
                {

                    if ((strPermissionOrgPath == string.Empty) || strPermissionOrgPath == null) { }

                    else if (myLevelCode.StartsWith(strPermissionOrgPath, StringComparison.Ordinal))
                    {
                        hasPermission = true;
                        break;
                    }

                }
                // When no range matched, the user is sent to the error page with the localized
                // message URL-encoded into ErrorText, and the return keeps the rest of the method
                // from running.
                if (!hasPermission)
                {
                    string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    url += Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009019032766"));
                    Response.Redirect(url);
                    return;
                }
                this.lbname.Text = this._Position.Name;
                m_PositionName = this._Position.Name;
                OrganizationalUnit unit = this._Position.OrganizationalUnit;
                this.txtUnit.Text = unit.FullName;

                // lbjob is left unset when the position has no job.
                if (this._Position.HasJob)
                {
                    this.lbjob.Text = this._Position.Job.Name;
                }
                this.lbnum.Text = this._Position.Number.ToString();
                m_PositionNumber = this._Position.Number.ToString();
                this.NextPosNum.Text = this._Position.NextPositionNum.ToString();
                this.AllPostNum.Text = this._Position.SubPositionNum.ToString();

                bool iBusinessGroup;
                // The (bool) cast throws if anything other than a bool is stored under this
                // session key.
                if (Session["IsDisplayBusinessGroup"] == null)//为空说明是通过别的模块调用的岗位信息,只显示资料，不需要链接
                {
                    iBusinessGroup = false;
                }
                else
                {
                    iBusinessGroup = (bool)Session["IsDisplayBusinessGroup"];
                }

                // Builds the superior line: a link that reopens this page for the higher position,
                // followed by that position's owners in parentheses.
                if (this._Position.HigherUp != null)
                {
                    Position up = this._Position.HigherUp;
                    string  othe = string.Empty;

                    // When iBusinessGroup is false, each owner's HTML-encoded name is wrapped in
                    // an employee_onclick link, and owners whose primary position is a different
                    // one get the part-time marker. The first entry opens the parenthesis and
                    // later ones start with a comma, which sits inside the anchor in link mode.
                    // For example, A holding the post as primary and B as part-time, with links
                    // on, gives (<a…>A</a><a…>,B<font…>(marker)</font></a>.
                    foreach (Employee emp in up.Owners)
                    {

                        if (emp.PrimaryPosition.ID == up.ID)//首职
                        {
                            if (iBusinessGroup==false)
                            {
                                if (othe == string.Empty)
                                {
                                    othe = "(<a href=javascript:employee_onclick('" + emp.ID.ToString() + "')>" + HttpUtility.HtmlEncode(emp.Name) + "</a>";

                                }
                                else
                                {
                                    othe = othe + "<a href=javascript:employee_onclick('" + emp.ID.ToString() + "')>" + "," + HttpUtility.HtmlEncode(emp.Name) + "</a>";

                                }
                            }
                            else
                            {
                                if (othe == string.Empty) othe = "(" + HttpUtility.HtmlEncode(emp.Name);
                                else
                                    othe = othe + "," + HttpUtility.HtmlEncode(emp.Name); ;
                            }

                        }
                        else//兼执
                        {
                            if (iBusinessGroup==false)
                            {
                                if (othe == string.Empty)
                                {
                                    othe = "(<a href=javascript:employee_onclick('" + emp.ID.ToString() + "')>" + HttpUtility.HtmlEncode(emp.Name) + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font></a>";

                                }
                                else
                                {
                                    othe = othe + "<a href=javascript:employee_onclick('" + emp.ID.ToString() + "')>" + ",";
                                    othe = othe + HttpUtility.HtmlEncode(emp.Name) + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font></a>";
                                }
                            }
                            else
                            {
                                if (othe == string.Empty)
                                {
                                    othe = "(" + HttpUtility.HtmlEncode(emp.Name) + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font>";

                                }
                                else
                                    othe = othe + "," + HttpUtility.HtmlEncode(emp.Name) + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font>"; ;
                            }
                        }

                    }
                    // With no owners the result is "()"; otherwise the closing parenthesis is
                    // added here, because the loop never adds it.
                    if (othe == string.Empty) othe = "()";
                    else othe = othe + ")";
                    // Label.Text is emitted as raw markup, so the anchors and font tags render;
                    // only the names themselves are HTML-encoded.
                    this.lbup.Text = "<a href='ViewPosition.aspx?PositionID=" + up.ID.ToString() + "'>" + HttpUtility.HtmlEncode(up.Name) + "</a>" + othe;
                }

                this.lbInPosNum.Text = this._Position.Holders.Count.ToString();
                // The part-time count is owners minus holders; with 7 owners and 5 holders the
                // label shows 2.
                int partnum = this._Position.Owners.Count - this._Position.Holders.Count;

                this.lbPartNum.Text = partnum.ToString();
                this.lbInPositionNum.Text = this._Position.InNumberOwners.Count.ToString();
                EmployeeCollection all = this._Position.Owners;

                // Every list keys its items by ID. The next-position list repeats one item per
                // row, and the three people lists repeat five per row.
                this.dlNextPos.DataSource = this._Position.NextPositions2;
                this.dlNextPos.DataKeyField = "ID";
                this.dlNextPos.RepeatColumns = 1;
                this.dlNextPos.DataBind();

                this.Datalist1.DataSource = this._Position.Holders; ;//任职人员
                this.Datalist1.DataKeyField = "ID";
                this.Datalist1.RepeatColumns = 5;
                this.Datalist1.DataBind();

                // Removing each holder from the Owners collection leaves only people who own the
                // position without holding it, and Datalist2 shows those; owners {A,B,C} with
                // holders {A} binds {B,C}.
                EmployeeCollection stand = this._Position.Owners;
                EmployeeCollection inum = this._Position.Holders;

                foreach (Employee em in inum)
                {
                    stand.Remove(em);
                }
                this.Datalist2.DataSource = stand; ;
                this.Datalist2.DataKeyField = "ID";
                this.Datalist2.RepeatColumns = 5;
                this.Datalist2.DataBind();

                this.Datalist3.DataSource = this._Position.InNumberOwners; ;
                this.Datalist3.DataKeyField = "ID";
                this.Datalist3.RepeatColumns = 5;
                this.Datalist3.DataBind();



            }


            // Everything from here on runs on every request, postbacks included, so the viewer
            // controls receive TableID and PositionID again each time.
            Guid tableid = new Guid("8E891A15-BA12-40E2-AF1D-DFC2D95B62D0");
            int tbltype = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFactory.GetTableType(tableid);

            #region 动态加载扩展属性

            // singletonview gets the table and position before the switch whatever the type, so it
            // is configured even when the multi-column control is the one chosen.
            this.singletonview.TableID = tableid;
            this.singletonview.PositionID = m_position;

            // A table type of 2 selects the multi-column control and sets singleton to "no". Type
            // 1 and every other value use the single-column control and set "yes".
            switch(tbltype)
            {
                case 1:
                    singleton = "yes";
                    //表身类型为单列与表头单列一样处理
                    this.singletonview.TableID = tableid;
                    this.singletonview.PositionID = m_position;
                    break;
                case 2:
                    singleton = "no";
                    this.MultiViewerControl.TableID = tableid;
                    this.MultiViewerControl.PositionID = m_position;
                    break;
                default:
                    singleton = "yes";
                    //表身类型为单列与表头单列一样处理
                    this.singletonview.TableID = tableid;
                    this.singletonview.PositionID = m_position;
                    break;


            }
            this.tagName = HRResource.GetResource("职位信息附表", "009019030320");
                
            
            #endregion
		}

        /// <summary>
        /// Returns the employee's name followed by the part-time marker when the employee's primary
        /// position differs from _Position. Any obj that is not an Employee gets the incoming name
        /// back unchanged, and _Position is read only in the Employee case.
        /// </summary>
        public string convert(string name, object obj)
        {
            Employee em = null;						
            
            if (obj is Employee)
            {
                em = (Employee)obj;
                if (em.PrimaryPosition.ID != this._Position.ID)
                {
                    name = em.Name + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font>";
                }
                else
                {
                    name = em.Name;
                }
                
            }
            return name;        
        }

		/// <summary>
		/// Runs on Page.Init, which the constructor subscribed to, so that InitializeComponent
		/// attaches Page_Load before the load stage.
		/// </summary>
		private void Page_Init(object sender, EventArgs e)
		{
			
			InitializeComponent();
		}
        /// <summary>
        /// Builds a comma-separated list of active employees (status 1) linked to the position
        /// whose Guid is passed in. Anything other than a boxed Guid returns an empty string
        /// without touching the database. The id is passed as a query parameter rather than placed
        /// into the SQL text.
        /// </summary>
        protected string DisplayEmployees(object id)
        {
            Guid uid;

            if (id is Guid)
                uid = new Guid(id.ToString());
            else
            {
                uid = Guid.Empty;
                return "";
            }

            System.Text.StringBuilder result = new System.Text.StringBuilder();

            bool iBusinessGroup;
            // Same rule as Page_Load: names become links unless the session flag is present and
            // true.
            if (Session["IsDisplayBusinessGroup"] == null)//为空说明是通过别的模块调用的岗位信息,只显示资料，不需要链接
            {
                iBusinessGroup = false;
            }
            else
            {
                iBusinessGroup = (bool)Session["IsDisplayBusinessGroup"];
            }
            string strsql = @"SELECT a.EmID,a.PositionID,b.Name
						FROM ORG_Position_Employee as a 
							join hm_employees as b 
								on a.emid=b.em_id where b.status=1 and 
									 (a.PositionID = ?) ";
            DataTable dt;
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strsql, out dt
                , Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("id", uid));
            // Rows whose PositionID equals the requested id show the plain name, and other rows
            // get the part-time marker. Every row after the first starts with a comma, which falls
            // inside the anchor when links are on.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (uid == new Guid(dt.Rows[i]["PositionID"].ToString()))
                {
                    if (iBusinessGroup==false)
                    {
                        result.Append("<a href=javascript:employee_onclick('" + dt.Rows[i]["EmID"].ToString() + "')>");
                        if (i != 0)
                        {
                            result.Append("," + dt.Rows[i]["Name"].ToString() + "</a>");
                        }
                        else
                        {
                            result.Append(dt.Rows[i]["Name"].ToString() + "</a>");
                        }

                    }
                    else
                    {
                        if (i != 0)
                        {

                            result.Append("," + dt.Rows[i]["Name"].ToString());
                        }
                        else
                        {
                            result.Append(dt.Rows[i]["Name"].ToString());
                        }

                    }
                }

                else
                {
                    if (iBusinessGroup==false)
                    {
                        result.Append("<a href=javascript:employee_onclick('" + dt.Rows[i]["EmID"].ToString() + "')>");
                        if (i != 0)
                        {
                            result.Append("," + dt.Rows[i]["Name"].ToString() + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font></a>");
                        }
                        else
                        {
                            result.Append(dt.Rows[i]["Name"].ToString() + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font></a>");
                        }
                    }
                    else
                    {
                        if (i != 0)
                        {
                            result.Append("," + dt.Rows[i]["Name"].ToString() + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font>");
                        }
                        else
                        {
                            result.Append(dt.Rows[i]["Name"].ToString() + "<font color=black >(" + HRResource.GetResource("兼职", "009019030319") + ")</font>");
                        }
                    }
                }
                // A closing parenthesis is appended after the last row, and the trim below removes
                // exactly that character. With links off, rows A and B build "A,B)" and return
                // "A,B".
                if (i == dt.Rows.Count - 1)
                {
                    result.Append(@")");
                }
            }
            // ToString(0, Length - 1) drops the final character, which is the parenthesis whenever
            // any row exists; no rows returns string.Empty.
            if (dt.Rows.Count > 0)
            {
                return result.ToString(0, result.Length - 1);
            }
            else
            {
                return string.Empty;
            }

        }
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>		


		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
