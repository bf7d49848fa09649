/*
 * Server side of a workflow activity property dialog: it fills an ASP.NET Web Forms page of tabs,
 * grids, radio lists and icons with localized text and layout, while row editing and validation
 * are left to client-side functions named in ClientEvent strings. The constructor hooks Page_Init,
 * which calls InitializeComponent; that attaches Page_Load and sets the fixed label and button
 * texts. On every request Page_Load loads the localized message fields, reads ProcessModelType
 * from the query string, wires the icons and rebuilds the condition-performer spread. On the first
 * request only, it also reads the item id and activity type, drops the tabs that do not apply to
 * that type, and configures every grid and option list through BoundData and SetupGrid.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Workflow;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.SystemUtil;
using Kingdee.ERP.HRMS.Common.Generated;
using Kingdee.ERP.HRMS.SystemFrameworks.Generated;
using Kingdee.ERP.HRMS.Web.Utils;
namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// Dialog page for one workflow activity; it defines no postback handlers, so it only prepares
	/// controls and exposes protected string fields that the derived .aspx markup can read.
	/// </summary>
	public class WfActProp : KDBasePage
	{
		protected System.Web.UI.WebControls.Label lblType;
		protected System.Web.UI.WebControls.Label lblPriority;
		protected System.Web.UI.WebControls.Label lblLimit;
		protected System.Web.UI.WebControls.Label lblWorkingTime;
		protected System.Web.UI.WebControls.Label lblWaitingTime;
		protected System.Web.UI.WebControls.Label lblDeadLine;
		protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlPriority;
		protected System.Web.UI.WebControls.Label lblCost;
		protected System.Web.UI.WebControls.Label lblComment;
		protected System.Web.UI.WebControls.Label lblDocumentation;
		protected System.Web.UI.WebControls.Label lblName;
		/// <summary>
		/// Tab items come in pairs: for 1-based tab number j, item (j-1)*2 and item (j-1)*2+1
		/// belong to that tab, and the odd-indexed one carries the caption.
		/// </summary>
		protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip tbsSelect;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtComment;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
		protected System.Web.UI.WebControls.Label lblProcPara;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnVariableSave;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid gridVar;
		protected System.Web.UI.WebControls.Label lblTaskSelectList;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtTaskList;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xdgParameters;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xdgProcessVariable;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xdgParticipants;
		protected System.Web.UI.WebControls.Label lblJoinCond;
		protected System.Web.UI.WebControls.Label lblSplitCond;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xdgMessageOutput;
		protected System.Web.UI.WebControls.Label lblReturn;
		protected System.Web.UI.WebControls.Label lblMessageOption;
		protected System.Web.UI.WebControls.Label lblMessageDef;
		protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList ddlSelect;
		protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList rdnReturn;
		protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList rdnOrgUnitOption;
		protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList rdnMessage;
		protected Kingdee.ERP.Web.UI.WebControls.KDF7Selector KDF7SelectorTask;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtName;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtType;
		protected Kingdee.ERP.Web.UI.WebControls.KDUpDown updLimit;
		protected Kingdee.ERP.Web.UI.WebControls.KDUpDown updWorkingTime;
		protected Kingdee.ERP.Web.UI.WebControls.KDUpDown updWaitingTime;
		protected Kingdee.ERP.Web.UI.WebControls.KDUpDown updDeadLine;
		protected Kingdee.ERP.Web.UI.WebControls.KDUpDown updCost;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtDescription;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox txtDocumentation;
		protected System.Web.UI.HtmlControls.HtmlGenericControl BaklblName;
		protected System.Web.UI.WebControls.CheckBox ckbActivityStart;
		protected System.Web.UI.WebControls.CheckBox ckbActivityComplete;
		protected System.Web.UI.WebControls.CheckBox ckbActivityError;
		protected System.Web.UI.WebControls.CheckBox ckbAssignmentReject;
		protected System.Web.UI.WebControls.CheckBox ckbAssignmentFard;
		protected System.Web.UI.WebControls.Label lblEventType;
		protected System.Web.UI.WebControls.Label lblEventSubsciber;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgdEventSubsciber;
		protected System.Web.UI.WebControls.TextBox txtEventSubscriber;
		protected System.Web.UI.WebControls.Label lblParAll;
		protected System.Web.UI.WebControls.Label lblParOrgUnit;
		protected System.Web.UI.WebControls.TextBox txtParOrgUnit;
		protected System.Web.UI.WebControls.Label lblParRole;
		protected System.Web.UI.WebControls.TextBox txtParRole;
		protected System.Web.UI.WebControls.Label lblParRelation;
		protected System.Web.UI.WebControls.Label lblRelationPerson;
		protected Kingdee.ERP.Web.UI.WebControls.KDF7Selector F7sRelationPerson;
		protected System.Web.UI.WebControls.Label lblParEmployee;
		protected System.Web.UI.WebControls.TextBox txtParEmp;
		protected System.Web.UI.WebControls.Label lblProcBinding;
		protected Kingdee.ERP.Web.UI.WebControls.KDF7Selector KDF7Selector1;
		protected System.Web.UI.WebControls.Label lblDataGoIn;
		protected System.Web.UI.WebControls.Label lblDataGoOut;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xdgDataGoIn;
		protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xdgDataGoOut;
		protected System.Web.UI.WebControls.Label lblAssignParaIn;
		protected System.Web.UI.WebControls.Label lblAssignParaOut;
		protected Microsoft.Web.UI.WebControls.MultiPage mpHoriz;
		protected System.Web.UI.WebControls.Label lblAcceptModeText;
		protected System.Web.UI.WebControls.Label lblCompleteModeText;
		/// <summary>
		/// Spread grid for condition-based performers; it is configured and given an empty data
		/// source by Init_ExpressSpread on every request.
		/// </summary>
		protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
		protected System.Web.UI.WebControls.Label lblExpressPerformer;
		protected System.Web.UI.WebControls.Label lblInstanceID;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KdbuttonRefresh;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KDIconAddOutParameter;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KDIconDeleteOutParameter;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconAddProcessVariable;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconDeleteProcessVariable;
		protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList kdsrlParRelation;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconAddEmployee;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconDeleteEmployee;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconAddExpressPerformer;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconDeleteExpressPerformer;
		protected System.Web.UI.WebControls.CheckBox ckbAllowEndFlow;
		protected System.Web.UI.WebControls.CheckBox ckbAllowChooseParticipant;
		protected System.Web.UI.WebControls.Label lblStartMode;
        protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList kdsrlStartMode;
		protected System.Web.UI.WebControls.Label lblFinishMode;
        protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList kdsrlFinishMode;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconAddMessageReceiver;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconDeleteMessageReceiver;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KdbuttonPreviewMessage;
        protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList kdsrlJoinCond;
        protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList kdsrlSplitCond;
		protected System.Web.UI.WebControls.Label lblTransferStyle;
        protected Kingdee.ERP.Web.UI.WebControls.KDSortedRadioButtonList kdsrlTransferStyle;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconAddEventBooker;
		protected Kingdee.ERP.Web.UI.WebControls.KDIcon KdiconDeleteEventBooker;
        protected System.Web.UI.WebControls.Label lblReturnBackCondition;
        protected KDXGrid XGridCondition;
        protected KDIcon KdiconAddReturnCondition;
        protected KDIcon KdiconDeleteReturnCondition;
        /// <summary>
        /// Selector for the subflow to bind; its URL is built in InitializeInterface from
        /// ProcessModelType.
        /// </summary>
        protected KDF7Selector F7sSubflowBinding;



		/// <summary>
		/// These three are filled only on the first request; on a postback the page object is new,
		/// so they are back to empty strings.
		/// </summary>
		protected string sPageTitle = "";
		protected string sItemId = "";
		protected string sActType = "";

		/// <summary>
		/// The strings from here to ProcessModelType are filled on every request by
		/// InitializeMultiLanguageResource or GetTransferParameter; apart from ProcessModelType and
		/// the event texts, this class does not read them, so they are there for the markup.
		/// </summary>
		protected string strAddRow;
		protected string strDelRow;
		protected string sErrActNameRequired;
		protected string sErrActNameConflict;
		protected string sErrParticipantConflict;
		protected string sErrParticipantTypeWrong;
		protected string sErrTaskChange;
		protected string sErrNeedSelectAct;
		protected string sErrParticipantNameNotSelected;
		protected string sErrObjNotSelected;
		protected string sErrNeedSelectTaskFirst;
		protected string sWarnNeedSelectInPara;
		protected string sWarnNeedSelectOutPara;
		protected string sErrActNameWrong;
		protected string sErrorNotDefineEventType;
		protected string sErrorEventPersonConflict;
		protected string VariableNmaeFormatNotValid;
		protected string VariableCodeFormatNotValid;
		protected string VariableInitialValueDataTypeError;
		protected string eventError;
		protected string MessageInstanceIDEmpty;
		protected string ErrorSubFlowParameterInRepeat;
		protected string ErrorSubFlowParameterOutRepeat;
        protected string ErrMessageSubFlowParameterInDataType;
        protected string ErrMessageSubFlowParameterOutDataType;

        protected string ConditionErrMessage0;
        protected string ConditionErrMessage1;
        protected string ConditionErrMessage2;
        protected string ConditionErrMessage3;
        protected string ConditionErrMessage4;
        protected string ProcessModelType;

		/// <summary>
		/// Default values are plain keywords; Page_Load replaces them with localized display names
		/// on the first request only, after the tab filtering has already compared sActType against
		/// literal keywords.
		/// </summary>
		protected string sTypeStart = "start";
		protected string sTypeEnd = "end";
		protected string sTypeManPower = "manpower";
		protected string sTypeRouter = "router";
		protected string sTypeApplication = "application";
		protected string sTypeSubFlow = "subflow";
		protected string sInsert = "";
		protected string sdLine = "";
		protected string saLine = "";

		protected string sOrgType1 = "";
		protected string sOrgType2 = "";
		protected string sOrgType3 = "";
		protected string sOrgType4 = "";
		protected string sOrgType5 = "";
		protected string sOrgType6 = "";
		protected string sOrgType7 = "";
		protected string sOrgType8 = "";
		protected string sOrgType9 = "";

		/// <summary>
		/// Set in InitializeMultiLanguageResource and copied onto the event checkboxes in
		/// BoundData, which is why resources must load before BoundData runs.
		/// </summary>
		protected string sEventActivityStart = "";
		protected string sEventActivityComplete = "";
		protected string sEventActivityError = "";
		protected string sEventAssignmentReject = "";
		protected string sEventAssignmentFard = "";

		/// <summary>
		/// Same encoded lists as the variable grids use: display labels, then '$', then the
		/// matching codes, with items in each list separated by "|,".
		/// </summary>
		protected string sParamType = "";
		protected string sParamIsArray = "";
		protected string PreviewMessage0;
		protected string PreviewMessage1;
		protected string PreviewMessage2;

		protected string BlackcoatRepeat;
		protected string EmptyInstanceID;

		protected string sMsgVariableSaveOk = "";
		protected string _sMsgVarIdError = "";
		protected string _sMsgVarIdError1 = "";
		protected string _sMsgVarNameError = "";
		protected string _sMsgVarNameError1 = "";
		protected string _sMsgVarError = "";
		protected string _sMsgVarWrong = "";
		protected string sActivityPerformer = "";
		protected string sActivity = "";
		protected string sProcessInitator = "";
		protected string variableText = "";

		/// <summary>
		/// On a Page, this.Page is the page itself, so Page_Init runs in the Init phase; that is
		/// early enough for InitializeComponent to attach Page_Load before Load fires.
		/// </summary>
		public WfActProp()
		{
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}

		/// <summary>
		/// The order matters: resources first, because BoundData copies the event texts from
		/// fields; GetTransferParameter before InitializeInterface, because the subflow selector
		/// URL uses ProcessModelType.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitializeMultiLanguageResource();
			GetTransferParameter();
			InitializeInterface();

			if (!Page.IsPostBack)
			{
                // The resource holds nine tab names; tab i gets its caption at item index i*2+1.
                // This runs before ScreenTab, so the indices still refer to the full strip; after
                // removal they would shift.
                string[] tablist = HRResource.GetResource("基本|流程绑定|任务|变量|参与者|模式|打回|消息|事件", "009001024825").Split('|');
                for (int i = tablist.GetLowerBound(0); i <= tablist.GetUpperBound(0); i++)
                {
                    tbsSelect.Items[i * 2 + 1].Text = tablist[i];
                }

                sPageTitle = HRResource.GetResource("活动属性", "009001024732");
				// A missing query value becomes an empty string, so later comparisons never see
				// null.
				sItemId = Request["itemid"] == null ? "" : Request["itemid"];
				sActType = Request["type"] == null ? "" : Request["type"];

				string sTabScrn = "";
				// Numbers are 1-based tab positions to remove, in the caption order basic, process
				// binding, task, variable, participant, mode, return, message, event. For "start"
				// or "end" only tab 1 stays; "router" keeps 1 and 6; "subflow" keeps 1, 2, 4 and
				// 6; "manpower" keeps 1, 3, 4, 5 and 6; "application" keeps 1, 3, 4 and 6. Any
				// other type keeps all nine tabs.
				if (sActType == "start" || sActType == "end")
				{
					sTabScrn = "2|3|4|5|6|7|8|9";
					ScreenTab(sTabScrn);
				}
				else if (sActType == "router")
				{
					sTabScrn = "2|3|4|5|7|8|9";
					ScreenTab(sTabScrn);
				}
				else if (sActType == "subflow")
				{
					sTabScrn = "3|5|7|8|9";
					ScreenTab(sTabScrn);
				}
				else if (sActType == "manpower")
				{
					sTabScrn = "2|7|8|9";
					ScreenTab(sTabScrn);
				}
				else if (sActType == "application")
				{
					sTabScrn = "2|5|7|8|9";
					ScreenTab(sTabScrn);
				}

                // Localized type names overwrite the keyword defaults only here, on the first
                // request; on postbacks the fields keep their keyword values.
                sTypeManPower = HRResource.GetResource("人工型活动", "009001024701");
                sTypeApplication = HRResource.GetResource("自动应用", "009001024702");
                sTypeSubFlow = HRResource.GetResource("子工作流", "009001024782");
                sTypeStart = HRResource.GetResource("开始", "009001024780");
                sTypeEnd = HRResource.GetResource("结束", "009001024781");
                sTypeRouter = HRResource.GetResource("空结点", "009001024828");

				// Grid and option setup runs only on the first request.
				BoundData();
			}
            // Runs on every request, postbacks included, so the spread is reset to an empty table
            // each time.
            Init_ExpressSpread();
		}

		/// <summary>
		/// Removes whole tabs (both items of each pair) named by a '|'-separated list of 1-based
		/// tab numbers.
		/// </summary>
		private void ScreenTab(string sTabString)
		{
			string[] sTabArray = sTabString.Split('|');
			int iTabNum = sTabArray.Length;
			// All items are collected before any are removed, because removing while indexing
			// would shift the positions of later tabs. Example "2|7|8|9": j=2 picks items 2 and 3,
			// j=7 picks 12 and 13, j=8 picks 14 and 15, j=9 picks 16 and 17, eight items in all.
			Microsoft.Web.UI.WebControls.TabItem[] tiArray = new Microsoft.Web.UI.WebControls.TabItem[iTabNum * 2];
			int i;
			for (i = 0; i < iTabNum; i++)
			{
				// Convert.ToInt32 throws FormatException for a non-numeric entry, so the list may
				// hold digits only.
				int j = System.Convert.ToInt32(sTabArray[i]);
				tiArray[i * 2] = tbsSelect.Items[(j - 1) * 2];
				tiArray[i * 2 + 1] = tbsSelect.Items[(j - 1) * 2 + 1];
			}

			foreach (Microsoft.Web.UI.WebControls.TabItem item in tiArray)
				tbsSelect.Items.Remove(item);
		}

		/// <summary>
		/// Builds the static layout of every tab: selector URLs, grid columns through SetupGrid,
		/// and the captions and values of the radio lists, mostly from '|'-separated resource
		/// strings matched to existing items by index.
		/// </summary>
		private void BoundData()
		{
			//初始化任务选择
			KDF7SelectorTask.F7Url = "WfTaskFrame.aspx?actType=" + sActType;
			KDF7SelectorTask.ToolTip = HRResource.GetResource("选择任务", "009001024895");

			// 变量页
            string sGridHeaderDef = HRResource.GetResource("名称|类型|数组|输出对象ID|对象属性ID|输出对象|对象属性", "009001024775");
            // Widget words pick the column type in SetupGrid: 下拉框 gives a drop-down and 固定 gives
            // plain text.
            string sGridWidgetinfo = "下拉框|固定|固定|固定|固定|固定|固定";
            // One entry per column, read only for drop-down and boolean columns: index 1 is the
            // data type list and index 2 the yes/no list. The type list joins localized labels and
            // their codes with '$' and separates items in each part with "|,".
            string[] sGridItemsEnumList = new string[]{"",
                                            HRResource.GetResource("整型|,实型|,字符型|,布尔型|,日期型|,审批型|,职员|,职务|,职位|,组织单元|,职务类型|,职等|,组织级别|,假期类型|,加班类型|,时间单位|,补签卡原因", "009001056725")+"$,int|,decimal|,string|,boolean|,datetime|,approve|,employee|,job|,position|,orgunit|,jobcategory|,grade|,orglevel|,holidaytype|,ottype|,timeunit|,attendreason",
                                            HRResource.GetResource("是|,否", "009001024839"),
                                            "","","","",""}; 
            string sGridAlignInfo = "left|center|center|left|left|left|left";
            // Width 0 is used for the two ID columns, which carry identifiers beside the visible
            // name columns.
            string sGridWidthInfo = "100|100|100|0|0|120|134";
            string sGridVisibleInfo = "true|true|true|true|true|true|true";

			SetupGrid(gridVar,
				sGridHeaderDef,
				sGridWidgetinfo,
				sGridItemsEnumList,
				sGridAlignInfo,
				sGridWidthInfo,
				sGridVisibleInfo);

			// The variable grid starts with no data rows.
			gridVar.DataRows = 0;

			// 任务参数页
			sGridHeaderDef = HRResource.GetResource("ID|参数名|类型|变量|是否复杂参数|复杂参数设置Url", "009001024773");
			sGridWidgetinfo = "固定|固定|固定|下拉框|固定|固定";
			sGridItemsEnumList = new string[6]{"",
												"",
												"",
												"",
												"",
												""};
			sGridAlignInfo = "left|left|left|left|left|left";
			sGridWidthInfo = "0|180|180|194|0|0";
			sGridVisibleInfo = "false|true|true|true|false|false";

			SetupGrid(xdgParameters,
				sGridHeaderDef,
				sGridWidgetinfo,
				sGridItemsEnumList,
				sGridAlignInfo,
				sGridWidthInfo,
				sGridVisibleInfo);

			// 流程变量页
            {
                // Process variable grid: code and name columns use the alphanumeric type, column 2
                // picks the data type from the encoded list, and column 3 is a true/false column
                // whose Param is the yes/no list.
                sGridHeaderDef = HRResource.GetResource("编码|名称|类型|数组|初始值", "009001024838");
                sGridWidgetinfo = "字符|字符|下拉框|布尔|字符";
                // Seven entries for five columns; SetupGrid loops over the header count, so only
                // the first five are read.
                sGridItemsEnumList = new string[]{"",
                                                  "",
                                                   HRResource.GetResource("整型|,实型|,字符型|,布尔型|,日期型|,审批型|,职员|,职务|,职位|,组织单元|,职务类型|,职等|,组织级别|,假期类型|,加班类型|,时间单位|,补签卡原因", "009001056725")+"$,int|,decimal|,string|,boolean|,datetime|,approve|,employee|,job|,position|,orgunit|,jobcategory|,grade|,orglevel|,holidaytype|,ottype|,timeunit|,attendreason",
                                                   HRResource.GetResource("是|,否", "009001024839"),"",
                                                   "", ""}; 
                sGridAlignInfo = "left|left|center|center|left";
                sGridWidthInfo = "120|150|120|80|124";
                sGridVisibleInfo = "true|true|true|true|true";
 
				SetupGrid(xdgProcessVariable, 
                     sGridHeaderDef,
                     sGridWidgetinfo,
                     sGridItemsEnumList,
                     sGridAlignInfo,
                     sGridWidthInfo,
                     sGridVisibleInfo);                 
            }

			// 参与者页
			string sOrgUnitOptionLabel = "";
			string sOrgUnitOptionValue = "";
            sOrgUnitOptionLabel = HRResource.GetResource("直接上级|直接下级|同级|间接上级|本人", "009001024852");

			// Captions are matched to existing items by index, so the list must already hold at
			// least as many items as there are labels (five here).
			string[] aryOrgUnitOptionLabel = sOrgUnitOptionLabel.Split('|');
			for (int i = aryOrgUnitOptionLabel.GetLowerBound(0); i <= aryOrgUnitOptionLabel.GetUpperBound(0); i++)
			{
                kdsrlParRelation.Items[i].Text = aryOrgUnitOptionLabel[i].ToString();
			}
            // The first relation, direct superior, is selected by default.
            kdsrlParRelation.SelectedIndex = 0;

			sOrgUnitOptionLabel = HRResource.GetResource("负责人|包含下级组织|直属员工", "009001024823");

			sOrgUnitOptionValue = HRResource.GetResource("Leader|IncludeSubUnit|NotIncludeSubUnit", "009001024824");

			// Values and labels are paired by position; the loop runs over the labels, so the
			// value resource must have at least as many entries (three here).
			string[] aryOrgUnitOptionValue = sOrgUnitOptionValue.Split('|');
			aryOrgUnitOptionLabel = sOrgUnitOptionLabel.Split('|');
			for (int i = aryOrgUnitOptionLabel.GetLowerBound(0); i <= aryOrgUnitOptionLabel.GetUpperBound(0); i++)
			{
				rdnOrgUnitOption.Items[i].Value = aryOrgUnitOptionValue[i].ToString();
				rdnOrgUnitOption.Items[i].Text = aryOrgUnitOptionLabel[i].ToString();
			}

			string sParticipantHeader = "员工号|员工名|组织单元|职位";
			sParticipantHeader = HRResource.GetResource("员工号|员工名|组织单元|职位", "009001024826");

			string[] aryParticipantHeader = sParticipantHeader.Split('|');
			for (int i = aryParticipantHeader.GetLowerBound(0); i <= aryParticipantHeader.GetUpperBound(0); i++)
			{
				// Captions start at column 1; column 0 of the participant grid keeps its markup
				// caption.
				xdgParticipants.Headers[0].Columns[i + 1].Caption = aryParticipantHeader[i];
			}
            strAddRow = HRResource.GetResource("插入行", "009001024770");            
            strDelRow = HRResource.GetResource("删除行", "009001024771");     
            ckbAllowEndFlow.Text = HRResource.GetResource("允许本节点处理人可审批同意并直接结束审批", "009001024896");
            ckbAllowChooseParticipant.Text = HRResource.GetResource("允许本节点处理人选择下一节点处理人", "009001024897");
            string sSwitchModeOptionLabel = "";
            string sSwitchModeOptionValue = "";

			// Start and finish modes use the same two labels, automatic and manual, applied by
			// index to each list.
			sSwitchModeOptionLabel = HRResource.GetResource("自动|人工", "009001024872");

			string[] aryLabel = sSwitchModeOptionLabel.Split('|');
			for (int i = aryLabel.GetLowerBound(0); i <= aryLabel.GetUpperBound(0); i++)
			{
				kdsrlStartMode.Items[i].Text = aryLabel[i].ToString();
			}			
            sSwitchModeOptionLabel = HRResource.GetResource("自动|人工", "009001024872");

            aryLabel = sSwitchModeOptionLabel.Split('|');
            for (int i = aryLabel.GetLowerBound(0); i <= aryLabel.GetUpperBound(0); i++)
            {
                kdsrlFinishMode.Items[i].Text = aryLabel[i].ToString();
            }
			// Join has two options (any link, all links); split has three (system any, all,
			// manual).
			sSwitchModeOptionLabel = HRResource.GetResource("任意连接|所有连接", "009001024764");

			aryLabel = sSwitchModeOptionLabel.Split('|');
			for (int i = aryLabel.GetLowerBound(0); i <= aryLabel.GetUpperBound(0); i++)
			{
				kdsrlJoinCond.Items[i].Text = aryLabel[i].ToString();
			}
			sSwitchModeOptionLabel = HRResource.GetResource("系统任意连接|所有连接|手工连接", "009001024765");

			aryLabel = sSwitchModeOptionLabel.Split('|');
			for (int i = aryLabel.GetLowerBound(0); i <= aryLabel.GetUpperBound(0); i++)
			{
				kdsrlSplitCond.Items[i].Text = aryLabel[i].ToString();
			}
			lblTransferStyle.Text = HRResource.GetResource("调用方式", "009001024854");     
			sSwitchModeOptionLabel = HRResource.GetResource("同步调用|异步调用", "009001024851");
			aryLabel = sSwitchModeOptionLabel.Split('|');
			for (int i = aryLabel.GetLowerBound(0); i <= aryLabel.GetUpperBound(0); i++)
			{
				kdsrlTransferStyle.Items[i].Text = aryLabel[i].ToString();
			}
			// Return targets pair each label with a code: begin, end, previous or select, so the
			// selected value is the code and not the display text.
			sSwitchModeOptionLabel = HRResource.GetResource("开始节点|结束节点|上一节点|指定节点", "009001024777");

			sSwitchModeOptionValue = HRResource.GetResource("begin|end|previous|select", "009001024778");
			string[] aryOptionLabel = sSwitchModeOptionLabel.Split('|');
			string[] aryOptionValue = sSwitchModeOptionValue.Split('|');
			for (int i = aryOptionLabel.GetLowerBound(0); i <= aryOptionLabel.GetUpperBound(0); i++)
			{
				rdnReturn.Items[i].Value = aryOptionValue[i].ToString();
				rdnReturn.Items[i].Text = aryOptionLabel[i].ToString();
			}


			// Only captions are set for the five message options; their values keep whatever the
			// markup defines.
			sSwitchModeOptionLabel = HRResource.GetResource("发送给所有参与者|不发送|发送时确定|发送至管理员|发送至启动人", "009001024827");
            
			aryOptionLabel = sSwitchModeOptionLabel.Split('|');
			for (int i = aryOptionLabel.GetLowerBound(0); i <= aryOptionLabel.GetUpperBound(0); i++)
			{
				rdnMessage.Items[i].Text = aryOptionLabel[i].ToString();
			}


			// Message output grid gets two centered captions: variable name and variable code.
			string sGridHeader = HRResource.GetResource("变量名|变量编码", "009001024783");
			string[] aryGridHeader = sGridHeader.Split('|');
			for (int i = aryGridHeader.GetLowerBound(0); i <= aryGridHeader.GetUpperBound(0); i++)
			{
				xdgMessageOutput.Headers[0].Columns[i].Caption = aryGridHeader[i];
				xdgMessageOutput.Headers[0].Columns[i].HeadStyle = "text-align:center";
			}
			
			//事件订阅
			ckbActivityStart.Text = sEventActivityStart;
			ckbActivityComplete.Text = sEventActivityComplete;
			ckbActivityError.Text = sEventActivityError;
			ckbAssignmentReject.Text = sEventAssignmentReject;
			ckbAssignmentFard.Text = sEventAssignmentFard;

			// Event subscriber grid: subscriber, event type and remark, all centered.
			sGridHeader = HRResource.GetResource("订阅者|事件类型|备注", "009001024812");

			aryGridHeader = sGridHeader.Split('|');
			for (int i = aryGridHeader.GetLowerBound(0); i <= aryGridHeader.GetUpperBound(0); i++)
			{
				xgdEventSubsciber.Headers[0].Columns[i].Caption = aryGridHeader[i];
				xgdEventSubsciber.Headers[0].Columns[i].HeadStyle = "text-align:center";
			}

            // 子流程入口数据绑定
            sGridHeader = HRResource.GetResource("ID|变量|子流程入口参数|类型|备注", "009001024832");
            sGridWidgetinfo = "固定|下拉框|固定|固定|固定";
            sGridItemsEnumList = new string[5]{"",
												"",
                                                "",
                                                "",
                                                ""};
			sGridAlignInfo = "left|left|left|left|left";

            sGridWidthInfo = "0|100|100|100|254";
            sGridVisibleInfo = "false|true|true|true|true";

			SetupGrid(xdgDataGoIn, 
                sGridHeader,
                sGridWidgetinfo,
                sGridItemsEnumList,
                sGridAlignInfo,
                sGridWidthInfo,
                sGridVisibleInfo);
      
            // 子流程出口数据绑定
            sGridHeader = HRResource.GetResource("ID|变量|子流程出口参数|类型|备注", "009001024833");
            sGridWidgetinfo = "固定|下拉框|固定|固定|固定";
            sGridItemsEnumList = new string[5]{"",
                                                "",
                                                "",
                                                "",
                                                ""};
			sGridAlignInfo = "left|left|left|left|left";
			sGridWidthInfo = "0|100|100|100|254";
			sGridVisibleInfo = "false|true|true|true|true";

			SetupGrid(xdgDataGoOut,
                sGridHeader,
                sGridWidgetinfo,
                sGridItemsEnumList,
                sGridAlignInfo,
                sGridWidthInfo,
                sGridVisibleInfo);

            // 打回
            XGridCondition.Headers[0].Columns[0].Caption = HRResource.GetResource("左", "009001050293");
            XGridCondition.Headers[0].Columns[1].Caption = HRResource.GetResource("变量", "009001050288");
            XGridCondition.Headers[0].Columns[2].Caption = HRResource.GetResource("比较符", "009001050289");
            XGridCondition.Headers[0].Columns[3].Caption = HRResource.GetResource("值", "009001050290");
            XGridCondition.Headers[0].Columns[4].Caption = HRResource.GetResource("右", "009001050291");
            XGridCondition.Headers[0].Columns[5].Caption = HRResource.GetResource("逻辑", "009001050292");
            
            // Options for column 0 are empty or one to four '(' marks, separated by "|,"; column 4
            // mirrors this with ')', and column 5 offers empty, AND or OR.
            XGridCondition.Headers[0].Columns[0].Param = HRResource.GetResource("|,(|,((|,(((|,((((", "009001024864");
            XGridCondition.Headers[0].Columns[4].Param = HRResource.GetResource("|,)|,))|,)))|,))))", "009001024865");
            XGridCondition.Headers[0].Columns[5].Param = HRResource.GetResource("|,AND|,OR", "009001024866");

		}

        /// <summary>
        /// Configures one grid's header row from '|'-separated lists. The loop runs over the header
        /// count, so every other list must have at least that many entries; sAryParam is read only
        /// for boolean and drop-down columns.
        /// </summary>
        private void SetupGrid(Kingdee.ERP.Web.UI.WebControls.KDXGrid grid, string sHeader, string sType, string[] sAryParam, string sAlign, string sWidth, string sVisible)
        {
            string[] asHeader = sHeader.Split('|');
            string[] asType = sType.Split('|');
            string[] asAlign = sAlign.Split('|');
            string[] asWidth = sWidth.Split('|');
            for (int i = 0; i < asHeader.Length; i++)
            {
                grid.Headers[0].Columns[i].Caption = asHeader[i];
                // An unrecognized widget word leaves the column type as the markup set it, though
                // caption and styles are still applied.
                switch (asType[i])
                {
                    case "固定":
                        grid.Headers[0].Columns[i].Type = Kingdee.ERP.Web.UI.WebControls.ColumnType.Text;
                        break;
                    case "整":
                        grid.Headers[0].Columns[i].Type = Kingdee.ERP.Web.UI.WebControls.ColumnType.Integer;
                        break;
                    case "实":
                        grid.Headers[0].Columns[i].Type = Kingdee.ERP.Web.UI.WebControls.ColumnType.Float;
                        break;
                    case "字符":
                        grid.Headers[0].Columns[i].Type = Kingdee.ERP.Web.UI.WebControls.ColumnType.AlphaNumric;
                        break;
                    case "布尔":
                        grid.Headers[0].Columns[i].Type = Kingdee.ERP.Web.UI.WebControls.ColumnType.TrueFalse;
                        grid.Headers[0].Columns[i].Param = sAryParam[i];
                        break;
                    case "日期":
                        grid.Headers[0].Columns[i].Type = Kingdee.ERP.Web.UI.WebControls.ColumnType.Calendar;
                        break;
                    case "下拉框":
                        grid.Headers[0].Columns[i].Type = Kingdee.ERP.Web.UI.WebControls.ColumnType.Drop;
                        grid.Headers[0].Columns[i].Param = sAryParam[i];
                        break;
                }
                // Headers are always centered; cells use the column's alignment. Width "100" with
                // align "left" gives head "width:100;text-align:center" and cell
                // "width:100;text-align:left", with no unit on the width.
                string sHeadStyle = "width:" + asWidth[i] + ";text-align:center";
                string sCellStyle = "width:" + asWidth[i] + ";text-align:" + asAlign[i];
                grid.Headers[0].Columns[i].CellStyle = sCellStyle;
                grid.Headers[0].Columns[i].HeadStyle = sHeadStyle;
            }
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Init-phase handler hooked by the constructor.
		/// </summary>
		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Attaches Page_Load and sets the fixed texts; because it runs in Init, these texts are in
		/// place before any Load code.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			btnOk.Text = HRResource.GetResource("确定", "009001024343");
			btnCancel.Text = HRResource.GetResource("取消", "009001024344");
			btnVariableSave.Text = HRResource.GetResource("更新至流程变量", "009001024837");
			KdbuttonPreviewMessage.Text = HRResource.GetResource("预览", "009001024883");
			base.InitKDDropDownList(ddlPriority, HRResource.GetResource("非常低|低|普通|高|紧急|特急", "009001024762"), HRResource.GetResource("1|2|3|4|5|6", "009001024766"));
			lblType.Text = HRResource.GetResource("类型:", "009001024742");
			lblPriority.Text = HRResource.GetResource("优先级:", "009001024743");
			lblLimit.Text = HRResource.GetResource("期限:", "009001024747");
			lblWorkingTime.Text = HRResource.GetResource("工作时间:", "009001024744");
			lblWaitingTime.Text = HRResource.GetResource("等待时间:", "009001024745");
			lblDeadLine.Text = HRResource.GetResource("过期时间:", "009001024746");
			lblCost.Text = HRResource.GetResource("成本:", "009001024750");
			lblComment.Text = HRResource.GetResource("备注:", "009001024751");
			lblDocumentation.Text = HRResource.GetResource("文档说明:", "009001024752");
			lblName.Text = HRResource.GetResource("名称:", "009001024741");
			lblProcPara.Text = HRResource.GetResource("流程变量", "009001024836");
			lblTaskSelectList.Text = HRResource.GetResource("任务列表:", "009001024753");
			lblJoinCond.Text = HRResource.GetResource("进口方式:", "009001024758");
			lblSplitCond.Text = HRResource.GetResource("出口方式:", "009001024759");
			lblReturn.Text = HRResource.GetResource("将流程打回到以下结点:", "009001024779");
			lblMessageOption.Text = HRResource.GetResource("移动消息发送选项", "009001024813");
			lblMessageDef.Text = HRResource.GetResource("定义移动消息", "009001024814");
			lblEventType.Text = HRResource.GetResource("事件类型：", "009001024806");
			lblEventSubsciber.Text = HRResource.GetResource("事件订阅者:", "009001024805");
			lblParAll.Text = HRResource.GetResource("所有员工", "009001024816");
			lblParOrgUnit.Text = HRResource.GetResource("组织单元", "009001024339");
			lblParRole.Text = HRResource.GetResource("职位", "009001024337");
			lblParRelation.Text = HRResource.GetResource("职员关系", "009001024817");
			lblRelationPerson.Text = HRResource.GetResource("参照人", "009001024815");
			lblParEmployee.Text = HRResource.GetResource("职员", "009001024367");
			lblProcBinding.Text = HRResource.GetResource("子流程绑定", "009001024831");
			lblDataGoIn.Text = HRResource.GetResource("子流程入口数据绑定", "009001024829");
			lblDataGoOut.Text = HRResource.GetResource("子流程出口数据绑定", "009001024830");
			lblAssignParaIn.Text = HRResource.GetResource("入口参数", "009001024835");
			lblAssignParaOut.Text = HRResource.GetResource("活动输出", "009001024834");
			lblAcceptModeText.Text = HRResource.GetResource("活动的所有参与人都收到任务", "009001024891");
			lblCompleteModeText.Text = HRResource.GetResource("活动的所有参与人都处理完任务才结束活动", "009001024892");
			lblInstanceID.Text = HRResource.GetResource("实例ID：", "009001024855");
			lblStartMode.Text = HRResource.GetResource("开始模式:", "009001024760");
			lblFinishMode.Text = HRResource.GetResource("结束模式:", "009001024761");
			lblReturnBackCondition.Text = HRResource.GetResource("打回条件", "009001024873");
		}
		#endregion

		/// <summary>
		/// Normalizes the ProcessModelType query value and stores it for InitializeInterface, which
		/// must run after this.
		/// </summary>
		private void GetTransferParameter()
		{
            ProcessModelType = ProcessModelTypeControl.Convert(Request["ProcessModelType"]);
		}

		/// <summary>
		/// Wires each add/delete icon to a client-side function by name and gives them localized
		/// tooltips; the grids are edited in the browser, not in server code.
		/// </summary>
		private void InitializeInterface()
		{
			// 子流程绑定
            F7sSubflowBinding.F7Url = "WfProcSelectListFrame.aspx?ProcessModelType=" + ProcessModelType;

			KDIconAddOutParameter.ClientEvent = "addVariableRow()";
			KDIconDeleteOutParameter.ClientEvent = "DelVariableRow()";
			KDIconAddOutParameter.ToolTip = HRResource.GetResource("增加", "009001024893");
			KDIconDeleteOutParameter.ToolTip = HRResource.GetResource("删除", "009001024894");
			KdiconAddProcessVariable.ClientEvent = "AddProcessVariableRow()";
			KdiconDeleteProcessVariable.ClientEvent = "DelProcessVariableRow()";
			KdiconAddProcessVariable.ToolTip = HRResource.GetResource("增加", "009001024893");
			KdiconDeleteProcessVariable.ToolTip = HRResource.GetResource("删除", "009001024894");
			KdiconAddEmployee.ClientEvent = "addParticipantsRow()";
			KdiconDeleteEmployee.ClientEvent = "removeParticipantsRow()";
			KdiconAddEmployee.ToolTip = HRResource.GetResource("增加", "009001024893");
			KdiconDeleteEmployee.ToolTip = HRResource.GetResource("删除", "009001024894");
			KdiconAddExpressPerformer.ClientEvent = "AddExpressPerformerRow()";
			KdiconDeleteExpressPerformer.ClientEvent = "RemoveExpressPerformerRow()";
			KdiconAddExpressPerformer.ToolTip = HRResource.GetResource("增加", "009001024893");
			KdiconDeleteExpressPerformer.ToolTip = HRResource.GetResource("删除", "009001024894");
			KdiconAddReturnCondition.ClientEvent = "addTransCondRow()";
			KdiconDeleteReturnCondition.ClientEvent = "removeTransCondRow()";
			KdiconAddReturnCondition.ToolTip = HRResource.GetResource("增加", "009001024893");
			KdiconDeleteReturnCondition.ToolTip = HRResource.GetResource("删除", "009001024894");
			KdiconAddMessageReceiver.ClientEvent = "addMessageOutputRow()";
			KdiconDeleteMessageReceiver.ClientEvent = "removeMessageOutputRow()";
			KdiconAddMessageReceiver.ToolTip = HRResource.GetResource("增加", "009001024893");
			KdiconDeleteMessageReceiver.ToolTip = HRResource.GetResource("删除", "009001024894");
			KdiconAddEventBooker.ClientEvent = "addEventSubsciber()";
			KdiconDeleteEventBooker.ClientEvent = "removeEventSubsciber()";
			KdiconAddEventBooker.ToolTip = HRResource.GetResource("增加", "009001024893");
			KdiconDeleteEventBooker.ToolTip = HRResource.GetResource("删除", "009001024894");
		}

		/// <summary>
		/// Fills every localized message field on each request; PrepareResources in the base page
		/// runs first, before the individual lookups.
		/// </summary>
		private void InitializeMultiLanguageResource()
		{
            base.PrepareResources(typeof(WfActProp), true);

			sErrActNameRequired = HRResource.GetResource("请输入活动名称！", "009001024784");

			sErrActNameConflict = HRResource.GetResource("该活动名已存在！", "009001024785");
			sErrParticipantConflict = HRResource.GetResource("输入了重复的参与者信息！", "009001024786");
			sErrParticipantTypeWrong = HRResource.GetResource("参与者类型选择有误！", "009001024787");
			sErrTaskChange = HRResource.GetResource("所选任务对应参数列表已被修改！请重新定义所有活动结点中的任务！", "009001024789");
			sErrNeedSelectAct = HRResource.GetResource("请在“打回”页面选择活动！", "009001024788");
			sErrParticipantNameNotSelected = HRResource.GetResource("请正确选择参与者！", "009001024790");
			sErrObjNotSelected = HRResource.GetResource("请在任务页正确选择对象及其属性！", "009001024791");
			sErrNeedSelectTaskFirst = HRResource.GetResource("缺少对象数据，在添加输出数据之前请先正确设置任务属性", "009001024856");
			sWarnNeedSelectInPara = HRResource.GetResource("任务页未完全定义：缺少变量", "009001024792");
			sWarnNeedSelectOutPara = HRResource.GetResource("变量页未完全定义：缺少变量", "009001024793");
			sErrActNameWrong = HRResource.GetResource("请注意：活动名中不能包含[']字符", "009001024794");
			sErrorNotDefineEventType = HRResource.GetResource("请选择事件类型！", "009001024849");
			sErrorEventPersonConflict = HRResource.GetResource("已经选择了该订阅者！", "009001024850");

			sInsert = HRResource.GetResource("插入行", "009001024770");
			sdLine = HRResource.GetResource("删除行", "009001024771");
			saLine = HRResource.GetResource("增加行", "009001024795");

			VariableInitialValueDataTypeError = HRResource.GetResource("变量初始值和变量类型不符，请重新输入", "009001024878");
			

			eventError = HRResource.GetResource("不允许重复定义事件订阅者！", "009001024879");

			sOrgType1 = HRResource.GetResource("行政组织", "009001024796");
			sOrgType2 = HRResource.GetResource("财务组织", "009001024797");
			sOrgType3 = HRResource.GetResource("利润中心", "009001024798");
			sOrgType4 = HRResource.GetResource("成本中心", "009001024799");
			sOrgType5 = HRResource.GetResource("销售中心", "009001024800");
			sOrgType6 = HRResource.GetResource("采购组织", "009001024801");
			sOrgType7 = HRResource.GetResource("仓库组织布", "009001024802");
			sOrgType8 = HRResource.GetResource("其他组织", "009001024803");
			ErrMessageSubFlowParameterInDataType = HRResource.GetResource("子流程入口参数类型和相应变量类型不一致", "009001024874");
            ErrMessageSubFlowParameterOutDataType = HRResource.GetResource("子流程出口参数类型和相应变量类型不一致", "009001024875");

            //打回条件

            ConditionErrMessage0 = HRResource.GetResource("条件表达式必须输入数值,请重新输入!", "009001024867");
            ConditionErrMessage1 = HRResource.GetResource("条件表达式缺少逻辑符号,请重新输入!", "009001024868");
            ConditionErrMessage2 = HRResource.GetResource("条件表达式的最末行不能有逻辑符号,请重新输入!", "009001024869");
            ConditionErrMessage3 = HRResource.GetResource("条件表达式中的左右括号数应该相同,请重新输入!", "009001024870");
            ConditionErrMessage4 = HRResource.GetResource("条件表达式缺少变量,请重新输入!", "009001024871");

			sEventActivityStart = HRResource.GetResource("活动开始事件", "009001024807");
			sEventActivityComplete = HRResource.GetResource("活动执行完毕", "009001024808");
			sEventActivityError = HRResource.GetResource("活动异常事件", "009001024809");
			sEventAssignmentReject = HRResource.GetResource("任务拒绝", "009001024810");
			sEventAssignmentFard = HRResource.GetResource("任务转发", "009001024811");

			//参数类型和参数是否为数组
			sParamType = HRResource.GetResource("整型|,实型|,字符型|,布尔型|,日期型|,审批型|,职员|,职务|,职位|,组织单元|,职务类型|,职等|,组织级别|,假期类型|,加班类型|,时间单位|,补签卡原因", "009001056725")+"$,int|,decimal|,string|,boolean|,datetime|,approve|,employee|,job|,position|,orgunit|,jobcategory|,grade|,orglevel|,holidaytype|,ottype|,timeunit|,attendreason";
			sParamIsArray = HRResource.GetResource("是|,否", "009001024839");				

			sMsgVariableSaveOk = HRResource.GetResource("更新成功！", "009001024840");
			_sMsgVarIdError = HRResource.GetResource("变量Id不能为空！", "009001024841");
			_sMsgVarIdError1 = HRResource.GetResource("变量Id不能重复！", "009001024842");
			_sMsgVarNameError = HRResource.GetResource("变量名不能为空！", "009001024843");
			_sMsgVarNameError1 = HRResource.GetResource("变量名不能重复！", "009001024844");
			_sMsgVarError = HRResource.GetResource("变量声明的类型和变量的实际类型不匹配!", "009001024845");
			_sMsgVarWrong = HRResource.GetResource("变量编码或变量名不可包含以下字符：<,>,&,',\",\\,+,-,*,/", "009001024853");
			VariableNmaeFormatNotValid = HRResource.GetResource("变量名必须以字母或下划线开始！", "009001024857");
			VariableCodeFormatNotValid = HRResource.GetResource("变量编码必须以字母或下划线开始！", "009001024876");

			PreviewMessage0 = HRResource.GetResource("请处理", "009001024884");
			PreviewMessage1 = HRResource.GetResource("任务", "009001024885");
			PreviewMessage2 = HRResource.GetResource("该任务的业务对象的", "009001024886");
			
			//子流程参数定义时绑定变量的名称不可以重复
			ErrorSubFlowParameterInRepeat =HRResource.GetResource("子流程入口参数绑定的变量不能重复，请重新选择！", "009001024881") ;
			ErrorSubFlowParameterOutRepeat = HRResource.GetResource("子流程出口参数绑定的变量不能重复，请重新选择！", "009001024882");
            EmptyInstanceID = HRResource.GetResource("无实例ID","009001024887");
			MessageInstanceIDEmpty = HRResource.GetResource("请选择实例ID！", "009001024880");
			BlackcoatRepeat = HRResource.GetResource("当前职员已经存在，请重新选择职员！", "009001024877");
			sActivityPerformer = HRResource.GetResource("的活动参与人", "009001024846");
			sActivity =   HRResource.GetResource("活动","009001024847");
			sProcessInitator = HRResource.GetResource("流程发起人", "009001024848").ToString();
			variableText = HRResource.GetResource("变量", "009001024859").ToString();

		}

        #region-----条件判断角色

        /// <summary>
        /// Sets up the condition-performer spread: nine columns whose header, field name, cell type
        /// and width lists must stay aligned by position.
        /// </summary>
        private void Init_ExpressSpread()
        {
            lblExpressPerformer.Text = HRResource.GetResource("条件判断处理人", "009001024906");

            KDSpread1.ExtentX = 7;
            KDSpread1.ExtentY = 450;

            KDSpread1.Width = "100%";
            KDSpread1.Height = "96%";

            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";

            // Header captions are localized, but FieldText holds fixed field names, which must
            // match the DataTable columns built by GetExpressPerformer.
            KDSpread1.HeaderText = HRResource.GetResource("条件表达式|类型|处理人|处理人Ids|条件表达式值|原类型值|职员名称串|组织单元名称串|职位名称串", "009001024898");
            KDSpread1.FieldText = "Express|PerformerType|Participants|ParticipantIds|ExpressText|OldPerformerType|EmpNames|UnitNames|PositionNames";
            // Only PerformerType becomes a combo box; the other entries, written as bare field
            // names, take the default cell type.
            KDSpread1.CellTypes = "Express|PerformerType=ComboBox|Participants|ParticipantIds|ExpressText|OldPerformerType|EmpNames|UnitNames|PositionNames";
            KDSpread1.ColsWidth = "26|10|23|10|10|10|10|10|10";
            // "PerformerType=" ties the combo box XML to that column by field name.
            string sComxBoxValue = "PerformerType=" + GetPerformerTypeXML();
            KDSpread1.ComboBoxDataSource_Str = sComxBoxValue;
            KDSpread1.DataSource = GetExpressPerformer();
        }
        /// <summary>
        /// Returns an empty table whose column names repeat the spread's FieldText, so the spread
        /// binds with no rows.
        /// </summary>
        private DataTable GetExpressPerformer()
        {
            //设置datatable与spead列一一对应
            string colString = "Express|PerformerType|Participants|ParticipantIds|ExpressText|OldPerformerType|EmpNames|UnitNames|PositionNames";
            DataTable dt = CreatePerformerDataTable(colString);
            return dt;
        }
        /// <summary>
        /// Builds the combo box XML with three performer types; the localized names are shown and
        /// the codes HUMAN, Position and OrganizationalUnitNotIncludeSubOrg are stored.
        /// </summary>
        private string GetPerformerTypeXML()
        {
            StringBuilder strBuild = new StringBuilder("<SPComboBox>");
            strBuild.Append("<Items><Name>" + HRResource.GetResource("职员", "009001024367") + "</Name><Value>HUMAN</Value></Items>");
            strBuild.Append("<Items><Name>" + HRResource.GetResource("职位", "009001024337") + "</Name><Value>Position</Value></Items>");
            strBuild.Append("<Items><Name>" + HRResource.GetResource("组织单元", "009001024339") + "</Name><Value>OrganizationalUnitNotIncludeSubOrg</Value></Items>");
            strBuild.Append("</SPComboBox>");

            return strBuild.ToString();
        }
        //创建datatable
        private DataTable CreatePerformerDataTable(string colString)
        {
            DataTable dataPerformer = new DataTable("ExpressPerformerDt");
            //相当于是定义datatable的表头
            DataColumn column;
            string[] arrColumns = colString.Split('|');
            foreach (string colStr in arrColumns)
            {
                column = new DataColumn();
                column.DataType = System.Type.GetType("System.String");
                column.ColumnName = colStr;
                dataPerformer.Columns.Add(column);
            }
            return dataPerformer;
        }
        #endregion
	}
}
