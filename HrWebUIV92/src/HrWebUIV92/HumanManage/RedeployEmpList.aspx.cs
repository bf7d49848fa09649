/*
 * Shows, in a grid, the workflow business items tied to one position, whose ID arrives in the
 * query string on the first request. The ID is kept in ViewState so later postbacks still know
 * which position the page is about. Binding is pull-based: DataBind makes the grid raise its
 * GetDataSource event, and the handler asks GetDataSource for a fresh DataTable each time.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.HumanManage
{    
    public class RedeployEmpList : KDBasePage
    {
        #region 控件定义

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #endregion

        #region                                          属性及方法
        
        //职位
        protected Guid positionID
        {
            // Returns Guid.Empty when nothing or an empty string is stored, so a read before the
            // first set never throws.
            get 
            {
                if (ViewState["positionID"] != null && ViewState["positionID"].ToString() != String.Empty)
                    return new Guid(ViewState["positionID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["positionID"] = value;
            }
        }
        #endregion

        #region                                          控件及通用事件
        #region Page_Load(object sender, System.EventArgs e)
        private void Page_Load(object sender, System.EventArgs e)
        {
            //用来读取资源文件的时候区分资源文件类
            PrepareResources(typeof(RedeployEmpList));

            //绑定黑框标题
            MyBanner1.text = HRResource.GetResource("工作流业务列表", "009019057891");
            
            if (!IsPostBack)
            {
                Init_KdGridColumnHeader();

                // Without a positionID parameter the grid is never bound and stays empty. A value
                // that is not a valid GUID makes the Guid constructor throw.
                if (Request["positionID"] != null && Request["positionID"].ToString() != String.Empty)
                {
                    positionID = new Guid(Request["positionID"].ToString());
                    // Raises dgItemList_GetDataSource, which reads positionID, so the property
                    // must be set before this call.
                    dgItemList.DataBind();
                }
            }
        }

        /// <summary>
        /// Only columns 1 to 5 get localized headers, and column 0 keeps the header from the
        /// markup. Inserting a column in the markup shifts every index used here.
        /// </summary>
        private void Init_KdGridColumnHeader()
        {
            //初始化GRID列头
            //职员
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员", "009033039479");
            //业务类型
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("业务类型", "009030038660");
            //职位
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("职位", "009020033765");
            //申请日期
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("申请日期", "009019032082");
            //拟生效日期
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("拟生效日期", "009020034011");
        }
        #endregion

        

        #region 网格绑定
        /// <summary>
        /// Setting DataKeyField to the ID column keys each grid row by that value.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;

            grid.DataSource = this.GetDataSource();
            grid.DataKeyField = "ID";
        }
        #endregion

        

        #endregion

        #region                                                     逻辑方法

        /// <summary>
        /// 取得该职位相关的工作流业务
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            DataTable dt = Position.GetRelatedTransation(positionID, 0);

            // A null table is turned into an exception instead of being handed to the grid.
            if (dt == null)
            {
                throw new Exception("help");
            }

            return dt;
        }

        #endregion

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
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
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
        }
        #endregion
    }
}
