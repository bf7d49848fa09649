using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using System.Globalization;
namespace HrWebUIV92.Attendance
{
    /// <summary>
    /// 考勤设置列表  的摘要说明。
    /// </summary>
    public class AttendancePeriodSetList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden periodid;

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid temp = (KDGrid)sender;
            GetDate(temp);

        }
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(AttendancePeriodSetList));
            try
            {
                LoginLib.CheckDog("rs");
            }
            catch (Exception ex)
            {
                RedirectErrorPage(this, ex);
                return;
            }
            MyBanner1.text = HRResource.GetResource("考勤周期类型", "009019032871");

            //添加grid列
            InitGrid();
            dgItemList.DataBind();
        }
        private void InitGrid()
        {
            BoundColumn checkcol = new BoundColumn();
            checkcol.HeaderText = HRResource.GetResource("规则编码", "009019032934");
            checkcol.DataField = "Number";
            checkcol.HeaderStyle.Width = new Unit("60px");
            checkcol.ItemStyle.Wrap = false;
            checkcol.HeaderStyle.Wrap = false;

            BoundColumn ordernumcol = new BoundColumn();
            ordernumcol.HeaderText = HRResource.GetResource("规则名称", "009019032935");
            ordernumcol.DataField = "Name";
            ordernumcol.HeaderStyle.Width = new Unit("130px");
            ordernumcol.ItemStyle.Wrap = false;
            ordernumcol.HeaderStyle.Wrap = false;

            BoundColumn empnumcol = new BoundColumn();
            empnumcol.HeaderText = HRResource.GetResource("频度", "009019032936");
            empnumcol.DataField = "BizPeriodFrequency";
            empnumcol.HeaderStyle.Width = new Unit("60px");
            empnumcol.ItemStyle.Wrap = false;
            empnumcol.HeaderStyle.Wrap = false;

            BoundColumn ismodifcol = new BoundColumn();
            ismodifcol.HeaderText = HRResource.GetResource("规则开始日期", "009019032937");
            ismodifcol.DataField = "StartDate";
            ismodifcol.HeaderStyle.Width = new Unit("120px");
            ismodifcol.ItemStyle.Wrap = false;
            ismodifcol.HeaderStyle.Wrap = false;

            BoundColumn ordernumcol3 = new BoundColumn();
            ordernumcol3.HeaderText =HRResource.GetResource("规则结束日期", "009019032938");
            ordernumcol3.DataField = "EndDate";
            ordernumcol3.HeaderStyle.Width = new Unit("120px");
            ordernumcol3.ItemStyle.Wrap = false;
            ordernumcol3.HeaderStyle.Wrap = false;

            BoundColumn ordernumcol2 = new BoundColumn();
            ordernumcol2.HeaderText = HRResource.GetResource("备注", "009019031159");
            ordernumcol2.DataField = "Comment";
            ordernumcol2.HeaderStyle.Width = new Unit("160px");
            ordernumcol2.ItemStyle.Wrap = false;
            ordernumcol2.HeaderStyle.Wrap = false;

            dgItemList.Columns.Add(checkcol);
            dgItemList.Columns.Add(ordernumcol);
            dgItemList.Columns.Add(empnumcol);
            dgItemList.Columns.Add(ismodifcol);
            dgItemList.Columns.Add(ordernumcol3);
            dgItemList.Columns.Add(ordernumcol2);
        }

        private void GetDate(KDGrid __kdGrid)
        {
            DataTable dt = AttBizPeriodType.GetList();
            __kdGrid.DataSource = dt;
            __kdGrid.DataKeyField = "ID";
        }


        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #endregion

        // Designer installation method! Do not edit the content of this method with the code editor.
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            //生成考勤周期
            string strMasage = "";
            try
            {
                Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttBizPeriodType periodtype = new AttBizPeriodType(new Guid(this.periodid.Value));

                periodtype.AttBizPeriods = new AttBizPeriodCollection(this.periodid.Value);

                if (periodtype.AttBizPeriods.Count > 0)
                {
                    strMasage = HRResource.GetResource("该考勤周期类型已生成考勤周期，不能再生成！", "009019032939");
                }
                else
                {
                    strMasage = CreateAtPeriod(periodtype);
                }
            }
            catch
            {
                strMasage = HRResource.GetResource("生成时出错，生成失败！", "009019031807");
            }

            if (strMasage == "")
            {
                this.Response.Redirect("AttendancePeriodList.aspx?id=" + this.periodid.Value);
            }
            else
            {
                this.Response.Write("<script language='javascript'>alert('" + strMasage.ToString() + "');</script>");
            }
        }

        private string CreatePeriod(AttBizPeriodType attBizPeriodType)
        {
            DateTime currentDate = attBizPeriodType.StartDate;
            DateTime currentDateTo;

            //构造返回值
            System.Text.StringBuilder retStr = new System.Text.StringBuilder("");

            int PeriodCount = 1;

            while (currentDate < attBizPeriodType.EndDate)
            {
                currentDateTo = BuildEndDate(attBizPeriodType.PeriodType, attBizPeriodType.Step, currentDate);

                currentDateTo = currentDateTo > attBizPeriodType.EndDate ? attBizPeriodType.EndDate : currentDateTo;

                AttBizPeriod attBizPeriod = new AttBizPeriod();

                attBizPeriod.PeriodNo = PeriodCount++;
                attBizPeriod.Status = (int)BizPeriodStatusTypeEnum.Idle;
                attBizPeriod.BizPeriodTypeID = attBizPeriodType.ID;
                attBizPeriod.FromDate = currentDate;

                //在最后一期时有可能造成日期交叉或重叠
                if (currentDateTo == attBizPeriodType.EndDate)
                {
                    attBizPeriod.ToDate = currentDateTo;
                }
                else
                {
                    attBizPeriod.ToDate = currentDateTo.AddDays(-1);
                }

                currentDate = currentDateTo;

                try
                {
                    attBizPeriod.Create();
                }
                catch
                {
                    retStr.Append(HRResource.GetResource("第", "009019029981") + PeriodCount + HRResource.GetResource("期；", "009019031806"));
                }
            }

            if (retStr.ToString() != "")
            {
                retStr.Append(HRResource.GetResource("生成时出错，生成失败！", "009019031807"));
            }
            return retStr.ToString();
        }

        //根据节点类型、大小生成考勤周期
        private string CreateAtPeriod(AttBizPeriodType attBizPeriodType)
        {
            //首先生成每一期间

            //从起始日期循环生成
            DateTime currentDate = attBizPeriodType.StartDate;
            DateTime currentDateTo;

            //构造返回值
            System.Text.StringBuilder retStr = new System.Text.StringBuilder("");

            int PeriodCount = 1;

            while (currentDate <= attBizPeriodType.EndDate)
            {
                currentDateTo = BuildEndDate(attBizPeriodType.PeriodType, attBizPeriodType.Step, currentDate).AddDays(-1);
                currentDateTo = currentDateTo > attBizPeriodType.EndDate ? attBizPeriodType.EndDate : currentDateTo;

                AttBizPeriod attBizPeriod = new AttBizPeriod();

                attBizPeriod.PeriodNo = PeriodCount++;
                attBizPeriod.Status = (int)BizPeriodStatusTypeEnum.Idle;
                attBizPeriod.BizPeriodTypeID = attBizPeriodType.ID;
                attBizPeriod.FromDate = currentDate;
                attBizPeriod.ToDate = currentDateTo;
                currentDate = currentDateTo.AddDays(1);
                try
                {
                    attBizPeriod.Create();
                }
                catch
                {
                    retStr.Append(base.Resources["500793"] + PeriodCount + base.Resources["500794"]);
                }
            }

            if (retStr.ToString() != "")
            {
                retStr.Append(base.Resources["500795"]);
            }
            return retStr.ToString();
        }

        //根据日期类型生成日期
        private DateTime BuildEndDate(int steptype, int step, DateTime startdate)
        {
            //            0 自然年
            //            2 财政季度
            //            3 自然月
            //            5 星期
            //            6 自然日

            System.Globalization.Calendar cl = CultureInfo.InvariantCulture.Calendar;
            switch (steptype)
            {
                case 0:
                    {
                        return cl.AddYears(startdate, step);
                    }

                case 2:
                    {
                        return cl.AddMonths(startdate, step * 3);

                    }
                case 3:
                    {
                        return cl.AddMonths(startdate, step);

                    }
                case 5:
                    {
                        return cl.AddWeeks(startdate, step);

                    }
                case 6:
                    {
                        return cl.AddDays(startdate, step);

                    }

                default:
                    return DateTime.Parse(DateTime.Now.ToShortDateString());
            }
        }
    }
}
