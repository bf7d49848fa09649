using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Data;

namespace HSWebUI.SysManage
{
    public class SystemSettingDimissionReason : Kingdee.HR.Base.KDBasePage
    {
        protected DataTable tempTable = new DataTable();
        public bool enableChange
        {
            get
            {
                if (this.ViewState["enableChange"] == null)
                    return true;
                return bool.Parse(this.ViewState["enableChange"].ToString());
            }
            set
            {
                this.ViewState["enableChange"] = value;
            }
        }
        protected DataTable dimissionReasonList = new DataTable();

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SystemSettingDimissionReason));
            dimissionReasonList = Kingdee.ERP.HRMS.Base.Workflow.DimissionReason.List();
            ltscript.Text = "";
            if (IsPostBack == false)
            {
                tempTable.Clear();
                tempTable = dimissionReasonList.Clone();
            }
            CreateControls();
        }

        #region CreateControls
        private void CreateControls()
        {
            
        
            for (int i = 0; i < dimissionReasonList.Rows.Count; i++)
            {

                TableRow tr_reason = new TableRow();
                TableCell tc_reason = new TableCell();
                tc_reason.Attributes.Add("valign", "bottom");
                tc_reason.Attributes.Add("width", "160px");
                Label lb_reason = new Label();
                lb_reason.Text = dimissionReasonList.Rows[i]["Name"].ToString();
                tc_reason.Controls.Add(lb_reason);
                tr_reason.Cells.Add(tc_reason);
                TableCell tc_sel = new TableCell();
                //radio按钮
                RadioButtonList rblist = new RadioButtonList();
                rblist.ID = dimissionReasonList.Rows[i]["ID"].ToString();
                rblist.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("不作为永不录用原因", "009019028579"), "0"));//不作为永不录用原因
                rblist.Items.Add(new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("作为永不录用原因", "009019028580"), "1"));//作为永不录用原因
                rblist.RepeatDirection = RepeatDirection.Horizontal;
                rblist.TextAlign = TextAlign.Right;
                bool IsNeverUse = false;
                if (dimissionReasonList.Rows[i]["IsNeverUse"] != null && dimissionReasonList.Rows[i]["IsNeverUse"] != System.DBNull.Value)
                {
                    IsNeverUse = DbUtils.GetBooleanValue(dimissionReasonList.Rows[i]["IsNeverUse"]);
                }
                if (!IsNeverUse)
                {
                    rblist.Items[0].Selected = true;
                    rblist.Items[1].Selected = false;
                }
                else
                {
                    rblist.Items[0].Selected = false;
                    rblist.Items[1].Selected = true;
                }

                tc_sel.Controls.Add(rblist);
                tr_reason.Cells.Add(tc_sel);

                Table.Rows.Add(tr_reason);
                tr_reason = null;
            }
            



        }
        #endregion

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
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);

        }
        #endregion


        protected Table Table;
        protected LinkButton lbsave;
        protected Literal ltscript;
		#region 事件处理
		private void lbsave_Click(object sender, System.EventArgs e)
		{
            //保存数据库操作
            for (int i = 0; i < dimissionReasonList.Rows.Count; i++)
            {
                

                RadioButtonList rblist = (RadioButtonList)Table.FindControl(dimissionReasonList.Rows[i]["ID"].ToString());
                bool IsNeverUse = false;
                if (rblist.SelectedItem.Value == "1")
                {
                    IsNeverUse = true;
                }
                if (IsNeverUse != DbUtils.GetBooleanValue(dimissionReasonList.Rows[i]["IsNeverUse"]))
                {
                    Guid ReasonID = new Guid(dimissionReasonList.Rows[i]["ID"].ToString());
                    if (rblist.Items[1].Selected)
                    {
                        Kingdee.ERP.HRMS.Base.Workflow.DimissionReason.SetNeverUse(ReasonID, true);
                    }
                    else if (rblist.Items[0].Selected) //保存页面的值
                    {
                        Kingdee.ERP.HRMS.Base.Workflow.DimissionReason.SetNeverUse(ReasonID, false);
                    }
                }

            }

		}
		#endregion
    }
}
