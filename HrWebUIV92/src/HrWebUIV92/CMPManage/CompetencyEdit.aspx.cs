/*
 * Adds, edits or shows read-only a competency and its per-level standards, based on the mode, id
 * and catetoryId query values. Page_Load turns those values into the _isView, _isEdit, _id and
 * _categoryId fields on every request, postbacks included. Bind_XGrid fills the grid only on the
 * first request. When OK is clicked, lbSure_Click checks that the code is unique, reads the grid
 * rows back from the grid XML and passes the competency and rows to DoSave inside
 * RunInTransaction. DoSave depends on the cell order Bind_XGrid set up; it also records match
 * rules when asked and, in add mode, can mark the category as a leaf and create a training course.
 */
using HRMSUIV92.UserControls.StandardControl;
using Kingdee.ERP.HRMS.SystemFrameworks;
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.HR.Base;

using System.Xml;
using Kingdee.ERP.HRMS.Web.UserComponent;

using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using System.Collections;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.CMPManage
{
    /// <summary>
    /// Page fields live for one request only, so the mode flags and ids are rebuilt from the query
    /// string on every load, before any click handler uses them.
    /// </summary>
    public class CompetencyEdit : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Filled from the catetoryId query value only when the mode is not view; otherwise it
        /// stays Guid.Empty.
        /// </summary>
        protected Guid _categoryId;
        /// <summary>
        /// Competency being edited or viewed; stays Guid.Empty in add mode, where lbSure_Click
        /// gives the new competency a fresh Guid instead.
        /// </summary>
        protected Guid _id;
        /// <summary>
        /// True only for mode=edit; it picks the grid layout and the branch that runs in
        /// lbSure_Click and DoSave.
        /// </summary>
        protected bool _isEdit;

        //参考查看
        private bool _isView;

        /// <summary>
        /// Permission code set on every load; it is protected, so the page markup can read it.
        /// </summary>
        protected string RangesCode = "";

        /// <summary>
        /// On a postback this runs before lbSure_Click, which is what lets the save path rely on
        /// the fields set here.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {

            this.PrepareResources(typeof(CompetencyEdit));

            //==============参考查看 ================
            //*****1、参考处理
            int state = SystemManager.K3Log.LogStart(this);
            // View mode needs an id and locks every input, including the course checkbox, so only
            // the stored values are shown.
            if (Request["mode"].ToLower() == "view")
            {
                if (Request["id"] != null && Request["id"] != "")
                {
                    _isView = true;
                    _id = new Guid(Request["id"]);

                    //==== 设置 ReadOnly ====
                    txtCode.ReadOnly = true;  //文本框
                    txtComment.ReadOnly = true;
                    txtRemark.ReadOnly = true;
                    KDXGrid1.ReadOnly = true;  //grid
                    cbxShowClass.Enabled = false;
                }
                else
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(@" id不能为空！", "009039048083") + "');window.close();";
                }

            }
            //*****2、参考结束

            
            else if (Request["catetoryId"] != null && Request["catetoryId"] != "")
            {
                _categoryId = new Guid(Request["catetoryId"]);
            }
            else
            {
                ltscript.Text = "alert('" + HRResource.GetResource("类型categoryId不能为空！", "009039048122") + "');window.close();";
            }
            //==============参考查看结束 ================

            //编辑素质
            if (Request["mode"].ToLower() == "edit")
            {
                // The course checkbox is disabled because DoSave creates a training course only
                // when adding.
                _isEdit = true;
                cbxShowClass.Enabled = false;
            }
            //查看素质
            if (_isEdit || _isView)
            {
                // Edit and view both load the competency by id; view mode already parsed the same
                // value above.
                if (Request["id"] != null && Request["id"] != "")
                {
                    _id = new Guid(Request["id"]);
                }
                else
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" id不能为空！", "009039048083") + "');window.close();";
                }
            }
            else
            {
                // Add mode: competencies can only be created on a category with no subcategories;
                // otherwise the request is handed to the shared error page.
                CompetencyCategory cc = new CompetencyCategory(_categoryId);
                if (cc.IsExistSubCategory())
                {
                    string rltErrMessage = Server.UrlEncode(HRResource.GetResource("该类型下已经存在子类型，请在子类型上创建素质指标！", "009039048084"));
                    string rltErrRedirectUrl = rltErrMessage;
                    // The URL-encoded message is passed twice in ErrMsg, once before and once
                    // after the '~'.
                    string rltErrMessageTemplate = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + rltErrMessage + "~" + rltErrRedirectUrl;
                    Server.Transfer(rltErrMessageTemplate, true);
                    return;
                }

            }
            // Reset on every request so a script set by an earlier postback is not rendered again.
            ltscript.Text = "";
            //权限管理
            //控制选择业务范围后，权限管理如何设置
            RangesCode = WebUtils.GetPermissionCode(new Guid[] { new Guid("1CB16615-2D1C-46FB-8427-8E894F1C5DB5") });
            // Captions, list items and the grid are set only on the first request; on postbacks
            // the drop-down keeps its items through view state and the hidden dates keep their
            // posted values.
            if (!IsPostBack)
            {
                cbxShowMatchScheme.Text = HRResource.GetResource("应用符合度规则方案", "009039048125");
                cbxShowClass.Text = HRResource.GetResource("是否添加相关培训课程", "009039048112");
                // The values "1" and "0" are later read with int.Parse into TrainClass.IsPublic,
                // so they must stay numeric.
                ddlIsPublic.Items.Add(new ListItem(HRResource.GetResource("是", "009039045554"), "1"));
                ddlIsPublic.Items.Add(new ListItem(HRResource.GetResource("否", "009039045530"), "0"));
                ddlIsPublic.SelectedIndex = 0;
                Bind_XGrid();
                // Both course validity dates default to today's short date in the server culture;
                // DoSave reads them back with DateTime.Parse.
                hdBeginDate.Value = DateTime.Now.ToShortDateString();
                hdEndDate.Value = DateTime.Now.ToShortDateString();
            }
            SystemManager.K3Log.LogEnd(state, 0);
        }

        /// <summary>
        /// Builds the grid columns and row XML. The select column's options are all CompetencyLevel
        /// names joined by '|,', then '$,', then the ids joined the same way. For example, levels A
        /// and B with ids g1 and g2 give 'A|,B$,g1|,g2'.
        /// </summary>
        private void Bind_XGrid()
        {
            // @@rows is replaced with the ROW elements built below, or with nothing in add mode,
            // which leaves an empty grid.
            string xml = @"<DATA>
										<ROWGROUP>
											@@rows
   									</ROWGROUP>
										<FUNCGROUP>		
										</FUNCGROUP>
									</DATA>
									";
            ArrayList list = CompetencyLevel.List();
            string optionsnames = "";
            string optionsvalues = "";
            foreach (CompetencyLevel cl in list)
            {
                if (optionsnames != "")
                {
                    optionsnames = optionsnames + "|,";
                }
                optionsnames = optionsnames + cl.Name;
                if (optionsvalues != "")
                {
                    optionsvalues = optionsvalues + "|,";
                }
                optionsvalues = optionsvalues + cl.ID;
            }
            string options = optionsnames + "$," + optionsvalues;
            string rows = "";
            // Edit and view get four columns. The first shows whether the standard is referenced
            // and carries the standard id in its tag. DoSave reads cells by position, so this
            // column and CELL order must stay in step with it.
            if (_isEdit || _isView)
            {
                KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(HRResource.GetResource("是否被引用", "009039048086"), ColumnType.text, "", "", "width:10%", "width:10%"));
                KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(HRResource.GetResource("素质指标级别", "009039048087"), ColumnType.select, options, "", "width:15%", "width:15%"));
                KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(HRResource.GetResource("级别说明", "009039048089"), ColumnType.textArea, "", "", "width:50%", "width:50%"));
                KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(HRResource.GetResource("级别备注", "009039048088"), ColumnType.textArea, "", "", "width:25%", "width:25%"));

                // Loads the stored competency into the text boxes and adds one row per stored
                // standard.
                Competency c = new Competency(_id);
                txtCode.Text = c.Code;
                txtComment.Text = c.Content;
                txtRemark.Text = c.Remark;
                ArrayList standards = CompetencyStandard.List(c.ID);
                foreach (CompetencyStandard cs in standards)
                {
                    string isRef = cs.IsRef ? HRResource.GetResource("是", "009039045554") : HRResource.GetResource("否", "009039045530");
                    // Cells in order: referenced flag with the standard id as tag, level name with
                    // the level id as value, description, comment. Free text goes through
                    // XmlUtils.ConvertXmlTag before it is placed in a single-quoted attribute.
                    rows = rows + "<ROW><CELL text='" + isRef + "' value='' tag='" + cs.ID + "'></CELL><CELL text='" + XmlUtils.ConvertXmlTag(cs.LevelName) + "' value='" + cs.LevelID + "' tag=''></CELL><CELL text='" + XmlUtils.ConvertXmlTag(cs.LevelDescription) + "' value='' tag=''></CELL><CELL text='" + XmlUtils.ConvertXmlTag(cs.Comment) + "' value='' tag=''></CELL></ROW>";
                }
            }
            else
            {
                // Add mode has no referenced column, so the level is cell 0 here, and the three
                // widths add up to 100% just as the four above do.
                KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(HRResource.GetResource("素质指标级别", "009039048087"), ColumnType.select, options, "", "width:15%", "width:15%"));
                KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(HRResource.GetResource("级别说明", "009039048089"), ColumnType.textArea, "", "", "width:50%", "width:50%"));
                KDXGrid1.Headers[0].Columns.Add(new HeaderColumn(HRResource.GetResource("级别备注", "009039048088"), ColumnType.textArea, "", "", "width:35%", "width:35%"));
            }
            xml = xml.Replace("@@rows", rows.ToString());
            KDXGrid1.DataXml = xml;
        }

        //保存
        private void lbSure_Click(object sender, EventArgs e)
        {
            // Parses the grid's current XML and collects every ROW element; DoSave turns each one
            // into a standard.
            string xml = KDXGrid1.DataXml;

            XmlDocument dom = new XmlDocument();
            dom.LoadXml(xml);
            XmlNodeList rows = dom.GetElementsByTagName("ROW");

            Competency c;
            // The code must be unique within the category. Edit passes its own _id so the
            // competency is not matched against itself; add passes Guid.Empty.
            if (_isEdit)
            {

                //素质编号校验（编辑时）
                if (Competency.IsExistCode(txtCode.Text, _categoryId, _id))
                {
                    // On a duplicate code only the alert is rendered and nothing is saved.
                    ltscript.Text = "alert('" + HRResource.GetResource("素质编号已经存在，请修改！", "009039048124") + "')";
                    return;
                }

                c = new Competency(_id);

            }
            else
            {
                //素质编号校验（新增时）
                if (Competency.IsExistCode(txtCode.Text, _categoryId, System.Guid.Empty))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("素质编号已经存在，请修改！", "009039048124") + "')";
                    return;
                }

                // The new competency gets its id here, before DoSave, so the standards and match
                // rules saved there can point at it.
                Guid id = Guid.NewGuid();
                c = new Competency();
                c.ID = id;
                c.CategoryID = _categoryId;
            }
            c.Code = txtCode.Text;
            c.Content = txtComment.Text;
            c.Remark = txtRemark.Text;
            // DoSave casts index 0 to the competency and index 1 to the ROW list, so this order
            // must be kept.
            object[] list = new object[2];
            list[0] = c;
            list[1] = rows;
            RunInTransaction call = new RunInTransaction();
            RunInTransactionWithParamsDelegate ms = new RunInTransactionWithParamsDelegate(DoSave);
            try
            {
                // Any exception that escapes the call is shown as a client-side warning and the
                // dialog stays open; pageReturnValue is set to true and the window closed only on
                // success.
                call.Run(ms, list);
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message, ""));
                return;
            }
            ltscript.Text = "pageReturnValue=true;window.close();";
        }

        /// <summary>
        /// Only when the match-scheme box is checked, creates one CompetencyRule per '|'-separated
        /// entry of hdMatchRules. Each entry holds three Guids separated by ',': competency level,
        /// real level, match. For example, 'a,b,c|d,e,f' gives two rules, each with a new id.
        /// </summary>
        private void SaveMatchRules(Guid CompetencyID)
        {
            if (!cbxShowMatchScheme.Checked)
            {
                return;
            }
            string strs = hdMatchRules.Value;
            char[] ss = { '|' };
            string[] s = strs.Split(ss);
            foreach (string str in s)
            {
                string[] team = str.Split(',');
                CompetencyRule rule = new CompetencyRule();
                rule.ID = Guid.NewGuid();
                rule.CompetencyID = CompetencyID;
                rule.CompetencyLevelID = new Guid(team[0]);
                rule.RealLevelID = new Guid(team[1]);
                rule.MatchID = new Guid(team[2]);
                rule.Save();
            }

        }
        /// <summary>
        /// Body run by RunInTransaction with the array built in lbSure_Click. It saves the
        /// competency first, then the match rules, then the grid rows as CompetencyStandard
        /// records.
        /// </summary>
        private void DoSave(params object[] paramsList)
        {
            Competency c = (Competency)paramsList[0];
            XmlNodeList rows = (XmlNodeList)paramsList[1];
            c.Save();
            //保存符合度规则
            SaveMatchRules(c.ID);
            ArrayList previousList = new ArrayList();
            ArrayList previousStandards = new ArrayList();
            if (_isEdit)
            {
                // Stored standards are read before any row is saved, so this list holds the state
                // before the save and can be compared with the posted rows afterwards.
                previousStandards = CompetencyStandard.List(c.ID);
            }
            foreach (XmlElement e in rows)
            {
                #region 保存级别
                //保存级别
                if (_isEdit)
                {
                    // Edit rows: the cell 0 tag holds the standard id (empty for rows added in the
                    // grid), the cell 1 value holds the level id, and the cell 2 and 3 texts hold
                    // the description and comment.
                    Guid id = Guid.Empty;
                    Guid levelID = Guid.Empty;
                    string levDesc = "";
                    string comment = "";
                    XmlNodeList nodes = e.ChildNodes;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlElement node = (XmlElement)nodes[i];
                        if (i == 0)
                        {
                            string idStr = node.Attributes["tag"].Value;
                            if (idStr != "" && idStr != null)
                            {
                                id = new Guid(idStr);
                            }
                        }
                        else if (i == 1)
                        {
                            levelID = new Guid(node.Attributes["value"].Value);
                        }
                        else if (i == 2)
                        {
                            levDesc = node.Attributes["text"].Value;
                        }
                        else if (i == 3)
                        {
                            comment = node.Attributes["text"].Value;
                        }
                    }
                    CompetencyStandard cs;
                    // An empty tag means a new standard with a fresh id; otherwise the stored
                    // standard is loaded, updated and added to previousList as still present.
                    if (id == Guid.Empty)
                    {
                        cs = new CompetencyStandard();
                        cs.ID = Guid.NewGuid();
                    }
                    else
                    {
                        cs = new CompetencyStandard(id);
                        previousList.Add(cs);
                    }
                    cs.LevelID = levelID;
                    cs.LevelDescription = levDesc;
                    cs.Comment = comment;
                    cs.CompetencyID = c.ID;
                    cs.Save();
                }
                else
                {
                    // Add rows have no referenced cell, so level, description and comment sit one
                    // position earlier than in edit mode.
                    CompetencyStandard cs = new CompetencyStandard();
                    cs.ID = Guid.NewGuid();
                    //类型标准加素质
                    cs.CompetencyID = c.ID;
                    XmlNodeList nodes = e.ChildNodes;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlElement node = (XmlElement)nodes[i];
                        if (i == 0)
                        {
                            Guid levelID = new Guid(node.Attributes["value"].Value);
                            cs.LevelID = levelID;
                        }
                        else if (i == 1)
                        {
                            string levDesc = node.Attributes["text"].Value;
                            cs.LevelDescription = levDesc;
                        }
                        else if (i == 2)
                        {
                            string comment = node.Attributes["text"].Value;
                            cs.Comment = comment;
                        }
                    }
                    cs.Save();
                }
                #endregion
            }

            // Edit: every stored standard whose id is not in previousList is no longer in the grid
            // and is deleted. isDeleted is set when the id is found, which means that standard is
            // kept.
            if (_isEdit)
            {
                foreach (CompetencyStandard cs in previousStandards)
                {
                    bool isDeleted = false;
                    foreach (CompetencyStandard scs in previousList)
                    {
                        if (cs.ID == scs.ID)
                        {
                            isDeleted = true;
                            break;
                        }
                    }
                    if (!isDeleted)
                    {
                        cs.Delete();
                    }
                }
            }
            else
            {
                // Add: the competency's category is marked as a leaf, in line with the Page_Load
                // rule that only categories without subcategories take competencies.
                CompetencyCategory cc = new CompetencyCategory(c.CategoryID);
                cc.IsLeaf = true;  //是否末级
                cc.Save();
                // The optional course is linked to the new competency through CompetencyID. Its
                // type, unit and class-type ids come from hidden fields and must parse as Guids.
                if (cbxShowClass.Checked)
                {
                    TrainClass tc = new TrainClass();

                    tc.ID = Guid.NewGuid();
                    tc.Name = txtTrainClassName.Text;
                    tc.Code = txtTrainClassCode.Text;

                    tc.ClassTypeID = new Guid(hdTypeIds.Value);

                    tc.UnitID = new Guid(hdUnitId.Value);

                    tc.IsPublic = int.Parse(ddlIsPublic.SelectedValue);

                    tc.Type = new Guid(hdClassTypeId.Value);   //培训类别

                    tc.CompetencyID = c.ID;  //开发的素质课程

                    tc.CreateDate = DateTime.Now.Date;
                    tc.SchemaCode = txtTrainClassName.Text;  //参训对象方案

                    tc.ValidBeginDate = DateTime.Parse(hdBeginDate.Value); //有效开始日期
                    tc.ValidEndDate = DateTime.Parse(hdEndDate.Value);  //有效结束日期
                    tc.SaveClass();
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Wires the handlers and captions before base.OnInit, so Page_Load is attached before the
        /// Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion

        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected KDXGrid KDXGrid1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.TextBox txtTrainClassName;
        protected System.Web.UI.WebControls.TextBox txtTrainClassCode;
        protected System.Web.UI.WebControls.TextBox txtTrainClassType;
        protected System.Web.UI.WebControls.TextBox txtUnit;
        protected System.Web.UI.WebControls.DropDownList ddlIsPublic;
        /// <summary>
        /// DoSave and SaveMatchRules parse the posted values of these hidden inputs: ids as Guids,
        /// dates with DateTime.Parse, and hdMatchRules in the '|' and ',' format.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTypeIds;
        protected System.Web.UI.WebControls.CheckBox cbxShowClass;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.WebControls.CheckBox cbxShowMatchScheme;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdMatchRules;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdClassTypeId;
    }
}
