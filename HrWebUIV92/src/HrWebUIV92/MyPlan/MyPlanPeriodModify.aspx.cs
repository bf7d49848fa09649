/*
 * Creates or edits one plan period record through the MyPlanPeriod business facade. On first load,
 * an empty or missing logid query value selects add mode with today's date and the continuous-add
 * box. Otherwise the record is loaded into the form, the interval list is locked, and the start
 * date is disabled when IsReference reports a reference. On OKBtn click, the selected interval and
 * start date go to GetPeriodEndTime to derive the period bounds, overlap is checked with
 * IsExistDate, and the record is saved. The logid hidden field carries the mode across postbacks,
 * and results reach the opener through script written into ltscript.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace HrWebUIV92.MyPlan
{
    /// <summary>
    ///过程管理期间设置，编辑页面
    /// </summary>
    public class MyPlanPeriodModify :KDBasePage
    {
        #region 页面控件声明区
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_save;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;

        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtPlanName;
        protected System.Web.UI.WebControls.DropDownList ddlInterval;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtSequence;
        protected System.Web.UI.WebControls.Label  lbError;
        protected System.Web.UI.WebControls.Label isFillPlan;
        /// <summary>
        /// The only control wired to the server-side save in InitializeComponent.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton OKBtn;
        protected System.Web.UI.WebControls.CheckBox cbContinue;
        #endregion

        #region Html控件声明区域
        protected HtmlInputHidden hdStartTimeOld;
        protected HtmlInputHidden hdStartTime;
        protected HtmlInputHidden hdEndTime;
        /// <summary>
        /// Record id kept across postbacks; an empty value means add mode.
        /// </summary>
        protected HtmlInputHidden logid;
        protected HtmlInputHidden hdPlanName;
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(MyPlanPeriodModify));
            this.ValidatePermission(new Guid("431a6554-dfec-4e7d-9a82-fd379d20dfae"));//与期间设置列表同一权限
            cbContinue.Text = HRResource.GetResource("连续添加", "009036039699");
            //清空提示
            lbError.Text = "";
            //发布脚本
            ltscript.Text = "";
            // The clearing above also runs on postbacks, so an alert or close script from one
            // postback is not emitted again on the next.
            if (!IsPostBack)
            {
                string strLogID = Request.QueryString["logid"];
                #region 新
                // In add mode logid.Value stays "", and OKBtn_Click uses that to choose the insert
                // branch.
                if (strLogID == null || strLogID == "")
                {
                    logid.Value = "";
                    cbContinue.Visible = true;
                    // Only the exact query value yes pre-checks the continuous-add box.
                    if (Request["continue"] == "yes")
                    {
                        cbContinue.Checked = true;
                    }
                    hdStartTime.Value = DateTime.Now.ToShortDateString();
                    // An empty id leaves the blank first item as the interval choice.
                    IntervalList("");
                    //开始时间框和日期选择框初始状态是可操作的
                    ViewState["ViewStartTime"] = "";
                    //结束时间框和日期选择框初始状态是不可见
                    ViewState["ShowEndTime"] = "style='DISPLAY: none'";
                    //是否可填写计划初始状态为可填写
                    isFillPlan.Text =HRResource.GetResource("是否可填写计划：", "009036040028") + HRResource.GetResource("是", "009036040029");
                }
                #endregion
                #region 编辑
                else
                {
                    //加载数据
                    LoadMyPlanPeriod(strLogID);
                    // IsReference returns an empty string when nothing refers to the period; any
                    // other return stores "disabled" for the start date. ViewStartTime holds "" or
                    // "disabled", and ShowEndTime holds "" or an inline style that hides the
                    // element.
                    string reference = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.IsReference(strLogID);
                    if (reference == "")//如果该过程管理期间还没有被其它业务对象引用
                    {
                        //开始时间框和日期选择框初始状态是可操作的
                        ViewState["ViewStartTime"] = "";
                    }
                    else 
                    {
                        //开始时间框和日期选择框初始状态是不可操作的
                        ViewState["ViewStartTime"] = "disabled";
                    }
                    //过程管理频度下拉框初始状态是禁用的
                    ddlInterval.Enabled = false;
                    //结束时间框和日期选择框初始状态是可操作的
                    ViewState["ShowEndTime"] = "";
                }
                #endregion
            }            
        }
        /// <summary>
        /// 加载过程管理期间基本信息
        /// </summary>
        /// <param name="logid"></param>
        private void LoadMyPlanPeriod(string logid)
        {
            // logid is written first because the facade is then built from this hidden field's
            // value. new Guid throws FormatException if the query value is not a GUID, and this
            // runs inside Page_Load outside any try.
            this.logid.Value = logid;
            Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod BOSMyPlanPeriod = new Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod(new Guid(this.logid.Value));
            txtCode.Text = BOSMyPlanPeriod.Code.ToString();
            txtPlanName.Text = BOSMyPlanPeriod.FPlanName;
            hdPlanName.Value = BOSMyPlanPeriod.FPlanName;
            txtSequence.Text = BOSMyPlanPeriod.FSequence.ToString();
            // Both start fields get the stored start. hdStartTime can be changed on the client,
            // while hdStartTimeOld keeps the saved value so OKBtn_Click can tell whether the start
            // moved.
            hdStartTimeOld.Value = BOSMyPlanPeriod.FStartTime.ToShortDateString();
            hdStartTime.Value = BOSMyPlanPeriod.FStartTime.ToShortDateString();
            hdEndTime.Value = BOSMyPlanPeriod.FEndTime.ToShortDateString();
            // Passing the interval GUID as a string makes IntervalList preselect the stored
            // interval.
            IntervalList(BOSMyPlanPeriod.FWeekPlanInterval.ToString());
            //增加 是否可填写计划 项
            isFillPlan.Text = HRResource.GetResource("是否可填写计划：", "009036040028") +this.IsFillPlan(BOSMyPlanPeriod.IsWritePlan);
        }
        /// <summary>
        /// 根据参数返回文本是否可填写计划
        /// </summary>
        /// <param name="isFillPlan"></param>
        /// <returns></returns>
        private string IsFillPlan(int isFillPlan)
        {
            // Only 1 reads as yes; 0 or any other value shows no.
            if (isFillPlan == 1)
            {
                return HRResource.GetResource("是", "009036040029"); 
            }
            else
            {
                return HRResource.GetResource("否", "009036039564"); 
            }
        }

        /// <summary>
        /// 过程管理期间计划间隔的枚举列表
        /// </summary>
        /// <param name="hdIntervalId"></param>
        private void IntervalList(string intervalId)
        {
            DataTable dt = new DataTable();
            dt = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllInterval();
            ddlInterval.Items.Clear();
            // The blank item at index 0 is the no-choice entry, and its value is "".
            ddlInterval.Items.Insert(0, "");
            // idx starts at the blank item's index (0) and is incremented after each Add, so it
            // points at the item just added: row i of the table sits at index i + 1.
            int idx = ddlInterval.Items.Count - 1;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The display column follows the current culture name: zh-cht uses FName_CHT, en
                // uses FName_EN and anything else uses FName. The item value is FID in every case.
                switch (ConnectionInfo.CurrentCultureInfo.Name.ToLower())
                {
                    case "zh-cht":
                        ddlInterval.Items.Add(new ListItem(dt.Rows[i]["FName_CHT"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                    case "en":
                        ddlInterval.Items.Add(new ListItem(dt.Rows[i]["FName_EN"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                    default:
                        ddlInterval.Items.Add(new ListItem(dt.Rows[i]["FName"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                }
                idx++;
                // The comparison trims the stored FID and upper-cases both sides, so a lowercase
                // Guid.ToString() from LoadMyPlanPeriod still matches an uppercase FID in the
                // table.
                if (intervalId !="" && dt.Rows[i]["FID"].ToString().Trim().ToUpper() == intervalId.ToUpper())
                {
                    ddlInterval.Items[idx].Selected = true;
                }

            }

        }
        #region 处理页面控件事件
        /// <summary>
        /// 添加/保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            // The blank interval entry has value "", which new Guid rejects with a
            // FormatException. This and the DateTime.Parse calls below run before either try
            // block.
            Guid guidInterValId = new Guid(ddlInterval.SelectedValue);
            DateTime startTime = DateTime.Parse(hdStartTime.Value);
            //原始开始时间
            DateTime oldStartTime = DateTime.Now;
            if (hdStartTimeOld.Value.Trim()!="")
            {
                oldStartTime = DateTime.Parse(hdStartTimeOld.Value);
            }
            //计划周期计算出该周期中的开始时间和结束时间
            string strPeriodTime = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetPeriodEndTime(guidInterValId, startTime);
            DateTime startDate = DateTime.Parse(strPeriodTime.Split(',')[0]);
            // A result without a comma makes index 1 throw IndexOutOfRangeException.
            DateTime endDate = DateTime.Parse(strPeriodTime.Split(',')[1]);
            //过程管理期间名称
            string strPlanName = txtPlanName.Text.Trim();
            #region 新增
            // An empty logid hidden value selects insert; any other value updates the record with
            // that id.
            if (logid.Value == "")
            {
                try
                {
                    // An overlapping range stops the save and shows an alert, and the page stays
                    // open with the user's input.
                    if (Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.IsExistDate(startDate, endDate) == true)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("同一过程管理频度的期间的起止日期时间段重叠，请重新设置开始日期或先删除发生时间段重叠的其它过程管理期间！", "009036040025") + "');";
                        return;
                    }
                    else
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod BOSMyPlanPeriod = new Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod();                
                        // A new record gets a fresh GUID here, on the page, before Save.
                        BOSMyPlanPeriod.FID = Guid.NewGuid();
                        BOSMyPlanPeriod.FPlanName = txtPlanName.Text.Trim();
                        string sequence = txtSequence.Text.Trim();
                        // An empty sequence leaves FSequence unset. A non-numeric one makes
                        // int.Parse throw, which the catch below reports as an add failure.
                        if (sequence != "")
                        {
                            BOSMyPlanPeriod.FSequence = int.Parse(sequence);
                        }
                        BOSMyPlanPeriod.FStartTime = startDate;
                        BOSMyPlanPeriod.FEndTime = endDate;
                        // A new period starts with FState 0 and IsWritePlan 1, which matches the
                        // yes text Page_Load shows in add mode.
                        BOSMyPlanPeriod.FState = 0;
                        BOSMyPlanPeriod.FWeekPlanInterval = guidInterValId;
                        BOSMyPlanPeriod.Code = txtCode.Text;
                        //是否可填写计划
                        BOSMyPlanPeriod.IsWritePlan = 1;

                        BOSMyPlanPeriod.Save();                        
                        //连续添加
                        if (cbContinue.Checked == true)
                        {
                            // Continuous add resets the form for the next entry and shows a green
                            // success message instead of closing. logid stays "", so the next
                            // click inserts again.
                            txtPlanName.Text = "";
                            txtSequence.Text = "";
                            hdStartTime.Value = DateTime.Now.ToShortDateString();
                            hdEndTime.Value = DateTime.Now.ToShortDateString();
                            txtCode.Text = "";
                            ddlInterval.SelectedIndex = 0;
                            lbError.Text = HRResource.GetResource("添加成功！", "009036040023");
                            lbError.ForeColor = Color.Green;
                        }
                        //非连续添加
                        else
                        {
                            // Setting m_dictReturn to 'true' before closing reports a successful
                            // save to the opener.
                            ltscript.Text = "m_dictReturn = 'true'; " + "window.close();"; 
                        }
                    }

                }
                catch (Exception ex)
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("添加失败！", "009036040024"), ex.Message.ToString()));
                }
            }
            #endregion
            #region 编辑
            else
            {
                try
                {
                    // The overlap check runs only when the derived start differs from the stored
                    // start, so an edit that keeps the same start skips it.
                    if (startDate != oldStartTime && Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.IsExistDate(startDate, endDate) == true)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("同一过程管理频度的期间的起止日期时间段重叠，请重新设置开始日期或先删除发生时间段重叠的其它过程管理期间！", "009036040025") +"');";
                        return;
                    }
                    else
                    {
                        // The stored record is reloaded by id and updated field by field, so
                        // FState and IsWritePlan keep their stored values.
                        Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod BOSMyPlanPeriod = new Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod(new Guid(logid.Value));
                        BOSMyPlanPeriod.FPlanName = strPlanName;
                        string sequence = txtSequence.Text.Trim();
                        if (sequence != "")
                        {
                            BOSMyPlanPeriod.FSequence = int.Parse(sequence);
                        }
                        BOSMyPlanPeriod.FStartTime = startDate;
                        BOSMyPlanPeriod.FEndTime = endDate;
                        BOSMyPlanPeriod.FWeekPlanInterval = guidInterValId;
                        BOSMyPlanPeriod.Code = txtCode.Text;
                        BOSMyPlanPeriod.Save();
                        ltscript.Text = "m_dictReturn = 'true'; " + "window.close();"; 
                    }

                }
                catch (Exception ex)
                {
                    // Every exception in the edit branch shows this same end-date warning text,
                    // followed by the exception message.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("对不起，结束日期不能为空！", "009036040027"), ex.Message.ToString()));
                }
            }
            #endregion
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Load and OKBtn click handlers before base.OnInit raises
        /// Init. btn_save and btn_cancel only get localized text there, with no server handler.
        /// </summary>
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
            //
            //  事件注册   
            //      
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            btn_save.Text = HRResource.GetResource("确定", "009036039732");
            btn_cancel.Text = HRResource.GetResource("取消", "009036039579");

        }
        #endregion
    }
}
