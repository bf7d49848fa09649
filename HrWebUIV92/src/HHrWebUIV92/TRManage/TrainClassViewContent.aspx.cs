/*
 * Shows a training class's content. Page_Load needs a non-empty id query value: IniPage parses it
 * as a Guid, loads the TrainClass and writes its ContentView straight into ltScript. Without an
 * id, the literal gets a script that alerts and closes the window.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.HR.Base;

namespace HHrWebUIV92.TRManage
{
    public class TrainClassViewContent : KDBasePage
    {
        protected Literal ltScript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainClassViewContent));
            if (Request["id"] != null && Request["id"].Length>0)
            {
                IniPage();
            }
            else
            {
                ltScript.Text = "<script type=\"text/javascript\">alert('Error!');window.close();</script>";
            }
        }

        private void IniPage()
        {
            // new Guid throws a FormatException on text that is not a Guid, and nothing in this
            // page catches it.
            Guid id = new Guid(Request["id"]);
            TrainClass obj = new TrainClass(id);
            ltScript.Text = obj.ContentView;
        }

        #region Web Form 设计器生成的代码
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
