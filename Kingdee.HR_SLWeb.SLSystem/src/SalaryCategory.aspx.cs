/*
 * Shows the salary items of one category in an editable KDSpread grid, on the first request and
 * after a permission check. The category id comes from the query string. GetDataSources loads that
 * category's items and adds an empty checkbox column. Two columns are drop-downs: the time unit,
 * filled from public data of type PutDateUnit, and visibility, filled from a fixed 0/1 table.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;

using Kingdee.HR_SLBF;
using Kingdee.HR.Base;
namespace KingDee.HR_SLWeb.SLSystem
{
	public class SalaryCategory : KDBasePage
	{
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.RadioButtonList rbl_Category;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSearchCondition;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        /// <summary>
        /// Set from CategoryID only on the first request; because it is a plain field, it is
        /// Guid.Empty on postbacks.
        /// </summary>
        protected Guid _CatID;

        public Guid CatID
        {
            set { this._CatID = value; }
            get { return this._CatID; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SalaryCategory));

            // 在此处放置初始化页面的用户代码
            if (!Page.IsPostBack)
            {
                #region 权限

                Guid pmeID = new Guid("66dd54d9-7652-4b1d-a9b3-a417a2cded80");
                string strMsg;
                if (WebUtils.ValidatePermission(pmeID) == false)
                {
                    strMsg = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    strMsg += Server.UrlEncode(HRResource.GetResource("保存结果!", "009024037228"));
                    Response.Redirect(strMsg);
                    return;
                }
                #endregion 权限
				
				try
				{
					// A missing or malformed CategoryID falls into the catch and leaves
					// Guid.Empty, which GetDataSources then uses.
					_CatID = new Guid(Request["CategoryID"].ToString());
				}
				catch
				{
					_CatID =Guid.Empty;
				}

                this.KDSpread1.ShowSerialColumn = true;
                this.KDSpread1.AllowSort        = true;
                this.KDSpread1.ShowColHeaders   = true;
                this.KDSpread1.AllowRowMove     = true;
                this.KDSpread1.Width            = "100%";
                this.KDSpread1.Height           = "98%";

                this.KDSpread1.ExtentX  = 0;
                this.KDSpread1.ExtentY  = 8;
                this.KDSpread1.CtrlID   = "KDSpread1";

                // HeaderText, FieldText, CellTypes and ColsWidth are '|'-separated lists matched
                // by position, so all seven entries must stay in the same order. FID and StaValue
                // have width 0 and are hidden.
                KDSpread1.HeaderText = HRResource.GetResource("项目名称|有效状态|时间单位|可见状态|选择|FID|StaValue", "009024037230");
                KDSpread1.FieldText = "FItemName|FisValidation|FPutDateUnit|FisVisibled|Fchecked|FID|StaValue";
                KDSpread1.CellTypes = "FItemName|FisValidation|FPutDateUnit=ComboBox|FisVisibled=ComboBox|Fchecked=CheckBox|FID|StaValue";
                KDSpread1.ColsWidth = "15|15|12|12|10|0|0";

                KDSpread1.DataSource = GetDataSources();

                #region 可见性、时间单位绑定

                DataTable dt = new DataTable();
                SLBFBase slbase = new SLBFBase();
                dt = slbase.GetPublicDataByCateType("PutDateUnit");

                // Visibility choices map the stored values "0" and "1" to localized labels.
                Hashtable htval = new Hashtable();
                htval.Add("0", HRResource.GetResource("不可见", "009024037231"));
                htval.Add("1", HRResource.GetResource("可见", "009024037232"));

                string strPutDateUnit = KDSpread.GetXMLByComboxData(dt, "TextField", "ValueField");
                string strVisibler = KDSpread.GetXMLByComboxData(htval);
                
                // Combo sources are joined as field=xml pairs separated by '^'; the field names
                // must match the ComboBox entries in CellTypes.
                KDSpread1.ComboBoxDataSource_Str = "FPutDateUnit=" + strPutDateUnit + "^FisVisibled=" + strVisibler;

                #endregion
            }
        }

		/// <summary>
		///获取列表的数据源
		/// </summary>
		public DataTable GetDataSources()
		{
			DataTable dt;	

			SalaryItem LModule = new SalaryItem();										
			// Uses _CatID, so Page_Load must set it before this method is called.
			dt = LModule.GetSalaryItemDataByCataID(_CatID);		

			// Fchecked is not in the stored data. It is added here with DBNull in every row so the
			// grid's checkbox column has a field to bind to.
			DataColumn dcFchecked = new DataColumn();

			dcFchecked.ColumnName = "Fchecked";
	
			dt.Columns.Add(dcFchecked);					

			return dt;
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
