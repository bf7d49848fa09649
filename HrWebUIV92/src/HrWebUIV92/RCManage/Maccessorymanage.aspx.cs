/*
 * Lists attachments in a grid: all of them when the Mode query value is "All", or else those of
 * the category given by CategoryID. The grid is bound on the first request only. Its GetDataSource
 * handler sets the column headers, fetches the list and keys the rows by "ID". getID turns a Guid
 * into its string form and records it in ViewState.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemCommon;
using Kingdee.ERP.HRMS.WebControls;

using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    public class AccessoryManage : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.RCManage.AccessoryManage), true);

            if (!IsPostBack)
            {
                this.dgItemList.DataBind();
            }
        }

        protected ICollection GetDatasource()
        {
            string mode = Request["Mode"];
            // The comparison is exact, so "all" or any other value falls through to the category
            // branch.
            if (mode != null && mode == "All")
            {                
                return Accessory.List();
            }
            else
            {
                // Without Mode=All a CategoryID is required. AssertExist is given a localized
                // message for when it is missing, and a value that is not a GUID makes new Guid
                // throw.
                Kingdee.ERP.HRMS.WebUI.WebUtils.AssertExist(Request["CategoryID"], HRResource.GetResource("参数CategoryID不能为空!", "009039046184"));
                return Accessory.List(new Guid((string)Request["CategoryID"]));
            }            
        }

        /// <summary>
        /// obj must be a boxed Guid. The key and the stored value are both its string form, so the
        /// result is always that hyphenated text, and each distinct ID adds one ViewState entry.
        /// </summary>
        protected string getID(object obj)
        {
            string key = ((Guid)obj).ToString();

            if ((this.ViewState[key] != null) && (this.ViewState[key].ToString() != string.Empty))
            {
                return this.ViewState[key].ToString();
            }

            if (obj != null)
            {
                this.ViewState[key] = key;
            }

            return key;
        }
        
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid objThis = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            // The headers are reset every time data is requested, not only on the first request.
            objThis.Columns[1].HeaderText = HRResource.GetResource("附件名称", "009039046181");
            objThis.Columns[2].HeaderText = HRResource.GetResource("附件类型", "009039046182");
            objThis.Columns[3].HeaderText = HRResource.GetResource("创建日期", "009039045693");
            objThis.Columns[4].HeaderText = HRResource.GetResource("附件内容", "009039046183");
            objThis.DataSource = GetDatasource();
            objThis.DataKeyField = "ID";
        }
        
        #region Web form initial

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///      Designer Surpot - DoNot use this function
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
        }
            
        #endregion
    }
}
