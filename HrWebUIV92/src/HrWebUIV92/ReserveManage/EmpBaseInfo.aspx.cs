/*
 * Shows one employee's basic card for the employee id given as emid: photo, code, name, unit path,
 * position, job and the holder of the higher-up position. On first load it also works out which
 * record areas the viewer may see and keeps the answers as ViewState flags. When the EmpDataRight
 * system parameter is "1" and the login user is a Normal administrator, each flag comes from the
 * user's table rights; otherwise every flag is granted. A Condition of init or view adds a license
 * check and loads permission codes into RangesCode before the card is filled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUIResource;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using AdminType = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType;
namespace HrWebUIV92.ReserveManage
{
    /// <summary>
    /// EmpBaseInfo 的摘要说明。
    /// </summary>
    public class EmpBaseInfo : KDBasePage
    {
        protected string m_emid = "";

        protected System.Web.UI.WebControls.Label lblCode;
        protected System.Web.UI.WebControls.Label txtName;
        protected System.Web.UI.WebControls.Label txtUnit;
        protected System.Web.UI.WebControls.Label txtPosition;
        protected System.Web.UI.WebControls.Label txtJobName;
        protected System.Web.UI.WebControls.Label txtPrincipal;
        protected System.Web.UI.WebControls.Image Photo;

        /// <summary>
        /// Backed by ViewState so the value survives postbacks; an unset entry reads as an empty
        /// string.
        /// </summary>
        protected string RangesCode {
            get {
                if (ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return ViewState["RangesCode"].ToString();
            }
            set {
                ViewState["RangesCode"] = value;
            }
        }
        protected string PermissionString {
            set {
                ViewState["PermissionString"] = value;
            }
            get {
                if (ViewState["PermissionString"] != null)
                    return ViewState["PermissionString"].ToString();
                else
                    return "";
            }
        }
        /// <summary>
        /// Each IsHasRightOf flag reads true only when its ViewState entry is present, non-empty
        /// and parses as true. A flag never set reads false, so on the restricted path only matched
        /// tables grant access.
        /// </summary>
        protected bool IsHasRightOfWorkHistory {
            set {
                ViewState["IsHasRightOfWorkHistory"] = value;
            }
            get {
                if (ViewState["IsHasRightOfWorkHistory"]!=null && ViewState["IsHasRightOfWorkHistory"].ToString()!=string.Empty&&bool.Parse(ViewState["IsHasRightOfWorkHistory"].ToString())==true)
                    return true;
                else
                    return false;
            }
        }
        protected bool IsHasRightOfTrainHistory
        {
            set
            {
                ViewState["IsHasRightOfTrainHistory"] = value;
            }
            get
            {
                if (ViewState["IsHasRightOfTrainHistory"] != null && ViewState["IsHasRightOfTrainHistory"].ToString() != string.Empty && bool.Parse(ViewState["IsHasRightOfTrainHistory"].ToString()) == true)
                    return true;
                else
                    return false;
            }
        }
        protected bool IsHasRightOfEvaluationHistory
        {
            set
            {
                ViewState["IsHasRightOfEvaluationHistory"] = value;
            }
            get
            {
                if (ViewState["IsHasRightOfEvaluationHistory"] != null && ViewState["IsHasRightOfEvaluationHistory"].ToString() != string.Empty && bool.Parse(ViewState["IsHasRightOfEvaluationHistory"].ToString()) == true)
                    return true;
                else
                    return false;
            }
        }
        protected bool IsHasRightOfCompetency
        {
            set
            {
                ViewState["IsHasRightOfCompetency"] = value;
            }
            get
            {
                if (ViewState["IsHasRightOfCompetency"] != null && ViewState["IsHasRightOfCompetency"].ToString() != string.Empty && bool.Parse(ViewState["IsHasRightOfCompetency"].ToString()) == true)
                    return true;
                else
                    return false;
            }
        }
        protected bool IsHasRightOfProject
        {
            set
            {
                ViewState["IsHasRightOfProject"] = value;
            }
            get
            {
                if (ViewState["IsHasRightOfProject"] != null && ViewState["IsHasRightOfProject"].ToString() != string.Empty && bool.Parse(ViewState["IsHasRightOfProject"].ToString()) == true)
                    return true;
                else
                    return false;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmpBaseInfo));
            // An emid in the request replaces the stored id on any request, postbacks included;
            // without one, the id kept in ViewState is used.
            if (Request["emid"] != null && Request["emid"] != "")
            {
                this.Employee = Request["emid"];
            }

            if (!this.IsPostBack)
            {
                bool bEmpDataRight = false;
                System.Data.DataTable dtParam = BaseInfo.GetSysParamValue("EmpDataRight");
                if (dtParam != null && dtParam.Rows.Count > 0)
                {
                    // Only a first-row FValue equal to "1", after trimming and ignoring case,
                    // turns the data-right check on; a missing parameter leaves it off.
                    bEmpDataRight = dtParam.Rows[0]["FValue"].ToString().ToLower().Trim() == "1" ? true : false;
                }

                string strLoginUser = System.Web.HttpContext.Current.User.Identity.Name;
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(strLoginUser);
                // The table-right lists decide the flags only when both conditions hold; any other
                // admin type, or the parameter off, takes the else branch that grants all five.
                if (bEmpDataRight && SysManager.GetAdminType(strLoginUser) == AdminType.Normal)
                {
                    DataTable dt = new DataTable();
                    TableFactory tFactory = new TableFactory();
                    dt = tFactory.GetAlterateRightTables(user.Owner.ID);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        // A row grants a right when RightType is neither empty nor "0"; a database
                        // null gives an empty string and so grants nothing. Each fixed table ID
                        // sets one flag, and continue skips the remaining comparisons once one
                        // matches.
                        if (dr["RightType"] != null && dr["RightType"].ToString()!=string.Empty && dr["RightType"].ToString()!="0")
                        {
                            string tableId = dr["TableID"].ToString();
                            if (tableId.ToUpper().Trim() == "DE2090CE-1024-4876-A70E-5E78B79B882F")//工作简历
                            {
                                IsHasRightOfWorkHistory = true;
                                continue;
                            }
                            if (tableId.ToUpper().Trim() == "693130A7-1605-4AB0-A564-235A5DA75223")//培训记录
                            {
                                IsHasRightOfTrainHistory = true;
                                continue;
                            }
                            if (tableId.ToUpper().Trim() == "DD3538C6-2895-4589-BD80-004000E1AB6D")//考评记录
                            {
                                IsHasRightOfEvaluationHistory = true;
                            }
                        }
                    } 
                    // A second list from GetRightTables sets the Competency and Project flags by
                    // the same RightType rule; it reuses dt and is skipped when null.
                    dt = tFactory.GetRightTables(user.Owner.ID);
                    if (dt != null)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            DataRow dr = dt.Rows[i];
                            string tableId = dr["tableID"].ToString();
                            string type = string.Empty;
                            if (dr["RightType"] != null)
                            {
                                type = dr["RightType"].ToString();
                            }
                            if (type != string.Empty && type != "0")
                            {
                                if (tableId.ToUpper().Trim() == "9362F665-2E14-4904-8665-6DDA7528B898")
                                {
                                    IsHasRightOfCompetency = true;
                                    continue;
                                }
                                else if (tableId.ToUpper().Trim() == "7459CD12-8A5D-46E1-A0E9-1EFEF2056DE7")
                                {
                                    IsHasRightOfProject = true;
                                    continue;
                                }
                            }
                        }

                    }
                }
                else
                {
                    IsHasRightOfTrainHistory = true;
                    IsHasRightOfWorkHistory = true;
                    IsHasRightOfEvaluationHistory = true;
                    IsHasRightOfProject = true;
                    IsHasRightOfCompetency = true;
                }
                if (Request["Condition"] != null && Request["Condition"] != string.Empty)
                {
                    this.con = Request["Condition"];
                }
                else
                {
                    this.con = "";
                }
                // Condition is compared trimmed and in lower case, so " View " also qualifies.
                if (this.con.ToLower().Trim() == "init" || this.con.ToLower().Trim() == "view")
                {
                    try
                    {
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jlr");
                    }
                    catch
                    {
                        // A failed license check ends Page_Load here, so the card stays unfilled
                        // and RangesCode is not set.
                        return;
                    }

                    // The fixed query GUID is kept in PermissionString and passed as a one-element
                    // array to fetch the permission codes.
                    this.PermissionString = "AAFB00D8-E32F-4896-911A-80CD3BB53014";
                    Guid[] QueryIDs = new Guid[1];
                    QueryIDs[0] = new Guid(this.PermissionString);
                    RangesCode = WebUtils.GetPermissionCode(QueryIDs);
                }
                InitEmployeeBaseInfo();
            }
        }

        /// <summary>
        /// Employee id as a string, empty until set from emid; InitEmployeeBaseInfo parses it as a
        /// GUID, so an empty or malformed value throws there.
        /// </summary>
        protected string Employee
        {
            get
            {
                if (this.ViewState["EmployeeID"] == null)
                    return string.Empty;
                else
                    return (string)this.ViewState["EmployeeID"];
            }
            set
            {
                this.ViewState["EmployeeID"] = value;
            }
        }

        private void InitEmployeeBaseInfo()
        {
            Employee emp = new Employee(new Guid(this.Employee));
            // The photo defaults to the EmployeePhoto page for this employee. It falls back to a
            // file under HumanManage/Photos only when no stored photo content exists.
            string strPhotoPath = GetPhotoUrl(emp.ID, "photos/" + emp.PhotoName);
            if (Accessory.GetPhotoContent(emp.ID) == null)
            {
                string strPhotoName = emp.PhotoName;
                strPhotoPath = "../HumanManage/Photos/" + strPhotoName;
                // Any of the three placeholder names is swapped for the one that matches the
                // resource culture, e.g. culture "en" with none.gif gives none_en.gif. A named
                // file that is missing on disk gets the same culture placeholder.
                if (strPhotoName.ToLower() == "none.gif" || strPhotoName.ToLower() == "none_cht.gif" || strPhotoName.ToLower() == "none_en.gif")
                {
                    if (this.Resources.Culture.Name.ToLower() == "zh-cht")
                        strPhotoPath = "../HumanManage/Photos/none_cht.gif";
                    else if (this.Resources.Culture.Name.ToLower() == "en")
                        strPhotoPath = "../HumanManage/Photos/none_en.gif";
                    else
                        strPhotoPath = "../HumanManage/Photos/none.gif";
                }
                if (!System.IO.File.Exists(Server.MapPath(strPhotoPath)))
                {
                    if (this.Resources.Culture.Name.ToLower() == "zh-cht")
                        strPhotoPath = "../HumanManage/Photos/none_cht.gif";
                    else if (this.Resources.Culture.Name.ToLower() == "en")
                        strPhotoPath = "../HumanManage/Photos/none_en.gif";
                    else
                        strPhotoPath = "../HumanManage/Photos/none.gif";
                }
            }
            this.Photo.ImageUrl = strPhotoPath;

            this.lblCode.Text = emp.Code;
            this.txtName.Text = emp.Name;
            // Unit text falls back in order: "Company/Department" when a department exists, else
            // the company name, else the primary position's unit name, else it stays empty.
            if (emp.Department != null)
            {
                this.txtUnit.Text = ((OrganizationalUnit)emp.Department.Company).Name + "/" + ((OrganizationalUnit)emp.Department).Name;
            }
            else
            {
                Company company = emp.Company;
                if (company != null)
                {
                    this.txtUnit.Text = ((OrganizationalUnit)company).Name;
                }
                else if (emp.PrimaryPosition != null)
                    this.txtUnit.Text = emp.PrimaryPosition.OrganizationalUnit.Name;
            }

            this.txtUnit.ToolTip = this.txtUnit.Text;

            if (emp.PrimaryPosition != null)
            {
                this.txtPosition.Text = emp.PrimaryPosition.Name;
                if (emp.PrimaryPosition.Job != null)
                {
                    this.txtJobName.Text = emp.PrimaryPosition.Job.Name;
                }
                // The principal is the first owner of the position one level up; the loop breaks
                // after one name, and an empty owner list leaves the label blank.
                Position p = emp.PrimaryPosition.HigherUp;
                if (p != null)
                {
                    EmployeeCollection emps = p.Owners;
                    foreach (Employee manager in emps)
                    {
                        this.txtPrincipal.Text = manager.Name;
                        break;
                    }
                }
            }
            else
            {
                // With no primary position, the position label shows a localized placeholder and
                // the job and principal labels are cleared.
                this.txtPosition.Text = HRResource.GetResource("暂无职位", "009019029151");
                this.txtJobName.Text = "";
                this.txtPrincipal.Text = "";
            }
        }
        protected string con;
        /// <summary>
        /// 获取员工照片路径
        /// </summary>
        /// <param name="fileName">照片.gif</param>
        protected string GetPhotoUrl(Guid empid, string fileName)
        {
            try
            {
                // The URL is built from the employee id alone, e.g.
                // ../HumanManage/EmployeePhoto.aspx?EmployeeID=<id>.
                return "../HumanManage/EmployeePhoto.aspx?" + "EmployeeID" + "=" + empid.ToString();
            }
            catch
            {
                return "../HumanManage/EmployeePhoto.aspx?" + "EmployeeID" + "=" + empid.ToString();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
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
        }

    }
}
