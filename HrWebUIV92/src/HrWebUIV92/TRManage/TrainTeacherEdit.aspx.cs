/*
 * Edits one training teacher, either internal (list index 0, tied to an employee) or external
 * (index 1). Each request rebuilds Code from the user's insert permission ranges. On the first
 * request, the page fills the validators' messages and the type list, and applies a category from
 * the ctgyid query value. With an id, it loads the teacher, including channel, category, level,
 * and for internal teachers the employee's position and unit. The OK handler copies the fields
 * onto a new or reloaded teacher, filling defaults where values are empty, and saves it. Changing
 * the type clears the chosen employee and the name.
 */
using System;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.BusinessEntity;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI;
using Kingdee.ERP.Web.UI.WebControls.Validator;

//培训讲师编辑页面

namespace HrWebUIV92.TRManage
{
    public class TrainTeacherEdit : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtCost;
        protected System.Web.UI.WebControls.RegularExpressionValidator revCost;
        protected System.Web.UI.WebControls.RegularExpressionValidator revScroce;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
        protected System.Web.UI.WebControls.TextBox txtBrief;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvCode;
        protected System.Web.UI.WebControls.RequiredFieldValidator frvLevel;
        protected System.Web.UI.WebControls.TextBox txtChannel;
        protected System.Web.UI.WebControls.TextBox txtTrainTypeName;
        protected System.Web.UI.WebControls.TextBox txtPostionName;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.TextBox txtScroce;
        protected System.Web.UI.WebControls.TextBox txtTeacherLevel;
        protected System.Web.UI.WebControls.DropDownList ddlType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdChannelId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRefresh;
        /// <summary>
        /// Category GUID string; it can come from the ctgyid query value and is overwritten by the
        /// stored category when editing.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTypeID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTeacherLevelId;
        protected System.Web.UI.HtmlControls.HtmlImage imgLookUp;

        /// <summary>
        /// Comma-joined insert permission ranges, rebuilt on every request including postbacks.
        /// </summary>
        protected string Code = "";

        /// <summary>
        /// Set only on the first load and when the type changes; on other postbacks it stays false.
        /// </summary>
        public bool IsInside = false;

