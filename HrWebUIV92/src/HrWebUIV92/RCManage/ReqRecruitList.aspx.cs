/*
 * Lists recruitment requisitions in a KDGrid, restricted to the current user's permission ranges
 * for a fixed table ID, and lets the user delete unsent ones. The Condition hidden field holds
 * "condition|sort", which the GetDataSource handler splits and passes to ReqRecruit.GetQueryList.
 * Page_Load runs the CheckDog test and binds on the first request. The query and delete buttons
 * rebind on postback.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;



namespace HrWebUIV92.RCManage
{
    public class ReqRecruitList : KDBasePage
    {
        #region Web控件
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.WebControls.DataGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
        protected System.Web.UI.WebControls.LinkButton LinkDelete;
        #endregion
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Set only during the first request's Page_Load. As a plain field it is null on every
        /// postback.
        /// </summary>
        protected  string con;
        #region KDGrid事件
        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            // An empty Condition becomes two empty strings. A non-empty value must contain '|',
            // because index 1 is read next. For example, "abc|Name" gives condition "abc" and sort
            // "Name".
            string[] conditionParts = this.Condition.Value.ToString() == "" ? "|".Split('|') : Condition.Value.Split('|');

            // Headers are set on each fetch, so every bind shows the localized text.
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("通知名称", "009039047615");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("公司或部门", "009039044726");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("开始时间", "009039044398");
            KDGrid1.Columns[4].HeaderText = HRResource.GetResource("结束时间", "009039044399");
            KDGrid1.Columns[5].HeaderText = HRResource.GetResource("状态", "009039044400");
            KDGrid1.DataSource = dgItemList_GetDatasource(conditionParts[0],conditionParts[1]);
            KDGrid1.DataKeyField = "ID";
        }
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ReqRecruitList));        
            MyBanner1.text = HRResource.GetResource("用工征集管理", "009039047632");
            if (!IsPostBack)
            {
                try
                {
                    // When the check throws, the user is sent to the error page and the grid is
                    // never bound.
                    SystemManager.LoginLib.CheckDog("zp");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }

                con = this.Request["condition"];
                // Maps the row attributes itemStatus, itemName and EndDate to the SendStatus, Name
                // and EndDate properties.
                this.KDGrid1.RequireGenerateAttributes.Add("itemStatus", "SendStatus");
                this.KDGrid1.RequireGenerateAttributes.Add("itemName", "Name");
                this.KDGrid1.RequireGenerateAttributes.Add("EndDate", "EndDate");
                this.KDGrid1.DataBind();

            }
        }
        protected System.Collections.ICollection dgItemList_GetDatasource(string condition, string sort)
        {
            // A condition value of "init" on the first request shows an empty grid. Postbacks
            // always query, since con is then null.
            if (con == "init")
            {
                return new System.Collections.ArrayList();
            }
            else
            {
                Guid tableid = new Guid("73a6f418-1121-4756-a04f-fbae8d854c4a");
                // LinkDelete_Click uses the same table ID, so deletion is limited to records this
                // list can show.
                string[] ranges = WebUtils.GetUserPermissionRanges(tableid);
                return ReqRecruit.GetQueryList(ranges, condition, sort);
            }
        }
        /// <summary>
        /// 取得一个可聘用申请的状态
        /// 如果“已发送”则取得“已发送”，否则取得“未发送”
        /// </summary>
        /// <param name="obj">需要判断状态的招聘申请</param>
        /// <returns>状态名称</returns>
        protected string GetStatusName(ReqRecruit obj)
        {
            string ret = HRResource.GetResource("未发送", "009039047633"); //"未发送";
            // Only SendStatus 1 reads as sent; every other value reads as unsent.
            if (obj.SendStatus == 1)
            {
                ret = HRResource.GetResource("已发送", "009039047634");//"已发送";
            }
            return ret;
        }
        /// <summary>
        /// 获取开始时间，用ShortDateString方式显示
        /// </summary>
        /// <param name="obj">需要获取信息的招聘申请</param>
        /// <returns>返回开始时间</returns>
        protected string GetStartDate(ReqRecruit obj)
        {
            string ret = "";
            ret = obj.StartDate.ToShortDateString();
            return ret;
        }
        protected string GetEndDate(ReqRecruit obj)
        {
            string ret = "";
            ret = obj.EndDate.ToShortDateString();
            return ret;
        }
        /// <summary>
        /// 获取公司或部门名称
        /// </summary>
        /// <param name="obj">需要获取信息的招聘申请</param>
        /// <returns>公司或部门名称</returns>
        protected string GetUnitName(ReqRecruit obj)
        {
            string ret = "";
            OrganizationalUnit unit;
            // The unit is loaded separately for each displayed requisition.
            unit = OrganizationalUnit.GetOrganizationalUnit(obj.UnitID);
            ret = unit.FullName;
            return ret;
        }
        /// <summary>
        /// 删除招聘申请
        /// </summary>
        private void LinkDelete_Click(object sender, EventArgs e)
        {
            ReqRecruit delete;
            try
            {
                // selectedids is a comma-separated GUID list. An empty or malformed entry throws
                // and stops the loop, leaving earlier deletions in place.
                string sids = this.Request.Params["selectedids"];
                string[] ids = sids.Split(',');
                // The permitted list is fetched once, with no condition and no sort, and then
                // checked for each ID.
                ICollection permitted = ReqRecruit.GetQueryList(WebUtils.GetUserPermissionRanges(new Guid("73a6f418-1121-4756-a04f-fbae8d854c4a")), "", "");
                foreach (string id in ids)
                {
                    delete = new ReqRecruit(new Guid(id));
                    if (delete != null)
                    {
                        // Only unsent requisitions inside the user's ranges are deleted; others
                        // are skipped without a message.
                        if (delete.SendStatus == 0 && ContainsRecord(permitted, new Guid(id)))
                        {
                            delete.Delete();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure shows a warning with the exception message, and the grid still
                // rebinds below.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), ex.Message));
            }
            this.KDGrid1.DataBind();
        }

        private static bool ContainsRecord(ICollection list, Guid id)
        {
            // A linear scan. Every item must be a ReqRecruit, or the cast throws.
            foreach (ReqRecruit item in list)
            {
                if (item.ID == id)
                {
                    return true;
                }
            }
            return false;
        }

        private void LbQuery_Click(object sender, System.EventArgs e)
        {

            // The new filter comes from the Condition hidden field, which KDGrid1_GetDataSource
            // reads during this bind.
            this.KDGrid1.DataBind();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.KDGrid1.GetDataSource += new EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.LinkDelete.Click += new System.EventHandler(this.LinkDelete_Click);
            this.lbQuery.Click += new System.EventHandler(this.LbQuery_Click);
        }
        #endregion
    }

}
