/*
 * Shows the details of one position, chosen by the pid query value. On the first load it reads the
 * Position, picks which toolbar command goes to the parent frame, fills the headcount and
 * exceed-setting labels, and builds the superior-position line with its holders. It then binds
 * five DataLists: holders, part-timers, in-number owners, transfer-out and transfer-in employees.
 * On every request, postbacks included, it sends the position's attached table to the
 * single-record or multi-record viewer by table type. It also moves a one-shot salary-sync value
 * from session into a hidden field. convert and DisplayEmployees format employee names for
 * display.
 */
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HRUtils;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;

using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime.InteropServices;
using Kingdee.ERP.HRMS.BusinessFacade;
using WorkflowBF;
using System.Data.OleDb;

namespace HrWebUIV92.OrganizationalManage
{
    public partial class PropPosition : KDBasePage
    {
        /// <summary>
        /// Holds "yes" or "no" in ViewState and reads as an empty string until Page_Load assigns
        /// it. Page_Load sets it on every request from the attached table's type.
        /// </summary>
        protected string singleton
        {
            get
            {
                if (this.ViewState["singleton"] != null)
                {
                    return this.ViewState["singleton"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState["singleton"] = value;
            }
        }
        /// <summary>
        /// Backed by ViewState. A missing or empty entry reads as false. The setter stores a bool,
        /// so the stored text is always "True" or "False", which bool.Parse reads back.
        /// </summary>
        protected bool IsAllowExceed
        {
            get
            {
                if (this.ViewState["IsAllowExceed"] != null &&
                    this.ViewState["IsAllowExceed"].ToString() != string.Empty)
                {
                    return bool.Parse(this.ViewState["IsAllowExceed"].ToString());
                }
                else
                {
                    return false;
                }
            }
            set
            {
                this.ViewState["IsAllowExceed"] = value;
            }
        }
        /// <summary>
        /// Parsed again from the pid query value on every request, so it is valid on postbacks even
        /// though _Position is not.
        /// </summary>
        protected Guid m_position = new Guid();
        /// <summary>
        /// Queries the system parameter on every read, with no caching. It returns "1" only when
        /// the first row's trimmed FValue is exactly "1". A null table, no rows or any other value
        /// gives "0".
        /// </summary>
        protected string PositionSettingControl
        {
            get
            {
                DataTable dtbValue = BaseInfo.GetSysParamValue("PositionSetting");
                if (dtbValue != null && dtbValue.Rows.Count > 0 && dtbValue.Rows[0]["FValue"].ToString().Trim() == "1")
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
        }
        private void DoDataSourceChange(object sender, System.EventArgs e)
        {
            Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl rc =
                (Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl)sender;

        }

        /// <summary>
        /// Reassigned on every load to the localized caption of the attached-table tab.
        /// </summary>
        public string tagName = "";
        protected System.Web.UI.WebControls.Label lbname;
        protected System.Web.UI.WebControls.Label lbTypeName;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.WebControls.Label lbjob;
        protected System.Web.UI.WebControls.Label lbnum;
        protected System.Web.UI.WebControls.Label NextPosNum;
        protected System.Web.UI.WebControls.Label AllPostNum;
        protected System.Web.UI.WebControls.Label lbInPosNum;
        protected System.Web.UI.WebControls.Label lbPartNum;
        protected System.Web.UI.WebControls.Label lbInPositionNum;
        protected System.Web.UI.WebControls.Label lbup;
        protected System.Web.UI.WebControls.Label lbPositionSelfCode;
        protected System.Web.UI.WebControls.Label lblTransferOutNum;
        protected System.Web.UI.WebControls.Label lblTransferInNum;
        protected System.Web.UI.WebControls.Label PositionSettingProperty;
        protected System.Web.UI.WebControls.Label ExceedPositionSettingNum;
        protected System.Web.UI.WebControls.DataList dlNextPos;
        protected System.Web.UI.WebControls.DataList Datalist1;
        protected System.Web.UI.WebControls.DataList Datalist2;
        protected System.Web.UI.WebControls.DataList Datalist3;
        protected System.Web.UI.WebControls.DataList Datalist4;
        protected System.Web.UI.WebControls.DataList Datalist5;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInfoControl singletonview;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalMultiViewerControl MultiViewerControl;

        /// <summary>
        /// Assigned only in the first-load branch of Page_Load. convert reads its ID, so convert
        /// must run after that assignment in the same request.
        /// </summary>
        private Position _Position;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdKDFTitle;

        /// <summary>
        /// Page_Init calls InitializeComponent, which subscribes Page_Load, so all page logic hangs
        /// off this hookup.
        /// </summary>
        public PropPosition()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }
        // 当前职位名称
        protected string m_positionName;



        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PropPosition));
            // pid must be a well-formed Guid string. A missing or malformed value makes the Guid
            // constructor throw before anything renders.
            m_position = new Guid(Request.QueryString["pid"]);
            if (!IsPostBack)
            {
                hdKDFTitle.Value = HRResource.GetResource("职位说明套打", "009019030868");
                m_position = new Guid(Request.QueryString["pid"]);
                _Position = new Position(m_position);
                //----------------begin 检测是否显示“新建职位”按钮----------------
                string[] arrayOUID = null;
                // A missing session flag, or one equal to "true" in any case, selects the first
                // permission-range function. Any other value selects the second.
                if (Session["IsFromRenShiGuanLiPosition"] == null || Session["IsFromRenShiGuanLiPosition"].ToString().ToLower() == "true")
                {
                    arrayOUID = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("CE990C5C-0939-4C44-9942-1BC7BFBC6F70"));
                }
                else
                {
                    arrayOUID = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid("5456CD48-9639-453E-8DBD-EDC7BAE00294"));
                }
                // Unit code of the position, compared below as a prefix against each permission
                // range.
                string empPositionDeptCode = _Position.OrganizationalUnit.Code;
                //----------------end 检测是否显示“新建职位”按钮----------------
                ltscript.Text = "window.parent.push_command('shownewposittoolbar();');";


