/*
 * Shows the detail rows of one salary point item as a grid and hands the page's query values to
 * client script. The permission is checked on every request. The item id, return URL and item type
 * are read from the query string each time into plain fields. InitData writes the grid HTML into
 * the response first, and Page_Load then writes a script block declaring retUrl, ItemID and
 * itemType. Both are written during Load, so they come before the page's rendered markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SL_SalaryPointData 的摘要说明。
	/// </summary>
	public class SLSalaryPointData : KDBasePage
	{
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// These fields hold query values for the current request only; Page_Load refills them from
        /// the query string each time, and nothing stores them across postbacks.
        /// </summary>
        protected string _ItemID;
        protected string _type;
        private string _retUrl ;

        #region 属性
        public string ItemID
        {
            set { this._ItemID = value; }
            get { return this._ItemID; }
        }
        public string retUrl
        {
            set { this._retUrl = value; }
            get { return this._retUrl; }
        }

        public string Type
        {
            set { this._type = value; }
            get { return this._type; }
        }
        #endregion
        protected string RangesCode
        {

            get {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SLSalaryPointData));

            MyBanner1.text = HRResource.GetResource("薪点项目明细数据维护", "009024037648");

            #region 权限
            Guid pmeID = new Guid("ddd5e41a-b006-4041-b940-93c5e77119f2");
            // The permission is enforced on every request. RangesCode below is still
            // refreshed on every request, postbacks included.
            if (WebUtils.ValidatePermission(pmeID) == false)
            {
                string strMsg = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                strMsg += Server.UrlEncode(HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037258"));
                Response.Redirect(strMsg);
                return;
            }
            RangesCode = WebUtils.GetPermissionCodeString(pmeID);
            #endregion

            // inpIDs supplies the item id; when it is absent, ItemID stays null and the filter in
            // InitData becomes FSPItemID = ''.
            if (Request["inpIDs"] != null)
            {
                ItemID = Request["inpIDs"].ToString();
            }
            if (Request["retUrl"] != null)
            {
                retUrl = Request["retUrl"].ToString();
            }

            // itemType defaults to an empty string when missing.
            if (Request["itemType"] != null)
            {
                _type = Request["itemType"].ToString();
            }
            else
            {
                _type = "";
            }
           
            InitData();
            // Each value is passed through JavaScriptStringEncode before it is placed between
            // single quotes in the script; a null value becomes an empty string.
            Response.Write("\n<script language=javascript> var retUrl = '" + HttpUtility.JavaScriptStringEncode(this._retUrl) + "';\n");

            Response.Write("var ItemID = '" + HttpUtility.JavaScriptStringEncode(this._ItemID) + "';");
            Response.Write("var itemType = '" + HttpUtility.JavaScriptStringEncode(this._type) + "';");
            Response.Write("</script>");
            
        }
        /// <summary>
        /// Fetches rows whose FSPItemID equals the item id, with single quotes doubled, and writes
        /// the grid only when there is at least one row.
        /// </summary>
        private void InitData()
        {
            
            DataTable dt = null;
            string strGrid = "";
            string strCon = "";
            LedgerDataDispose ld = new LedgerDataDispose();
            ISLBFObject ISalaryPointItemData = SLBF.Instance.GetTypeObject(typeof(SalaryPointItemData));

            try
            {
                strCon = "FSPItemID = '" + (this._ItemID ?? "").Replace("'", "''") +"'";
                dt = ISalaryPointItemData.GetList(strCon);
                ld.ColHead = HRResource.GetResource("FID|FSPItemID|代码|名称|繁体名称|英文名称|备注|已使用|", "009024037649");
                // The first two columns, FID and FSPItemID, get width 0, so they are carried but
                // hidden; only the last column uses alignment 2.
                ld.ColAlign = "0|0|0|0|0|0|0|2|";
                ld.ColWidth = "0|0|100|100|100|150|150|80|";
                if (dt.Rows.Count > 0)
                {
                    strGrid = ld.Parking(dt);
                    Response.Write(strGrid);
                    
                }
               
            }
            catch (Exception ex)
            {
                //后台数据读取出现异常
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
                // On failure, a script placed in ltscript opens the error dialog with the encoded
                // message, and no grid is written.
                string strMsg =Server.UrlEncode( ex.Message);
                string strMess = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strMsg;
                ltscript.Text = "MsgWindow(\""+ strMess +"\",'"+ HRResource.GetResource("取数失败", "009024037262") +"');";
            }
            finally
            {
                dt = null;
                ld = null;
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
