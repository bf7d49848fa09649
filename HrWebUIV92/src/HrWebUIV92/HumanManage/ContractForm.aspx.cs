/*
 * Code-behind for one web form that adds, edits, continues (renews), changes, ends or breaks a
 * contract, driven by the Mode query value. On the first request, Page_Load copies query values
 * into view-state properties and fixed controls, fills the fixed lists, and hands off by Mode to
 * InitAddPage, InitEditPage or InitEndAdnBreakPage. On every request it rebuilds the custom-field
 * table from the contract table's metadata, so posted values can be read back by field SysName.
 * The save button runs Sure_Click. Add, edit, continue and change go through PutValue, which
 * copies controls, custom fields and any uploaded file onto a Contract; end and break send a
 * Hashtable built by GetBreakOrEndMessage. All yes/no lists follow one index rule (0 blank →
 * DBNull, 1 yes, 2 no), and failures end up as text in lterrmsg.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.K3.HR.Common.Log;
using TableRow = System.Web.UI.WebControls.TableRow;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 合同表单
    /// </summary>
    public class ContractForm : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Request查询条件UploadFile
        /// </summary>
        public const string UploadFile = "UploadFile";
        /// <summary>
        /// 消息文本
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal lterrmsg;
        /// <summary>
        /// 消息脚本
        /// </summary>
        protected global::System.Web.UI.WebControls.Literal lbscript;
        /// <summary>
        /// 保存按钮
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton lbsave;
        /// <summary>
        /// 合同编号必录
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// 合同编号
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox serialNo;
        /// <summary>
        /// 合同备注
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox remark;
        /// <summary>
        /// 续签原因
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox continuereason;
        /// <summary>
        /// 变更原因
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox changereason;
        /// <summary>
        /// 终止/解除原因
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox endreason;
        /// <summary>
        /// 甲方地址
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox a_address;
        /// <summary>
        /// 乙方地址
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox b_address;
        /// <summary>
        /// 身份证号
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox b_cardid;
        /// <summary>
        /// 工号
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtEmployeeCode;
        /// <summary>
        /// 合同模板
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtContractInfoName;
        /// <summary>
        /// 合同类型
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtCategoryName;
        /// <summary>
        /// 试用期(月)
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtProbationTime;
        /// <summary>
        /// 签订日期
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdSignureDate;
        /// <summary>
        /// 终止/解除日期
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdTerminateDate;
        /// <summary>
        /// 开始日期
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        /// <summary>
        /// 原结束日期
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdPreEndDate;
        /// <summary>
        /// 结束日期
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        /// <summary>
        /// 上次解除劳动合同时间
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdPreviousUnfreezeDate;
        /// <summary>
        /// 合同类型
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdCategoryID;
        /// <summary>
        /// 违反服务期赔偿时间
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdExpiationDate;
        /// <summary>
        /// 合同模板主键
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdContractInfoID;
        /// <summary>
        /// 入司日期
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdEnterDate;
        /// <summary>
        /// 转正日期
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdInDueDate;
        /// <summary>
        /// 乙方主键
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeID;
        /// <summary>
        /// 乙方
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtEmployee;
        /// <summary>
        /// 乙方名称
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputText employeeName;
        /// <summary>
        /// 甲方委托人主键
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden a_hdEmployeeID;
        /// <summary>
        /// 甲方委托人
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox a_txtEmployee;
        /// <summary>
        /// 甲方委托人名称
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputText a_employeeName;
        /// <summary>
        /// 甲方主键
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdUnitID;
        /// <summary>
        /// 甲方
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtUnit;
        /// <summary>
        /// 甲方名称
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputText unitName;
        /// <summary>
        /// 终止劳动合同原因
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtEndEmploymentContractReason;
        /// <summary>
        /// 终止劳动合同原因主键
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdEndEmploymentContractReason;
        /// <summary>
        /// 合同主键
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdContractID;
        /// <summary>
        /// 合同模板文件主键
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdcontractfile;
        /// <summary>
        /// 合同名称必录
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        /// <summary>
        /// 合同类别必录
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        /// <summary>
        /// 签订日期必录
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        /// <summary>
        /// 开始日期必录
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        /// <summary>
        /// 是否劳动合同下拉框
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlIsEmploymentContract;
        /// <summary>
        /// 是否竞业限制下拉框
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlIsJobCompetitionRestrict;
        /// <summary>
        /// 劳动合同类别下拉框
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlEmploymentContractCategory;
        /// <summary>
        /// 是否有服务期下拉框
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlIsIndentureship;
        /// <summary>
        /// 是否提供专业培训下拉框
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlDoesGiveProfessionalTrain;
        /// <summary>
        /// 是否与上一家单位解除了劳动合同关系下拉框
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlHasUnfreezedOtherEmploymentConstract;
        /// <summary>
        /// 是否含有经济补偿金下拉框
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlIsExpiation;
        /// <summary>
        /// 是否愿意接受本公司终止保证金服务下拉框
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlIsSureAcceptEndProvement;
        /// <summary>
        /// 上传合同文件
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
        /// <summary>
        /// 沿用原有合同文件
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox delTemplate;
        /// <summary>
        /// 合同信息
        /// </summary>
        private Contract contract;
        /// <summary>
        /// 确定按钮
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        /// <summary>
        /// 取消按钮
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        /// <summary>
        /// 竞业限制时间(月)
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDUpDown txtJobCompetitionRestrictTime;
        /// <summary>
        /// 服务期长度(年)
        /// </summary>
        protected global::Kingdee.ERP.Web.UI.WebControls.KDUpDown txtServicePeriodLength;
        /// <summary>
        /// 竞业限制违约金
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtJobCompetitionRestrictBreachOfFaithMoney;
        /// <summary>
        /// 培训费(元)
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtTrainCharge;
        /// <summary>
        /// 培训违约金(元)
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtTrainBreachOfFaithMoney;
        /// <summary>
        /// 违反服务期赔偿金额(元)
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtExpiationSum;
        /// <summary>
        /// 续签沿用原有合同编号
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox cbkOldSerialNo;
        /// <summary>
        /// 原有合同编号
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdOldContractSerialNo;
        /// <summary>
        /// 动态自定义字段表格
        /// </summary>
        protected global::System.Web.UI.WebControls.Table tDynamicItems;
        /// <summary>
        /// 合同编号
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblSerialNo;
        /// <summary>
        /// 是否劳动合同标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblIsEmploymentContract;
        /// <summary>
        /// 是否竞业限制合同标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblIsJobCompetitionRestrict;
        /// <summary>
        /// 合同类别标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblCategory;
        /// <summary>
        /// 劳动合同类别标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblEmploymentContractCategory;
        /// <summary>
        /// 竞业限制期限标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblJobCompetitionRestrictTime;
        /// <summary>
        /// 合同模板标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblContractInfoName;
        /// <summary>
        /// 合同是否有服务期标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblIsIndentureship;
        /// <summary>
        /// 竞业限制违约赔偿金(元)
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblJobCompetitionRestrictBreachOfFaithMoney;
        /// <summary>
        /// 签订日期标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblSignureDate;
        /// <summary>
        /// 服务期时长标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblServicePeriodLength;
        /// <summary>
        /// 是否提供专业培训标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblDoesGiveProfessionalTrain;
        /// <summary>
        /// 开始日期标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblBeginDate;
        /// <summary>
        /// 是否与上一家单位解除了劳动标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblHasUnfreezeOtherEmploymentConstract;
        /// <summary>
        /// 培训费标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblTrainCharge;
        /// <summary>
        /// 结束日期标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblEndDate;
        /// <summary>
        /// 上次协商解除时间
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblPreviousUnfreezeDate;
        /// <summary>
        /// 培训违约赔偿金
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblTrainBreachOfFaithMoney;
        /// <summary>
        /// 合同备注标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblRemark;
        /// <summary>
        /// 合同文件标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblUploadFile;
        /// <summary>
        /// 续签原因标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblContinueReason;
        /// <summary>
        /// 变更原因标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblChangeReason;
        /// <summary>
        /// 终止/解除日期标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblTerminateDate;
        /// <summary>
        /// 是否含有经济补偿金标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblIsExpiation;
        /// <summary>
        /// 终止劳动合同原因标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblEndEmploymentCotractReason;
        /// <summary>
        /// 违反服务期赔偿标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblExpiationSum;
        /// <summary>
        /// 是否愿意接受本公司终止保证服务标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblIsSureAcceptEndProvement;
        /// <summary>
        /// 违反服务期赔偿时间标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblExpiationDate;
        /// <summary>
        /// 终止/解除原因标签
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblEndReason;
        /// <summary>
        /// 合同当前状态：续签(1)，变更(2)
        /// </summary>
        protected int contractStatus;

        /// <summary>
        /// 合同信息
        /// </summary>
        protected Contract Contract
        {
            // Loads the contract the first time it is read, using the GUID in hdContractID, and
            // caches it in the private field for the rest of the request. The hidden field is
            // filled from the ContractID query value on the first request and comes back with each
            // post-back. ShowValue reads this property only outside add mode, where that hidden
            // field is expected to hold a GUID.
            get
            {
                if (this.contract == null && this.hdContractID.Value != null)
                {
                    Guid contractID = new Guid(this.hdContractID.Value);
                    this.contract = Contract.GetInstance(contractID);
                }
                return this.contract;
            }
        }

        /// <summary>
        /// 权限代码
        /// </summary>
        protected string RangesCode
        {
            // Holds a comma-joined list of permission range codes built by
            // GetPermissionRangesCode. It lives in view state so it survives post-backs, and reads
            // as an empty string when it was never set.
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }

                return this.ViewState["RangesCode"].ToString();
            }

            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// 用户的主键
        /// </summary>
        protected Guid EmployeeID
        {
            // Unboxes straight from view state, so the value must be set before it is read.
            // Page_Load sets it when an EmployeeID query value is given; Sure_Click sets it from
            // hdEmployeeID in add mode when ChooseEmployee is true.
            get
            {
                return (Guid)this.ViewState["EmployeeID"];
            }

            set
            {
                this.ViewState["EmployeeID"] = value;
            }
        }

        /// <summary>
        /// 合同模式：添加(add),编辑(edit),续签(continue),变更(change),终止(end),解除(break)
        /// </summary>
        protected string Mode
        {
            // Holds the lower-cased Mode query value stored by Page_Load. Every later comparison
            // uses lower-case literals: add, edit, continue, change, end and break.
            get
            {
                return (string)this.ViewState["Mode"];
            }

            set
            {
                this.ViewState["Mode"] = value;
            }
        }

        /// <summary>
        /// 合同类型：解除劳动合同(break)，终止劳动合同(end)
        /// </summary>
        protected string Type
        {
            // Holds the raw fType query value, or an empty string when that value is absent.
            // Page_Load sets it on the first request.
            get
            {
                return (string)this.ViewState["Type"];
            }

            set
            {
                this.ViewState["Type"] = value;
            }
        }

        /// <summary>
        /// 添加合同时是否选择员工
        /// </summary>
        protected bool ChooseEmployee
        {
            get
            {
                // Reads as false when never set. Page_Load sets it to true when no EmployeeID
                // query value is given outside edit mode, meaning the user picks party B on the
                // page and Sure_Click reads the choice from hdEmployeeID.
                if (this.ViewState["ChooseEmployee"] == null || this.ViewState["ChooseEmployee"].ToString() == string.Empty)
                {
                    return false;
                }

                return bool.Parse(this.ViewState["ChooseEmployee"].ToString());
            }

            set
            {
                this.ViewState["ChooseEmployee"] = value;
            }
        }

        /// <summary>
        /// 合同类型
        /// </summary>
        protected Guid ContractCategoryID
        {
            get
            {
                // Returns Guid.Empty when the value is unset or empty. Otherwise it parses the
                // string stored in view state, which Page_Load took from the ContractCategoryID
                // query value.
                if (this.ViewState["ContractCategoryID"] != null && this.ViewState["ContractCategoryID"].ToString() != string.Empty)
                {
                    return new Guid(this.ViewState["ContractCategoryID"].ToString());
                }

                return Guid.Empty;
            }

            set
            {
                this.ViewState["ContractCategoryID"] = value;
            }
        }

        /// <summary>
        /// 是否从协同处理打开合同
        /// </summary>
        protected string MyMessageFlag
        {
            get
            {
                // Returns the trimmed MyMessageFlag query value, or "" when absent. Page_Load
                // compares it to "true" exactly, so "True" does not match.
                if (this.ViewState["MyMessage"] != null && this.ViewState["MyMessage"].ToString() != string.Empty)
                {
                    return this.ViewState["MyMessage"].ToString();
                }

                return "";
            }

            set
            {
                this.ViewState["MyMessage"] = value;
            }
        }

        /// <summary>
        /// 源合同主键
        /// </summary>
        protected Guid SourceID
        {
            get
            {
                // Returns Guid.Empty when unset. PutValue writes SourceID onto the contract only
                // when this is not Guid.Empty.
                if (this.ViewState["SourceID"] != null && this.ViewState["SourceID"].ToString() != string.Empty)
                {
                    return new Guid(this.ViewState["SourceID"].ToString());
                }

                return Guid.Empty;
            }

            set
            {
                this.ViewState["SourceID"] = value;
            }
        }

        /// <summary>
        /// 自定义字段数量
        /// </summary>
        protected int CustomFieldsSum
        {
            get
            {
                // Counts the custom-field rows. CreateCustomFieldControls resets it to 0 and
                // counts again on every request, so the number never grows across post-backs. It
                // reads as 0 when unset.
                if (this.ViewState["CustomFieldsSum"] == null || this.ViewState["CustomFieldsSum"].ToString() == string.Empty)
                {
                    return 0;
                }

                return int.Parse(this.ViewState["CustomFieldsSum"].ToString());
            }

            set
            {
                this.ViewState["CustomFieldsSum"] = value;
            }
        }

        /// <summary>
        /// 扫描件
        /// </summary>
        protected string IsScan
        {
            get
            {
                // Returns the value lower-cased, so "TRUE" from the query compares equal to
                // "true". An unset value reads as an empty string. In InitEditPage, "true" keeps
                // the stored dates in continue mode and also loads the end/break fields.
                if (this.ViewState["IsScan"] == null || this.ViewState["IsScan"].ToString() == string.Empty)
                {
                    return string.Empty;
                }

                return this.ViewState["IsScan"].ToString().ToLower();
            }

            set
            {
                this.ViewState["IsScan"] = value;
            }
        }

        /// <summary>
        /// 页面载入时。
        /// </summary>
        /// <param name="sender">页面</param>
        /// <param name="e">参数</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // A Literal's text persists across post-backs through view state. Clearing both
            // literals here stops an earlier alert or window-closing script from being emitted
            // again.
            this.lbscript.Text = string.Empty;
            this.lterrmsg.Text = string.Empty;

            PrepareResources(typeof(ContractForm));

            // Everything in this block runs only on the first request. The values it sets live in
            // view state or in control state, so post-backs reuse them without reading the query
            // string again.
            if (!IsPostBack)
            {
                // InitControls must run before the Init*Page methods, because those methods pick
                // items in the lists it fills by index (for example SelectedIndex = 2).
                this.InitControls();
                this.GetPermissionRangesCode();

                if (Request["ContractCategoryID"] != null && Request["ContractCategoryID"] != string.Empty)
                {
                    // A query value that is not a GUID throws FormatException here. This happens
                    // outside any try block, so it surfaces as a page error rather than in
                    // lterrmsg.
                    this.ContractCategoryID = new Guid(Request["ContractCategoryID"]);
                }

                // A missing isScan value stores null. The IsScan getter then reads it as an empty
                // string.
                IsScan = Request["isScan"];

                if (Request["SourceID"] != null && Request["SourceID"] != string.Empty)
                {
                    this.SourceID = new Guid(Request["SourceID"]);
                }

                if (Request["fType"] != null)
                {
                    this.Type = Request["fType"];
                }
                else
                {
                    this.Type = string.Empty;
                }

                // Mode is required. When the query has no Mode value, ToLower throws before any
                // form setup. Lower-casing lets "Edit" and "edit" select the same branch below.
                this.Mode = Request.QueryString["Mode"].ToLower();

                // Stores the raw ContractID query value. The Contract property, InitEditPage and
                // Sure_Click all parse this hidden field back into a GUID.
                this.hdContractID.Value = Request["ContractID"];

                // When the page is opened for a known employee, party B's name, code, work dates,
                // probation term, address and identity number are filled in from the Employee
                // record.
                if (Request["EmployeeID"] != null && Request["EmployeeID"] != string.Empty)
                {
                    this.EmployeeID = new Guid(Request["EmployeeID"]);
                    //// 根据用户的主键取得用户的对象
                    Employee employee = Employee.GetEmployee(this.EmployeeID);
                    this.employeeName.Value = employee.Name;
                    txtEmployeeCode.Text = employee.Code;
                    txtEmployee.Text = this.employeeName.Value;
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.EmployeeWorkInfo workInfo = employee.WorkInfo;
                    // Both work dates are written as yyyy-MM-dd strings into hidden inputs. This
                    // is the same format the continue branch of InitEditPage uses.
                    hdEnterDate.Value = workInfo.EnterDate.ToString("yyyy-MM-dd");
                    hdInDueDate.Value = workInfo.InDueDate.ToString("yyyy-MM-dd");
                    txtProbationTime.Text = workInfo.ProbationTerm.ToString();
                    b_address.Text = employee.Address;
                    // The ID card number is preferred. The passport number is the fallback when
                    // IDCardID is null or empty.
                    if (employee.IDCardID != null && employee.IDCardID != string.Empty)
                    {
                        b_cardid.Text = employee.IDCardID;
                    }
                    else
                    {
                        b_cardid.Text = employee.Passport;
                    }
                }
                else if (this.Mode != "edit")
                {
                    this.ChooseEmployee = true;
                }

                if (Request.QueryString["MyMessageFlag"] != null)
                {
                    this.MyMessageFlag = Request.QueryString[("MyMessageFlag")].ToString().Trim();
                }

                // Edit, continue and change share InitEditPage, which handles continue on its own
                // by checking Mode. End and break disable the contract-term controls and then load
                // the same data. Any other Mode, including "add", gets the add defaults.
                switch (this.Mode)
                {
                    case "edit":
                        {
                            this.InitEditPage();           // 初始化修改页面
                            break;
                        }

                    case "continue":
                    case "change":
                        {
                            this.InitEditPage();           // 初始化修改页面
                            break;
                        }

                    case "end":
                        {
                            this.InitEndAdnBreakPage();     // 初始化终止解除页面
                            break;
                        }

                    case "break":
                        {
                            this.InitEndAdnBreakPage();     // 初始化终止解除页面
                            break;
                        }

                    default:
                        {
                            this.InitAddPage();             // 初始化增加页面
                            break;
                        }
                }
            }

            // 创建动态控件（自定义字段）
            this.CreateCustomFieldControls();
            // The flag stays in view state, so this block runs on every request. When the flag is
            // "true", the serial number becomes editable. The party B text box gets the f7textbox
            // style when the user must choose an employee; otherwise the employeeName input is
            // disabled.
            if (this.MyMessageFlag == "true")
            {
                if (this.ChooseEmployee)
                {
                    txtEmployee.CssClass = "f7textbox";
                }
                else
                {
                    this.employeeName.Disabled = true;
                }

                serialNo.ReadOnly = false;
            }
        }

        /// <summary>
        /// 取得权限代码
        /// </summary>
        private void GetPermissionRangesCode()
        {
            // With no permissionID, RangesCode is set to empty. Otherwise the user's ranges for
            // that permission are joined with commas; for example {"A","B","C"} gives "A,B,C". A
            // permissionID that is not a GUID throws here.
            string permissionID = Request["permissionID"];
            if (permissionID == null || permissionID == string.Empty)
            {
                this.RangesCode = string.Empty;
            }
            else
            {
                string[] ranges = WebUtils.GetUserPermissionRanges(new Guid(permissionID));
                if (ranges.Length > 0)
                {
                    string strRangesCode = string.Empty;
                    foreach (string item in ranges)
                    {
                        // A comma goes before every item except the first, so the result has no
                        // leading or trailing separator.
                        if (strRangesCode != string.Empty)
                        {
                            strRangesCode += ",";
                        }

                        strRangesCode += item;
                    }

                    this.RangesCode = strRangesCode;
                }
                else
                {
                    this.RangesCode = string.Empty;
                }
            }
        }

        /// <summary>
        /// 创建自定义字段控件。
        /// </summary>
        private void CreateCustomFieldControls()
        {
            // The fixed GUID in contractTableID selects the contract table whose metadata lists
            // all fields. InitLabels, InitEditPage and PutValue use the same ID. This method runs
            // on every request, including post-backs, because dynamically added controls are not
            // kept by the page and must be rebuilt with the same IDs each time.
            Guid contractTableID = new Guid("95526CA7-4FDB-4584-9138-BC7715938274");
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table contractTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(contractTableID);
            TableFieldCollection fields = contractTable.Fields;

            TableRow row = null;
            TableCell cellLabel = null;
            Label lblDisplayName = null;
            // Reset before counting, because this method runs on every request and the count would
            // otherwise keep climbing.
            CustomFieldsSum = 0;   // 合同自定义字段数目
            string strValue = string.Empty;

            foreach (TableField field in fields)
            {
                // Skips built-in columns (as decided by ContractManage.IsBuildInColumn) and every
                // uniqueidentifier field. PutValue applies the same filter, so each field rendered
                // here is also read back when saving.
                if (!ContractManage.IsBuildInColumn(field) && field.DataType != System.Data.SqlDbType.UniqueIdentifier)
                {
                    row = new TableRow();
                    cellLabel = new TableCell();
                    lblDisplayName = new Label();
                    lblDisplayName.Text = field.Name;
                    // Each custom field gets a two-cell row: an 80px cell with the field's display
                    // name, then a cell with its input control.
                    cellLabel.Width = new Unit("80px");
                    cellLabel.Controls.Add(lblDisplayName);
                    row.Cells.Add(cellLabel);
                    cellLabel = new TableCell();
                    // ShowValue returns the stored value outside add mode and an empty string
                    // otherwise, so new contracts start with blank custom fields.
                    strValue = this.ShowValue(field);
                    cellLabel.Controls.Add(this.BuildFieldControl(field, strValue));
                    row.Cells.Add(cellLabel);
                    tDynamicItems.Rows.Add(row);

                    CustomFieldsSum++;
                }
            }
        }

        /// <summary>
        /// 构建字段的控件。
        /// </summary>
        /// <param name="field">字段的对象</param>
        /// <param name="fieldValue">此字段的字符串值</param>
        /// <returns>业务对象的字段输入控件</returns>
        private Control BuildFieldControl(TableField field, string fieldValue)
        {
            Control control = null;

            // Reference fields that do not use ReferPickUp become list controls filled from
            // reference data. A ReferPickUp reference field falls through to the data-type
            // branches below and is handled like a plain field.
            if (field.RefField != null && field.InputControlType != InputControlType.ReferPickUp)
            {
                control = this.BuildRefFieldControl(field, fieldValue);
            }
            else if (field.DataType == System.Data.SqlDbType.Bit)
            {
                switch (field.InputControlType)
                {
                    case InputControlType.OptionButton:
                        {
                            control = this.BuildRadioButtonList(field, fieldValue);
                            break;
                        }

                    case InputControlType.DropDownList:
                        {
                            control = this.BuildDropDownList(field, fieldValue);
                            break;
                        }

                    default:
                        {
                            control = this.BuildCheckBox(field, fieldValue);
                            break;
                        }
                }
            }
            else
            {
                // Non-bit fields map multi-line (TextMemo) and HtmlEditor types to a plain
                // multi-line text box. Every other input type, including ones not listed, gets a
                // single-line text box.
                switch (field.InputControlType)
                {
                    case InputControlType.OptionButton:
                        {
                            control = this.BuildRadioButtonList(field, fieldValue);
                            break;
                        }

                    case InputControlType.DropDownList:
                        {
                            control = this.BuildDropDownList(field, fieldValue);
                            break;
                        }

                    case InputControlType.CheckBox:
                        {
                            control = this.BuildCheckBox(field, fieldValue);
                            break;
                        }

                    case InputControlType.TextMemo:
                    case InputControlType.HtmlEditor:
                        {
                            control = this.BuildTextArea(field, fieldValue);
                            break;
                        }

                    default:
                        {
                            control = this.BuildTextBox(field, fieldValue);
                            break;
                        }
                }
            }

            return control;
        }

        /// <summary>
        /// 创建带引用数据的列表。
        /// </summary>
        /// <param name="field">字段对象</param>
        /// <param name="fieldValue">此字段的字符串值</param>
        /// <returns>带引用数据列表</returns>
        private ListControl BuildRefFieldControl(TableField field, string fieldValue)
        {
            // The list type follows InputControlType; anything other than CheckBoxList, ListBox or
            // OptionButton becomes a DropDownList. The ID is field.SysName, so GetValue can find
            // the posted value under that name.
            ListControl control = null;

            switch (field.InputControlType)
            {
                case InputControlType.CheckBoxList:
                    {
                        control = new CheckBoxList();
                        break;
                    }

                case InputControlType.ListBox:
                    {
                        control = new ListBox();
                        break;
                    }

                case InputControlType.OptionButton:
                    {
                        control = new RadioButtonList();
                        break;
                    }

                default:
                    {
                        control = new DropDownList();
                        break;
                    }
            }

            control.ID = field.SysName;
            control.CssClass = "kdtext";
            ListItem item = null;

            // There are two data sources, and they use opposite column orders. Public code lists
            // (chosen when m_fbusinesstypeid is set) have the value in column 0 and the text in
            // column 1. TableFactory.GetDataWithoutFilter has the text in column 0 and the value
            // in column 1.
            if (field.m_fbusinesstypeid != Guid.Empty)
            {
                DataTable dt = BasePublicCode.GetBasePublicCodeList(field.m_fbusinesstypeid);
                foreach (DataRow r in dt.Rows)
                {
                    item = new ListItem();
                    item.Text = r[1].ToString();
                    item.Value = r[0].ToString().Trim();
                    // Values are compared after trimming and the comparison is case-sensitive.
                    // Every matching item is marked selected.
                    if (fieldValue != null && fieldValue.Trim() == item.Value)
                    {
                        item.Selected = true;
                    }

                    control.Items.Add(item);
                }
            }
            else
            {
                TableFactory tableFactory = new TableFactory();
                DataTable dt = tableFactory.GetDataWithoutFilter(field);
                foreach (DataRow r in dt.Rows)
                {
                    item = new ListItem();
                    item.Text = r[0].ToString();
                    item.Value = r[1].ToString().Trim();
                    if (fieldValue != null && fieldValue.Trim() == item.Value)
                    {
                        item.Selected = true;
                    }

                    control.Items.Add(item);
                }
            }

            return control;
        }

        /// <summary>
        /// 创建一般的系统文本框。
        /// </summary>
        /// <param name="field">字段对象</param>
        /// <param name="fieldValue">此字段的字符串值</param>
        /// <returns>一般的系统文本框</returns>
        private TextBox BuildTextBox(TableField field, string fieldValue)
        {
            TextBox control = new TextBox();
            control.ID = field.SysName;
            control.CssClass = "kdtext";
            // A null value leaves the box empty. Any other value is formatted by data type and
            // then shown.
            if (fieldValue != null)
            {
                switch (field.DataType)
                {
                    case System.Data.SqlDbType.DateTime:
                    case System.Data.SqlDbType.Date:
                    case System.Data.SqlDbType.DateTime2:
                        {
                            // An empty stored date stays empty. Otherwise the date-time is shown
                            // as yyyy-MM-dd, dropping any time part. Text that Convert.ToDateTime
                            // cannot read throws here.
                            if (fieldValue.Length != 0)
                            {
                                fieldValue = System.Convert.ToDateTime(fieldValue).ToString("yyyy-MM-dd");
                            }
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }

                control.Text = fieldValue;
            }

            return control;
        }

        /// <summary>
        /// 创建下拉列表。
        /// </summary>
        /// <param name="field">字段对象</param>
        /// <param name="fieldValue">此字段的字符串值</param>
        /// <returns>下拉列表框</returns>
        private DropDownList BuildDropDownList(TableField field, string fieldValue)
        {
            DropDownList control = new DropDownList();
            control.ID = field.SysName;

            ListItem item = null;
            // A blank first item is added when the field allows null, or when its SysName is
            // IsDefaultSingletonValue. Choosing it posts an empty string, which GetValue turns
            // into DBNull.
            if (field.AllowNull || field.SysName == "IsDefaultSingletonValue")
            {
                item = new ListItem(string.Empty, string.Empty);
                control.Items.Add(item);
            }

            // Bit fields get a No item with value "False" and a Yes item with value "True".
            // Convert.ToBoolean in GetValue reads these values back.
            if (field.DataType == System.Data.SqlDbType.Bit)
            {
                item = new ListItem(HRResource.GetResource("否", "009019027834"), "False");
                control.Items.Add(item);
                item = new ListItem(HRResource.GetResource("是", "009019027833"), "True");
                control.Items.Add(item);
                // Counting from the end keeps the positions right whether or not the blank item
                // exists. With a blank item (3 items), false selects index 1 and true selects
                // index 2. Without it (2 items), false selects 0 and true selects 1. Anything
                // else, including the "" that DBNull gives through ShowValue, selects index 0.
                switch (fieldValue.ToLower())
                {
                    case "false":
                        {
                            control.SelectedIndex = control.Items.Count - 2;
                            break;
                        }

                    case "true":
                        {
                            control.SelectedIndex = control.Items.Count - 1;
                            break;
                        }

                    default:
                        {
                            control.SelectedIndex = 0;
                            break;
                        }
                }
            }
            else
            {
                TableFactory tableFactory = new TableFactory();
                // Non-bit drop-downs take their options from GetOptions(field.ID), using the Text_
                // column for display and the FieldValue column as the value.
                DataTable dt = tableFactory.GetOptions(field.ID);
                foreach (DataRow r in dt.Rows)
                {
                    item = new ListItem();
                    item.Text = r["Text_"].ToString();
                    item.Value = r["FieldValue"].ToString().Trim();
                    if (fieldValue != null && fieldValue.Trim() == item.Value)
                    {
                        item.Selected = true;
                    }

                    control.Items.Add(item);
                }
            }

            return control;
        }

        /// <summary>
        /// 创建Check控件
        /// </summary>
        /// <param name="field">字段对象</param>
        /// <param name="fieldValue">字段值</param>
        /// <returns>Check控件</returns>
        private CheckBox BuildCheckBox(TableField field, object fieldValue)
        {
            CheckBox control = new CheckBox();
            control.ID = field.SysName;
            // The value is matched as a bool first, then parsed from its lower-cased text. "True"
            // or "true" checks the box. Empty text, other words, or a null value throw inside the
            // try and leave the box unchecked.
            if (fieldValue is bool)
            {
                control.Checked = (bool)fieldValue;
            }
            else
            {
                try
                {
                    control.Checked = bool.Parse(fieldValue.ToString().ToLower());
                }
                catch
                {
                    control.Checked = false;
                }
            }

            return control;
        }

        /// <summary>
        /// 构建文本区域
        /// </summary>
        /// <param name="field">字段</param>
        /// <param name="fieldValue">字段值</param>
        /// <returns>TextBox文本框控件</returns>
        private TextBox BuildTextArea(TableField field, string fieldValue)
        {
            // Three-row, full-width multi-line box. HtmlEditor fields share it as well, so they
            // are edited as plain text.
            TextBox control = new TextBox();
            control.CssClass = "textarea";
            control.ID = field.SysName;
            control.TextMode = TextBoxMode.MultiLine;
            control.Width = new Unit("100%");
            control.Rows = 3;
            control.Text = fieldValue;
            return control;
        }

        /// <summary>
        /// 构建单选按钮组
        /// </summary>
        /// <param name="field">字段</param>
        /// <param name="fieldValue">字段值</param>
        /// <returns>RadioButtonList控件</returns>
        private RadioButtonList BuildRadioButtonList(TableField field, string fieldValue)
        {
            RadioButtonList control = new RadioButtonList();
            control.ID = field.SysName;

            ListItem item;
            TableFactory tableFactory = new TableFactory();
            DataTable dt = tableFactory.GetOptions(field.ID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                item = new ListItem();
                item.Text = dt.Rows[i]["Text_"].ToString();
                item.Value = dt.Rows[i]["FieldValue"].ToString().Trim();
                // Unlike the drop-down, this comparison trims both sides and ignores case.
                // fieldValue must not be null; ShowValue never returns null.
                if (item.Value.ToLower().Trim() == fieldValue.ToString().ToLower().Trim())
                {
                    item.Selected = true;
                }

                control.Items.Add(item);
            }

            return control;
        }

        /// <summary>
        /// 初始化相关的控件。
        /// </summary>
        private void InitControls()
        {
            // Labels are set first from table metadata. Then validator messages, button captions
            // and check-box captions are filled from localized resources.
            this.InitLabels();
            RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("合同编号不能为空！", "009019031105");
            RequiredFieldValidator3.ErrorMessage = HRResource.GetResource("合同名称不能为空！", "009019031091");
            RequiredFieldValidator4.ErrorMessage = HRResource.GetResource("合同类别不能为空！", "009019031106");
            delTemplate.Text = HRResource.GetResource("沿用原有合同文件，而不替换。", "009019031126");
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            cbkOldSerialNo.Text = HRResource.GetResource("续签沿用原有合同编号", "009019031134");

            #region 是否有劳动合同是/否
            ddlIsEmploymentContract.Items.Clear();
            // All the yes/no lists share one layout: index 0 is blank (" ", "-1"), index 1 is yes
            // ("1"), index 2 is no ("0"). InitEditPage, PutValue and GetBreakOrEndMessage work by
            // index, not by value. IsEmploymentContractUnique reads the value "1".
            ddlIsEmploymentContract.Items.Add(" ", "-1");
            ddlIsEmploymentContract.Items.Add(HRResource.GetResource("是", "009019027833"), "1");
            ddlIsEmploymentContract.Items.Add(HRResource.GetResource("否", "009019027834"), "0");
            #endregion

            #region  劳动合同类别
            // Employment contract categories come from a public code list. A row with CodeId
            // Guid.Empty and a blank name is inserted at position 0. PutValue maps index 0 to
            // DBNull, and InitEditPage matches a null stored value against this same empty GUID.
            DataTable dtEmploymentContractCategory = BasePublicCode.GetBasePublicCodeList(new Guid("25ABC484-EAD2-4A88-A7F0-A11A30B760B1"));

            DataRow drEmploymentContractCategory = dtEmploymentContractCategory.NewRow();
            drEmploymentContractCategory["CodeId"] = Guid.Empty;
            drEmploymentContractCategory["CodeName"] = " ";
            dtEmploymentContractCategory.Rows.InsertAt(drEmploymentContractCategory, 0);

            ddlEmploymentContractCategory.Items.Clear();

            this.ddlEmploymentContractCategory.DataSource = dtEmploymentContractCategory;
            this.ddlEmploymentContractCategory.DataTextField = "CodeName";
            this.ddlEmploymentContractCategory.DataValueField = "CodeId";
            this.ddlEmploymentContractCategory.DataBind();
            #endregion

            #region 是否有服务期
            ddlIsIndentureship.Items.Clear();
            ddlIsIndentureship.Items.Add(" ", "－1");
            ddlIsIndentureship.Items.Add(HRResource.GetResource("是", "009019027833"), "1");
            ddlIsIndentureship.Items.Add(HRResource.GetResource("否", "009019027834"), "0");
            #endregion

            #region 是否约定了竞业限制合同
            ddlIsJobCompetitionRestrict.Items.Clear();
            ddlIsJobCompetitionRestrict.Items.Add(" ", "-1");
            ddlIsJobCompetitionRestrict.Items.Add(HRResource.GetResource("是", "009019027833"), "1");
            ddlIsJobCompetitionRestrict.Items.Add(HRResource.GetResource("否", "009019027834"), "0");
            #endregion

            #region 是否与上一家单位解除了劳动合同关系
            ddlHasUnfreezedOtherEmploymentConstract.Items.Clear();
            ddlHasUnfreezedOtherEmploymentConstract.Items.Add(" ", "-1");
            ddlHasUnfreezedOtherEmploymentConstract.Items.Add(HRResource.GetResource("是", "009019027833"), "1");
            ddlHasUnfreezedOtherEmploymentConstract.Items.Add(HRResource.GetResource("否", "009019027834"), "0");
            #endregion

            #region 是否提供了专业培训
            ddlDoesGiveProfessionalTrain.Items.Clear();
            ddlDoesGiveProfessionalTrain.Items.Add(" ", "-1");
            ddlDoesGiveProfessionalTrain.Items.Add(HRResource.GetResource("是", "009019027833"), "1");
            ddlDoesGiveProfessionalTrain.Items.Add(HRResource.GetResource("否", "009019027834"), "0");
            #endregion

            #region 是否含有经济补偿金
            ddlIsExpiation.Items.Clear();
            ddlIsExpiation.Items.Add(" ", "-1");
            ddlIsExpiation.Items.Add(HRResource.GetResource("是", "009019027833"), "1");
            ddlIsExpiation.Items.Add(HRResource.GetResource("否", "009019027834"), "0");
            #endregion

            #region 是否愿意接收保证金服务
            ddlIsSureAcceptEndProvement.Items.Clear();
            ddlIsSureAcceptEndProvement.Items.Add(" ", "-1");
            ddlIsSureAcceptEndProvement.Items.Add(HRResource.GetResource("是", "009019027833"), "1");
            ddlIsSureAcceptEndProvement.Items.Add(HRResource.GetResource("否", "009019027834"), "0");
            #endregion

            // Both up-down controls move in steps of 0.01, so lengths are not limited to whole
            // numbers.
            this.txtServicePeriodLength.ChangedStep = 0.01f;
            this.txtJobCompetitionRestrictTime.ChangedStep = 0.01f;

            // The four amount boxes get the client-side money_OnKeyPress, money_OnKeyUp and
            // money_OnPaste handlers. The server still parses their text with Convert.ToDecimal in
            // PutValue and GetBreakOrEndMessage.
            this.txtJobCompetitionRestrictBreachOfFaithMoney.Attributes["onkeypress"] = "money_OnKeyPress()";
            this.txtJobCompetitionRestrictBreachOfFaithMoney.Attributes["onkeyup"] = "money_OnKeyUp()";
            this.txtJobCompetitionRestrictBreachOfFaithMoney.Attributes["onpaste"] = "money_OnPaste()";

            this.txtExpiationSum.Attributes["onkeypress"] = "money_OnKeyPress()";
            this.txtExpiationSum.Attributes["onkeyup"] = "money_OnKeyUp()";
            this.txtExpiationSum.Attributes["onpaste"] = "money_OnPaste()";

            this.txtTrainBreachOfFaithMoney.Attributes["onkeypress"] = "money_OnKeyPress()";
            this.txtTrainBreachOfFaithMoney.Attributes["onkeyup"] = "money_OnKeyUp()";
            this.txtTrainBreachOfFaithMoney.Attributes["onpaste"] = "money_OnPaste()";

            this.txtTrainCharge.Attributes["onkeypress"] = "money_OnKeyPress()";
            this.txtTrainCharge.Attributes["onkeyup"] = "money_OnKeyUp()";
            this.txtTrainCharge.Attributes["onpaste"] = "money_OnPaste()";
        }

        /// <summary>
        /// 初始化标签的文本
        /// </summary>
        private void InitLabels()
        {
            // Label captions come from each field's Name in the contract table's metadata, so
            // renaming a field there renames the label on this page. Each key used below must
            // exist in the field collection.
            Guid contractTableID = new Guid("95526CA7-4FDB-4584-9138-BC7715938274");
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table contractTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(contractTableID);
            TableFieldCollection fields = contractTable.Fields;

            //合同的基本信息
            this.lblSerialNo.Text = fields["SerialNo"].Name;
            this.lblIsEmploymentContract.Text = fields["FIsWorkContract"].Name;
            this.lblIsJobCompetitionRestrict.Text = fields["FIsWorkLimit"].Name;
            this.lblCategory.Text = fields["ContractCategoryID"].Name;
            this.lblEmploymentContractCategory.Text = fields["FWorkContractType"].Name;
            this.lblJobCompetitionRestrictTime.Text = fields["FWorkLimitTime"].Name;
            this.lblContractInfoName.Text = fields["ContractID"].Name;
            this.lblIsIndentureship.Text = fields["FIsServiceTimeLimit"].Name;
            this.lblJobCompetitionRestrictBreachOfFaithMoney.Text = fields["FWorkFellBackFee"].Name;
            this.lblSignureDate.Text = fields["SignatureDate"].Name;
            this.lblServicePeriodLength.Text = fields["FServiceTime"].Name;
            this.lblDoesGiveProfessionalTrain.Text = fields["FIsHasTrain"].Name;
            this.lblBeginDate.Text = fields["BeginDate"].Name;
            this.lblHasUnfreezeOtherEmploymentConstract.Text = fields["FIsBreakOtherContract"].Name;
            this.lblTrainCharge.Text = fields["FTrainFee"].Name;
            this.lblEndDate.Text = fields["EndDate"].Name;
            this.lblPreviousUnfreezeDate.Text = fields["FBreakPreContractTime"].Name;
            this.lblTrainBreachOfFaithMoney.Text = fields["FTrainFellBackFee"].Name;
            this.lblRemark.Text = fields["Remark"].Name;
            this.lblUploadFile.Text = fields["ContractFile"].Name;
            this.lblContinueReason.Text = fields["ContinueReason"].Name;
            this.lblChangeReason.Text = fields["ChangeReason"].Name;

            //合同终止/解除的信息
            this.lblTerminateDate.Text = fields["TerminateDate"].Name;
            this.lblIsExpiation.Text = fields["FIsEconomyRepair"].Name;
            this.lblEndEmploymentCotractReason.Text = fields["FEndWorkContractReason"].Name;
            this.lblExpiationSum.Text = fields["FEconomyRepairFee"].Name;
            this.lblIsSureAcceptEndProvement.Text = fields["FIsReceiveEndCredence"].Name;
            this.lblExpiationDate.Text = fields["FEconomyRepairTime"].Name;
            this.lblEndReason.Text = fields["EndReason"].Name;
        }

        /// <summary>
        /// 初始化修改页面。
        /// </summary>
        private void InitEditPage()
        {
            Guid contractTableID = new Guid("95526CA7-4FDB-4584-9138-BC7715938274");
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table contractTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(contractTableID);
            TableFieldCollection fields = contractTable.Fields;

            // Requires hdContractID to hold a GUID, which Page_Load copies from the query. This
            // method loads its own Contract instance and does not use the cached Contract
            // property.
            Guid id = new Guid(this.hdContractID.Value);

            Contract contract = Contract.GetInstance(id);
            this.a_address.Text = contract.A_Address;
            this.b_address.Text = contract.B_Address;
            this.b_cardid.Text = contract.B_CardID;
            this.hdContractInfoID.Value = contract.ContractInfo.ID.ToString();
            this.txtContractInfoName.Text = contract.ContractInfo.Name;

            // hdCategoryID comes from the contract template. The displayed category name is looked
            // up by template ID and stays blank when the lookup returns no rows.
            DataTable dt = ContractCategory.GetContractCategoryID(contract.ContractInfo.ID);
            this.hdCategoryID.Value = contract.ContractInfo.CategoryID.ToString();

            if (dt.Rows.Count > 0)
            {
                this.txtCategoryName.Text = dt.Rows[0]["FName"].ToString();
            }

            this.remark.Text = contract.Remark;
            this.serialNo.Text = contract.SerialNo;
            // Keeps the loaded serial number. PutValue writes it back when cbkOldSerialNo is
            // checked, and the edit branch of Sure_Click compares it with the current text.
            hdOldContractSerialNo.Value = serialNo.Text;
            this.hdcontractfile.Value = contract.ContractFile;

            // Party A's delegate and unit are stored as GUID strings, and an empty string means
            // none. When present, both the visible box and the hidden ID field are filled.
            if (contract.A_DelegatePerson != string.Empty)
            {
                Employee employee = new Employee(new Guid(contract.A_DelegatePerson));
                this.a_txtEmployee.Text = employee.Name;
                this.a_employeeName.Value = employee.Name;
                this.a_hdEmployeeID.Value = employee.ID.ToString();
            }

            if (contract.A_UnitID != string.Empty)
            {
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(new Guid(contract.A_UnitID));
                this.txtUnit.Text = unit.Name;
                this.unitName.Value = unit.Name;
                this.hdUnitID.Value = unit.ID.ToString();
            }

            // When a file already exists, "keep the existing contract file" is pre-checked. A save
            // without a new upload then keeps the file ID through SaveContractFile.
            if (contract.ContractFile != string.Empty)
            {
                this.delTemplate.Checked = true;
            }

            // Both DateTime.MinValue and the fixed sentinel date compared here count as having no
            // signature date, so the field is shown empty.
            if (contract.SignatureDate == DateTime.MinValue || contract.SignatureDate == DateTime.Parse("1901-01-01"))
            {
                this.hdSignureDate.Value = string.Empty;
            }
            else
            {
              
                // These dates use the current culture's short format. The continue branch below
                // uses yyyy-MM-dd instead; PutValue reads both back with Convert.ToDateTime.
                this.hdSignureDate.Value = contract.SignatureDate.ToShortDateString();
            }

            if (contract.BeginDate == DateTime.MinValue)
            {
                this.hdBeginDate.Value = string.Empty;
            }
            else
            { 

                this.hdBeginDate.Value = contract.BeginDate.ToShortDateString();
            }

            if (contract.EndDate == DateTime.MinValue)
            {
                this.hdEndDate.Value = string.Empty;
            }
            else
            {
                this.hdEndDate.Value = contract.EndDate.ToShortDateString();
            }

            this.continuereason.Text = contract.ContinueReason;
            this.changereason.Text = contract.ChangeReason;

            // contractStatus becomes 1 for the status GUID that GetContractStatus gives to
            // continue, and 2 for the one it gives to change. For any other status it stays 0.
            if (contract.ContractStatus.Equals(new Guid("6AFAD56D-1A85-4656-913B-A6FFE352870F")))
            {
                this.contractStatus = 1;     //当前状态为续签
            }
            else if (contract.ContractStatus.Equals(new Guid("34868D8C-25CF-486F-9F2A-A1FDBB0F3306")))
            {
                this.contractStatus = 2;     //当前状态为变更 
            }

            // Continue mode, unless opened as a scan, prepares a follow-on term. The signature
            // date becomes today, the old end date moves to hdPreEndDate, and the new begin date
            // is the old end date plus one day (an end on a month's last day gives a begin on the
            // next month's first day). The new end and terminate dates are cleared. With no old
            // end date, the begin date is left empty too.
            if (this.Mode.ToLower() == "continue" && this.IsScan != "true")    //续签时的信息处理
            {
                hdSignureDate.Value = DateTime.Now.Date.ToString("yyyy-MM-dd");
                if (contract.EndDate == DateTime.MinValue)
                {
                    hdPreEndDate.Value = string.Empty;
                    hdBeginDate.Value = string.Empty;
                }
                else
                {
                    hdPreEndDate.Value = contract.EndDate.ToString("yyyy-MM-dd");
                    hdBeginDate.Value = contract.EndDate.AddDays(1).ToString("yyyy-MM-dd");
                }
                hdEndDate.Value = string.Empty;
                hdTerminateDate.Value = string.Empty;
            }

            object m = null;
            // Builds a culture-independent en-US number format with no group separator and two
            // decimals, so "N" turns 1234.5 into "1234.50", which Convert.ToDecimal reads back on
            // save. Passing false ignores user overrides of that culture.
            System.Globalization.NumberFormatInfo format = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            format.NumberGroupSeparator = string.Empty;
            format.NumberDecimalDigits = 2;

            m = contract.GetAttribute(fields["FIsWorkContract"]);
            // A stored DBNull selects the blank item (index 0), true selects index 1 and false
            // selects index 2. This is the reverse of the mapping PutValue uses.
            this.ddlIsEmploymentContract.SelectedIndex = m == DBNull.Value ? 0 : ((bool)m ? 1 : 2);

            m = contract.GetAttribute(fields["FWorkContractType"]);
            // Both sides are compared in upper case, so GUID strings match regardless of letter
            // case. A null stored value is matched against the Guid.Empty blank row; when nothing
            // matches, the selection stays on the first item.
            string id2 = m != DBNull.Value ? m.ToString().ToUpper() : Guid.Empty.ToString();
            for (int i = 0; i < this.ddlEmploymentContractCategory.Items.Count; i++)
            {
                if (this.ddlEmploymentContractCategory.Items[i].Value.ToUpper() == id2)
                {
                    this.ddlEmploymentContractCategory.SelectedIndex = i;
                    break;
                }
            }

            m = contract.GetAttribute(fields["FIsServiceTimeLimit"]);
            this.ddlIsIndentureship.SelectedIndex = m == DBNull.Value ? 0 : ((bool)m ? 1 : 2);

            m = contract.GetAttribute(fields["FServiceTime"]);
            // The service length is parsed from its text with the current culture, so the stored
            // value must be a non-null number.
            this.txtServicePeriodLength.Value = float.Parse(contract.GetAttribute(fields["FServiceTime"]).ToString());

            m = contract.GetAttribute(fields["FIsHasTrain"]);
            this.ddlDoesGiveProfessionalTrain.SelectedIndex = m == DBNull.Value ? 0 : ((bool)m ? 1 : 2);

            // The decimal casts expect non-null stored amounts. They are formatted with the
            // two-decimal format built above.
            this.txtTrainCharge.Text = ((decimal)contract.GetAttribute(fields["FTrainFee"])).ToString("N", format);
            this.txtTrainBreachOfFaithMoney.Text = ((decimal)contract.GetAttribute(fields["FTrainFellBackFee"])).ToString("N", format);

            m = contract.GetAttribute(fields["FIsWorkLimit"]);
            this.ddlIsJobCompetitionRestrict.SelectedIndex = m == DBNull.Value ? 0 : ((bool)m ? 1 : 2);

            this.txtJobCompetitionRestrictTime.Value = float.Parse(contract.GetAttribute(fields["FWorkLimitTime"]).ToString());
            this.txtJobCompetitionRestrictBreachOfFaithMoney.Text = ((decimal)contract.GetAttribute(fields["FWorkFellBackFee"])).ToString("N", format);

            m = contract.GetAttribute(fields["FIsBreakOtherContract"]);
            this.ddlHasUnfreezedOtherEmploymentConstract.SelectedIndex = m == DBNull.Value ? 0 : ((bool)m ? 1 : 2);

            m = contract.GetAttribute(fields["FBreakPreContractTime"]);
            // The previous unfreeze date is shown in short format, or as empty when it is DBNull.
            this.hdPreviousUnfreezeDate.Value = m == DBNull.Value ? string.Empty : ((DateTime)m).ToShortDateString();

            // The end/break details are loaded only in scan mode. Otherwise the defaults from
            // InitEndAdnBreakPage, or empty controls, stay in place.
            if (this.IsScan == "true")
            {
                this.endreason.Text = contract.EndReason;

                if (contract.TerminateDate == DateTime.MinValue || contract.TerminateDate == DateTime.Parse("1901-01-01"))
                {
                    this.hdTerminateDate.Value = string.Empty;
                }
                else
                {
                    this.hdTerminateDate.Value = contract.TerminateDate.ToShortDateString();
                }

                m = contract.GetAttribute(fields["FIsEconomyRepair"]);
                this.ddlIsExpiation.SelectedIndex = m == DBNull.Value ? 0 : ((bool)m ? 1 : 2);

                m = contract.GetAttribute(fields["FEconomyRepairTime"]);
                this.hdExpiationDate.Value = m == DBNull.Value ? string.Empty : ((DateTime)m).ToShortDateString();

                this.txtExpiationSum.Text = ((decimal)contract.GetAttribute(fields["FEconomyRepairFee"])).ToString("N", format);

                m = contract.GetAttribute(fields["FEndWorkContractReason"]);
                this.hdEndEmploymentContractReason.Value = m == DBNull.Value ? string.Empty : m.ToString();

                if (this.hdEndEmploymentContractReason.Value != string.Empty)
                {
                    BasePublicCode basePublicCode = new BasePublicCode(new Guid(this.hdEndEmploymentContractReason.Value));

                    // Picks the reason's name by session language: zh-cht gives the traditional
                    // name, zh-chs the simplified name, and anything else the English name. The
                    // session must hold CurrentLanguage.
                    string strCurrentLanguage = Session["CurrentLanguage"].ToString().ToLower();
                    if (strCurrentLanguage == "zh-cht")     //转换为繁体文字
                    {
                        txtEndEmploymentContractReason.Text = basePublicCode.FName_CHT;
                    }
                    else if (strCurrentLanguage == "zh-chs")
                    {
                        txtEndEmploymentContractReason.Text = basePublicCode.FName;
                    }
                    else
                    {
                        txtEndEmploymentContractReason.Text = basePublicCode.FName_EN;
                    }
                }

                m = contract.GetAttribute(fields["FIsReceiveEndCredence"]);
                this.ddlIsSureAcceptEndProvement.SelectedIndex = m == DBNull.Value ? 0 : ((bool)m ? 1 : 2);
            }
        }

        /// <summary>
        /// 初始化终止解除页面。
        /// </summary>
        private void InitEndAdnBreakPage()
        {
            // Sets the end/break defaults: compensation sum 0.00, "accept end credence" set to yes
            // (index 1), "economic compensation" set to no (index 2). InitEditPage overwrites
            // these only when IsScan is "true".
            this.txtExpiationSum.Text = "0.00";
            this.ddlIsSureAcceptEndProvement.SelectedIndex = 1;
            this.ddlIsExpiation.SelectedIndex = 2;

            this.txtTrainCharge.Enabled = false;
            this.txtTrainCharge.Enabled = false;

            // Contract-term controls are disabled because end and break save only the fields from
            // GetBreakOrEndMessage.
            this.txtServicePeriodLength.Enabled = false;
            this.txtTrainBreachOfFaithMoney.Enabled = false;

            this.txtJobCompetitionRestrictTime.Enabled = false;
            this.txtJobCompetitionRestrictBreachOfFaithMoney.Enabled = false;

            this.ddlIsEmploymentContract.Enabled = false;
            this.ddlEmploymentContractCategory.Enabled = false;
            this.ddlIsIndentureship.Enabled = false;
            this.ddlDoesGiveProfessionalTrain.Enabled = false;
            this.ddlIsJobCompetitionRestrict.Enabled = false;
            this.ddlHasUnfreezedOtherEmploymentConstract.Enabled = false;

            // Called last so the contract data loads after the defaults and disabling. The Mode
            // check inside skips the continue date handling.
            InitEditPage();
        }

        /// <summary>
        /// 初始化增加页面。
        /// </summary>
        private void InitAddPage()
        {
            // Sets the add-mode defaults: the amounts start at 0.00, and training, job restriction
            // and indentureship are set to no. "Released from a previous employer" and "is an
            // employment contract" are set to yes. The category takes index 1, the first real
            // category after the blank row, so the code list needs at least one entry.
            hdPreviousUnfreezeDate.Value = string.Empty;
            hdExpiationDate.Value = string.Empty;
            txtJobCompetitionRestrictBreachOfFaithMoney.Text = "0.00";
            txtTrainBreachOfFaithMoney.Text = "0.00";
            txtTrainCharge.Text = "0.00";
            ddlDoesGiveProfessionalTrain.SelectedIndex = 2;
            ddlHasUnfreezedOtherEmploymentConstract.SelectedIndex = 1;
            ddlIsJobCompetitionRestrict.SelectedIndex = 2;
            ddlIsIndentureship.SelectedIndex = 2;
            ddlEmploymentContractCategory.SelectedIndex = 1;
            ddlIsEmploymentContract.SelectedIndex = 1;
        }

        /// <summary>
        /// 取得输入字段的值。
        /// </summary>
        /// <param name="field">输入框对应的字段对象</param>
        /// <returns>输入框中的值</returns>
        private object GetValue(TableField field)
        {
            // Reads the raw posted text under the field's SysName. A missing or empty value
            // becomes DBNull. An unchecked check box posts nothing, so it is stored as DBNull
            // rather than false.
            string result = Request.Form[field.SysName];

            if (result == null || result == string.Empty)
            {
                return DBNull.Value;
            }

            switch (field.DataType)
            {
                // Integer text that int.TryParse rejects raises an exception with a localized
                // message naming the field. Sure_Click shows that message in lterrmsg.
                case System.Data.SqlDbType.Int:
                    {
                        int i;
                        if (int.TryParse(result, out i))
                        {
                            return i;
                        }

                        throw new Exception(string.Format(HRResource.GetResource("自定义字段[{0}]的值不是正确的整数格式！", "009019048664"), field.Name));
                    }

                case System.Data.SqlDbType.NVarChar:
                    {
                        // The length limit includes its bound. With DataLength 50, 50 characters
                        // pass and 51 throw. Other text types such as VarChar reach the default
                        // branch and throw NotSupportedException.
                        if (result.Length <= field.DataLength)
                        {
                            return result;
                        }

                        throw new Exception(string.Format(HRResource.GetResource("自定义字段[{0}]的值的长度太大！", "009019048665"), field.Name));
                    }

                case System.Data.SqlDbType.DateTime:
                case System.Data.SqlDbType.Date:
                case System.Data.SqlDbType.DateTime2:
                    {
                        DateTime dt;
                        if (DateTime.TryParse(result, out dt))
                        {
                            return dt;
                        }

                        throw new Exception(string.Format(HRResource.GetResource("自定义字段[{0}]的值不是正确的日期(或时间）格式！", "009019048666"), field.Name));
                    }

                // Convert.ToBoolean accepts the "True"/"False" values from bit drop-downs. When it
                // fails, "1" or "on" (what a checked box posts) becomes true, and anything else
                // becomes false. This branch never throws.
                case System.Data.SqlDbType.Bit:
                    {
                        object objValue = null;
                        try
                        {
                            objValue = System.Convert.ToBoolean(result);
                        }
                        catch
                        {
                            if (result.Trim() == "1" || result.ToLower().Trim() == "on")
                            {
                                objValue = true;
                            }
                            else
                            {
                                objValue = false;
                            }
                        }

                        return objValue;
                    }

                case System.Data.SqlDbType.Decimal:
                    {
                        decimal d;
                        if (decimal.TryParse(result, out d))
                        {
                            return d;
                        }

                        throw new Exception(string.Format(HRResource.GetResource("自定义字段[{0}]的值不是正确的小数格式！", "009019048667"), field.Name));
                    }

                // A value that is not a valid GUID throws an exception with a localized message
                // naming the field.
                case System.Data.SqlDbType.UniqueIdentifier:
                    {
                        try
                        {
                            return new Guid(result);
                        }
                        catch (Exception)
                        {
                            throw new Exception(string.Format(HRResource.GetResource("自定义字段[{0}]的值不是正确的GUID格式！", "009019048668"), field.Name));
                        }
                    }

                default:
                    {
                        throw new NotSupportedException(HRResource.GetResource("系统不支持此字段的数据类型！", "009019048669"));
                    }
            }
        }

        /// <summary>
        /// 取得的页面字段的显示的值
        /// </summary>
        /// <param name="field">字段</param>
        /// <returns>显示的值</returns>
        protected string ShowValue(TableField field)
        {
            // Returns "" for a null field, in add mode, or when no contract is loaded. Otherwise
            // it returns the stored value's text; a DBNull value gives "".
            if (field != null)
            {
                if (this.Mode != "add" && this.Contract != null)
                {
                    return this.Contract.GetAttribute(field).ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 获取 合同解除或终止的基本信息
        /// </summary>
        /// <returns>终止HsahUPdate</returns>
		private Hashtable GetBreakOrEndMessage()
        {
            // Builds the end/break payload passed to EndContract or BreakContract in Sure_Click.
            // The blank/yes/no lists map index 0 to DBNull, 1 to true and 2 to false.
            Hashtable field = new Hashtable(5);
            field.Add("EndReason", this.endreason.Text);

            if (this.ddlIsExpiation.SelectedIndex == 0)
            {
                field.Add("FIsEconomyRepair", DBNull.Value);
            }
            else
            {
                field.Add("FIsEconomyRepair", this.ddlIsExpiation.SelectedIndex == 2 ? false : true);
            }

            // Empty dates are sent as DateTime.MinValue rather than DBNull. Filled dates are sent
            // as the raw hidden-field strings, not as parsed DateTime values.
            if (this.hdExpiationDate.Value == string.Empty)
            {
                field.Add("FEconomyRepairTime", DateTime.MinValue);
            }
            else
            {
                field.Add("FEconomyRepairTime", this.hdExpiationDate.Value);
            }

            // Empty or non-numeric text in the compensation sum throws here. The exception reaches
            // Sure_Click's catch block and is shown as an error.
            field.Add("FEconomyRepairFee", Convert.ToDecimal(this.txtExpiationSum.Text));

            if (hdTerminateDate.Value == string.Empty)
            {
                field.Add("TerminateDate", DateTime.MinValue);
            }
            else
            {
                field.Add("TerminateDate", this.hdTerminateDate.Value);
            }

            // An empty reason is sent as Guid.Empty. A chosen reason is sent as the hidden field's
            // GUID string.
            if (hdEndEmploymentContractReason.Value == string.Empty)
            {
                field.Add("FEndWorkContractReason", Guid.Empty);
            }
            else
            {
                field.Add("FEndWorkContractReason", hdEndEmploymentContractReason.Value);
            }

            if (this.ddlIsSureAcceptEndProvement.SelectedIndex == 0)
            {
                field.Add("FIsReceiveEndCredence", DBNull.Value);
            }
            else if (this.ddlIsSureAcceptEndProvement.SelectedIndex == 2)
            {
                field.Add("FIsReceiveEndCredence", false);
            }
            else
            {
                field.Add("FIsReceiveEndCredence", true);
            }

            return field;
        }

        /// <summary>
        /// 取得合同值
        /// </summary>
        /// <param name="contract">合同实例</param>
        private void PutValue(Contract contract)
        {
            Guid contractTableID = new Guid("95526CA7-4FDB-4584-9138-BC7715938274");
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table contractTable = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(contractTableID);
            TableFieldCollection fields = contractTable.Fields;
            TableFieldCollection fs = new TableFieldCollection();

            // 先取得自定义的字段值
            foreach (TableField field in fields)
            {
                if (!ContractManage.IsBuildInColumn(field) && field.DataType != System.Data.SqlDbType.UniqueIdentifier)
                {
                    contract.SetAttribute(field, this.GetValue(field));
                }
            }

            // The ID is set only when the hidden field has a value. In add mode it is normally
            // empty, and the new contract keeps whatever ID it starts with.
            if (this.hdContractID.Value != string.Empty)           // 设置ID
            {
                contract.SetAttribute(fields["ID"], new Guid(this.hdContractID.Value));
            }

            //// 续签沿用原有合同编号
            if (cbkOldSerialNo.Checked)
            {
                contract.SetAttribute(fields["SerialNo"], hdOldContractSerialNo.Value);
            }
            else
            {
                contract.SetAttribute(fields["SerialNo"], serialNo.Text);
            }

           
            // Template and category IDs are required; both hidden fields must hold GUIDs.
            contract.SetAttribute(fields["ContractID"], new Guid(this.hdContractInfoID.Value));
            contract.SetAttribute(fields["ContractCategoryID"], new Guid(this.hdCategoryID.Value));

            if (this.hdSignureDate.Value == string.Empty)
            {
                contract.SetAttribute(fields["SignatureDate"], DBNull.Value);
            }
            else
            {
                contract.SetAttribute(fields["SignatureDate"], Convert.ToDateTime(this.hdSignureDate.Value).Date);
            }
            // The begin date is required. An empty value throws in Convert.ToDateTime. The
            // signature and end dates may be empty and are stored as DBNull.
            contract.SetAttribute(fields["BeginDate"], Convert.ToDateTime(this.hdBeginDate.Value).Date);
            if (this.hdEndDate.Value == string.Empty)
            {
                contract.SetAttribute(fields["EndDate"], DBNull.Value);
            }
            else
            {
                contract.SetAttribute(fields["EndDate"], Convert.ToDateTime(this.hdEndDate.Value).Date);
            }
             
            // An empty remark is stored as null rather than as an empty string.
            if (this.remark.Text == string.Empty)
            {
                contract.SetAttribute(fields["Remark"], null);
            }
            else
            {
                contract.SetAttribute(fields["Remark"], this.remark.Text);
            }

            if (this.SourceID != Guid.Empty)
            {
                contract.SetAttribute(fields["SourceID"], this.SourceID);
            }
            
            // EM_ID takes EmployeeID, so that property must have been set by Page_Load or
            // Sure_Click.
            contract.SetAttribute(fields["EM_ID"], EmployeeID);
            if (hdUnitID.Value != string.Empty)
            {
                contract.SetAttribute(fields["A_UnitID"], new Guid(hdUnitID.Value));
            }
            
            contract.SetAttribute(fields["A_Address"], this.a_address.Text);
            
            if (a_hdEmployeeID.Value != string.Empty)
            {
                contract.SetAttribute(fields["A_DelegatePerson"], new Guid(a_hdEmployeeID.Value));
            }
            
            contract.SetAttribute(fields["B_Address"], this.b_address.Text);
            
            contract.SetAttribute(fields["B_CardID"], this.b_cardid.Text);            

            // Every mode except edit marks the record as current and sets its status from the
            // mode; for example, continue gets the continue status GUID. Edit leaves both fields
            // as loaded.
            if (this.Mode != "edit")
            {
                contract.SetAttribute(fields["IsCurrentStatus"], 1);
                contract.SetAttribute(fields["ContractStatus"], this.GetContractStatus(this.Mode));
            }

            // The yes/no lists are stored using the shared index rule: 0 gives DBNull, 2 gives
            // false, any other index gives true.
            if (this.ddlIsEmploymentContract.SelectedIndex == 0)
            {
                contract.SetAttribute(fields["FIsWorkContract"], DBNull.Value);
            }
            else
            {
                contract.SetAttribute(fields["FIsWorkContract"], this.ddlIsEmploymentContract.SelectedIndex == 2 ? false : true);
            }

            if (this.ddlEmploymentContractCategory.SelectedIndex == 0)
            {
                contract.SetAttribute(fields["FWorkContractType"], DBNull.Value);
            }
            else
            {
                // The selected category is stored as the GUID parsed from the list item's value.
                contract.SetAttribute(fields["FWorkContractType"], new Guid(this.ddlEmploymentContractCategory.Items[ddlEmploymentContractCategory.SelectedIndex].Value.ToString()));
            }

            if (this.ddlIsIndentureship.SelectedIndex == 0)
            {
                contract.SetAttribute(fields["FIsServiceTimeLimit"], DBNull.Value);
            }
            else
            {
                contract.SetAttribute(fields["FIsServiceTimeLimit"], this.ddlIsIndentureship.SelectedIndex == 2 ? false : true);
            }
            
            contract.SetAttribute(fields["FServiceTime"], this.txtServicePeriodLength.Value);
            
            if (this.ddlDoesGiveProfessionalTrain.SelectedIndex == 0)
            {
                contract.SetAttribute(fields["FIsHasTrain"], DBNull.Value);
            }
            else
            {
                contract.SetAttribute(fields["FIsHasTrain"], this.ddlDoesGiveProfessionalTrain.SelectedIndex == 2 ? false : true);
            }
            
            // Fee boxes must hold decimal text. InitAddPage and InitEditPage prefill them, and
            // empty text throws here.
            contract.SetAttribute(fields["FTrainFee"], Convert.ToDecimal(this.txtTrainCharge.Text));
            contract.SetAttribute(fields["FTrainFellBackFee"], Convert.ToDecimal(this.txtTrainBreachOfFaithMoney.Text));
            
            if (this.ddlIsJobCompetitionRestrict.SelectedIndex == 0)
            {
                contract.SetAttribute(fields["FIsWorkLimit"], DBNull.Value);
            }
            else
            {
                contract.SetAttribute(fields["FIsWorkLimit"], this.ddlIsJobCompetitionRestrict.SelectedIndex == 2 ? false : true);
            }

            contract.SetAttribute(fields["FWorkLimitTime"], this.txtJobCompetitionRestrictTime.Value);
            contract.SetAttribute(fields["FWorkFellBackFee"], Convert.ToDecimal(this.txtJobCompetitionRestrictBreachOfFaithMoney.Text));
            
            if (this.ddlHasUnfreezedOtherEmploymentConstract.SelectedIndex == 0)
            {
                contract.SetAttribute(fields["FIsBreakOtherContract"], DBNull.Value);
            }
            else
            {
                contract.SetAttribute(fields["FIsBreakOtherContract"], this.ddlHasUnfreezedOtherEmploymentConstract.SelectedIndex == 2 ? false : true);
            }
            
            if (this.hdPreviousUnfreezeDate.Value == string.Empty)
            {
                contract.SetAttribute(fields["FBreakPreContractTime"], DBNull.Value);
            }
            else
            {
                contract.SetAttribute(fields["FBreakPreContractTime"], DateTime.Parse(this.hdPreviousUnfreezeDate.Value).Date);
            }
            
            contract.SetAttribute(fields["ChangeReason"], this.changereason.Text);
            contract.SetAttribute(fields["ContinueReason"], this.continuereason.Text);
            
            // The file is handled last, after all fields are set.
            this.SaveContractFile(contract, fields);
        }

        /// <summary>
        /// 获取合同状态ID
        /// </summary>
        /// <param name="flags">状态标记</param>
        /// <returns>返回合同状态ID</returns>
        private Guid GetContractStatus(string flags)
        {
            // Maps a mode name, ignoring case, to a fixed status GUID. Unknown modes, including
            // edit, return Guid.Empty.
            Guid value = Guid.Empty;
            switch (flags.ToLower())
            {
                case "add":
                    {
                        value = new Guid("2A25A63D-51BD-410F-BE19-7189A29FDB09");
                        break;
                    }

                case "continue":
                    {
                        value = new Guid("6AFAD56D-1A85-4656-913B-A6FFE352870F");
                        break;
                    }

                case "change":
                    {
                        value = new Guid("34868D8C-25CF-486F-9F2A-A1FDBB0F3306");
                        break;
                    }

                case "end":
                    {
                        value = new Guid("53E9D1C7-B37C-477B-8526-39EA0EF31666");
                        break;
                    }

                case "break":
                    {
                        value = new Guid("19249139-ADB8-457F-9790-ADED8FB75042");
                        break;
                    }

                default:
                    {
                        break;
                    }
            }

            return value;
        }

        /// <summary>
        /// 检查文件信息，用于上传文件前验证文件
        /// </summary>
        /// <param name="upload">文件</param>
        /// <returns>TRUE or FALSE</returns>
        private bool CheckFileInfo(HttpPostedFile upload)
        {
            // The limit is 2 × 1024 × 1024 = 2,097,152 bytes, and the bound itself is rejected:
            // 2,097,151 bytes passes, 2,097,152 throws. The exception text is localized and
            // reaches lterrmsg through Sure_Click.
            if (upload.ContentLength >= 1024 * 1024 * 2)
            {
                string str = HRResource.GetResource("注意：上传的文件大小不能超过2M。", "009019031125");
                throw new Exception(str);
            }

            return true;
        }

        /// <summary>
        /// 保存合同附件
        /// </summary>
        /// <param name="contract">合同类</param>
        /// <param name="fields">合同的字段对象</param>
        private void SaveContractFile(Contract contract, TableFieldCollection fields)
        {
            // A checked "keep existing file" box wins. The stored file ID is kept (when there is
            // one) and any upload is ignored. Otherwise an upload is used only when it has a file
            // name and non-zero length.
            if (this.delTemplate.Checked)
            {
                if (this.hdcontractfile.Value != string.Empty)
                {
                    contract.SetAttribute(fields["ContractFile"], new Guid(this.hdcontractfile.Value));
                }
            }
            else if (this.uploadFile.PostedFile != null)
            {
                if (this.uploadFile.PostedFile.FileName.Trim() == string.Empty)
                {
                    return;
                }

                if (this.uploadFile.PostedFile.ContentLength == 0)
                {
                    return;
                }

                HttpPostedFile file = this.uploadFile.PostedFile;
                if (!this.CheckFileInfo(file))
                {
                    return;
                }

                int fileSize = file.ContentLength;
                string fileName = file.FileName;
                // Keeps only the text after the last backslash, so a client path like
                // C:\docs\a.doc gives a.doc. A name without backslashes is kept whole.
                string[] strName = fileName.Split('\\');
                string operateFileName = strName[strName.Length - 1];
                byte[] content = new byte[fileSize];
                // Copies the whole upload into memory. The size check above limits this buffer to
                // just under 2 MB.
                file.InputStream.Read(content, 0, fileSize);

                ContractAccessory contractAccessory = new ContractAccessory();
                contractAccessory.ContractID = contract.ID;
                contractAccessory.Content = content;
                contractAccessory.ContentType = file.ContentType;
                contractAccessory.FileName = operateFileName;
                // The creation date keeps only the date part, because the short-date text is
                // parsed back to a DateTime at midnight.
                contractAccessory.CreateDate = DateTime.Parse(DateTime.Now.ToShortDateString());

                // The attachment is only attached to the contract object here. It is written by
                // whichever of Create, Update or ContinueOrChangeContract Sure_Click calls next.
                contract.ContractAccess = contractAccessory;
            }
        }

        /// <summary>
        /// 同一个甲乙双方的有效劳动合同不能重复签订
        /// </summary>
        /// <param name="newContractID">添加或编辑的合同主键</param>
        /// <returns>True or False</returns>
        private bool IsEmploymentContractUnique(Guid newContractID)
        {
            // Uniqueness is checked only when the list's value is "1" (yes) and a party A unit has
            // been chosen; otherwise the method returns true.
            if (this.ddlIsEmploymentContract.Value != "1")      //劳动合同
            {
                return true;
            }

            string unitID = this.hdUnitID.Value;     //甲方的主键
            if (unitID == null || unitID == string.Empty)
            {
                return true;
            }

            // Passes the ID of the contract being saved, which is Guid.Empty when adding. On a
            // match it queues an alert script and returns false, and Sure_Click then returns
            // without saving or closing the window.
            if (Contract.HasAAndBEmploymentContract(new Guid(unitID), this.EmployeeID, newContractID))
            {
                lbscript.Text = string.Format("alert('{0}');", HRResource.GetResource("已存在乙方和甲方都相同的有效劳动合同记录！", "009019048670"));
                return false;
            }

            return true;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnInit(EventArgs e)
        {
            // 
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and save-click handlers are
            // attached before the page lifecycle goes on.
            base.OnInit(e);
        }

        /// <summary>
        ///     设计器支持所需的方法 - 不要使用代码编辑器修改
        ///     此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbsave.Click += new EventHandler(Sure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// 添加、编辑、续签、变更、终止、解除时，用于相应按钮的方法。
        /// </summary>
        /// <param name="sender">被触发调用该方法的对象</param>
        /// <param name="e">参数</param>
        private void Sure_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Mode must be non-empty, and each branch below handles one mode. A Mode that
                // matches none of them skips straight to the close script.
                WebUtils.AssertExist(this.Mode, HRResource.GetResource("参数Mode不能为空！", "009019030408"));
                if (this.Mode == "add")
                {
                    if (this.ChooseEmployee)
                    {
                        // When party B was chosen on the page, its ID comes from hdEmployeeID and
                        // must be a GUID.
                        this.EmployeeID = new Guid(this.hdEmployeeID.Value);
                    }
                    if (!this.IsEmploymentContractUnique(Guid.Empty))
                    {
                        return;
                    }

                    Contract contract = new Contract();
                    this.PutValue(contract);
                    // Create runs after PutValue has filled the contract. The log entry uses the
                    // employee's name and code with the saved serial number.
                    contract.Create();

                   

                    Employee em = Employee.GetEmployee(this.EmployeeID);
                    Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00035", string.Format(HRResource.GetResource("新增合同：{0}({1})，合同编号：{2}", "009019054776"), em.Name, em.Code, contract.SerialNo));
                }
                else if (this.Mode == "edit")
                {
                    WebUtils.AssertExist(this.hdContractID.Value, HRResource.GetResource("参数ContractID不能为空！", "009019031109"));

                    Guid id = new Guid(this.hdContractID.Value);
                    if (!this.IsEmploymentContractUnique(id))
                    {
                        return;
                    }

                    Contract contract = new Contract(id);
                    bool updateSerialNo = true;
                    // For a contract whose status is the continue status and whose serial number
                    // is unchanged, Update receives false, which affects how it treats the serial
                    // number.
                    if (contract.ContractStatus == new Guid("6AFAD56D-1A85-4656-913B-A6FFE352870F") && serialNo.Text.Trim() == hdOldContractSerialNo.Value.Trim())
                    {
                        updateSerialNo = false;
                    }
                    this.PutValue(contract);
                    contract.Update(updateSerialNo);


                    Employee em = Employee.GetEmployee(this.EmployeeID);
                    Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00035", string.Format(HRResource.GetResource("修改合同：{0}({1})，合同编号：{2}", "009019054777"), em.Name, em.Code, contract.SerialNo));
                }
                else if (this.Mode == "continue" || this.Mode == "change")      //续签、变更
                {
                    WebUtils.AssertExist(this.hdContractID.Value, HRResource.GetResource("参数ContractID不能为空！", "009019031109"));

                    Guid id = new Guid(this.hdContractID.Value);
                    if (!this.IsEmploymentContractUnique(id))
                    {
                        return;
                    }

                    // Continue and change start from an empty Contract that carries only the
                    // source ID. ContinueOrChangeContract receives true when a new serial number
                    // was entered rather than the old one kept.
                    Contract contract = new Contract();
                    contract.ID = id;
                    this.PutValue(contract);
                    contract.ContinueOrChangeContract(!cbkOldSerialNo.Checked);

                    Employee em = Employee.GetEmployee(this.EmployeeID);

                    if (this.Mode == "continue")
                    {
                        Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00035", string.Format(HRResource.GetResource("续签合同：{0}({1})，合同编号：{2}", "009019054778"), em.Name, em.Code, contract.SerialNo));
                    }
                    else
                    {
                        Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00035", string.Format(HRResource.GetResource("变更合同：{0}({1})，合同编号：{2}", "009019054779"), em.Name, em.Code, contract.SerialNo));
                    }
                }
                else if (this.Mode == "end")     //终止
                {
                    WebUtils.AssertExist(this.hdContractID.Value, HRResource.GetResource("参数ContractID不能为空！", "009019031109"));

                    Guid id = new Guid(this.hdContractID.Value);
                    // End and break do not load the contract. The log therefore takes the serial
                    // number from the text box, and the hashtable from GetBreakOrEndMessage
                    // carries the new data.
                    Contract contract = new Contract();

                    Employee em = Employee.GetEmployee(this.EmployeeID);
                    Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00035", string.Format(HRResource.GetResource("终止合同：{0}({1})，合同编号：{2}", "009019054780"), em.Name, em.Code, this.serialNo.Text));

                    Hashtable hashtable = this.GetBreakOrEndMessage();
                    contract.EndContract(id, hashtable);
                }
                else if (this.Mode == "break")    //解除
                {
                    WebUtils.AssertExist(this.hdContractID.Value, HRResource.GetResource("参数ContractID不能为空！", "009019031109"));

                    Guid id = new Guid(this.hdContractID.Value);
                    Contract contract = new Contract();

                    Employee em = Employee.GetEmployee(this.EmployeeID);
                    Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00035", string.Format(HRResource.GetResource("解除合同：{0}({1})，合同编号：{2}", "009019054781"), em.Name, em.Code, this.serialNo.Text));

                    Hashtable hashtable = this.GetBreakOrEndMessage();
                    contract.BreakContract(id, hashtable);
                }

                // On success, the script sets m_dictReturn and closes the window. Any exception in
                // the branches above is caught instead: its message goes to lterrmsg and the
                // window stays open.
                this.lbscript.Text = "m_dictReturn=true;window.close();";
            }
            catch (Exception ex)
            {
                this.lterrmsg.Text = ex.Message;
            }
        }
        #endregion
    }
}
