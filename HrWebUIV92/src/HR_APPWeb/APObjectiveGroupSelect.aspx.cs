/*
 * Shows one unpaged grid of objective groups and turns each row's default flag into a localized
 * label. On the first request only, Page_Load sets the column captions, registers the attribute
 * and field pairs, sets the ID key and binds. The grid gets its rows through
 * dgGroupList_GetDataSource, which passes the hdSelectedIDs hidden value to the group query.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.JobLevelSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace HR_APPWeb
{
    public partial class APObjectiveGroupSelect : KDBasePage
    {
        protected KDGrid dgGroupList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSchemeID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIDs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdReplace;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
        protected string pramdisplayField;


        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(APObjectiveGroupSelect));

            if (!IsPostBack)
            {
                // LogStart returns an id that LogEnd needs. The two calls bracket only the
                // first-load setup, so postbacks write no log entry here.
                int logid = SystemManager.K3Log.LogStart(this);
                //初始化控件名称
                dgGroupList.Columns[1].HeaderText = HRResource.GetResource("评价对象分组名称", "009036040972");
                dgGroupList.Columns[2].HeaderText = HRResource.GetResource("分组备注说明", "009036040974");
                dgGroupList.Columns[3].HeaderText = HRResource.GetResource("评价分组类型", "009036040973");
                // Each call registers a pair with the grid: GroupName with the Name field, and
                // IsDefault with the DefaultFlag field.
                dgGroupList.RegisteRequireGenerateAttribute("GroupName", "Name");
                dgGroupList.RegisteRequireGenerateAttribute("IsDefault", "DefaultFlag");
                dgGroupList.DataKeyField = "ID";
                dgGroupList.DataBind();
                SystemManager.K3Log.LogEnd(logid, 0);
            }
        }

        private void dgGroupList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            // Paging and both footers are turned off, so every group the query returns appears in
            // one list.
            grid.AllowPaging = false;
            grid.ShowFooter = false;
            grid.ShowKDGridFooter = false;
            // The hidden field's current value is passed unchanged each time the grid asks for
            // data.
            grid.DataSource = PeriodKPICategoryGroup.GetGroupListInArray(hdSelectedIDs.Value);

        }

        protected string GetDefaultString(int defaultFlag)
        {
            // Only the DefaultGroup value gets the default-group label. Every other flag,
            // including values outside the enum, gets the job-level group label.
            if (defaultFlag == (int)DefaultFlagEnum.DefaultGroup)
            {
                return HRResource.GetResource("默认分组", "009036040970");//默认分组
            }
            else
            {
                return HRResource.GetResource("职位级评价分组", "009036040969");//职位级评价分组
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first, so the GetDataSource and Load handlers and the
            // button captions are in place before base initialization continues.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgGroupList.GetDataSource += new System.EventHandler(this.dgGroupList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            cancel.Text = HRResource.GetResource("取消", "009036040612");
            imgsure.Text = HRResource.GetResource("确定", "009036040611");
        }
        #endregion

    }
}
