/*
 * Lists training-activity messages in a grid and lets the user filter them, delete one or publish
 * one. The constructor hooks Page_Init, which wires the grid's GetDataSource event and the button
 * clicks. On the first request Page_Load runs LoginLib.CheckDog, sets the headers, reads the
 * permission ranges and the flag request value, and binds the grid. Every bind goes through
 * dgItemList_GetDataSource, which splits the hidden Condition field on '|' into a filter and a
 * sort and passes both to dgItemList_DataSource. The delete and publish handlers act on the record
 * whose ID is in hdActivityMsgId, then rebind so the grid shows the change.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 模块名称：培训管理,培训活动发布
    /// 类名称：TrainActivityMsgList
    /// 功能说明：管理培训的活动发布
    /// </summary>
    public class TrainActivityMsgList : Kingdee.HR.Base.KDBasePage
    {

        #region 控件声明
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        #endregion

        #region 变量声明
        /// <summary>
        /// 过滤条件值项目Id
        /// </summary>
        protected HtmlInputHidden projectid;

        /// <summary>
        /// 未用
        /// </summary>
        protected LinkButton lbProject;

        /// <summary>
        /// 选择项
        /// </summary>
        protected HtmlInputHidden selectedid;

        /// <summary>
        /// 选择的活动发布记录ID
        /// </summary>
        protected HtmlInputHidden hdActivityMsgId;

        /// <summary>
        /// 查询按钮
        /// </summary>
        protected LinkButton lbQuery;

        /// <summary>
        /// 取消查询按钮
        /// </summary>
        protected LinkButton lbCancelQuery;

        /// <summary>
        /// 过滤条件
        /// </summary>
        protected HtmlInputHidden Condition;

        /// <summary>
        /// 删除按钮
        /// </summary>
        protected LinkButton lbnDelete;

        /// <summary>
        /// 信息发布
        /// </summary>
        protected LinkButton lbSend;

        /// <summary>
        /// js脚本显示用
        /// </summary>
        protected Literal ltscript;

        /// <summary>
        /// 第一次载入
        /// </summary>
        protected string FirstFlag;

        /// <summary>
        /// This is a plain field set only in Page_Load on the first request, so it does not hold a
        /// value across postbacks.
        /// </summary>
        private string[] _rangs; //范围数组
        #endregion

        #region 函数定义
        /// <summary>
        /// 获取范围
        /// </summary>
        /// <returns></returns>
        protected string GetRangeCodesString()
        {
            string resultFlag = string.Empty;
            int index;
            // The ranges are joined with commas, so {"A","B"} gives "A,B" and an empty array gives
            // an empty string.
            for (index = 0; index < _rangs.Length; index++)
            {
                if (index != 0)
                {
                    resultFlag += (",");
                }
                resultFlag += (_rangs[index]);
            }
            return resultFlag;
        }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public TrainActivityMsgList()
        {
            // Subscribing to Init here makes InitializeComponent run during Init, before Load, so
            // the grid and button handlers are attached in time for this request's events.
            this.Page.Init += new EventHandler(Page_Init);
        }

        /// <summary>
        /// 初始化DataGrid
        /// </summary>
        private void InitialGrid()
        {
            // Only columns 1 to 3 get localized headers, so the grid must keep this column order.
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("主题", "009039044412");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("内容", "009039044390");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("发布状态", "009039045281");
        }

        #endregion

        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TrainActivityMsgList));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训信息发布管理", "009039045280");
            // The check and the grid setup run only on the first request; postbacks rely on the
            // button handlers to rebind.
            if (!IsPostBack)
            {
                #region 加密锁校验
                try
                {
                    // If CheckDog throws, the user is redirected to the error page and the rest of
                    // the first-load setup, including the bind, is skipped.
                    LoginLib.CheckDog("px");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                #endregion
                this.InitialGrid();
                Guid func = new Guid("290588d3-fb3c-45b4-bf1d-43ad79387cec");//培训活动信息发布函数ID
                _rangs = WebUtils.GetUserPermissionRanges(func);
                // FirstFlag is read only on the first request; when it equals "initial" the first
                // bind shows an empty table.
                FirstFlag = Request["flag"];
                dgItemList.RequireGenerateAttributes.Add("sendFlagName","SendFlagName");

                // AutoSort is on for the normal bind; lbQuery_Click turns it off only while it
                // binds.
                dgItemList.AutoSort = true;
                this.dgItemList.DataBind();
            }
        }

        #endregion

        #region 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容
        /// <summary>
        /// 处理页的初始化事件
        /// </summary>
        /// <param name="sender">页</param>
        /// <param name="e">事件参数</param>
        private void Page_Init(object sender, EventArgs e)
        {
            this.InitializeComponent();
        }
        #endregion

        /// <summary>
        /// 处理DataGrid数据的数据源
        /// </summary>
        /// <param name="strCondition">过滤条件</param>
        /// <param name="strSort">排序条件</param>
        /// <returns>返回一个数据表</returns>
        protected DataTable dgItemList_DataSource(string strCondition, string strSort)
        {
            DataTable dt = new DataTable();
            // FirstFlag is a plain field, so it is null on postbacks and the query always runs
            // after the first load.
            if (FirstFlag != "initial")
            {
                dt = ActivityMsg.GetList(strCondition, strSort);
            }
            return dt;
        }

        /// <summary>
        /// 处理DataGrid必要的过滤条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            string strCondition = this.Condition.Value;
            // An empty Condition becomes "|" so that the split always gives two parts. For
            // example, "a=1|Name" gives filter "a=1" and sort "Name", and "" gives two empty
            // strings. A non-empty value without '|' would leave strRange[1] out of range.
            if (strCondition == "")
            {
                strCondition = "|";
            }
            string[] strRange = strCondition.Split('|');

            dg.DataSource = this.dgItemList_DataSource(strRange[0], strRange[1]);
            // Rows are keyed by the ID column of the table returned by ActivityMsg.GetList.
            dg.DataKeyField = "ID";
        }

        #region 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.lbCancelQuery.Click += new System.EventHandler(this.lbCancelQuery_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
            this.lbSend.Click += new System.EventHandler(this.lbSend_Click);
        }
        #endregion

        /// <summary>
        /// 响应点击查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            //去除指定排序的字段，转而使用过滤条件指定的排序
            dgItemList.AutoSort = false;
            dgItemList.DataBind();
            // AutoSort is turned back on after the bind, so later binds (after cancel, delete or
            // publish) use the grid's own sorting again.
            dgItemList.AutoSort = true;
        }

        /// <summary>
        /// 响应点击取消查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbCancelQuery_Click(object sender, System.EventArgs e)
        {
            // This handler does not clear Condition; the rebind uses whatever value was posted
            // back in it.
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// 响应删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbnDelete_Click(object sender, System.EventArgs e)
        {
            #region 删除培训活动发布记录
                 try
                {
                    // new Guid throws a FormatException on an empty or malformed hidden value;
                    // that error, like a failed Delete, is caught and shown as a warning.
                    Guid activityMsgId = new Guid(hdActivityMsgId.Value);
                    ActivityMsg obj = new ActivityMsg(activityMsgId);
                    obj.Delete();
                }
                catch (Exception ex)
                {
                     // Each script block gets a new GUID key, so it is never skipped as a
                     // duplicate of a block already registered in this request.
                     this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message));
                }
	        #endregion
             // The grid is rebound whether or not the delete succeeded.
             dgItemList.DataBind();
        }

        /// <summary>
        ///  响应信息发布按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSend_Click(object sender, System.EventArgs e)
        {
            #region 信息发布
            try
            {
                Guid activityMsgId = new Guid(hdActivityMsgId.Value);
                ActivityMsg obj = new ActivityMsg(activityMsgId);
                // Publishing sets SendFlag to true on the loaded record and saves it; the success
                // notice is registered only if Save returns without throwing.
                obj.SendFlag = true;
                obj.Save();

                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", Kingdee.ERP.HRMS.Common.HRResource.GetResource("信息发布成功！", "009039045282"), ""));
            }
            catch (Exception ex)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message));
            }
            #endregion
            // The grid is rebound after both success and failure, so it reflects the saved send
            // state.
            dgItemList.DataBind();
        }
    }
}
