/*
 * Handles a dialog that deletes, disables or enables business types. The first request parses one
 * "|"-separated DeleteItemsID parameter into the IDs, object type and action flag, keeps them in
 * view state, and shows the names of the chosen items. On confirm, each comma-separated ID is
 * processed. With the delete flag, IDs that are still referenced are skipped and reported
 * together. The dialog then sets m_dictReturn to true and closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 业务类别删除禁用启用页面
    /// </summary>
    #region hybrid
    public class BusiTypeDrop : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Literal ltDeleteItemInfo;
        protected Literal ltscript;
        protected BusiType _busiType;

        #region 属性
        /// <summary>
        /// 业务类别ID
        /// </summary>
        protected Guid BusiTypeID
        {
            // Reading this before it has been set throws, because the view state entry is null.
            get
            {
                return new Guid(ViewState["BusiTypeID"].ToString());
            }
            set { ViewState["BusiTypeID"] = value; }
        }

        #endregion
        /// <summary>
        /// 初始化
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BusiTypeDrop));
            if (!IsPostBack)
            {
                try
                {
                    string binfo;
                    string delFlag;
                    // Expected form is "ids|objType|flag", e.g. "id1,id2|2|1"; a missing parameter
                    // or too few parts falls into the catch below.
                    binfo = Request.Params["DeleteItemsID"].ToString();

                    string[] info = binfo.Split('|');
                    string deleteIds = info[0].Trim();
                    string objTypeId = info[1].Trim();//0:人员业务类型；1：组织单元业务类型
                    delFlag = info[2].Trim(); //1:delete 2:disable
                    // Only "2" is kept as-is; every other value is stored as "1", which later
                    // picks the wording of the reference message.
                    if (objTypeId == "2")
                    {
                        ViewState["objTypeId"] = "2";
                    }
                    else
                    {
                        ViewState["objTypeId"] = "1";
                    } 
                    
                    ViewState["deleteIds"] = deleteIds;
                    ViewState["delFlag"] = delFlag;

                }
                catch
                {
                    // On a malformed parameter the ID list is left empty, so the early return
                    // below skips loading the names.
                    ViewState["objTypeId"] = "1";
                    ViewState["deleteIds"] = "";
                }
                //查看ID是否为空
                if (ViewState["deleteIds"].ToString() == "")
                {
                    return;
                }
                ltDeleteItemInfo.Text = BusiType.getNameByIds(ViewState["deleteIds"].ToString());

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
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        #region 按键事件
        private void imgBtnSure_Click(object sender, System.EventArgs obj)
        {
            string temp = ViewState["delFlag"].ToString();
            string strDelete;
            if (temp == "1")
            {
                strDelete = HRResource.GetResource("业务类别删除失败！", "009036041812");
            }
            else if (temp == "2")
            {
                strDelete = HRResource.GetResource("业务类别禁用失败！", "009036041813");
            }
            else
            {
                strDelete = HRResource.GetResource("启用失败！", "009036040004");
            }


            // IDs are comma-separated here, unlike the "|" used for the outer parameter.
            string[] info = ViewState["deleteIds"].ToString().Split(',');  //分割字符
            string strIdTemp = "";
            string strIdTemp1 = "";

            for (int i = 0; i < info.Length; i++)
            {
                // Only deletion checks references; for disable and enable, strIdTemp stays empty,
                // so every ID goes straight to DelBusiTypeByIds with the flag.
                if (this.ViewState["delFlag"].ToString() == "1")//delete
                {
                    // A non-empty result means the type is referenced; that text is collected
                    // instead of deleting.
                    strIdTemp = BusiType.IsReference(info[i]);
                }
                if (strIdTemp == "")
                {
                    BusiType.DelBusiTypeByIds(info[i], temp);
                }
                else
                {
                    strIdTemp1 = strIdTemp1 + strIdTemp + ",";
                }

            }
            //删除过程中是否有删除失败的情况出现
            if (strIdTemp1 != "")
            {
                // Drops the trailing comma, e.g. "A,B," becomes "A,B".
                strIdTemp1 = strIdTemp1.Substring(0, strIdTemp1.Length - 1);
                string strInfo;

                strInfo = "[ " + strIdTemp1 + " ] " + HRResource.GetResource("业务类别已被", "009036041816");
                if (this.ViewState["objTypeId"].ToString() == "2")
                {
                    strInfo += HRResource.GetResource("组织单元业务完成数据", "009036041732");
                }
                else
                {
                    strInfo += HRResource.GetResource("个人业务完成数据", "009036041731");
                }
                strInfo += HRResource.GetResource("引用，不能删除！", "009036041733");
                // The message is JavaScript-encoded before being put in the alert, and the dialog
                // still returns true and closes after reporting the referenced types.
                ltscript.Text = "alert('" + HttpUtility.JavaScriptStringEncode(strInfo) + "');" + "m_dictReturn =true; window.close();";
                return;
            }
            ltscript.Text = "m_dictReturn =true; window.close();";
        }
        #endregion

    }
    #endregion
}
