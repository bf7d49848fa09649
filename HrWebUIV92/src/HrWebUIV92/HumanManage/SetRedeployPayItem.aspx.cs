/*
 * Code-behind for a page that lists pay items in a KDSpread grid with a checkbox column,
 * pre-ticking the items already flagged as redeploy data. The first request sets up the grid's
 * columns for the current culture and binds GetDataSources. Pressing OK stores the ticked item ids
 * from hdItemIds through PAItem.SaveRedeployItems and binds the grid again from fresh data.
 * GetDataSources reads _useraccount, so that field must be assigned before every call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base; 

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// SetPayItem 的摘要说明。
	/// </summary>
	public class SetRedeployPayItem : KDBasePage
	{
		#region BMP对象声明
		protected KDSpread KDSpread1;
		protected Button btnOK;
		protected HtmlInputHidden hdItemIds;
        #endregion
        /// <summary>
        /// A plain field, not kept in ViewState, so it is empty on a postback until btnOK_Click
        /// assigns it again.
        /// </summary>
        protected string _useraccount;
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SetRedeployPayItem));
			if(!this.Page.IsPostBack)
			{
                _useraccount = WebUtils.GetCurrentUserName();
				this.KDSpread1.ShowSerialColumn		= true;
				this.KDSpread1.AllowSort			= true;
				this.KDSpread1.ShowColHeaders		= true;	 
				this.KDSpread1.AllowRowMove=false;
				this.KDSpread1.ExtentX=10;
				this.KDSpread1.ExtentY=40;
				this.KDSpread1.CtrlID="KDSpread1";
                // HeaderText, FieldText, CellTypes and ColsWidth are pipe-separated lists matched
                // by position, so all of them must keep seven entries in the same order.
                this.KDSpread1.HeaderText = HRResource.GetResource("选择|项目名称|数据类型|数据长度|小数位数|项目属性|FItemID","009019032721");
                // Only the item-name field varies: zh-cht and en select FItemName_cht or
                // FItemName_en, and every other culture falls back to FItemName.
                if (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower() == "zh-cht")
                {
                    this.KDSpread1.FieldText = "FIsChecked|FItemName_cht|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                    this.KDSpread1.CellTypes = "FIsChecked=CheckBox|FItemName_cht|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                }
                else if (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower() == "en")
                {
                    this.KDSpread1.FieldText = "FIsChecked|FItemName_en|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                    this.KDSpread1.CellTypes = "FIsChecked=CheckBox|FItemName_en|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                }
                else
                {
                    this.KDSpread1.FieldText = "FIsChecked|FItemName|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                    this.KDSpread1.CellTypes = "FIsChecked=CheckBox|FItemName|FDataType|FFieldSize|Fweisu|FAttrib|FItemID";
                }
				this.KDSpread1.ColsWidth="5|15|8|8|8|8|5";
                this.KDSpread1.DataSource = GetDataSources();
			}
		}

        public DataTable GetDataSources()
        {
            DataTable dt = PAItem.GetList(_useraccount);
            // A null list becomes an empty table so the added column and the loop still work; the
            // grid then shows no rows.
            if (dt == null)
            {
                dt = new DataTable();
            }

            DataColumn dc = new DataColumn("FIsChecked");
            dc.DataType = typeof(string);
            dt.Columns.Add(dc);

            //获取重新安排要调整的薪酬
            foreach (DataRow dr in dt.Rows)
            {
                dr.BeginEdit();

                // ToString turns a boolean true into "True", so a true flag ticks the box, while
                // false, DBNull or any other text leaves it blank.
                if (dr["FIsRedeployData"].ToString() == "True")
                {
                    dr["FIsChecked"] = "True";
                }
                else
                {
                    dr["FIsChecked"] = "";
                }
                dr.EndEdit();
            }
            return dt;
        }

		/// <summary>
		/// 确定：勾选行的项目（hdItemIds，逗号分隔的 FItemID）存为调动所带的薪酬项目，再列出。
		/// 页面原把勾选交给不在源码中的客户端脚本保存（推断）。
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			PAItem.SaveRedeployItems(hdItemIds.Value);
			_useraccount = WebUtils.GetCurrentUserName();
			this.KDSpread1.DataSource = GetDataSources();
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
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		}
		#endregion
	}
}
