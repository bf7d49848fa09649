/*
 * Serves a dialog for adding or editing a VocationPeriod record, which has a name, begin and end
 * dates held in hidden fields, and a content text. Page_Load reads an optional recordID from the
 * query string and, on the first request, fills the fields from the stored record or clears them.
 * lbAdd_Click and lbRefresh_Click each run the same chain of checks before creating or updating
 * the record: unique name, begin not after end, containment, then endpoints falling inside other
 * periods. Every outcome is reported by writing client script into ltscript.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Common = Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
    public class VocationPeriodSet : Kingdee.HR.Base.KDBasePage
    {
        #region 自动生成代码
        override protected void OnInit(EventArgs e)
        {
            //
            // 设计器支持所需的方法 - 不要使用代码编辑器修改
            // 此方法的内容。
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbRefresh.Click += new EventHandler(lbRefresh_Click);
            this.lbAdd.Click += new EventHandler(lbAdd_Click);
            //begin resource
            ImageSure.Text = Common.HRResource.GetResource("确定", "009019027594");
            btn_cancel_1.Text = Common.HRResource.GetResource("取消", "009019027595");
            //end resource
        }
        #endregion

        #region 页面定义变量

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.WebControls.TextBox txtPeriodName;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.LinkButton lbAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Guid.Empty unless the query string carries a non-empty recordID; any other value
        /// switches the page into edit mode.
        /// </summary>
        protected System.Guid recordID;//编辑时的ID
        protected VocationPeriod vp; //假期期间表的实体类
        protected CheckBox inputRepeat;
        protected Label SuccessMsg;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        #endregion


        #region 在页面加载时根据情况加载默认值
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(VocationPeriodSet));
            // Cleared on every request so script set by an earlier postback is not emitted again;
            // the click handlers run after Page_Load and may set it anew.
            this.ltscript.Text = "";
            inputRepeat.Text = HRResource.GetResource("连续添加", "009019027590");
            if (this.Request.QueryString["recordID"] != null && this.Request.QueryString["recordID"].ToString() != string.Empty)
            {
                // Parsed on every request, postbacks included, so later handlers know the page is
                // in edit mode; new Guid throws if the value is not a valid GUID.
                recordID = new Guid(this.Request.QueryString["recordID"]); //如果为编辑，获取编辑记录ID
            }
            if (!IsPostBack)
            {
                if (recordID != Guid.Empty) //编辑
                {
                    // The stored values are copied into the form only on the first request; on
                    // postbacks the controls keep the user's edits from the posted values.
                    vp = VocationPeriod.GetVocationPeriod(recordID);
                    this.txtPeriodName.Text = vp.Name;
                    this.txtContent.Text = vp.Content;
                    this.hdDate.Value = vp.BeginDate;
                    this.hdDate1.Value = vp.EndDate;
                    this.inputRepeat.Visible = false;//编辑隐藏连续添加
                }
                else //新增假期记录
                {
                    this.txtPeriodName.Text = "";
                    this.txtContent.Text = "";
                    this.hdDate.Value = "";
                    this.hdDate1.Value = "";
                }
            }
        }
        #endregion


        #region 当编辑时，点击保存调用 lbRefresh_Click方法
        /// <summary>
        /// Saves changes in edit mode. It requires the recordID query value, which is parsed again
        /// here, and new Guid throws if that value is absent or malformed. The record is reloaded
        /// so vp holds the stored values, and the overlap check below compares hits against
        /// vp.BeginDate.
        /// </summary>
        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            vp = VocationPeriod.GetVocationPeriod(new Guid(this.Request.QueryString["recordID"]));//查询传递过来的recordID
            if (VocationPeriod.IsVocationPeriodNameExist(this.txtPeriodName.Text, new Guid(this.Request.QueryString["recordID"])))
            {
                //假期期间名称必须唯一
                ltscript.Text = "alert('" + HRResource.GetResource("期间名称不能重复！", "009019033181") + "');";
                return;
            }
            // DateTime.Parse throws if either hidden date is empty or unparseable, so both must be
            // filled on the client; equal begin and end dates pass.
            if ((DateTime.Parse(this.hdDate.Value)) > (DateTime.Parse(this.hdDate1.Value)))
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 开始时间不应晚于结束时间！ ", "009019033174") + "');";
                return;
            }
            // A non-empty result lists conflicting periods separated by <br>, and the else branch
            // shows that list in the error dialog; only a null or empty result lets the save go
            // on.
            string name = VocationPeriod.PeriodInVocationPeriod(hdDate.Value, hdDate1.Value, new Guid(this.Request.QueryString["recordID"]));
            string strAlert, strAlert1, strAlert2, url;
            if (name == null || name == string.Empty)
            {
                VocationPeriod vpNew = VocationPeriod.DateInVocationPeriod(hdDate.Value);
                VocationPeriod vpEndNew = VocationPeriod.DateInVocationPeriod(hdDate1.Value);
                // A hit is skipped when its BeginDate equals the stored BeginDate of the record
                // being edited. Example: if the stored range begins at B and the period returned
                // for the new begin date also begins at B, it is treated as this record and raises
                // no error.
                if ((vpNew != null && vp.BeginDate != vpNew.BeginDate) || (vpEndNew != null && vp.BeginDate != vpEndNew.BeginDate))
                {
                    // When both endpoints hit other periods, both header lines and both entries
                    // are concatenated into one message.
                    strAlert = "";
                    if (vpNew != null && vp.BeginDate != vpNew.BeginDate)
                    {
                        strAlert += HRResource.GetResource("开始时间不能处于以下时间段中：", "009019033177") + "\n";
                        strAlert = strAlert + vpNew.Name + "[" + vpNew.BeginDate + "--" + vpNew.EndDate + "]\n";
                    }
                    if (vpEndNew != null && vp.BeginDate != vpEndNew.BeginDate)
                    {
                        strAlert += HRResource.GetResource("结束时间不能处于以下时间段中：", "009019033175") + "\n";
                        strAlert1 = strAlert;
                        strAlert = strAlert1 + vpEndNew.Name + "[" + vpEndNew.BeginDate + "--" + vpEndNew.EndDate + "]\n";
                    }

                    strAlert1 = this.Server.UrlEncode(HRResource.GetResource("假期期间的开始时间或结束时间与下列假期期间有交叉！", "009019033178"));
                    strAlert2 = this.Server.UrlEncode(strAlert);
                    // The headline and the detail list are URL-encoded separately and joined by ~
                    // into the ErrMsg value, which is passed through DialogBox.aspx to
                    // HumanSystemError.aspx.
                    url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strAlert1 + "~" + strAlert2;
                    this.ltscript.Text = "MsgWindow(\"" + url + "\",'" + Common.HRResource.GetResource("操作失败", "009019027666") + "');";
                    return;
                }
                // Reached only after every check passes; the form values are copied onto the
                // reloaded record before Update.
                vp.Name = this.txtPeriodName.Text;
                vp.BeginDate = this.hdDate.Value;
                vp.EndDate = this.hdDate1.Value;
                vp.Content = this.txtContent.Text;
                vp.Update();//保存修改后再关闭对话框
                this.ltscript.Text = "pageReturnValue=true;window.close()";
                return;
            }
            else
            {
                strAlert1 = this.Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("假期期间与下列假期期间存在包含关系！", "009019033176"));
                strAlert2 = this.Server.UrlEncode(name.Replace("<br>", "\n"));
                url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strAlert1 + "~" + strAlert2;
                this.ltscript.Text = "MsgWindow(\"" + url + "\",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败", "009019027666") + "');";
                return;
            }
        }
        #endregion

        #region 新增时调用lbAdd_Click方法
        /// <summary>
        /// Creates a new record through the same checks as lbRefresh_Click, but with no recordID.
        /// Here any period that contains either endpoint counts as a conflict, not only one with a
        /// different BeginDate.
        /// </summary>
        private void lbAdd_Click(object sender, System.EventArgs e)
        {
            #region
            if (VocationPeriod.IsVocationPeriodNameExist(this.txtPeriodName.Text))//假期期间名称必须唯一
            {
                ltscript.Text = "alert('" + HRResource.GetResource("期间名称不能重复！", "009019033181") + "');";
                return;
            }
            if ((DateTime.Parse(this.hdDate.Value)) > (DateTime.Parse(this.hdDate1.Value)))
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 开始时间不应晚于结束时间！ ", "009019033174") + "');";
                return;
            }

            string name = VocationPeriod.PeriodInVocationPeriod(hdDate.Value, hdDate1.Value);
            string strAlert, strAlert1, strAlert2, url;
            if (name == null || name == string.Empty)
            {
                VocationPeriod vpNew = VocationPeriod.DateInVocationPeriod(hdDate.Value);
                VocationPeriod vpEndNew = VocationPeriod.DateInVocationPeriod(hdDate1.Value);
                if (vpNew != null || vpEndNew != null)
                {

                    strAlert = "";
                    if (vpNew != null)
                    {
                        strAlert += HRResource.GetResource("开始时间不能处于以下时间段中：", "009019033177") + "\n";
                        strAlert = strAlert + vpNew.Name + "[" + vpNew.BeginDate + "--" + vpNew.EndDate + "]\n";
                    }
                    if (vpEndNew != null)
                    {
                        strAlert += HRResource.GetResource("结束时间不能处于以下时间段中：", "009019033175") + "\n";
                        strAlert1 = strAlert;
                        strAlert = strAlert1 + vpEndNew.Name + "[" + vpEndNew.BeginDate + "--" + vpEndNew.EndDate + "]\n";
                    }

                    strAlert1 = this.Server.UrlEncode(HRResource.GetResource("假期期间的开始时间或结束时间与下列假期期间有交叉！", "009019033178"));
                    strAlert2 = this.Server.UrlEncode(strAlert);
                    url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strAlert1 + "~" + strAlert2;
                    this.ltscript.Text = "MsgWindow(\"" + url + "\",'" + Common.HRResource.GetResource("操作失败", "009019027666") + "');";
                    // ViewState holds "true" once a record was saved earlier in this dialog with
                    // continuous adding on. In that case the MsgWindow script is replaced by a
                    // script that only sets pageReturnValue.
                    if (this.ViewState["pageReturnValue"] != null && this.ViewState["pageReturnValue"].ToString() == "true")
                    {
                        this.ltscript.Text = "pageReturnValue=true;";
                    }
                    return;
                }

                // The dates are passed as the raw hidden-field strings.
                VocationPeriod.CreateVocationPeriod(this.txtPeriodName.Text, this.hdDate.Value, this.hdDate1.Value, this.txtContent.Text);
                // With continuous adding off the dialog closes. With it on, the form is cleared
                // for another entry and the window stays open.
                if (!this.inputRepeat.Checked)
                {
                    this.ltscript.Text = "pageReturnValue=true;window.close()";
                    return;
                }
                else
                {
                    this.txtPeriodName.Text = "";
                    this.txtContent.Text = "";
                    this.hdDate.Value = "";
                    this.hdDate1.Value = "";
                    SuccessMsg.Text = Common.HRResource.GetResource("保存成功！", "009019028271");
                    SuccessMsg.ForeColor = System.Drawing.Color.FromArgb(9999);
                    this.ltscript.Text = "pageReturnValue=true;";
                    // Kept in view state so that a later failing postback in this dialog still
                    // sets pageReturnValue to true.
                    this.ViewState["pageReturnValue"] = "true";
                    return;
                }
            }
            else
            {
                strAlert1 = this.Server.UrlEncode(Common.HRResource.GetResource("假期期间与下列假期期间存在包含关系！", "009019033176"));
                // The <br> separators in the conflict list become newlines before encoding.
                strAlert2 = this.Server.UrlEncode(name.Replace("<br>", "\n"));
                url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strAlert1 + "~" + strAlert2;
                this.ltscript.Text = "MsgWindow(\"" + url + "\",'" + Common.HRResource.GetResource("操作失败", "009019027666") + "');";
                return;
            }
            #endregion

        }
        #endregion
    }
}
