/*
 * Server side of the process properties editor. Every request sets the date pickers' culture,
 * loads the localized messages into the protected string fields, and reads EditMode and processId
 * from the request. Only the first request builds the interface: InitializeInterface wires the add
 * and delete icons to client functions, fills the publish status and business type, and trims the
 * tab strip. SetupGrid then lays out the variable, input and output grids from pipe-separated
 * column specs. InitializeComponent, called from OnInit, subscribes the handlers and localizes
 * labels, buttons, drop-down lists and the tab strip before Load runs.
 */
using System;
using System.Resources;
using System.Globalization;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using Microsoft.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Grid;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.Web.UI.WebControls;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// WfProcProp 的摘要说明。
    /// </summary>
    public class WfProcProp : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtPriority;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtWorkingTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtDuration;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtType;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtWaitingTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtComment;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtCost;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList cboTimeUnit;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox TextBox7;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox TextBox8;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtValidFrom;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtValidTo;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtResponsibles;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtPackage;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList cmbForm;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtParticipantType;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtParticipant;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlPriority;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlBusiType;
        protected System.Web.UI.WebControls.Label lblCode;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtCode;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label lblDescription;
        protected System.Web.UI.WebControls.Label lblValidFrom;
        protected System.Web.UI.WebControls.Label lblValidTo;
        protected System.Web.UI.WebControls.Label lblPublishStatus;
        protected System.Web.UI.WebControls.Label lblPriority;
        protected System.Web.UI.WebControls.Label lblWorkingTime;
        protected System.Web.UI.WebControls.Label lblWaitingTime;
        protected System.Web.UI.WebControls.Label lblDuration;
        protected System.Web.UI.WebControls.Label lblTimeUnit;
        protected System.Web.UI.WebControls.Label lblCost;
        protected System.Web.UI.WebControls.DropDownList ddlBusiBill;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtName;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtDescription;
        protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker dtpValidTo;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtPublishStatus;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown udWorkingTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown udWaitingTime;
        protected Kingdee.ERP.Web.UI.WebControls.KDUpDown udDuration;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlTimeUnit;
        protected Kingdee.ERP.Web.UI.WebControls.KDFloatMask fltCost;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnVarSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip tsHoriz;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid gridVar;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgdDataInput;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgdDataOutput;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCyc;
        protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker dtpValidFrom;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected System.Web.UI.WebControls.Label lblBusiType;
        protected System.Web.UI.WebControls.Label lblProcManager;
        protected System.Web.UI.WebControls.Label lblVariable;
        protected System.Web.UI.WebControls.Label lblVersion;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtProcessBuilder;
        protected System.Web.UI.WebControls.Label lblProcessBuilder;
        protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtVersionId;
        protected System.Web.UI.WebControls.Label lblDataInput;
        protected System.Web.UI.WebControls.Label lblDataOutput;
        protected System.Web.UI.WebControls.Label lblTransException;
        protected System.Web.UI.WebControls.TextBox txtProcManager;
        protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlExceptionPerson;
        protected Microsoft.Web.UI.WebControls.MultiPage mpHoriz;
        protected Kingdee.ERP.Web.UI.WebControls.KDIcon KDIconAddProcessVariable;
        protected Kingdee.ERP.Web.UI.WebControls.KDIcon KDIconDeleteProcessVariable;
        protected Kingdee.ERP.Web.UI.WebControls.KDIcon KDIconAddProcessInParameter;
        protected Kingdee.ERP.Web.UI.WebControls.KDIcon KDIconDeleteProcessInParameter;
        protected Kingdee.ERP.Web.UI.WebControls.KDIcon KDIconAddProcessOutParameter;
        protected Kingdee.ERP.Web.UI.WebControls.KDIcon KDIconDeleteProcessOutParameter;
        protected System.Web.UI.WebControls.Panel Panel1;
	
        /// <summary>
        /// Localized texts filled by InitializeMuiltiLanguageResource on every request; they stay
        /// empty until Page_Load has called it.
        /// </summary>
        protected string _sPageTitle="";
        protected string _sInsertRow="";
        protected string _sDeleteRow="";
        protected string strUserName="";
        protected string _sCost="";
        protected string _sParamType="";
		protected string _sParamIsArray="";
		protected string _sMsgTitle="";
		protected string _sMsgCodeError="";
		protected string _sMsgNameError="";
		protected string _sMsgCodeError1="";
		protected string _sMsgNameError1="";
		protected string _sMsgVarError="";
		protected string _sMsgVarIdError="";
		protected string _sMsgVarIdError1="";
		protected string _sMsgVarNameError="";
		protected string _sMsgVarNameError1="";
		protected string sMsgVariableSaveOk="";
        protected string msgErrorParaInputConflict = "";
        protected string msgErrorParaOutputConflict = "";
		protected string _sMsgVarWrong = "";
		protected string _sMsgCodeError2="";
         protected string VariableNmaeFormatNotValid = "";
        protected string VariableCodeFormatNotValid = "";
		/// <summary>
		/// Holds "new" when the request carries no EditMode; InitializeInterface treats any other
		/// value as editing an existing process.
		/// </summary>
		private string _sEditMode="";
		
        /// <summary>
        /// Empty when the request carries no processId; it is passed as-is to the publish-status
        /// lookup.
        /// </summary>
        protected string processId="";
		
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Both pickers share one CultureInfo built from CultureName, so both follow the page
            // culture.
            this.dtpValidFrom.Culture = new System.Globalization.CultureInfo(this.CultureName);
            this.dtpValidTo.Culture = this.dtpValidFrom.Culture;
			//多语言资源处理
			InitializeMuiltiLanguageResource();
			
            // 获取传递参数
            GetTransferParameter();

            // Resources and request parameters are read on every request, but the interface and
            // the grid layouts are built only on the first one.
            if( ! IsPostBack ) // Set up Page
            {
	            // 构建界面
	            InitializeInterface();

                #region 变量管理
                //Grid显示
                string sSetDefine0 = HRResource.GetResource("编码|名称|类型|数组|初始值", "009001024838");
                // Each entry must match a case in SetupGrid's switch exactly: 字符 gives a string
                // column, 下拉框 an enum column and 布尔 a boolean column. There must be at least as
                // many entries as header names.
                string sSetParam0 = "字符|字符|下拉框|布尔|字符";

                // One entry per column, and SetupGrid reads it only for enum and boolean columns.
                // The type list is a localized display half, then "$", then a fixed value half. A
                // translation must keep the same 17 items in the same order as int through
                // attendreason, and the yes/no pair must stay in the order true, false.
                string[] sAryParam0 = new string[]{
                                                      "",
                                                      "",
                                                      HRResource.GetResource("整型|,实型|,字符型|,布尔型|,日期型|,审批型|,职员|,职务|,职位|,组织单元|,职务类型|,职等|,组织级别|,假期类型|,加班类型|,时间单位|,补签卡原因","009001056725") + "$,int|,decimal|,string|,boolean|,datetime|,approve|,employee|,job|,position|,orgunit|,jobcategory|,grade|,orglevel|,holidaytype|,ottype|,timeunit|,attendreason",// 填充参数类型
                                                      HRResource.GetResource("是|,否", "009001024839") + "$,true|,false",// 填充参数是否数组
                                                      ""     // 填充参数值
                                                  };
                // Widths go into CSS without a unit, so 80 becomes width:80.
                string sAlign0 = "left|left|center|center|left";
                string sWidth0 = "80|130|80|70|101";
                string sVisible0 = "true|true|true|true|true";

                // The five header names come from resources, so a translation must keep exactly
                // five pipe-separated names. More would index past the other lists, and fewer
                // would leave trailing columns unconfigured.
                SetupGrid(this.gridVar, sSetDefine0, sSetParam0, sAryParam0, sAlign0, sWidth0, sVisible0);
                #endregion

                #region 输入参数管理
                //Grid显示
                string sSetDefine3 = HRResource.GetResource("变量|描述", "009001025145");
                // The variable column is an enum whose Param is the empty string given in
                // sAryParam3.
                string sSetParam3 = "下拉框|字符";

                string[] sAryParam3 = new string[]{
                                                      "",
                                                      ""     // 填充参数值
                                                  }; 
                string sAlign3 = "left|left";
                string sWidth3 = "80|400";
                string sVisible3 = "true|true";

                SetupGrid(this.xgdDataInput, sSetDefine3, sSetParam3, sAryParam3, sAlign3, sWidth3, sVisible3);
                #endregion

                #region 输出参数管理
                //Grid显示
                string sSetDefine4 = HRResource.GetResource("变量|描述", "009001025145");
                string sSetParam4 = "下拉框|字符";

                string[] sAryParam4 = new string[]{
                                                      "",
                                                      ""     // 填充参数值
                                                  }; 
                string sAlign4 = "left|left";
                string sWidth4 = "80|400";
                string sVisible4 = "true|true";

                // Input and output grids share the same two-column layout; they differ only in the
                // grid being configured.
                SetupGrid(this.xgdDataOutput, sSetDefine4, sSetParam4, sAryParam4, sAlign4, sWidth4, sVisible4);
                #endregion
            }

        }

        /// <summary>
        /// Configures the first header row of a grid column by column. Each spec string is split on
        /// '|' and the same index i is used in all of them. Every list, and the grid itself,
        /// therefore needs at least as many columns as there are headers, or indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void SetupGrid(KDXGrid grid, string sHeader, string sType, string[] sAryParam, string sAlign, string sWidth, string sVisible)
        {
            string[] sAryHeader = sHeader.Split('|');
            string[] sAryType = sType.Split('|');
            string[] sAryAlign = sAlign.Split('|');
            string[] sAryWidth = sWidth.Split('|');

            for (int i = 0; i < sAryHeader.Length; i++)
            {
                grid.Headers[0].Columns[i].Caption = sAryHeader[i];
                
                // Exact match on the spec word. An unknown word keeps the column's existing type,
                // but the column still gets its caption and styles.
                switch (sAryType[i])
                {
                    case "整":
                        grid.Headers[0].Columns[i].Type = ColumnType.Int;
                        break;
                    case "实":
                        grid.Headers[0].Columns[i].Type = ColumnType.Decimal;
                        break;
                    case "字符":
                        grid.Headers[0].Columns[i].Type = ColumnType.String;
                        break;
                    case "布尔":
                        grid.Headers[0].Columns[i].Type = ColumnType.Boolean;
                        // Only boolean and enum columns receive their extra parameter from
                        // sAryParam.
                        grid.Headers[0].Columns[i].Param = (string)sAryParam[i];
                        break;
                    case "日期":
                        grid.Headers[0].Columns[i].Type = ColumnType.Datetime;
                        break;
                    case "下拉框":
                        grid.Headers[0].Columns[i].Type = ColumnType.Enum;
                        grid.Headers[0].Columns[i].Param = (string)sAryParam[i];
                        break;
                    default:
                        break;
                }

                // Headers are always centered while cells use the column's alignment. For example,
                // width 80 and align left give the head style width:80;text-align:center and the
                // cell style width:80;text-align:left.
                string sHeaderstyle = "width:" + sAryWidth[i] + ";" + "text-align:center";
                string sCellstyle = "width:" + sAryWidth[i] + ";" + "text-align:" + sAryAlign[i];
				
                grid.Headers[0].Columns[i].CellStyle = sCellstyle;
                grid.Headers[0].Columns[i].HeadStyle = sHeaderstyle;
            }
        }

        private void GetTransferParameter()
        {
            // HttpRequest's indexer searches the query string, form, cookies and server variables,
            // so either a query or a posted value works. A missing EditMode means a new process.
            _sEditMode = Request["EditMode"]==null ? "new" : Request["EditMode"];
            processId = Request["processId"] == null ? "" : Request["processId"];
        }


        
        /// <summary>
        /// 初始化多语言资源
        /// </summary>
        private void InitializeMuiltiLanguageResource()
        {
			//多语言资源交换
            //改变 GetResourceManager 的第二个参数为true可以在没有资源文件时得到错误提示            
			PrepareResources(typeof(WfProcProp),true);
			// Loaded on every request, including postbacks, because these are plain fields that
			// are not kept in ViewState.
			_sMsgCodeError = HRResource.GetResource("编码内包含非法字符 ' ,请重新输入!","009001025134");
			_sMsgNameError = HRResource.GetResource("名称内包含非法字符 ' ,请重新输入!","009001025135");
			_sMsgCodeError1 = HRResource.GetResource("编码内包含非法字符 & ,请重新输入!","009001025136");
			_sMsgNameError1 = HRResource.GetResource("名称内包含非法字符 & ,请重新输入!","009001025137");
			_sMsgVarIdError = HRResource.GetResource("请输入变量的编码!","009001025148");
			_sMsgVarIdError1 = HRResource.GetResource("变量的编码不能重复,请重新输入!","009001025149");
			_sMsgVarNameError = HRResource.GetResource("变量名不能为空！","009001024843");
			_sMsgVarNameError1 = HRResource.GetResource("变量名不能重复！","009001024844");
			_sMsgVarWrong = HRResource.GetResource("变量编码或变量名不可包含以下字符：","009001025151");
            msgErrorParaInputConflict = HRResource.GetResource("流程输入参数不能重复定义！", "009001025155");
            msgErrorParaOutputConflict = HRResource.GetResource("流程输出参数不能重复定义！", "009001025156");
			_sCost = HRResource.GetResource("成本输入错误，请重新输入!","009001025133");
			_sPageTitle = HRResource.GetResource("流程属性","009001025043");
			_sInsertRow = HRResource.GetResource("插入行","009001024770");
			_sDeleteRow = HRResource.GetResource("删除行","009001024771");
			// Uses the same type list format as the variable grid's enum column in Page_Load, so
			// the two must be changed together to offer identical types.
			_sParamType = HRResource.GetResource("整型|,实型|,字符型|,布尔型|,日期型|,审批型|,职员|,职务|,职位|,组织单元|,职务类型|,职等|,组织级别|,假期类型|,加班类型|,时间单位|,补签卡原因","009001056725") + "$,int|,decimal|,string|,boolean|,datetime|,approve|,employee|,job|,position|,orgunit|,jobcategory|,grade|,orglevel|,holidaytype|,ottype|,timeunit|,attendreason";
			_sParamIsArray = HRResource.GetResource("是|,否","009001024839");
			_sMsgTitle = HRResource.GetResource("流程属性","009001025043");
			_sMsgVarError = HRResource.GetResource("变量声明的类型和变量的实际类型不匹配!","009001024845");
			_sMsgCodeError2 = HRResource.GetResource("编码重复,请输入其它编码!","009001025138");
			sMsgVariableSaveOk = HRResource.GetResource("保存成功！","009001025147");
            VariableNmaeFormatNotValid = HRResource.GetResource("变量名必须以字母或下划线开始！", "009001024857");
            VariableCodeFormatNotValid = HRResource.GetResource("变量编码必须以字母或下划线开始！", "009001024876");
        }


        /// <summary>
        /// Called only on the first request. The ClientEvent strings name functions that must exist
        /// on the client side, so renaming one needs a matching client change.
        /// </summary>
        private void InitializeInterface()
        {
			
            //客户端
            this.KDIconAddProcessVariable.ClientEvent = "AddProcessVariable()";
            this.KDIconDeleteProcessVariable.ClientEvent = "DeleteProcessVariable()";
            this.KDIconAddProcessInParameter.ClientEvent = "DataInputInsertRow()";
            this.KDIconDeleteProcessInParameter.ClientEvent = "DataInputDeleteRow()";
            this.KDIconAddProcessOutParameter.ClientEvent = "DataOutputInsertRow()";
            this.KDIconDeleteProcessOutParameter.ClientEvent = "DataOutputDeleteRow()";

            this.btnCyc.Visible = false;			
			
            // New processes start unpublished with priority value 3, the third entry of the 1 to 6
            // list that InitializeComponent loads into ddlPriority.
            if (_sEditMode=="new")
            {
                this.txtPublishStatus.Text = HRResource.GetResource("未发布", "009001025129");
                this.ddlPriority.Value = "3";
            }
            else 
            {
                // Any other edit mode asks ProcessManage for the publish status of processId,
                // which is empty if the request omitted it.
                ProcessManage oProcess=new ProcessManage();
                if (oProcess.GetPublishStatus(ConnectionInfo, processId))
                {
                    this.txtPublishStatus.Text = HRResource.GetResource("已发布", "009001025150");
                }
                else
                {
                    this.txtPublishStatus.Text = HRResource.GetResource("未发布", "009001025129");
                }
            }
			//业务类型
			//人力资源
			ddlBusiType.Items.Add(HRResource.GetResource("人力资源","009001025159"));
			// Selects the first item, which is the one just added only when the list started
			// empty.
			ddlBusiType.SelectedIndex = 0;
            // The higher index goes first because removing 7 first would shift old item 8 down to
            // 7, and the second call would then take old item 9. The strip therefore needs at
            // least nine items here.
            this.tsHoriz.Items.RemoveAt(8); //去除取消、确定按钮
            this.tsHoriz.Items.RemoveAt(7);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs first so the handlers, texts and list contents are set before
        /// the base page initializes and before Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
            tsHoriz.SelectedIndexChange += new System.EventHandler(this.tsHoriz_SelectedIndexChange);
            this.Load += new System.EventHandler(this.Page_Load);

            //多语言资源处理
            this.btnOk.Text = HRResource.GetResource("确定","009001024343");
            this.btnVarSave.Text = HRResource.GetResource("验证并保存","009001025146");
            this.btnCancel.Text = HRResource.GetResource("取消","009001024344");
            this.btnCyc.Text = HRResource.GetResource("调度定义","009001025132");

            InitKDDropDownList(ddlPriority,
                              HRResource.GetResource("非常低|低|普通|高|紧急|特急","009001024762"),        //Text
				              HRResource.GetResource("1|2|3|4|5|6","009001024766"));       //Value
			InitKDDropDownList(ddlTimeUnit,
				              HRResource.GetResource("年|月|周|天|时|分|秒","009001025127"),        //Text
                              HRResource.GetResource("year|month|week|day|hour|minute|second","009001025128"));       //Value
			InitKDDropDownList(this.ddlExceptionPerson, 
				               HRResource.GetResource("流程管理员|流程启动者", "009001025153"), 
                               HRResource.GetResource("Responsible|Author", "009001025154"));

            lblCode.Text = HRResource.GetResource("编码:", "009001025121");
            lblName.Text = HRResource.GetResource("名称:", "009001024741");
            lblDescription.Text = HRResource.GetResource("说明:", "009001025122");
            lblValidFrom.Text = HRResource.GetResource("生效日期:", "009001025123");
            lblValidTo.Text = HRResource.GetResource("失效日期:", "009001025124");
            lblPublishStatus.Text = HRResource.GetResource("发布状态:", "009001025125");
            lblPriority.Text = HRResource.GetResource("优先级:", "009001024743");
            lblWorkingTime.Text = HRResource.GetResource("工作时间:", "009001024744");
            lblWaitingTime.Text = HRResource.GetResource("等待时间:", "009001024745");
            lblDuration.Text = HRResource.GetResource("流程耗时:", "009001025126");
            lblTimeUnit.Text = HRResource.GetResource("时间单位:", "009001024748");
            lblCost.Text = HRResource.GetResource("成本:", "009001024750");

            lblBusiType.Text = HRResource.GetResource("业务类型:", "009001025130");
            lblProcManager.Text = HRResource.GetResource("流程管理员:", "009001025140");
            lblVariable.Text = HRResource.GetResource("流程变量:", "009001024774");
			lblVersion.Text = HRResource.GetResource("版本号:","009001025139");
            lblProcessBuilder.Text = HRResource.GetResource("流程创建者:", "009001025141");
            lblDataInput.Text = HRResource.GetResource("流程输入数据", "009001025142");
            lblDataOutput.Text = HRResource.GetResource("流程输出数据", "009001025143");
            lblTransException.Text = HRResource.GetResource("发送异常信息给:", "009001025152");

            base.InitKDTabStrip(tsHoriz, HRResource.GetResource("基本|变量|输入输出|异常", "009001025144"));
        }
        #endregion

        /// <summary>
        /// Subscribed in InitializeComponent, but its body is empty, so a tab change does no server
        /// work here.
        /// </summary>
        private void tsHoriz_SelectedIndexChange(object sender, System.EventArgs e)
        {
        }

        private void mpHoriz_SelectedIndexChange(object sender, System.EventArgs e)
        {
        }
    }
}
