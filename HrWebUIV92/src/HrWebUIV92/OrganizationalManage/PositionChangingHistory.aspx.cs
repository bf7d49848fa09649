/*
 * Shows the change history of one position in a grid. The position GUID comes from the PositionID
 * query value on the first request and is kept in ViewState. The grid's GetDataSource handler
 * fetches its rows from PositionRecorder.List with that id. Protected helpers format dates and
 * turn the bracketed tags in transfer text into localized labels.
 */
namespace HrWebUIV92.OrganizationalManage
{
    using System;
    using System.Data;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
    using Kingdee.ERP.HRMS;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.WebUI;

    /// <summary>
    /// 职位变动记录
    /// </summary>
    public class PositionChangingHistory : KDBasePage
    {

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// Kept in ViewState so it survives postbacks, when the query string is not parsed again;
        /// it reads as Guid.Empty if never set.
        /// </summary>
        protected Guid PositionID
        {
            get { return (this.ViewState["PositionID"] != null) ? (Guid)this.ViewState["PositionID"] : Guid.Empty; }
            set { this.ViewState["PositionID"] = value; }
        }

        /// <summary>
        /// 初始化列表
        /// </summary>
        private void IniGrid()
        {
            //曾任职人姓名
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("曾任职人姓名", "009019030349");
            //所属部门
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属部门", "009019030350");
            //任职起始日期
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("任职起始日期", "009019030351");
            //任职终止日期
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("任职终止日期", "009019030352");
            //变动原因
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("变动原因", "009019030353");
        }

        //页面初始化事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionChangingHistory));
            if (!this.IsPostBack)
            {
                // A missing or empty PositionID writes a localized message and returns before the
                // headers are set or data is bound; a non-GUID value makes new Guid throw
                // FormatException.
                if (Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != "")
                {
                    this.PositionID = new Guid(Request.QueryString["PositionID"]);
                }
                else
                {
                    //参数PositionID 不能为空!
                    Response.Write(HRResource.GetResource("参数PositionID 不能为空!", "009019030354"));
                    return;
                }
                // Header texts for columns 1 to 5 are set before binding; column 0 is left as is.
                this.IniGrid();
                this.dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Builds seven rows of sample data with ids "1" to "7", a localized name followed by the
        /// number, and today's date at midnight as both start and stop; the round trip through
        /// ToShortDateString and Parse drops the time of day.
        /// </summary>
        private System.Data.DataTable CreateData()
        {
            DataTable d = new DataTable();
            d.Columns.Add(new DataColumn("id", typeof(System.String)));
            d.Columns.Add(new DataColumn("name", typeof(System.String)));
            d.Columns.Add(new DataColumn("startdatetime", typeof(System.DateTime)));
            d.Columns.Add(new DataColumn("stopdatetime", typeof(System.DateTime)));

            for (int i = 1; i <= 7; i++)
            {
                DataRow dr = d.NewRow();
                dr[0] = i.ToString();
                //职位名称
                dr[1] = HRResource.GetResource("职位名称", "009019029003") + i.ToString();
                DateTime dt = DateTime.Parse(DateTime.Now.ToShortDateString());
                dr[2] = dt;
                dr[3] = dt;
                d.Rows.Add(dr);
            }
            return d;
        }

        /// <summary>
        /// Formats a date as yyyy-MM-dd; null, empty and unparseable values all give "-", and so
        /// does DateTime.MinValue, which formats as 0001-01-01.
        /// </summary>
        protected string ConvertDate(object inputDate)
        {
            if (inputDate == null || inputDate.ToString() == string.Empty)
                return "-";

            string strResult = "-";
            try
            {
                strResult = DateTime.Parse(inputDate.ToString()).ToString("yyyy-MM-dd");
                if (strResult == "0001-01-01")
                    strResult = "-";
            }
            catch
            {
                return "-";
            }
            return strResult;
        }

        /// <summary>
        /// Replaces the five bracketed English tags with localized labels; for example,
        /// "[part-time]" becomes the part-time label. "[main-unit]" does not match inside
        /// "[not-main-unit]", so the order of these two replacements does not matter. Null or empty
        /// input gives an empty string.
        /// </summary>
        protected string ConvertTransferInfo(object inputString)
        {
            if (inputString == null || inputString.ToString() == string.Empty)
                return "";
            string strResult = inputString.ToString();

            strResult = strResult.Replace("[transfer-out]", HRResource.GetResource("[借调调出]", "009019030355"));
            strResult = strResult.Replace("[transfer-in]", HRResource.GetResource("[借调调入]", "009019030356"));
            strResult = strResult.Replace("[part-time]", HRResource.GetResource("[兼职]", "009019028388"));
            strResult = strResult.Replace("[main-unit]", HRResource.GetResource("[所属组织单元]", "009019030357"));
            strResult = strResult.Replace("[not-main-unit]", HRResource.GetResource("[非所属组织单元]", "009019030358"));

            return strResult.ToString();
        }

        #region Web Form Designer generated code
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Sets both the rows and DataKeyField "ID" whenever the grid asks for data, using
        /// PositionID from ViewState so that postbacks fetch the same position.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid sndr = (KDGrid)sender;

            sndr.DataSource = PositionRecorder.List(this.PositionID);
            sndr.DataKeyField = "ID";
        }
        #endregion
    }
}
