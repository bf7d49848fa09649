/*
 * Confirms and deletes one KPI category chosen by the categoryId request parameter. On first load
 * the id is kept in view state and the category name is HTML-encoded into the page. On the confirm
 * click, four reference checks run in order: child categories, member KPIs, period references and
 * objective references. The first check that finds a match redirects to the shared error page with
 * a message pair joined by "~". Only when all checks pass is KPICategory.Delete called; if it
 * throws, the page also redirects, and on success it emits script that sets m_dictReturn and
 * closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 删除指标类型
    /// </summary>
    public class KPICategoryDrop : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Literal ltDeleteItemInfo;
        protected Literal ltscript;

        #region property
        /// <summary>
        /// Kept in view state so the id survives the confirm button's postback. If no id was
        /// stored, because the page was opened without categoryId, the getter calls ToString on
        /// null and throws.
        /// </summary>
        protected Guid KPICategoryID
        {
            get
            {
                return new Guid(this.ViewState["KPICategoryID"].ToString());
            }
            set
            {
                this.ViewState["KPICategoryID"] = value;
            }
        }
        #endregion 
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(KPICategoryDrop));
            if (!IsPostBack)
            {
                // A missing or empty categoryId leaves the page without a name and stores no id.
                if (Request.Params["categoryId"] == null || Request.Params["categoryId"] == "")
                { 
                    return;
                }
                this.KPICategoryID = new Guid(Request.Params["categoryId"]);

                KPICategory item = KPICategory.GetKPICategory(KPICategoryID);
                // Encoded because the Literal writes its text into the page as raw markup.
                ltDeleteItemInfo.Text = Server.HtmlEncode(item.Name);
            }      
            
        }
        #region 自动生成代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);            
        }        
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");        
        }
        
        #endregion

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            // The checks stop at the first hit, so each click reports only one blocking reason;
            // the redirect plus return keeps the later checks from running.
            if(KPICategory.IsExistChildCategory(KPICategoryID))
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg="
                    +Server.HtmlEncode(HRResource.GetResource("请先删除该绩效指标类型下的子类型！", "009036042260"))+"~"
                    +Server.HtmlDecode(HRResource.GetResource("请先删除该绩效指标类型下的子类型，再删除该绩效指标类型！", "009036042261")));
                return;
            }

            if(KPICategory.IsExistKPIMember(KPICategoryID))
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg="
                    +Server.HtmlEncode(HRResource.GetResource("请先删除该绩效指标类型下的绩效指标！", "009036042262"))+"~"
                    +Server.HtmlDecode(HRResource.GetResource("请先删除该绩效指标类型下的绩效指标，再删除该绩效指标类型！", "009036042263")));
                return;
            }
            if (KPICategory.IsExistPeriodRef(KPICategoryID))
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg="
                    + Server.HtmlEncode(HRResource.GetResource("请该绩效指标类型已经在考核周期中引用，不能删除！", "009036042264")) + "~"
                    + Server.HtmlDecode(HRResource.GetResource("请在考核周期中删除该绩效指标类型引用，再删除该绩效指标类型！", "009036042265")));
                return;
            }

            if (KPICategory.IsExistObjectiveRef(KPICategoryID))
            {
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg="
                    + Server.HtmlEncode(HRResource.GetResource("请该绩效指标类型已经在我的目标中引用，不能删除！", "009036042266")) + "~"
                    + Server.HtmlDecode(HRResource.GetResource("请在我的目标中删除该绩效指标类型引用，再删除该绩效指标类型！", "009036042267")));
                return;
            }
            try
            {
                KPICategory.Delete(KPICategoryID);
            }
            catch (Exception ex)
            {
                // Unlike the check messages, both parts here are URL-encoded, including the
                // exception text.
                string err = Server.UrlEncode(HRResource.GetResource("绩效指标类型删除失败！", "009036042268"));
                string info = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + err + "~" + info;
                Response.Redirect(url);
                return;
            }
            // Reached only when Delete did not throw; the script lets the opening window read
            // m_dictReturn as true.
            WindowClose();
        }

        private void WindowClose()
        {
            this.ltscript.Text = "m_dictReturn =true; window.close();";
        }
    }
}
