/*
 * A confirmation dialog for deleting period KPI categories, whose ids arrive comma-separated in
 * DeleteItemsID. The first request shows the full names of the KPI categories behind those ids. On
 * confirm, the group of the first id is used to load one table of all categories in that group,
 * and each id is then handled in turn. A category that is referenced is reported and kept. A
 * category with children is deleted only when IsAllChildDeletable accepts its whole subtree; any
 * other category is deleted. The reasons for kept items appear in an alert before the window
 * closes with m_dictReturn set to true.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.Appraisal
{
	public class PeriodKPICategoryDrop : Kingdee.HR.Base.KDBasePage
	{
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected global::System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected global::System.Web.UI.WebControls.Literal ltscript;
     
		private void Page_Load(object sender, System.EventArgs e)
		{
             PrepareResources(typeof(PeriodKPICategoryDrop));

            if (!IsPostBack)
            {

                //显示信息
                if (Request.Params["DeleteItemsID"] == null || Request.Params["DeleteItemsID"] == "")
                {
                    // With no ids there is nothing to list, and the info literal stays empty.
                    return;
                }
               
                string ids = Request.Params["DeleteItemsID"];
                string[] deleteitemsids = ids.Split(',');
                PeriodKPICategory item;
                KPICategory   category;
                
                foreach (string id in deleteitemsids)
                {
                    if (id != null && id != string.Empty)
                    {
                       
                        item = PeriodKPICategory.GetPeriodKPICategory(new Guid(id));
                        category = KPICategory.GetKPICategory(item.KPICategoryID);
                       
                        // The literal itself serves as the accumulator, so the first name goes in
                        // without a leading comma.
                        if (ltDeleteItemInfo.Text != "")
                        {
                            ltDeleteItemInfo.Text += ",";
                        }

                        // HTML-encoded because the literal writes raw markup into the page.
                        ltDeleteItemInfo.Text += HttpUtility.HtmlEncode(category.FullName);

                    }
                }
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");

        }
		#endregion
        
        /// <summary>
        /// 判断该类型下面所有的子级类型是否完全包含在删除的列表中
        /// </summary>
        /// <param name="childRowList"></param>
        /// <param name="deleteitemsid"></param>
        /// <returns></returns>
        private bool IsAllChildInclude(DataRow[] childRowList,string deleteitemsid)
        {
            // Starts true, so an empty child list counts as fully included.
            bool b = true;
            string categoryid;
            foreach (DataRow childrow in childRowList)
            {
                categoryid = childrow["CategoryID"].ToString();
                // Membership is tested by substring search on the raw comma-separated request
                // string. For example, with "a,b" a child id "b" is found, and one that is absent
                // gives -1, which ends the scan.
                if (deleteitemsid.IndexOf(categoryid) == -1)
                {
                    b = false;
                    break;
                }
            }
            return b;
           
        }

        /// <summary>
        /// Recurses down the tree and returns false as soon as any descendant is missing from the
        /// request, is referenced, or has children that fail the same test. For parent P with child
        /// C and grandchild G, the request "P,C,G" with no references gives true. Leaving out G
        /// gives false.
        /// </summary>
        private bool IsAllChildDeletable(DataRow[] childRowList, string deleteitemsid, DataTable periodKPICategoryList)
        {
            if (!IsAllChildInclude(childRowList, deleteitemsid))
            {
                return false;
            }
            foreach (DataRow childrow in childRowList)
            {
                // The recursion looks up grandchildren in periodKPICategoryList, which is loaded
                // once by the caller, so the tree it sees does not change while deletions run.
                Guid childId = new Guid(childrow["CategoryID"].ToString());
                if (PeriodKPICategory.IsExistRef(childId))
                {
                    return false;
                }
                DataRow[] grandChildRowList = null;
                if (PeriodKPICategory.IsHasChildCategory(childId, periodKPICategoryList, ref grandChildRowList)
                    && !IsAllChildDeletable(grandChildRowList, deleteitemsid, periodKPICategoryList))
                {
                    return false;
                }
            }
            return true;
        }

        private static string JsEncode(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            
            string deleteitemsid;
            string canNotdelItems="";
            string haveLeave="";
            deleteitemsid = Request.Params["DeleteItemsID"];
            string[] deleteitemsids = deleteitemsid.Split(',');
            DataRow[] childRowList=null;
            // The group is taken from the first id only, so this entry must be a valid GUID. The
            // later checks assume every id belongs to that same group.
            PeriodKPICategory item =PeriodKPICategory.GetPeriodKPICategory(new Guid(deleteitemsids[0]));
            Guid groupId = item.GroupID;
            PeriodKPICategoryGroup group = PeriodKPICategoryGroup.GetPeriodKPICategoryGroupWithoutKPICategory(groupId);
            // Read once, before any deletion. Child rows therefore stay in this table even after
            // those children are deleted earlier in the loop, and parent checks see the tree as it
            // was when the click started.
            DataTable periodKPICategoryList = PeriodKPICategory.DataTableListInGroup(groupId);


            foreach (string perkpicategoryid in deleteitemsids)
            {
                if (perkpicategoryid != null && perkpicategoryid != string.Empty)
                {
                    if (PeriodKPICategory.IsExistRef(new Guid(perkpicategoryid)))//如果该类型已经被下面的指标库引用了引用,不能删
                    {
                                                
                        PeriodKPICategory perKPIItem = PeriodKPICategory.GetPeriodKPICategory(new Guid(perkpicategoryid));
                        KPICategory kpiItem = KPICategory.GetKPICategory(perKPIItem.KPICategoryID);
                        
                        if (haveLeave != "")
                        {
                            haveLeave += ",";
                        }
                        // Only the name is recorded; a referenced category is never deleted,
                        // whatever its children are.
                        haveLeave += kpiItem.FullName;

                    }
                    else if (PeriodKPICategory.IsHasChildCategory(new Guid(perkpicategoryid), periodKPICategoryList, ref childRowList))
                    {
                        // A parent is deleted only when every child is in the same request and can itself be
                        // deleted; otherwise it is reported, and its selected children may still be deleted
                        // on their own.
                        if (!IsAllChildDeletable(childRowList, deleteitemsid, periodKPICategoryList))
                        {
                            PeriodKPICategory perKPIItem = PeriodKPICategory.GetPeriodKPICategory(new Guid(perkpicategoryid));
                            KPICategory kpiItem = KPICategory.GetKPICategory(perKPIItem.KPICategoryID);
                         
                            if (canNotdelItems!= "")
                            {
                                canNotdelItems += ",";
                            }
                            // This category is kept, but its selected children are still handled
                            // on their own turns in the loop.
                            canNotdelItems += kpiItem.FullName;

                        }
                        else
                        {
                            PeriodKPICategory perKPIItem = PeriodKPICategory.GetPeriodKPICategory(new Guid(perkpicategoryid));
                            PeriodKPICategory.Delete(new Guid(perkpicategoryid));
                        }
                        
                    }
                    else
                    {
                        PeriodKPICategory perKPIItem = PeriodKPICategory.GetPeriodKPICategory(new Guid(perkpicategoryid));
                        // A category that is neither referenced nor has children is deleted
                        // straight away.
                        PeriodKPICategory.Delete(new Guid(perkpicategoryid));
                    }
                }
            }
            
            // Names in either list mean some items were kept, and the user is told why before the
            // window closes.
            if (haveLeave!=""||canNotdelItems.Trim().Length>0  )// 如果有下级类型不能删除
            {
                string remind="";
                if (canNotdelItems.Trim().Length > 0)
                {
                    // Category names are not HTML-encoded here because they end up in a JavaScript
                    // string; JsEncode below escapes them.
                    remind = remind + HRResource.GetResource(" 以下类型：[", "009036043068")+ canNotdelItems + HRResource.GetResource("]有下级类型，不允许删除！", "009036043070");
                }
                if (haveLeave!="")
                {
                    remind = remind + HRResource.GetResource(" 以下类型：[", "009036043068") + haveLeave + HRResource.GetResource("]在周期中已经引入绩效指标，请先删除引入的绩效指标！", "009036043069");
                }

                // The window closes with m_dictReturn = true even when some items were kept,
                // because others in the same request may have been deleted.
                ltscript.Text = "alert('"+JsEncode(remind)+"');m_dictReturn = true;window.close();";
                
            }
            else
            {
                ltscript.Text = "m_dictReturn = true;window.close();";
            }
            
        }
    }
}
