/*
 * Lists the past holders of one position in a grid, with localized column headers. The position
 * comes from the PositionID query value on the first request and is kept in view state, so
 * postbacks show history for the same position. The grid's GetDataSource event is wired to a
 * handler that fetches the records for PositionID, and Page_Load calls DataBind once the ID is
 * stored. transDate turns an unset DateTime into a dash for display.
 */
#region Using directives

using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using System;
using System.Data;
using System.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.OrganizationalManage
{
    public class PositionHistory : Kingdee.HR.Base.KDBasePage
    {
        protected KDGrid dgItemList;

        /// <summary>
        /// Guid.Empty until a value is set; held in ViewState so it survives postbacks without the
        /// query string.
        /// </summary>
        protected Guid PositionID
        {
            get
            {
                if (this.ViewState["PositionID"] != null)
                {
                    return (System.Guid)this.ViewState["PositionID"];
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["PositionID"] = value;
            }
        }

        #region Web 窗体设计器生成的代码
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PositionHistory));

            // Headers are set on every request, postbacks included; the grid needs at least six
            // columns or the indexer throws.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("曾任职人姓名", "009019030349"); ;
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属部门", "009019030350"); ; ;
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("任职起始日期", "009019030351"); ; ;
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("任职终止日期", "009019030352"); ; ;
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("变动原因", "009019030568"); ;

            if (!IsPostBack)
            {

                // Without a PositionID the page writes the resource message and returns before
                // binding, so the grid stays empty.
                if (Request.QueryString["PositionID"] != null && Request.QueryString["PositionID"] != "")
                {
                    // A malformed value makes new Guid throw.
                    PositionID = new Guid(Request.QueryString["PositionID"]);
                }
                else
                {
                    Response.Write(base.Resources["464908"]);
                    return;
                }

                // PositionID must already be stored at this point, because the GetDataSource
                // handler reads it from view state.
                dgItemList.DataBind();
                dgItemList.DisplayIndexColumn = true;
            }

        }

        /// <summary>
        /// Builds a seven-row sample table: ids "1" to "7", names made of the same resource text
        /// with the number appended, and both dates set to today at midnight, because parsing the
        /// short date string drops the time.
        /// </summary>
        private System.Data.DataTable CreateData()
        {
            System.Data.DataRow dr;
            System.Data.DataTable dt = new System.Data.DataTable();

            dt.Columns.Add(new System.Data.DataColumn("id", typeof(string)));
            dt.Columns.Add(new System.Data.DataColumn("name", typeof(string)));
            dt.Columns.Add(new System.Data.DataColumn("startdatetime", typeof(System.DateTime)));
            dt.Columns.Add(new System.Data.DataColumn("stopdatetime", typeof(System.DateTime)));

            for (int i = 1; i <= 7; i++)
            {
                dr = dt.NewRow();
                dr[0] = i.ToString();
                dr[1] = base.Resources["464908"] + i.ToString();
                DateTime value = DateTime.Parse(System.DateTime.Now.ToShortDateString());
                dr[2] = value;
                dr[3] = value;
                dt.Rows.Add(dr);
            }

            return dt;
        }

        protected string transDate(DateTime time)
        {
            // DateTime.MinValue is shown as "-"; any other value is formatted with the current
            // culture's default date and time pattern.
            if (time == DateTime.MinValue)
            {
                return "-";
            }
            else
            {
                return time.ToString();
            }
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // The sender is cast to KDGrid, so the handler only works when attached to that grid
            // type.
            KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grid.DisplayIndexColumn = false;
            grid.DataSource = PositionRecorder.List(PositionID);
            // Rows are keyed by their ID column.
            grid.DataKeyField = "ID";

        }
    }
}
