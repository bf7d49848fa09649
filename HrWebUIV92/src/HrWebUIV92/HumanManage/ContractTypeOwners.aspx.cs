/*
 * Lists the owners of one contract-type item in a KDGrid. On the first request the page sets the
 * banner, stores the current user's owner id and a permission code string in ViewState, reads
 * ItemID from the request, labels the columns and binds the grid. Binding raises the grid's
 * GetDataSource event. That handler fetches the owners for ItemID and sets the grid source and its
 * ID key field. While fetching, it also writes every OwnerID into the hdAllID hidden field and
 * stores the row count. The refresh button rebinds, repeating that cycle.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using HRMSUIV92.Controls;
using HRMSUIV92.DALControls;
using HRResource = Kingdee.ERP.HRMS.Common.HRResource;



namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// ContractTypeOwners 的摘要说明。
	/// </summary>
    public class ContractTypeOwners : Kingdee.HR.Base.KDBasePage
	{

        #region Web 窗体设计器生成的代码

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected LinkButton lbRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAllID;

        /// <summary>
        /// Permission code string kept in ViewState across postbacks. It is empty until the first
        /// load fills it.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set { this.ViewState["RangesCode"] = value; }
        }


        /// <summary>
        /// Stores the current user's owner id as text. It stays empty when the user cannot be found
        /// or has no owner.
        /// </summary>
        protected string CurrentEmp
        {
            get
            {
                if (ViewState["CurrentEmp"] == null)
                    return string.Empty;
                else
                    return this.ViewState["CurrentEmp"].ToString();
            }
            set
            {
                this.ViewState["CurrentEmp"] = value;
            }
        }





        /// <summary>
        /// The Guid is stored as-is and read back by parsing its text. It is Guid.Empty until a
        /// non-empty ItemID arrives in the request.
        /// </summary>
        protected Guid ItemID
        {
            get
            {
                if (this.ViewState["ItemID"] == null)
                    return Guid.Empty;
                else
                    return new Guid(this.ViewState["ItemID"].ToString());
            }
            set { this.ViewState["ItemID"] = value; }
        }



        //记录总数
        protected int RecordCount
        {
            get
            {
                if (ViewState["RecordCount"] == null)
                {
                    return 0;
                }
                return (int)ViewState["RecordCount"];
            }
            set
            {
                ViewState["RecordCount"] = value;
            }
        }

        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ContractTypeOwners), true);

            // The banner text is set on every request, including postbacks, unlike the setup
            // below.
            MyBanner1.text = HRResource.GetResource("拥有者", "009019031330");// "拥有者";
            if (!this.IsPostBack)
            {
                string UserName = WebUtils.GetCurrentUserName();
                User oUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(UserName);
                if (oUser != null && oUser.Owner != null)
                {
                    CurrentEmp = oUser.Owner.ID.ToString();
                }
                //合同类别：DataID
                RangesCode = WebUtils.GetPermissionCodeString(new Guid("AB9AF677-A7DC-434E-AABF-E16E44EAC7E9"));

                // An absent or empty ItemID leaves the property at Guid.Empty. A malformed one
                // makes the Guid constructor throw.
                if (this.Page.Request["ItemID"] != null && this.Page.Request["ItemID"].ToString() != string.Empty)
                {
                    ItemID = new Guid(this.Page.Request["ItemID"].ToString());
                }
                // Column headers and the Owner and OwnerID registrations are set before DataBind,
                // which triggers GetDataSource.
                InitialGrid();
                dgItemList.RegisteRequireGenerateAttribute("Owner", "Owner");
                dgItemList.RegisteRequireGenerateAttribute("OwnerID", "OwnerID");
                dgItemList.DataBind();
            }

        }


        /// <summary>
        /// 获取列表数据源
        /// </summary>
        /// <returns></returns>
        DataTable dgItemList_GetDatasource()
        {
            DataTable tableDataSource = new DataTable();

            tableDataSource = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractTypeOwners.GetOwner(this.ItemID);
            string alldata = "";
            // Each OwnerID is lowercased and followed by a comma. For example, owners A and B give
            // "a,b,", and no rows give an empty string.
            if (tableDataSource.Rows.Count > 0)
            {
                foreach (DataRow dr in tableDataSource.Rows)
                {
                    alldata += dr["OwnerID"].ToString().ToLower() + ",";
                }
            }

            this.hdAllID.Value = alldata;
            this.RecordCount = tableDataSource.Rows.Count;
            return tableDataSource;
        }

        private void GetDataSource(object sender, System.EventArgs e)
        {
            dgItemList.DataSource = dgItemList_GetDatasource();
            // ID is the key field of the grid rows, separate from the OwnerID values collected in
            // hdAllID.
            dgItemList.DataKeyField = "ID";
        }

        //刷新
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            // Rebinding raises GetDataSource again, so hdAllID and RecordCount are refreshed along
            // with the rows.
            dgItemList.DataBind();
        }

        /// <summary>
        /// 初始化 列表中的栏目
        /// </summary>
        private void InitialGrid()
        {
            // Columns are addressed by position, so reordering the grid's columns puts these
            // headers on the wrong columns.
            dgItemList.Columns[1].HeaderText =
                HRResource.GetResource("类型", "009019028068");// "类型";
            dgItemList.Columns[2].HeaderText =
                HRResource.GetResource("拥有者", "009019027914");// "拥有者";
        }

        protected string GetOwnerType(object obj)
        {
            string result = "";
            // Null and DBNull give an empty string. Otherwise the value is trimmed and lowercased
            // before matching, so " Employee " matches "employee". Any type outside the four cases
            // also yields an empty string.
            if (obj != DBNull.Value && obj != null)
            {
                string type = obj.ToString().ToLower().Trim();
                switch (type)
                {
                    case "employee":
                        {
                            result =
                                HRResource.GetResource("职员", "009019031331");// "职员";
                            break;
                        }
                    case "position":
                        {
                            result =
                                HRResource.GetResource("职位", "009019029641");// "职位";
                            break;
                        }
                    case "job":
                        {
                            result =
                                HRResource.GetResource("职务", "009019028129");// "职务";
                            break;
                        }
                    case "orgunit":
                        {
                            result =
                                HRResource.GetResource("组织单元", "009019031332");// "组织单元";
                            break;
                        }
                }
            }
            return result;
        }



        #region Web Form Designer generated code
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
            this.lbRefresh.Click += new EventHandler(lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
