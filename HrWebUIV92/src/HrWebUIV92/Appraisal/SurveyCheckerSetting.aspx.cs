/*
 * Page for choosing the people who take part in a survey. On the first load it localizes the
 * banner and two grid column headers and binds dgItemList. The grid gets its rows by raising
 * GetDataSource, which dgItemList_GetDataSource answers by setting the data source and the key
 * column. The Add and Remove link buttons are wired to click handlers, and two hidden inputs carry
 * employee text posted from the client.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 打开参评人员设置页面
    /// </summary>
    public class SurveyCheckerSetting : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected LinkButton lbAdd;
        protected LinkButton lbRemove;
        protected HtmlInputHidden addEmployeeText;
        protected HtmlInputHidden removeEmployeeText;

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitialGrid()
        {
            // Header indexes 1 and 2 must follow the grid's column order; column 0 keeps the
            // header it was declared with.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009036040054");//姓名
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039567");//职位
        }

        #region OnLoad

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources and the banner text are set on every request, postbacks included, while
            // the headers and the first bind happen only on the first load.
            PrepareResources(typeof(SurveyCheckerSetting));//获取多语言
            MyBanner1.text = HRResource.GetResource("设置参评人员","009036043791");//设置参评人员
            if (!IsPostBack)
            {
                InitialGrid();
                dgItemList.DataBind();
            }
        }

        #endregion

        #region
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <returns></returns>
        protected System.Collections.ICollection GetDatasource()
        {
            return null;
        }

        #endregion

        #region
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            // Handler for the grid's GetDataSource event; it supplies the rows and names Id as the
            // key column.
            Kingdee.Web.UI.WebControls.KDGrid dg = sender as Kingdee.Web.UI.WebControls.KDGrid;
            dg.DataSource = GetDatasource();
            dg.DataKeyField = "Id";
        }
        #endregion

        #region OnInit

        /// <summary>
        /// Events are wired during Init, so Page_Load and the grid and button handlers are attached
        /// before the Load phase and before postback events are raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbAdd.Click += new System.EventHandler(this.lbAdd_Click);
            this.lbRemove.Click += new System.EventHandler(this.lbRemove_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 添加
        private void lbAdd_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region 移除
        private void lbRemove_Click(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
