/*
 * Shows the list of holiday types in a grid with localized column headers, sorting and a search
 * box. On the first request Page_Load sets the banner and headers, switches on sorting and search,
 * registers four name-to-column pairs and calls DataBind. Rows come through
 * dgItemList_GetDataSource, which InitializeComponent wires to the grid's GetDataSource event.
 * That handler loads the table through GetDataSource, turns the typed search keyword into a filter
 * expression over FCode and FName, and keys rows by FID.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;


namespace HSWebUI.ATSManage
{
    public class ATSHolidayType : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HSWebUI.ATSManage.ATSHolidayType));
            MyBanner1.text = HRResource.GetResource("假期类型列表", "009019033218");
            // Headers, sort and search options and attribute registrations are applied only on the
            // first request, before the first DataBind.
            if (!IsPostBack)
            {
                IniGrid();
                this.dgItemList.AutoSort = true;
                this.dgItemList.ShowSearchTextBox = true;
                // Each call pairs a name with a column name from the holiday-type data: FName,
                // FDateUnit, FIsLegal and FIsRest.
                this.dgItemList.RegisteRequireGenerateAttribute("FName", "FName");
                this.dgItemList.RegisteRequireGenerateAttribute("Unit", "FDateUnit");
                this.dgItemList.RegisteRequireGenerateAttribute("isLegal", "FIsLegal");
                this.dgItemList.RegisteRequireGenerateAttribute("isRest", "FIsRest");

                this.dgItemList.DataBind();
            }
        }
        /// <summary>
        /// 初始化grid 
        /// </summary>
        private void IniGrid()
        {
            // Only columns 1 through 9 get localized headers here, and column 0 keeps its existing
            // header.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("假期代码", "009019033219");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("名称", "009019027872");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("假期单位", "009019033220");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("允许补请假", "009019033221");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("补请假期限", "009019033222");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("补请假单位", "009019033223");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("包含法定假日", "009019033224");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("包含公休日", "009019033225");
            this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("是否可超额", "009019033226");

        }
        #region 重构函数
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid;
            DataTable dt = GetDataSource();
            grid = (KDGrid)sender;
            if (dt != null && dt.Rows.Count > 0)
            {
                // Sort expressions are attached only when the table has rows, so with a null or
                // empty table they stay unchanged.
                dgItemList.Columns[1].SortExpression = "FCode";
                dgItemList.Columns[2].SortExpression = "FName";
            }
            
            string searchKey = "";
            searchKey = dgItemList.SearchKeyword == "" ? "" : dgItemList.SearchKeyword;
            // Single quotes are doubled before the keyword goes inside quoted patterns, e.g. O'K
            // becomes O''K and then FCode like'%O''K%' or FName like'%O''K%'; an empty keyword
            // stays empty and means no filter.
            searchKey = searchKey.Replace("'", "''");
            searchKey = (searchKey == "") ? "" : "FCode like'%" + searchKey + "%' or FName like'%" + searchKey + "%'";
            // The built filter is written back only when there are rows to filter, and a null or
            // empty table clears the keyword instead.
            if (dt != null && dt.Rows.Count > 0)
            {
                dgItemList.SearchKeyword = searchKey;
            }
            else
            {
                dgItemList.SearchKeyword = "";
            }
            if (dt != null)
            {
                try
                {
                    grid.DataSource = dt;
                }
                catch (Exception)
                {
                    // A failure while assigning the source is rethrown with a fixed message, and
                    // the original exception is not attached.
                    throw new Exception("dgItemList_GetDataSource is error!");
                }
            }
            // The key field is set even when no data source was assigned.
            grid.DataKeyField = "FID";
           
        }
        #endregion

        /// <summary>
        /// 假期类型信息取得
        /// </summary>
        /// <returns>DataTable</returns>
        private DataTable GetDataSource()
        {
            //返回类
            DataTable results = new DataTable();
            
            // The empty table created above is replaced by whatever the facade returns, so the
            // result can be null.
            WfATSHolodayBF templateBF = new WfATSHolodayBF();
            results = templateBF.GetHolidayTypeInfo();

            return results;
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");

        }
        #endregion
    }
}
