/*
 * Lists recruitment channels in a grid, with query and delete actions. Every rebind raises
 * kdGrid_GetDataSource, which sets the column headers and gets its rows from GetDatasource.
 * GetDatasource reads the hidden filter field, and an "initial" condition gives an empty grid.
 * Page_Load does a license check and the first bind only on the first request; the two buttons
 * rebind on postback.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// RecruitChannelList 的摘要说明。
    /// </summary>
    public class RecruitChannelList : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden filter;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectIds;
        protected string Condition;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #region kdGrid_GetDataSource & Page_Load
        /// <summary>
        /// Runs whenever the grid binds. Headers are set for columns 1 to 6 only, and column 0 is
        /// left as it is. Keying rows by "ID" is what lets the client-side selection in selectIds
        /// refer to channel records.
        /// </summary>
        private void kdGrid_GetDataSource(object sender, System.EventArgs e)
        {
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("机构名称", "009039047277");
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("渠道类型", "009039045495");
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("适用方式", "009039047279");
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("联系方式", "009039047281");
            kdGrid.Columns[5].HeaderText = HRResource.GetResource("所在省", "009039047278");
            kdGrid.Columns[6].HeaderText = HRResource.GetResource("所在市", "009039047280");
            kdGrid.DataSource = this.GetDatasource();
            kdGrid.DataKeyField = "ID";
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(RecruitChannelList));
            MyBanner1.text = HRResource.GetResource("招聘渠道管理", "009039047289");
            if (!IsPostBack)
            {
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("zp");
                }
                catch (Exception ext)
                {
                    RedirectErrorPage(this, ext);
                    return;
                }
                // This field is set only on the first request. It is not carried across postbacks,
                // so on later requests it is null and GetDatasource goes on to the filter path.
                this.Condition = Request["Condition"];
                kdGrid.DataBind();
            }
        }
        protected System.Collections.ICollection GetDatasource()
        {
            // With "initial", the first view shows an empty list, so nothing is fetched until the
            // user queries.
            if (this.Condition == "initial")
            {
                return new System.Collections.ArrayList();
            }
            string s = this.filter.Value;
            // An empty filter fetches everything. Otherwise the value must hold two parts around a
            // '|', so "a|b" calls GetList("a", "b").
            if (s == "")
            {
                return RecruitChannel.GetList("", "");
            }
            else
            {
                string[] conditions = s.Split('|');
                return RecruitChannel.GetList(conditions[0], conditions[1]);
            }
        }
        #endregion
        #region  lbQuery_Click & lbDelete_Click
        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            kdGrid.DataBind();
        }

        /// <summary>
        /// The selectIds value goes to Deletes unchanged. A false result shows an alert, and an
        /// exception shows its message and stack trace. The grid is rebound in every case so the
        /// list reflects what was actually removed.
        /// </summary>
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!RecruitChannel.Deletes(selectIds.Value))
                {

                    Response.Write("<script language=\"javascript\">alert('" + HRResource.GetResource("要删除的招聘渠道部分（或全部）被引用，删除失败！", "009039047295") + "');</script>");
                }
            }
            catch (Exception exp)
            {
                // A fresh Guid key means each script block registered in a request gets its own
                // entry.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", "", exp.Message, exp.StackTrace));
            }
            kdGrid.DataBind();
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
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.kdGrid.GetDataSource+=new EventHandler(kdGrid_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
