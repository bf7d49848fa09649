/*
 * Backs a settings page for a grade statistic report, where the user picks a first key, an
 * optional second key and whether to show detail rows. On the first request, Page_Load reads the
 * current culture, fills both drop-down lists from a query on visible, fixed entity properties,
 * and then, if a SchemaId is passed, restores the saved choices from the schema's StatMode text.
 * The order matters: _mlanguage must be set before BindDropDownList reads it, and the lists must
 * be filled before SetSelected looks up values in them. Postbacks do nothing here, so the lists
 * are kept by view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using HRMSUIV92.UserControls;


namespace Kingdee.HR_SLWeb.SLSystem
{
	public class SLGradeStatisticReportStatSet : KDBasePage
	{
        protected System.Web.UI.WebControls.DropDownList drpFirstKey;
        protected System.Web.UI.WebControls.DropDownList drpSecondKey;
        protected System.Web.UI.WebControls.CheckBox chkIsShowDetail;

        /// <summary>
        /// Picks which name column supplies the item text. Page_Load replaces it with the
        /// lowercased culture name before any list is built.
        /// </summary>
        private string _mlanguage = "zh-chs";

        private void Page_Load(object sender, System.EventArgs e)
        {
            //添加ResourceManager
            base.PrepareResources(typeof(SLGradeStatisticReportStatSet));
            if (!Page.IsPostBack)
            {
                // The handle returned here is passed back to LogEnd once loading has finished, so
                // the two calls stay paired.
                int iStart = SystemManager.K3Log.LogStart(this);
                //获取当前语言
                this._mlanguage = Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower();
                //绑定下拉列表
                BindDropDownList();
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {                   
                    // new Guid throws a FormatException if the query value isn't GUID-formatted,
                    // and nothing here catches it.
                    Guid schemaid = new Guid(Request["SchemaId"].ToString());
                    SetSelected(schemaid);
                }

                SystemManager.K3Log.LogEnd(iStart,0);
            }
        }
        /// <summary>
        /// Runs the query once and builds both lists from the same rows, so the two lists offer the
        /// same properties with the property FID as the value. Only the second list also gets a
        /// blank leading item, so a second key can be left unset while a first key must always be
        /// chosen.
        /// </summary>
        public void BindDropDownList()
        {
            string strSql = "select proppool.FID,FFieldName,FFieldName_CHT,FFieldName_EN from HR_PL_EntityProp prop inner ";
            strSql+=" join HR_V_PL_EntityPropPool proppool on prop.FID = proppool.FID where prop.FisVisibled = 1 and proppool.FisFixed = 1";
            DbInfo db = new DbInfo();
            DataTable dt = new DataTable();
            db.RunSelectCommand(strSql, out dt);
            // The blank item is added before the loop, so it sits at index 0 of the second list
            // with value "". A stored empty second key will match it in SetSelected.
            ListItem orglist = new ListItem();
            orglist.Value = "";
            orglist.Text = "";
            this.drpSecondKey.Items.Add(orglist);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListItem listItem = new ListItem();
                // For a culture name other than the three handled here, the default case sets
                // neither text nor value, yet the item is still added to the list.
                switch (_mlanguage)
                {
                    case "zh-cht":
                        listItem.Text = dt.Rows[i]["FFieldName_CHT"].ToString();
                        listItem.Value = dt.Rows[i]["FID"].ToString();
                        break;
                    case "en":
                        listItem.Text = dt.Rows[i]["FFieldName_EN"].ToString();
                        listItem.Value = dt.Rows[i]["FID"].ToString();
                        break;
                    case "zh-chs":
                        listItem.Text = dt.Rows[i]["FFieldName"].ToString();
                        listItem.Value = dt.Rows[i]["FID"].ToString();
                        break;
                    default:
                        break;

                }

                this.drpFirstKey.Items.Add(listItem);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListItem listItem = new ListItem();
                switch (_mlanguage)
                {
                    case "zh-cht":
                        listItem.Text = dt.Rows[i]["FFieldName_CHT"].ToString();
                        listItem.Value = dt.Rows[i]["FID"].ToString();
                        break;
                    case "en":
                        listItem.Text = dt.Rows[i]["FFieldName_EN"].ToString();
                        listItem.Value = dt.Rows[i]["FID"].ToString();
                        break;
                    case "zh-chs":
                        listItem.Text = dt.Rows[i]["FFieldName"].ToString();
                        listItem.Value = dt.Rows[i]["FID"].ToString();
                        break;
                    default:
                        break;

                }
                this.drpSecondKey.Items.Add(listItem);
            }
        }
        /// <summary>
        /// Loads the schema, takes its StatMode text and splits it on '~' into first key, second
        /// key and show-detail flag. For example, "F1~F2~true" selects F1 and F2 and ticks the
        /// checkbox. With fewer than three parts, the array indexing throws and nothing here
        /// catches it.
        /// </summary>
        public void SetSelected(Guid guidSchemaID)
        {
            ISchema schema = SchemaFactory.Instance.CreateSchema(guidSchemaID);
            SchemaContentParser p = new SchemaContentParser(schema.Content, false);
            string strStatMode = p.StatMode.InnerText;
            string[] strStatModeArr = strStatMode.Split(new char[] { '~' });
            string strFirstKey = strStatModeArr[0];
            string strSecondKey = strStatModeArr[1];
            string strIsShowDetail = strStatModeArr[2];
            // FindByValue returns null when the stored key isn't in the list, which makes the
            // Selected assignment throw. The empty catch swallows that, so the list is left with
            // nothing explicitly selected because ClearSelection already ran.
            try{
                this.drpFirstKey.ClearSelection();
                this.drpFirstKey.Items.FindByValue(strFirstKey).Selected = true;
            }catch{}
            try{
            this.drpSecondKey.ClearSelection();
            this.drpSecondKey.Items.FindByValue(strSecondKey).Selected = true;
            }
            catch{}
            // The comparison is exact and case-sensitive, so only "true" ticks the box; "True" or
            // any other text leaves it unticked.
            if (strIsShowDetail == "true")
            {
                this.chkIsShowDetail.Checked = true;
            }
            else
            {
                this.chkIsShowDetail.Checked = false;
            }
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is already attached when
		/// the Load event fires.
		/// </summary>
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
