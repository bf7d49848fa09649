/*
 * Serves the detail rows for leave (service type 1) and business trips (service type 2). A first
 * request that is neither an open request nor status 2 is a data post. GetDetailData reads a
 * base64 packet from the request body, splits each entry's date range into per-day rows, caches
 * the merged table in Session["DateTable"] and answers the plain text "ok". An open request, or
 * one with status 2, renders either that cached table or the details loaded for one bill into the
 * print grid. The data post must therefore come before the open request in the same session.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Runtime.InteropServices;

//人力项目组件
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HR;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI.WorkflowMonitoring.UserControls;

//工作流项目组件
using Kingdee.ERP.HRMS.Base.Workflow;
using Microsoft.Web.UI.WebControls;
namespace HSWebUI.ATSManage
{
    /// <summary>
    /// WfATSDetail 的摘要说明。
    /// </summary>
    public class WfATSDetail : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected System.Web.UI.WebControls.Literal ltscript;

		#region 窗体事件----------------------------------------------------
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(WfATSDetail));
			string sRs = "";
			if (!IsPostBack)
			{
				// Any first request that is neither an open request nor status 2 never reaches
				// InitHRPrint. A service type other than 1 or 2 leaves sRs empty, so the reply
				// body is empty instead of "ok".
				if ((Request["Mothed"] != "Open")&&(Request["Status"] != "2")) //返回明细
				{
					switch (Request["ServiceType"])
					{
						case "1": 
							sRs = GetDetailData();
							break;
						case "2":
							sRs = GetDetailData();
							break;
					}
					Response.Clear();
					Response.Write(sRs);
					// Response.End stops the rest of the page, so the print grid is not built for
					// a data post.
					Response.End();		//清空缓存
				}
				InitHRPrint();
			}
		}
        #endregion

        #region 打印控件初始化
        /// <summary>
        /// Picks the data source, then builds the grid's pipe-separated header, field and width
        /// strings. Status 2 reloads the details of the bill in FBillID for the given employee and
        /// holiday. Otherwise the table cached in Session by GetDetailData or GetBatchDetailData is
        /// used, and an empty table is used when nothing is cached.
        /// </summary>
        private void InitHRPrint()
        {
            HRPrint printControl = myLedger;
            DataTable tb = new DataTable();
            String serviceType = Request["ServiceType"];
            if (Request["Status"] == "2")
            {
                // new Guid throws when FBillID is missing or is not a GUID.
                Guid srcBillId = new Guid(Request["FBillID"]);
                String selEmpId = Request["SelEmpID"];
                String holidayId = Request["HolidayID"];
                ATSSubjectInfo atssub = new ATSSubjectInfo();
                tb = atssub.GetDetailInfoList(selEmpId, holidayId, srcBillId, serviceType);
            }
            else
            {
                if (Session["DateTable"] != null)
                    tb = (DataTable)Session["DateTable"];
            }
            String headText = "";
            String fieldText = "";
            String tempText = "";
            // Headers and widths are fixed at nine columns of 90 each, matching the nine columns
            // CreateDataTable builds. Any other service type leaves the headers, widths and banner
            // text empty.
            switch (serviceType)
            {
                case "1":
                    headText = HRResource.GetResource("职员代码|姓名|请假日期|开始时间|结束时间|当日时长|是否整天|是否冲销|冲销长度|", "009019033350");
                    tempText = "90|90|90|90|90|90|90|90|90|";
                    MyBanner1.text = HRResource.GetResource("考勤职员假期明细信息", "009019033352");
                    break;
                case "2":
                    headText = HRResource.GetResource("职员代码|姓名|出差日期|开始时间|结束时间|当日时长|是否整天|是否冲销|冲销长度|", "009019033351");
                    tempText = "90|90|90|90|90|90|90|90|90|";
                    MyBanner1.text = HRResource.GetResource("考勤职员出差明细信息", "009019033353");
                    break;
            }       
            // Field names come from the actual table columns, so they line up with the fixed
            // headers only when the table has those nine columns in that order.
            for (int i = 0; i < tb.Columns.Count; i++)
            {
                fieldText += tb.Columns[i].ColumnName;
                fieldText += "|";
            }
            printControl.ShowOrder = true;
            printControl.ShowTitle = true;
            printControl.Tag = MyBanner1.text;
            printControl.HeaderText = headText;
            // Drops the trailing separator, so "A|B|" becomes "A|B"; an empty table yields an
            // empty string instead of calling Substring with a negative length.
            printControl.FieldText = fieldText.Length > 0 ? fieldText.Substring(0, fieldText.Length - 1) : fieldText;
            printControl.ItemWidthText = tempText;
            printControl.DataSource = tb;
            printControl.DataBind();
        }
        #endregion

        #region ** 批量申请生成考勤假期明细信息
        /// <summary>
        /// Decodes the posted packet the same way as GetDetailData, but passes each entry's raw
        /// fields as strings to ATSSubjectInfo.GetBatchDetailInfo instead of splitting the days
        /// here. The result replaces Session["DateTable"] for the later print request. The packet
        /// is a dictionary of per-entry dictionaries read by a 1-based index, and a missing key
        /// yields an empty string.
        /// </summary>
        public String GetBatchDetailData()
        {
            StreamReader sr = new StreamReader(Request.InputStream, true);//VB传值
            string strPostDataFromVB;
            strPostDataFromVB = sr.ReadToEnd();
            sr.Close();
            KDWebPacket.PacketClass pc = new KDWebPacket.PacketClass();
            KFO.IDictionary ido = (KFO.IDictionary)pc.GetObjectFromBase64(strPostDataFromVB);
            ATSSubjectInfo atssub = new ATSSubjectInfo();
            DataTable dtblCondition = new DataTable();
            // The column order set here fixes the positional indexes 0 to 6 written below.
            CreateCondTable(dtblCondition);
            int serviceType = Convert.ToInt32(Request["ServiceType"].ToString());
            for (int i = 1; i <= ido.Count; i++)
            {
                KFO.IDictionary dicHoliday;
                string strName = ido.get_Name(i);
                dicHoliday = (KFO.IDictionary)ido.GetValue(strName, null);
                DataRow drCondition = dtblCondition.NewRow();
                for (int j = 0; j < dtblCondition.Columns.Count; j++)
                {
                    drCondition[0] = dicHoliday.GetValue("EmpID", "").ToString();//职员ID
                    drCondition[1] = dicHoliday.GetValue("StartDate", "").ToString();//开始日期
                    drCondition[2] = dicHoliday.GetValue("EndDate", "").ToString();//结束日期
                    drCondition[3] = dicHoliday.GetValue("StartTime", "").ToString();//开始时间
                    drCondition[4] = dicHoliday.GetValue("EndTime", "").ToString();//结束时间
                    drCondition[5] = dicHoliday.GetValue("isRest", "").ToString();//是否冲销
                    drCondition[6] = dicHoliday.GetValue("isLegal", "").ToString();//是否立刻计算
                }
                dtblCondition.Rows.Add(drCondition);
            }
            dtblCondition.AcceptChanges();
            DataTable dtblDetail = atssub.GetBatchDetailInfo(dtblCondition);
            Session["DateTable"] = dtblDetail;
            return "ok";
        }
        //创建过滤datatable
        private void CreateCondTable(DataTable dt)
        {
            // Columns are added only to an empty table, so a second call on the same table adds
            // nothing.
            if (dt.Columns.Count == 0)
            {
                dt.Columns.Add("FEmpID");
                dt.Columns.Add("FStartDate");
                dt.Columns.Add("FEndDate");
                dt.Columns.Add("FStartTime");
                dt.Columns.Add("FEndTime");
                dt.Columns.Add("FIsRest");
                dt.Columns.Add("FIsLeagl");
            }
        }
        #endregion
        #region 生成考勤假期明细信息
        /// <summary>
        /// Splits each posted entry into per-day segments and appends them to one nine-column
        /// table. A single-day entry becomes one segment bounded by both times. A longer entry
        /// becomes three parts: the first day from the start time with DateTime.MaxValue as an open
        /// end, the whole days in between, and the last day from DateTime.MinValue up to the end
        /// time. Example: day 1 09:00 to day 3 12:00 gives day 1 from 09:00, day 2 alone as the
        /// middle range, and day 3 until 12:00.
        /// </summary>
        private String GetDetailData()
		{
			StreamReader _STR = new StreamReader( Request.InputStream, true );//VB传值
			string _OStr;
			_OStr = _STR.ReadToEnd();
			_STR.Close();
            KDWebPacket.PacketClass pc = new KDWebPacket.PacketClass();
            KFO.IDictionary ido = (KFO.IDictionary)pc.GetObjectFromBase64(_OStr);
            ATSSubjectInfo atssub = new ATSSubjectInfo();
            DataTable dtblDetail = new DataTable();
            CreateDataTable(9, dtblDetail);
            DataTable dtblFirst, dtblSect, dtblLast;
            DateTime dtFirstDay, dtLastDay, dtStart, dtEnd;
            bool IsRestore, IsLegal, FIsHarfDay;
            Guid gdEmpId;
            string strEmpCode, sEmpName;
            int serviceType = Convert.ToInt32(Request["ServiceType"].ToString());
            for (int i = 1; i <= ido.Count; i++)
            {
                KFO.IDictionary dicHoliday;
                string strName = ido.get_Name(i);
                dicHoliday = (KFO.IDictionary)ido.GetValue(strName, null);
                // A missing or malformed EmpID, date or time makes these conversions throw, which
                // aborts the whole post.
                gdEmpId = new Guid(dicHoliday.GetValue("EmpID", "").ToString());
                strEmpCode = dicHoliday.GetValue("EmpCode", "").ToString();
                sEmpName = dicHoliday.GetValue("EmpName", "").ToString();
                dtFirstDay = (Convert.ToDateTime(dicHoliday.GetValue("StartDate", "").ToString())).Date;
                dtLastDay = (Convert.ToDateTime(dicHoliday.GetValue("EndDate", "").ToString())).Date;
                // Times are placed on one fixed date, so only the time of day carries meaning.
                dtStart = DateTime.Parse("1900-01-10 " + dicHoliday.GetValue("StartTime", "").ToString());
                dtEnd = DateTime.Parse("1900-01-10 " + dicHoliday.GetValue("EndTime", "").ToString());
                IsRestore = (dicHoliday.GetValue("isRest", "").ToString() == "1") ? true : false;
                // A flag is true only for the exact string "1"; anything else, including an empty
                // value, is false.
                IsLegal = (dicHoliday.GetValue("isLegal", "").ToString() == "1") ? true : false;
                FIsHarfDay = (dicHoliday.GetValue("FIsHarfDay", "").ToString() == "1") ? true : false;
                if (dtFirstDay == dtLastDay)
                {
                    dtblFirst = atssub.SplitSectDetail(gdEmpId, dtFirstDay, dtStart, dtEnd, 1, serviceType, FIsHarfDay);
                    MergeData(ref dtblDetail, dtblFirst, strEmpCode, sEmpName);/*整合DetailInfo 到主datatable*/
                }
                else
                {
                    //首先分出首尾两段时间来
                    dtblFirst = atssub.SplitSectDetail(gdEmpId, dtFirstDay, dtStart, DateTime.MaxValue, 1, serviceType, FIsHarfDay);
                    MergeData(ref dtblDetail, dtblFirst, strEmpCode, sEmpName);/*整合DetailInfo 到主datatable*/
                    //分出中间的时段
                    dtblSect = atssub.SplitDetailInfo(gdEmpId, dtFirstDay.AddDays(1), dtLastDay.AddDays(-1), IsLegal, IsRestore, 1, serviceType);//第二天
                    MergeData(ref dtblDetail, dtblSect, strEmpCode, sEmpName);/*整合DetailInfo 到主datatable*/
                    //如果大于2时分出末尾的部分
                    if (dtFirstDay < dtLastDay)
                    {
                        dtblLast = atssub.SplitSectDetail(gdEmpId, dtLastDay, DateTime.MinValue, dtEnd, 1, serviceType, FIsHarfDay);
                        MergeData(ref dtblDetail, dtblLast, strEmpCode, sEmpName);/*整合DetailInfo 到主datatable*/
                    }
                }
            }
            // The table stays in session for the later print request; this request itself only
            // answers "ok".
            Session["DateTable"] = dtblDetail;
            dtblDetail = null;
            return "ok";
        }

		//将分解出的时段整合到主的datatable中
		private void MergeData(ref DataTable dtSource, DataTable dtMerge, string EmpCode, string EmpName)
		{
			// Copies each segment row by position into a new row of dtSource. Columns 0 and 1 are
			// overwritten with the employee code and name, column 2 becomes a yyyy-MM-dd date,
			// columns 3 and 4 become HH:mm times, and the rest are copied unchanged. dtMerge must
			// have no more columns than dtSource (nine), and its columns 6 and 7 must convert to
			// Boolean.
			for (int i = 0; i < dtMerge.Rows.Count; i++)
			{
				DataRow dr = dtSource.NewRow();
				for (int j = 0; j < dtMerge.Columns.Count;j++)
				{
					switch(j)
					{
						case 0:
							dr[j] = EmpCode;
							break;
						case 1:
							dr[j] = EmpName;
							break;
						case 2:
                            dr[j] = DateTime.Parse(dtMerge.Rows[i][j].ToString()).ToString("yyyy-MM-dd");
							break;
						case 3:
						case 4:
                            dr[j] = DateTime.Parse(dtMerge.Rows[i][j].ToString()).ToString("HH:mm");
							break;
						default:
							dr[j] = dtMerge.Rows[i][j];
							break;
					}
					if(dtMerge.Columns[j].Caption == "FLength" || dtMerge.Columns[j].Caption == "FBalanceLength")
					{
						dr[j] =  Convert.ToDouble(dtMerge.Rows[i][j]).ToString("0.00");
					}
				}
				dtSource.Rows.Add(dr);
			}
			dtSource.AcceptChanges();
		}

		//四舍五入
		private double Round(double value, int digit)
		{
			// Rounds halves upward by adding 0.5 before Math.Floor. Round(1.25, 1) gives 12.5 +
			// 0.5 = 13, then 1.3. A negative half moves toward zero: Round(-1.25, 1) gives -12,
			// then -1.2.
			double posit = Math.Pow(10, digit);
			double bigNum = value * posit;
			bigNum = bigNum + 0.5;
			return Math.Floor(bigNum) / posit;
		}

		#region 动态生成datatable
		private void CreateDataTable(int ColNum, DataTable dt)
		{
			// Builds the columns only once. Columns 6 and 7 are Boolean to hold the whole-day and
			// reversal flags named in the print headers; all other columns are untyped strings.
			if (dt.Columns.Count == 0)
			{
				for (int i = 0; i < ColNum; i++)
				{
					string ColName = "ColNmae" + i.ToString();
					if (i == 6 || i == 7)
					{
						dt.Columns.Add(ColName, Type.GetType("System.Boolean"));
					}
					else
					{
						dt.Columns.Add(ColName);
					}
				}
			}
		}
        #endregion
        #endregion
        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load to Load before the base initialization runs.
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
