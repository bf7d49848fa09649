/*
 * An ASP.NET dialog page that requires a defaultType query value, keeps it in a field and in view
 * state, and closes the browser window when the confirm button is clicked. InitializeComponent
 * wires the confirm click and Page_Load handlers and sets the localized button captions. OnInit
 * runs it before the base init, so the Load handler is attached before loading begins.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.EmployeeRelationSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;

using HRMSUIV92.UserControls;




namespace HrWebUIV92.OrganizationalManage
{
    public class PositionTitleChange : KDBasePage
    {
        protected KDErpButton imgCancel;
        protected KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        protected string m_defaultType;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PositionTitleChange));
            #region  页面初始化

            // A missing or empty defaultType throws and aborts the request, so the page has no
            // fallback value.
            if (Request.QueryString["defaultType"] != null && Request.QueryString["defaultType"] != "")
            {
                m_defaultType = Request.QueryString["defaultType"];
            }
            else
            {
                throw new Exception(HRResource.GetResource("defaultType 为空！", "009019030799"));
            }



            #endregion 页面初始化
            if (!Page.IsPostBack)
            {
                #region  页面初始化查询区和输入区

                // Written only on the first request; postbacks still refill m_defaultType from the
                // query string above.
                ViewState["defaultType"] = m_defaultType;

                #endregion
            }

        }

        #region 按钮事件
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
             window_close();
        }


        #endregion
        private void window_close()
        {
          // The literal emits raw script that sets m_dictReturn to true and then closes the window
          // once the postback response renders.
          ltscript.Text = "m_dictReturn = true;window.close();";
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
            
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgCancel.Text =  HRResource.GetResource("取消", "009019027595");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

    }


}
