/*
 * Adds one evaluation method (a survey group) to the appraisal solution named by the solutionId
 * query value. OnInit gathers the controls of seventeen evaluation slots into parallel arrays,
 * where position i means the same slot in every array. Page_Load sets slot visibility and captions
 * from ExamType, loads the solution, and fills the assigner labels from survey types in the
 * session language. lknSave_Click rejects a duplicate name or a second default group, then creates
 * the group and, for each slot, either removes it or sets its questionnaire, weight, option flags
 * and performers. Results reach the browser as a script in ltscript, which Page_Load clears on
 * every request.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Infomation;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Workflow.BusinessFacade;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 评价方案中,建立评价方式的页面
    /// </summary>
    public class SurveyGroupCreate : Kingdee.HR.Base.KDBasePage 
    {
        //方案 
        protected Guid solutionId;
        //公司编码
        protected String companyCode;
        //当前方案已经存在的考核期间
        protected string existAppraisalPeriod;
        //页面中当前评价方式的名称
        protected TextBox txt_survey_name;

        //标记当前方案是否已经存在默认的所有者评价
        protected string ExistDefaultGroup;

        /// <summary>
        /// Slot inclusion checkboxes. OnInit fills this array and every other slot array below with
        /// seventeen entries in one shared order. The load and save loops index all of them by the
        /// same i, so an entry moved in one array must be moved in all of them.
        /// </summary>
        protected CheckBox[] _checkboxies;
        /// <summary>
        /// Per-slot option saved as IsAddNote. Slot 0 holds checkbox_2 and slot 8 holds checkbox_1,
        /// so a control's number is not its slot index.
        /// </summary>
        protected CheckBox[] _checkboxs;
        /// <summary>
        /// Per-slot option saved as IsViewPrecessPlanMange, in the same slot order as _checkboxs.
        /// </summary>
        protected CheckBox[] _checkboxViewPlan;
        /// <summary>
        /// Weight of each slot as percent text, which is parsed and divided by 100 on save.
        /// </summary>
        protected TextBox[] _textboxies;
        protected TextBox[] _survey_name_textboxies;
        /// <summary>
        /// Questionnaire id of each slot as Guid text, read on save for checked slots only.
        /// </summary>
        protected HtmlInputHidden[] _hiddens;
        /// <summary>
        /// Serialized performer list per slot. Entries are null except at indices 3 to 7 and 12 to
        /// 16, and those are the only indices the save loop reads.
        /// </summary>
        protected HtmlInputHidden[] _survey_performer_list_hiddens;
        /// <summary>
        /// Loaded only on the first request, so a postback starts with it null and lknSave_Click
        /// loads it again.
        /// </summary>
        protected Solution solution;
        
        /// <summary>
        /// Sets one localized caption on all seventeen view-plan checkboxes. It runs on every
        /// request, called from Page_Load.
        /// </summary>
        private void IniViewPlanCheckbox()
        {
            _isViewPlanText = HRResource.GetResource("计划及过程管理","009036044210");
            checkboxViewPlan_1.Text = _isViewPlanText;
            checkboxViewPlan_2.Text = _isViewPlanText;
            checkboxViewPlan_3.Text = _isViewPlanText;
            checkboxViewPlan_4.Text = _isViewPlanText;
            checkboxViewPlan_5.Text = _isViewPlanText;
            checkboxViewPlan_6.Text = _isViewPlanText;
            checkboxViewPlan_7.Text = _isViewPlanText;
            checkboxViewPlan_8.Text = _isViewPlanText;
            checkboxViewPlan_9.Text = _isViewPlanText;
            checkboxViewPlan_10.Text = _isViewPlanText;
            checkboxViewPlan_11.Text = _isViewPlanText;
            checkboxViewPlan_12.Text = _isViewPlanText;
            checkboxViewPlan_13.Text = _isViewPlanText;
            checkboxViewPlan_14.Text = _isViewPlanText;
            checkboxViewPlan_15.Text = _isViewPlanText;
            checkboxViewPlan_16.Text = _isViewPlanText;
            checkboxViewPlan_17.Text = _isViewPlanText;
        }

        #region 页面加载
        /// <summary>
        /// Runs on every request, after OnInit has built the slot arrays. Button captions and the
        /// view text are reset each time. The rest of the setup runs only on the first request,
        /// because control properties set there are carried into postbacks by view state.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SurveyGroupCreate));
            
            btnOk.Text = HRResource.GetResource("确定","009036039732");
            btnCancel.Text = HRResource.GetResource("取消","009036039579");

            // Field values do not survive between requests, so this text is reloaded each time and
            // then cleared again below when ExamType is "1".
            _setViewText = HRResource.GetResource("可查看：", "009036044211");
            IniViewPlanCheckbox(); 
            // Literal text is kept in view state, so clearing it here stops an alert from an
            // earlier response from being sent again.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // Stored in view state so the postback branch below can test the same value.
                ViewState["ExamType"] = Request["ExamType"].Trim();
                if (Request["solutionId"] != null && Request["solutionId"] != string.Empty)
                    solutionId = new Guid(Request["solutionId"]);

                int i;
                // When ExamType is "1", the view text, panels b and c and both per-slot option
                // checkboxes are hidden. Any other value shows them and gives them localized
                // captions.
                if (ViewState["ExamType"].ToString() == "1")
                {
                    _setViewText = "";
                    panel_b.Visible = false;
                    panel_c.Visible = false;
                    for (i = 0; i < _checkboxies.Length; i++)
                    {
                        _checkboxs[i].Visible = false;
                        _checkboxViewPlan[i].Visible = false;
                    }
                }
                else
                {
                    panel_b.Visible = true;
                    panel_c.Visible = true;
                    for (i = 0; i < _checkboxies.Length; i++)
                    {
                        _checkboxs[i].Visible = true;
                        _checkboxs[i].Text = HRResource.GetResource("个人绩效总结","009036044209");
                        _checkboxViewPlan[i].Text = HRResource.GetResource("计划及过程管理", "009036044210");
                        _checkboxViewPlan[i].Visible = true;
                    }
                }

                companyCode = Request["companyCode"];
                existAppraisalPeriod = Request["existAppraisalPeriod"];
                // new Guid needs the solutionId query value in Guid format; unlike the check
                // above, this line has no guard.
                solution = Solution.GetSolution(new Guid(Request["solutionId"]));

                ViewState["CustomSequence"] = solution.CustomSequence;

                // ExistDefaultGroup holds the string "true" or "false", not a bool.
                if (solution.IsExistDefaultSurveyGroup())
                {
                    ExistDefaultGroup = "true";				
                }
                else
                {
                    ExistDefaultGroup = "false";				
                }

                //处理发送类型
                if (solution.FSendSurveyMode == SendSurveyModeEnum.NotAutoSend)
                {
                    // When the send mode is NotAutoSend, the note options stay visible but
                    // disabled, so they post back unchecked.
                    for (i = 0; i < _checkboxies.Length; i++)
                    {
                        _checkboxs[i].Enabled = false;
                    }
                }

                // Survey types are read fresh on each first load, and only the rows filtered below
                // are used.
                DataTable dt = SurveyType.GetCurrentSurveyType();

                // Rows are ordered by id ascending, and row j labels _lbAssigners[j]. The row
                // order therefore fixes which label gets which description.
                DataRow[] ds = dt.Select("fparentid=4","id asc");

                //多语言处理
               string cultureName = this.Session["CurrentLanguage"].ToString().ToLower();

                // Each label takes the description column for the session language. "zh-cht" and
                // "en" pick their own columns, and any other value falls back to DESCRIPTION.
                for (int j = 0; j < ds.Length;j++ )
                {
                    //“HRMS_SIMPLECH”:"中文简体","HRMS_TRADCH":"中文繁体","HRMS_INTER":"英文"
                    if (cultureName == "zh-cht")
                    {
                        _lbAssigners[j].Text = ds[j]["DESCRIPTION_CHT"].ToString();
                    }
                    else if (cultureName == "en" )
                    {
                        _lbAssigners[j].Text = ds[j]["DESCRIPTION_EN"].ToString();
                    }
                    else
                    {
                        _lbAssigners[j].Text = ds[j]["DESCRIPTION"].ToString();
                    }
                }              
            }
            else
            {
                // On postback only the view text needs recomputing, because the field was reset to
                // the resource text at the top of this method.
                if (ViewState["ExamType"].ToString() == "1")
                {
                    _setViewText = "";
                }
            }
        }
        #endregion

        #region 方法 初始化
        /// <summary>
        /// Disables and unchecks every note option when the solution's send mode converts to 0. For
        /// any other mode it changes nothing.
        /// </summary>
        private void initCheckBox()
        {
            solution = Solution.GetSolution(new Guid(Request["solutionId"]));
            int classifyType = (int)solution.FSendSurveyMode;
            for (int i = 0; i < _checkboxies.Length; i++)
            {
                if (classifyType == 0)
                {
                    _checkboxs[i].Enabled = false;
                    _checkboxs[i].Checked = false;
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// Caption shared by all view-plan checkboxes; IniViewPlanCheckbox sets it on every
        /// request.
        /// </summary>
        protected string _isViewPlanText;
        /// <summary>
        /// Handles the OK button. Two checks run first, and each failure shows an alert and returns
        /// before anything is created: a group with the same name already in the solution, or the
        /// default flag set when the solution already has a default group. show is 1 for a new
        /// default group and 0 otherwise.
        /// </summary>
        private void lknSave_Click(object sender, System.EventArgs e)
        {
            int show;
            SurveyGroup surveyGroup = new SurveyGroup();
            // On this postback the field is still null, because Page_Load loads it only on the
            // first request.
            if (solution == null)
            {
                solution = Solution.GetSolution(new Guid(Request["solutionId"])); 
            }
            if (solution.IsExistSurveyGroupName(txt_survey_name.Text.ToString()))
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 该评价方案已经存在！ ","009036044198") + "');";
                return;
            }

            // show is assigned on every path that gets past this block, so it is always set before
            // CreateSurveyGroup is called.
            bool isChecked = chkDefaultFlag.Checked;
            if (isChecked)
            {
                if (solution.IsExistDefaultSurveyGroup())
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 已经存在默认的评价方案！ ","009036044199") + "');";
                    return;
                }
                else
                    show = 1;
            }
            else
                show = 0;
            // Any exception inside reaches the catch, which alerts failure and closes the window.
            // This covers parsing, lookups and the solution and group calls, including those made
            // after CreateSurveyGroup has already returned.
            try
            {
                // Questionnaire ids and weights of checked slots are parsed before the group is
                // created, so invalid input creates nothing.
                for (int i = 0; i < _checkboxies.Length; i++)
                {
                    if (_checkboxies[i].Checked)
                    {
                        new Guid(_hiddens[i].Value);
                        Decimal.Parse(_textboxies[i].Text);
                    }
                }
                //评价方案基本信息
                surveyGroup = solution.CreateSurveyGroup(txt_survey_name.Text.ToString(), show);				

                // Every one of the seventeen indices is visited: unchecked slots are removed from
                // the new group by index, and checked slots are set.
                for (int i = 0; i < _checkboxies.Length; i++)
                {
                    if (_checkboxies[i].Checked == false)
                    {
                        surveyGroup.RemoveSurvey(i);
                    }
                    else
                    {
                        // The pre-check above already parsed this id and weight, so a bad format
                        // cannot first appear at this point.
                        Guid questionaryId = new Guid(_hiddens[i].Value);
                        Questionary questionary = Questionary.GetQuestionary(questionaryId);
                        // A weight text of "30" gives 0.30, and "12.5" gives 0.125.
                        decimal percent = Decimal.Parse(_textboxies[i].Text)/100;//注意100是decimal类型，单位是%
                        int IsAddNote = 0;
                        // In this branch the slot is already checked, so the flag follows the note
                        // checkbox alone. The same holds for the view-plan flag below.
                        if (_checkboxies[i].Checked && _checkboxs[i].Checked)
                            IsAddNote = 1;//可追加意见
                        else
                            IsAddNote = 0;
                        int IsViewPrecessPlanMange = 0;
                        if (_checkboxies[i].Checked && _checkboxViewPlan[i].Checked)
                            IsViewPrecessPlanMange = 1;//可查看计划及过程管理
                        else
                            IsViewPrecessPlanMange = 0;

                        // i is the slot position shared with SurveyGroup, so changing the array
                        // order in OnInit changes which survey each slot writes to.
                        Survey survey = surveyGroup.SetSurvey(i, questionary, percent, IsAddNote, IsViewPrecessPlanMange);
                        // The range picks indices 3 to 7 and 12 to 16, which are exactly the
                        // non-null entries of _survey_performer_list_hiddens, so the lookup below
                        // never reads a null slot.
                        if ((i > 2 && i < 8) || (i > 11 && i < 17))//被评人可以设置考评者，所以需要清空考评者表，并重新赋值
                        {
                            survey.ClearPerformer();
                            // An empty or missing list leaves the survey with no performers after
                            // the clear.
                            string param_value = _survey_performer_list_hiddens[i].Value;
                            if (param_value != null && param_value.Length != 0)
                            {
                                // Employees are added in the order their ids appear in the hidden
                                // field.
                                ArrayList list = EmployeeListDeserialize(param_value);
                                foreach (Employee employee in list)
                                {
                                    survey.AddPerformer(employee);
                                }
                            }
                        }
                    }                    
                }                

            }
            catch
            {
                // The window closes after this alert, and pageReturnValue is not set.
                ltscript.Text ="alert('" + HRResource.GetResource(" 新增失败！","009036044200") + "');window.close();";
                return;
            }
            // Reached only when the try block finished. The script sets pageReturnValue to 'true'
            // before closing the window, which the failure script does not.
            ltscript.Text = "alert('" + HRResource.GetResource(" 新增成功！", "009036044201") + "');pageReturnValue='true';window.close();";
        }
        /// <summary>
        /// Turns a performer list string into Employee objects. Entries are separated by '|', and
        /// only the text before the first '~' of each is used as the employee id, so "idA~x|idB~y"
        /// looks up idA and then idB. Callers pass only non-empty strings, since an empty one would
        /// split into a single empty entry.
        /// </summary>
        private ArrayList EmployeeListDeserialize(string pram_value)
        {
            string array = pram_value;
            string[] tempArray = array.Split('|');

            ArrayList list = new ArrayList(tempArray.Length);
            for (int i=0; i<tempArray.Length; i++)
            {
                string s = tempArray[i];
                // An entry with no '~' is taken whole as the id. A value that is not a Guid
                // throws, and lknSave_Click's catch handles it.
                string empId = s.Split('~')[0];
                Employee employee = Employee.GetEmployee(new Guid(empId));
                // Ids with no matching employee are skipped, so the list can be shorter than the
                // number of entries.
                if (employee != null)
                {
                    list.Add(employee);
                }
            }
            return list;
        }

        #endregion	
        /// <summary> 
        /// 是否默认评价方式
        /// </summary>
        protected CheckBox chkDefaultFlag;
        /// <summary> 
        /// 输出java格式的脚本
        /// </summary>
        protected Literal ltscript;

        /// <summary>
        /// InitializeComponent attaches the Load and OK click handlers before base.OnInit. The slot
        /// arrays are built here, before Load, because Page_Load and lknSave_Click index into them.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

            // Slot order is a, b, c, 1 to 5, d, e, f, g, 6 to 10. Every array below lists its
            // controls in this order.
            _checkboxies = new CheckBox[]
            {
                survey_checkbox_a, survey_checkbox_b, survey_checkbox_c,
                survey_checkbox_1, survey_checkbox_2, survey_checkbox_3, survey_checkbox_4, survey_checkbox_5,
                survey_checkbox_d, survey_checkbox_e, survey_checkbox_f, survey_checkbox_g,
                survey_checkbox_6, survey_checkbox_7, survey_checkbox_8, survey_checkbox_9, survey_checkbox_10
            };
            _checkboxs = new CheckBox[]
            {
                checkbox_2, checkbox_4, checkbox_5,
                checkbox_7, checkbox_8, checkbox_9, checkbox_10, checkbox_11,
                checkbox_1, checkbox_6, checkbox_3, checkbox_12,
                checkbox_13, checkbox_14, checkbox_15, checkbox_16, checkbox_17
            };
            _checkboxViewPlan = new CheckBox[]
            {
                checkboxViewPlan_2, checkboxViewPlan_4, checkboxViewPlan_5,
                checkboxViewPlan_7, checkboxViewPlan_8, checkboxViewPlan_9, checkboxViewPlan_10, checkboxViewPlan_11,
                checkboxViewPlan_1, checkboxViewPlan_6, checkboxViewPlan_3, checkboxViewPlan_12,
                checkboxViewPlan_13, checkboxViewPlan_14, checkboxViewPlan_15, checkboxViewPlan_16, checkboxViewPlan_17
            };
            _textboxies = new TextBox[]
            {
                txt_survey_a_weight, txt_survey_b_weight, txt_survey_c_weight,
                txt_survey_1_weight, txt_survey_2_weight, txt_survey_3_weight, txt_survey_4_weight, txt_survey_5_weight,
                txt_survey_d_weight, txt_survey_e_weight, txt_survey_f_weight, txt_survey_g_weight,
                txt_survey_6_weight, txt_survey_7_weight, txt_survey_8_weight, txt_survey_9_weight, txt_survey_10_weight
            };
            _survey_name_textboxies = new TextBox[]
            {
                txt_survey_a_name, txt_survey_b_name, txt_survey_c_name,
                txt_survey_1_name, txt_survey_2_name, txt_survey_3_name, txt_survey_4_name, txt_survey_5_name,
                txt_survey_d_name, txt_survey_e_name, txt_survey_f_name, txt_survey_g_name,
                txt_survey_6_name, txt_survey_7_name, txt_survey_8_name, txt_survey_9_name, txt_survey_10_name
            };
            _hiddens = new HtmlInputHidden[]
            {
                survey_questionary_a, survey_questionary_b, survey_questionary_c,
                survey_questionary_1, survey_questionary_2, survey_questionary_3, survey_questionary_4, survey_questionary_5,
                survey_questionary_d, survey_questionary_e, survey_questionary_f, survey_questionary_g,
                survey_questionary_6, survey_questionary_7, survey_questionary_8, survey_questionary_9, survey_questionary_10
            };
            //只有被评人可设置考评者的评价方式才有考评者列表
            _survey_performer_list_hiddens = new HtmlInputHidden[]
            {
                null, null, null,
                survey_performer_list_1, survey_performer_list_2, survey_performer_list_3, survey_performer_list_4, survey_performer_list_5,
                null, null, null, null,
                survey_performer_list_6, survey_performer_list_7, survey_performer_list_8, survey_performer_list_9, survey_performer_list_10
            };
            // Ten assigner labels, filled in row order by Page_Load. This array is separate from
            // the seventeen-slot arrays and does not follow their order.
            _lbAssigners = new Label[]
            {
                lbAssigner1, lbAssigner2, lbAssigner3, lbAssigner4, lbAssigner5,
                lbAssigner6, lbAssigner7, lbAssigner8, lbAssigner9, lbAssigner10
            };
        }

        /// <summary>
        /// The OK button saves through lknSave_Click, and Load runs Page_Load.
        /// </summary>
        private void InitializeComponent()
        {    
            this.btnOk.Click += new System.EventHandler(this.lknSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        protected Label lbAssigner1;
        protected Label lbAssigner2;
        protected Label lbAssigner3;
        protected Label lbAssigner4;
        protected Label lbAssigner5;
        protected Label lbAssigner6;
        protected Label lbAssigner7;
        protected Label lbAssigner8;
        protected Label lbAssigner9;
        protected Label lbAssigner10;

        /// <summary>
        /// Built in OnInit and indexed by survey-type row position in Page_Load.
        /// </summary>
        Label[] _lbAssigners;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        protected System.Web.UI.WebControls.CheckBox survey_checkbox_a;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_b;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_c;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_d;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_e;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_f;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_1;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_2;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_3;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_4;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_5;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_g;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_6;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_7;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_8;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_9;
        protected System.Web.UI.WebControls.CheckBox survey_checkbox_10;

        //追加选项
        protected System.Web.UI.WebControls.CheckBox checkbox_1;
        protected System.Web.UI.WebControls.CheckBox checkbox_2;
        protected System.Web.UI.WebControls.CheckBox checkbox_3;
        protected System.Web.UI.WebControls.CheckBox checkbox_4;
        protected System.Web.UI.WebControls.CheckBox checkbox_5;
        protected System.Web.UI.WebControls.CheckBox checkbox_6;
        protected System.Web.UI.WebControls.CheckBox checkbox_7;
        protected System.Web.UI.WebControls.CheckBox checkbox_8;
        protected System.Web.UI.WebControls.CheckBox checkbox_9;
        protected System.Web.UI.WebControls.CheckBox checkbox_10;
        protected System.Web.UI.WebControls.CheckBox checkbox_11;
        protected System.Web.UI.WebControls.CheckBox checkbox_12;
        protected System.Web.UI.WebControls.CheckBox checkbox_13;
        protected System.Web.UI.WebControls.CheckBox checkbox_14;
        protected System.Web.UI.WebControls.CheckBox checkbox_15;
        protected System.Web.UI.WebControls.CheckBox checkbox_16;
        protected System.Web.UI.WebControls.CheckBox checkbox_17;


        //可查看计划。过程管理选项
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_1;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_2;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_3;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_4;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_5;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_6;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_7;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_8;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_9;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_10;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_11;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_12;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_13;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_14;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_15;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_16;
        protected System.Web.UI.WebControls.CheckBox checkboxViewPlan_17;
		
        protected System.Web.UI.WebControls.TextBox txt_survey_a_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_b_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_c_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_d_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_e_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_f_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_1_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_2_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_3_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_4_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_5_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_g_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_6_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_7_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_8_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_9_weight;
        protected System.Web.UI.WebControls.TextBox txt_survey_10_weight;
		
        protected System.Web.UI.WebControls.TextBox txt_survey_a_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_b_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_c_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_d_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_e_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_f_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_1_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_2_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_3_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_4_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_5_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_g_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_6_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_7_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_8_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_9_name;
        protected System.Web.UI.WebControls.TextBox txt_survey_10_name;


        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_a;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_b;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_c;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_d;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_e;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_f;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_g;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_questionary_10;

        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_3;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_4;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_5;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_6;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_7;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_8;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_9;
        protected System.Web.UI.HtmlControls.HtmlInputHidden survey_performer_list_10;


        /// <summary>
        /// Hidden when ExamType is "1" and shown otherwise; this is set only on the first request.
        /// </summary>
        protected Panel panel_b;
        protected Panel panel_c;
        /// <summary>
        /// Localized view caption, which is empty when ExamType is "1". It is recomputed on every
        /// request, including postbacks.
        /// </summary>
        protected string _setViewText;
    }
}
