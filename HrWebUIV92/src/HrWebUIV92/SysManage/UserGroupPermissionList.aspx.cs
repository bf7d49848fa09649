/*
 * Shows the rights of one user group as an indented list in dgItemList. GetDatasource reads the
 * group from the GroupID query value and takes its rights table. It reorders that table
 * depth-first, putting top-level rows first with each one followed by its descendants, and
 * AddChildren prefixes non-breaking spaces according to tree level. The grid pulls this table
 * through its GetDataSource event, and getPermission picks the name column that matches the
 * current culture for each row. Page_Load also records whether the current user is a root or unit
 * administrator and stores the group's class in view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.SysManage
{
    /// <summary>
    /// UserGroupPermissionList 的摘要说明。
    /// </summary>
    public class UserGroupPermissionList : KDBasePage
    {
        protected string m_userGroupName ;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected string IsAdmin;
        /// <summary>
        /// Kept in view state so it survives postbacks. It returns "-1" until the first load has
        /// stored the group's class.
        /// </summary>
        protected string GroupClass
        {
            set { ViewState["GroupClass"] = value; }
            get
            {
                if (ViewState["GroupClass"] != null)
                {
                    return ViewState["GroupClass"].ToString();
                }
                else
                {
                    return "-1";
                }
            }
        }
        public UserGroupPermissionList()
        {
            // Init is hooked in the constructor, so InitializeComponent wires the handlers before
            // Load runs.
            Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(UserGroupPermissionList));
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("名称", "009019027872");
            //当前用户名
            string usercode = HttpContext.Current.User.Identity.Name;
            // Root and unit administrators get IsAdmin "true", and every other admin type gets
            // "false". This is recomputed on every request.
            if (SysManager.GetAdminType(usercode) ==
                SysManagerType.RootAdmin ||
                SysManager.GetAdminType(usercode) == 
                SysManagerType.UnitAdmin)
            {
                IsAdmin = "true";
            }
            else
            {
                IsAdmin = "false";
            }

            if (!IsPostBack)
            {
                dgItemList.DataBind();

                RightGroup group;
                try
                {
                    // When GroupID is not a single GUID, the first comma-separated part is used;
                    // for example, "guidA,guidB" gives guidA.
                    __groupid = new Guid(Request.QueryString["GroupID"]);
                }
                catch
                {
                    __groupid = new Guid(Request.QueryString["GroupID"].Split(',')[0]);
                }
                group = new RightGroup(__groupid);
                int i = (int)group.GroupClass;
                GroupClass = i.ToString();
            }
        }
        /// <summary>
        /// Chooses the localized name for a grid row: culture "zh-cht" reads name_cht, "en" reads
        /// name_en, and any other culture reads name. Anything other than a DataRowView returns its
        /// type name.
        /// </summary>
        public string getPermission(object obj)
        {
            if (obj is DataRowView)
            {
                DataRowView rowView = (DataRowView)obj;
                if (Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    return rowView["name_cht"].ToString();
                }
                else if (Resources.Culture.Name.ToLower() == "en")
                {
                    return rowView["name_en"].ToString();
                }
                else
                {
                    return rowView["name"].ToString();
                }
                
            }
            else
            {
                return obj.GetType().ToString();
            }
        }
        protected DataTable GetDatasource()
        {

            try
            {
                __groupid = new Guid(Request.QueryString["GroupID"]);
            }
            catch
            {
                __groupid = new Guid(Request.QueryString["GroupID"].Split(',')[0]);
            }
            RightGroup group = new RightGroup(__groupid);
            m_userGroupName = group.Name;
            DataTable rightsRecord = group.GetRights();
            // Clone copies only the columns, giving an empty table with the same schema to fill in
            // display order.
            DataTable dt = rightsRecord.Clone();

            // Only level-1 rows start a branch. Rows at deeper levels appear only when they are
            // reached through their parent's ID.
            DataRow[] rows = rightsRecord.Select("treeLevel = 1");
            foreach (DataRow row in rows)
            {
                dt.Rows.Add(row.ItemArray);
                AddChildren(rightsRecord, row["ID"].ToString(), dt);
            }
            return dt;
        }

        /// <summary>
        /// Recursively appends every row whose parentID equals the given ID, each followed directly
        /// by its own descendants. For example, a level-1 row A, its level-2 child B and B's
        /// level-3 child C are added in the order A, B, C. B's names get four non-breaking spaces
        /// and C's get six, while rows at other levels are added without a prefix. The method reads
        /// __groupid, so GetDatasource must set that field first.
        /// </summary>
        private void AddChildren(DataTable srcTable, string parentID, DataTable destTable)
        {
         
            string filter = "parentID = '" + parentID + "'";
            DataRow[] children = srcTable.Select(filter);
            foreach (DataRow dr in children)
            {

                switch ((int)(dr["treelevel"]))
                {
                    case 2:
                        // The prefix is written into the source row, which is then copied into
                        // destTable below.
                        dr["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + dr["name"].ToString();
                        dr["Name_cht"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + dr["Name_cht"].ToString();
                        dr["Name_en"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + dr["Name_en"].ToString();
                        break;
                    case 3:
                        // For this one group ID, level-3 rows get the same four-space indent as
                        // level 2.
                        if (__groupid.ToString().ToLower() == "b17ae4a3-132e-440d-ab57-24104cbb6615")
                        {
                            dr["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + dr["name"].ToString();
                            dr["Name_cht"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + dr["Name_cht"].ToString();
                            dr["Name_en"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + dr["Name_en"].ToString();
                        }
                        else
                        {
                            dr["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + dr["name"].ToString();
                            dr["Name_cht"] = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + dr["Name_cht"].ToString();
                            dr["Name_en"] = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + dr["Name_en"].ToString();
                        }
                        break;
                }
                destTable.Rows.Add(dr.ItemArray);
                AddChildren(srcTable, dr["ID"].ToString(), destTable);
            }
        }
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grid = ((Kingdee.Web.UI.WebControls.KDGrid)(sender));
            grid.DataSource = GetDatasource();
            // ID is set as the key field, which is the same column AddChildren uses to find
            // children.
            grid.DataKeyField = "ID";
        }

        protected Guid __groupid;
        private void Page_Init(object sender, System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
