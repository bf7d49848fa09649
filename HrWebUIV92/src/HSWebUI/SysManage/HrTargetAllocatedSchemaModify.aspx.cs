/*
 * Edit dialog for one target category. On first load it reads the category id from the request and
 * keeps it in view state through Category_ID. It then builds a TargetCategory from that id and
 * fills the name and serial code boxes from it. When OK is clicked, the same id rebuilds the
 * category, the trimmed box values are written back and saved, and script is emitted that sets the
 * return value and closes the window. Postbacks depend on the first load having stored the id;
 * without it Guid.Empty is used.
 */
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.Common;

namespace HSWebUI.SysManage 
{
	/// <summary>
	///		HrTargetAllocatedSchemaModify 的摘要说明。
	/// </summary>
    public class HrTargetAllocatedSchemaModify : Kingdee.HR.Base.KDBasePage
    {
        #region Web 窗体设计器生成的代码
        //控件
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtSchemaName;
        protected System.Web.UI.WebControls.TextBox txtSchemaSortNum;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCategorySerialNumber;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCategoryName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        protected System.Web.UI.WebControls.Literal ltscript;

        #endregion
        /// <summary>
        /// 类别ID，用于保存状态
        /// </summary>
        public Guid Category_ID
        {
            // Returns Guid.Empty when nothing was stored, for example when the page was opened
            // without a Category_ID parameter. A stored value is read back through its string
            // form.
            get
            {
                if (this.ViewState["Category_ID"] != null)
                    return new Guid(this.ViewState["Category_ID"].ToString());

                return Guid.Empty;
            }
            set
            {
                this.ViewState["Category_ID"] = value;
            }
        }

        /// <summary>
        /// 页加载
        /// </summary>
        /// <param name="sender">发送方</param>
        /// <param name="e">事件参数</param> 
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HrTargetAllocatedSchemaModify));

            // Only the first request loads from the store. On postback the boxes keep the user's
            // edits, which imgBtnOk_Click then reads.
            if (!IsPostBack)
            {
                //从参数获取要编辑的类别ID
                if (Request["Category_ID"] != null && Request["Category_ID"] != string.Empty)
                {
                    //类别ID
                    this.Category_ID = new Guid(this.Request["Category_ID"]);

                    

                    // A malformed Category_ID has already thrown in the Guid constructor above, so
                    // this line only sees a parsed id.
                    TargetCategory MyCategory = new TargetCategory(Category_ID);

                    //类别名称,序列码
                    txtSchemaName.Text = MyCategory.CategoryName;
                    txtSchemaSortNum.Text = MyCategory.SerialCode;
                    // Both validator texts are set only when an id was passed on first load.
                    RequiredFieldValidator1.Text  = HRResource.GetResource("必填项", "009019028100");
                    RequiredFieldValidator2.Text  = HRResource.GetResource("必填项", "009019028100");

                }
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender">发送方</param>
        /// <param name="e">事件参数</param> 
        private void Submit_Click(object sender, System.EventArgs e)
        {
            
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
            this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnOk.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion

        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the category from the view-state id, so the save applies to the category
            // loaded on the first request.
            TargetCategory MyCategory = new TargetCategory(this.Category_ID);

            //类别名称,序列码
            MyCategory.CategoryName = txtSchemaName.Text .Trim (); 
            // Trim keeps leading and trailing spaces out of both stored values.
            MyCategory.SerialCode = txtSchemaSortNum.Text .Trim ();
            MyCategory.Save();
            // The literal's script runs in the browser after the postback. PageReturnValue=true
            // tells the caller the save happened, and then the dialog closes.
            this.ltscript.Text = "PageReturnValue=true;window.close();";
        }
    }
}
