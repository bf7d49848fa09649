/*
 * Fills a set of localized strings for a workflow designer page. On each load it looks up every
 * text by a Chinese default and a numeric string, then stores it in a protected field. Protected
 * fields on a code-behind class are readable from the page's markup, which inherits from it. The
 * fields hold toolbar tooltips, two selection prompts, a dialog caption and short node and tool
 * labels.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base.Component;
using Kingdee.ERP.HRMS.Web.components;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.KDHRWebControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common.Utility;
using Kingdee.ERP.HRMS.BusinessFacade.HR;


namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// ResourcesForm 的摘要说明。
    /// </summary>
    public class ResourcesForm : Kingdee.HR.Base.KDBasePage
    {
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to Load before base.OnInit runs. If the call were
        /// dropped, no handler would be attached and every text field below would stay null.
        /// </summary>
        override protected void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// These six fields hold the longer tooltip texts for the pointer, blue arrow, red arrow,
        /// move, zoom-in and zoom-out tools.
        /// </summary>
        protected string Arrow;
        protected string BlueLine;
        protected string RedLine;
        protected string Move;
        protected string ZoomIn;
        protected string ZoomOut;
        /// <summary>
        /// Msg1 asks the user to pick a business type first, and Msg2 asks them to pick a document
        /// first. DlgTitle is the caption for these messages.
        /// </summary>
        protected string Msg1;
        protected string Msg2;
        protected string DlgTitle;
        /// <summary>
        /// These msg fields hold the short labels for node types and tools.
        /// </summary>
        protected string msgArror;
        protected string msgStartNode;
        protected string msgEndNode;
        protected string msgRouter;
        protected string msgManpower;
        protected string msgAuto;
        protected string msgSub;
        protected string msgLink;
        protected string msgModule;
        protected string msgMove;
        protected string msgZoomOut;
        protected string msgZoomIn;
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// There is no IsPostBack check, so every request repeats all the lookups. That is needed
        /// because plain fields live on the page instance and are not kept between requests.
        /// </summary>
        void Page_Load(object sender, System.EventArgs e)
        {
            // PrepareResources is called ahead of every GetResource lookup in this method.
            PrepareResources(typeof(ResourcesForm), true);
            Arrow =  HRResource.GetResource("可以选择、移动单据，布局流程", "009001024690");//指针)可以选择、移动单据，布局流程'
            BlueLine = HRResource.GetResource("指向一张单据，表示该单据无需其他单据进行完后就可开始", "009001024691");//蓝色箭头)指向一张单据，表示该单据无需其他单据进行完后就可开始'

            RedLine =HRResource.GetResource("连接两张单据，表示后一张单据在前一张单据进行完后才开始", "009001024692");//红色箭头)连接两张单据，表示后一张单据在前一张单据进行完后才开始'

            Move= HRResource.GetResource("移动当前流程图", "009001024693");//移动)移动当前流程图'

            ZoomIn = HRResource.GetResource("放大当前流程图", "009001024694");//放大)放大当前流程图'

            ZoomOut = HRResource.GetResource("缩小当前流程图", "009001024695");//缩小)缩小当前流程图'

            Msg1 = HRResource.GetResource("请先选择具体的业务类型！", "009001024696");//'请先选择具体的业务类型！'
            Msg2 = HRResource.GetResource("请先选择具体的单据！", "009001024697");//'请先选择具体的单据！'

            DlgTitle = HRResource.GetResource("信息提示", "009001024354");//信息提示
            msgStartNode = HRResource.GetResource("开始节点", "009001024699");
            
            msgEndNode = HRResource.GetResource("结束节点", "009001024700");
            
            msgRouter = HRResource.GetResource("空节点", "009001024709");

            msgArror = HRResource.GetResource("指针", "009001024698");
            
            msgManpower = HRResource.GetResource("人工型活动", "009001024701");
            
            msgAuto = HRResource.GetResource("自动应用", "009001024702");
           
            msgSub = HRResource.GetResource("子流程", "009001024703");
            
            msgLink = HRResource.GetResource("连接弧", "009001024704");
           
            msgModule = HRResource.GetResource("模块", "009001024705");
            
            msgMove = HRResource.GetResource("移动", "009001024706");
          
            // msgZoomOut gets the default 放大 (enlarge) and msgZoomIn gets 缩小 (shrink). This
            // pairing is the reverse of ZoomIn and ZoomOut above, so check it when matching labels
            // to buttons.
            msgZoomOut = HRResource.GetResource("放大", "009001024707");
            
            msgZoomIn = HRResource.GetResource("缩小", "009001024708");
        }
    }
}
