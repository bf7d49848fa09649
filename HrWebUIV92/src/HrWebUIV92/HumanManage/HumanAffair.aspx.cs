/*
 * Shows a grid of the human services from ServiceFactory.Instance.GetHumanServices(), keeping only
 * services whose IsUseWorkflow is 0 and skipping seven fixed service IDs. On the first request the
 * page runs the CheckDog check, localizes the grid's second column header and binds the grid.
 * Binding raises the grid's GetDataSource event, whose handler fills the grid from GetDataSource.
 * Postbacks only refresh the banner text.
 */
using Kingdee.ERP.HRMS.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Human.Workflow;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.WebUI;
namespace HrWebUIV92.HumanManage
{
    public class HumanAffair : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid KDGrid1;

        #region 初始化
        private void InitialGrid()
        {
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("人事事务", "009019031864");
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            //系统资源初始化
            base.PrepareResources(typeof(HumanAffair));

            MyBanner1.text = HRResource.GetResource("人事事务列表", "009019031865");
            // The check, header setup and binding run on the first request only, so postbacks do
            // not redo them.
            if (!IsPostBack)
            {
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception exp)
                {
                    //系统授课验证,或TomCat切换失败
                    RedirectErrorPage(this, exp);
                    // Returning after the redirect keeps the grid from being set up or bound when
                    // the check throws.
                    return;
                }

                InitialGrid();
                this.KDGrid1.RequireGenerateAttributes.Add("id", "id");
                // DataBind raises GetDataSource, which InitializeComponent wires to
                // KDGrid1_GetDataSource, and that handler supplies the rows.
                this.KDGrid1.DataBind();
            }
        }

        #region 数据绑定
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            ((KDGrid)sender).DataSource = GetDataSource();
        }
        private ICollection GetDataSource()
        {
            ServiceCollection services = ServiceFactory.Instance.GetHumanServices();
            ArrayList list = new ArrayList();
            // If the collection is empty, an empty list is returned and the grid shows no rows.
            foreach (Service service in services)
            {
                // Each ID is trimmed and upper-cased before it is compared, so a lower-case form
                // of a listed ID is still skipped.
                if (service.ID.ToString().Trim().ToUpper() == "2260C7D0-9A6B-4905-A277-31DCAC29E4E1")
                {
                    continue;
                }
                if (service.ID.ToString().Trim().ToUpper() == "B8EB5BF4-6EA4-4D4C-885D-A0291BDDBB48")
                {
                    continue;
                }
                if (service.ID.ToString().Trim().ToUpper() == "D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA")
                {
                    continue;
                }
                if (service.ID.ToString().Trim().ToUpper() == "063CC463-F5B4-4865-ADD7-963206A57EE8")
                {
                    continue;
                }
                if (service.ID.ToString().Trim().ToUpper() == "847AE1BB-F261-4C74-B2DB-766812011B2C")
                {
                    continue;
                }
                if (service.ID.ToString().Trim().ToUpper() == "CC23E83E-4E41-42B1-82BA-4C113949D92E")
                {
                    continue;
                }
                if (service.ID.ToString().Trim().ToUpper() == "1C879F98-047A-4F52-9169-A2735DDE5EE6")
                {
                    continue;
                }
                // Only an IsUseWorkflow value of exactly 0 keeps a service; any other value drops
                // it.
                if (service.IsUseWorkflow == 0)
                {
                    list.Add(service);
                }
            }
            return list;
        }
        #endregion

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the handlers are attached before
            // Load and the grid's data request fire.
            base.OnInit(e);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