        protected string Id;
        /// <summary>
        /// Item 0 must be the internal type and item 1 the external one, because the stored Type is
        /// a list index.
        /// </summary>
        private void InitialDropDownList()
        {
            ddlType.Items[0].Text = HRResource.GetResource("内部讲师", "009039046112");
            ddlType.Items[1].Text = HRResource.GetResource("外部讲师", "009039046113");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainTeacherEdit));

            cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009039044254");

            Id = Request["id"];

            //取插入权限范围
            Guid trInsertPerType = new Guid("c0a198cb-12b0-43e3-b628-f0872d4bf41c");
            // The GUID names the insert permission type; the loop joins ranges such as ["01","02"]
            // into "01,02".
            string[] InsertRanges = WebUtils.GetUserPermissionRanges(trInsertPerType);
            for (int i = 0; i < InsertRanges.Length; i++)
            {
                if (i == InsertRanges.Length - 1)
                    Code += InsertRanges[i];
                else
                    Code += InsertRanges[i] + ",";
            }

            if (!IsPostBack)
            {
                revCost.ErrorMessage = HRResource.GetResource("费用输入不正确！", "009039045440");
                revScroce.ErrorMessage = HRResource.GetResource("积分输入不正确！", "009039046124");

                rfvName.ErrorMessage = HRResource.GetResource("必填项", "009039045422");
                frvLevel.ErrorMessage = HRResource.GetResource("必填项", "009039045422");
                rfvCode.ErrorMessage = HRResource.GetResource("必填项", "009039045422");
                InitialDropDownList();
                
                // A category passed in the query pre-selects the category; a malformed GUID throws
                // here, since nothing catches it.
                if(Request["ctgyid"]!=null && Request["ctgyid"]!="")
                {
                    hdTypeID.Value = Request["ctgyid"];
                    Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.HRBaseItem type = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.HRBaseItem(new Guid(hdTypeID.Value));
                    txtTrainTypeName.Text = type.FName;
                }

                if (Id != null)
                {
                    TrainTeacher editTeacher = new TrainTeacher(new Guid(Id));
                    if (editTeacher != null)
                    {
                        txtName.Text = editTeacher.Name;
                        txtName.CssClass = "f7textbox";
                        hdEmployeeId.Value = editTeacher.EmployeeID.ToString();
                        txtCode.Text = editTeacher.Code;
                        // Type is stored as a list index, matching the save line that writes
                        // SelectedIndex back. The list is disabled so an existing teacher cannot
                        // change type.
                        ddlType.SelectedIndex = editTeacher.Type;
                        ddlType.Enabled = false;

                        // The level name is looked up in the page's culture, lower-cased.
                        txtTeacherLevel.Text = TrainTeacher.GetTeacherLevelName(editTeacher.TeacherLevelID,CultureName.ToLower());

                        hdTeacherLevelId.Value = editTeacher.TeacherLevelID.ToString();
                        txtCost.Text = editTeacher.Cost.ToString();

                        txtScroce.Text = editTeacher.Scores.ToString();

                        txtBrief.Text = editTeacher.Brief;

                        // An empty channel leaves both the hidden id and the name blank.
                        if (editTeacher.ChannelID != Guid.Empty)
                        {
                            hdChannelId.Value = editTeacher.ChannelID.ToString();
                            TrainChannel channel = new TrainChannel(editTeacher.ChannelID);
                            txtChannel.Text = channel.Name;
                        }

                        if (editTeacher.CtgyID != Guid.Empty)
                        {
                            hdTypeID.Value = editTeacher.CtgyID.ToString();
                            // A category that fails to load leaves the name blank but keeps its id
                            // in hdTypeID.
                            try
                            {
                                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.HRBaseItem type = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.HRBaseItem(editTeacher.CtgyID);
                                txtTrainTypeName.Text = type.FName;
                            }
                            catch
                            { }
                        }
                        // On edit, every save reloads the same Id, so continuous adding is offered
                        // only for new teachers.
                        cbxContinueAdd.Visible = false;

                        // Relies on the internal item having the value "0"; only internal teachers
                        // show an employee's position and unit.
                        if(ddlType.SelectedValue =="0")
                        {
                            showEmpInfor(editTeacher.EmployeeID);
                        }
                    }
                    else
                    {
                        hdEmployeeId.Value = Guid.Empty.ToString();
                        txtName.CssClass = "kdtext";
                        ddlType.Enabled = true;
                    }
                        
                }
                else
                {
                    hdEmployeeId.Value = Guid.Empty.ToString();
                    txtName.CssClass = "kdtext";
                    ddlType.Enabled = true;
                }

                // The name box's style follows the selected type: f7textbox for internal, kdtext
                // for external. The same rule appears in ddlType_SelectedIndexChanged.
                if (ddlType.SelectedIndex == 0)
                {
                    IsInside = true;
                    txtName.CssClass = "f7textbox";
                }
                else
                {
                    IsInside = false;
                    txtName.CssClass = "kdtext";
                }
            }
        }

        /// <summary>
        /// Fills the position name and the unit's full name; if no employee is found, both stay
        /// blank.
        /// </summary>
        private void showEmpInfor(Guid emid)
        {
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(emid);
            if (emp != null)
            {
                txtPostionName.Text = emp.PrimaryPosition.Name;
                txtUnitName.Text = emp.OrganizationalUnit.FullName;
            }
        }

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
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.ddlType.SelectedIndexChanged += new EventHandler(ddlType_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtn2.Text = HRResource.GetResource("取消", "009039044262");
            imgBtnOk.Text = HRResource.GetResource("确定", "009039044261");

        }
        #endregion

        /// <summary>
        /// Errors from loading, parsing or saving are all caught and shown in lblStatus instead of
        /// closing the window.
        /// </summary>
        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            string msg = "";
            try
            {
                TrainTeacher teacher;
                if (Id != null)
                    teacher = new TrainTeacher(new Guid(Id));
                else
                {
                    teacher = new TrainTeacher();
                    teacher.ID = Guid.NewGuid();
                }
                teacher.Name = txtName.Text;
                // An empty hidden value is stored as Guid.Empty, the same value a new or external
                // teacher starts with.
                if (hdEmployeeId.Value == null || hdEmployeeId.Value == "")
                {
                    teacher.EmployeeID = Guid.Empty;
                }
                else
                {
                    teacher.EmployeeID = new Guid(hdEmployeeId.Value);
                }

                teacher.Code = txtCode.Text;
                teacher.Brief = txtBrief.Text;
                teacher.Type = ddlType.SelectedIndex;
                // When no level is chosen, the level is not assigned, so an edited teacher keeps
                // the stored one.
                if (hdTeacherLevelId.Value != "")
                {
                    teacher.TeacherLevelID = new Guid(hdTeacherLevelId.Value);
                }

                //分类ID
                if (hdTypeID.Value != "")
                    teacher.CtgyID = new Guid(hdTypeID.Value);
                else
                    teacher.CtgyID = new Guid("3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7");

                //费用
                if (txtCost.Text.Trim().Length > 0)
                {
                    // Rounds to two decimals through a format string; for example, "12.3456" is
                    // saved as 12.35. An empty cost field leaves Cost unassigned.
                    teacher.Cost = Decimal.Parse((Decimal.Parse(txtCost.Text.Trim())).ToString("0.00"));
                }

                //频道
                if (hdChannelId.Value != "")
                {
                    teacher.ChannelID = new Guid(hdChannelId.Value);
                }

                //积分
                if (txtScroce.Text.Trim().Length > 0)
                {
                    // Non-numeric text throws FormatException, which the catch block reports.
                    teacher.Scores = decimal.Parse(txtScroce.Text);
                }

                //保存讲师
                teacher.Save();

                hdRefresh.Value = "1";

                // Only the name is cleared. hdEmployeeId and the other fields carry over into the
                // next new teacher.
                if (cbxContinueAdd.Checked)
                {
                    lblStatus.ForeColor = System.Drawing.Color.Green;
                    lblStatus.Text = HRResource.GetResource("保存成功！", "009039045418");
                    txtName.Text = "";
                }
                else
                {
                    ltScript.Text = "window.close();";
                }
            }
            catch (Exception err)
            {
                // Whenever the brief is 500 characters or more, the length message replaces
                // whatever error actually occurred.
                if (txtBrief.Text.Length >= 500)
                    msg = HRResource.GetResource("讲师简介已经超过500个字，保存失败！", "009039046123");
                else
                    msg = err.Message;
                lblStatus.ForeColor = System.Drawing.Color.Red;
                lblStatus.Text = msg;
            }
        }

        /// <summary>
        /// The chosen employee belongs to the previous type, so the employee id resets to
        /// Guid.Empty and the name is cleared.
        /// </summary>
        private void ddlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlType.SelectedIndex == 0)
            {
                IsInside = true;
                txtName.CssClass = "f7textbox";
            }
            else
            {
                IsInside = false;
                txtName.CssClass = "kdtext";
            }

            hdEmployeeId.Value = Guid.Empty.ToString();
            txtName.Text = "";
        }

    }
}
