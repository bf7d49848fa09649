/*
 * Creates or edits a training class in a web form. On every request the page reads the query
 * values id, sourceid, type and code. On the first load it sets the grid captions, then prefills
 * the form from one of four places: a training application (type "0"), a training requirement plan
 * (type "1"), an existing class (id given), or defaults for a brand-new class. The five grids hold
 * their rows as XML strings in a fixed DATA/ROWGROUP/ROW/CELL shape, which FillXGrid and
 * FillXGridByApp build. The OK handler checks the input, copies the fields and grid XML onto a
 * TrainClass and saves it, marks the source document, and then either clears the form for the next
 * entry or closes the window.
 */
namespace HrWebUIV92.TRManage
{
/// <summary>
/// TrainClassEdit 的摘要说明。
/// </summary>
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
/// <summary>
/// Code-behind for the training class edit form. Its protected control fields are bound to the
/// page's server controls by name, and its string fields keep the request parameters for the
/// current request.
/// </summary>
public class TrainClassEdit : KDBasePage
    {
        protected KDErpButton imgBtn2;
        protected TextBox txtName;
        protected TextBox txtCode;
        protected TextBox txtMinNum;
        protected TextBox txtCompetency;
        protected TextBox txtUnit;
        protected TextBox txtCondition;
        protected CheckBox cbxContinueAdd;
        protected CheckBox chkPublic;
        protected CheckBox chkCentificate;
        protected CheckBox chkContract;
        protected Label lblStatus;
        protected KDErpButton imgBtnOk;
        protected TextBox txtContent;
        protected TextBox txtAim;
        protected TextBox txtClassType;
        protected TextBox txtTrainType;
        protected TextBox txtFixedCost;
        protected TextBox txtPlanHours;
        protected TextBox txtDownFile;
        /// <summary>
        /// Valid-from date as text. An empty value means no date; the save handler turns an empty
        /// value into DateTime.MinValue, and loading turns MinValue back into an empty value.
        /// </summary>
        protected HtmlInputHidden hdBeginDate;
        protected HtmlInputHidden hdEndDate;
        /// <summary>
        /// Set to "1" only after a successful save, so the browser side can tell that a save
        /// happened.
        /// </summary>
        protected HtmlInputHidden hdRefresh;
        /// <summary>
        /// Id of the owning organizational unit. Saving is refused while this is empty, and
        /// otherwise it is parsed as a Guid.
        /// </summary>
        protected HtmlInputHidden hdUnitID;
        /// <summary>
        /// Competency Guid text. It is filled on load only when the class has a competency, and it
        /// is applied on save only when it is non-empty.
        /// </summary>
        protected HtmlInputHidden hdCompetencyId;
        protected HtmlInputHidden hdClassTypeId;
        protected HtmlInputHidden hdTrainTypeId;
        protected TextBox txtRemark;
        /// <summary>
        /// Receives "window.close();" after a save made without continuous add. It is otherwise
        /// left as it is.
        /// </summary>
        protected Literal ltScript;
        protected KDXGrid xgEmployee;
        protected KDXGrid xgPosition;
        protected KDXGrid xgTeacher;
        protected KDXGrid xgChannel;
        protected KDXGrid xgMaterial;
        protected KDXGrid xgFile;
        protected RequiredFieldValidator rfvName;
        protected RegularExpressionValidator revPlanHours;
        protected RequiredFieldValidator rfvCode;
        protected RegularExpressionValidator revFixedCost;
        protected RegularExpressionValidator revMinNum;
        protected HtmlImage imgLookUp;
        /// <summary>
        /// Id, Type, SourceId and Code are re-read from the query string in Page_Load on every
        /// request, postbacks included. The click handler runs after Load, so it sees the same
        /// values.
        /// </summary>
        protected string Id;
        protected string Type;
        protected string SourceId;
        /// <summary>
        /// Comma-separated list of code prefixes. CheckPermission tests a unit code against these
        /// prefixes.
        /// </summary>
        protected string Code;

