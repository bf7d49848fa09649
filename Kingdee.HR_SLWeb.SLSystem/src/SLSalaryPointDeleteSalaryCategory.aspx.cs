/*
 * Confirmation dialog for deleting a salary category. On every request, Page_Load reads CategoryID
 * and asks the SalaryItem business object whether that category still holds pay items. On the
 * first render it shows a refusal or a confirmation message, together with the node text. The
 * confirm button runs sure() inside RunInTransaction, and sure() deletes only when no pay items
 * exist. The button then writes script that sets m_dictReturn and closes the window, or registers
 * a warning that carries the exception message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade;

using Kingdee.ERP.Web.UI.WebControls;


namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// DeleteSalaryCategory 
    /// </summary>
    public partial class DeleteSalaryCategory : KDBasePage
    {
        protected string strCategoryID = "";

        protected KDErpButton imgHightLevel;
        protected System.Web.UI.WebControls.Literal ltTitle;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        
        /// <summary>
        /// Recomputed in every Page_Load, including the confirm postback. Load runs before the
        /// click handler, so sure() always sees a freshly checked value, not one kept from the
        /// first render.
        /// </summary>
        protected bool isExistPayItem = false;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(DeleteSalaryCategory));
            strCategoryID = Request["CategoryID"].ToString();

            SalaryItem slI = (SalaryItem)SLBF.Instance.GetTypeObject(typeof(SalaryItem));

            isExistPayItem = slI.isExistPayItemInSalaryCategory(strCategoryID);

            if (!IsPostBack)
            {  
                if (isExistPayItem)
                {
                    ltTitle.Text = HRResource.GetResource("该类别或子类别下有薪酬项目，不能删除！", "009024037162");
                }
                else
                {
                    ltTitle.Text = HRResource.GetResource("将删除该类别及其所有子类别！确定要删除该类别吗？", "009024037160");
                }
                // NodeText comes straight from the request. HTML-encoding it makes the Literal
                // show it as plain text instead of markup.
                ltDeleteItemInfo.Text = HttpUtility.HtmlEncode(Request["NodeText"].ToString());
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            // 
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            
            imgHightLevel.Text =HRResource.GetResource("高级&gt;&gt;", "009024037163");
            imgBtnSure.Text = HRResource.GetResource("确定", "009024037155");        
        }
        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            try
            {
                RunInTransaction irt = new RunInTransaction();
                RunInTransactionDelegate irtd = new RunInTransactionDelegate(sure);
                // sure() runs through the delegate inside the transaction wrapper. An exception
                // thrown by deleteSalaryCategory surfaces here and is handled by the catch block
                // below.
                irt.Run(irtd);

                // Reached only when the transaction did not throw. The Literal emits script that
                // reports success to the opener and closes the dialog.
                this.ltscript.Text = "m_dictReturn = true;window.close();";
            }
            catch (Exception ex)
            {
                // A fresh Guid key keeps this script block from colliding with any other
                // registered block.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009024037161"), ex.Message));
            }

        }

        private void sure()
        {
            // Deletes nothing when pay items exist or CategoryID is empty. In that case the click
            // handler still writes its closing script.
            if (!isExistPayItem && strCategoryID!=string.Empty)
            {   
                SalaryItem slI = (SalaryItem)SLBF.Instance.GetTypeObject(typeof(SalaryItem));
                slI.deleteSalaryCategory(strCategoryID);
            }
        
        }
    
    }
}
