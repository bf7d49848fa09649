/*
 * Lists the KPI categories assigned to one appraisal group of a period, with their weights, and
 * lets the user add categories to that group. Page_Load reads periodId and groupid from the query
 * string, then decides whether the types may still change. Changes are blocked when the page is
 * read-only, when the group already has period KPIs, or when the period already has objectives.
 * Only when changes are allowed does the grid get the client delete and modify hooks. Adding posts
 * the chosen ids back through a hidden field, inserts the missing ones with an unset weight of -1
 * and rebinds; Transfer shows that -1 as blank.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// The code-behind class for the PeriodKPICategoryList page. 
	/// </summary>
	public class PeriodKPICategoryList : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Parsed from the query string on every request; stays Guid.Empty when the value is
        /// missing.
        /// </summary>
        protected Guid _periodId;
        protected Guid _groupId;
        protected KDGrid dgItemList;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectItemIds;
        /// <summary>
        /// Filled by client script with the chosen category ids, each id followed by a comma.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdKPICategoryIds;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbAddKPICategory;

        #region 事件定义
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodKPICategoryList));
            // 显示标题
            MyBanner1.text = HRResource.GetResource("指标类型", "009036042253");

            // 加入检查，用户是否已经进入到指标管理，如果已经进后，不能修改类型和权重的问题
            // 由于前台类型是一个div包裹着的，一个是修改类型和权重的问题，一个是输入的问题，后面问题，下面事件执行不了，
            // 修改类型和权重的问题，下面问题已经执行不了转移到javascript执行了

            if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != "")
                _periodId = new System.Guid(Request.QueryString["periodId"]);
                
            else
                ltscript.Text = "alert('" + HRResource.GetResource(" 周期periodId不能为空！","009036042809") + "');window.close();";


            // A missing id only queues an alert-and-close script; the rest of Page_Load runs on
            // with Guid.Empty.
            if (Request.QueryString["groupid"] != null && Request.QueryString["groupid"] != "")
                _groupId = new Guid(Request.QueryString["groupid"]);
            else
                ltscript.Text = "alert('" + HRResource.GetResource("分组Id不能为空！","009036043076") +  "');window.close();";

            // 是否还可以修改指标类型
            bool bCanModifyType = true;
            // Read-only mode skips both lookups and just disables changes. When both checks below
            // hit, the period message replaces the group message, because each assignment
            // overwrites ltscript.Text.
            if (Request["readonly"] != "true")
            {
                // 目标表中的关于分组的已经有数据了
                ArrayList periodKPIList = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPI.GetListInGroup(_groupId);
                if (periodKPIList.Count > 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该分组已经引用绩效指标，不能设置类型！ ","009036043077") + "');showtoolbar();";
                    bCanModifyType = false;
                }

                // 考虑另外一种情况。我的目标考核的时候考核上面没有设定指标，暂时也无法更改类型
                if (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Objective.IsExistPeriod(_periodId))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该周期在“我的目标”中已经建立绩效指标，不能设置类型！","009036043073") + "');showtoolbar();";
                    bCanModifyType = false;
                }

            }
            else
            {
                bCanModifyType = false;
            }

            if (!this.IsPostBack)
            {
                // 确定数据表中显示的列头
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("类型名称", "009036041998");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("权重","009036039574");

                // 设置是否可以修改指标类型
                if (bCanModifyType)
                {   //当按下del键时，执行dele功能
                    // These client hooks are added only when types can still change, so a locked
                    // group gets no keyboard delete and no row-select edit.
                    dgItemList.Attributes.Add("ondeletekeydown", "f_delete();");
                    //当右键高亮显示行时，执行修改功能
                    dgItemList.Attributes.Add("onrowselected", "f_modify();");
                }
                // 数据绑定
                dgItemList.DataBind();
            }
        }
        #endregion

		#region 业务处理
        protected System.Collections.ArrayList GetDatasource()
        {
            // Grid data is the category list of the current group.
            return Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory.ListInGroup(_groupId);
        }
		#endregion

        #region INIT control
		/// <summary>
		/// 设置列表的数据源。
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = this.GetDatasource();
			dgItemList.DataKeyField = "ID";
		}
		/// <summary>
		/// Raise the Init event.
		/// </summary>
		/// <param name="e">Event data.</param>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method.
		/// </summary>
		private void InitializeComponent()
		{
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbAddKPICategory.Click += new System.EventHandler(this.lbAddKPICategory_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        protected string GetKPICategoryName(Guid id)
        {
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory kpiCategory = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory.GetKPICategory(id);
            // Returns the full name of the category looked up by id.
            return kpiCategory.FullName;
        }

        #region 事件定义
        protected void lbAddKPICategory_Click(object sender, System.EventArgs e)
        {

            string strKPICategoryIds = hdKPICategoryIds.Value;
            // 去掉最后的逗号
            string[] strIds = strKPICategoryIds.Split(',');

            Guid groupId = Guid.Empty;

            // The loop stops one short because the value ends with a comma: "g1,g2," splits into
            // g1, g2 and an empty string, so only g1 and g2 are read. An empty field splits into
            // one empty string, and the loop never runs.
            for (int i = 0; i < strIds.Length - 1; i++)
            {
                // groupId is only assigned inside the loop, so it stays Guid.Empty when no ids
                // were posted, and the weight block below is skipped.
                groupId = _groupId;
                // Ids already in the group are skipped, so posting a duplicate inserts nothing.
                if(Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory.IsExistGroupCategory(groupId, new System.Guid(strIds[i])) == false)
                {
                    // 没有存在的话　
                    Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory periodKPICategory = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategory();
                    periodKPICategory.GroupID = groupId;
                    periodKPICategory.KPICategoryID = new System.Guid(strIds[i]);
                    periodKPICategory.Weight = -1;//第一次添加时权重按产品要求显示为空（基础管理平台中：增加则为以-1存在）
                    periodKPICategory.Insert();
                }
               
            }

            // 在分组表中设置分组为需要重新设置权重
            if ( groupId != System.Guid.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategoryGroup periodKPICategoryGroup = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(groupId);
                // The notice that weights must be set again appears only when the group's
                // SetWeightFlag was true.
                if(periodKPICategoryGroup.SetWeightFlag == true)
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource(" 增删类型后必须重新设置权重！ ", "009036043074"), ""));
                    //  增删类型后必须重新设置权重！
                }
                periodKPICategoryGroup.SetWeightFlag = false;
            }

            // Rebinding reloads the grid so the newly inserted categories appear.
            dgItemList.DataBind();
        }

          //解决周期考核指标权重“-1”，这里强制设定为空
        protected string Transfer(decimal weight)
        {
            string weigth; 

            // -1 is the weight given to newly added categories and shows as an empty cell. Any
            // other value gets a percent sign; for example, 25 becomes "25%".
            if (weight == -1)
            {
                weigth = "";
            }
            else
            {
                weigth = Convert.ToString(weight) + "%";
            }
            return weigth;
        }

        protected void lbDelete_Click(object sender, System.EventArgs e)
        {
        }
        #endregion
	}
}