                // Defaults to the new-position toolbar command. It switches to the position
                // toolbar when the unit code starts with any range code. Example: range "0102"
                // matches unit code "010203" but not "0103".
                foreach (string oupid in arrayOUID)
                {
                    // Skips empty entries, because every string starts with the empty string and
                    // would match every position.
                    if (oupid == string.Empty || oupid == null) continue;
                    if (empPositionDeptCode.StartsWith(oupid))
                    {
                        ltscript.Text = "window.parent.push_command('showpositiontoolbar();');";
                        break;
                    }
                }

                lbname.Text = _Position.Name;
                lbTypeName.Text = _Position.PositionTypeName;
                m_positionName = _Position.Name;
                OrganizationalUnit org = _Position.OrganizationalUnit;
                txtUnit.Text = org.FullName;

                // Job is read only when HasJob is set, so lbjob keeps its markup text for
                // positions without a job.
                if (_Position.HasJob)
                {
                    lbjob.Text = _Position.Job.Name;
                }
                lbnum.Text = _Position.Number.ToString();
                NextPosNum.Text = _Position.NextPositionNum.ToString();
                AllPostNum.Text = _Position.SubPositionNum.ToString();
                lbPositionSelfCode.Text = _Position.PositionSelfCode;


                //设置相关属性的显示
                if (_Position.IsAllowExceed == 1)
                {
                    IsAllowExceed = true;
                    PositionSettingProperty.Text = HRResource.GetResource("允许在编人数超过职位编制", "009019030871");
                    // Shows how many in-number owners exceed the headcount, floored at zero.
                    // Example: 7 owners against Number 5 shows 2; 4 owners against 5 shows 0.
                    int exceedCount = _Position.InNumberOwnersCount - _Position.Number;
                    ExceedPositionSettingNum.Text = exceedCount >= 0 ? exceedCount.ToString() : "0";
                }
                else
                {
                    IsAllowExceed = false;
                    PositionSettingProperty.Text = HRResource.GetResource("不允许在编人数超过职位编制", "009019030870");
                }

