/*
 * Adds or edits one duty in a position's description; the Mode request parameter (Add or Edit)
 * chooses which. PositionID is always required, and DutyID is also required for Edit. Page_Load
 * stores the position ID in a hidden field and, in Edit mode, fills the form from the stored duty.
 * The confirm click checks that the serial number is unique, parses and rounds the optional
 * weight, and uses CheckTotalWeight to keep the position's weights from exceeding 100 before
 * creating or updating the duty. An edit also copies the new description into matching
 * AP_Objective rows.
 */
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PositionDescDutyAdd 的摘要说明。
    /// </summary>
    public partial class PositionDescDutyAdd : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox DutySerialNo;
        protected System.Web.UI.WebControls.TextBox DutyDesc;
        protected System.Web.UI.WebControls.ImageButton btnOK;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Holds the close script written by Window_Close. Page_Load empties it on every request so
        /// the script runs only once. Error text goes to ltscript instead.
        /// </summary>
        protected System.Web.UI.WebControls.Literal lbscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDutyID;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// When checked, the duty is created by the Create overload that takes no serial number, so
        /// the typed number is not used.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox AotoGen;
        protected System.Web.UI.WebControls.TextBox txtWeight;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Label msg;
        /// <summary>
        /// When checked in Add mode, a successful save resets the form and keeps the window open
        /// instead of closing it.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox cbxContinue;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        /// <summary>
        /// Kept as a string in view state so it survives postbacks. It reads false until a
        /// continued add sets it to true.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                {
                    return this.ViewState["IsRefresh"].ToString();
                }
                else
                {
                    return "false";
                }
            }
            set
            {
                this.ViewState["IsRefresh"] = value;
            }
        }
        #region 页面装载

        /// <summary>
        /// Labels and validator messages are localized on every request, before the first-request
        /// setup runs.
        /// </summary>
        private void Page_Load(System.Object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PositionDescDutyAdd));
            // 在此处放置用户代码以初始化页面
            AotoGen.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统自动创建", "009019030401");
            RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职责编号不能为空！", "009019030406");
            RequiredFieldValidator2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职责说明不能为空", "009019030407");
            this.cbxContinue.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009019027590");
            lbscript.Text = "";
            if (!this.IsPostBack)
            {
                // Both checks run only on the first request. Postbacks read the position from
                // hdPositionID instead.
                Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(Request["Mode"], Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数Mode不能为空！", "009019030408"));
                Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(Request["PositionID"], Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数PositionID不能为空！", "009019030410"));

                hdPositionID.Value = Request["PositionID"];

                // Add mode shows an empty form and loads nothing else.
                if (Request["Mode"] == "Add")
                    return;

                if (Request["Mode"] == "Edit")// 编辑状态，赋值
                {
                    Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(Request["DutyID"], Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数DutyID不能为空！", "009019030414"));
                    // Auto numbering and continued adding are hidden in Edit mode, because the
                    // save always uses the typed serial number and closes the window.
                    AotoGen.Visible = false;
                    PositionDescDuty objDuty = PositionDescDuty.GetInstance(new Guid(Request["DutyID"]));
                    DutyDesc.Text = objDuty.Description;
                    DutySerialNo.Text = objDuty.SerialNo;
                    // Zero, and the -1 stored when no weight was entered, both leave the weight
                    // box empty.
                    if (objDuty.Weight > 0)
                    {
                        txtWeight.Text = objDuty.Weight.ToString();
                    }
                    hdDutyID.Value = Request["DutyID"];
                    cbxContinue.Visible = false;
                }

            }
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Click and Load handlers before base.OnInit runs, so
        /// they are in place when those events fire.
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(Request["Mode"], Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数Mode不能为空！", "009019030408"));
            Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(hdPositionID.Value, Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数PositionID不能为空！", "009019030410"));

            Position position = new Position(new Guid(hdPositionID.Value));
            if (Request["Mode"] == "Add")
            {
                if (PositionDescDuty.Exists(DutySerialNo.Text))
                {
                    ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该编号已经存在,不可以重复！", "009019030412");
                    return;
                }

                float weight = -1;
                if (txtWeight.Text != "")
                {
                    try
                    {
                        weight = (float)float.Parse(txtWeight.Text);

                        if (weight < 0)
                        {
                            ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权重不可以是负数！", "009019030413");
                            return;
                        }
                        weight = (float)System.Math.Round(weight, 2);
                    }
                    catch
                    {


                        ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入合法数字！", "009019030411");
                        return;
                    }
                }
                try
                {
                    this.CheckTotalWeight(weight);
                }
                catch (Exception ex)
                {
                    ltscript.Text = ex.Message;
                    return;
                }
                try
                {
                    if (!AotoGen.Checked)
                        PositionDescDuty.Create(position.Description.ID, DutySerialNo.Text, DutyDesc.Text, weight);
                    else
                        PositionDescDuty.Create(position.Description.ID, DutyDesc.Text, weight);
                    // 刷新职责清空输入框
                    txtWeight.Text = "";
                }
                catch (Exception ex)
                {
                    ltscript.Text = ex.Message;
                    return;
                }
                if (cbxContinue.Checked)
                {
                    DutySerialNo.Text = "";
                    DutyDesc.Text = "";
                    AotoGen.Checked = false;
                    msg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019028271");
                    IsRefresh = "true";
                }
                else
                    Window_Close();

            }
            else if (Request["Mode"] == "Edit")// 编辑状态，赋值
            {
                PositionDescDuty objDuty = PositionDescDuty.GetInstance(new Guid(Request["DutyID"]));
                if (DutySerialNo.Text != objDuty.SerialNo && PositionDescDuty.Exists(DutySerialNo.Text))
                {
                    ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该编号已经存在,不可以重复！", "009019030412");
                    return;
                }

                float weight = -1;
                if (txtWeight.Text != "")
                {
                    try
                    {
                        weight = (float)float.Parse(txtWeight.Text);
                        if (weight < 0)
                        {
                            ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权重不可以是负数！", "009019030413");
                            return;
                        }

                        weight = (float)System.Math.Round(weight, 2);
                    }
                    catch
                    {
                        ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入合法数字！", "009019030411");
                        return;
                    }
                }
                else
                {
                    weight = 0;
                }
                try
                {
                    this.CheckTotalWeight(weight, objDuty.ID);
                }
                catch (Exception ex)
                {
                    ltscript.Text = ex.Message;
                    return;
                }

                Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(hdDutyID.Value, Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数DutyID不能为空！", "009019030414"));
                PositionDescDuty.Update(new Guid(hdDutyID.Value), position.Description.ID, DutySerialNo.Text, DutyDesc.Text, weight);

                //跟随职责说明修改同时修改目标中对应的tb中应用的职责说明                    
                string Update_ObjDuty = @"UPDATE AP_Objective SET Content=?
										 WHERE (DutyID = ? AND  IsAppraisal = 0)";
                DbUtils.RunCommand(Update_ObjDuty, DbUtils.MakeNVarCharInParam("", DutyDesc.Text, 2000), DbUtils.MakeGuidInParam("", new Guid(hdDutyID.Value)));

                Window_Close();

            }
        }

        /// <summary>
        /// Reports whether AP_Objective rows with IsAppraisal 0 still point at this duty; these are
        /// the same rows the Edit save rewrites. It is always false outside Edit mode, and in Edit
        /// mode hdDutyID must already hold the duty's GUID.
        /// </summary>
        public bool IsRef()
        {
            if (Request["Mode"] == "Edit")
            {
                string countSql = "SELECT count(*)  FROM AP_Objective WHERE (DutyID = ? AND  IsAppraisal = 0)";

                object objectiveCount = DbUtils.RunScalarCommand(countSql, DbUtils.MakeGuidInParam("", new Guid(hdDutyID.Value)));
                if (DbUtils.GetInt32Value(objectiveCount) > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// 校验职责总权重是否大于100
        /// </summary>
        /// <param name="weight">该职责的权重</param>
        public void CheckTotalWeight(float weight)
        {

            // The position is loaded again from hdPositionID, so the sum covers the duties stored
            // now, plus the new weight. Negative weights, such as the -1 kept for no weight, are
            // skipped. Example: stored weights of 40, 30 and -1 sum to 70; a new weight of 35
            // gives 105 and throws, while 30 gives exactly 100 and passes.
            Position position = new Position(new Guid(hdPositionID.Value));
            PositionDescDutyCollection dutyColl = position.Description.Duties;
            float sumWeight = 0;
            foreach (PositionDescDuty duty in dutyColl)
            {
                float itemWeight = duty.Weight;
                if (itemWeight >= 0)
                    sumWeight += itemWeight;
            }
            sumWeight = sumWeight + weight;
            if (sumWeight > 100)
            {
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，工作职责权重已经超过100％，请修改工作职责权重值，否则不能保存！", "009019030415"));
            }

        }

        /// <summary>
        /// 校验职责总权重是否大于100
        /// </summary>
        /// <param name="weight">该职责的权重</param>
        public void CheckTotalWeight(float weight, Guid id)
        {

            Position position = new Position(new Guid(hdPositionID.Value));
            PositionDescDutyCollection dutyColl = position.Description.Duties;
            float sumWeight = 0;
            foreach (PositionDescDuty duty in dutyColl)
            {
                float itemWeight = duty.Weight;
                // The duty being edited is left out so its old weight is not counted beside its
                // new one. Example: A is 40 and being edited, B is 50; a new weight of 55 gives
                // 105 and throws, while 50 gives 100 and passes.
                if (duty.ID != id)
                    if (itemWeight >= 0)
                        sumWeight += itemWeight;
            }
            sumWeight = sumWeight + weight;
            if (sumWeight > 100)
            {
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，工作职责权重已经超过100％，请修改工作职责权重值，否则不能保存！", "009019030415"));
            }

        }

        /// <summary>
        /// The script goes into lbscript, which Page_Load clears on each request, so it is not sent
        /// again on a later postback.
        /// </summary>
        private void Window_Close()
        {
            string strScript = @"m_dictReturn=true;window.close();";
            lbscript.Text = strScript;
        }

        /// <summary>
        /// The checks run in order. Each failure writes a message to ltscript and returns, so
        /// nothing is saved after the first failed check.
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(Request["Mode"], Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数Mode不能为空！", "009019030408"));
            Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(hdPositionID.Value, Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数PositionID不能为空！", "009019030410"));

            Position position = new Position(new Guid(hdPositionID.Value));
            if (Request["Mode"] == "Add")
            {
                // The typed serial number is checked even when auto numbering is on.
                if (PositionDescDuty.Exists(DutySerialNo.Text))
                {
                    ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该编号已经存在,不可以重复！", "009019030412");
                    return;
                }

                // -1 stands for no weight: it is what Create receives when the box is empty, and
                // CheckTotalWeight skips negative values.
                float weight = -1;
                if (txtWeight.Text != "")
                {
                    try
                    {
                        // Non-numeric input makes float.Parse throw, which lands in the catch
                        // below with the invalid-number message.
                        weight = (float)float.Parse(txtWeight.Text);

                        if (weight < 0)
                        {
                            ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权重不可以是负数！", "009019030413");
                            return;
                        }
                        // The float goes through its string form into a decimal so DbUtils.KDRound
                        // can round it to two decimal places before it is checked and saved.
                        weight = (float)(float)DbUtils.KDRound(decimal.Parse(weight.ToString()), 2);
                    }
                    catch
                    {


                        ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入合法数字！", "009019030411");
                        return;
                    }
                }
                try
                {
                    // Zero and the -1 for no weight skip the total check, since they add nothing
                    // to the sum.
                    if (weight > 0)
                        this.CheckTotalWeight(weight);
                }
                catch (Exception ex)
                {
                    ltscript.Text = ex.Message;
                    return;
                }
                try
                {
                    if (!AotoGen.Checked)
                        PositionDescDuty.Create(position.Description.ID, DutySerialNo.Text, DutyDesc.Text, weight);
                    else
                        PositionDescDuty.Create(position.Description.ID, DutyDesc.Text, weight);
                    // 刷新职责清空输入框
                    txtWeight.Text = "";
                }
                catch (Exception ex)
                {
                    ltscript.Text = ex.Message;
                    return;
                }
                // The serial number and description are cleared for the next duty. The success
                // message and IsRefresh record that something was saved.
                if (cbxContinue.Checked)
                {
                    DutySerialNo.Text = "";
                    DutyDesc.Text = "";
                    AotoGen.Checked = false;
                    msg.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019028271");
                    IsRefresh = "true";
                }
                else
                    Window_Close();

            }
            else if (Request["Mode"] == "Edit")// 编辑状态，赋值
            {
                PositionDescDuty objDuty = PositionDescDuty.GetInstance(new Guid(Request["DutyID"]));
                // Uniqueness is checked only when the serial number was changed, so keeping the
                // duty's own number passes.
                if (DutySerialNo.Text != objDuty.SerialNo && PositionDescDuty.Exists(DutySerialNo.Text))
                {
                    ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该编号已经存在,不可以重复！", "009019030412");
                    return;
                }

                // An empty weight box keeps -1, which is passed to Update unchanged and later
                // shown as an empty box by Page_Load.
                float weight = -1;
                if (txtWeight.Text != "")
                {
                    try
                    {
                        weight = (float)float.Parse(txtWeight.Text);
                        if (weight < 0)
                        {
                            ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权重不可以是负数！", "009019030413");
                            return;
                        }

                        weight = (float)(float)DbUtils.KDRound(decimal.Parse(weight.ToString()), 2);
                    }
                    catch
                    {
                        ltscript.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入合法数字！", "009019030411");
                        return;
                    }
                }
                try
                {
                    // The duty's own ID is passed so that its currently stored weight is excluded
                    // from the sum.
                    if (weight > 0)
                        this.CheckTotalWeight(weight, objDuty.ID);
                }
                catch (Exception ex)
                {
                    ltscript.Text = ex.Message;
                    return;
                }

                // The update uses the hidden DutyID written by Page_Load, while the checks above
                // loaded the duty from the DutyID request value.
                Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(hdDutyID.Value, Kingdee.ERP.HRMS.Common.HRResource.GetResource("参数DutyID不能为空！", "009019030414"));
                PositionDescDuty.Update(new Guid(hdDutyID.Value), position.Description.ID, DutySerialNo.Text, DutyDesc.Text, weight);

                //跟随职责说明修改同时修改目标中对应的tb中应用的职责说明                    
                string Update_ObjDuty = @"UPDATE AP_Objective SET Content=?
						 WHERE (DutyID = ? AND  IsAppraisal = 0)";
                // The positional ? markers are filled in order: first the description, capped as
                // NVarChar 2000, then the duty ID. Only objectives with IsAppraisal 0 are changed.
                DbUtils.RunCommand(Update_ObjDuty, DbUtils.MakeNVarCharInParam("", DutyDesc.Text, 2000), DbUtils.MakeGuidInParam("", new Guid(hdDutyID.Value)));

                // Edit mode always closes after saving, whatever cbxContinue says.
                Window_Close();

            }
        }
    }
}
