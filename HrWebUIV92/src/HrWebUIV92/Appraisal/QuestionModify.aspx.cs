/*
 * Adds or edits one question of a questionnaire in an ASP.NET Web Forms dialog. On first load,
 * Page_Load keeps the questionnaire id from the query string in ViewState. It then either prepares
 * a blank item numbered after the last one, or calls LoadQuestion, which fills the fields and sets
 * inputType, levelGroupId and levelScoreId. InputControl, initLevelList and LevelScoreList read
 * those three fields right after, so LoadQuestion must run before them. OKBtn_Click renumbers
 * sequences and appends or updates the item, then either resets the form for the next entry or
 * emits script that closes the window. The previous and next handlers move between items by
 * sequence number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public class QuestionModify : KDBasePage
    {
        /// <summary>
        /// Set only by LoadQuestion and read in the same request; a new page object starts them at
        /// "", which means no level group is chosen.
        /// </summary>
        protected string levelGroupId = "";
        protected string levelScoreId = "";

        /// <summary>
        /// Hooking Page_Init here lets InitializeComponent wire the Load and click handlers before
        /// the Load event fires.
        /// </summary>
        public QuestionModify()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }
        
        /// <summary>
        /// 初始化分级评价等级
        /// </summary>
        private void initLevelList(string levelGroupId)
        {
            // Lists groups from LevelScoreGroup.List(1) whose LevelScoreMetric lies inside the
            // questionnaire's point range, and selects the one matching levelGroupId; e.g. with
            // point "0-100", a group with metric 100 is kept and one with metric 150 is skipped.
            ddlLevel.Items.Clear();
            DataTable dt = LevelScoreGroup.List(1);
            decimal pointLow = 0;
            decimal pointHighe = 0;
            try
            {
                // If ViewState["point"] is missing or lacks a "low-high" form, the empty catch
                // leaves both bounds at 0, so only groups with metric 0 pass.
                string point = ViewState["point"].ToString().Trim();
                string[] pointArr = point.Split('-');
                pointLow = System.Convert.ToDecimal(pointArr[0].Trim());
                pointHighe = System.Convert.ToDecimal(pointArr[1].Trim());

            }
            catch { }

            decimal metric = 0;
            // level tracks the index of the item just added, because skipped rows add no item; it
            // starts at -1 so the first added item is index 0.
            int level = -1;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                metric = System.Convert.ToDecimal(dt.Rows[i]["LevelScoreMetric"].ToString().Trim());
                if (metric < pointLow || metric > pointHighe) continue;
                ddlLevel.Items.Add(new ListItem(dt.Rows[i]["Name"].ToString(), dt.Rows[i]["ID"].ToString()));
                level++;
                if (dt.Rows[i]["ID"].ToString().Trim() == levelGroupId)
                {
                    ddlLevel.Items[level].Selected = true;
                }
            }
            // The blank entry goes in after selection, at index 0; the selected ListItem keeps its
            // flag, and with no match the list falls back to the blank first entry.
            ddlLevel.Items.Insert(0, "");
        }

        /// <summary>
        /// Fills ddlFixLevel with the scores of the given group and selects the one whose ID
        /// matches levelScoreId, ignoring case; with an empty group id the list is left as it was.
        /// </summary>
        private void LevelScoreList(string levelGroupId, string levelScoreId)
        {
            if (levelGroupId != "")
            {
                DataTable dt = new DataTable();
                dt = LevelScore.List(new Guid(levelGroupId));
                ddlFixLevel.Items.Clear();
                ddlFixLevel.Items.Insert(0, "");
                // Starts at 0, the blank entry, and is raised before each use, so the first score
                // row is selected at index 1.
                int ItemsNumber = ddlFixLevel.Items.Count - 1;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ddlFixLevel.Items.Add(new ListItem(dt.Rows[i]["Name"].ToString(), dt.Rows[i]["ID"].ToString()));
                    ItemsNumber++;
                    if (dt.Rows[i]["ID"].ToString().Trim().ToUpper() == levelScoreId.ToUpper())
                    {
                        ddlFixLevel.Items[ItemsNumber].Selected = true;
                    }
                }
            }
        }


        #region 控件申明
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        
        /// <summary>
        /// Space used to inject startup script
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// 当前评价项标识
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        /// <summary>
        /// 连续新增选项
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox cbContinue;
        /// <summary>
        /// 名称输入控件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtContent;
        /// <summary>
        /// 编号输入控件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtNumber;
        /// <summary>
        /// 分数输入控件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPoint;
        /// <summary>
        /// 说明输入控件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtAnswer;
        /// <summary>
        /// 提示信息
        /// </summary>
        protected System.Web.UI.WebControls.Label lbError;
        /// <summary>
        /// 权重输入控件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPercent;
        protected System.Web.UI.WebControls.Label lbMax;
        protected System.Web.UI.WebControls.LinkButton previous;
        protected System.Web.UI.WebControls.LinkButton next;
        protected System.Web.UI.WebControls.TextBox Textbox2;
        protected System.Web.UI.WebControls.Label Label2;
        /// <summary>
        /// 确定按钮控件
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton OKBtn;
        /// <summary>
        /// 分级评价列表控件
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlLevel;
        /// <summary>
        /// 输入类型
        /// </summary>
        protected int inputType;
        /// <summary>
        /// Per InputControl and OKBtn_Click, mode1 checked stands for inputType 0 and mode2 for
        /// inputType 1.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton mode1;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton mode2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidShow;
        protected System.Web.UI.WebControls.LinkButton lbSend;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkShow;
        protected System.Web.UI.WebControls.DropDownList ddlFixLevel;
        #endregion

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(QuestionModify));
            lbError.Text = "";
            if (!IsPostBack)
            {
                // The id is kept in ViewState so postback handlers can reload the questionnaire;
                // new Guid throws if the query string value is missing or malformed.
                ViewState["QuestionaryID"] = Request.QueryString["QuestionaryID"];
                Questionary questionary = Questionary.GetQuestionary(new Guid(ViewState["QuestionaryID"].ToString()));

                // The box shows the point range followed by a localized unit text, while
                // ViewState["point"] keeps the bare range for initLevelList.
                txtPoint.Text = questionary.PointType + HRResource.GetResource("分","009036043478");
                ViewState["point"] = questionary.PointType;
                try
                {
                    string[] point = txtPoint.Text.Split('-');
                    ViewState["pointLow"] = int.Parse(point[0].Trim());
                    ViewState["poinHige"] = int.Parse(point[1].Trim());
                }
                catch 
                {
                    ViewState["pointLow"] = "0";
                    ViewState["poinHige"] = "0";
                }
                
                string logId = Request.QueryString["logid"];
                // An empty or absent logid means a new item: the continue option is offered and
                // pre-checked when the query has continue=yes.
                if (logId == null || logId == "")
                {
                    logid.Value = "";
                    cbContinue.Visible = true;
                    if (Request["continue"] == "yes")
                    {
                        cbContinue.Checked = true;
                    }
                    // For a new item, the remaining spare weight of the questionnaire is the
                    // maximum weight it may take.
                    lbMax.Text = questionary.SpareWeight.ToString("0.00");
                    // A new item defaults to one past the current highest sequence number.
                    int MaxNum = questionary.GetMaxNum() + 1 ;
                    txtNumber.Text = MaxNum.ToString();
                    cbContinue.Disabled = false;
                }
                else
                {
                    // Editing an existing item shows navigation and locks the continue option,
                    // since continuous entry only applies to adding.
                    previous.Visible = true;
                    next.Visible = true;
                    cbContinue.Disabled = true;
                    LoadQuestion(questionary, logId);
                    // Navigation is disabled at the ends: previous at sequence 1, next at the
                    // highest sequence.
                    if (int.Parse(txtNumber.Text) == 1)
                        previous.Enabled = false;
                    if (int.Parse(txtNumber.Text) == questionary.GetMaxNum())
                        next.Enabled = false;
                }
                // New items get inputType 2, which InputControl treats as neither mode, leaving
                // both radios unchecked.
                if (logid.Value == "")
                {
                    inputType = 2;
                }
                InputControl(inputType);
                initLevelList(levelGroupId);
                LevelScoreList(levelGroupId, levelScoreId);
                // When no level group ended up selected, the form is forced into direct score mode
                // and the score list is emptied.
                if (ddlLevel.SelectedValue.ToString() == "")
                {
                    InputControl(0);
                    ddlFixLevel.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Mode 1 enables both level lists and checks chkShow; mode 0 checks mode1 and disables
        /// them; any other value clears both radios and disables the level controls.
        /// </summary>
        private void InputControl(int inputType)
        {
            if (inputType == 1)
            {
                mode1.Checked = false;
                mode2.Checked = true;
                ddlLevel.Enabled = true;
                chkShow.Disabled = false;
                ddlFixLevel.Enabled = true;
                chkShow.Checked = true;
            }
            else if (inputType == 0)
            {
                mode1.Checked = true;
                mode2.Checked = false;
                ddlLevel.Enabled = false;
                chkShow.Disabled = true;
                ddlFixLevel.Enabled = false;
                chkShow.Checked = false;
            }
            else
            {
                mode1.Checked = false;
                mode2.Checked = false;
                ddlLevel.Enabled = false;
                chkShow.Disabled = true;
                ddlFixLevel.Enabled = false;
                chkShow.Checked = false;
            }
        }

        private void LoadQuestion(Questionary questionary, string logid)
        {
            this.logid.Value = logid;
            Question question = Question.GetQuestion(new Guid(this.logid.Value));
            txtNumber.Text = question.Sequence.ToString();
            // The item's own weight is added back to the spare weight because editing may reassign
            // it; e.g. spare 20 and weight 30 show a maximum of 50.00.
            decimal max = questionary.SpareWeight + question.Weight;
            lbMax.Text = max.ToString("0.00");
            txtContent.Text = question.Content;
            txtAnswer.Text = question.Description;
            txtPercent.Text = question.Weight.ToString("0.00");
            inputType = question.InputType;
            levelGroupId = question.LevelGroupId.ToString();
            levelScoreId = question.LevelScoreId.ToString();
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        #region Web Form Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSend.Click += new System.EventHandler(this.send_click);
            this.ddlLevel.SelectedIndexChanged += new System.EventHandler(this.levle_change);
            this.previous.Click += new System.EventHandler(this.previous_Click);
            this.next.Click += new System.EventHandler(this.next_Click);
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_sure_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
            
        }
        #endregion


        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            // Reloaded on each click so the referenced flag and the max sequence are current.
            Questionary questionary = Questionary.GetQuestionary(new Guid(ViewState["QuestionaryID"].ToString()));

            // A questionnaire that is already referenced cannot have its items changed; a red
            // message is shown and nothing is saved.
            if (questionary.IsReference)
            {
                lbError.Text = HRResource.GetResource("当前问卷已引用，不能进行此项操作！","009036043488");
                lbError.ForeColor = Color.Red;
                return;
            }
            int Num = int.Parse(txtNumber.Text);
            int max = questionary.GetMaxNum();
            // Any state other than mode1 checked is saved as level mode 1, including when neither
            // radio is checked.
            if (mode1.Checked)
            {
                inputType = 0;
            }
            else
            {
                inputType = 1;
            }
            
            Guid LevelScoreGroupID = Guid.Empty;
            Guid LevelScoreID = Guid.Empty;
            // A blank selection in either list is saved as Guid.Empty.
            if (ddlLevel.SelectedValue.ToString() != "")
            {
                LevelScoreGroupID = new Guid(ddlLevel.SelectedValue.ToString());
            }
            if (ddlFixLevel.SelectedValue.ToString() != "")
            {
                LevelScoreID = new Guid(ddlFixLevel.SelectedValue.ToString());
            }
            if (logid.Value == "")
            {
                try
                {
                    decimal weight = decimal.Parse(txtPercent.Text);
                    // A number past the end is clamped to max+1, e.g. max 5 and entered 9 gives 6;
                    // a smaller number first calls UpdateQuestionNum(Num, true) and the item is
                    // then appended at that number.
                    if (Num < max + 1)
                    {
                        questionary.UpdateQuestionNum(Num, true);
                    }
                    else
                    {
                        txtNumber.Text = (max + 1).ToString();
                    }
                    questionary.AppendItem(int.Parse(txtNumber.Text), txtContent.Text,
                        txtAnswer.Text, weight, inputType, LevelScoreGroupID,LevelScoreID);
                    // In continue mode the page stays open with the number raised by one and the
                    // text and weight fields cleared for the next entry.
                    if (cbContinue.Checked)
                    {
                        int nextNumber = int.Parse(txtNumber.Text) + 1;
                        txtNumber.Text = nextNumber.ToString();
                        txtContent.Text = "";
                        txtAnswer.Text = "";
                        txtPercent.Text = "0";
                        lbMax.Text = questionary.SpareWeight.ToString("0.00");
                        lbError.Text = HRResource.GetResource("添加成功！","009036043489");
                        lbError.ForeColor = Color.Green;
                    }
                    else
                    {
                        // The Literal renders this script, which hands the questionnaire id back
                        // through m_dictReturn and closes the dialog.
                        ltscript.Text = "m_dictReturn = '" + ViewState["QuestionaryID"].ToString() + "'; window.close();";
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure while adding, including a non-numeric weight, shows a warning
                    // with the exception text.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("添加失败！","009036040024"), ex.Message.ToString()));
                }
            }
            else
            {
                try
                {
                    Question question = Question.GetQuestion(new Guid(logid.Value));
                    decimal weight = decimal.Parse(txtPercent.Text);
                    // Sequences are touched only when the number changed: UpdateQuestionNum is
                    // called with the old sequence and false, then with the new one and true.
                    if (question.Sequence != Num)
                    {
                        questionary.UpdateQuestionNum(question.Sequence, false);
                        // Unlike adding, the limit is max itself because the item already holds a
                        // number, e.g. max 5 and entered 8 gives 5.
                        if (Num < max)
                        {
                            questionary.UpdateQuestionNum(Num, true);
                        }
                        else
                        {
                            txtNumber.Text = (max).ToString();
                        }
                    }
                    question.Update(int.Parse(txtNumber.Text), txtContent.Text, txtAnswer.Text,
                        weight, inputType,LevelScoreGroupID, LevelScoreID);
                    ltscript.Text = "m_dictReturn = '" + ViewState["QuestionaryID"].ToString() + "'; window.close();";
                }
                catch
                {
                    // Any exception in this branch shows the same fixed message text, whatever its
                    // cause.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("修改失败！","009036043492"), HRResource.GetResource("输入的评价内容或者评价标准描述超过了1000个字","009036043494")));
                }
            }
        }
        /// <summary>
        /// 前一个，后一个事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void previous_Click(object sender, System.EventArgs e)
        {
            // Looks up the item at sequence current-1; Guid.Empty means there is none, and the
            // form stays unchanged.
            int current = int.Parse(txtNumber.Text);
            Guid itemID = Questionary.LocationQuestion(new Guid(ViewState["QuestionaryID"].ToString()), current - 1);
            if (itemID == Guid.Empty)
                return;
            Questionary questionary = Questionary.GetQuestionary(new Guid(ViewState["QuestionaryID"].ToString()));
            // Repeats the Page_Load setup order, since inputType and the level ids are valid only
            // after LoadQuestion.
            LoadQuestion(questionary, itemID.ToString());
            InputControl(inputType);
            initLevelList(levelGroupId);
            LevelScoreList(levelGroupId, levelScoreId);
            if (ddlLevel.SelectedValue.ToString() == "")
            {
                InputControl(0);
                ddlFixLevel.Items.Clear();
            }
            // After moving back, a later item exists, so next is re-enabled; previous is disabled
            // on reaching sequence 1.
            next.Enabled = true;
            if (current - 1 == 1)
                previous.Enabled = false;
        }

        private void next_Click(object sender, System.EventArgs e)
        {
            int current = int.Parse(txtNumber.Text);
            // Mirrors previous_Click one step forward; next is disabled once the loaded item has
            // the highest sequence number.
            Guid itemID = Questionary.LocationQuestion(new Guid(ViewState["QuestionaryID"].ToString()), current + 1);
            if (itemID == Guid.Empty)
                return;
            Questionary questionary = Questionary.GetQuestionary(new Guid(ViewState["QuestionaryID"].ToString()));
            LoadQuestion(questionary, itemID.ToString());
            InputControl(inputType);
            initLevelList(levelGroupId);
            LevelScoreList(levelGroupId, levelScoreId);
            if (ddlLevel.SelectedValue.ToString() == "")
            {
                InputControl(0);
                ddlFixLevel.Items.Clear();
            }
            previous.Enabled = true;
            if (current + 1 == questionary.GetMaxNum())
                next.Enabled = false;
        }

        /// <summary>
        /// A new group clears the description; it is refilled from the group's scores only when
        /// chkShow is checked.
        /// </summary>
        private void levle_change(object sender, System.EventArgs e)
        {
            txtAnswer.Text = "";
            if (chkShow.Checked)
            {
                searchLevel();
            }
        }

        /// <summary>
        /// Unlike levle_change, this handler always rebuilds the score list and description.
        /// </summary>
        private void send_click(object sender, System.EventArgs e)
        {
            searchLevel();
        }

        /// <summary>
        /// Rebuilds ddlFixLevel from the selected group and writes one description line per score
        /// as "Name.(score unit)Description".
        /// </summary>
        private void searchLevel()
        {
            string itemId = ddlLevel.SelectedValue.Trim();
            string answerText = "";
            DataTable dt = new DataTable();
            if (itemId != "")
            {
                dt = LevelScore.List(new Guid(itemId));
                ddlFixLevel.Items.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ddlFixLevel.Items.Add(new ListItem(dt.Rows[i]["Name"].ToString(), dt.Rows[i]["ID"].ToString()));
                    // The score is formatted to four decimals and ".0000" is removed, so 5 shows
                    // as "5" while 2.5 stays "2.5000".
                    answerText += dt.Rows[i]["name"] + ".(" + decimal.Parse(dt.Rows[i]["fvalue"].ToString()).ToString("0.0000").Replace(".0000", "") + HRResource.GetResource("分","009036041352") + ")" + dt.Rows[i]["Description"] + "\n";
                }
                // The blank entry is inserted after filling, at index 0, so no score is
                // preselected.
                ddlFixLevel.Items.Insert(0, "");
                if (answerText != "")
                {
                    // Drops the trailing newline left by the last line.
                    answerText = answerText.Substring(0, answerText.Length - 1);
                }
                txtAnswer.Text = answerText;
            }
            // Level mode is set even when no group is selected, which re-enables the level
            // controls.
            inputType = 1;
            InputControl(inputType);
        }
    }
}
