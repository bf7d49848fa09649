/*
 * Confirmation page that applies one operation (delete, disable, enable and similar, chosen by a
 * flag) to plan periods. On first load it parses the request's DeleteItemsID parameter as
 * "ids|flag", stores both parts in ViewState and shows the names of the affected periods. The
 * confirm button's handler reads those values back, runs the operation for each id and writes
 * script that closes the window. Page_Load must have stored the values on the first request,
 * because the click handler reads them back without checking for null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// 我的计划－我的计划期间－删除
    /// </summary>
    public class MyPlanPeriodDrop : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Literal ltDeleteItemInfo;
        protected Literal ltscript;

        #region OnLoad

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(MyPlanPeriodDrop));//获取多语言
            // The permission is checked before any parameter is read, using the same permission as
            // the period settings list.
            this.ValidatePermission(new Guid("431a6554-dfec-4e7d-9a82-fd379d20dfae"));//与期间设置列表同一权限
            if (!IsPostBack)
            {
                try
                {
                    // The parameter is expected as "ids|flag". For example, "a,b|1" gives ids
                    // "a,b" and flag "1"; the ids are split on commas later, in the click handler.
                    string strDeleteItemsID = Request.Params["DeleteItemsID"].ToString();//删除的ID
                    string[] arrDeleId;

                    arrDeleId = strDeleteItemsID.Split(new char[] { '|' });
                    string strId = arrDeleId[0].Trim();
                    // If the parameter is missing or has no '|', the resulting exception is caught
                    // below and deleteIds becomes empty.
                    string strFlag = arrDeleId[1].Trim();

                    #region
                    /*
                     * 操作标识
                     * 删除 1
                     * 禁止 2
                     * 启用 3
                     * 可填写启用 4
                     * 不可填写启用 5
                     * 
                     */
                    #endregion

                    ViewState["deleteIds"] = strId;
                    ViewState["delFlag"] = strFlag;

                }
                catch
                {
                    ViewState["deleteIds"] = "";
                }

                // When there are no ids, the name lookup is skipped and no item info is shown.
                if (ViewState["deleteIds"].ToString() == "")
                    return;

                ltDeleteItemInfo.Text = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetNameByIds(ViewState["deleteIds"].ToString());
            }
        }
        #endregion

        #region OnInit

        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place before the Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009036039997");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }

        #endregion

        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            //操作标识
            string strFlag = ViewState["delFlag"].ToString();

            string[] arrDeleId;
            // Each comma-separated id is handled separately in the loop below.
            arrDeleId = ViewState["deleteIds"].ToString().Split(new char[] { ',' });

            string strMsg = "";
            string strListName = "";
            string strFailMsg = "";

            switch (strFlag)
            { 
                //删除 1
                case "1":
                    strFailMsg =HRResource.GetResource("删除失败！","009036040002");
                    break;
                //禁止 2
                case "2":
                    strFailMsg = HRResource.GetResource("禁止失败！", "009036040003");
                    break;
                //启用 3
                case "3":
                    strFailMsg = HRResource.GetResource("启用失败！", "009036040004");
                    break;
                //可填写启用 4
                case "4":
                    strFailMsg = HRResource.GetResource("可填写启用失败！", "009036040007");
                    break;
                //不可填写启用 5
                case "5":
                    strFailMsg = HRResource.GetResource("不可填写启用失败！", "009036040008");
                    break;
            }

            for (int i = 0; i < arrDeleId.Length; i++)
            {
                // Only delete (flag 1) checks for references; for other flags strListName stays
                // empty, so the operation is called for each id.
                if (ViewState["delFlag"].ToString() == "1")
                {
                    strListName = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.IsReference(arrDeleId[i]);
                }

                // A non-empty name means the period is referenced, so the operation is not called
                // for it and its name is collected instead.
                if (strListName == "")
                {
                    Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.DelDataByIds(arrDeleId[i], strFlag);
                }
                else
                {
                    if (strMsg != "")
                        strMsg += ",";
                    strMsg += strListName; 
                }

            }

            // Periods with no reference have already been processed by this point. The collected
            // names of referenced periods are joined, e.g. "A,B", into one alert.
            if (strMsg != "")
            {
                string strShowMsg = HRResource.GetResource("计划期间【", "009036040005") + strMsg + HRResource.GetResource("】已被引用，不能删除！", "009036040006");
              // JavaScriptStringEncode escapes quotes so the message can sit inside the
              // single-quoted alert literal; m_dictReturn is set before the window closes in both
              // branches.
              this.ltscript.Text = "alert('"+HttpUtility.JavaScriptStringEncode(strShowMsg)+"');m_dictReturn =true; window.close();";
                return;
            }

            this.ltscript.Text = "m_dictReturn =true; window.close();";
                return;
        }
    }
}
