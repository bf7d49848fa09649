/*****************************************
文件名：ActualDetailAdd1.aspx.cs
文件描述：实绩录入-wizard集合表统计项目说明界面代码
*****************************************/
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.DataAccess;
using System.Web.SessionState;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Shows the statistical items of the business type whose GUID is in the hidden field hdBusi,
    /// and passes the chosen type and period to ActualDetailAdd2.aspx. On the first request it
    /// copies the examType query value into a hidden field and binds dgItemList. The grid's rows
    /// come from the GetDataSource handler, which turns hdBusi into a GUID and asks BusiItem for
    /// the items. lbSearch rebinds with whatever hdBusi holds at postback, and lbSure stores hdBusi
    /// and hdPeriodId in session before a server-side transfer.
    /// </summary>
    public class ActualDetailAdd1 : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_next_1;
        protected System.Web.UI.WebControls.TextBox txtPeriodName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodId;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.LinkButton lbSearch;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedFields;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden examType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBusi;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// 初始化统计项目grid.
        /// </summary>
        private void initDgItemList()
        {
           

            // Only columns 1 to 5 get localized headers; column 0 keeps the header from the
            // markup.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("统计项目名称", "009036040823");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("数据类型", "009036040824");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("数据长度", "009036040825");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("小数位数", "009036040826");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("统计项目说明", "009036040827");
        }



        private void Page_Load(object sender, System.EventArgs e)
        {
            //加载资源文件
            base.PrepareResources(typeof(ActualDetailAdd1));

            if (!IsPostBack)
            {
                // Defaults to "0" so the hidden field is never empty; a missing or empty examType
                // query value keeps this default.
                examType.Value = "0";
                if (Request["examType"] != null && Request["examType"] != "")
                {
                    examType.Value = Request["examType"];
                }

                initDgItemList();
                dgItemList.DataBind();
            }
        }

        #region 从下一个页面跳转过来
        //协助方法
        protected string DataTypeToCn(string dataType)
        {
          
            return ItemObj.DataTypeToCn(dataType);
        }

        private System.Guid _id;

        //填充数据
        protected DataTable GetDatasource()
        {
            // An empty hdBusi gives Guid.Empty, so a bind before any type is chosen asks for the
            // items of the empty type. A non-empty value that is not a GUID makes the Guid
            // constructor throw FormatException.
            if (hdBusi.Value != "")
            {
                _id = new System.Guid(hdBusi.Value);
            }
            else
            {
                _id = Guid.Empty;
            }
            return BusiItem.GetItemByTypeId(_id);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid sd = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            sd.DataSource = GetDatasource();
            // The returned table must have an ID column, because it becomes the grid's data key.
            sd.DataKeyField = "ID";
        }
        #endregion

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so the Load, Click and GetDataSource
            // handlers are attached before those events can fire.
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbSearch.Click += new System.EventHandler(this.lbSearch_Click);
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            this.btn_next_1.Text = HRResource.GetResource("下一步", "009036039622");
        }

        private void lbSearch_Click(object sender, System.EventArgs e)
        {
            this.dgItemList.DataBind();
        }

        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // The session keys SelectedFields and ActualPeriodId carry hdBusi and hdPeriodId
            // across the transfer. Server.Transfer runs ActualDetailAdd2.aspx in the same request,
            // so the browser address still shows this page.
            base.Session["SelectedFields"] = this.hdBusi.Value;
            base.Session["ActualPeriodId"] = this.hdPeriodId.Value;
            Server.Transfer("ActualDetailAdd2.aspx");

        }
    }
}
