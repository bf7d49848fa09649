/*
 * Confirms a batch delete, disable or enable of statistical items. On first load, the
 * DeleteItemsID value is split into item ids, object type, action flag and business-type id,
 * stored in ViewState, and the item names are shown. The confirm button replays the stored values.
 * For a delete, it checks each item for references and acts only on unreferenced ones. It then
 * writes client script that reports any blocked items, sets m_dictReturn to true and closes the
 * window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;

namespace HrWebUIV92.Appraisal
{
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.SystemFrameworks;
	
	
	/// <summary>
	/// [指标二级字典-批量删除]
	/// </summary>
	public class BusiItemDrop : KDBasePage
	{
		protected KDErpButton imgHightLevel;
		protected KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltscript;
		#region 变量定义
		protected BusiType _busiType = null;

		/// <summary>
		/// The value is stored in ViewState and parsed back on read, so reading it before any set
		/// fails because the key holds nothing.
		/// </summary>
		protected Guid BusiTypeID
		{
			set { ViewState["BusiTypeID"] = value; }
			get { return new Guid(ViewState["BusiTypeID"].ToString()); }
		}

		#endregion

		#region  处理页面事件

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(BusiItemDrop));
            if (!IsPostBack)
			{
			    //	目标单元-静态删除
			    try
			    {
			        // The expected layout is "ids|objType|flag|busiTypeId"; for example
			        // "a,b|1|1|t" gives ids "a,b", type "1", flag "1" and type id "t". A missing
			        // parameter or fewer than four parts throws and falls into the catch.
			        string deleteids = Request.Params["DeleteItemsID"].ToString();
			        string[] strarray = deleteids.Split('|');
			
			        string deleteId = strarray[0].Trim();
			        string objType = strarray[1].Trim();
			        string strDelFlag = strarray[2].Trim();
			        string busitypeId = strarray[3].Trim();

			        // Every type other than "2" is normalised to "1", which later picks the
			        // personal-data wording in the alert.
			        if(objType == "2")
			        {
			            ViewState["objTypeId"] = "2";
			        }
			        else
			        {
			            ViewState["objTypeId"] = "1";
			        }
			            
			        ViewState["deleteIds"] = deleteId;
			        ViewState["delFlag"]      = strDelFlag;
			        ViewState["busiTypeId"] = busitypeId;
			    }
			    catch
			    {
			         ViewState["objTypeId"] = "1";
			         ViewState["deleteIds"] = "";
			         ViewState["busiTypeId"] = "";
			    }
			    
			    // Without ids there is nothing to name, so the info literal stays empty.
			    if (ViewState["deleteIds"].ToString() == "") return;

			    ltDeleteItemInfo.Text = BusiItem.getNameByIds(ViewState["deleteIds"].ToString());
			}
		}

		#endregion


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
			imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
			imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");//高级>>
			imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");//确定
		}
		#endregion

		private void imgBtnSure_Click(object sender, EventArgs e)
		{
			string delFlag = ViewState["delFlag"].ToString();
			// The first segment of DeleteItemsID carries comma-separated item ids, and each one is
			// handled separately.
			string[] deleteIDs = ViewState["deleteIds"].ToString().Split(',');

			string strReturn = "";
			string strDel = "";
			string strErrMsg = "";

			// Flag "1" means delete and "2" means disable; every other value is treated as enable,
			// judging by the failure texts chosen.
			if (delFlag == "1")
			{
				strErrMsg = HRResource.GetResource("统计项目删除失败！", "009036041776");//"统计项目删除失败！";
			}
			else if (delFlag == "2")
			{
				strErrMsg = HRResource.GetResource("统计项目禁用失败！", "009036041777");//"统计项目禁用失败！";
			}
			else
			{
				strErrMsg = HRResource.GetResource("统计项目启用失败！", "009036041780");//"统计项目启用失败！";
			}

			for (int i = 0; i < deleteIDs.Length; i++ )
			{
				// Reference checks happen only for deletes; for disable or enable strReturn stays
				// "", so every item is processed.
				if (ViewState["delFlag"].ToString() == "1")
				{
					strReturn = BusiItem.IsReference(deleteIDs[i]);
				}

				if ( strReturn == "")
				{
					BusiItem.DelBusiItemByIds(deleteIDs[i], delFlag,
						ViewState["busiTypeId"].ToString().Trim());
				}
				else
				{
					// Each blocked item's text is appended with a trailing comma that is trimmed
					// below; for example "A," then "B," becomes "A,B".
					strDel = strDel + strReturn + ",";
				}
			}

			if (strDel != "")
			{
				strDel = strDel.Substring(0, strDel.Length - 1);
				// The message reads "[ A,B ] " followed by the localized referenced-by, data-kind
				// and cannot-delete phrases.
				string strScript = "[ " + strDel + " ] " + HRResource.GetResource("统计项目已被", "009036041781");
				if (ViewState["objTypeId"].ToString() == "2")
				{
					strScript += HRResource.GetResource("组织单元业务完成数据", "009036041732");
				}
				else
				{
					strScript += HRResource.GetResource("个人业务完成数据", "009036041731");
				}

				strScript += HRResource.GetResource("引用，不能删除！", "009036041733");
				// JavaScriptStringEncode escapes quotes and line breaks so the message cannot end
				// the alert's string literal early.
				ltscript.Text = "alert('" + HttpUtility.JavaScriptStringEncode(strScript) + "');m_dictReturn =true; window.close();";
				return;
			}
			ltscript.Text = "m_dictReturn =true; window.close();";
		}
	}
}
