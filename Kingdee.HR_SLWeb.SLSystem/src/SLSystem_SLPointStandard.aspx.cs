using System;
using System.Data;
using System.Web;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.Web.UI.WebControls;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLPointStandard 的摘要说明。
	/// </summary>
	public partial class SLPointStandard : KDBasePage
	{
        protected System.Web.UI.WebControls.Button Button1;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        protected Guid FStandardSItemID
        {
            get
            {
                object obj = ViewState["FStandardSItemID"];
                if (obj == null)
                {
                    return Guid.Empty;
                }
                return (Guid)obj;
            }
            set
            {
                ViewState["FStandardSItemID"] = value;
            }
        }//对应操作的薪酬项目id

        protected string FState
        {
            
            get{ return ViewState["FState"].ToString();}
            set{ ViewState["FState"] = value;}
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SLPointStandard));
            if (!this.Page.IsPostBack)
            {
                int BeginTime = SystemManager.K3Log.LogStart(this);

                if (Request.QueryString["fStandardSItemID"] != null && Request.QueryString["fStandardSItemID"] != String.Empty)
                {
                    FStandardSItemID = new Guid(Request.QueryString["fStandardSItemID"].Trim());
                    IinitKDSpread();
                }


                if (Request.QueryString["FState"] != null && Request.QueryString["FState"] != String.Empty)
                {
                    FState = Request.QueryString["FState"].Trim();                    
                }
                SystemManager.K3Log.LogEnd(BeginTime, 0);
            }
        }

        private void IinitKDSpread()
        {
            KDSpread1.ExtentX = 8;
            KDSpread1.ExtentY = 28;
            KDSpread1.Width = "98%";
            KDSpread1.Height = "98%";
            KDSpread1.CtrlID="KDSpread1";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;

            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true; //拖动，改变排序

            //header和field是必须设置的！ 用|分隔
            DataSet dd=GetDataSource();

            DataTable dt1=dd.Tables[0];
            DataTable dt2=dd.Tables[1];
            DataTable dt3=dd.Tables[2];
            
            string s="0|";
            for(int i=1;i<=dt1.Columns.Count;i++)
            {
                s+="15|";
            }
            //这里我们在程序里面强制指定“金额”列的宽度。
            s+="20";

            string w=string.Empty;
            string y=string.Empty;
            string x=string.Empty;
            for(int k=0;k<dt1.Columns.Count;k++)
            {
                w +=dt1.Rows[0][k].ToString() + "|";
                }
            for (int k = 0; k < dt2.Columns.Count; k++)
            {
                y += dt2.Rows[0][k].ToString() + "|";
                x+=dt2.Rows[0][k].ToString() + "|";
            }
            w=w.Substring(0,w.Length-1);
            y=y.Substring(0,y.Length-1);
            x=x.Substring(0,x.Length-1);

            KDSpread1.HeaderText = "FID|" + w+"|"+ HRResource.GetResource("金额", "009024037540");
            KDSpread1.ColsWidth = s;
		
            KDSpread1.FieldText = "FID|" + y +"|FAmount";
			
            KDSpread1.CellTypes ="FID|"+ x+"|FAmount=Float";
			
            KDSpread1.DataSource = dt3;

        }

        private DataSet GetDataSource()
        {
            DataSet dt = new DataSet();

            SalaryPointstandard spst = new SalaryPointstandard();
            spst.FStandardSItemID = FStandardSItemID;
            dt = spst.GetALlSLStandardBySlItem();
            return dt;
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
