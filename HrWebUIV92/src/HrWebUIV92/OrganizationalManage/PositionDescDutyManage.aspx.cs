/*
 * Lists the duties in a position's description and lets the user show another position's duties
 * instead, as the source for a copy. The page's own position comes from the PositionID query value
 * and is kept in ViewState, while the other position's id arrives in the hidden field hdOwnerId.
 * lbRefresh_Click switches DataSourceType to "position" when that id differs from the page's own;
 * when they match, it sets flag to bind an empty list and shows an alert. GetDatasource, reached
 * through the grid's GetDataSource event, uses DataSourceType and hdOwnerId to decide whose duties
 * are shown.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.OrganizationalManage
{
	public class PositionDescDutyManage : KDBasePage
	{
        protected DropDownList PositionList;
        protected KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
        protected System.Web.UI.WebControls.RadioButton SelectByPos;
        protected System.Web.UI.WebControls.RadioButton SelectByFree;
        protected System.Web.UI.HtmlControls.HtmlInputText txtOwner;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOwnerId;
        protected System.Web.UI.WebControls.Literal ltTitle;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnNewCopy;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;

        /// <summary>
        /// Stored in ViewState so a switch to "position" survives later postbacks; it reads as
        /// "normal" when never set, which makes GetDatasource use the page's own position.
        /// </summary>
        protected string DataSourceType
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
            set 
            {
                ViewState["DataSourceType"] = value;
            }
        }

        protected Literal ltscript;
        /// <summary>
        /// Per-request switch that starts false on every request; when true, the grid binds an
        /// empty duty collection.
        /// </summary>
        protected bool  flag = false;

        protected Guid PositionID;

        /// <summary>
        /// Unboxes the ViewState value directly, so reading it before Page_Load has stored it
        /// throws; Page_Load sets it on every request.
        /// </summary>
        protected Guid m_PositionID
        {
            get
            {
                return (Guid)ViewState["PositionID"];
            }
            set
            {
                ViewState["PositionID"] = value;
            }
        }
        #region 权限区域
        /// <summary>
        /// Comma-separated permission range codes, for example ranges ["A", "B"] become "A,B"; an
        /// empty string when the user has none.
        /// </summary>
        protected string RangesCode 
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return String.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        #endregion

        public PositionDescDutyManage()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        #region 页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PositionDescDutyManage));

            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("职责编号", "009019030400");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职责说明", "009019030402");

            // The PositionID query value is required on every request, postbacks included; without
            // it the page throws ArgumentNullException.
            if (Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != String.Empty)
            {
                m_PositionID = new Guid(Request.QueryString["PositionID"]);
            }
            else
            {
                throw new ArgumentNullException(HRResource.GetResource("PositionID 参数不应该为空!", "009019030418"));
            }

          
            if (!Page.IsPostBack)
            {
                #region 计算权限
                // Ranges are computed once on first load and carried across postbacks in ViewState
                // through RangesCode.
                Guid workflowDefId = new Guid("CE990C5C-0939-4C44-9942-1BC7BFBC6F70");
                string[] Ranges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(workflowDefId);
                if (Ranges.Length > 0)
                {
                    string ranges = String.Empty;
                    foreach (string code in Ranges)
                    {
                        // A comma goes only between codes, so a single code yields no comma.
                        if (ranges != String.Empty)
                        {
                            ranges += ",";
                        }
                        ranges += code;
                    }
                    RangesCode = ranges;
                }
                else
                {
                    RangesCode = "";
                }
                #endregion

                this.dgItemList.DataBind();
            }
            
        }

        protected System.Collections.ICollection  GetDatasource()
        {
            string type = this.DataSourceType;
            Position position;
            // The other position is used only after a refresh has set DataSourceType and while
            // hdOwnerId holds a value; otherwise the code falls through to the page's own
            // position.
            if (type == "position" && this.hdOwnerId.Value != null && this.hdOwnerId.Value != String.Empty)
            {
                try
                {
                    position = new Position(new Guid(this.hdOwnerId.Value));
                    return position.Description.Duties;
                }
                catch
                {
                    // Any failure, such as a malformed id in the hidden field, yields an empty
                    // collection instead of an exception.
                    return new PositionDescDutyCollection();
                }
            }
            try
            {
                Position pos = new Position(m_PositionID);
                return pos.Description.Duties;
            }
            catch
            {
                return new PositionDescDutyCollection();
            }
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            // flag is set only by lbRefresh_Click when the chosen position is the page's own, so
            // in that case the grid shows no duties.
            if (!flag)
            {
                grid.DataSource = GetDatasource();
            }
            else
            {
                grid.DataSource = new PositionDescDutyCollection();
            }
            // Rows are keyed by each duty's ID property.
            grid.DataKeyField = "ID";
        }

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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnNewCopy.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增复制", "009019030420");
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
        }
        #endregion


        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            // The string compare matches only when the hidden field holds the id in the lowercase
            // hyphenated form that Guid.ToString() produces.
            if (m_PositionID.ToString() != this.hdOwnerId.Value.Trim() )
            {
                this.ltscript.Text = "";
                DataSourceType = "position";
                this.dgItemList.DataBind();
            }
            else
            {
                this.flag = true;
                this.dgItemList.DataBind();
                // The grid is bound before the alert text is set; the script also clears the owner
                // text box and the hidden id in the browser, so a different position must be
                // chosen.
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 不能在相同的职位上复制职责！", "009019030419") + "');PositionDescDutyManage.txtOwner.value='';PositionDescDutyManage.hdOwnerId.value='';";
            }
        }
	}
}
