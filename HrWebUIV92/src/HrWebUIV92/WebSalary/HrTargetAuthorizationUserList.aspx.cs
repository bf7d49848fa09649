/*
 * Lists the users held by GrantUser in a grid and lets the page add or remove them. The grid takes
 * its rows from the GetDataSource handler here. The first load and both button handlers call
 * DataBind to refresh the list. Adding reads GUIDs separated by "|" from txtEmployeesIDs; deleting
 * reads GUIDs separated by "," from txtDeletedEmployeesIDs.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Microsoft.Win32;
using Base.Security;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.WebSalary
{
    public class HrTargetAuthorizationUserList : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtEmployeesIDs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtDeletedEmployeesIDs;
        protected System.Web.UI.WebControls.LinkButton lbAddUser;
        protected System.Web.UI.WebControls.LinkButton lbDeleteUser;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnAddUser;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnDeleteUser;

        /// <summary>
        /// Reads as an empty string until set. The first load stores "KD01", which then survives
        /// postbacks in ViewState.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(HrTargetAuthorizationUserList));
            if (!IsPostBack)
            {
                InitialGrid();
                // EM_ID and EmployeeName are registered before DataBind; EM_ID is also the field
                // that becomes the grid's key.
                dgItemList.RegisteRequireGenerateAttribute("EM_ID", "EM_ID");
                dgItemList.RegisteRequireGenerateAttribute("EmployeeName", "EmployeeName");
                this.dgItemList.DataBind();

                this.RangesCode = "KD01";
            }
        }

        private void InitialGrid()
        {
            // Only columns 1 to 4 are relabeled, so the grid must define at least five columns;
            // column 0 keeps its own header.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009019027988");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009019027989");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织单元", "009019028128");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("职务", "009019028129");
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            DataTable dtb = GetDatasource();
            KDGrid dg = (KDGrid)sender;
            // A null table leaves the grid's data source unchanged, but the key field is set to
            // EM_ID either way.
            if (null != dtb)
            {
                try
                {
                    dg.DataSource = dtb;
                }
                catch (Exception)
                {
                    throw new Exception("dgItemList_GetDataSource is error!");
                }
            }
            dg.DataKeyField = "EM_ID";
        }

        private void AddUser(Object sender, System.EventArgs e)
        {
            // An empty hidden field splits into one empty string, which new Guid rejects. A bad
            // entry throws after the earlier IDs were already added and before the rebind.
            string[] users = this.txtEmployeesIDs.Value.Split('|');
            for (int i = 0; i < users.Length; i++)
            {
                GrantUser.AddUser(new Guid(users[i]));
            }
            this.dgItemList.DataBind();
        }

        private void DeleteUser(Object sender, System.EventArgs e)
        {
            // Unlike adding, deletion IDs are comma-separated; the same empty-field and bad-entry
            // rules apply.
            string[] users = this.txtDeletedEmployeesIDs.Value.Split(',');
            for (int i = 0; i < users.Length; i++)
            {
                GrantUser.DeleteUser(new Guid(users[i]));
            }
            this.dgItemList.DataBind();
        }

        protected DataTable GetDatasource()
        {
            // Returns every granted user each time, with no filter or paging in this page.
            DataTable d = GrantUser.GetAllUserDetailInfo();
            return d;
        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbAddUser.Click += new System.EventHandler(this.AddUser);
            this.lbDeleteUser.Click += new System.EventHandler(this.DeleteUser);
            this.btnAddUser.Text=HRResource.GetResource("新增", "009019028130"); 
            this.btnDeleteUser.Text = HRResource.GetResource("删除", "009019027692"); 
        }
    }
}
