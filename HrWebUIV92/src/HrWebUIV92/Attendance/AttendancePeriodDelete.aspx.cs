/*
 * Confirms and deletes attendance period types and attendance periods. On a first request with
 * DeleteType "periodtype", it shows a confirmation with the number of selected ids and the first
 * type's name and date range. With DeleteType "period", DeletePeriod reads comma-separated ids
 * from an XML request body, deletes the periods and writes only the result text back. On postback,
 * LinkButton1_Click deletes either the types or the periods named in DeleteItemID, reports each
 * outcome in ltDeleteItemInfo, and sets the script variable m_dictReturn to 'true' or 'false'.
 * Both period paths keep the same failure counter and three message strings.
 */
using System;
using System.Xml;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
    public class AttendancePeriodDelete : KDBasePage
    {
        #region Controls
        protected Literal ltDeleteItemInfo;
        protected Label lbShowText;
        protected HtmlInputHidden PageSize;
        protected Literal ltscript;
        protected LinkButton LinkButton1;
        protected KDErpButton btnOK;
        protected KDErpButton imgHightLevel;
        #endregion

        #region Event Handles

        /// <summary>
        /// 页面加载时Load事件,显示待删除的内容或删除考勤周期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AttendancePeriodDelete));

            // The deletion itself runs in LinkButton1_Click on postback, so this branch only
            // prepares the first view.
            if (!IsPostBack)
            {
                // A missing or unknown DeleteType matches no case, and the page renders with its
                // default text.
                switch (Request.Params["DeleteType"])
                {
                    case "periodtype":
                        // With no ids, the method returns before the confirmation text is set.
                        if (Request.Params["DeleteItemID"] == null || Request.Params["DeleteItemID"] == "")
                            return;

                        // The count in the question is the number of comma-separated entries, so
                        // "a,b,c" gives 3.
                        string[] delIDs = Request.Params["DeleteItemID"].Split(',');
                        lbShowText.Text = HRResource.GetResource("您真的要删除所选的", "009019032856") + delIDs.Length.ToString() + HRResource.GetResource("条内容吗？", "009019032857");

                        // Only the first id is loaded for the detail line. new Guid throws
                        // FormatException if that text is not a GUID.
                        AttBizPeriodType periodType = new AttBizPeriodType(new Guid(delIDs[0]));
                        // The type name is HTML-encoded because a Literal writes its text into the
                        // page as raw markup, and it is appended to whatever text the literal
                        // already holds.
                        ltDeleteItemInfo.Text = ltDeleteItemInfo.Text + System.Web.HttpUtility.HtmlEncode(periodType.Name) + "[" + periodType.StartDate.ToShortDateString() + HRResource.GetResource("到", "009019032858") + periodType.EndDate.ToShortDateString() + "]";
                        break;
                    case "period":
                        // DeletePeriod ends the response itself, so the rest of the page never
                        // renders on this path.
                        DeletePeriod();
                        break;
                }
            }
        }

        /// <summary>
        /// 基类方法的覆盖 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(System.EventArgs e)
        {
            // Wiring the handlers before base.OnInit ensures Page_Load and the click handler are
            // attached before the Load event is raised.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// InitializeComponent()通过可视化编辑器添加事件
        /// <remarks>
        /// 不要使用代码编辑器修改此函数的内容。
        /// </remarks>
        /// </summary>
        private void InitializeComponent()
        {
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btnOK.Text = HRResource.GetResource("确定", "009019027594");
            imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
        }

        /// <summary>
        /// Runs after Page_Load on postback and reads the same DeleteItemID and DeleteType
        /// parameters that the first request carried.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            string id = this.Request.Params["DeleteItemID"];
            string[] deleteIDs = id.Split(',');
            string proc = this.Request.Params["DeleteType"];
            switch (proc)
            {
                case "periodtype":
                    ltDeleteItemInfo.Text = "";
                    // Starts as 'true', and any blocked or failed type switches it to 'false', so
                    // the caller sees 'true' only if every type was deleted.
                    ltscript.Text = "m_dictReturn = 'true';";
                    foreach (string typeID in deleteIDs)
                    {
                        // Declared outside the try so that the catch can still name the type. It
                        // stays empty if loading the type failed.
                        string delCompany = "";
                        try
                        {
                            //删除考勤周期类别前，先判断改类别下是否存在周期
                            AttBizPeriodType periodType = new AttBizPeriodType(new Guid(typeID));
                            delCompany = System.Web.HttpUtility.HtmlEncode(periodType.Name);
                            // Loads the periods belonging to this type. If there is even one, the
                            // type is reported and kept rather than deleted.
                            periodType.AttBizPeriods = new AttBizPeriodCollection(typeID);
                            if (periodType.AttBizPeriods.Count > 0)
                            {
                                ltDeleteItemInfo.Text += delCompany + HRResource.GetResource("有相关的考勤周期，不能删除！", "009019032859");
                                ltscript.Text = "m_dictReturn = 'false';";
                            }
                            else
                            {
                                periodType.Delete();
                                ltDeleteItemInfo.Text += delCompany + HRResource.GetResource("删除成功！", "009019027881");
                            }
                        }
                        catch
                        {
                            ltDeleteItemInfo.Text += delCompany + HRResource.GetResource("删除失败！", "009019027882");
                            ltscript.Text = "m_dictReturn = 'false';";
                        }
                        finally
                        {
                            // Runs for every id, whatever happened, so the header is always set
                            // once the loop has started.
                            lbShowText.Text = HRResource.GetResource("记录删除结果", "009019032854");
                        }
                    }
                    break;
                case "period":
                    {
                        // delfault counts every id that was not deleted: an empty GUID, a closed
                        // period, a period with attendance records, or an exception. The three
                        // strings hold the messages for the last three cases.
                        int delfault = 0;
                        string perioderr = "";
                        string currentPerioderr = "";
                        string rentpert = "";
                        foreach (string sid in deleteIDs)
                        {
                            // Parsing happens outside the try, so a malformed id escapes the
                            // handler instead of being counted in delfault.
                            Guid gid = new Guid(sid);
                            // p stays 0 if an exception occurs before PeriodNo is read, so that
                            // failure is reported as period 0.
                            int p = 0;
                            try
                            {
                                if (gid != Guid.Empty)
                                {
                                    AttBizPeriod period = new AttBizPeriod(gid);
                                    // Closed periods are checked first and skipped with their own
                                    // message, before any record check.
                                    if (period.Status == (int)EnumperiodStatus.Close)
                                    {
                                        rentpert = rentpert + HRResource.GetResource(" 第", "009019032860")
                                               + period.PeriodNo + HRResource.GetResource("期已关闭,不能删除。", "009019032865");
                                        delfault += 1;
                                        continue;
                                    }

                                    AttendanceRecord rp = new AttendanceRecord();
                                    p = period.PeriodNo;
                                    // CanModifyPeriod returning false blocks the deletion, and the
                                    // period number goes into currentPerioderr.
                                    if (!rp.CanModifyPeriod(gid))
                                    {
                                        //在此周期已存在考勤结果记录
                                        currentPerioderr = currentPerioderr + HRResource.GetResource(" 第", "009019032860")
                                                         + p + HRResource.GetResource("期 ", "009019032861");
                                        delfault += 1;
                                        continue;
                                    }

                                    period.Delete();
                                }
                                else
                                {
                                    // An empty GUID is counted as not deleted but adds to none of
                                    // the message strings. If it is the only failure, the
                                    // all-success branch below still runs and reports the full id
                                    // count.
                                    delfault += 1;
                                }
                            }
                            catch
                            {
                                perioderr = perioderr + HRResource.GetResource(" 第", "009019032860")
                                          + p + HRResource.GetResource("期 ", "009019032861");
                                delfault += 1;
                            }
                        }

                        // Any non-empty message string means a partial result, and the script
                        // value becomes 'false'.
                        if (perioderr != "" || currentPerioderr != "" || rentpert != "")
                        {
                            // Successes are the id count minus delfault: for example, 5 ids with
                            // one closed period and one exception give 3.
                            lbShowText.Text = HRResource.GetResource("共", "009019030671") + (deleteIDs.Length - delfault) + HRResource.GetResource("条记录成功删除！", "009019032862");
                            ltDeleteItemInfo.Text = "";

                            // The messages are joined in a fixed order: periods with records, then
                            // exceptions, then closed periods.
                            if (currentPerioderr != "")
                            {
                                ltDeleteItemInfo.Text += HRResource.GetResource("其中", "009019032863") + currentPerioderr + HRResource.GetResource("不能删除，因为该考勤周期已有数据；", "009019032866");
                            }

                            if (perioderr != "")
                            {
                                ltDeleteItemInfo.Text += perioderr + HRResource.GetResource("删除失败；因为删除时出现异常情况。", "009019032867");
                            }

                            if (rentpert != "")
                            {
                                ltDeleteItemInfo.Text += rentpert;
                            }

                            ltscript.Text = "m_dictReturn = 'false';";
                        }
                        else
                        {
                            // Reached when no message was collected. The full id count is reported
                            // as deleted.
                            ltDeleteItemInfo.Text = HRResource.GetResource("共", "009019030671") + deleteIDs.Length.ToString() + HRResource.GetResource("条记录删除成功！", "009019032864");
                            ltscript.Text = "m_dictReturn = 'true';";
                        }
                        lbShowText.Text = HRResource.GetResource("记录删除结果", "009019032854");
                        break;
                    }
            }
        }

        private void DeletePeriod()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the body does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(Request.InputStream);
            // Only the first "ids" element is read, and its text is expected to be comma-separated
            // GUIDs.
            string s = doc.GetElementsByTagName("ids").Item(0).InnerText;
            string[] deleteIDs = s.Split(',');
            int delfault = 0;
            string perioderr = "";
            string currentPerioderr = "";
            string rentpert = "";
            // Applies the same per-id checks and counting as the "period" case of
            // LinkButton1_Click, but writes no script value or header.
            foreach (string sid in deleteIDs)
            {
                Guid gid = new Guid(sid);
                int p = 0;
                try
                {
                    if (gid != Guid.Empty)
                    {
                        AttBizPeriod period = new AttBizPeriod(gid);
                        if (period.Status == (int)EnumperiodStatus.Close)
                        {
                            rentpert = rentpert + HRResource.GetResource(" 第", "009019032860")
                                   + period.PeriodNo + HRResource.GetResource("期已关闭,不能删除。", "009019032865");
                            delfault += 1;
                            continue;
                        }

                        AttendanceRecord rp = new AttendanceRecord();
                        p = period.PeriodNo;
                        if (!rp.CanModifyPeriod(gid))
                        {
                            //在此周期已存在考勤结果记录
                            currentPerioderr = currentPerioderr + HRResource.GetResource(" 第", "009019032860")
                                             + p + HRResource.GetResource("期 ", "009019032861");
                            delfault += 1;
                            continue;
                        }

                        period.Delete();
                    }
                    else
                    {
                        delfault += 1;
                    }
                }
                catch
                {
                    perioderr = perioderr + HRResource.GetResource(" 第", "009019032860")
                              + p + HRResource.GetResource("期 ", "009019032861");
                    delfault += 1;
                }
            }

            // The literal is used here only as a buffer for the text written to the response
            // below.
            if (perioderr != "" || currentPerioderr != "" || rentpert != "")
            {
                ltDeleteItemInfo.Text = "";

                if (currentPerioderr != "")
                {
                    ltDeleteItemInfo.Text += HRResource.GetResource("其中", "009019032863") + currentPerioderr + HRResource.GetResource("不能删除，因为该考勤周期已有数据；", "009019032866");
                }

                if (perioderr != "")
                {
                    ltDeleteItemInfo.Text += perioderr + HRResource.GetResource("删除失败；因为删除时出现异常情况。", "009019032867");
                }

                if (rentpert != "")
                {
                    ltDeleteItemInfo.Text += rentpert;
                }

            }
            else
            {
                ltDeleteItemInfo.Text = HRResource.GetResource("共", "009019030671") + deleteIDs.Length.ToString() + HRResource.GetResource("条记录删除成功！", "009019032864");

            }
            // Clear discards any markup already buffered, so only the result text is sent. End
            // stops page processing so that nothing else is rendered after it.
            Response.Clear();
            Response.Write(ltDeleteItemInfo.Text);
            Response.End();
        }
        #endregion
    }
}
