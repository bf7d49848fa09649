namespace HrWebUIV92.Appraisal
{
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Drawing;
    using System.EnterpriseServices;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class PeriodKPICreate : KDBasePage
    {
        private KPICategory _kpiCategory;
        protected Literal ltscript;
        protected KDGrid dgItemList;
        protected LinkButton lknSave;
        protected CheckBox cbxContinueAdd;
        protected ImageButton imgBtnSure;
        protected HtmlInputHidden hdCodes;
        protected HtmlInputHidden hdContents;
        protected HtmlInputHidden hdParentIDs;
        protected HtmlInputHidden hdKpiIDs;
        protected HtmlInputHidden hdLevels;
        protected TextBox txtComment;
        protected TextBox txtCode;
        protected TextBox txtWeight;
        protected TextBox txtName;

        public System.Guid CategoryID
        {
            get
            {
                if (this.ViewState["CategoryID"] != null)
                {
                    return new Guid(this.ViewState["CategoryID"].ToString());
                }
                return System.Guid.Empty;
            }
            set
            {
                this.ViewState["CategoryID"] = value;
            }
        }

        public System.Guid GroupID
        {
            get
            {
                if (this.ViewState["GroupID"] != null)
                {
                    return new Guid(this.ViewState["GroupID"].ToString());
                }
                return System.Guid.Empty;
            }
            set
            {
                this.ViewState["GroupID"] = value;
            }
        }

        public System.Guid PeriodID
        {
            get
            {
                if (this.ViewState["PeriodID"] != null)
                {
                    return new Guid(this.ViewState["PeriodID"].ToString());
                }
                return System.Guid.Empty;
            }
            set
            {
                this.ViewState["PeriodID"] = value;
            }
        }

        public System.Guid PeriodKpiCategoryID
        {
            get
            {
                if (this.ViewState["PeriodKpiCategoryID"] != null)
                {
                    return new Guid(this.ViewState["PeriodKpiCategoryID"].ToString());
                }
                return System.Guid.Empty;
            }
            set
            {
                this.ViewState["PeriodKpiCategoryID"] = value;
            }
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid) sender;
            grid.DataSource = this.GetDatasource();
            grid.DataKeyField = "ID";
        }

        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            System.Web.UI.WebControls.Image image = (System.Web.UI.WebControls.Image) e.Item.FindControl("img");
            HyperLink link = (HyperLink) e.Item.FindControl("hplLevel");
            if ((image != null) && (link != null))
            {
                if (link.Text == "1")
                {
                    image.ImageUrl = "../images/dot.gif";
                    e.Item.BackColor = Color.FromName("#DBFBFF");
                    return;
                }
                image.Visible = false;
            }
        }

        private void InitGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("分解", "009036042008");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("指标编号", "009036041999");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("指标类型", "009036042303");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("指标内容", "009036042254");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("评价标准", "009036042996");
            this.dgItemList.Columns[6].Visible = false;
            this.dgItemList.RegisteRequireGenerateAttribute("code", "code");
            this.dgItemList.RegisteRequireGenerateAttribute("content", "content");
            this.dgItemList.RegisteRequireGenerateAttribute("parentID", "fparentid");
            this.dgItemList.RegisteRequireGenerateAttribute("level", "flevel");
        }

        private void InitializeComponent()
        {
            this.lknSave.Click += new EventHandler(this.lknSave_Click);
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.dgItemList.ItemDataBound += new DataGridItemEventHandler(this.dgItemList_ItemDataBound);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void lknSave_Click(object sender, EventArgs e)
        {
            StringBuilder builder = new StringBuilder();
            string str = "";
            int num = 0;
            int num2 = 0;
            string value = this.hdKpiIDs.Value;
            string str4 = this.hdContents.Value;
            string str5 = this.hdCodes.Value;
            string str6 = this.hdParentIDs.Value;
            string str7 = this.hdLevels.Value;
            string[] strArray = value.Split(new char[] { ',' });
            string[] strArray2 = str5.Split(new char[] { '~' });
            string[] strArray3 = str4.Split(new char[] { '~' });
            string[] strArray4 = str6.Split(new char[] { '~' });
            string[] strArray5 = str7.Split(new char[] { '~' });
            string code = "";
            string str9 = KPICategory.GetKPICategory(this.CategoryID).Code;
            Period period = Period.GetPeriod(this.PeriodID);
            try
            {
                int num3;
                PeriodKPI ipki;
                int num7;
                DataTable table;
                PeriodKPI ipki2;
                string str11;
                for (num3 = 0; num3 < strArray.Length; num3++)
                {
                    if (strArray5[num3] == "1")
                    {
                        if (PeriodKPI.IsExistGuideline(this.GroupID, new Guid(strArray[num3])))
                        {
                            builder.Append(string.Format(HRResource.GetResource("父指标“{0}”已经被引用，不能再次被引用！", "009036043109"), strArray3[num3]) + "\n");
                            num2++;
                        }
                        else
                        {
                            ipki = new PeriodKPI {
                                PeriodKPICategoryId = this.PeriodKpiCategoryID,
                                Flag = 0,
                                TargetId = new Guid(strArray[num3])
                            };
                            code = str9 + "." + strArray2[num3];
                            ipki.Code = code;
                            ipki.ParentID = System.Guid.Empty;
                            ipki.Level = 1;
                            ipki.Insert(0);
                            builder.Append(string.Format(HRResource.GetResource("父指标“{0}”被引用成功！", "009036043110"), strArray3[num3]) + "\n");
                            num++;
                        }
                    }
                }
                for (num7 = 0; num7 < strArray.Length; num7++)
                {
                    if (strArray5[num7] == "2")
                    {
                        if (period.ObjectiveFormMode == 0)
                        {
                            builder.Append(string.Format(HRResource.GetResource("固定评分表单不允许引用子指标，子指标“{0}”不能被引用！", "009036043111"), strArray3[num7]) + "\n");
                            num2++;
                        }
                        else if (PeriodKPI.IsExistGuideline(this.GroupID, new Guid(strArray[num7])))
                        {
                            builder.Append(string.Format(HRResource.GetResource("子指标“{0}”已经被引用，不能再次被引用！", "009036043112"), strArray3[num7]) + "\n");
                            num2++;
                        }
                        else if (PeriodKPI.IsExistGuideline(this.GroupID, new Guid(strArray4[num7])))
                        {
                            table = PeriodKPI.GetPeriodKPIByID(this.GroupID, new Guid(strArray4[num7]));
                            ipki2 = new PeriodKPI {
                                PeriodKPICategoryId = this.PeriodKpiCategoryID,
                                Flag = 0,
                                TargetId = new Guid(strArray[num7])
                            };
                            str11 = KPI.GetKPIById(new Guid(strArray4[num7])).Code;
                            code = str9 + "." + str11 + "." + strArray2[num7];
                            ipki2.Code = code;
                            ipki2.ParentID = new Guid(table.Rows[0]["ID"].ToString());
                            ipki2.Level = 2;
                            ipki2.Insert(0);
                            builder.Append(string.Format(HRResource.GetResource("子指标“{0}”被引用成功！", "009036043113"), strArray3[num7]) + "\n");
                            num++;
                        }
                        else
                        {
                            builder.Append(string.Format(HRResource.GetResource("子指标“{0}”的父指标没有被引用，不能被引用！", "009036043114"), strArray3[num7]) + "\n");
                            num2++;
                        }
                    }
                }
                if (num == 0)
                {
                    str = HRResource.GetResource("您选择的所有指标引用失败！", "009036043115");
                }
                else if (num == strArray.Length)
                {
                    str = HRResource.GetResource("您选择的所有指标引用成功！", "009036043116");
                }
                else
                {
                    str = string.Format(HRResource.GetResource("{0}条指标引用成功，{1}条指标引用失败！", "009036043117"), num, num2);
                }
                if (builder.Length != 0)
                {
                    this.dgItemList.DataBind();
                    this.ltscript.Text = "SetParentReturnValue('true');";
                    this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", str, builder.ToString()));
                }
            }
            catch (System.Exception exception)
            {
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("引入绩效指标失败！", "009036043064"), exception.Message));
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(PeriodKPICreate));
            if (!base.IsPostBack)
            {
                if ((base.Request.QueryString["PeriodID"] != "") && ((base.Request.QueryString["categoryId"] != "") && (base.Request.QueryString["groupId"] != "")))
                {
                    this.PeriodID = new Guid(base.Request.QueryString["PeriodID"]);
                    Period.GetPeriod(this.PeriodID);
                    this.CategoryID = new Guid(base.Request.QueryString["categoryId"]);
                    this.GroupID = new Guid(base.Request.QueryString["groupId"]);
                    this.PeriodKpiCategoryID = PeriodKPICategory.GetId(this.GroupID, this.CategoryID);
                    if (this.PeriodKpiCategoryID == System.Guid.Empty)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 未传入合适的参数！", "009036043108") + "');window.close();";
                    }
                    this._kpiCategory = KPICategory.GetKPICategory(this.CategoryID);
                }
                if (KPICategory.IsExistChildCategory(this.CategoryID))
                {
                    this.dgItemList.Visible = false;
                }
                this.InitGrid();
                this.dgItemList.DataBind();
            }
        }

        protected DataTable GetDatasource()
        {
            return KPICategory.GetKPIList(this.CategoryID);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
