/*
 * Builds the settings page for a statistics report on unactivated employees. On first load it
 * joins the user's permission codes into a comma-separated range kept in view state, fills the
 * table drop-down from the report's multi-table metadata, and preselects a table from a saved
 * filter scheme or else from the session. The action button writes the chosen table, scheme and
 * unit into session and reloads the parent frame; Init_PageInfo reads the SelectedMultiTable key
 * back on a later first load.
 */
using System;
using System.Collections;
using Kingdee.HR.Base;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HSWebUI.OutOfPositionManage
{
	/// <summary>
	/// InUnactivatedServiceEmployeeManagement_Stat 的摘要说明。
	/// 简介：未激活员工统计统计设置
	/// </summary>
	public class InUnactivatedServiceEmployeeManagement_Stat : KDBasePage
	{
        protected DropDownList ddlMultiTables;
        protected TextBox txtEmp;
        protected TextBox txtOutOfPosType;
        protected TextBox txtOutOfPosReason;
        protected HtmlInputHidden outOfPosTypeIds;
        protected HtmlInputHidden schemeid;
        protected HtmlInputHidden outOfPosReasonIds;
        protected Literal ltscript;
        protected LinkButton lbAction;
        protected HtmlInputHidden unitName;
        protected HtmlInputHidden unitCode;
        /// <summary>
        /// Kept in view state so it survives postbacks; returns an empty string until Init_PageInfo
        /// sets it.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(InUnactivatedServiceEmployeeManagement_Stat));

			if(!IsPostBack)
			{
				Init_PageInfo();
			}
		}

		//初始化页面信息
		private void Init_PageInfo() 
		{
		    // With no permission codes the method returns before filling the drop-down, so the
		    // list stays empty and RangesCode is never set.
		    string[] strArrCode = WebUtils.GetPermissionCode(new Guid("36428A67-FB66-418D-8BC4-69BBC3DF0A63"));
		    if (strArrCode.Length == 0)
		    {
		        return;
		    }
		    string ranges = String.Empty;
		    // Joins the codes with commas and no trailing separator, e.g. {"01","0102"} gives
		    // "01,0102".
		    foreach (string hcode in strArrCode)
		    {
		        if (ranges != String.Empty)
		        {
		            ranges += ",";
		        }
		        ranges += hcode;
		    }
		    RangesCode = ranges;//传递过来的组织正式码
			string TableName = "InUnactivatedServiceEmployeeReport";	
			ReportRefData objRet = new ReportRefData(TableName);
			DataTable dtMultiTableInfo = objRet.MultiTableInfo;
			Init_MultiTable(dtMultiTableInfo);
			
			//列出已经存在的统计规则
			if(Request["SchemaId"] != null && Request["SchemaId"] != "")
			{
				FilterSchema fs = new FilterSchema(new Guid(Request["SchemaId"]));
				string strValue = fs.StatMode;
				// StatMode is read as '~'-separated fields in a fixed order: table ID, employee
				// text, type IDs, type text, reason IDs, reason text.
				string[] arrayStr = strValue.Split('~');
				// The list holds a blank first item plus one item per row, so indexes 0 through
				// Rows.Count cover every item; the first item whose value matches is selected.
				for(int i = 0; i <= dtMultiTableInfo.Rows.Count ;i++)
				{
					if(ddlMultiTables.Items[i].Value == arrayStr[0].Trim())
					{
						ddlMultiTables.Items[i].Selected = true;
						break;
					}
				}
				txtEmp.Text = arrayStr[1];
				outOfPosTypeIds.Value = arrayStr[2];
				txtOutOfPosType.Text = arrayStr[3];
				outOfPosReasonIds.Value = arrayStr[4];
				txtOutOfPosReason.Text = arrayStr[5];
			}else
			{
				// Without a scheme, falls back to the table chosen on the last action click in
				// this session.
				if(Session["SelectedMultiTable"] != null)
				{
					for(int i = 0; i <= dtMultiTableInfo.Rows.Count; i++)
					{
						if(ddlMultiTables.Items[i].Value == Session["SelectedMultiTable"].ToString())
						{
							ddlMultiTables.Items[i].Selected = true;
							break;
						}
					}
				}
			}
		}
		
		private void lbAction_Click(object sender, System.EventArgs e)
		{
			Session["SelectedMultiTable"] = ddlMultiTables.SelectedItem.Value;
			Session["selectedSchema"] = schemeid.Value;
			ArrayList selectedUnitInfo = new ArrayList();
			{
				selectedUnitInfo.Add(unitName.Value);
				selectedUnitInfo.Add(unitCode.Value);
			}
			Session["selectedUnitInfoInUnacivate"] = selectedUnitInfo;
			// The script sets the parent window's location to itself, reloading the parent page so
			// it picks up the new session values.
			ltscript.Text = "parent.self.location = parent.self.location";
		}
		
		private void Init_MultiTable(DataTable dt)
		{
			ListItem itemBlank = new ListItem();
			itemBlank.Text = "";
			itemBlank.Value = "";
			// The blank item comes first with an empty value, so an unselected list yields an
			// empty table ID.
			ddlMultiTables.Items.Add(itemBlank);
			if(dt != null)
			{
				for(int i = 0; i < dt.Rows.Count; i++)
				{
					ListItem item = new ListItem();
					// Picks the name column by session language: "en" and "zh-cht" (compared in
					// lower case) have their own columns, any other value uses TableName; the
					// value is always TableID.
					switch(Session["CurrentLanguage"].ToString().ToLower())
					{
						case "en":
							item.Text = dt.Rows[i]["TableEnName"].ToString();
							break;
						case "zh-cht":
							item.Text = dt.Rows[i]["TableChtName"].ToString();
							break;
						default:
							item.Text = dt.Rows[i]["TableName"].ToString();
							break;
					}
					item.Value = dt.Rows[i]["TableID"].ToString();
                    ddlMultiTables.Items.Add(item);
				}
			}
		}


		#region Web Form Designer generated code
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
            this.lbAction.Click += new System.EventHandler(this.lbAction_Click);
		}
		#endregion
    }
}
