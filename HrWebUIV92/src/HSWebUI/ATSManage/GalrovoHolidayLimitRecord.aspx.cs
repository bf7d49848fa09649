/*
 * Shows one employee's holiday limit records in a KDGrid, filtered by a period range and by
 * status. Page_Load attaches the grid's data handler and the refresh link on every request. On the
 * first request it copies EM_ID from the query string into the emp_id hidden field, sets the
 * headers and binds. Each time data is bound, dgItemList_GetDataSource calls
 * dgItemList_DataSource. That method reads EM_ID from the query string again and passes it, with
 * the WHERE fragment built by GetConditions from the comma-separated condition hidden field, to
 * ATSCollect.GetEmpGalrovoHolidayLimit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.HR.Base;

namespace HSWebUI.ATSManage
{
    public class GalrovoHolidayLimitRecord : KDBasePage
    {
        /// <summary>
        /// Assigned only on the first request; on postbacks it is back to "", which is why the data
        /// source reads the query string instead of this field.
        /// </summary>
        protected string EM_ID = "";
        protected string sqlWhere;
        
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden condition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden emp_id;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        #region 页面属性

        /// <summary>
        /// Kept in ViewState so it survives postbacks; the getter returns null when the key was
        /// never set.
        /// </summary>
        protected String SqlString
        {
            set { this.ViewState["SqlString"] = value; }
            get { return (String)this.ViewState["SqlString"]; }

        }
        #endregion

        #region 页面加载事件

        protected void Page_Load(object sender, EventArgs e)
        {
            // Event subscriptions do not persist between requests, so both handlers are attached
            // on every request, postbacks included; otherwise a rebind on postback would find no
            // data handler.
            dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbRefresh.Click += new EventHandler(lbRefresh_Click);
            base.PrepareResources(typeof(GalrovoHolidayLimitRecord));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("我的调休额度记录", "009019056400");
            // Cleared on every request so that script written in an earlier response is not
            // emitted again from ViewState.
            this.ltscript.Text = "";
            if (!IsPostBack)
            {

                // Null when the query string has no EM_ID, in which case emp_id.Value is null too.
                EM_ID = Request.QueryString["EM_ID"];
                this.emp_id.Value = this.EM_ID;
                if (!IsPostBack)
                {
                    InitialGrid();
                    dgItemList.DataBind();
                }
            }
        }





        /// <summary>
        /// Sets headers by position from 1 to 23 and leaves column 0 unchanged, so these indexes
        /// must follow the grid's column order; columns 9 to 12 get fixed, unlocalized labels.
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员代码", "009019028741");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名", "009019027988");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元", "009019027990");
            dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("年度", "009019032578");
            dgItemList.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("期次", "009019056401");
            dgItemList.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始日期", "009019027685");
            dgItemList.Columns[7].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束日期", "009019027686");
            dgItemList.Columns[8].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("期初额度", "009019056402");
            dgItemList.Columns[9].HeaderText = "OT1";
            dgItemList.Columns[10].HeaderText = "OT2";
            dgItemList.Columns[11].HeaderText = "OT3";
            dgItemList.Columns[12].HeaderText = "OT4";
            
            dgItemList.Columns[13].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("本期额度", "009019056403");
            dgItemList.Columns[14].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("增减额度", "009019054051");
            dgItemList.Columns[15].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("已用额度", "009019054052");
            dgItemList.Columns[16].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("可用额度", "009019056404");
            dgItemList.Columns[17].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("下期作废额度", "009019056405");
            dgItemList.Columns[18].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("可用次数", "009019056406");

            dgItemList.Columns[19].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("状态", "009019031893");

            dgItemList.Columns[20].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作人", "009019033345");
            dgItemList.Columns[21].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作时间", "009019033346");
            dgItemList.Columns[22].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("IP地址", "009019033347");
            dgItemList.Columns[23].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("机器名", "009019033348");
        }

        /// <summary>
        /// Clears SqlString and rebinds, so the grid reloads with whatever the condition field
        /// holds now.
        /// </summary>
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            this.SqlString = null;
            this.dgItemList.DataBind();
        }


        #endregion

        #region DataGrid

        /// <summary>
        /// 载入查询数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {

            System.Data.DataTable dt;
            // The handler casts its sender, so it may only be attached to a KDGrid.
            KDGrid dataGrid = (KDGrid)sender;
            dt = dgItemList_DataSource();
            // A null table (no EM_ID) leaves the grid's DataSource unchanged, but the key field
            // below is still set.
            if (dt != null)
            {
                try
                {
                    dataGrid.DataSource = dt;
                }
                catch (Exception)
                {
                    throw new Exception("dgItemList_GetDataSource is error!");
                }

            }



            // Rows are keyed by the FID column of the returned table.
            dataGrid.DataKeyField = "FID";
        }


        /// <summary>
        /// 个人调休额度统计根据员工标识来反射数据
        /// </summary>
        /// <returns></returns>
        private System.Data.DataTable dgItemList_DataSource()
        {
            string strEMID = "";


            // The query string is read on every call, including postbacks, because the EM_ID field
            // is not kept across requests.
            if (Request.QueryString["EM_ID"] != null)
                strEMID = Request.QueryString["EM_ID"];


            System.Data.DataTable dt = null;

            // An empty or missing EM_ID returns null without running a query.
            if (strEMID.Length > 0)
            {

                string strWhere = GetConditions();
                dt = ATSCollect.GetEmpGalrovoHolidayLimit(strEMID, strWhere);
            }
            return dt;
        }


        /// <summary>
        /// Expects the condition field as
        /// "beginYear,beginPeriod,endYear,endPeriod,used,unavailable,will", with each flag written
        /// as 0 or 1; fewer than seven parts leaves every default in place.
        /// </summary>
        private string GetConditions()
        {

            string beginYear = "";
            string beginPeriod = "";
            string endYear = "";
            string endPeriod = "";

            // Default status filter: only status 0 (the used flag) is included.
            bool bHaveUsed = true;
            bool bUnavailable = false;
            bool bWill = false;

            if (condition.Value != null && condition.Value != string.Empty)
            {
                string param = condition.Value;
                string[] paramList = param.Split(new char[] { ',' });
                if (paramList.Length >= 7)
                {
                    beginYear = paramList[0];
                    beginPeriod = paramList[1];
                    endYear = paramList[2];
                    endPeriod = paramList[3];

                    // Each flag is parsed as an integer, so any non-zero number counts as true and
                    // non-numeric text throws FormatException.
                    bHaveUsed = Convert.ToBoolean(Convert.ToInt32(paramList[4]));
                    bUnavailable = Convert.ToBoolean(Convert.ToInt32(paramList[5]));
                    bWill = Convert.ToBoolean(Convert.ToInt32(paramList[6]));

                }
            }

            string sYear = " and 1=1 ";
            bool bFlag = false;
            // Year and period are compared as year*100+period, so period 12 of year 7 (712) sorts
            // before period 1 of year 8 (801).
            if (beginYear.Length > 0 || endYear.Length > 0)
            {
                sYear = " and (1=2 or( 1=1 ";
                bFlag = true;
            }

            if (beginYear.Length > 0)
            {
                // When beginYear is set, beginPeriod must be numeric; an empty period throws
                // FormatException.
                sYear += string.Format(" and (FPeriodYear*100+FPeriod)>={0} ", int.Parse(beginYear) * 100 + Convert.ToInt32(beginPeriod));
            }

            if (endYear.Length > 0)
            {
                sYear += string.Format(" and (FPeriodYear*100+FPeriod)<={0} ", int.Parse(endYear) * 100 + Convert.ToInt32(endPeriod));
            }
            // Closes the two parentheses opened when either bound was given.
            if (bFlag)
            {
                sYear += " ))";
            }

            // Begins with 1=2 so that with no flags set the fragment is " and ( 1=2 )" and matches
            // no rows; each flag adds an OR term (used 0, will 1, unavailable 2).
            string strAState = " and ( 1=2 ";

            if (bHaveUsed)
            {
                strAState += string.Format(" or holidaylimit.fstatus={0} ", "0");
            }

            if (bUnavailable)
            {
                strAState += string.Format(" or holidaylimit.fstatus={0} ", "2");
            }

            if (bWill)
            {
                strAState += string.Format(" or holidaylimit.fstatus={0} ", "1");
            }

            strAState += ")";
            // With no condition the result is " and 1=1 " followed by " and ( 1=2  or
            // holidaylimit.fstatus=0 )".
            return sYear + strAState;
        }

        #endregion
    }
}
