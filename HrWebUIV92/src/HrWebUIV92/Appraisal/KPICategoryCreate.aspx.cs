/*
 * Creates a KPI category one level under an existing one, in a popup window. On first load,
 * Page_Load reads categoryId from the query string and prefills the code box with that category's
 * code plus a dot. It also keeps that prefix in ViewState. If the category already holds KPI
 * members, it queues a script that alerts and closes the window. lknSave_Click takes the text
 * before the last dot as the parent code and rejects duplicate codes, missing parents and parents
 * that already hold KPIs. It then inserts the category with a level equal to its number of
 * dot-separated segments, and reports every outcome to the browser only as JavaScript written into
 * ltscript.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// 创建下级绩效考核指标类型
	/// </summary>
    public class KPICategoryCreate : KDBasePage
	{
		/// <summary>
		/// Parent category id worked out from the code prefix during lknSave_Click; it is not kept
		/// in ViewState, so it only holds a value within that postback.
		/// </summary>
		private Guid _parentId;
		/// <summary>
		/// Depth of the new category, counted as the number of dot-separated segments in its code.
		/// </summary>
		private int _level;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.LinkButton lknSave;
        protected string IsRefresh // 是否刷新父窗体，并保留数据
        {
            
            // Kept in ViewState as text; reads "false" until a save with continue-add checked sets
            // it to "true".
            get
            {
                if (ViewState["IsRefresh"] != null)
                {
                    return ViewState["IsRefresh"].ToString();
                }
                return "false";
            }
            set { ViewState["IsRefresh"] = value; }
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(KPICategoryCreate));
            cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009036039699");
            // Cleared on every request so an alert or close script from an earlier response is not
            // rendered again.
            ltscript.Text = "";
            // Runs only on the first request, and only when categoryId is not the literal text
            // "null".
            if (!IsPostBack && Request.QueryString["categoryId"] != "null")
            {
                Guid categoryId = new Guid(Request.QueryString["categoryId"]);
                KPICategory kpiCategory = KPICategory.GetKPICategory(categoryId);
                // The alert and close script is only queued; the lines after this block still run
                // and prefill the code box.
                if (KPICategory.IsExistKPIMember(categoryId))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该类型下已经存在绩效指标，不能创建！", "009036042245") + "');window.close();";
                    
                }
                // The trailing dot starts a child code: for parent "01" the box shows "01." and
                // the user types on to get, say, "01.03".
                txtCode.Text = kpiCategory.Code + ".";
                // Prefix remembered so that continue-add can put it back into the code box after
                // each save.
                this.ViewState["Code"] = kpiCategory.Code + ".";
            }       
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
            this.lknSave.Click += new System.EventHandler(this.lknSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");

        }
        #endregion

        private void lknSave_Click(object sender, EventArgs e)
        {
            try
            {
                string categoryCode = txtCode.Text.Trim();
                // Position of the last dot: for "01.02.03" i is 5, and for "01" it is -1, which is
                // taken as a code with no parent segment.
                int i = categoryCode.LastIndexOf('.', categoryCode.Length - 1);
                // The duplicate check runs before the parent checks, so an existing code is
                // reported even when its parent is also invalid.
                if (KPICategory.IsExistKPICategory(categoryCode))
                {                                        
                    ltscript.Text="alert('" + HRResource.GetResource(" 该编码已经存在！", "009036041803") + "');";
                    return;
                }
                if (i != -1) //存在父类
                {
                    // Everything before the last dot: "01.02.03" gives "01.02".
                    string pCode = categoryCode.Substring(0, i);
                    if (!KPICategory.IsExistKPICategory(pCode))
                    {
                       
                       ltscript.Text="alert('" + HRResource.GetResource(" 该编码的上级指标类型不存在！", "009036041804") + "');";
                       return;
                    }
                    _parentId = KPICategory.GetKPICategoryId(pCode);
                    // A category that already holds KPIs may not also get subcategories, the same
                    // rule Page_Load applies to the category passed in.
                    DataTable kpiList = KPICategory.GetKPIList(_parentId);
                    if (kpiList != null && kpiList.Rows.Count > 0)
                    {
                        ltscript.Text="alert('" + HRResource.GetResource("该编码的上级指标类型下已经存在指标，不可以建立子类型！", "009036041807") + "');";
                        
                        return;
                    }                   
                }
                else
                {
                    // A code with no dot gets the all-zero Guid as its parent id.
                    _parentId = new Guid("00000000-0000-0000-0000-000000000000");
                }

                //层次
                string[] temp = categoryCode.Split('.');
                // Level equals the segment count: "01.02.03" gives 3 and "01" gives 1.
                _level = temp.Length;

                //创建对象并保存
                KPICategory kpiCategory = new KPICategory();
                // The code is read and trimmed again from txtCode rather than reusing
                // categoryCode; the fourth argument is always zero.
                kpiCategory.Insert(txtName.Text.Trim(), txtCode.Text.Trim(), txtComment.Text.Trim(), Convert.ToDecimal(0), _level,
                                   _parentId);
            }
            catch (Exception ex)
            {
                //异常
                string ErrMsg = Server.UrlEncode(HRResource.GetResource("新建绩效指标类型失败！", "009036042246"));
                // Both messages are URL-encoded and joined with "~" into the single ErrMsg query
                // value of the error page.
                string ex_Msg = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ex_Msg;
                Response.Redirect(url);
                return;
            }
            // With continue-add the window stays open, the fields reset, the parent prefix returns
            // and IsRefresh becomes "true"; otherwise the window closes.
            if (cbxContinueAdd.Checked)
            {
                //输入完成清空
                txtName.Text = "";
                if (this.ViewState["Code"] != null)
                {
                    txtCode.Text = this.ViewState["Code"].ToString();
                }
                else
                {
                    txtCode.Text = "";
                }                
                txtComment.Text = "";
                ltscript.Text="alert('" + HRResource.GetResource(" 保存成功！", "009036042247") + "');";
                IsRefresh = "true";
            }
            else
            {
                //关闭窗口
                Window_Close();
            }
        }

        private void Window_Close()
        {
            // Sets m_dictReturn to true before closing, while the refusal script in Page_Load
            // closes without setting it.
            ltscript.Text = "m_dictReturn=true;window.close();";

        }

	}
}
