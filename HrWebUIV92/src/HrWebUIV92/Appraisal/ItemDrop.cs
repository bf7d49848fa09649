/*
 * Confirms and performs deletion of appraisal items whose IDs arrive as a comma-separated
 * DeleteItemsID request value. On the first request, Page_Load shows the names of those items. The
 * OK button re-reads the same value and deletes each item only when ItemObj reports no reference
 * to it. Names of referenced items are gathered into one alert, and in every case the returned
 * script sets m_dictReturn and closes the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 删除
    /// </summary>
    public class ItemDrop : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Reads ViewState["ItemID"] back as a Guid. The getter throws when nothing has been
        /// stored.
        /// </summary>
        protected Guid ItemID
        {
            get
            {
                return new Guid(ViewState["ItemID"].ToString());
            }
            set
            {
                ViewState["ItemID"] = value;
            }
        }

        protected ItemType _itemType;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ItemDrop));
            if (!IsPostBack)
            {
                // Without DeleteItemsID, the name literal keeps its markup text.
                if (Request.Params["DeleteItemsID"] == null || Request.Params["DeleteItemsID"] == "")
                {
                    return;
                }
                string sItemId = Request.Params["DeleteItemsID"];
                ltDeleteItemInfo.Text = ItemObj.getNameByIds(sItemId);

            }

        }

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
            this.imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009036039997");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }

        private void imgBtnSure_Click(object sender, EventArgs e)
        {
            // Read again from the request rather than from ViewState, so the postback must still
            // carry DeleteItemsID.
            string sItemId = Request.Params["DeleteItemsID"];
            string sRefShowName = "";

            try
            {
                //判断是否指标被引用
                string sRefByName = "";
                // Each ID is handled on its own, so one referenced item does not stop the others.
                // For example, with "a,b" where only b is referenced, a is deleted and b is
                // reported.
                string[] sItemIds = sItemId.Split(',');
                string FieldId = "";
                for (int i = 0; i < sItemIds.Length; i++)
                {
                    sRefByName = ItemObj.GetReferenceName(sItemIds[i]);
                    if (sRefByName == "")
                    {
                        //根据IDS找到对应的FieldId
                        FieldId = ItemObj.GetFieldIdByItemIds(sItemIds[i]);

                        // The item's field is dropped with TableField.DropField before the item
                        // and its scheme links are removed. An item with no field ID skips the
                        // drop.
                        if (FieldId != "")
                        {
                            //对指标进行物理删除
                            TableField.DropField(new Guid(FieldId));
                        }
                        //删除指标，并删除指标和方案的关系
                        ItemObj.DelItemByIds(sItemIds[i]);
                    }
                    else
                    {
                        // Names are gathered as "[name],". The trailing comma is cut below before
                        // the message is appended, giving "[x],[y]" followed by the message.
                        sRefShowName += "[" + sRefByName + "],";
                    }

                }
                if (sRefShowName != "")
                {
                    sRefShowName = sRefShowName.Substring(0, sRefShowName.Length - 1) + HRResource.GetResource("已被引用，不能删除！", "009036042214");
                }

            }
            catch
            {
                // Any exception replaces the whole message, including names gathered so far, with
                // the general failure text.
                sRefShowName = HRResource.GetResource("删除失败！", "009036042213");
            }
            if (sRefShowName != "")
            {
                // JavaScriptStringEncode keeps quotes in names from breaking the alert string.
                // After the alert, the window still closes with m_dictReturn set.
                this.ltscript.Text = "alert('" + HttpUtility.JavaScriptStringEncode(sRefShowName) + "');m_dictReturn =true; window.close();";
            }
            else
            {
                WindowClose();
            }

        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void WindowClose()
        {
            // Used when every item was deleted without a message, so no alert is shown.
            this.ltscript.Text = "m_dictReturn =true; window.close();";
        }


    }
}