                // When hide is true, names render as plain encoded text with no employee_onclick
                // link. It defaults to false without the session value and is forced to true when
                // the source flag is present and not "true".
                bool hide;
                if (Session["IsDisplayBusinessGroup"] == null)
                {
                    hide = false;
                }
                else
                {
                    hide = (bool)Session["IsDisplayBusinessGroup"];
                }
                if (Session["IsFromRenShiGuanLiPosition"] != null && Session["IsFromRenShiGuanLiPosition"].ToString().ToLower() != "true")
                {
                    hide = true;
                }
                // The superior line is built only when a higher-up position exists. Otherwise lbup
                // keeps its markup text.
                Position higherUpPos = _Position.HigherUp;
                if (higherUpPos != null)
                {
                    Guid upgid = higherUpPos.ID;
                    string upName = higherUpPos.Name;
                    string upincumbent = string.Empty;
                    // Primary holders and those with TempTransferType "1" get a plain name. All
                    // other holders get the localized part-time tag. Names are HTML-encoded before
                    // concatenation.
                    HigherUpInfo[] higherUps = higherUpPos.GetHigherUpList(upgid);
                    foreach (HigherUpInfo higherUp in higherUps)
                    {
                        if (higherUp.IsPrimary || higherUp.TempTransferType == "1")
                        {
                            if (!hide)
                            {
                                if (upincumbent == string.Empty)
                                {
                                    upincumbent = "(<a href=javascript:employee_onclick('" + higherUp.EmployeeID.ToString() + "')>" + HttpUtility.HtmlEncode(higherUp.EmployeeName) + "</a>";
                                }
                                else
                                {
                                    upincumbent = upincumbent + "<a href=javascript:employee_onclick('" + higherUp.EmployeeID.ToString() + "')>" + "," + HttpUtility.HtmlEncode(higherUp.EmployeeName) + "</a>";
                                }
                            }
                            else
                            {
                                if (upincumbent == string.Empty)
                                {
                                    upincumbent = "(" + HttpUtility.HtmlEncode(higherUp.EmployeeName);
                                }
                                else
                                {
                                    upincumbent = upincumbent + "," + HttpUtility.HtmlEncode(higherUp.EmployeeName);
                                }
                            }
                        }
                        else
                        {
                            if (!hide)
                            {
                                if (upincumbent == string.Empty)
                                {
                                    upincumbent = "(<a href=javascript:employee_onclick('" + higherUp.EmployeeID.ToString() + "')>" + HttpUtility.HtmlEncode(higherUp.EmployeeName) + "[" + HRResource.GetResource("兼职", "009019030319") + "]</a>";
                                }
                                else
                                {
                                    upincumbent = upincumbent + "<a href=javascript:employee_onclick('" + higherUp.EmployeeID.ToString() + "')>" + "," + HttpUtility.HtmlEncode(higherUp.EmployeeName) + "[" + HRResource.GetResource("兼职", "009019030319") + "]</a>";
                                }
                            }
                            else
                            {
                                if (upincumbent == string.Empty)
                                {
                                    upincumbent = "(" + HttpUtility.HtmlEncode(higherUp.EmployeeName) + "[" + HRResource.GetResource("兼职", "009019030319") + "]";
                                }
                                else
                                {
                                    upincumbent = upincumbent + "," + HttpUtility.HtmlEncode(higherUp.EmployeeName) + "[" + HRResource.GetResource("兼职", "009019030319") + "]";
                                }
                            }
                        }
                    }
                    // Wraps the collected names in parentheses, so a superior with no holders
                    // still shows "()". Example: two holders, the second part-time, give
                    // "(A,B[tag])".
                    if (upincumbent == string.Empty)
                    {
                        upincumbent = "()";
                    }
                    else
                    {
                        upincumbent = upincumbent + ")";
                    }
                    // For the non-"true" source the superior's name is an anchor with no href.
                    // Otherwise it links back to this page with the superior's id as pid.
                    if (Session["IsFromRenShiGuanLiPosition"] != null && Session["IsFromRenShiGuanLiPosition"].ToString().ToLower() != "true")
                    {
                        lbup.Text = "<a>" + HttpUtility.HtmlEncode(upName) + "</a>" + upincumbent;
                    }
                    else
                    {
                        lbup.Text = "<a href='PropPosition.aspx?pid=" + upgid.ToString() + "'>" + HttpUtility.HtmlEncode(upName) + "</a>" + upincumbent;
                    }
                }
                // Next-level positions in a single column, keyed by ID.
                dlNextPos.DataSource = _Position.NextPositions2;
                dlNextPos.DataKeyField = "ID";
                dlNextPos.RepeatColumns = 1;
                dlNextPos.DataBind();

                // Each count label shows the row count of the same DataTable bound to the list
                // below it, laid out five per row.
                DataTable dtitem = _Position.GetHolders(m_position);
                lbInPosNum.Text = dtitem.Rows.Count.ToString();
                Datalist1.DataSource = dtitem;
                Datalist1.DataKeyField = "ID";
                Datalist1.RepeatColumns = 5;
                Datalist1.DataBind();

                // dtitem is reused for each query. Each table is bound before the variable is
                // overwritten.
                dtitem = _Position.GetParttimers(m_position);
                lbPartNum.Text = dtitem.Rows.Count.ToString();
                Datalist2.DataSource = dtitem;
                Datalist2.DataKeyField = "ID";
                Datalist2.RepeatColumns = 5;
                Datalist2.DataBind();

