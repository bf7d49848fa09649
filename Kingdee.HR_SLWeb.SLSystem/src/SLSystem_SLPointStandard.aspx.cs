/*
 * Shows the salary-point standards of one salary item in a spreadsheet control. On the first load
 * it stores fStandardSItemID in ViewState and, when the id is present, configures KDSpread1. The
 * business object returns three tables: headers in table 0, field names in table 1 and data in
 * table 2. FState is stored as well when it is given.
 */
using System;
using System.Data;
using System.Web;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.Web.UI.WebControls;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLPointStandard 的摘要说明。
	/// </summary>
	public partial class SLPointStandard : KDBasePage
	{
        protected System.Web.UI.WebControls.Button Button1;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        /// <summary>
        /// The salary item whose standards are loaded. It returns Guid.Empty when nothing has been
        /// stored.
        /// </summary>
        protected Guid FStandardSItemID
        {
            get
            {
                object storedId = ViewState["FStandardSItemID"];
                if (storedId == null)
                {
                    return Guid.Empty;
                }
                return (Guid)storedId;
            }
            set
            {
                ViewState["FStandardSItemID"] = value;
            }
        }//对应操作的薪酬项目id

        /// <summary>
        /// Unlike FStandardSItemID, FState has no default. The getter reads ViewState directly, so
        /// the value must be set before it is read.
        /// </summary>
        protected string FState
        {
            
            get{ return ViewState["FState"].ToString();}
            set{ ViewState["FState"] = value;}
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SLPointStandard));
            if (!this.Page.IsPostBack)
            {
                int BeginTime = SystemManager.K3Log.LogStart(this);

                // The spread is configured only when an id is supplied, and GetDataSource depends
                // on FStandardSItemID being set first.
                if (Request.QueryString["fStandardSItemID"] != null && Request.QueryString["fStandardSItemID"] != String.Empty)
                {
                    FStandardSItemID = new Guid(Request.QueryString["fStandardSItemID"].Trim());
                    IinitKDSpread();
                }


                if (Request.QueryString["FState"] != null && Request.QueryString["FState"] != String.Empty)
                {
                    FState = Request.QueryString["FState"].Trim();                    
                }
                SystemManager.K3Log.LogEnd(BeginTime, 0);
            }
        }

        private void IinitKDSpread()
        {
            KDSpread1.ExtentX = 8;
            KDSpread1.ExtentY = 28;
            KDSpread1.Width = "98%";
            KDSpread1.Height = "98%";
            KDSpread1.CtrlID="KDSpread1";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;

            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true; //拖动，改变排序

            //header和field是必须设置的！ 用|分隔
            DataSet dd=GetDataSource();

            DataTable headerTable=dd.Tables[0];
            DataTable fieldTable=dd.Tables[1];
            DataTable standardTable=dd.Tables[2];
            
            // The leading 0 hides the FID column, each header column gets 15 and the amount column
            // gets 20. For example, three header columns give "0|15|15|15|20".
            string colsWidth="0|";
            for(int i=1;i<=headerTable.Columns.Count;i++)
            {
                colsWidth+="15|";
            }
            //这里我们在程序里面强制指定“金额”列的宽度。
            colsWidth+="20";

            string headerText=string.Empty;
            string fieldText=string.Empty;
            string cellTypes=string.Empty;
            for(int k=0;k<headerTable.Columns.Count;k++)
            {
                // Column captions come from the first row of table 0, so that table needs at least
                // one row.
                headerText +=headerTable.Rows[0][k].ToString() + "|";
                }
            for (int k = 0; k < fieldTable.Columns.Count; k++)
            {
                fieldText += fieldTable.Rows[0][k].ToString() + "|";
                // Each field name is also used as its own cell-type entry. Only FAmount gets an
                // explicit type, Float, when the strings are assembled below.
                cellTypes+=fieldTable.Rows[0][k].ToString() + "|";
            }
            // Removes the trailing '|' left by the loops, which assumes each table has at least
            // one column.
            headerText=headerText.Substring(0,headerText.Length-1);
            fieldText=fieldText.Substring(0,fieldText.Length-1);
            cellTypes=cellTypes.Substring(0,cellTypes.Length-1);

            // FID is added first and the amount column last. For example, fields "FA|FB" give
            // FieldText "FID|FA|FB|FAmount".
            KDSpread1.HeaderText = "FID|" + headerText+"|"+ HRResource.GetResource("金额", "009024037540");
            KDSpread1.ColsWidth = colsWidth;
		
            KDSpread1.FieldText = "FID|" + fieldText +"|FAmount";
			
            KDSpread1.CellTypes ="FID|"+ cellTypes+"|FAmount=Float";
			
            KDSpread1.DataSource = standardTable;

        }

        /// <summary>
        /// Passes the stored item id to SalaryPointstandard and returns the three-table DataSet
        /// that IinitKDSpread indexes by position.
        /// </summary>
        private DataSet GetDataSource()
        {
            DataSet dt = new DataSet();

            SalaryPointstandard spst = new SalaryPointstandard();
            spst.FStandardSItemID = FStandardSItemID;
            dt = spst.GetALlSLStandardBySlItem();
            return dt;
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
