/*
 * Adds or edits a competency category, whose dotted code gives its place in a tree; the
 * query-string flag chooses the mode. On first load Page_Load fills the form from the category
 * named by categoryId. lknSave_Click checks the code, name and parent, and then takes one of three
 * paths. It saves a new category, or it renames an existing one through DoUpdate, or it changes
 * the code through DoUpdate2. The last two run inside RunInTransaction so that descendant rows are
 * rewritten along with the category. Every outcome reaches the browser as script in ltscript, and
 * Window_Close replaces that script with one that sets a return flag and closes the window.
 */
using System;
using System.Data.SqlClient;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using operate = Kingdee.ERP.Web.UI.Operator;
using permission = Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.CMPManage
{
    public class CompetencyCategoryEdit : Kingdee.HR.Base.KDBasePage
    {
        #region 成员定义
        protected permission.KDErpButton btn_sure_1;
        protected permission.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.LinkButton lknSave;

        /// <summary>
        /// Kept in ViewState so it survives postbacks. It reads "false" until a save in
        /// continuous-add mode sets it to "true".
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                {
                    return this.ViewState["IsRefresh"].ToString();
                }
                return "false";

            }
            set
            {
                this.ViewState["IsRefresh"] = value;
            }
        }
        /// <summary>
        /// Set to true on first load when adding under a category that is a leaf, which is also
        /// when the page alerts and closes itself.
        /// </summary>
        protected bool haveCompetency = false;
        /// <summary>
        /// 保存该ID，以便更新HTML页面用
        /// </summary>
        protected Guid ParentCategoryId
        {
            // Stored in ViewState and read back by parsing its text. Until Page_Load sets it on
            // first load, it returns Guid.Empty.
            get
            {
                if (this.ViewState["ParentCategoryId"] != null)
                    return new Guid(this.ViewState["ParentCategoryId"].ToString());
                return Guid.Empty;
            }
            set
            {
                this.ViewState["ParentCategoryId"] = value;
            }
        }
        #endregion
        #region UI
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CompetencyCategoryEdit));
            // Cleared on every request so that script emitted by the previous postback does not
            // run again.
            ltscript.Text = "";
            if (!this.IsPostBack)
            {
                this.cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009039044254");
                // The literal text "null" means no category was chosen. Any other value is parsed
                // as a Guid.
                if (Request.QueryString["categoryId"] != "null")
                {
                    ParentCategoryId = new Guid(Request.QueryString["categoryId"]);
                    CompetencyCategory dCompetencyCategory = new CompetencyCategory(ParentCategoryId);

                    //对已有的类型进行赋值
                    this.txtCode.Text = dCompetencyCategory.Code + ".";
                    // In add mode the code box is prefilled with the selected category's code plus
                    // a dot, so parent "01" gives "01." and the user types only the last segment.
                    // Edit mode overwrites this with the category's own values and hides
                    // continuous add, which only applies to adding.
                    if (Request.QueryString["flag"].ToString() == "edit")
                    {
                        this.cbxContinueAdd.Visible = false;
                        this.txtName.Text = dCompetencyCategory.Name;
                        this.txtCode.Text = dCompetencyCategory.Code;
                        this.txtComment.Text = dCompetencyCategory.Comment;
                    }
                    else
                    {
                        // A leaf category already holds competency indicators, so no subcategory
                        // may be created under it.
                        if (dCompetencyCategory.IsLeaf)
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource(" 该类型下已经存在素质指标，不能创建! ", "009039048029") + "');" +
                            "window.close();";
                            haveCompetency = true;
                        }
                    }


                }
            }

        }
        #endregion

        #region 按钮
        private void lknSave_Click(object sender, System.EventArgs e)
        {
            // 页面显示的数据
            string name = this.txtName.Text.Trim();
            string code = this.txtCode.Text.Trim();
            // Searching backwards from the last character finds the final dot. If that dot is the
            // last character, as in "01.02.", the code has an empty last segment and is refused.
            int dotIndex = code.LastIndexOf('.', code.Length - 1);
            if (dotIndex != -1 && dotIndex + 1 == code.Length)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 类型编码的最后一位不能为“.”，请修改类型编码！ ", "009039048030") + "');";
                return;
            }
            // Stays Guid.Empty for root categories, whose codes have no dot.
            Guid parentId = Guid.Empty;
            // Only the flag "add" creates a category; every other flag value takes the edit branch
            // below.
            if (Request.QueryString["flag"] == "add")
            {
                //检查是否已经存在该编码
                if (CompetencyCategory.IsExistCompetencyCategory(code))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该编码已经存在，请修改类型编码！ ", "009039048031") + "');";
                    return;
                }
                //检查上级指标类型是否存在
                if (dotIndex != -1)
                {
                    // The parent code is everything before the final dot, so "01.02.03" gives
                    // "01.02", which must already exist and must not be a leaf.
                    string parCode = code.Substring(0, dotIndex);
                    if (!CompetencyCategory.IsExistCompetencyCategory(parCode))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 该编码的上级指标类型不存在，请修改类型编码！ ", "009039048032") + "');";
                        return;
                    }
                    parentId = CompetencyCategory.GetCategoryID(parCode);
                    CompetencyCategory parCompetencyCategory = new CompetencyCategory(parentId);
                    //检查父类型是否在新建之前已经存在素质指标，若是则提示错误
                    if (parCompetencyCategory.IsLeaf)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 该编码的上级指标类型下已经存在素质指标，请修改类型编码！ ", "009039048033") + "');";
                        return;
                    }
                }

                // The level is the number of dot-separated segments: "01.02.03" is level 3 and a
                // root code such as "01" is level 1.
                string[] codeSegments = code.Split('.');
                CompetencyCategory dCompetencyCategory = new CompetencyCategory();
                dCompetencyCategory.ID = Guid.NewGuid();
                dCompetencyCategory.Code = code;
                dCompetencyCategory.Comment = txtComment.Text;
                dCompetencyCategory.Name = name;
                dCompetencyCategory.FLevel = codeSegments.Length;
                // FullName chains the parent's FullName with "->". A parent "Skills" and the name
                // "Communication" give "Skills->Communication"; a root category's FullName is just
                // its name.
                if (parentId != Guid.Empty)
                {
                    CompetencyCategory dc = new CompetencyCategory(parentId);
                    dCompetencyCategory.FullName = dc.FullName + "->" + name;
                    // Names must be unique among the children of one parent. Root names are
                    // checked against the other level-1 categories instead.
                    if (CompetencyCategory.IsExistSubName(parentId, name))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" ＂", "009039048045") + System.Web.HttpUtility.JavaScriptStringEncode(dc.Name) + HRResource.GetResource("＂父类型下已经存在同名的类型，请修改类型名称！ ", "009039048046") + "');";
                        return;
                    }
                }
                else
                {
                    dCompetencyCategory.FullName = name;
                    //检查同名
                    if (CompetencyCategory.IsExistNameInLevel(1, name))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 根类型下已经存在同名的类型，请修改类型名称！ ", "009039048037") + "');";
                        return;
                    }
                }
                dCompetencyCategory.ParentID = parentId;

                try
                {
                    dCompetencyCategory.Save();
                }
                catch (Exception ex)
                {
                    // A failed save sends the browser to the shared error page. The localized
                    // description and the exception message are each URL-encoded and joined by
                    // "~".
                    string errorDesc = Server.UrlEncode(HRResource.GetResource("新建素质指标类型失败！", "009039048035"));
                    string s = Server.UrlEncode(ex.Message);
                    string URL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorDesc + "~" + s;
                    Response.Redirect(URL);
                    return;
                }
                // Continuous add keeps the dialog open. The fields are cleared, the code box is
                // prefilled again from the categoryId parent, and IsRefresh is set to "true".
                if (cbxContinueAdd.Checked)
                {
                    string codeCell = "";
                    if (Request["categoryId"] != null && Request["categoryId"] != "null")
                    {
                        CompetencyCategory parentCompetencyCategory = new CompetencyCategory(new Guid(Request.QueryString["categoryId"]));
                        codeCell = parentCompetencyCategory.Code + ".";
                    }
                    txtName.Text = "";
                    txtCode.Text = codeCell;
                    txtComment.Text = "";
                    ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功! ", "009039048036") + "');";
                    IsRefresh = "true";
                }
                else
                {
                    Window_Close();
                }
            }
            else
            {
                // Edit branch. The category being edited is loaded from categoryId, which must
                // parse as a Guid here.
                CompetencyCategory oCompetencyCategory = new CompetencyCategory(new Guid(Request.QueryString["categoryId"].ToString()));
                string[] split = code.Split('.');
                // The old level minus the new level. Moving "01.02.03" (level 3) to "05.07" (level
                // 2) gives 1, and DoUpdate2 passes this to BatchUpdateSubCategoryLevel with the
                // old code.
                int varie = oCompetencyCategory.FLevel - split.Length;
                // The code is unchanged, so the parent and level stay as they are and only the
                // comment and name can change.
                if (oCompetencyCategory.Code == code)
                {
                    oCompetencyCategory.Comment = this.txtComment.Text;
                    // A rename changes FullName, and descendants' full names are built on that
                    // value. The new name is therefore checked for clashes, and the update goes
                    // through DoUpdate in a transaction.
                    if (oCompetencyCategory.Name != name)
                    {
                        string fullName = "";
                        if (oCompetencyCategory.FLevel == 1)
                        {
                            fullName = name;
                            if (CompetencyCategory.IsExistNameInLevel(1, name))
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource(" 根类型下已经存在同名的类型，请修改类型名称！ ", "009039048037") + "');";
                                return;
                            }
                        }
                        else
                        {
                            CompetencyCategory dc = new CompetencyCategory(oCompetencyCategory.ParentID);
                            fullName = dc.FullName + "->" + name;
                            if (CompetencyCategory.IsExistSubName(dc.ID, name))
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource(" ＂", "009039048045") + System.Web.HttpUtility.JavaScriptStringEncode(dc.Name) + HRResource.GetResource("＂父类型下已经存在同名的类型，请修改类型名称！ ", "009039048046") + "');";
                                return;
                            }
                        }
                        // Takes the old FullName before the next lines overwrite it, because
                        // DoUpdate needs both the old and the new value.
                        object[] objList = new object[] { oCompetencyCategory, oCompetencyCategory.FullName, fullName };
                        oCompetencyCategory.Name = name;
                        oCompetencyCategory.FullName = fullName;
                        try
                        {
                            RunInTransaction rt = new RunInTransaction();
                            rt.Run(new RunInTransactionWithParamsDelegate(DoUpdate), objList);
                        }
                        catch (Exception ex)
                        {
                            string errorDesc = Server.UrlEncode(HRResource.GetResource("修改素质指标类型失败！", "009039048038"));
                            string s = Server.UrlEncode(ex.Message);
                            string URL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorDesc + "~" + s;
                            Response.Redirect(URL);
                            return;
                        }
                    }
                    else
                    {
                        // Only the comment changed, so a plain Save is enough.
                        oCompetencyCategory.Save();
                    }
                }
                else
                {
                    // The code changed. The new code must not be in use, and its parent code, if
                    // there is one, must exist and must not be a leaf.
                    if (CompetencyCategory.IsExistCompetencyCategory(code))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 该编码已经存在! ", "009039048039") + "');";
                        return;
                    }
                    if (dotIndex != -1)
                    {
                        string parCode = code.Substring(0, dotIndex);
                        // A new parent code equal to the category's own current code, or to the
                        // code of one of its descendants, would make the category its own parent
                        // or ancestor, so it is refused.
                        if (parCode != oCompetencyCategory.Code && !parCode.StartsWith(oCompetencyCategory.Code + ".", StringComparison.Ordinal))
                        {
                            if (!CompetencyCategory.IsExistCompetencyCategory(parCode))
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource(" 该编码的上级指标类型不存在! ", "009039048040") + "');";
                                return;
                            }
                            else
                            {
                                parentId = CompetencyCategory.GetCategoryID(parCode);
                                CompetencyCategory parCompetencyCategory = new CompetencyCategory(parentId);
                                if (parCompetencyCategory.IsLeaf)
                                {
                                    ltscript.Text = "alert('" + HRResource.GetResource(" 该编码的上级指标类型下已经存在素质指标，不能创建子类型! ", "009039048041") + "');";
                                    return;
                                }
                            }
                        }
                        else
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource(" 新编码的上级指标类型编码＂", "009039048042") + System.Web.HttpUtility.JavaScriptStringEncode(parCode) + HRResource.GetResource("＂不能与当前指标类型的编码相同！ ", "009039048043") + "');";

                            return;
                        }
                    }
                    // Keeps the old FullName before the object is overwritten below, for
                    // DoUpdate2.
                    string fullName2 = oCompetencyCategory.FullName;
                    string fullName = "";
                    if (parentId == Guid.Empty)
                    {
                        fullName = name;
                        // The clash check applies only when the name changes. A moved category
                        // that keeps its name is not checked against its new siblings.
                        if (CompetencyCategory.IsExistNameInLevel(1, name) && oCompetencyCategory.Name != name)
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource(" 根类型下已经存在同名的类型，请修改类型名称！ ", "009039048037") + "');";
                            return;
                        }
                    }
                    else
                    {
                        CompetencyCategory comCategory = new CompetencyCategory(parentId);
                        fullName = comCategory.FullName + "->" + name;
                        if (CompetencyCategory.IsExistSubName(comCategory.ID, name) && oCompetencyCategory.Name != name)
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource(" ＂", "009039048045") + System.Web.HttpUtility.JavaScriptStringEncode(comCategory.Name) + HRResource.GetResource("＂父类型下已经存在同名的类型，请修改类型名称！ ", "009039048046") + "');";
                            return;
                        }
                    }
                    // Captures the old FullName, the old code and the level difference before the
                    // following lines overwrite the object's properties; the object itself is
                    // passed last to SingleUpdate.
                    object[] objList = new object[] { oCompetencyCategory, fullName2, fullName, oCompetencyCategory.Code, code, varie };
                    oCompetencyCategory.Comment = this.txtComment.Text;
                    oCompetencyCategory.Name = name;
                    oCompetencyCategory.ParentID = parentId;
                    oCompetencyCategory.FullName = fullName;
                    oCompetencyCategory.Code = code;
                    oCompetencyCategory.FLevel = split.Length;
                    try
                    {
                        RunInTransaction rt = new RunInTransaction();
                        rt.Run(new RunInTransactionWithParamsDelegate(DoUpdate2), objList);
                    }
                    catch (Exception ex)
                    {
                        string errorDesc = Server.UrlEncode(HRResource.GetResource("修改素质指标类型失败！", "009039048038"));
                        string s = Server.UrlEncode(ex.Message);
                        string URL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorDesc + "~" + s;
                        Response.Redirect(URL);
                        return;
                    }
                }
                // Both edit paths that succeed reach this line and close the dialog.
                Window_Close();
            }
        }
        #endregion

        #region 方法
        private void Window_Close()
        {
            // Sets the client variable m_dictReturn to true and closes the window. This replaces
            // any script set earlier in the request.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are wired in InitializeComponent before base.OnInit, so Load reaches
            // Page_Load.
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
            this.btn_sure_1.Text = HRResource.GetResource("确定", "009039044261");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 在一个事务中进行业务处理,更改名称时调用
        /// </summary>
        /// <param name="list">参数数组</param>
        private void DoUpdate(params object[] list)
        {
            string oldFullName = (string)list[1];
            string fullName = (string)list[2];
            // Rewrites the old FullName prefix on descendants, then writes the category itself
            // with SingleUpdate. Both calls happen inside the RunInTransaction call made by
            // lknSave_Click.
            Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyCategory.BatchUpdateSubCategoryFullName(oldFullName, fullName);
            Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyCategory oCompetencyCategory = (Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyCategory)list[0];
            oCompetencyCategory.SingleUpdate();
        }

        /// <summary>
        /// 在一个事务中进行业务处理,修改编码时调用
        /// </summary>
        /// <param name="list">参数数组</param>
        private void DoUpdate2(params object[] list)
        {
            string oldFullName = (string)list[1];
            string fullName = (string)list[2];
            string oldCode = (string)list[3];
            string code = (string)list[4];
            int varie = (int)list[5];
            // Descendants are updated in this order: levels, then full names, then codes, and the
            // category itself comes last. The level update is given oldCode, which
            // BatchUpdateSubCategoryCode then replaces, so it runs first.
            Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyCategory.BatchUpdateSubCategoryLevel(oldCode, varie);
            Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyCategory.BatchUpdateSubCategoryFullName(oldFullName, fullName);
            Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyCategory.BatchUpdateSubCategoryCode(oldCode, code);
            Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyCategory oCompetencyCategory = (Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyCategory)list[0];
            oCompetencyCategory.SingleUpdate();
        }
        #endregion

    }
}