        /// <summary>
        /// Holds the class ID as text only when TrainClass.IsShowContentView allows it for an
        /// edited class. It stays empty for new classes.
        /// </summary>
        protected string displayHDTId = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources and request values are taken before the IsPostBack check, so both the
            // first load and the postback that carries the OK click have them.
            this.PrepareResources(typeof(TrainClassEdit));
            this.cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009039044254");
            Id = this.Request["id"];
            SourceId = this.Request["sourceid"];
            Type = this.Request["type"];
            Code = this.Request["code"];
            if (!IsPostBack)
            {
                this.txtPlanHours.ToolTip = HRResource.GetResource("每举行一次本培训课程所需课时", "009039045579");
                this.revMinNum.ErrorMessage = HRResource.GetResource("数字有误！", "009039045576");
                this.revFixedCost.ErrorMessage = HRResource.GetResource("数字有误！", "009039045576");
                this.revPlanHours.ErrorMessage = HRResource.GetResource("数字有误！", "009039045576");
                // Both type ids start as the text of Guid.Empty. The save handler's "!= """ checks
                // then always parse a well-formed Guid, even when the user never picks a type.
                hdClassTypeId.Value = Guid.Empty.ToString();
                hdTrainTypeId.Value = Guid.Empty.ToString();

                //初始化头表
                this.InitialXGrid();

                // Source prefill needs both type and sourceid. A type other than "0" or "1"
                // prefills nothing but still hides continuous add.
                if (Type != null && SourceId != null)
                {
                    if (Type == "0")
                    {
                        //培训申请单
                        TrainApplication app = new TrainApplication(new Guid(SourceId));
                        this.txtName.Text = app.ClassName;
                        this.txtAim.Text = app.Aim;
                        this.txtContent.Text = app.Content;
                        this.txtFixedCost.Text = app.Cost.ToString();
                        this.txtPlanHours.Text = app.PlanHours.ToString();
                        // Dates from a source are written without a time part. DateTime.Parse in
                        // the save handler reads them back in the same culture.
                        this.hdBeginDate.Value = app.StartDate.ToShortDateString();
                        this.hdEndDate.Value = app.EndDate.ToShortDateString();

                        // emid names the applicant to add as a participant. If it is missing,
                        // malformed or does not resolve, the empty catch leaves the employee grid
                        // unfilled and the page still loads.
                        string emid = Request["emid"];
                        try
                        {
                            Employee emp = new Employee(new Guid(emid));
                            // One row with four cells in the column order of xgEmployee: unit,
                            // position, employee (value = emid), and required. The last cell
                            // carries value '1' with the resource text for "yes".
                            xgEmployee.DataXml = "<DATA><ROWGROUP><ROW>" +
                                                     "<CELL text='" + emp.OrgUnitName + "' value='' tag=''></CELL>" +
                                                     "<CELL text='" + emp.PrimaryPosition.Name + "' value='' tag=''></CELL>" +
                                                     "<CELL text='" + emp.Name + "' value='" + emid + "' tag=''></CELL>" +
                                                     "<CELL text='" + HRResource.GetResource("是", "009039045554") + "' value='1' tag=''></CELL>" +
                                                     "</ROW></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        if (Type == "1")
                        {
                            //年度培训需求计划
                            Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainRequirement req = new TrainRequirement(new Guid(SourceId));
                            this.txtName.Text = req.ClassName;
                            this.txtAim.Text = req.Aim;
                            this.txtContent.Text = req.Content;
                            this.hdBeginDate.Value = req.BeginDate.ToShortDateString();
                            this.hdEndDate.Value = req.EndDate.ToShortDateString();
                            this.txtCondition.Text = req.Condition;

                            // Participants come from the requirement's own ID, and the rows are
                            // built in the same shapes as for an existing class.
                            this.FillXGridByApp(req.ID.ToString());
                        }
                    }
                    // Continuous add is hidden here because the save handler links the new class
                    // to this one source document.
                    this.cbxContinueAdd.Visible = false;
                }
                // Editing takes precedence. If id is present together with type and sourceid, the
                // fields set above are overwritten with the stored class.
                if (Id != null)
                {
                    //不为空为修改
                    TrainClass tc = new TrainClass(new Guid(Id));
                    // The class's name, code, unit, participation condition, public flag,
                    // certificate flag and contract flag are copied into the form.
                    if (tc != null)
                    {
                        this.txtName.Text = tc.Name;
                        this.txtCode.Text = tc.Code;
                        this.txtUnit.Text = tc.UnitName;
                        this.hdUnitID.Value = tc.UnitID.ToString();
                        this.txtMinNum.Text = tc.MinNum.ToString();
                        this.txtCondition.Text = tc.PartCondition;
                        this.chkPublic.Checked = tc.IsPublic == 1;
                        // The download URL is shown only when IsShowContentView allows it for this
                        // class. The same check sets displayHDTId.
                        if (TrainClass.IsShowContentView(tc.ID))
                        {
                            displayHDTId = tc.ID.ToString();
                            txtDownFile.Text = tc.FileDownloadUrl;
                        }

                        // If either name lookup throws, both types fall back together to an empty
                        // name and the empty Guid. That way the text box and the hidden id never
                        // disagree.
                        try
                        {
                            this.txtTrainType.Text = TrainClass.GetClassTrainTypeNameById(tc.TrainType, this.CultureName.ToLower());
                            this.hdTrainTypeId.Value = tc.TrainType.ToString();
                            this.txtClassType.Text = TrainClass.GetClassTypeNameById(tc.Type, this.CultureName.ToLower());
                            this.hdClassTypeId.Value = tc.Type.ToString();
                        }
                        catch
                        {
                            this.txtTrainType.Text = "";
                            this.hdTrainTypeId.Value = Guid.Empty.ToString();
                            this.txtClassType.Text = "";
                            this.hdClassTypeId.Value = Guid.Empty.ToString();
                        }
                        this.txtPlanHours.Text = tc.PlanHours.ToString();
                        this.txtFixedCost.Text = tc.FixedCost.ToString();
                        this.txtAim.Text = tc.Aim;
                        this.txtContent.Text = tc.Content;
                        this.txtRemark.Text = tc.Remark;
                        // DateTime.MinValue marks "no date" and becomes an empty value. Unlike the
                        // source prefill, real dates keep their time part because ToString is
                        // used.
                        if (tc.ValidBeginDate == DateTime.MinValue)
                        {
                            this.hdBeginDate.Value = "";
                        }
                        else
                        {
                            this.hdBeginDate.Value = tc.ValidBeginDate.ToString();
                        }
                        if (tc.ValidEndDate == DateTime.MinValue)
                        {
                            this.hdEndDate.Value = "";
                        }
                        else
                        {
                            this.hdEndDate.Value = tc.ValidEndDate.ToString();
                        }
                        // The competency is loaded only when an ID is stored. Otherwise the hidden
                        // field keeps its empty default, and saving skips it.
                        if (tc.CompetencyID != System.Guid.Empty)
                        {
                            Competency comp = new Competency(tc.CompetencyID);
                            this.txtCompetency.Text = comp.Content;
                            this.hdCompetencyId.Value = comp.ID.ToString();
                        }
                        this.chkCentificate.Checked = tc.HasCertificate == 1;
                        this.chkContract.Checked = tc.HasContract == 1;
                        this.cbxContinueAdd.Visible = false;
                        // The grids are filled from the stored class only after all scalar fields
                        // are set.
                        this.FillXGrid(tc.ID.ToString());

                        // Ends the first load for an edit, so the new-class defaults below never
                        // overwrite loaded values.
                        return;
                    }
                }
                else
                {
                    // A plain new class with no source gets a validity window running from now to
                    // one day later. For example, opening the form at 10:00 gives an end of 10:00
                    // the next day.
                    if (Type == null)
                    {
                        this.hdBeginDate.Value = DateTime.Now.ToString();
                        this.hdEndDate.Value = DateTime.Now.AddDays(1).ToString();
                    }
                    //自动生成编码、如果当前用户有权限则自动填入归属单位
                    User curUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                    Employee curEmp = curUser.Owner;
                    // A class code is generated only when typeid is given. The save handler needs
                    // that same typeid to create a class with no source.
                    if (this.Request["typeid"] != null)
                        this.txtCode.Text = TrainClass.AutoClassCode(new Guid(this.Request["typeid"]));
                    if (curEmp != null)
                    {
                        OrganizationalUnit curUnit = curEmp.OrganizationalUnit;
                        // The user's own unit is filled in only when its code passes
                        // CheckPermission against the code parameter. Otherwise the user must pick
                        // a unit before the save check allows saving.
                        if (curUnit != null && this.CheckPermission(curUnit.Code))
                        {
                            this.txtUnit.Text = curUnit.Name;
                            this.hdUnitID.Value = curUnit.ID.ToString();
                        }
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
        /// before those events can fire.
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
            this.imgBtnOk.Click += new System.EventHandler(this.imgBtnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
            this.imgBtnOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        /// <summary>
        /// 初始化头表
        /// </summary>
        private void InitialXGrid()
        {
            // Column indexes are positional. Each caption must stay aligned with the cell order
            // the fill methods emit for that grid.
            this.xgFile.Headers[0].Columns[0].Caption = HRResource.GetResource("文件名", "009039045539");
            this.xgFile.Headers[0].Columns[1].Caption = HRResource.GetResource("文件大小", "009039045540");
            this.xgFile.Headers[0].Columns[2].Caption = HRResource.GetResource("上传日期", "009039045541");

            this.xgChannel.Headers[0].Columns[0].Caption = HRResource.GetResource("名称", "009039044598");
            this.xgChannel.Headers[0].Columns[1].Caption = HRResource.GetResource("类型", "009039045050");
            this.xgChannel.Headers[0].Columns[2].Caption = HRResource.GetResource("费用（元）", "009039045051");

            this.xgEmployee.Headers[0].Columns[0].Caption = HRResource.GetResource("组织单元", "009039044391");
            this.xgEmployee.Headers[0].Columns[1].Caption = HRResource.GetResource("职位", "009039044392");
            this.xgEmployee.Headers[0].Columns[2].Caption = HRResource.GetResource("职员", "009039044393");
            this.xgEmployee.Headers[0].Columns[3].Caption = HRResource.GetResource("是否必修", "009039045529");
            // The "required" column's Param is built from the resource texts for yes and no,
            // joined with "|,". Rows store the chosen value in the cell's value attribute.
            this.xgEmployee.Headers[0].Columns[3].Param = HRResource.GetResource("是", "009039045554") + "|," + HRResource.GetResource("否", "009039045530");

            this.xgMaterial.Headers[0].Columns[0].Caption = HRResource.GetResource("资料名称", "009039045535");
            this.xgMaterial.Headers[0].Columns[1].Caption = HRResource.GetResource("公布日期", "009039045536");

            this.xgPosition.Headers[0].Columns[0].Caption = HRResource.GetResource("组织单元", "009039044391");
            this.xgPosition.Headers[0].Columns[1].Caption = HRResource.GetResource("职位", "009039044392");
            this.xgPosition.Headers[0].Columns[2].Caption = HRResource.GetResource("是否必修", "009039045529");
            // The position grid uses the same yes/no Param, but on its third column, because it
            // has no employee column.
            this.xgPosition.Headers[0].Columns[2].Param = HRResource.GetResource("是", "009039045554") + "|," + HRResource.GetResource("否", "009039045530");

            this.xgTeacher.Headers[0].Columns[0].Caption = HRResource.GetResource("姓名", "009039044436");
            this.xgTeacher.Headers[0].Columns[1].Caption = HRResource.GetResource("费用（元）", "009039045051");
        }

        /// <summary>
        /// 检查当前用户是否有权限选取组织单元
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        private bool CheckPermission(string permission)
        {
            // Grants nothing when the code parameter is absent or empty. Otherwise it grants if
            // the unit code starts with any listed prefix. For example, Code "01,0203" with unit
            // code "020301" matches "0203" and returns true.
            if (Code == null || Code == "")
                return false;
            string s = Code;
            // Split keeps empty segments. A value such as "01," yields an empty prefix, and since
            // every string starts with the empty string, the check returns true for any unit.
            string[] ss = s.Split(',');
            foreach (string p in ss)
            {
                if (permission.StartsWith(p))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 根据培训班编码读取该培训班的人员，渠道，讲师，学习资料
        /// </summary>
        /// <param name="classId"></param>
        private void FillXGrid(string classId)
        {
            // Each block below replaces a grid's XML only when its query returns a table. A null
            // table leaves that grid's XML as it was.
            DataTable rows = ClassParticipator.GetEmployeeListByClass(classId, 0);
            if (rows != null)
            {//培训对象 职员
                StringBuilder xml = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in rows.Rows)
                {
                    // Text taken from the database passes through XmlUtils.ConvertXmlTag before it
                    // is placed inside the single-quoted text attribute. ID values are written as
                    // they are.
                    xml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                    xml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["PositionName"].ToString()) + "' value='' tag=''></CELL>");
                    xml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["EmployeeName"].ToString()) + "' value='" + dr["EmployeeID"].ToString() + "' tag=''></CELL>");
                    // The fourth cell has empty text. Its value holds IsRequired, which the grid
                    // matches against the yes/no Param of the required column.
                    xml.Append("<CELL text='' value='" + dr["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
                }
                xml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.xgEmployee.DataXml = xml.ToString();
            }
            rows = ClassParticipator.GetPositionListByClass(classId, 0);
            if (rows != null)
            {//培训对象 职位
                StringBuilder xml = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in rows.Rows)
                {
                    xml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                    // In position rows the position cell carries the PositionID as its value,
                    // because this grid has no employee column.
                    xml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["PositionName"].ToString()) + "' value='" + dr["PositionID"].ToString() + "' tag=''></CELL>");
                    xml.Append("<CELL text='' value='" + dr["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
                }
                xml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.xgPosition.DataXml = xml.ToString();
            }
            rows = ClassChannel.GetChannelListByClass(classId);
            if (rows != null)
            {//培训机构
                StringBuilder xml = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in rows.Rows)
                {
                    // Channel rows put the channel ID on the name cell and the cost as plain cell
                    // text, matching the name, type and cost captions.
                    xml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["Name"].ToString()) + "' value='" + dr["ID"].ToString() + "' tag=''></CELL>");
                    xml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["ChannelTypeName"].ToString()) + "' value='' tag=''></CELL>");
                    xml.Append("<CELL text='" + dr["Cost"].ToString() + "' value='' tag=''></CELL></ROW>");
                }
                xml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.xgChannel.DataXml = xml.ToString();
            }
            rows = ClassTeacher.GetTeacherListByClass(classId);
            if (rows != null)
            {//讲师列表
                StringBuilder xml = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in rows.Rows)
                {
                    // Teacher rows have two cells, name (value = ID) and cost, matching
                    // xgTeacher's two captions.
                    xml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["Name"].ToString()) + "' value='" + dr["ID"].ToString() + "' tag=''></CELL>");
                    xml.Append("<CELL text='" + dr["Cost"].ToString() + "' value='' tag=''></CELL></ROW>");
                }
                xml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.xgTeacher.DataXml = xml.ToString();
            }
            //课程资料
            rows = ClassMaterial.GetMaterialListByClass(classId);
            if (rows != null)
            {
                StringBuilder xml = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in rows.Rows)
                {
                    xml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["Name"].ToString()) + "' value='" + dr["ID"].ToString() + "' tag=''></CELL>");
                    // PublicDate is parsed and reduced to a short date string, so the material
                    // grid shows dates without a time part.
                    xml.Append("<CELL text='" + System.DateTime.Parse(dr["PublicDate"].ToString()).ToShortDateString() + "' value='' tag=''></CELL></ROW>");
                }
                xml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.xgMaterial.DataXml = xml.ToString();
            }
        }

        /// <summary>
        /// 根据(年度)培训需求计划编号读取该需求计划的培训人员
        /// </summary>
        /// <param name="appId"></param>
        private void FillXGridByApp(string appId)
        {
            // Only the employee and position grids are filled from a requirement. Channels,
            // teachers and materials stay empty for a new class created from a plan.
            DataTable rows = ClassParticipator.GetEmployeeListByRequirement(appId);
            if (rows != null)
            {//培训对象 职员
                StringBuilder xml = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in rows.Rows)
                {
                    xml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                    xml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["PositionName"].ToString()) + "' value='' tag=''></CELL>");
                    xml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["EmployeeName"].ToString()) + "' value='" + dr["EmployeeID"].ToString() + "' tag=''></CELL>");
                    xml.Append("<CELL text='' value='" + dr["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
                }
                xml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.xgEmployee.DataXml = xml.ToString();
            }
            rows = ClassParticipator.GetPositionListByRequirement(appId);
            if (rows != null)
            {//培训对象 职位
                StringBuilder xml = new StringBuilder("<DATA><ROWGROUP>");
                foreach (DataRow dr in rows.Rows)
                {
                    xml.Append("<ROW><CELL text='" + XmlUtils.ConvertXmlTag(dr["UnitName"].ToString()) + "' value='' tag=''></CELL>");
                    xml.Append("<CELL text='" + XmlUtils.ConvertXmlTag(dr["PositionName"].ToString()) + "' value='" + dr["PositionID"].ToString() + "' tag=''></CELL>");
                    xml.Append("<CELL text='' value='" + dr["IsRequired"].ToString() + "' tag=''></CELL></ROW>");
                }
                xml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                this.xgPosition.DataXml = xml.ToString();
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows a red message and returns
        /// before any object is built. Lengths are measured with string.Length.
        /// </summary>
        private void imgBtnOk_Click(object sender, System.EventArgs e)
        {
            if (hdUnitID.Value == "")
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = HRResource.GetResource("必须指定归属部门，保存失败！", "009039045542");
                return;
            }
            // The limits are 250 characters for aim, 2000 for content, 200 for the participation
            // condition and 250 for the remark.
            if (txtAim.Text.Length > 250)
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = HRResource.GetResource("课程目的过长，请控制在250个字以内，保存失败！", "009039045543");
                return;
            }
            if (txtContent.Text.Length > 2000)
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = HRResource.GetResource("课程内容过长，请控制在2000个字以内，保存失败！", "009039045544");
                return;
            }
            if (txtCondition.Text.Length > 200)
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = HRResource.GetResource("课程参与条件过长，请控制在200个字以内，保存失败！", "009039045545");
                return;
            }
            if (txtRemark.Text.Length > 250)
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = HRResource.GetResource("备注过长，请控制在250个字以内，保存失败！", "009039045546");
                return;
            }
            DateTime begDate, endDate;
            // An empty hidden date becomes DateTime.MinValue, which the loader later shows as an
            // empty date.
            if (hdBeginDate.Value.Length > 0)
                begDate = DateTime.Parse(hdBeginDate.Value);
            else
                begDate = DateTime.MinValue;
            if (hdEndDate.Value.Length > 0)
                endDate = DateTime.Parse(hdEndDate.Value);
            else
                endDate = DateTime.MinValue;
            // Only the date parts are compared, and only when both dates are present. An end at
            // 09:00 on the same day as a begin at 18:00 therefore passes.
            if (hdBeginDate.Value.Length > 0 && hdEndDate.Value.Length > 0 && endDate.Date < begDate.Date)
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = HRResource.GetResource("有效开始日期必须不大于有效结束日期，保存失败！", "009039045547");
                return;
            }
            if (hdUnitID.Value == "")
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = HRResource.GetResource("归属组织单元不能为空，保存失败！", "009039045548");
                return;
            }

            TrainClass tc;
            TrainApplication app = null;
            TrainRequirement req = null;
            try
            {
                // Editing reloads the stored class and overwrites its fields. A new class gets a
                // fresh Guid and a creation time here.
                if (Id != null)
                {
                    //不为空为修改
                    tc = new TrainClass(new Guid(Id));
                }
                else
                {
                    tc = new TrainClass();
                    //new 新的
                    if (Type != null && SourceId != null)
                    {
                        tc.ID = Guid.NewGuid();
                        if (Type == "0")
                        {
                            //培训申请单
                            app = new TrainApplication(new Guid(SourceId));
                            // The class type of a new class is copied from its source document. A
                            // type other than "0" or "1" leaves ClassTypeID unset.
                            tc.ClassTypeID = app.ClassType;
                        }
                        else if (Type == "1")
                        {
                            //年度培训需求计划
                            req = new TrainRequirement(new Guid(SourceId));
                            tc.ClassTypeID = req.ClassTypeID;
                        }
                    }
                    else
                    {
                        tc.ID = Guid.NewGuid();
                        // A new class with no source needs a typeid query value. If it is missing
                        // or malformed, the Guid constructor throws, and the catch below shows
                        // that message.
                        tc.ClassTypeID = new Guid(this.Request["typeid"]);
                    }

                    tc.CreateDate = DateTime.Now;
                }
                tc.UnitID = new Guid(hdUnitID.Value);
                tc.Name = txtName.Text;
                tc.Code = txtCode.Text;
                tc.IsPublic = this.chkPublic.Checked ? 1 : 0;
                tc.HasCertificate = this.chkCentificate.Checked ? 1 : 0;
                tc.HasContract = this.chkContract.Checked ? 1 : 0;
                // A blank plan-hours, fixed-cost or minimum-number box leaves the property
                // unchanged, so an edit keeps the stored value.
                if (this.txtPlanHours.Text.Trim().Length > 0)
                    tc.PlanHours = Decimal.Parse(txtPlanHours.Text);
                if (this.txtFixedCost.Text.Trim().Length > 0)
                {
                    decimal dFixedCost = Decimal.Parse(this.txtFixedCost.Text.Trim());
                    // Rounds to two decimals through a format-and-parse round trip. For example,
                    // 7.456 becomes "7.46" and then 7.46.
                    tc.FixedCost = Decimal.Parse(dFixedCost.ToString("0.00"));
                }
                if (this.txtMinNum.Text.Trim().Length > 0)
                    tc.MinNum = int.Parse(txtMinNum.Text);
                tc.PartCondition = txtCondition.Text;
                if (hdClassTypeId.Value != "")
                    tc.Type = new Guid(hdClassTypeId.Value);
                if (hdTrainTypeId.Value != "")
                    tc.TrainType = new Guid(hdTrainTypeId.Value);
                tc.Aim = txtAim.Text;
                tc.Content = txtContent.Text;
                tc.ValidBeginDate = begDate;
                tc.ValidEndDate = endDate;
                tc.Remark = txtRemark.Text;
                // SchemaCode always mirrors the class name.
                tc.SchemaCode = tc.Name;
                if (hdCompetencyId.Value != "")
                    tc.CompetencyID = new Guid(hdCompetencyId.Value);
                // The grid XML posted back from the page is handed to the class unchanged. Save
                // receives participants, channels, teachers and materials as XML text.
                tc.PartEmployees = this.xgEmployee.DataXml;
                tc.PartPositions = this.xgPosition.DataXml;
                tc.Channels = this.xgChannel.DataXml;
                tc.Teachers = this.xgTeacher.DataXml;
                tc.Materials = this.xgMaterial.DataXml;
                tc.FileDownloadUrl = txtDownFile.Text.Trim();
                tc.Save();
                // Only a newly created class from a source marks that application or requirement
                // as built and links it to tc.ID. Edits never update the source.
                if (Id == null && Type != null && SourceId != null)
                {
                    //如果是新的
                    if (Type == "0")
                    {
                        //更新培训申请的IsClassBuilded
                        TrainApplication.UpdateIsClassBuilded(SourceId, 1, tc.ID);
                    }
                    else if (Type == "1")
                    {
                        //更新培训需求计划的IsClassBuilded
                        TrainRequirement.UpdateIsClassBuilded(SourceId, 1, tc.ID);
                    }
                }
                // Set before branching, so both continuous add and closing report that a save
                // happened.
                this.hdRefresh.Value = "1";
                // Continuous add clears the name, cost, aim, content, hours, minimum number,
                // condition and all grids. It keeps the code, unit, types, dates, checkboxes,
                // remark, competency and download URL. Id stays null, so the next save creates
                // another class with a new Guid.
                if (cbxContinueAdd.Checked)
                {
                    lblStatus.ForeColor = Color.Green;
                    lblStatus.Text = HRResource.GetResource("保存成功！", "009039045418");
                    txtName.Text = "";
                    txtFixedCost.Text = "";
                    txtAim.Text = "";
                    txtContent.Text = "";
                    txtPlanHours.Text = "";
                    txtMinNum.Text = "";
                    txtCondition.Text = "";
                    xgEmployee.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
                    xgPosition.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
                    xgChannel.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
                    xgTeacher.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
                    xgMaterial.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
                    xgFile.DataXml = "<DATA><ROWGROUP></ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>";
                }
                else
                {
                    ltScript.Text = "window.close();";
                }
            }
            catch (Exception ex)
            {
                lblStatus.ForeColor = Color.Red;
                lblStatus.Text = ex.Message;
            }
        }
    }
}
