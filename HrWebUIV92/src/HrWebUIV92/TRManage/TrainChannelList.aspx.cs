/*
 * Picker page listing training channels. The grid's filter and sort come from hdFilter as
 * "condition|sort". A numeric channeltype in the query string overrides that value on every bind
 * with a filter on b.index_. When Condition is "initial" on the first load, the grid binds empty.
 * Each row exposes its name, type name and cost as attributes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

namespace HrWebUIV92.TRManage
{
    public class TrainChannelList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected HtmlInputHidden hdFilter;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        /// <summary>
        /// Set only on the first load; a plain field does not survive postbacks, so it is null
        /// afterwards and every later bind queries TrainChannel.
        /// </summary>
        protected string Condition;
        protected string Flag;

        private void kdGrid_GetDataSource(object sender, System.EventArgs e)
        {
            int channelType;
            // TryParse lets only an integer into the filter text.
            if (Request["channeltype"] != null && int.TryParse(Request["channeltype"], out channelType))
            {
                hdFilter.Value = " b.index_=" + channelType.ToString() + "|";
            }
            string strFilter = hdFilter.Value;
            // An empty filter becomes "|" so the split gives two parts, an empty condition and an
            // empty sort; a value without '|' leaves only one part.
            if (strFilter == "") strFilter = "|";
            string[] strServiceFilter = strFilter.Split('|');

            kdGrid.DataSource = GetDatasource(strServiceFilter[0], strServiceFilter[1]);
            kdGrid.DataKeyField = "ID";
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainChannelList));
            MyBanner1.text = HRResource.GetResource("培训渠道","009039045042");
            btnOk.Text = HRResource.GetResource("确定", "009039045151");
            btnCancel.Text = HRResource.GetResource("取消", "009039044262");  
            Flag = Request["flag"];
            if (!IsPostBack)
            {
                try
                {
                    // If CheckDog throws, the user is sent to the error page and the grid is never
                    // set up.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                InitialGrid();
                Condition = Request["Condition"];
                // Each pair maps an attribute name to the column whose value the grid outputs on
                // every row.
                kdGrid.RequireGenerateAttributes.Add("itemName", "Name");
                kdGrid.RequireGenerateAttributes.Add("itemType", "ChannelTypeName");
                kdGrid.RequireGenerateAttributes.Add("itemCost", "Cost");
                kdGrid.AutoSort = true;
                kdGrid.DataBind();
            }

        }

        private void InitialGrid()
        {
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("渠道名称", "009039045490");
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("渠道费用", "009039045491");
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("所在省份", "009039045492");
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("所在城市", "009039045493");
            kdGrid.Columns[5].HeaderText = HRResource.GetResource("联系方式", "009039045494");
            kdGrid.Columns[6].HeaderText = HRResource.GetResource("渠道类型", "009039045495");
            kdGrid.Columns[7].HeaderText = HRResource.GetResource("描述", "009039045479");
        }

        protected System.Data.DataTable GetDatasource(string condition, string sort)
        {
            if (Condition == "initial")
            {
                return new DataTable();
            }
            else
            {
                return TrainChannel.GetList(condition, sort);
            }
        }

        private void lbQuery_Click(object sender, EventArgs e)
        {
            // AutoSort is off only for the query's bind and is turned back on afterwards.
            kdGrid.AutoSort = false;
            kdGrid.DataBind();
            kdGrid.AutoSort = true;
        }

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
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
        }
        #endregion
    }
}
