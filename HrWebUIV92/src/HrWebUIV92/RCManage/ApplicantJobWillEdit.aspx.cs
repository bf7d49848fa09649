/*
 * Lets a user view and edit one applicant's job preferences: a work kind, a monthly salary band or
 * a free salary amount, a remark, and four multi-select sets (trade, function, work place and
 * company kind). On the first request, InitControl fills the dropdowns and source lists from
 * CodeClass. Then, when an ApplicantID is given, InitApplicantControl selects the saved dropdown
 * values and copies the saved codes into the chosen list of each pair. On postbacks the image
 * buttons move items between each source list and its chosen list. btnOK_Click turns the chosen
 * lists and dropdowns into one array passed to Applicant.ApplicantSaveJobWill.
 */
#region

using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

#endregion

namespace HrWebUIV92.RCManage
{
    public class ApplicantJobWillEdit : KDBasePage
    {
        protected HtmlGenericControl intit;
        protected LinkButton btnOK;
        /// <summary>
        /// Each selection is a pair: tradelist, functionlist, placelist and companykindlist hold
        /// every code, and the lists ending in 2 hold the user's picks, which are what btnOK_Click
        /// saves.
        /// </summary>
        protected ListBox tradelist;
        protected ListBox tradelist2;
        protected ListBox function;
        protected ListBox functionlist2;
        protected ListBox placelist;
        protected ListBox placelist2;
        protected ListBox companykindlist;
        protected ListBox companykindlist2;
        /// <summary>
        /// Its first item is the extra entry with value 999999; choosing it shows lbSalaryRequire
        /// and txtSalaryRequire for a free amount.
        /// </summary>
        protected DropDownList salarydrp;
        protected ListBox functionlist;
        protected ImageButton ibnAddtra;
        protected ImageButton ibnDeltra;
        protected ImageButton ibnAddFun;
        protected ImageButton ibnDelFun;
        protected ImageButton ibnAddPla;
        protected ImageButton ibnDelPla;
        protected ImageButton ibnAddKin;
        protected ImageButton ibnADelKin;
        protected DropDownList workkinddrp;
        protected TextBox remark;
        protected Label lbSalaryRequire;
        protected TextBox txtSalaryRequire;
        protected string pageflag;
        protected RangeValidator RangeValidator1;
        /// <summary>
        /// Read from the query string on every request, postbacks included, so btnOK_Click knows
        /// which applicant to save.
        /// </summary>
        protected string applicantid;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (ApplicantJobWillEdit));
            // Both values are read before the IsPostBack check, so they are also set when a button
            // handler runs.
            pageflag = Request["pageflag"];
            applicantid = Request["ApplicantID"];
            // Lists are filled and saved values restored only on the first request; on postbacks
            // the handlers work on the items already in the controls, and refilling here would
            // discard the user's picks.
            if (!IsPostBack)
            {
                InitControl();
                // InitControl must run first, because InitApplicantControl finds saved codes by
                // searching the items it loaded.
                if (applicantid != "" && applicantid != null)
                    InitApplicantControl(applicantid.ToString());
                lbSalaryRequire.Text = HRResource.GetResource("工资待遇要求(元/月)", "009039046599");
                RangeValidator1.ErrorMessage = HRResource.GetResource("必须是数字", "009039046601");
            }
        }

        /// <summary>
        /// Binds each code list with Description as text and Code as value; salarydrp is filled by
        /// hand instead, so that the 999999 item comes first and each code is trimmed.
        /// </summary>
        private void InitControl()
        {
            //getworkkindlist
            workkinddrp.DataSource = CodeClass.GetWorkKindList().DefaultView;
            workkinddrp.DataTextField = "Description";
            workkinddrp.DataValueField = "Code";
            workkinddrp.DataBind();
            //getsalarymonthlist
            DataTable dt_Salary = CodeClass.GetMonthSalaryList();
            // As item 0 this entry is the selection whenever no saved salary code is restored.
            salarydrp.Items.Add(new ListItem(HRResource.GetResource("其它工资待遇要求", "009039046600"), "999999"));
            for (int i = 0; i < dt_Salary.Rows.Count; i++)
            {
                salarydrp.Items.Add(new ListItem(dt_Salary.Rows[i]["Description"].ToString(),
                                                 dt_Salary.Rows[i]["Code"].ToString().Trim()));
            }

            //gettradelist
            tradelist.DataSource = CodeClass.GetTradeList().DefaultView;
            tradelist.DataTextField = "Description";
            tradelist.DataValueField = "Code";
            tradelist.DataBind();

            //getworkplacelist
            placelist.DataSource = CodeClass.GetPlaceList().DefaultView;
            placelist.DataTextField = "Description";
            placelist.DataValueField = "Code";
            placelist.DataBind();

            //getcompanykindlist
            companykindlist.DataSource = CodeClass.GetCompanyKindList().DefaultView;
            companykindlist.DataTextField = "Description";
            companykindlist.DataValueField = "Code";
            companykindlist.DataBind();

            //getfunctionlist
            functionlist.DataSource = CodeClass.GetFunctionList().DefaultView;
            functionlist.DataTextField = "Description";
            functionlist.DataValueField = "Code";
            functionlist.DataBind();
        }

        /// <summary>
        /// Only the first returned row is used; with no rows every control keeps its defaults. Any
        /// exception is shown as a client warning script instead of failing the page.
        /// </summary>
        private void InitApplicantControl(string applicantid)
        {
            try
            {
                DataTable dt = Applicant.ApplicantGetJobWill(applicantid);
                if (dt.Rows.Count > 0)
                {
                    //初始工种
                    for (int i = 0; i < workkinddrp.Items.Count; i++)
                    {
                        // Selects each item in turn and stops on the one whose trimmed value
                        // equals the saved workkindcode; if none match, the loop ends with the
                        // last item selected.
                        workkinddrp.SelectedIndex = i;
                        if (workkinddrp.SelectedItem.Value.ToString().TrimEnd() ==
                            dt.Rows[0]["workkindcode"].ToString().TrimEnd())
                            break;
                    }
                    //初始化月工资代码
                    for (int i = 0; i < salarydrp.Items.Count; i++)
                    {
                        // Same search for monthsalarycode: a saved "03 " matches an item value
                        // "03" because both sides go through TrimEnd.
                        salarydrp.SelectedIndex = i;
                        if (salarydrp.SelectedItem.Value.ToString().TrimEnd() ==
                            dt.Rows[0]["monthsalarycode"].ToString().TrimEnd())
                            break;
                    }
                    // Shows the free amount box only for the 999999 item, the same rule
                    // salarydrp_SelectedIndexChanged applies later.
                    if (salarydrp.SelectedValue == "999999")
                    {
                        lbSalaryRequire.Visible = true;
                        txtSalaryRequire.Visible = true;
                    }
                    else
                    {
                        lbSalaryRequire.Visible = false;
                        txtSalaryRequire.Visible = false;
                        txtSalaryRequire.Text = "0";
                    }
                    remark.Text = dt.Rows[0]["selfremark"].ToString();
                    // This runs after the branch, so the box always ends up holding the saved
                    // SalaryRequire, even when it is hidden.
                    txtSalaryRequire.Text = dt.Rows[0]["SalaryRequire"].ToString();
                    string[] codestrs;
                    //初始行业
                    if (dt.Rows[0]["tradecodes"].ToString() != "")
                    {
                        // Saved codes are a comma list such as "01,05," as written by btnOK_Click,
                        // so the last piece is empty. Each source item whose trimmed value equals
                        // a piece is added to tradelist2, in the source list's order rather than
                        // the saved order.
                        codestrs = dt.Rows[0]["tradecodes"].ToString().Split(',');
                        foreach (ListItem li in tradelist.Items)
                        {
                            foreach (string str in codestrs)
                            {
                                if (li.Value.ToString().TrimEnd() == str)
                                {
                                    // The same ListItem instance is added, not a new copy as the
                                    // add buttons make.
                                    tradelist2.Items.Add(li);
                                }
                            }
                        }
                    }
                    //初始化职业
                    if (dt.Rows[0]["functioncodes"].ToString() != "")
                    {
                        // Same matching as for trades, filling functionlist2 from functionlist.
                        codestrs = dt.Rows[0]["functioncodes"].ToString().Split(',');
                        foreach (ListItem li in functionlist.Items)
                        {
                            foreach (string str in codestrs)
                            {
                                if (li.Value.ToString().TrimEnd() == str)
                                {
                                    functionlist2.Items.Add(li);
                                }
                            }
                        }
                    }
                    //初始化工作地点
                    if (dt.Rows[0]["workplacecodes"].ToString() != "")
                    {
                        // Same matching, filling placelist2 from placelist.
                        codestrs = dt.Rows[0]["workplacecodes"].ToString().Split(',');
                        foreach (ListItem li in placelist.Items)
                        {
                            foreach (string str in codestrs)
                            {
                                if (li.Value.ToString().TrimEnd() == str)
                                {
                                    placelist2.Items.Add(li);
                                }
                            }
                        }
                    }
                    //初始化企业性质
                    if (dt.Rows[0]["companykindcodes"].ToString() != "")
                    {
                        // Same matching, filling companykindlist2 from companykindlist.
                        codestrs = dt.Rows[0]["companykindcodes"].ToString().Split(',');
                        foreach (ListItem li in companykindlist.Items)
                        {
                            foreach (string str in codestrs)
                            {
                                if (li.Value.ToString().TrimEnd() == str)
                                {
                                    companykindlist2.Items.Add(li);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A new Guid key makes each registered script block distinct, so the registration
                // is not skipped as a repeat of an existing key.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                               ShowMessage.ShowMsg("warn", "", ex.Message));
            }
        }

        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent attaches Page_Load and the control handlers before base.OnInit, so
        /// they are in place when the Load and postback events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            salarydrp.SelectedIndexChanged += new EventHandler(salarydrp_SelectedIndexChanged);
            ibnAddtra.Click += new ImageClickEventHandler(ibnAddtra_Click);
            ibnDeltra.Click += new ImageClickEventHandler(ibnDeltra_Click);
            ibnAddFun.Click += new ImageClickEventHandler(ibnAddFun_Click);
            ibnDelFun.Click += new ImageClickEventHandler(ibnDelFun_Click);
            ibnAddPla.Click += new ImageClickEventHandler(ibnAddPla_Click);
            ibnDelPla.Click += new ImageClickEventHandler(ibnDelPla_Click);
            ibnAddKin.Click += new ImageClickEventHandler(ibnAddKin_Click);
            ibnADelKin.Click += new ImageClickEventHandler(ibnADelKin_Click);
            btnOK.Click += new EventHandler(btnOK_Click);
            Load += new EventHandler(Page_Load);
        }

        #endregion

        #region 按钮添加

        /// <summary>
        /// Copies each selected trade with a non-empty value into tradelist2 as a new ListItem,
        /// unless an item with the same Text is already there; duplicates are judged by Text, not
        /// Value. The source list is left unchanged.
        /// </summary>
        private void ibnAddtra_Click(object sender, ImageClickEventArgs e)
        {
            Boolean result = false;
            foreach (ListItem li in tradelist.Items)
            {
                // Reset for each source item, so one match does not block the items after it.
                result = false;
                if (li.Selected && li.Value != "")
                {
                    foreach (ListItem tmp in tradelist2.Items)
                    {
                        if (li.Text == tmp.Text)
                            result = true;
                    }
                    if (!result)
                        tradelist2.Items.Add(new ListItem(li.Text, li.Value));
                }
            }
        }

        /// <summary>
        /// Gathers the unselected items, then clears tradelist2 and re-adds them, because removing
        /// from tradelist2.Items while enumerating it would throw.
        /// </summary>
        private void ibnDeltra_Click(object sender, ImageClickEventArgs e)
        {
            ListItemCollection lic = new ListItemCollection();
            foreach (ListItem li in tradelist2.Items)
            {
                if (!li.Selected)
                {
                    lic.Add(li);
                }
            }
            tradelist2.Items.Clear();
            foreach (ListItem li in lic)
            {
                tradelist2.Items.Add(li);
            }
        }

        /// <summary>
        /// Same rule as ibnAddtra_Click, from functionlist into functionlist2.
        /// </summary>
        private void ibnAddFun_Click(object sender, ImageClickEventArgs e)
        {
            Boolean result = false;
            foreach (ListItem li in functionlist.Items)
            {
                result = false;
                if (li.Selected && li.Value != "")
                {
                    foreach (ListItem tmp in functionlist2.Items)
                    {
                        if (li.Text == tmp.Text)
                            result = true;
                    }
                    if (!result)
                        functionlist2.Items.Add(new ListItem(li.Text, li.Value));
                }
            }
        }

        /// <summary>
        /// Same rebuild as ibnDeltra_Click, applied to functionlist2.
        /// </summary>
        private void ibnDelFun_Click(object sender, ImageClickEventArgs e)
        {
            ListItemCollection lic = new ListItemCollection();
            foreach (ListItem li in functionlist2.Items)
            {
                if (!li.Selected)
                {
                    lic.Add(li);
                }
            }
            functionlist2.Items.Clear();
            foreach (ListItem li in lic)
            {
                functionlist2.Items.Add(li);
            }
        }

        /// <summary>
        /// Same rule as ibnAddtra_Click, from placelist into placelist2.
        /// </summary>
        private void ibnAddPla_Click(object sender, ImageClickEventArgs e)
        {
            Boolean result = false;
            foreach (ListItem li in placelist.Items)
            {
                result = false;
                if (li.Selected && li.Value != "")
                {
                    foreach (ListItem tmp in placelist2.Items)
                    {
                        if (li.Text == tmp.Text)
                            result = true;
                    }
                    if (!result)
                        placelist2.Items.Add(new ListItem(li.Text, li.Value));
                }
            }
        }

        /// <summary>
        /// Same rebuild as ibnDeltra_Click, applied to placelist2.
        /// </summary>
        private void ibnDelPla_Click(object sender, ImageClickEventArgs e)
        {
            ListItemCollection lic = new ListItemCollection();
            foreach (ListItem li in placelist2.Items)
            {
                if (!li.Selected)
                {
                    lic.Add(li);
                }
            }
            placelist2.Items.Clear();
            foreach (ListItem li in lic)
            {
                placelist2.Items.Add(li);
            }
        }

        /// <summary>
        /// Same rule as ibnAddtra_Click, from companykindlist into companykindlist2.
        /// </summary>
        private void ibnAddKin_Click(object sender, ImageClickEventArgs e)
        {
            Boolean result = false;
            foreach (ListItem li in companykindlist.Items)
            {
                result = false;
                if (li.Selected && li.Value != "")
                {
                    foreach (ListItem tmp in companykindlist2.Items)
                    {
                        if (li.Text == tmp.Text)
                            result = true;
                    }
                    if (!result)
                        companykindlist2.Items.Add(new ListItem(li.Text, li.Value));
                }
            }
        }

        /// <summary>
        /// Same rebuild as ibnDeltra_Click, applied to companykindlist2.
        /// </summary>
        private void ibnADelKin_Click(object sender, ImageClickEventArgs e)
        {
            ListItemCollection lic = new ListItemCollection();
            foreach (ListItem li in companykindlist2.Items)
            {
                if (!li.Selected)
                {
                    lic.Add(li);
                }
            }
            companykindlist2.Items.Clear();
            foreach (ListItem li in lic)
            {
                companykindlist2.Items.Add(li);
            }
        }

        #endregion

        /// <summary>
        /// Builds two strings for each chosen list: names joined by a backslash, and trimmed codes
        /// joined by a comma, each ending with its separator. For trades "A" (code "01 ") and "B"
        /// (code "05") this gives "A\B\" and "01,05,", the form InitApplicantControl splits on
        /// load.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            #region

            string workkindcode;
            string salarycode;
            StringBuilder trades = new StringBuilder("");
            StringBuilder tradecodes = new StringBuilder("");
            StringBuilder functins = new StringBuilder("");
            StringBuilder functincodes = new StringBuilder("");
            StringBuilder places = new StringBuilder("");
            StringBuilder placecodes = new StringBuilder("");
            StringBuilder kinds = new StringBuilder("");
            StringBuilder kindcodes = new StringBuilder("");
            string selfremark = remark.Text;
            string salarypay = txtSalaryRequire.Text;
            // An empty amount is sent as "0".
            if (salarypay == null || salarypay == "")
                salarypay = "0";
            // SelectedItem is read directly, so both dropdowns need the items InitControl added.
            workkindcode = workkinddrp.SelectedItem.Value.ToString().TrimEnd();
            string workkindname = workkinddrp.SelectedItem.Text.ToString();
            salarycode = salarydrp.SelectedItem.Value.ToString().TrimEnd();
            string salaryname = salarydrp.SelectedItem.Text.ToString();
            foreach (ListItem li in tradelist2.Items)
            {
                trades.Append(li.Text + "\\");
                tradecodes.Append(li.Value.ToString().TrimEnd() + ",");
            }
            foreach (ListItem li in functionlist2.Items)
            {
                functins.Append(li.Text + "\\");
                functincodes.Append(li.Value.ToString().TrimEnd() + ",");
            }
            foreach (ListItem li in placelist2.Items)
            {
                places.Append(li.Text + "\\");
                placecodes.Append(li.Value.ToString().TrimEnd() + ",");
            }
            foreach (ListItem li in companykindlist2.Items)
            {
                kinds.Append(li.Text + "\\");
                kindcodes.Append(li.Value.ToString().TrimEnd() + ",");
            }
            // The save receives these 14 values only by position, in this order: work kind code,
            // salary code, then names and codes for trades, functions, places and kinds, then the
            // remark, work kind name, salary name and amount.
            object[] objvalues =
                {
                    workkindcode, salarycode, trades.ToString(), tradecodes.ToString(), functins.ToString(),
                    functincodes.ToString(), places.ToString(), placecodes.ToString(), kinds.ToString(),
                    kindcodes.ToString(), selfremark, workkindname, salaryname, salarypay
                };
            #endregion

            try
            {
                // No success message is shown; only a failure registers a warning script with the
                // exception text.
                Applicant.ApplicantSaveJobWill(applicantid, objvalues);
            }
            catch (Exception errMsg)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                                               ShowMessage.ShowMsg("warn", errMsg.Message, errMsg.Message));
            }
        }

        /// <summary>
        /// Shows the free amount box for the 999999 item; any other choice hides it and resets the
        /// amount to "0", so btnOK_Click does not send a leftover figure.
        /// </summary>
        private void salarydrp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (salarydrp.SelectedValue == "999999")
            {
                lbSalaryRequire.Visible = true;
                txtSalaryRequire.Visible = true;
            }
            else
            {
                lbSalaryRequire.Visible = false;
                txtSalaryRequire.Visible = false;
                txtSalaryRequire.Text = "0";
            }
        }
    }
}
