/*
 * Lists the extra requirements attached to one position's description. The PositionID query
 * parameter is parsed on every request into a plain field, because the grid's GetDataSource
 * handler loads the position again each time it binds. A copy of the id goes into a hidden input.
 * The first request also builds a title containing the position name and binds the grid.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PositionDescExtraReqManage 的摘要说明。
    /// </summary>
    public class PositionDescExtraReqManage : KDBasePage
    {
        protected System.Web.UI.WebControls.DropDownList PositionList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
        protected System.Web.UI.WebControls.RadioButton SelectByPos;
        protected System.Web.UI.WebControls.RadioButton SelectByFree;
        protected System.Web.UI.HtmlControls.HtmlInputText txtOwner;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOwnerId;
        protected System.Web.UI.WebControls.ImageButton Img_OK;
        protected System.Web.UI.WebControls.Literal ltTitle;
        /// <summary>
        /// A plain field, not ViewState, so it holds a value only after Page_Load has parsed the
        /// query string in the current request.
        /// </summary>
        protected System.Guid PositionID;

        /// <summary>
        /// Falls back to "normal" when nothing has been stored in ViewState.
        /// </summary>
        private string DataSourceType
        {
            get
            {
                if (ViewState["DataSourceType"] == null)
                {
                    return "normal";
                }
                else
                {
                    return (string)ViewState["DataSourceType"];
                }
            }
            set { ViewState["DataSourceType"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            base.PrepareResources(typeof(PositionDescExtraReqManage));
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("任职要求", "009019030182");
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("任职要求说明", "009019030448");

            // Parsed before the IsPostBack check because postbacks need the id too; a malformed
            // value throws FormatException.
            if (Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != string.Empty)
            {
                PositionID = new Guid(this.Request.QueryString["PositionID"]);
                hdPositionID.Value = this.Request.QueryString["PositionID"];
            }
            else
            {
                // A missing or empty PositionID stops every request, postbacks included.
                throw new System.ArgumentNullException("PositionID Parameter should not be empty!");
            }

            if (!IsPostBack)
            {
                // The position name is wrapped in bold tags between two localized text fragments.
                // This position object is loaded separately from the one GetDatasource uses.
                this.ltTitle.Text = HRResource.GetResource("职位", "009019030449") + " <b>" + new Position(new Guid(Request["PositionID"])).Name + " </b> " + HRResource.GetResource("的任职要求管理", "009019030450");
                dgItemList.DataBind();
            }
        }

        protected System.Collections.ICollection GetDatasource()
        {
            // Loads a new Position from PositionID on each call and hands its description's
            // ExtraReqs collection straight to the grid as rows.
            return new Position(PositionID).Description.ExtraReqs;
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid dgItemList = (KDGrid)sender;
            dgItemList.DataSource = GetDatasource();
            // Row keys come from each item's ID property.
            dgItemList.DataKeyField = "ID";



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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
