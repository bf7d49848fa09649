/*
 * Lists the data variables of one workflow service in a grid and lets the user delete the selected
 * ones. Each request reads the ServiceId query value, stores it in the service_ID hidden field and
 * looks up the service's table id. The grid asks for rows through its GetDataSource event, which
 * loads the variant list for that id keyed by the ID column. Create and refresh only rebind the
 * grid, while delete walks the comma-separated ids posted in hdSelectedVariantIDs and reports the
 * outcome through the allowDelete hidden field. GetVariantType turns a type code into a localized
 * caption for the page markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Human;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;

namespace HrWebUIV92.Workflow
{
    /// <summary>
    ///	ServiceVariantManage 的摘要说明。
    /// </summary>
    public class ServiceVariantManage : Kingdee.HR.Base.KDBasePage
    {

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// Carries the service id to the markup; it is rewritten from the query string on every
        /// request, so the data source reads that value rather than one posted back.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden service_ID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden variantID;
        /// <summary>
        /// Set to yes or no by the delete handler so the page can tell whether the last delete ran
        /// to the end or stopped at a variant that may not be changed.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden allowDelete;
        /// <summary>
        /// Comma-separated variant ids chosen in the grid, read by the delete handler.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedVariantIDs;

        protected System.Web.UI.WebControls.LinkButton lbCreate;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;

        protected System.Guid __serviceId;
        /// <summary>
        /// Table id of the service as text, or empty when the service has no table.
        /// </summary>
        protected String TableId;

        #region 函数

        //初始化“业务变数列表”
        private void InitialGrid()
        {
            // Columns 1 to 3 are relabelled below, so the grid needs at least four columns; column
            // 0 keeps its markup header.
            System.Diagnostics.Debug.Assert(dgItemList.Columns.Count >= 4);
            //业务变数名称
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("业务数据名称","009001024637");
            //数据类型
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("数据类型","009001024713");
            //类别
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("类别", "009001024714");
            //是否允许编辑
            dgItemList.RequireGenerateAttributes.Add("itemIsAllowChange", "IsAllowChange");
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ServiceVariantManage), true);
            this.MyBanner1.text = HRResource.GetResource("业务数据管理","009001024605");
            service_ID.Value = "";
            // new Guid throws when ServiceId is missing or not a Guid, so the page cannot load
            // without it.
            __serviceId = new Guid(Request.QueryString["ServiceId"]);
            Table table = ServiceFactory.Instance.GetService(__serviceId).Table;

            if (table != null)
            {
                TableId = (table.ID.ToString());
            }
            else
            {
                TableId = "";
            }
            service_ID.Value = __serviceId.ToString();

            // Headers and the first bind happen only on the first request; on postbacks the button
            // handlers rebind.
            if (!this.IsPostBack)
            {
                InitialGrid();
                dgItemList.DataBind();
            }
        }
        private DataTable dgItemList_GetDatasource()
        {
            DataTable dt = ProcessServiceVariantFactory.Instance.GetProcessServiceVariantList(new Guid(service_ID.Value));
            return dt;
        }

        /// <summary>
        /// Handler for the grid's GetDataSource event; it binds the variant list and sets ID as the
        /// key field, so each row carries its variant id.
        /// </summary>
        private void GetDataSource(Object sender, System.EventArgs e)
        {
            DataTable dt;

            Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;

            dt = this.dgItemList_GetDatasource();
            grid.DataSource = dt;
            grid.DataKeyField = "ID";
        }

        //新建
        private void lbCreate_Click(object sender, System.EventArgs e)
        {
            this.dgItemList.DataBind();
        }

        //删除
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            Guid deleteVariantID = Guid.Empty;
            bool isAllowDelete;

            // With nothing selected the value is empty, Split returns one empty item, new Guid
            // fails, and the catch below ends the handler without rebinding.
            string deleteIDStrings = hdSelectedVariantIDs.Value;
            //将字符串变为string型数组
            string[] deleteVariablesID = deleteIDStrings.Split(',');
            try
            {
                //将每个string类型的元素变为Guid类型,然后调用删除的静态方法
                for (int i = 0; i < deleteVariablesID.Length; i++)
                {
                    deleteVariantID = new Guid(deleteVariablesID[i]);
                    // Each id is checked before it is dropped; the first variant that may not be
                    // changed sets allowDelete to no and ends the handler, leaving variants
                    // earlier in the list already deleted and the grid not rebound.
                    isAllowDelete = ProcessServiceVariantFactory.Instance.IsAllowUpdate(deleteVariantID);
                    if (isAllowDelete)
                    {
                        //删除变数
                        ProcessServiceVariantFactory.Instance.DropProcessServiceVariant(deleteVariantID);
                        allowDelete.Value = "yes";
                    }
                    else//没有删除权限的变看，提示出错，并不继续删除
                    {
                        allowDelete.Value = "no";
                        return;
                    }
                }

            }
            catch
            {
                // Any failure while parsing or deleting ends the handler with no rebind;
                // allowDelete keeps whatever the last successful row set.
                return;
            }
            //重新绑定，以刷新页面
            dgItemList.DataBind();
        }
        //刷新
        private void lbRefresh_click(object sender, System.EventArgs e)
        {
            this.dgItemList.DataBind();
        }

        //把业务数据类型从整型变为HR的资源返回给前台
        public String GetVariantType(object obj)
        {
            string word = "";
            // A null value gives Error; any code not listed, such as 4, gives the none caption.
            if (obj == null)
            {
                return "Error";
            }
            string typeID = obj.ToString();
            switch (typeID)
            {
                // Codes 13 to 15 name entity kinds (employee, position, organization unit), and 1,
                // 2, 3 and 5 name basic kinds (integer, number, text, time); the value is compared
                // in its string form, so an int 13 and the text 13 both match.
                case "13":
                    word = HRResource.GetResource("员工", "009001024319");
                    break;
                case "14":
                    word = HRResource.GetResource("职位", "009001024437");
                    break;
                case "15":
                    word = HRResource.GetResource("组织单元", "009001024399");
                    break;
                case "1":
                    word = HRResource.GetResource("整数", "009001024510");
                    break;
                case "2":
                    word = HRResource.GetResource("数字", "009001024511");
                    break;
                case "3":
                    word = HRResource.GetResource("文本", "009001024512");
                    break;
                case "5":
                    word = HRResource.GetResource("时间", "009001024513");
                    break;
                default:
                    word = HRResource.GetResource("无", "009001024649");
                    break;
            }
            return word;
        }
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
            this.lbCreate.Click += new System.EventHandler(this.lbCreate_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
