/*
 * Lists all process-management plan periods in a grid. On the first request Page_Load runs
 * LoginLib.CheckDog("jx") as the customised-version check, verifies the user's permission, sets
 * the column headers and binds the grid. Binding raises GetDataSource, which loads every period
 * from the MyPlan facade with rows keyed by FID. ChangeResource picks one of three texts by the
 * current culture.
 */
using System;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// 过程管理期间设置，列表浏览页面    
    /// </summary>
    public class MyPlanPeriod : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;        
        #region Html控件声明区域

        protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCodes;

        #endregion

        /// <summary>
        /// 对网格控件进行属性初始化
        /// </summary>
        private void InitialGrid()
        {

            #region 初始化列头

            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("期间编号", "009036039975");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("计划期间名称", "009036039976");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("开始日期", "009036039977");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("结束日期", "009036039978");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("过程管理频度", "009036039847");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("显示顺序号", "009036039979");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("状态", "009036039980");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("是否可填写计划", "009036039981");
            #endregion

            #region 将列绑定属性
            // Adds two attribute-to-column pairs: status from FStateNum and IsWritePlan from
            // IsWritePlanNum.
            this.dgItemList.RequireGenerateAttributes.Add("status", "FStateNum");
            this.dgItemList.RequireGenerateAttributes.Add("IsWritePlan", "IsWritePlanNum");
            #endregion

        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(MyPlanPeriod));
            MyBanner1.text = HRResource.GetResource("期间设置", "009036039982");
            if (!this.IsPostBack)
            {
                //订制版本控制
                try
                {
                    // If CheckDog throws, the user is sent to the error page and the method
                    // returns, so the permission check and grid binding do not run.
                    LoginLib.CheckDog("jx");

                }
                catch (Exception er)
                {
                    RedirectErrorPage(this, er);
                    return;
                }
                // The permission check runs only on the first request and only after CheckDog
                // succeeds.
                this.ValidatePermission(new Guid("431a6554-dfec-4e7d-9a82-fd379d20dfae"));
                InitialGrid();
               // Binding comes after InitialGrid so the headers and attribute pairs are in place.
               this.dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Web 窗体设计器所必需的方法
        /// </summary>
        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();

        }

        #region 判断当前语言取用那个资源
        /// <summary>
        /// 得到的资源
        /// </summary>
        /// <param name="name_chs">简体中文名称</param>
        /// <param name="name_cht">繁体中文名称</param>
        /// <param name="name_en">英文名称</param>
        /// <returns></returns>
        public string ChangeResource(string name_chs, string name_cht, string name_en)
        {
            string strRet = "";
            // The culture name is lower-cased before matching: "zh-cht" gives the traditional
            // text, "en" the English text, and any other culture, such as zh-chs, the simplified
            // text.
            switch (ConnectionInfo.CurrentCultureInfo.Name.ToLower())
            {
                case "zh-cht":
                    strRet = name_cht;
                    break;
                case "en":
                    strRet = name_en;
                    break;
                default:
                    strRet = name_chs;
                    break;
            }
            return strRet;
        }
        #endregion
        #region 数据加载

        #region 过程管理期间设置列表
        /// <summary>
        /// 在添加列、行前加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            // The facade class is written with its full name because inside this page class the
            // bare name MyPlanPeriod refers to the page itself.
            this.dgItemList.DataSource = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllMyPlanPeriod();
            this.dgItemList.DataKeyField = "FID";
        }
        #endregion
        #endregion

        #region Web 窗体设计器生成的代码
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
            //
            // 事件
            //
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }

}
