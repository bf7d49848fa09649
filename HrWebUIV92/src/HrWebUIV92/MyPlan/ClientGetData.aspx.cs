/*
 * Serves plain-text answers to client-side requests about plan work items, plan periods and
 * competency levels. Page_Load picks the operation from the source request parameter. Each
 * operation reads an XML document posted in the request body and takes the root element's inner
 * text as its argument; for getCmpStandardXml the parsing happens in Init_CmpStandard. Each helper
 * calls a business facade and returns a string, often "true" or "false". That string replaces any
 * page output and ends the response.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.MyPlan
{
    public class ClientGetData : Kingdee.HR.Base.KDBasePage
    {
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ClientGetData));//准备资源

            string returnValue = "";
            string source = Request["source"];//提交标志符，用于区分不同业务
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced in the posted XML are not
            // fetched.
            xmldoc.XmlResolver = null;

            // A missing or unrecognised source matches no case, and the response body is then
            // empty.
            switch (source)
            {
                case "deleteWorkItemData"://删除工作项
                    xmldoc.Load(Request.InputStream);
                    string deleteIds = xmldoc.DocumentElement.InnerText;
                    returnValue = doDeleteWorkItemData(deleteIds);
                    break;

                case "getEndTime":
                    xmldoc.Load(Request.InputStream);
                    string fieldId = xmldoc.DocumentElement.InnerText;
                    returnValue = GetEndTime(fieldId);
                    break;

                case "getLastPeriodId":
                    xmldoc.Load(Request.InputStream);
                    string currentIntervalId = xmldoc.DocumentElement.InnerText;
                    returnValue = GetLastPeriodId(currentIntervalId);
                    break;

                case "getCmpStandardXml":
                    returnValue = Init_CmpStandard();
                    break;

                //--申诉时以是否规划布禁用工作项
                case "deactivateObject":
                    xmldoc.Load(Request.InputStream);
                    string workItems = xmldoc.DocumentElement.InnerText;
                    returnValue = DeactivateObject(workItems);
                    break;
                //--申诉时判断是否有数据已阶段审定
                case "isIssured":
                    xmldoc.Load(Request.InputStream);
                    string planItemId = xmldoc.DocumentElement.InnerText;
                    returnValue = IsIssured(planItemId);
                    break;
                //是否有工作项是已经末调整过的
                case "IsDeleteWorkItem":
                    xmldoc.Load(Request.InputStream);
                    string deleteItemIds = xmldoc.DocumentElement.InnerText;
                    returnValue = IsDeleteWorkItem(deleteItemIds);
                    break;
       
            }

            // Clear discards buffered page markup so the body holds only the result string; End
            // then stops the rest of the page processing.
            Response.Clear();
            Response.Write(returnValue);
            Response.End();

        }

        /// <summary>
        /// 初始化胜任能力级别定义
        /// </summary>
        /// <returns></returns>
        private string Init_CmpStandard()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(Request.InputStream);

            // An empty or whitespace-only type ID returns "" before new Guid could be called on
            // it.
            string typeId = xmldoc.DocumentElement.InnerText;
            if (typeId.Trim() == "")
            {
                return "";
            }

            ArrayList list = CompetencyStandard.List(new Guid(typeId));
            // Two strings are built side by side, level names and level IDs, each joined with "|,"
            // and with no separator before the first item. The result is the names, then "$,",
            // then the IDs. Example: levels A (ID 1) and B (ID 2) give "A|,B$,1|,2", and no levels
            // give "$,".
            string standardFilterValue = "";
            string standardFieldNames = "";
            foreach (CompetencyStandard cs in list)
            {
                //--12.6 过滤值
                if (standardFilterValue != "")
                {
                    standardFilterValue += "|,";
                }
                standardFilterValue += cs.LevelName;

                //--12.6 字段
                if (standardFieldNames != "")
                {
                    standardFieldNames += "|,";
                }
                standardFieldNames += cs.LevelID;
            }

            return standardFilterValue + "$," + standardFieldNames;
        }

        /// <summary>
        /// 删除工作任务（要判断是是已发布）
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private string doDeleteWorkItemData(string ids)
        {
            // An empty ID list returns "false" without calling the facade. Otherwise "true" comes
            // back unless DeleteWorkItemData throws, which is not caught here.
            if (ids != "")
            {

                //删除工作任务（要判断是是已发布）
                WorkItem.DeleteWorkItemData(ids);
                return "true";
            }

            return "false";
        }

        /// <summary>
        /// 返回结束日期
        /// </summary>
        /// <param name="fieldId"></param>
        /// <returns></returns>
        private string GetEndTime(string fieldId)
        {
            // The interval and start time come from request parameters, not from the posted XML.
            // When either is empty, "" is returned; otherwise the facade produces the end date
            // string.
            string intervalId = Request["intervalId"];
            string paraStartTime = Request["startTime"];
            string endTimeStr = "";
            
            if (intervalId != "" && paraStartTime != "")
            {
                //根据周期类型计算返回结束日期（下一个周期的开始日期-.一天）
                endTimeStr = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetPeriodEndTime(new Guid(intervalId), DateTime.Parse(paraStartTime));              
            }

            return endTimeStr;
           
        }

        /// <summary>
        /// GetLastPeriodId
        /// </summary>
        /// <param name="currentPeriodId"></param>
        /// <returns></returns>
        private string GetLastPeriodId(string currentPeriodId)
        {          
            // Passes the ID through unchanged and returns the facade's string as it is.
            return Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetLastPeriodIdByCurrentId(currentPeriodId);
        }

        /// <summary>
        /// 申诉时以是否规划布禁用工作项
        /// </summary>
        /// <param name="planItemIds">规划布的主键</param>
        /// <returns>能能是否有数据发布成功</returns>
        private string DeactivateObject(string planItemIds)
        {
            // An exception from the facade becomes "false"; otherwise "true" is returned.
            try
            {
                WorkItem.DeactivateObject(planItemIds);
            
                return "true";
            }
            catch
            {
                return "false";
            }
                       
        }

        /// <summary>
        /// 判断规划布数据是否已阶段审定，是则不能修改
        /// </summary>
        /// <param name="planItemIds"></param>
        /// <returns></returns>
        private string IsIssured(string planItemIds)
        {          
            // An exception and a negative answer both give "false", so the client cannot tell them
            // apart.
            try
            {
                if (WorkItem.IsIssured(planItemIds, 1))
                {
                    return "true";
                }

                return "false";
            }
            catch
            {
                return "false";
            }
        }

        /// <summary>
        /// 判断是否能删除工作项
        /// </summary>
        /// <param name="planItemIds"></param>
        /// <returns></returns>
        private string IsDeleteWorkItem(string planItemIds)
        {
            // Follows the same pattern as IsIssured: "true" only when the facade answers yes
            // without throwing.
            try
            {
                if(WorkItem.IsDeleteWorkItem(planItemIds)){
                    return "true";
                }

                return "false";
            } 
            catch
            {
                return "false";
            }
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
