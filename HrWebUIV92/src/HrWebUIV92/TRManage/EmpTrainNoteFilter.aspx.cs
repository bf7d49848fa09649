/*
 * Loads this page's localized resources on every request. OnInit attaches Page_Load to the Load
 * event before base initialization runs.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace HrWebUIV92.TRManage {
    public class EmpTrainNoteFilter : Kingdee.HR.Base.KDBasePage {
        private void Page_Load(object sender, System.EventArgs e) {
            PrepareResources(typeof(EmpTrainNoteFilter));
        }

        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
