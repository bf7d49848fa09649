/*
 * Runs a popup form that adds a new accessory category or renames an existing one. On first load
 * Page_Load reads Mode, CategoryID and ParentID from the query string. It keeps Mode in view state
 * and the two IDs in hidden fields. On postback imgBtnSure_Click uses those kept values to check
 * the name for duplicates and then create or update the category. After a save it writes script
 * that sets pageReturnValue and closes the window, unless continuous adding is ticked in Add mode.
 * Any exception redirects to the shared error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.BOS;
using Kingdee.HR.Base;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// AccessoryCategoryForm 的摘要说明。
	/// </summary>
	public class AccessoryCategoryForm : KDBasePage
	{
        #region 控件
        protected KDErpButton imgBtnCancel;
        protected Literal lterrmsg;
        protected Literal lbscript;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected KDErpButton imgBtnSure;
        protected TextBox categoryName;
        protected HtmlInputHidden hdCategoryID;
        protected HtmlInputHidden hdParentID;
        protected HtmlInputText SuccessMsg;
        protected CheckBox cbxContinue;
        #endregion 控件

        #region 属性
        /// <summary>
        /// 保存添加页面传过来的Mode属性
        /// </summary>
        private string Mode
        {
            // Kept in view state so the click handler can read the mode that Page_Load stored on
            // first load; it is null until that happens.
            get
            {
                return (string)this.ViewState["Mode"];
            }
            set
            {
                this.ViewState["Mode"] = value;
            }
        }
        #endregion 属性

        #region 事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Cleared on every request so an error from an earlier postback is not shown again.
            // The success text is hidden by default and only shown after a successful Add.
            lterrmsg.Text = "";
            SuccessMsg.Style.Add("display", "none");
            //准备资源
            PrepareResources(typeof(AccessoryCategoryForm));
            //验证控件
            if (!IsPostBack)
            {
                // The localized texts are set only on first load; the controls carry them across
                // postbacks in their own state.
                RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("类别名称不能为空", "009019030986");
                SuccessMsg.Value = HRResource.GetResource("保存成功！", "009019028271");
                cbxContinue.Text = HRResource.GetResource("连续添加", "009019027590");
            }
            //处理弹出来的窗口
            if (!IsPostBack)
            {
                // Mode is required. Only "Add" and "Edit" get any handling; any other value leaves
                // the form blank.
                WebUtils.AssertExist(Request["Mode"], HRResource.GetResource("参数Mode不能为空!", "009019030987"));
                hdCategoryID.Value = Request["CategoryID"];
                hdParentID.Value = Request["ParentID"];
                Mode = Request["Mode"];
                // Add loads nothing: the name box starts empty, and the ParentID kept in the
                // hidden field is used when saving.
                if (Request["Mode"] == "Add")   //添加
                {
                    return;
                }
                else if (Request["Mode"] == "Edit") //修改
                {
                    WebUtils.AssertExist(Request["CategoryID"], HRResource.GetResource("参数CategoryID不能为空!", "009019030988"));
                    // CategoryID must parse as a Guid; a malformed value throws here, before any
                    // name is shown.
                    AccessoryCategory ac = AccessoryCategory.GetInstance(new Guid(Request["CategoryID"]));
                    categoryName.Text = ac.Name;
                    //修改页面不需要连续添加
                    cbxContinue.Visible = false;
                }
            }

        }
        #endregion 事件

        #region 按钮事件

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            try
            {                
                //添加文件类别
                WebUtils.AssertExist(Mode, HRResource.GetResource("参数Mode不能为空!", "009019030987"));
                // The duplicate check uses the trimmed name, so " A " and "A" count as the same
                // name.
                if (Mode == "Add")
                {
                    if (AccessoryCategory.Exists(categoryName.Text.Trim()))
                    {
                        lterrmsg.Text = HRResource.GetResource("文件类别名称已经存在，请重新录入！", "009019030990");
                        return;
                    }
                    AccessoryCategory.Create(categoryName.Text.Trim(), hdParentID.Value);
                    // Clearing the name and showing the success text lets the user type the next
                    // category while the popup stays open.
                    categoryName.Text= "";
                    SuccessMsg.Style.Remove("display");
                    SuccessMsg.Style.Add("display", "stock");
                    // Unticked returns true to the opener and closes the window; ticked returns
                    // true but keeps the window open for another entry.
                    if (!cbxContinue.Checked)
                    {
                        lbscript.Text = "pageReturnValue=true;window.close()";
                    }
                    else
                    {
                        lbscript.Text = "pageReturnValue=true;";
                    }
                }
                else if (Request["Mode"] == "Edit")//修改文件类别
                {
                    // The duplicate check runs only when the name has changed, so saving an
                    // unchanged name is not reported as its own duplicate. This comparison uses
                    // the untrimmed text.
                    if (AccessoryCategory.GetInstance(new Guid(Request["CategoryID"])).Name != categoryName.Text)
                    {
                        if (AccessoryCategory.Exists(categoryName.Text.Trim()))
                        {
                            lterrmsg.Text = HRResource.GetResource("文件类别名称已经存在，请重新录入！", "009019030990");
                            return;
                        }
                    }
                    WebUtils.AssertExist(hdCategoryID.Value, HRResource.GetResource("参数CategoryID不能为空!", "009019030988"));
                    AccessoryCategory.Update(new Guid(hdCategoryID.Value), categoryName.Text.Trim());
                    lbscript.Text = "pageReturnValue=true;window.close();";
                }
            }
            catch (Exception ex)
            {
                // The localized summary is URL-encoded and the exception message is joined after a
                // "~" separator in the error page's ErrMsg parameter.
                string ErrMsg = Server.UrlEncode(HRResource.GetResource("添加文件类别有误！", "009019030991"));
                string Msg = ex.Message;
                string fullMsg = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + Msg;
                Response.Redirect(fullMsg);
            }
        }

        #endregion 按钮事件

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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion
    }
}
