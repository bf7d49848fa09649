/*
 * Serves a grid for picking training courses. On first load it sets localized column headers, maps
 * row fields to grid attributes and binds the grid; the grid's GetDataSource event then fetches
 * the rows. The query values flag, public and code choose one of three course lists: the current
 * employee's own list; a public list scoped to an organization code, which is derived from the
 * user type when none is given; or a list for the given code. The fetched table is copied row by
 * row, taking the type column that matches the page culture and adding HTML links to each course's
 * attached files.
 */
namespace HrWebUIV92.TRManage
{
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
    using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.Web.UI.WebControls;

    public class TrainClassList : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton imgBtn1;
        protected KDErpButton imgBtn2;
        protected KDGrid dgItemList;
        /// <summary>
        /// Query-string flag, re-read on every request; the value "person" selects the employee's
        /// own course list in GetDatasource.
        /// </summary>
        protected string Flag;
        protected string classtypeid;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TrainClassList));

            // These are read on every request, postbacks included, so GetDatasource sees current
            // values whenever the grid asks for data.
            classtypeid = Request["classtypeid"];
            Flag = Request["flag"];
            if (!IsPostBack)
            {
                // Headers are set before binding and only on first load.
                InitialGrid();

                // Each entry pairs a grid attribute name with a column name, so every column named
                // here must exist in the table that GetDatasource returns.
                dgItemList.RequireGenerateAttributes.Add("itemCode", "Code");
                dgItemList.RequireGenerateAttributes.Add("itemName", "Name");
                dgItemList.RequireGenerateAttributes.Add("itemTypeName", "TypeName");
                dgItemList.RequireGenerateAttributes.Add("itemCost", "FixedCost");
                dgItemList.RequireGenerateAttributes.Add("itemPlanHours", "PlanHours");

                dgItemList.AutoSort = true;
                dgItemList.ShowSearchTextBox = true;
                // Binding happens only on first load; rows come through dgItemList_GetDataSource,
                // which is wired to the grid's GetDataSource event.
                this.dgItemList.DataBind();
            }
        }

        private void InitialGrid()
        {
            // Column indexes 1 to 6 are positional and must follow the column order in the page
            // markup; column 0 keeps the header from the markup.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("课程编码", "009039045590");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("课程名称", "009039044396");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("需用课时", "009039045591");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("附件", "009039045592");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("是否公开", "009039045593");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("课程性质", "009039045375");
        }

        /// <summary>
        /// 获得权限编码
        /// </summary>
        /// <returns></returns>
        private string GetCodes(string permissionId)
        {
            string s = "";
            // Joins the permission range codes with commas and adds no trailing comma: codes A, B,
            // C give "A,B,C", and an empty array gives an empty string.
            string[] codes = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(permissionId));
            for (int i = 0; i < codes.Length; i++)
            {
                if (i == codes.Length - 1)
                {
                    s = s + codes[i];
                }
                else
                {
                    s = s + codes[i] + ",";
                }
            }
            return s;
        }

        /// <summary>
        /// The code of the employee's organizational unit is the default scope for employees and
        /// managers in the public branch.
        /// </summary>
        private string GetCode(Employee emp)
        {
            return emp.OrganizationalUnit.Code;
        }

        /// <summary>
        /// Returns an empty table when a required scope is missing and null when the back-end query
        /// returns null. Otherwise it returns a new table with the same schema, whose rows are
        /// rebuilt for the page culture.
        /// </summary>
        protected DataTable GetDatasource()
        {
            DataTable dt;

            Employee emp = WebUtils.CurrentEmployee;
            Guid empid = Guid.Empty;

            // EmployeeID comes from the base page; when it is empty, empid stays Guid.Empty, which
            // makes the person branch return an empty table.
            if (this.EmployeeID.Length != 0)
            {
                empid = new Guid(this.EmployeeID);
            }
            // Organization code from the query string; it may be null or empty, and only the
            // public branch fills it in from the user type.
            string o = Request["code"];

            //员工培训助手，只显示本人选择的组织下面课程
            if (Flag != null && Flag == "person")
            {
                if (empid == Guid.Empty)
                {
                    return new DataTable();
                }

                dt = TrainClass.GetListByType(Request["typeid"], empid, o);
            }
            //与开班管理査看，查询选择的组织下面课程
            else if (Request["public"] != null && Request["public"] == "1")
            {
                // With no code given, the scope depends on the user type: employees and managers
                // use their own unit's code, plain users get the range code SysManager returns for
                // their user name, and any other type gets the fixed fallback code.
                if (o == null || o == "")
                {
                    User user = WebUtils.CurrentUser;
                    UserTypeEnum usertype = user.UserType;
                    switch (usertype)
                    {
                        case UserTypeEnum.Employee:
                        case UserTypeEnum.Manager:
                            o = GetCode(emp);
                            break;
                        case UserTypeEnum.User:
                            string username = WebUtils.GetCurrentUserName();
                            o = SysManager.GetRangeCode(username);
                            break;
                        default:
                            o = "KD01";
                            break;
                    }
                }
                dt = TrainClass.GetPublicListByType(o, Request["typeid"]);

            }
            else
            {
                //与开班管理査看，查询选择的组织下面课程
                if (o == null || o == "")
                {
                    // Without a code, this branch shows no courses at all.
                    return new DataTable();
                }
                //实施计划选择课程
                dt = TrainClass.GetListByType(o, Request["typeid"]);
            }

            if (dt != null)
            {
                // Clone copies only the schema, so the eleven values added per row must follow the
                // source table's column order, with the attachment links last.
                DataTable dtResult = dt.Clone();
                // The seventh value is the type name shown to the user: Type_CHT for zh-cht,
                // Type_EN for en, and Type for any other culture. For example, culture "EN" is
                // lowered to "en" and uses Type_EN.
                switch (base.CultureName.ToLower())
                {
                    case "zh-cht":
                        foreach (DataRow row in dt.Rows)
                        {
                            // GetAttachFiles runs one attachment query per course row.
                            dtResult.Rows.Add(
                                    row["ID"],
                                    row["Name"],
                                    row["Code"],
                                    row["PlanHours"],
                                    row["IsPublic"],
                                    row["FixedCost"],
                                    row["Type_CHT"],
                                    row["Type_CHT"],
                                    row["Type_EN"],
                                    row["TypeName"],
                                    GetAttachFiles(row["ID"].ToString()));
                        }
                        break;
                    case "en":
                        foreach (DataRow row in dt.Rows)
                        {
                            dtResult.Rows.Add(
                                    row["ID"],
                                    row["Name"],
                                    row["Code"],
                                    row["PlanHours"],
                                    row["IsPublic"],
                                    row["FixedCost"],
                                    row["Type_EN"],
                                    row["Type_CHT"],
                                    row["Type_EN"],
                                    row["TypeName"],
                                    GetAttachFiles(row["ID"].ToString()));
                        }
                        break;
                    default:
                        foreach (DataRow row in dt.Rows)
                        {
                            dtResult.Rows.Add(
                                    row["ID"],
                                    row["Name"],
                                    row["Code"],
                                    row["PlanHours"],
                                    row["IsPublic"],
                                    row["FixedCost"],
                                    row["Type"],
                                    row["Type_CHT"],
                                    row["Type_EN"],
                                    row["TypeName"],
                                    GetAttachFiles(row["ID"].ToString()));
                        }
                        break;
                }
                return dtResult;
            }
            return null;
        }

        /// <summary>
        /// Builds one anchor per attachment, each calling the page script hrefclick with the
        /// attachment ID and showing the HTML-encoded file name, followed by a non-breaking space;
        /// a course with no attachments gets an empty string.
        /// </summary>
        private string GetAttachFiles(string classid)
        {
            DataTable attchFiles = ClassMaterial.GetAttachFilesListByClass(classid);
            string fileLinks = "";
            foreach (DataRow dr in attchFiles.Rows)
            {
                fileLinks = fileLinks + "<a style=\"COLOR: blue;cursor:hand; TEXT-DECORATION: underline\" onclick=\"hrefclick('" + dr["ID"].ToString() + "')\">" + HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</a>&nbsp;";
            }
            return fileLinks;
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            //按名称进行模糊查询
            string keyword = dgItemList.SearchKeyword.Replace("'", "''");
            // The keyword is turned into a filter that matches name or code anywhere; for example,
            // "abc" gives name like '%abc%' or code like '%abc%'. Quotes were doubled first, so
            // O'Brien becomes O''Brien and stays inside the literal.
            this.dgItemList.SearchKeyword = string.Format("name like '%{0}%' or code like '%{0}%'", keyword);
            dgItemList.DataSource = GetDatasource();
            // ID is the key column and matches the first value of each rebuilt row.
            dgItemList.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before the base init, so the Load and GetDataSource handlers
        /// and the button captions are in place early.
        /// </summary>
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtn1.Text = HRResource.GetResource("确定", "009039044261");
            this.imgBtn2.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion
    }
}
