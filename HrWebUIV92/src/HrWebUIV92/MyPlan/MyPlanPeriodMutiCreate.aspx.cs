/*
 * Batch-creates plan periods of one chosen interval type across a date range. Page_Load checks
 * permission, seeds the hidden start and end date fields with today and fills the interval
 * drop-down. OKBtn_Click walks from the start date to the end date, asking the business facade for
 * the bounds of each period, saving those whose dates are not already taken, and then closes the
 * window through client script.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.EnterpriseServices;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.MyPlan
{
    public class MyPlanPeriodMutiCreate : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_save;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.DropDownList ddlInterval;
        protected System.Web.UI.WebControls.Label lbError;
        protected System.Web.UI.WebControls.LinkButton OKBtn;
        /// <summary>
        /// Both hidden fields carry date strings that OKBtn_Click reads back with DateTime.Parse,
        /// so they must be in a format the server culture can parse.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndTime;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.MyPlan.MyPlanPeriodModify));
            this.ValidatePermission(new Guid("431a6554-dfec-4e7d-9a82-fd379d20dfae"));//与期间设置列表同一权限

            // Cleared on every request so that an old message does not persist across postbacks.
            lbError.Text = "";

            if (!IsPostBack)
            {
                // Seeded only on first load; on postback the values posted by the client are kept.
                hdStartTime.Value = DateTime.Now.ToShortDateString();
                hdEndTime.Value = DateTime.Now.ToShortDateString();
                IntervalList("");
                
            }
            
        }

        /// <summary>
        /// Rebuilds the interval list and selects the item whose FID matches intervalId; an empty
        /// intervalId selects nothing.
        /// </summary>
        private void IntervalList(string intervalId)
        {
            DataTable dt = new DataTable();
            dt = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllInterval();
            ddlInterval.Items.Clear();
            // The blank first item makes SelectedValue "" when no interval is picked, which
            // OKBtn_Click treats as nothing to create.
            ddlInterval.Items.Insert(0, "");
            // itemIndex tracks the index of the item just added: it starts at 0 for the blank item
            // and becomes 1 for the first data row.
            int itemIndex = ddlInterval.Items.Count - 1;
            for (int n = 0; n < dt.Rows.Count; n++)
            {
                // The lower-cased culture name picks the name column; any culture other than
                // zh-cht or en falls back to FName.
                switch (this.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
                {
                    case "zh-cht":
                        this.ddlInterval.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[n]["FName_CHT"].ToString(), dt.Rows[n]["FID"].ToString()));
                        break;
                    case "en":
                        this.ddlInterval.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[n]["FName_EN"].ToString(), dt.Rows[n]["FID"].ToString()));
                        break;
                    default:
                        this.ddlInterval.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[n]["FName"].ToString(), dt.Rows[n]["FID"].ToString()));
                        break;
                }
                itemIndex = itemIndex + 1;
                if (intervalId != "" && dt.Rows[n]["FID"].ToString().Trim().ToUpper() == intervalId.ToUpper())
                {
                    ddlInterval.Items[itemIndex].Selected = true;
                }
            }
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            try
            {
                string starttimestr=hdStartTime.Value;

                string endtimestr=hdEndTime.Value;

                string intervalId = ddlInterval.SelectedValue;

                // If any input is empty, nothing is saved, yet the window still closes with a true
                // result.
                if (starttimestr != "" && endtimestr != "" && intervalId != "")
                {
                    Guid intervalGuid = new Guid(intervalId); 

                    DateTime starttime = DateTime.Parse(starttimestr);
                    DateTime endtime = DateTime.Parse(endtimestr);  
                    
                    int i=0;
                    string hzdaterange="";
                    string planName="";
                    // Each pass gets a "start,end" string for the period containing starttime, and
                    // the next pass begins the day after that end. For example, a period of the
                    // 1st to the 7th moves starttime to the 8th. The last period may end after
                    // endtime.
                    while (starttime <= endtime)
                    {

                        hzdaterange = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetPeriodEndTime(intervalGuid, starttime);

                        DateTime FStartTime = DateTime.Parse(hzdaterange.Split(',')[0]);

                        DateTime FEndTime = DateTime.Parse(hzdaterange.Split(',')[1]);

                        planName = ddlInterval.SelectedItem.Text + "  [" + FStartTime.ToShortDateString() + " - " + FEndTime.ToShortDateString() + "]";

                        // Periods whose dates already exist are skipped, and i advances only on a
                        // save, so the saved periods are numbered 0, 1, 2 in order.
                        if (!Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.IsExistDate(FStartTime, FEndTime))
                        {

                            Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod period = new Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod();
                            period.FID = System.Guid.NewGuid();
                            period.FPlanName = planName;
                            period.FSequence = i++;

                            period.FStartTime = FStartTime;
                            period.FEndTime = FEndTime;

                            period.FWeekPlanInterval = new Guid(intervalId);
                            period.FState = 0;
                            period.IsWritePlan = 1;
                            period.Save();
                        }
                        starttime = FEndTime.AddDays(1);
                    }
                }
                // The literal emits script that sets m_dictReturn and closes the dialog.
                ltscript.Text = "m_dictReturn = 'true'; window.close();";
            }
            catch (Exception Exc)
            {
                // A parse or save failure shows the message and leaves the window open; this
                // handler does not undo periods already saved in the loop.
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("添加失败！", "009036040024"), Exc.Message.ToString()));
            }
        }

        

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and Click handlers are wired
        /// before those events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);            
            this.btn_save.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion
    }
}
