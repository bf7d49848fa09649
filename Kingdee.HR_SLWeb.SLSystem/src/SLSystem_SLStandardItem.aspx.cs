/*
 * On the first load, reads schemeID into ViewState and fills KDSpread1 with the salary items of
 * that scheme version. The column layout is fixed: three hidden id columns, then name, two
 * checkboxes and a sequence number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using Kingdee.Web.UI.WebControls;

namespace Kingdee.HR_SLWeb.SLSystem
{
    public partial class SLStandardItem : KDBasePage
    {
        /// <summary>
        /// Empty when not set. InitSalaryItemInfo converts it to a Guid, so it must hold a valid
        /// GUID string by then.
        /// </summary>
        public string SchemeID
        {
            get
            {
                if (ViewState["SchemeID"] == null)
                {
                    return "";
                }
                return ViewState["SchemeID"].ToString();
            }
            set
            {
                ViewState["SchemeID"] = value;
            }
        }
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SLStandardItem));
            if (!Page.IsPostBack)
            {
                if (Request["schemeID"] != null)
                {
                    SchemeID = Request["schemeID"].ToString();
                }
                // Runs only on the first load. Postbacks keep the spread's data without querying
                // again.
                InitSalaryItemInfo();
            }
        }

        private void InitSalaryItemInfo()
        {
            DataTable dt = null;

            KDSpread1.ExtentX = 8;
            KDSpread1.ExtentY = 28;
            KDSpread1.Width = "98%";
            KDSpread1.Height = "98%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;

            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true; //拖动，改变排序
            KDSpread1.CtrlID = "KDSpread1";
            
            //header和field是必须设置的！ 用|分隔
            //多语言
            KDSpread1.HeaderText =
                HRResource.GetResource("FID|FVersionID|FSItemID|项目名称|定薪显示|调薪显示|排序|", "009024037724");
            // Seven fields that line up one-to-one with the seven captions in the resource text
            // and the seven widths below.
            KDSpread1.FieldText = "FID|FVersionID|FSItemID|FItemName|FIsWage|FIsAdjust|FSequence";

            // FIsWage and FIsAdjust display as checkboxes and FSequence as an integer. The other
            // columns use the default type.
            KDSpread1.CellTypes = "FID|FVersionID|FSItemID|FItemName|FIsWage=CheckBox|FIsAdjust=CheckBox|FSequence=Int";

            // The widths of 0 hide FID, FVersionID and FSItemID, which stay in the data but do not
            // show.
            KDSpread1.ColsWidth = "0|0|0|25|15|15|10";           

            SalaryPointstandard spItem=new SalaryPointstandard();
            // new Guid throws FormatException when SchemeID is empty or not a GUID, for example
            // when the request had no schemeID.
            spItem.FVersionID = new Guid(SchemeID);

            dt = spItem.GetSItemByVersion();

            KDSpread1.DataSource = dt;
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
