/*
 * Creates or edits an appraisal period in a dialog window, choosing the mode by whether the
 * periodID query value is present. The first load fills the interval list and, when editing,
 * copies the stored period into the controls; a period that is already referenced keeps only its
 * code editable. Clicking lknSave runs SavePeriod inside an EnterpriseServices transaction.
 * SavePeriod rebuilds the dates from hidden fields, refuses a start/end pair that another period
 * already uses, saves, and writes the close script. Exceptions are shown as a warning block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using System.Web.Util;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.Appraisal
{
    public class GatherPeriodAdd : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_save;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected System.Web.UI.WebControls.LinkButton lknSave;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtSequence;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label lblMsg;
        protected System.Web.UI.WebControls.DropDownList ddlInterval;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.WebControls.Literal ltscript;

        #region Load
        /// <summary>
        /// page load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(GatherPeriodAdd));

            btn_save.Text = HRResource.GetResource("确定", "009036039732");
            btn_cancel.Text = HRResource.GetResource("取消", "009036039579");

            if (!this.IsPostBack)
            {
                //考核周期类型
                this.BindDDLInterval();

                // The same query value is read again in SavePeriod, so the edit/create decision
                // holds across the postback without ViewState.
                string PeriodID = Request.QueryString["periodID"];

                //加载考核周期
                if (PeriodID == null || PeriodID == "")
                {
                    lblTitle.Text = HRResource.GetResource("新建考核周期", "009036042163");
                    // New periods default both dates to today in the server's short date format,
                    // the same format DateTime.Parse reads back in SavePeriod.
                    hdStartDate.Value = DateTime.Now.ToShortDateString();
                    hdEndDate.Value = DateTime.Now.ToShortDateString();
                }
                else
                {
                    lblTitle.Text = HRResource.GetResource("修改考核周期", "009036042164");
                    GatherPeriods periodTemp = new GatherPeriods(new Guid(PeriodID));
                    txtName.Text = periodTemp.FName;
                    txtDescription.Text = periodTemp.FDescription;
                    txtSequence.Text = periodTemp.FCode;
                    hdStartDate.Value = periodTemp.FStartDate.ToShortDateString();
                    hdEndDate.Value = periodTemp.FEndDate.ToShortDateString();
                    // FindByValue returns null when the stored interval is not in the list;
                    // IndexOf then gives -1, which leaves no item selected.
                    this.ddlInterval.SelectedIndex = this.ddlInterval.Items.IndexOf(this.ddlInterval.Items.FindByValue(periodTemp.FTimeSpan.ToString()));

                    //如果已经引用了，那么就只能修改编码了
                    if (GatherPeriods.GatherPeriodIsReference(PeriodID))
                    {
                        // A referenced period keeps its name, description and interval locked. The
                        // script also disables the client-side start_date and stop_date objects,
                        // leaving only the code editable.
                        lblMsg.Visible = true;
                        txtName.Enabled = false;
                        txtDescription.Enabled = false;
                        this.ddlInterval.Enabled = false;
                        this.ltscript.Text = "alert('" + HRResource.GetResource( "此考核周期已被引用,只能修改编码！", "009036042165") + "');start_date.enabled = false;stop_date.enabled = false;";
                    }
                }
            }
        }
        private void BindDDLInterval()
        {
            DataTable dt = GatherPeriods.GetAllTimeSpan();

            ListItemCollection listItems = this.ddlInterval.Items;

            // The blank first item carries Guid.Empty as its value, so new
            // Guid(ddlInterval.SelectedValue) in SavePeriod always parses, even when no interval
            // is chosen.
            listItems.Add(new ListItem(string.Empty, Guid.Empty.ToString()));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Chooses the name column by culture, ignoring case: zh-cht uses FName_CHT, en
                // uses FName_EN, and anything else uses FName; the value is always FID.
                if (base.CultureName.ToLower() == "zh-cht")
                {
                    this.ddlInterval.Items.Add(new ListItem(dt.Rows[i]["FName_CHT"].ToString(), dt.Rows[i]["FID"].ToString()));
                }
                else if (base.CultureName.ToLower() == "en")
                {
                    this.ddlInterval.Items.Add(new ListItem(dt.Rows[i]["FName_EN"].ToString(), dt.Rows[i]["FID"].ToString()));
                }
                else
                {
                    this.ddlInterval.Items.Add(new ListItem(dt.Rows[i]["FName"].ToString(), dt.Rows[i]["FID"].ToString()));
                }

            }

        }
        #endregion

        #region 事件

        /// <summary>
        /// 保存事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lknSave_click(object sender, System.EventArgs e)
        {
            try
            {
                // Errors such as a malformed periodID or an unparsable date surface here as
                // exceptions and appear as a warning with the exception message.
                Transactions.InvokeTransacted(new TransactedCallback(this.SavePeriod), TransactionOption.Required);
            }
            catch (Exception ex)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("统一周期设置失败！", "009036042166"), ex.Message));
            }
        }
        private void SavePeriod()
        {
            string ID = Request.QueryString["periodID"];

            DateTime startDate;
            DateTime endDate;
            // An empty hidden date becomes DateTime.MinValue rather than failing the parse, and is
            // then saved as such.
            if (hdStartDate.Value == null || hdStartDate.Value.ToString() == "")
            {
                startDate = DateTime.MinValue;
            }
            else
            {
                startDate = DateTime.Parse(hdStartDate.Value.ToString());
            }
            if (hdEndDate.Value == null || hdEndDate.Value.ToString() == "")
            {
                endDate = DateTime.MinValue;

            }
            else
            {
                endDate = DateTime.Parse(hdEndDate.Value.ToString());

            }

            // When editing, the period's own ID is passed so the duplicate start/end check does
            // not match the record against itself. On a duplicate, the method returns before
            // anything is saved, and the window stays open with an alert.
            if (ID == null || ID == "")
            {
                if (GatherPeriods.IsExistSameStartEndDate(startDate, endDate))
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("已存在开始日期和结束日期完全相同的考核周期！", "009036042168") + "');";
                    return;
                }
            }
            else
            {
                if (GatherPeriods.IsExistSameStartEndDate(startDate, endDate, new Guid(ID)))
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("已存在开始日期和结束日期完全相同的考核周期！", "009036042168") + "');";
                    return;
                }

            }

            GatherPeriods periodTemp = null;
            if (ID == null || ID == "")
            {
                periodTemp = new GatherPeriods();
                // A new period gets its ID here, before Save; an edited one keeps the ID loaded
                // from the query value.
                periodTemp.FID = Guid.NewGuid();
            }
            else
            {
                periodTemp = new GatherPeriods(new Guid(ID));
            }

            periodTemp.FName = txtName.Text;
            periodTemp.FCode = txtSequence.Text;
            periodTemp.FDescription = txtDescription.Text;
            periodTemp.FTimeSpan = new Guid(ddlInterval.SelectedValue);
            periodTemp.FStartDate = startDate;
            periodTemp.FEndDate = endDate;

            periodTemp.Save();

            //调用窗体关闭。
            this.WindowClose();
        }
        #endregion

        #region WindowClose
        private void WindowClose()
        {
            // Only reached after Save returns, because the duplicate-date return and any exception
            // both skip it.
            ltscript.Text = "pageReturnValue = true;window.close();";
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
            this.lknSave.Click += new System.EventHandler(this.lknSave_click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }
}
