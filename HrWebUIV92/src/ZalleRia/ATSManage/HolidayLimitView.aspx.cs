/*
 * Uses a two-request flow to show holiday limits in a print grid. A request without Mothed=Open
 * posts a base64 packet. GetPreviewData1 decodes it into an employee, holiday-type and start-date
 * triple for each entry, queries the limits, and stores the table in the session under
 * "DateTable". It then replies "ok" and ends the response. A later request with Mothed=Open builds
 * the HRPrint grid from that stored table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.IO;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.Web.Utils;

namespace ZalleRia.ATSManage
{
    public class HolidayLimitView : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        protected Literal ltscript;

        private void Page_Load(object sender,EventArgs e)
        {
            base.PrepareResources(typeof(HolidayLimitView));
            string ReturnInfo = "";
            MyBanner1.text = HRResource.GetResource("假期额度查看","009019033325");
            if (!IsPostBack)
            {
                if (Request["Mothed"] != "Open")
                { 
                 // Response.End stops the page here, so InitHRPrint is only reached when Mothed is
                 // "Open".
                 ReturnInfo = GetPreviewData1();
                Response.Clear();
                Response.Write(ReturnInfo);
                Response.End();
                } 
                InitHRPrint();
            }
        }
        
        /// <summary>
        /// 初始化打印格式
        /// </summary>
        private void InitHRPrint()
        {
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint c_Print = myLedger;
           
            string headNames = "", fieldNames = "",itemWidth="";
            DataTable dtPrint = new DataTable();
            if (Session["DateTable"] != null)
            {
                dtPrint = (DataTable)Session["DateTable"];
            }
            // The header and width lists are fixed at 16 entries, matching the 16 columns of the
            // placeholder table, and both keep their trailing "|".
            headNames = HRResource.GetResource("职员代码|姓名|假期类型|周期|基准日期|开始日期|结束日期|延期至日期|标准额度|增减额度|已用额度|剩余额度|标准次数|增减次数|已用次数|剩余次数|", "009019050667");
            itemWidth = "90|90|90|90|90|90|90|90|90|90|90|90|90|90|90|90|";

            for (int j = 0; j < dtPrint.Columns.Count; j++)
            {
                // Field names come from the stored table's own columns in their order, so they
                // must line up with the 16 fixed headers.
                fieldNames += dtPrint.Columns[j].ColumnName;
                fieldNames += "|";
            }
            c_Print.ShowOrder = true;
            c_Print.Tag = MyBanner1.text;
            c_Print.HeaderText = headNames;
            c_Print.FieldText = fieldNames.Substring(0, fieldNames.Length - 1);
            c_Print.ItemWidthText = itemWidth;
            c_Print.ShowTitle = true;
            c_Print.DataSource = dtPrint;
            c_Print.DataBind();
        }

        private string GetPreviewData1()
        {
            StreamReader sr = new StreamReader(HttpContext.Current.Request.InputStream, true);
            string Str = sr.ReadToEnd();
            sr.Close();
            KDWebPacket.PacketClass k_Packet = new KDWebPacket.PacketClass();
            // The request body is read as base64 text that KDWebPacket turns back into a
            // KFO.Dictionary of per-row dictionaries.
            KFO.Dictionary k_Dictionary = (KFO.Dictionary)k_Packet.GetObjectFromBase64(Str);

            DataTable dt = new DataTable();
            // If the packet is empty, this 16-column table with no rows is what ends up in the
            // session.
            CreateNullDataTble(ref dt);
            WfATSHolodayBF bll = new WfATSHolodayBF();
            int number = k_Dictionary.Count;
            if (number>0)
            {
                string[] EmpIDs = new string[number];
                string[] HolidayTypes = new string[number];
                string[] StartDates = new string[number];

                for (int i = 0; i < number; i++)
                {
                    // Entries are fetched by name, with Name indexed from 1, hence i + 1.
                    KFO.Dictionary dic = (KFO.Dictionary)k_Dictionary.GetValue(k_Dictionary.Name[i + 1], null);
                    // A missing key yields "" through the default argument, so each array always
                    // gets a string.
                    EmpIDs[i] = dic.GetValue("EmpID", "").ToString();
                    HolidayTypes[i] = dic.GetValue("HolidayType", "").ToString();
                    StartDates[i] = dic.GetValue("StartDate", "").ToString();
                }
                dt = bll.GetHolidayLimitByArray(EmpIDs, HolidayTypes, StartDates);

            }
            // The session is the hand-off between this request and the later Open request that
            // renders the grid.
            HttpContext.Current.Session["DateTable"] = dt;

            dt = null;
            return "ok";
        }

        private void GetPreviewData()
        {
            string EmpID=Request.Params["EmpID"];
            string HolidayType = Request.Params["HolidayTypeID"];
            string StartDate = Request.Params["StartDate"];
            DataTable dt = new DataTable();
            CreateNullDataTble(ref dt);
            WfATSHolodayBF bll = new WfATSHolodayBF();

            dt = bll.GetHolidayLimitByArray(EmpID.Split(','), HolidayType.Split(','), StartDate.Split(','));
        }

        /// <summary>
        /// 将第二个DataTable的数据合并到第一个DataTable
        /// </summary>
        private void MergeData(ref DataTable dtSource, DataTable dtMerge)
        {
            // Rows are copied by column position, so dtSource needs at least as many columns as
            // dtMerge. AcceptChanges then marks the added rows as unchanged.
            for (int i = 0; i < dtMerge.Rows.Count; i++)
            {
                DataRow dr = dtSource.NewRow();
                for (int j = 0; j < dtMerge.Columns.Count; j++)
                {
                    dr[j] = dtMerge.Rows[i][j];
                }
                dtSource.Rows.Add(dr);
            }
            dtSource.AcceptChanges();
        }

        /// <summary>
        /// 创建一个无数据集
        /// </summary>
        /// <param name="dt"></param>
        private void CreateNullDataTble(ref DataTable dt)
        {
            // The placeholder columns are added only to a table with no rows; each is named
            // "ColNmae" plus its index from 0 to 15.
            if (dt.Rows.Count==0)
            {
                for (int i = 0; i < 16; i++)
                {
                    string ColName = "ColNmae" + i.ToString();
                    dt.Columns.Add(ColName);
                }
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load+=new EventHandler(Page_Load);
        }
        #endregion
    }
}
