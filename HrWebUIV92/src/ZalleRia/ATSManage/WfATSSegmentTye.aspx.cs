/*
 * Drives a workflow page that shows a bill's employee rows for leave or business trips in a
 * KDSpread grid. On the first request only, Page_Load runs Init_Variant first, which reads query
 * parameters, computes the user's organisation range codes and the employee filter in f7Parmas,
 * and sets the message and workflow flags. InitSpreadData then uses those values. It picks the
 * grid columns from ServiceType and either binds an empty table or loads rows through
 * GetSpreadDataSource. Values that must survive postbacks are kept in ViewState-backed properties,
 * while the plain protected fields are refilled only on the first load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.Web.UI;
using Kingdee.ERP.HRMS.WebUI;
using System.Data;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowSystem;
using Kingdee.ERP.HRMS.Common;

namespace ZalleRia.ATSManage
{
    /// <summary>
    /// 请假页面   流程使用
    /// </summary>
    public partial class WfATSSegmentTye : Kingdee.HR.Base.KDBasePage
    {
        protected string MsgStatus = "";           //消息状态
        protected string WfFlg = "";               //审批流传入的作废标记
        protected string isdeal = "";              //工作流传入的审批标识
        protected string BizObjId = "";            //工作流传入的id
        protected string assignmentId = "";        //任务ID
        protected string msgid = "";               // 消息任务ID
        /// <summary>
        /// Left false by Init_Variant when the system parameter query returns no rows; it becomes
        /// true only when the parameter's FValue is something other than "1".
        /// </summary>
        protected bool enableMuilt;                // 多选开关（异常管控点参数：控制范围确定人参数）
        protected string viewBill = "";            // 查看单据的标识 1 0
        protected string emid = "";
        /// <summary>
        /// Holds the comma-separated range codes, with the default organisation code placed first
        /// when the role codes do not already cover it.
        /// </summary>
        protected string allRangesCode;
        protected string source = "";             // 请假是否已排班判断
        private string defaultRangesCode;
        protected string f7Parmas = "";
        protected string rowallDayHeigh;


        /// <summary>
        /// Raw comma-separated extra range codes at first, replaced by the OR-joined LIKE condition
        /// from FormatedAddRangetoString when they lie outside the default range.
        /// </summary>
        private string addRangesCode;


        /// <summary>
        /// 网页装载
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(WfATSSegmentTye));
            if (!this.IsPostBack)
            {
                // Must run before InitSpreadData because it fills ServiceType, msgid, BizObjId and
                // isdeal, which choose the grid columns and the data query.
                this.Init_Variant();
                if (BillID != null && BillID.Length > 0)//修改状态
                {
                    this.InitSpreadData("MODIFY");
                    this.hdBillID.Value = BillID;
                    // The BillId parameter must parse as a Guid, otherwise the Guid constructor
                    // throws a FormatException.
                    SheetNo = ATSSubjectInfo.GetSheetNoByBillID(new Guid(BillID), ServiceType); //得到单号
                    Status = ATSSubjectInfo.GetStatusByBillID(new Guid(BillID));    // 状态
                }
                else
                {
                    this.InitSpreadData("NEW");
                    // A new bill gets a fresh Guid straight away, so the hidden field and the
                    // BillID view state agree before anything is saved.
                    this.hdBillID.Value = Guid.NewGuid().ToString();
                    BillID = this.hdBillID.Value;
                }
                argString = "ProcessInstanceId=" + hdBillID.Value;

                // 仅供不能查看考勤管理而想要查看假期申请单的情况
                if (Status == (int)WorkFlowState.Finshed || Status == (int)WorkFlowState.Delete || viewBill == "1")
                {
                    argString = "ProcessInstanceId=" + hdBillID.Value + "&isdeal=true";
                }
            }
        }

        #region 属性

        protected String SheetNo //单号
        {
            get
            {
                // All these properties live in ViewState so they survive postbacks; Page_Load
                // fills them only on the first request.
                if (ViewState["SheetNo"] == null)
                {
                    return String.Empty;
                }

                // Trimmed and JavaScript-string-encoded on every read, so the value can be placed
                // inside a quoted script string on the page.
                return HttpUtility.JavaScriptStringEncode(ViewState["SheetNo"].ToString().Trim());
            }
            set { ViewState["SheetNo"] = value; }
        }

        protected String BillID //单据ID
        {
            get
            {
                if (ViewState["BillID"] == null)
                {
                    return String.Empty;
                }

                return ViewState["BillID"].ToString();
            }
            set { ViewState["BillID"] = value; }
        }

        protected Int32 Status //状态
        {
            get
            {
                if (ViewState["Status"] == null)
                {
                    return 0;
                }

                // The stored value must be a boxed Int32, because the unboxing cast fails for any
                // other type.
                return (Int32)ViewState["Status"];
            }
            set { ViewState["Status"] = value; }
        }

        protected String argString
        {
            get
            {
                if (ViewState["argString"] == null)
                {
                    return String.Empty;
                }

                return ViewState["argString"].ToString();
            }
            set { ViewState["argString"] = value; }
        }

        protected String ServiceType //业务类型
        {
            get
            {
                if (ViewState["ServiceType"] == null)
                {
                    return String.Empty;
                }

                return ViewState["ServiceType"].ToString();
            }
            set { ViewState["ServiceType"] = value; }
        }

        protected String PermissionString//数据操作权限
        {
            get
            {
                if (ViewState["PermissionString"] == null)
                {
                    return String.Empty;
                }

                return ViewState["PermissionString"].ToString();
            }
            set { ViewState["PermissionString"] = value; }
        }

        protected String ProcessID//流程id
        {
            get
            {
                if (ViewState["processID"] == null)
                {
                    return String.Empty;
                }

                return ViewState["processID"].ToString();
            }
            set { ViewState["processID"] = value; }
        }

        protected String PositionID//岗位id
        {
            get
            {
                if (ViewState["positionID"] == null)
                {
                    return String.Empty;
                }

                return ViewState["positionID"].ToString();
            }
            set { ViewState["positionID"] = value; }
        }
        /// <summary>
        /// 范围参数
        /// </summary> 
        protected String RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return String.Empty;
                }

                return ViewState["RangesCode"].ToString();
            }
            set { ViewState["RangesCode"] = value; }
        }


        protected String Subject
        {
            get
            {
                if (ViewState["Subject"] == null)
                {
                    return String.Empty;
                }

                // Encoded the same way as SheetNo, so callers get script-ready text rather than
                // the raw query value.
                return HttpUtility.JavaScriptStringEncode(ViewState["Subject"].ToString().Trim());
            }
            set { ViewState["Subject"] = value; }
        }
        /// <summary>
        /// 控制单据或者行的审批按钮是否启用
        /// 1-启用 0-禁用
        /// </summary>
        protected Int32 Approved
        {
            get
            {
                if (ViewState["Approved"] == null)
                {
                    return 0;
                }
                return (Int32)ViewState["Approved"];
            }
            set { ViewState["Approved"] = value; }
        }
        #endregion
        #region "自定义方法"
        /// <summary>
        /// 初始化变量
        /// </summary>
        private void Init_Variant()
        {
            emid = this.EmployeeID;
            enableMuilt = false;  // 屏蔽多行操作
            // Request.Params searches the query string, form, cookies and server variables
            // together and returns null for a missing key.
            PermissionString = Request.Params["rankcode"];
            if (PermissionString == "")
            {
                PermissionString = "BE7CC328-5229-4468-9230-E7C4BBEC93D2";  // 默认选中添加
            }

            source = Request.Params["Source"];

            BillID = Request.Params["BillId"];

            ServiceType = Request.Params["serviceType"];

            Subject = Request.Params["Subject"];

            if (Request["viewbill"] != null)
            {
                // Encoded so the flag can be written into page script; GetSpreadDataSource
                // compares the raw request value instead.
                viewBill = HttpUtility.JavaScriptStringEncode(Request["viewbill"]);
            }

            if (Request.Params["Approved"] != null)
            {
                // Any non-empty value first gives 1, and exactly "0" or "1" then overrides it; for
                // example "yes" gives 1, "0" gives 0 and "" gives 0.
                Approved = Request.Params["Approved"] != null && Request.Params["Approved"] != "" ? 1 : 0;  // 控制单据或者行的审批按钮是否启用 1-启用 0-禁用
                if (Request.Params["Approved"].ToString() == "0" || Request.Params["Approved"].ToString() == "1")
                {
                    Approved = Convert.ToInt32(Request.Params["Approved"].ToString());
                }
            }

            if (Request.Params["ProcessID"] != "")  // 流程异常传入的值
            {
                ProcessID = Request.Params["ProcessID"];  // 当前流程的流程ID
                PositionID = Request.Params["PositionID"];  // 当前流程对应的职位
            }

            if (PermissionString != "")
            {
                ATSSubjectInfo atssubject = new ATSSubjectInfo();
                // Each Guid constructor throws if EmployeeID or PermissionString is not in Guid
                // format.
                addRangesCode = WebUtils.GetUserRangesCodeExitDefault(new Guid(EmployeeID), new Guid(PermissionString));//从加签范围里面取(附加)
                allRangesCode = WebUtils.GetPermissionCodeString(new Guid(PermissionString));     //取的当前模块授权的用户权限范围（角色）
                defaultRangesCode = atssubject.GetUserRangesCode(UserID);//取的baseinfo里那个默认组织的编码
                if (allRangesCode != null && allRangesCode.Length > 0)//包含分发的编码，  注意要用（,）寓意为   或
                {
                    // Adds the default organisation code only when none of the role codes is
                    // already a substring of it; for example, default "01" with role codes "02,03"
                    // becomes "01,02,03".
                    if (!string.IsNullOrEmpty(defaultRangesCode) && !isExistDefaultRange(defaultRangesCode, allRangesCode))//以防万一分发的 编码中不包含“组织的全称”的编码
                    {
                        allRangesCode = defaultRangesCode + ',' + allRangesCode;
                    }
                }
                else                    //不包含分发的编码，则用默认的组织的（全称）编码
                {
                    allRangesCode = defaultRangesCode;
                }

                // Saved in ViewState so later requests can use the combined range without building
                // it again.
                RangesCode = allRangesCode;//在变量中付拥allrangecode == 默认权限 + 角色权限，是为了以后要用的时候 在取DataTable 这样不用在多取一次String了


                if (addRangesCode != null && addRangesCode.Length > 0)          //考虑加签
                {
                    // When an extra range code already appears in the default range, the filter is
                    // cleared. Otherwise the filter lets through either the user's own employee
                    // row or any unit under the extra ranges.
                    if (!isExistDefaultRange(defaultRangesCode, addRangesCode))//如果包含 则说明加签是本人分管的职员不用改变（改变是为了解决 本身分管之外的职员自己加签自己 看不到自己的问题）
                    {
                        addRangesCode = FormatedAddRangetoString(addRangesCode);
                        // Single quotes in EmployeeID are doubled so the value stays inside the
                        // quoted literal of the filter text.
                        f7Parmas = "@@atsflow@@|( HM_Employees.em_id='" + EmployeeID.Replace("'", "''") + "' or (" + addRangesCode + "))";
                    }
                    else
                    {
                        f7Parmas = "";
                    }
                }
                else
                {
                    // Without extra ranges, the filter limits the picker to the current employee's
                    // own row.
                    f7Parmas = "@@atsflow@@| HM_Employees.em_id='" + EmployeeID.Replace("'", "''") + "'";
                }



                /*查询系统参数“异常控制点参数：控制范围确定人参数”值，为1启用，否这禁用*/
                DataTable paramTable = BaseInfo.GetSystemParamValue("HRMS", "AtsFlowParamControlRangeCode");
                if (paramTable != null && paramTable.Rows.Count > 0)
                {
                    // Only the first row's FValue is read, and "1" turns multi-select off while
                    // any other value turns it on.
                    if (paramTable.Rows[0]["FValue"].ToString() == "1")
                    {
                        enableMuilt = false;
                    }
                    else
                    {
                        enableMuilt = true;
                    }
                }
            }

            if (Request["MsgStatus"] != null)
            {
                MsgStatus = HttpUtility.JavaScriptStringEncode(Request["MsgStatus"].ToString());
            }

            if (Request["msgid"] != null && Request["msgid"].ToString() != "")
            {
                // msgid must be Guid-formatted here; a message that is not yet dealt with forces
                // MsgStatus to "0", overriding any MsgStatus passed in.
                Message message = new Message(new Guid(Request["msgid"]));
                if (message != null && message.IsDeal == false)
                {
                    MsgStatus = "0";
                }

                msgid = Request["msgid"].ToString();
            }
            if (Request["wfflag"] != null)
            {
                WfFlg = HttpUtility.JavaScriptStringEncode(Request["wfflag"].ToString());
            }
            if (Request["IsDeal"] != null)
            {
                isdeal = Request["IsDeal"].ToString();
            }
            if (Request["BizObjId"] != null && Request["BizObjId"].ToString() != "")
            {
                BizObjId = Request["BizObjId"].ToString();
            }
            if (Request["assignmentId"] != null && Request["assignmentId"].ToString() != "")
            {
                assignmentId = Request["assignmentId"].ToString();
            }

            return;

        }
        /// <summary>
        /// Returns true as soon as any comma-separated item of allRange occurs anywhere inside
        /// defRange, so this is a substring test, not a prefix or exact match. For example,
        /// defRange "01.02" with allRange "03,01" returns true because "01" occurs in it. An empty
        /// or null allRange gives false.
        /// </summary>
        private bool isExistDefaultRange(string defRange, string allRange)//判断 加签范围的字符串
        {
            bool result = false;
            if (allRange != null && allRange.Length > 0)
            {
                // Splitting on ',' treats the comma-joined codes as alternatives.
                string[] rangeItems = allRange.Split(',');

                for (int i = 0; i < rangeItems.Length; i++)
                {
                    if (defRange.IndexOf(rangeItems[i]) != -1)
                    {
                        return true;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Turns comma-separated unit codes into LIKE prefix tests on ORG_Unit.code joined by OR.
        /// For example, "01,02" becomes "ORG_Unit.code like '01%'OR ORG_Unit.code like '02%'". An
        /// empty or null input gives an empty string.
        /// </summary>
        private string FormatedAddRangetoString(string addRangeCode)
        {
            string formatedrangestring = "";
            if (addRangeCode != null && addRangeCode.Length > 0)
            {
                string[] strRangeArray = addRangeCode.Split(',');//分割加签范围的字符串  为了加参数限制条件用

                // The first code is written without OR so that the loop below, starting at index
                // 1, only appends joined terms.
                formatedrangestring += "ORG_Unit.code like '" + strRangeArray[0].Replace("'", "''") + "%'";//初始化加签范围

                for (int i = 1; i < strRangeArray.Length; i++)
                {
                    formatedrangestring += "OR ORG_Unit.code like '" + strRangeArray[i].Replace("'", "''") + "%'";
                }
            }

            return formatedrangestring;
        }
        private void InitSpreadData(string Flag)
        {
            #region 设定KDSpread1
            // Grid layout is set before the data source is assigned, on both the new and modify
            // paths.
            this.KDSpread1.RowHeight = 18;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.IsShowSecond = false;  // 显示第二标头
            this.KDSpread1.ShowSerialColumn = true;  // 显示序列号
            this.KDSpread1.AllowSort = true;  // 排序
            this.KDSpread1.ShowColHeaders = true;  // 列名称
            this.KDSpread1.AllowRowMove = true;
            this.KDSpread1.CtrlID = "KDSpread1"; // 就是控件自己的ID是冲定义，引用控件是确定的

            // ServiceType "1" lays out leave columns and "2" lays out trip columns. Any other
            // value leaves the grid without column definitions, but a data source is still bound
            // below.
            switch (ServiceType)
            {
                case "1":  //请假
                    {
                        // HeaderText, FieldText, CellTypes and ColsWidth are pipe-separated lists
                        // with one entry per column in the same order, so a column must be added
                        // or removed in all four together.
                        this.KDSpread1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("选中|HolidayID|BillID|职员ID|职员代码|姓名|类型IID|假期类型(*)|日期(*)|开始时间(*)|跨天标志(*)|结束时间(*)|跨天标志(*)|半天假|半天假2|上班时段|跨天标志1|跨天标志2|日期2|开始时间2|结束时间2|原因ID|请假原因|请假长度|时间单位|合计请假天数|是否同意|备注|审批人|职位|班组|组织单位全称|IsLegal|IsRest|状态", "009019051977");  // 是否同意|备注|审批人|职位|班组
                        this.KDSpread1.FieldText = "FCheckBox|IDs|BillID|EmpID|EmpCode|EmpName|HolidayTypeID|HolidayType|FLeaveDate|StartTime|startflag|EndTime|endflag|FIsHarfDay|FIsHarfDay2|FSplit|startflag2|endflag2|FLeaveDate2|StartTime2|EndTime2|FReasonID|FReason|FLength|FUnit|FTotalLength|FIsAgree|FRemark|SPUser|FJob|FShiftGroup|FullUnit|IsLegal|IsRest|Status";
                        this.KDSpread1.CellTypes = "FCheckBox=CheckBox|IDs =Int|BillID|EmpID|EmpCode|EmpName|HolidayTypeID|HolidayType|FLeaveDate=Date|StartTime=Time|startflag=ComboBox|EndTime=Time|endflag=ComboBox|FIsHarfDay=CheckBox|FIsHarfDay2=CheckBox|FSplit=ComboBox|startflag2=ComboBox|endflag2=ComboBox|FLeaveDate2=Date|StartTime2=Time|EndTime2=Time|FReasonID|FReason|FLength=Float|FUnit=ComboBox|FTotalLength=Float|FIsAgree=CheckBox|FRemark=Edit|SPUser|FJob|FShiftGroup|FullUnit|IsLegal=CheckBox|IsRest=CheckBox|Status";
                        this.KDSpread1.ColsWidth = "5|0|0|0|9|8|0|10|10|9|9|9|9|9|0|9|0|0|0|0|0|0|9|15|10|10|10|10|8|10|8|35|0|0|0";
                        // Each entry pairs a field with its combo XML as "field=xml" and is
                        // separated by '^'; all four flag columns share the same GetComBoxDateFlag
                        // list.
                        this.KDSpread1.ComboBoxDataSource_Str = "FUnit=" + this.GetComBoxDataByXml() + "^startflag=" + GetComBoxDateFlag() + "^endflag=" + GetComBoxDateFlag() + "^startflag2=" + GetComBoxDateFlag() + "^endflag2=" + GetComBoxDateFlag() + "^FSplit=" + GetStartSectByXml();
                    }
                    break;
                case "2":  //出差
                    {
                        this.KDSpread1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("选中|TripID|BillID|职员ID|职员代码|姓名|日期(*)|开始时间(*)|跨天标志(*)|结束时间(*)|跨天标志(*)|半天假|上班时段|跨天标志1|跨天标志2|日期2|时间1|时间2|原因ID|出差原因|出差时长|时间单位|合计出差天数|出发地点|目的地点|是否同意|备注|审批人|职位|班组|组织单位全称|状态", "009019051937");
                        this.KDSpread1.FieldText = "FCheckBox|IDs|BillID|EmpID|EmpCode|EmpName|FTripDate|StartTime|startflag|EndTime|endflag|FIsHarfDay|FSplit|startflag2|endflag2|FTripDate2|StartTime2|EndTime2|FReasonID|FReason|FLength|FUnit|FTotalLength|StartAddress|EndAddress|FIsAgree|FRemark|SPUser|FJob|FShiftGroup|FullUnit|Status";
                        this.KDSpread1.CellTypes = "FCheckBox=CheckBox|IDs=Int|BillID|EmpID|EmpCode|EmpName|FTripDate=Date|StartTime=Time|startflag=ComboBox|EndTime=Time|endflag=ComboBox|FIsHarfDay=CheckBox|FSplit=ComboBox|startflag2=ComboBox|endflag2=ComboBox|FTripDate2=Date|StartTime2=Time|EndTime2=Time|FReasonID|FReason|FLength=Float|FUnit=ComboBox|FTotalLength=Float|StartAddress|EndAddress|FIsAgree=CheckBox|FRemark|SPUser|FJob|FShiftGroup|FullUnit|Status";
                        this.KDSpread1.ColsWidth = "5|0|0|0|9|8|10|10|10|10|9|0|0|0|0|0|0|0|0|15|10|9|10|10|10|9|10|10|9|8|35|0";
                        this.KDSpread1.ComboBoxDataSource_Str = "FUnit=" + this.GetComBoxDataByXml() + "^startflag=" + GetComBoxDateFlag() + "^endflag=" + GetComBoxDateFlag() + "^startflag2=" + GetComBoxDateFlag() + "^endflag2=" + GetComBoxDateFlag() + "^FSplit=" + GetStartSectByXml();
                    }
                    break;
                default:
                    break;
            }

            #endregion
            if (Flag == "NEW")
            {
                // A new bill starts with an empty table, so no database read happens for it.
                this.KDSpread1.DataSource = new DataTable();

            }
            else
            {
                
                this.KDSpread1.DataSource = GetSpreadDataSource();

            }
        }

        /// <summary>
        /// 为列表绑定数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetSpreadDataSource()
        {
            DataTable dt = new DataTable();
            ATSSubjectInfo atssubject = new ATSSubjectInfo();
            // msgid comes from Init_Variant, so this branch works only when Init_Variant has run
            // in the same request.
            if (string.IsNullOrEmpty(msgid))
            {
                if (Request["Mode"] == "read" && Request["viewbill"] == "1")
                {
                    // Read-only viewing with viewbill=1 loads by BizObjId instead of BillID, so
                    // BizObjId must hold a Guid string in that mode.
                    dt = atssubject.GetBillEmployeeInfo(new Guid(BizObjId), ServiceType, 0, false);
                }
                else
                {
                    dt = atssubject.GetBillEmployeeInfo(new Guid(BillID), ServiceType, 0);
                }

            }
            else
            {
                // With a message id, only the rows of that single task are loaded; isdeal "1" is
                // passed as true.
                dt = atssubject.GetBillEmployeeInfoInOneTask(new Guid(msgid), new Guid(BillID), ServiceType, 0, isdeal == "1");
            }
            return dt;
        }

        /// <summary>
        /// 得到时间单位的枚举值
        /// </summary>
        /// <returns></returns>
        private string GetComBoxDataByXml()
        {
            DataTable dt = new DataTable();
            ATSSubjectInfo atssubject = new ATSSubjectInfo();
            dt = atssubject.GetDateUnit(new Guid("6406163C-B64B-4C7C-A53D-1D988C08CA84"));//得到在程序定义的  一个自定义表 某一条记录的ID
            // FName becomes the shown text and FID the stored value of each option.
            string xmlstr = KDSpread.GetXMLByComboxData(dt, "FName", "FID");
            return xmlstr; 
        }
        /// <summary>
        /// 得到时间单位字符串
        /// </summary>
        /// <returns></returns>
        internal static string GetComBoxDateFlag()//得到单位
        {
            DataTable dt = new DataTable();
            ATSSubjectInfo atssubject = new ATSSubjectInfo();
            dt = atssubject.GetDateUnit(new Guid("744F2B60-E71E-4CB9-AAFC-35FB7BBFDAC8"));//得到在程序定义的  一个自定义表 某一条记录的ID
            string xmlstr = KDSpread.GetXMLByComboxData(dt, "FName", "FEnum");
            return xmlstr;
        }

        /// <summary>
        /// 上班时段
        /// </summary>
        /// <returns></returns>
        private string GetStartSectByXml()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("FName");
            dt.Columns.Add("FID");
            // Builds five options, 1 to 5, each using the same number for the shown text and the
            // stored value.
            for (int i = 1; i <= 5; i++)
            {
                dt.Rows.Add(i, i);
            }
            string j = KDSpread.GetXMLByComboxData(dt, "FName", "FID");
            return j;
        }
        #endregion
    }
}
