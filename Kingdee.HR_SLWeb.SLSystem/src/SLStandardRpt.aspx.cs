/*
 * Shows salary standards for a version and a set of employees. On the first load it reads
 * VersionID and EmpIds from the request and calls SalaryPointstandard.GetSLStandard for the rows
 * and the column layout. The rows are written out through LedgerDataDispose. If a parameter is
 * missing or no rows come back, it sets a script that shows an alert and closes the window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR_SLBF;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// 薪酬体系查询
    /// </summary>
    public partial class SLStandardRpt : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(SLStandardRpt));

            MyBanner1.text = HRResource.GetResource("薪酬标准", "009024037726" );

            // Only the initial request writes data; a postback writes nothing.
            if (!Page.IsPostBack)
            {
                int nLogRef = SystemManager.K3Log.LogStart(this);  //打点日志

                InitData();

                SystemManager.K3Log.LogEnd(nLogRef, 0);
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void InitData()
        {
            Guid versionid = Guid.Empty;
            string empids = "";
            string data = "";
   
            DataTable dt = null;
            Hashtable hashRet = new Hashtable();

            // A non-empty VersionID must be valid Guid text, or the Guid constructor throws.
            if (Request["VersionID"] != null && Request["VersionID"].Length != 0)
            {
                versionid = new Guid(Request["VersionID"].ToString());
            }
            if (Request["EmpIds"] != null && Request["EmpIds"].Length != 0)
            {
                empids = Request["EmpIds"].ToString();
            }
            // A version id and a non-empty employee list are both required. Without them the user
            // sees the same alert as for an empty result.
            if (versionid != Guid.Empty && empids.Length != 0)
            {
                LedgerDataDispose parking = new LedgerDataDispose();

                // GetSLStandard also fills hashRet by reference; its "width" and "align" entries
                // are read just below.
                dt = SalaryPointstandard.GetSLStandard(versionid, empids, ref hashRet);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only widths and alignments are set here: no headers, and no trailing "|" as
                    // in the definition report.
                    parking.ColWidth = hashRet["width"].ToString();
                    parking.ColAlign = hashRet["align"].ToString();

                    data = parking.Parking(dt);

                    Response.Write(data);
                }
                else
                {
                    //没有符合条件的数据
                    ltscript.Text = "alert('" + HRResource.GetResource("没有符合条件的数据！", "009024037727" ) + "'); window.close();";
                }
               
                dt = null;
                parking = null;
            }
            else
            {
                //没有符合条件的数据
                ltscript.Text = "alert('" + HRResource.GetResource("没有符合条件的数据！", "009024037727" ) + "'); window.close();";
            }
        }
    }
}
