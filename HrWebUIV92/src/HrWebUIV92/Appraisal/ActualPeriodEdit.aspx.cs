/*
 * Dialog page for adding or editing an actual appraisal period, a named date range. Page_Load
 * decides the mode from the mode query value and, on the first request, fills the name and the two
 * hidden date fields. The confirm handler validates the input, then updates or inserts through
 * ActualPeriod. Results go back to the browser as script written into ltscript: an alert on
 * failure, or setting pageReturnValue and closing the window on success.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 期间编辑窗口
    /// </summary>
    public class ActualPeriodEdit : KDBasePage
    {
        /// <summary>
        /// Recomputed on every request in Page_Load, which runs before the confirm click handler,
        /// since plain fields are not kept between postbacks.
        /// </summary>
        bool _isEdit = false; //是编辑窗口还是添加窗口，默认为添加窗口
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdValidFrom;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdValidTo;
        protected System.Web.UI.WebControls.Literal ltscript;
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
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ActualPeriodEdit));
            // Cleared on each request so that an alert from an earlier postback is not rendered
            // again.
            ltscript.Text = "";
            if ((Request["mode"] != null) && (Request["mode"] != string.Empty))
            {
                // Only the exact value "edit" switches to edit mode; any other value means add.
                if (Request["mode"] == "edit")
                {
                    _isEdit = true;
                }
            }
            if (!IsPostBack)
            {
                // examType must be in the query string on the first load; it is kept in view state
                // for the click handler.
                this.ViewState["examType"] = Request.QueryString["examType"].ToString();
                if (_isEdit)//编辑
                {
                    Guid gPeriodId = new Guid(Request["id"]);/*获得编辑期间的 Guid型id*/
                    ActualPeriod period = ActualPeriod.GetActualPeriod(gPeriodId);
                    txtName.Text = period.Name;
                    // Dates are written as short date strings and parsed back in imgBtnSure_Click,
                    // so both sides depend on the server's current culture.
                    hdValidFrom.Value = period.ValidFrom.ToShortDateString();
                    hdValidTo.Value = period.ValidTo.ToShortDateString();
                }
                else //新建期间
                {
                    // A new period starts with both dates set to today, which fails the
                    // start-before-end check until one of them is changed.
                    hdValidFrom.Value = DateTime.Now.ToShortDateString();
                    hdValidTo.Value = DateTime.Now.ToShortDateString();
                }

            }
        }

        /// <summary>
        /// 确定执行添加或编辑指定期间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            int examType = Convert.ToInt32(this.ViewState["examType"].ToString());
            //进行验证：名称是否为空；名称是否已经存在；开始时间是否为空； * 
            //截止时间是否为空；开始时间是否比截止时间晚；
            if (txtName.Text == null || txtName.Text == string.Empty)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 请录入期间名称！", "009036040925") + "');theForm.txtName.focus();";
                return;
            }
            // In add mode any existing name is rejected; edit mode checks for duplicates further
            // down, and only when the name changed.
            if (!_isEdit && ActualPeriod.IsExist(txtName.Text))
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 期间名称已经存在，请修改名称！ ", "009036040929") + "');theForm.txtName.focus();";
                return;
            }
            if (hdValidFrom.Value == "" || hdValidFrom.Value == null)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 期间开始日期不能为空！ ", "009036040926") + "')";
                return;
            }
            if (hdValidTo.Value == "" || hdValidTo.Value == null)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 期间截止日期不能为空！ ", "009036040927") + "')";
                return;
            }

            DateTime validFrom = DateTime.Parse(hdValidFrom.Value);
            DateTime validTo = DateTime.Parse(hdValidTo.Value);
            // Equal dates are rejected as well: for the same start and end day Compare returns 0,
            // so the start must be strictly earlier.
            if (DateTime.Compare(validFrom, validTo) >= 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 期间开始日期应该小于期间截止日期 ", "009036040928") + "')";
                return;
            }
            if (_isEdit)//编辑
            {
                Guid gPeriodId = new Guid(Request["id"]);/*获得编辑期间的 Guid型id*/
                ActualPeriod period = ActualPeriod.GetActualPeriod(gPeriodId);
                // Keeping the period's own name skips the duplicate check, so an unchanged name
                // never collides with itself.
                if (period.Name != txtName.Text)
                {
                    //判断修改后的期间名称是否与已经存在的期间名称重复
                    if (ActualPeriod.IsExist(txtName.Text))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 期间名称已经存在，请修改名称！ ", "009036040929") + "');theForm.txtName.focus();";
                        return;
                    }
                }
                try
                {
                    // Any exception from Update is caught and shown as a generic failure alert,
                    // and the dialog stays open.
                    period.Update(txtName.Text, validFrom, validTo);
                }
                catch
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 修改期间失败，请重试一遍！ ", "009036040930") + "')";
                    return;
                }
            }
            else//新建
            {
                try
                {
                    ActualPeriod.Insert(txtName.Text, validFrom, validTo);
                }
                catch
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 新建期间失败，请重试一遍！ ", "009036040931") + "')";
                    return;
                }
            }
            // Reached only after a successful save; it sets pageReturnValue to true before closing
            // the window.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }
        #endregion
    }
}