                //在编员工情况
                dtitem = _Position.GetInNumberOwners(m_position);
                lbInPositionNum.Text = dtitem.Rows.Count.ToString();
                Datalist3.DataSource = dtitem;
                Datalist3.DataKeyField = "ID";
                Datalist3.RepeatColumns = 5;
                Datalist3.DataBind();
                //转出员工情况
                dtitem = _Position.GetTransferOutOwners(m_position);
                lblTransferOutNum.Text = dtitem.Rows.Count.ToString();
                Datalist4.DataSource = dtitem;
                Datalist4.DataKeyField = "ID";
                Datalist4.RepeatColumns = 5;
                Datalist4.DataBind();
                //转入员工情况
                dtitem = _Position.GetTransferInOwners(m_position);
                lblTransferInNum.Text = dtitem.Rows.Count.ToString();
                Datalist5.DataSource = dtitem;
                Datalist5.DataKeyField = "ID";
                Datalist5.RepeatColumns = 5;
                Datalist5.DataBind();

            }
            //----------------------------------------------------------------------------
            //设置职位附表属性
            Guid aimTableID = new Guid("8E891A15-BA12-40E2-AF1D-DFC2D95B62D0");
            // Runs outside the IsPostBack check, so the viewer ids and singleton are reassigned on
            // every request. Type 1 and any unknown type use the single-record viewer; type 2 uses
            // the multi-record viewer.
            int tabType = TableFactory.GetTableType(aimTableID);

            // singletonview receives the ids before the switch, so it has them even when type 2
            // selects the multi-record viewer.
            singletonview.TableID = aimTableID;
            singletonview.PositionID = m_position;

            switch (tabType)
            {
                case 1:
                    //单列
                    singleton = "yes";
                    singletonview.TableID = aimTableID;
                    singletonview.PositionID = m_position;
                    break;
                case 2:
                    //多列
                    singleton = "no";
                    MultiViewerControl.TableID = aimTableID;
                    MultiViewerControl.PositionID = m_position;
                    break;
                default:
                    //默认，单列
                    singleton = "yes";
                    singletonview.TableID = aimTableID;
                    singletonview.PositionID = m_position;
                    break;
            }

            tagName = HRResource.GetResource("职位信息附表", "009019030320");

            // Consume-once hand-off: the session value is copied to the hidden field, then
            // blanked. The next load sees it empty and clears the hidden field.
            if (Session["BaseInfoSalarySyn"] != null && Session["BaseInfoSalarySyn"].ToString() != string.Empty)
            {
                hdSalarySyn.Value = Session["BaseInfoSalarySyn"].ToString();
                Session["BaseInfoSalarySyn"] = "";
            }
            else
            {
                hdSalarySyn.Value = "";
            }

        }

        /// <summary>
        /// For an Employee, returns the encoded name and adds the part-time tag when the employee's
        /// primary position differs from _Position. Any other object returns the incoming name
        /// unchanged and unencoded.
        /// </summary>
        public string convert(string name, object obj)
        {
            Employee emp = null;
            if (obj is Employee)
            {
                emp = (Employee)obj;
                if (emp.PrimaryPosition.ID != _Position.ID)
                {
                    name = HttpUtility.HtmlEncode(emp.Name) + "<font color=black >[" + HRResource.GetResource("兼职", "009019030319") + "]</font>";
                }
                else
                {
                    name = HttpUtility.HtmlEncode(emp.Name);
                }
            }

            return name;
        }



        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Calls InitializeComponent, which subscribes Page_Load.
        /// </summary>
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
        //实例化DataList,
        protected string DisplayEmployees(object id)
        {
            // Any id that is not a boxed Guid, including null or a string, returns an empty string
            // before any query runs.
            Guid positionId = new Guid();
            if (id is Guid)
            {
                positionId = new Guid(id.ToString());
            }
            else
            {
                positionId = Guid.Empty;
                return "";
            }
            System.Text.StringBuilder sb1 = new System.Text.StringBuilder();
            // Uses the same session rule as Page_Load's first step, without the source-flag
            // override, so link mode depends only on IsDisplayBusinessGroup here.
            bool hide;
            if (Session["IsDisplayBusinessGroup"] == null)
            {
                hide = false;
            }
            else
            {
                hide = (bool)Session["IsDisplayBusinessGroup"];
            }
            // The rows must carry EmID and Name columns. Names are joined with commas. In link
            // mode each name gets its own anchor, and the comma sits inside the anchor from the
            // second name on.
            DataTable dt = Position.GetEmpByPositionId(positionId);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (!hide)
                {
                    sb1.Append("<a href=javascript:employee_onclick('" + dt.Rows[i]["EmID"].ToString() + "')>");
                    if (i != 0)
                    {
                        sb1.Append("," + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "</a>");
                    }
                    else
                    {
                        sb1.Append(HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "</a>");
                    }
                }
                else
                {
                    if (i != 0)
                    {
                        sb1.Append("," + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()));
                    }
                    else
                    {
                        sb1.Append(HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()));
                    }
                }
            }

            // With no rows the builder is empty, and an empty string is returned explicitly.
            if (dt.Rows.Count > 0)
            {
                return sb1.ToString(0, sb1.Length);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
