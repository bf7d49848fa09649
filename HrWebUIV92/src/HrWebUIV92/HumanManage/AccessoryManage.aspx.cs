/*
 * Grid of attached documents that shows one category, all documents at once, or the results of a
 * search condition. The first request clears the condition and binds. Every later bind goes
 * through GetDatasource, which picks the source from the hidden condition field, the Mode
 * parameter and CategoryID. DoSearch only rebinds, so a condition posted in the hidden field takes
 * effect on that bind.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
    public class AccessoryManage : Kingdee.HR.Base.KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AccessoryManage));
            if (!IsPostBack)
            {
                hdSearchCondition.Value = "";//把隐藏域赋值“空”

                InitGrid();
                dgItemList.RegisteRequireGenerateAttribute("AccessoryName", "Name");
                dgItemList.DataBind();
            }
        }

        private void InitGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("文件名称","009019031039");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("文件类别","009019031028");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("创建日期","009019031040");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("文件内容","009019031041");
        }

        protected ICollection  GetDatasource()
        {
            // A non-empty search condition overrides both Mode and CategoryID.
            string strMode = Request["Mode"];
            if (hdSearchCondition.Value != null && hdSearchCondition.Value != string.Empty)//如果隐藏域的值不为空
            {
                return Accessory.GetSearchAccessoryCollection(hdSearchCondition.Value);
            }
            else
            {
                // Only the exact value "All" lists every document. Any other value, including a
                // missing Mode, needs a CategoryID, which must be a valid GUID or new Guid throws.
                if (strMode != null && strMode == "All")
                {
                    return Accessory.List();
                }
                else
                {
                    //文档集合有类别ID
                    WebUtils.AssertExist(Request["CategoryID"],HRResource.GetResource("参数CategoryID不能为空!","009019030988"));
                    return Accessory.List(new Guid(Request["CategoryID"]));
                }
            }

        }


        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // The grid that raised the event is used as the target, so the handler binds whichever
            // grid it is attached to.
            Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dg.DataSource = GetDatasource();
            dg.DataKeyField = "ID";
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.DoSearch.Click += new System.EventHandler(this.DoSearch_Click);
            cancel.Text = HRResource.GetResource("取消", "009019027595");
            imgsure.Text = HRResource.GetResource("确定", "009019028956");
        }
        #endregion

        private void DoSearch_Click(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
        }

        /// <summary>
        /// Returns the Guid's string form. The first call for a given ID stores that string in
        /// ViewState under the same key and later calls read it back, so the result is the same
        /// either way.
        /// </summary>
        protected string getID(object obj)
        {
            string strKey = "";
            strKey = ((Guid)obj).ToString();

            if (ViewState[strKey] != null)
            {
                if (ViewState[strKey].ToString() != string.Empty)
                {
                    return ViewState[strKey].ToString();
                }
            }


            if (obj != null)
            {
                ViewState[strKey] = strKey;
            }
            return strKey;
        }

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected LinkButton DoSearch;
        protected HtmlInputHidden hdSearchCondition;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
	
	}
}
