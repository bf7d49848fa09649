/*
 * Serves leave details (serviceType "1") and business-trip details (serviceType "2") for an
 * attendance bill, working in two request modes. Unless Mothed is "Open" or Status is "2", the
 * first request is a data call. Its body is a base64 packet of rows that GetDetailData turns into
 * per-employee date arrays. ATSSubjectInfo expands those arrays into a detail table, which is
 * parked in Session["DateTable"], and the reply is the text "ok". An open request runs InitData
 * instead: it lays out the KDSpread columns for the service type and full-day flag, then binds
 * either details loaded from the database (Status "2" or "3") or the table left in the session by
 * the earlier data call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using HRMSUIV92.Controls;
using HRResource = Kingdee.ERP.HRMS.Common.HRResource;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;

using Kingdee.HR.Base;
using KDWebPacket;
using System.IO;

namespace HSWebUI.ATSManage
{
    public class WfATSDetailbyType : KDBasePage
    {

        #region Web 窗体设计器生成的代码

        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Label lblDetailDsc;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        /// <summary>
        /// The value is kept in ViewState so it survives postbacks; it is empty until Page_Load
        /// copies serviceType from the request on the first load. InitData compares it with "1" and
        /// "2".
        /// </summary>
        protected string ServiceType
        {
            get
            {
                if (this.ViewState["ServiceType"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["ServiceType"].ToString();
            }
            set { this.ViewState["ServiceType"] = value; }
        }
        //是否全天班次
        protected string IsFullDay
        {
            // Read straight from the request on every access. Only the value "1" selects the
            // full-day column layouts; anything else, including absence, selects the cross-day
            // layouts.
            get
            {
                if (Request["IsFullDay"] == null)
                {
                    return string.Empty;
                }
                return Request["IsFullDay"].ToString();
            }
        }
        //单据状态
        protected string Status
        {
            get
            {
                if (Request["Status"] == null)
                {
                    return string.Empty;
                }
                return Request["Status"].ToString();
            }
        }
        //查看
        protected string ViewBill
        {
            get
            {
                if (Request["viewBill"] == null)
                {
                    return string.Empty;
                }
                return Request["viewBill"].ToString();
            }
        }
        //单据ID
        protected string FBillID
        {
            get
            {
                if (Request["FBillID"] == null)
                {
                    return string.Empty;
                }
                return Request["FBillID"].ToString();
            }
        }

        /// <summary>
        /// ServiceType is captured before the mode test because InitData depends on it.
        /// GetDetailData reads its own copy from Request["ServiceType"].
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfATSDetailbyType));

            if (!IsPostBack)
            {
                ServiceType = Request.Params["serviceType"];
                string result = "";
                //非打开时，后台自动取明细数据并返回结果
                if (Request["Mothed"] != "Open" && Request["Status"] != "2")
                {
                    result = GetDetailData();
                    Response.Clear();
                    Response.Write(result);
                    // Response.End stops page processing at this point, so InitData below runs
                    // only on requests that skip the branch.
                    Response.End();
                }
                InitData();                
            }
        }

        /// <summary>
        /// 初始化页面数据
        /// </summary>
        private void InitData()
        {
            // These grid settings are common to both service types. The per-layout column
            // definitions follow.
            KDSpread1.ExtentX = 10;
            KDSpread1.ExtentY = 65;
            KDSpread1.RowHeight = 18;
            KDSpread1.Width = "98%";
            KDSpread1.Height = "100%";
            KDSpread1.IsShowSecond = false;
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;

            KDSpread1.CtrlID = "KDSpread1";
            // A ServiceType other than "1" or "2" leaves the column definitions and banner unset,
            // but the description text and data binding below still run.
            if (ServiceType == "1")
            {
                //判断请假的类型
                if (IsFullDay == "1")
                {
                    //是全天班
                    KDSpread1.HeaderText =
                        HRResource.GetResource("HolidayID|FID|职员代码|姓名|请假日期(*)|开始时间(*)|结束时间(*)|请假原因|请假长度|时间单位|是否冲销|冲销时长|备注|审批人", "009019033357");
                    // In each of the four layouts, HeaderText, FieldText, CellTypes and ColsWidth
                    // list the same number of pipe-separated entries in the same order: 14, 16, 16
                    // and 18. Adding or removing a column means editing all four strings together.
                    // The two id columns get width 0.
                    KDSpread1.FieldText =
                        "FHolidayID|FID|EmpCode|EmpName|FLeaveDate|StartTime|EndTime|FReason|FLength|FUnit|FIsBalance|FBalanceLength|FRemark|SPUser";
                    KDSpread1.CellTypes =
                        "FHolidayID =Int|FID =Int|EmpCode|EmpName|FLeaveDate|StartTime|EndTime|FReason|FLength=Float|FUnit=ComboBox|FIsBalance|FBalanceLength|FRemark|SPUser";
                    KDSpread1.ColsWidth = "0|0|9|8|10|10|15|10|9|10|9|10|15|10";
                    // ComboBoxDataSource_Str pairs a field name with its combo XML as "field=xml".
                    // Several pairs are joined with '^', as the cross-day layouts show.
                    KDSpread1.ComboBoxDataSource_Str =
                        "FUnit=" + GetComBoxDataByXml();
                }
                else
                {
                    //跨天班
                    KDSpread1.HeaderText =
                        HRResource.GetResource("HolidayID|FID|职员代码|姓名|请假日期(*)|开始时间(*)|跨天标志(*)|结束时间(*)|跨天标志(*)|请假原因|请假时长|时间单位|是否冲销|冲销时长|备注|审批人", "009019033358");
                    KDSpread1.FieldText =
                        "FHolidayID|FID|EmpCode|EmpName|FLeaveDate|StartTime|startflag|EndTime|endflag|FReason|FLength|FUnit|FIsBalance|FBalanceLength|FRemark|SPUser";
                    KDSpread1.CellTypes =
                        "FHolidayID =Int|FID =Int|EmpCode|EmpName|FLeaveDate|StartTime|startflag=ComboBox|EndTime|endflag=ComboBox|FReason|FLength=Float|FUnit=ComboBox|FIsBalance|FBalanceLength|FRemark|SPUser";
                    KDSpread1.ColsWidth = "0|0|9|8|10|10|15|10|9|9|9|10|9|10|12|10";
                    // The cross-day layouts add startflag and endflag combo columns. Both are
                    // filled from the same flag list as FUnit's separate unit list, so the list is
                    // queried once per column.
                    KDSpread1.ComboBoxDataSource_Str =
                        "FUnit=" + GetComBoxDataByXml() +
                        "^startflag=" + GetComBoxDateFlag() +
                        "^endflag=" + GetComBoxDateFlag();
                }

                MyBanner1.text = HRResource.GetResource("考勤职员假期明细信息","009019033352");// "考勤职员假期明细信息";
            }
            else if (ServiceType == "2")
            {
                //判断请假的类型
                if (IsFullDay == "1")
                {
                    //是全天班
                    KDSpread1.HeaderText =
                        HRResource.GetResource("TripID|FID|职员代码|姓名|出差日期(*)|开始时间(*)|结束时间(*)|出差原因|出差时长|时间单位|出发地点|目的地点|是否冲销|冲销时长|备注|审批人", "009019033359");
                    KDSpread1.FieldText =
                        "FTripID|FID|EmpCode|EmpName|FTripDate|StartTime|EndTime|FReason|FLength|FUnit|StartAddress|EndAddress|FIsBalance|FBalanceLength|FRemark|SPUser";
                    KDSpread1.CellTypes =
                        "FTripID =Int|FID =Int|EmpCode|EmpName|FTripDate|StartTime|EndTime|FReason|FLength=Float|FUnit=ComboBox|StartAddress|EndAddress|FIsBalance|FBalanceLength|FRemark|SPUser";
                    KDSpread1.ColsWidth = "0|0|9|8|10|10|15|15|9|10|9|9|9|10|15|10";
                    KDSpread1.ComboBoxDataSource_Str =
                        "FUnit=" + GetComBoxDataByXml();
                }
                else
                {
                    //跨天班
                    KDSpread1.HeaderText =
                        HRResource.GetResource("TripID|FID|职员代码|姓名|出差日期(*)|开始时间(*)|跨天标志(*)|结束时间(*)|跨天标志(*)|出差原因|出差时长|时间单位|出发地点|目的地点|是否冲销|冲销时长|备注|审批人", "009019033360");
                    KDSpread1.FieldText =
                        "FTripID|FID|EmpCode|EmpName|FTripDate|StartTime|startflag|EndTime|endflag|FReason|FLength|FUnit|StartAddress|EndAddress|FIsBalance|FBalanceLength|FRemark|SPUser";
                    KDSpread1.CellTypes =
                        "FTripID =Int|FID =Int|EmpCode|EmpName|FTripDate|StartTime|startflag=ComboBox|EndTime|endflag=ComboBox|FReason|FLength=Float|FUnit=ComboBox|StartAddress|EndAddress|FIsBalance|FBalanceLength|FRemark|SPUser";
                    KDSpread1.ColsWidth = "0|0|9|8|10|10|10|10|9|9|9|10|9|9|9|10|12|10";
                    KDSpread1.ComboBoxDataSource_Str =
                        "FUnit=" + GetComBoxDataByXml() +
                        "^startflag=" + GetComBoxDateFlag() +
                        "^endflag=" + GetComBoxDateFlag();
                }

                MyBanner1.text = HRResource.GetResource("考勤职员出差明细信息", "009019033353"); //"考勤职员出差明细信息";
            }

            this.lblDetailDsc.Text =
                HRResource.GetResource("说明：每次拆分明细将根据开始、结束时间更新明细时长，请注意保存您对明细时长的修改。", "009019033361");
            //取出数据绑定给控件
            if (Request["Status"] == "2" || Request["Status"] == "3")
            {
                Guid FBillID = new Guid(Request["FBillID"]);
                string SelEmpID = Request["SelEmpID"];
                string HolidayID = Request["HolidayID"];
                ATSSubjectInfo ATS = new ATSSubjectInfo();
                KDSpread1.DataSource = ATS.GetDetailInfoList(SelEmpID, HolidayID, FBillID, ServiceType);
            }
            else
            {
                if (Session["DateTable"] != null)
                {
                    KDSpread1.DataSource = (DataTable)Session["DateTable"];
                }
            }
        }

        #region get combox xml data

        /// <summary>
        /// Builds the time-unit combo list: GetDateUnit is called with a fixed Guid, and
        /// KDSpread.GetXMLByComboxData converts the rows into combo XML with FName as display text
        /// and FID as value.
        /// </summary>
        private string GetComBoxDataByXml()
        {
            DataTable dt = new DataTable();
            ATSSubjectInfo ATSSubject = new ATSSubjectInfo();
            //从数据库找出这个组合框的数据（时间单位）
            Guid Did = new Guid("6406163C-B64B-4C7C-A53D-1D988C08CA84");
            dt = ATSSubject.GetDateUnit(Did);//名称--编号
            //从数据表DataTable---->XML
            string strXml = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName", "FID");
            return strXml;

        }
        /// <summary>
        /// Works like GetComBoxDataByXml but uses a different fixed Guid and takes values from
        /// FEnum instead of FID, giving the start and end flag options.
        /// </summary>
        private string GetComBoxDateFlag()
        {
            DataTable dt = new DataTable();
            ATSSubjectInfo ATSSubject = new ATSSubjectInfo();
            //从数据库找出这个组合框的数据（跨天标志）
            Guid dId = new Guid("744F2B60-E71E-4CB9-AAFC-35FB7BBFDAC8");
            dt = ATSSubject.GetDateUnit(dId);//名称--编号
            //从数据表DataTable---->XML
            string strXml = Kingdee.Web.UI.WebControls.KDSpread.GetXMLByComboxData(dt, "FName", "FEnum");
            return strXml;

        }
        #endregion

        #region 取明细信息，并判断数据是否正确

        private string GetDetailData()
        {
            // The whole request body is read as text, with the encoding detected from a byte-order
            // mark when one is present. The text is expected to be base64 for PacketClass.
            StreamReader sr = new StreamReader(Request.InputStream, true);
            string from = sr.ReadToEnd();
            sr.Close();

            PacketClass packet = new PacketClass();
            // The packet must decode to a KFO.Dictionary whose entries are themselves
            // dictionaries, one per detail row; any other shape fails the casts.
            KFO.Dictionary node = (KFO.Dictionary)(packet.GetObjectFromBase64(from));
            ATSSubjectInfo ATSSubject = new ATSSubjectInfo();
            DataTable dt = new DataTable();
            CreateDataTable(9, dt);

            DateTime dtStartDate;
            DateTime dtEndDate;
            bool IsFullDay = false;//全天班
            string strEmpID;

            // Every array has one slot per packet row. Row i of the 1-based loop below writes slot
            // i-1, so all arrays stay aligned by position for the ATSSubjectInfo calls.
            string[] arrEmpID = new string[node.Count];
            DateTime[] arrStartDate = new DateTime[node.Count];
            DateTime[] arrEndDate = new DateTime[node.Count];
            DateTime[] arrdate = new DateTime[node.Count];
            DateTime[] arrDate1 = new DateTime[node.Count];
            DateTime[] arrDate2 = new DateTime[node.Count];
            // This local int hides the ServiceType property. A missing ServiceType request value
            // throws NullReferenceException at ToString, and a non-numeric one makes
            // Convert.ToInt32 throw.
            int ServiceType = Convert.ToInt32(Request["ServiceType"].ToString());

            // 取得请假职员ID串、开始时间和结束时间段
            for (int i = 1; i <= node.Count; i++)
            {
                // KFO.Dictionary entries are addressed by 1-based position: get_Name(i) gives the
                // key of entry i, and GetValue fetches its row dictionary.
                KFO.Dictionary dic = (KFO.Dictionary)(node.GetValue(node.get_Name(i), null));
                strEmpID = dic.GetValue("EmpID", "").ToString();
                string strEmpCode = dic.GetValue("EmpCode", "").ToString();
                string strEmpName = dic.GetValue("EmpName", "").ToString();
                string strStartFlag = dic.GetValue("startflag", "").ToString();
                string strEndFlag = dic.GetValue("endflag", "").ToString();

                //处理职员长途班次的情况，处理为相应的DateTime类型，此处判断开始时间和班次的关系
                if (dic.GetValue("StartDate", "").ToString() != "")
                {
                    DateTime Date = Convert.ToDateTime(dic.GetValue("StartDate", "").ToString());
                    dtStartDate = Date.Date;
                    DateTime sDateTime = DateTime.Parse(dtStartDate.ToString("yyyy-MM-dd") + " " + dic.GetValue("StartTime", "").ToString());
                    arrStartDate[i - 1] = dtStartDate;
                }
                //取时间结束时间
                if (dic.GetValue("EndDate", "").ToString() != "")
                {
                    DateTime Date = Convert.ToDateTime(dic.GetValue("EndDate", "").ToString());
                    dtEndDate = Date.Date;
                    DateTime eDateTime = DateTime.Parse(dtEndDate.ToString("yyyy-MM-dd") + " " + dic.GetValue("EndTime", "").ToString());
                    arrEndDate[i - 1] = dtEndDate;
                }
                bool isRest = dic.GetValue("isRest", "").ToString() == "1" ? true : false;
                bool isLegal = dic.GetValue("isLegal", "").ToString() == "1" ? true : false;
                bool isHNight = dic.GetValue("FIsHarfDay", "").ToString() == "1" ? true : false;
                // The flag is overwritten on every row, so the value from the last row decides
                // which ATSSubjectInfo method runs after the loop. For an empty packet it stays
                // false.
                IsFullDay = dic.GetValue("FIsFullDay", "").ToString() == "1" ? true : false;
                arrEmpID[i - 1] = strEmpID;

                //当是跨天班时
                if (!IsFullDay)
                {
                    // 请假日期请假日期（需根据跨天标志加一天或减一天）
                    if (ServiceType == 1)
                        arrdate[i - 1] = Convert.ToDateTime(dic.GetValue("FLeaveDate", "").ToString()).Date;
                    else
                        arrdate[i - 1] = Convert.ToDateTime(dic.GetValue("FTripDate", "").ToString()).Date;
                    // The flag moves the start day relative to the base date. For example, base
                    // day D with StartTime "22:00" and flag "-1" gives D-1 22:00; flag "1" gives
                    // D+1 22:00; any other flag, including empty, gives D 22:00.
                    switch (strStartFlag)
                    {
                        case "-1":
                            arrDate1[i - 1] = DateTime.Parse(arrdate[i - 1].AddDays(-1).ToString("yyyy-MM-dd") + " " + dic.GetValue("StartTime", "").ToString());
                            break;
                        case "1":
                            arrDate1[i - 1] = DateTime.Parse(arrdate[i - 1].AddDays(1).ToString("yyyy-MM-dd") + " " + dic.GetValue("StartTime", "").ToString());
                            break;
                        default:
                            arrDate1[i - 1] = DateTime.Parse((arrdate[i - 1]).Date.ToString("yyyy-MM-dd") + " " + dic.GetValue("StartTime", "").ToString());
                            break;
                    }

                    // The end time follows the same rule. With base day D, EndTime "06:00" and an
                    // empty flag, the end is D 06:00, so a night shift running from D-1 22:00 to D
                    // 06:00 is expressed by giving the start the -1 flag.
                    switch (strEndFlag)
                    {
                        case "-1":
                            arrDate2[i - 1] = DateTime.Parse(arrdate[i - 1].AddDays(-1).ToString("yyyy-MM-dd") + " " + dic.GetValue("EndTime", "").ToString());
                            break;
                        case "1":
                            arrDate2[i - 1] = DateTime.Parse(arrdate[i - 1].AddDays(1).ToString("yyyy-MM-dd") + " " + dic.GetValue("EndTime", "").ToString());
                            break;
                        default:
                            arrDate2[i - 1] = DateTime.Parse((arrdate[i - 1]).Date.ToString("yyyy-MM-dd") + " " + dic.GetValue("EndTime", "").ToString());
                            break;
                    }
                }

            }
            // FBillID must be a valid Guid here, otherwise the constructor throws before any
            // detail is produced.
            Guid BillID = new Guid(Request["FBillID"]);
            DataTable tempTable = null;
            // Full-day details use only the start and end date arrays. Cross-day details use the
            // base dates plus the combined start and end date-times.
            if (IsFullDay)
            {
                tempTable = ATSSubject.GetAllDayDetail(arrEmpID, BillID, arrStartDate, arrEndDate, ServiceType.ToString(), IsFullDay);
            }
            else
            {
                tempTable = ATSSubject.GetSegDetail(arrEmpID, BillID, arrdate, arrDate1, arrDate2, ServiceType.ToString(), IsFullDay);
            }
            //结果放到session里，用于本次绑定
            Session["DateTable"] = tempTable;
            dt = null;
            return "ok";
        }

        /// <summary>
        /// 合并数据行
        /// </summary>
        /// <param name="dtSource"></param>
        /// <param name="dtMerge"></param>
        private void MergeData(ref DataTable dtSource, DataTable dtMerge, string EmpCode, string EmpName)
        {
            for (int j = 0; j < dtMerge.Rows.Count; j++)
            {
                DataRow dr = dtSource.NewRow();
                for (int i = 0; i < dtMerge.Columns.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            dr[i] = EmpCode;
                            break;
                        case 1:
                            dr[i] = EmpName;
                            break;
                        case 2://请假日期
                            dr[i] = DateTime.Parse(dtMerge.Rows[j][i].ToString()).ToString("yyyy-MM-dd");
                            break;
                        case 3:
                        case 4:
                            dr[i] = DateTime.Parse(dtMerge.Rows[j][i].ToString()).ToString("HH:mm");
                            break;
                        default:
                            dr[i] = dtMerge.Rows[j][i];
                            break;

                    }
                    // This check runs after the switch, so FLength and FBalanceLength columns
                    // always end up as two-decimal text. For example, 1.5 becomes "1.50", even if
                    // such a column sits at position 0 to 4.
                    if (dtMerge.Columns[i].Caption == "FLength" || dtMerge.Columns[i].Caption == "FBalanceLength")
                    {
                        dr[i] = Convert.ToDouble(dtMerge.Rows[j][i]).ToString("0.00");
                    }
                }
                dtSource.Rows.Add(dr);
            }
            // AcceptChanges marks the added rows as Unchanged, so they no longer count as pending
            // additions.
            dtSource.AcceptChanges();
        }

        /// <summary>
        /// 四色五入算
        /// </summary>
        /// <param name="value"></param>
        /// <param name="digit"></param>
        /// <returns></returns>
        private double Round(double value, int digit)
        {
            // Adds 0.5 at the scaled position and floors, so halves round toward positive
            // infinity. For example, value 1.25 with digit 1 gives 12.5 + 0.5 = 13, then 1.3. For
            // -1.25, -12.5 + 0.5 = -12 gives -1.2.
            double vt = Math.Pow(10, digit);
            double vx = value * vt;
            vx += 0.5;
            return Math.Floor(vx) / vt;
        }

        /// <summary>
        /// 创建表
        /// </summary>
        /// <param name="columnNum"></param>
        /// <param name="dt"></param>
        private void CreateDataTable(int ColNum, DataTable dt)
        {
            //表结构一样，则不再创建
            if (dt.Columns.Count == 0)
            {
                for (int i = 0; i < ColNum; i++)
                {
                    // Columns are named ColNmae0 up to ColNmae(ColNum-1). Columns 6 and 7 are
                    // Boolean and the rest use the default string type, so ColNum must exceed 7
                    // for both Boolean columns to exist.
                    string Ncoln = "ColNmae" + i.ToString();
                    //数据类型---Boolean类型
                    if (i == 6 || i == 7)
                    {
                        dt.Columns.Add(Ncoln, System.Type.GetType("System.Boolean"));
                    }
                    else
                    {
                        dt.Columns.Add(Ncoln);
                    }
                }
            }
        }

        #endregion
        #endregion
    }
}
