/*
 * Lists training questionnaires in a grid and lets the user search, delete or copy a questionnaire
 * to other units. Every grid refresh goes through DataBind, which raises GetDataSource. That
 * handler reads the hidden Condition field and calls dgItemList_GetDatasource, which loads
 * questionnaires for the user's permission ranges. Delete and export both act on the single
 * questionnaire ID held in selectedids. The Get*Name helpers turn each row's Questionnaire into
 * display text.
 */
using System;
using System.Collections;

using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.BaseSetting;
using HRMSUIV92.UserControls;
namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// QuestionnaireList 的摘要说明。
	/// </summary>
    public class QuestionnaireList2 : Kingdee.HR.Base.KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid KDGrid1;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.WebControls.LinkButton lbExport;
        /// <summary>
        /// Holds the filter and sort as one "condition|sort" string, split on the pipe at every
        /// data load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        /// <summary>
        /// Must hold exactly one questionnaire GUID string, because delete and export both pass it
        /// whole to new Guid.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;

        /// <summary>
        /// Receives the permission codes from Page_Load joined with commas.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden companycode;
        protected System.Web.UI.WebControls.LinkButton LinkDelete;
        /// <summary>
        /// Comma-separated list of unit GUIDs that export copies the selected questionnaire into.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectcompanyids;
        /// <summary>
        /// Set from the query string only on the first request, so on postbacks it is null and the
        /// "init" short-circuit in dgItemList_GetDatasource no longer applies.
        /// </summary>
        protected string con;

        /// <summary>
        /// Raised by the grid whenever DataBind runs, so every refresh re-reads Condition and
        /// queries again.
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            string condi = Condition.Value;
            // An empty Condition becomes "|" so that Split still yields two parts, an empty
            // condition and an empty sort.
            if (condi == "")
            {
                condi = "|";
            }

            string[] condistring = condi.Split('|');
            KDGrid1.DataSource = dgItemList_GetDatasource(condistring[0], condistring[1]);
            // The grid keys its rows on the questionnaire ID property of the returned objects.
            KDGrid1.DataKeyField = "ID";
        }
		/// <summary>
		/// Only header texts for columns 1 to 7 are set; column 0 is left as declared in the
		/// markup.
		/// </summary>
		private void InitialGrid()
		{
			KDGrid1.Columns[1].HeaderText = HRResource.GetResource("问卷名称", "009039044769");
			KDGrid1.Columns[2].HeaderText = HRResource.GetResource("公司或部门", "009039044726");
			KDGrid1.Columns[3].HeaderText = HRResource.GetResource("题目数量", "009039044727");
			KDGrid1.Columns[4].HeaderText = HRResource.GetResource("问卷总分", "009039044823");
			KDGrid1.Columns[5].HeaderText = HRResource.GetResource("建立时间", "009039044729");
			KDGrid1.Columns[6].HeaderText = HRResource.GetResource("是否使用", "009039044730");
            KDGrid1.Columns[7].HeaderText = HRResource.GetResource("问卷来源", "009039044858");
		}
        /// <summary>
        /// The banner text is set on every request, but grid setup and the first bind happen only
        /// on the initial GET.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(QuestionnaireList2));
			MyBanner1.text=HRResource.GetResource("问卷管理", "009039044852");
			if(!IsPostBack)
			{
                try
                {
                    // If this check throws, the user is sent to the error page and the return
                    // skips all grid setup.
                    SystemManager.LoginLib.CheckDog("px");
                }
                catch (Exception err)
                {
                    RedirectErrorPage(this, err);
                    return;
                }
                InitialGrid();
                con = Request["condition"];
                string[] rangeCodes =
                    WebUtils.GetPermissionCode(new Guid(
                    "36bae236-d7d5-4b5e-b8da-fd61735944ff"
                    ));
                // A non-empty condi query value pre-fills the filter, so the first DataBind
                // already applies it.
                if (Request["condi"] != null && Request["condi"] != string.Empty)
                {
                    Condition.Value = Request["condi"];
                }
                string cStr = string.Empty;
                // Joins the codes with commas, for example ["A","B"] gives "A,B"; with no codes
                // the field stays empty.
                foreach (string str in rangeCodes)
                {
                    if (cStr != string.Empty)
                    {
                        cStr += ",";
                    }
                    cStr += str;
                }
                this.companycode.Value = cStr; 
                KDGrid1.RegisteRequireGenerateAttribute("itemAmount","ItemAmount");
                KDGrid1.RegisteRequireGenerateAttribute("itemIsUsed","IsUsed");
                KDGrid1.RegisteRequireGenerateAttribute("itemName","Name");

				// Triggers KDGrid1_GetDataSource, which performs the actual query.
				KDGrid1.DataBind();
			}
        }

        /// <summary>
        /// Returns an empty list without querying when the page was opened with condition=init, so
        /// the first render shows no rows.
        /// </summary>
        protected ICollection dgItemList_GetDatasource(string condition, string sort)
        {
            if (con == "init")
            {
                return new ArrayList();
            }
            Guid functionCode = new Guid("7d4a06f5-0e99-4fc1-87b0-f8ca88532238");
            // These ranges come from a different function code than the one in Page_Load, and they
            // are what is passed to the list query together with the filter and sort.
            string[] rangeCodes = WebUtils.GetUserPermissionRanges(functionCode);
            return Questionnaire.GetQuestionnaireList(rangeCodes, condition, sort);
			
		}
		/// <summary>
		/// IsUsed equal to 1 shows as used; any other value shows as unused. Send sets this flag to
		/// 1.
		/// </summary>
		protected string GetStatusName(Questionnaire qn)
		{
			string status=HRResource.GetResource("未使用", "009039044732");
			if(qn.IsUsed==1)
				status=HRResource.GetResource("已使用", "009039044733");
			return status;
		}

		/// <summary>
		/// Gives only the short date, so the time part of CreateDate is dropped.
		/// </summary>
		protected string GetCreateDate(Questionnaire qn)
		{
			string date="";
			date=qn.CreateDate.ToShortDateString();
			return date;
		}
		/// <summary>
		/// Origin 1 marks a copy made by export. Every other value shows as self-built.
		/// </summary>
		protected string GetOriginName(Questionnaire qn)
		{
			string org=HRResource.GetResource("自建", "009039044734");
			if(qn.Origin==1)
				org=HRResource.GetResource("上级导出", "009039044859");
			return org;
		}
		/// <summary>
		/// Looks up the unit once per row. The full name comes from the unit whose ID is stored on
		/// the questionnaire.
		/// </summary>
		protected string GetUnitName(Questionnaire qn)
		{
			string unitname="";
			OrganizationalUnit unit=OrganizationalUnit.GetOrganizationalUnit(qn.UnitID);
			unitname=unit.FullName;
			return unitname;
		}

		/// <summary>
		/// Runs delete inside RunInTransaction, so item and questionnaire deletions stand or fall
		/// together. Any failure is shown as a warning with the exception message, and the grid is
		/// rebound afterwards either way.
		/// </summary>
		private void LinkDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				RunInTransaction rt = new RunInTransaction();
				RunInTransactionDelegate rtd = new RunInTransactionDelegate(delete);
				rt.Run(rtd);
			}
			catch (Exception err)
			{
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("操作失败!", "009039044445"), err.Message));
			}
    
            //删除后更新datagrid
			KDGrid1.DataBind();
		}
		private void delete()
		{
			string qnids=selectedids.Value;
			// Item rows are removed before their parent questionnaire, so no item is left pointing
			// at a deleted questionnaire.
			ArrayList itemlist=Questionnaire.GetItemList(new Guid(qnids));
			foreach(QuestionnaireItem item in itemlist)
			{
                //删除问卷选项
				item.Delete();
			}
            
			Questionnaire qn=new Questionnaire(new Guid(qnids));

            //删除问卷
			qn.Delete();
		}

		/// <summary>
		/// Only rebinds; the filter itself travels in the Condition field posted with the form.
		/// </summary>
		private void LbQuery_Click(object sender, System.EventArgs e)
		{
			KDGrid1.DataBind();
		}
		
		private void export()
		{
			string id=this.selectcompanyids.Value;
			char [] chars=new Char[1];
			chars[0]=',';
			string [] ids=id.Split(chars);
			string questionnaireid=selectedids.Value;
			Questionnaire question=new Questionnaire(new Guid(questionnaireid));
			string questionname= question.Name;
			foreach(string companyid in ids)
			{
				Questionnaire q=new Questionnaire();
				Guid qid=Guid.NewGuid();
				if(Questionnaire.IsHasExportToUnit(question.Name,new Guid(companyid)))
				continue;
				q.ID=qid;
				q.UnitID=new Guid(companyid);
				q.Name=question.Name;
				q.CreateDate=question.CreateDate;
				q.TotalScore=question.TotalScore;
				q.ItemAmount=question.ItemAmount;
				q.Origin=1;
				q.IsUsed=0;
				q.Save();
				ArrayList itemlist=Questionnaire.GetItemList(new Guid(questionnaireid));
				foreach(QuestionnaireItem item in itemlist)
				{
					QuestionnaireItem questionitem=new QuestionnaireItem();
					questionitem.ID=Guid.NewGuid();
					questionitem.QnID=qid;
					questionitem.Number=item.Number;
					questionitem.Name=item.Name;
					questionitem.Content=item.Content;
					questionitem.Score=item.Score;
					questionitem.Save();
				}
			}
		}

		/// <summary>
		/// Copies the selected questionnaire and its items into each chosen unit, skipping units
		/// that already hold a questionnaire of the same name. Unlike delete, these saves are not
		/// wrapped in RunInTransaction, so each Save stands on its own.
		/// </summary>
		private void lbExport_Click(object sender, System.EventArgs e)
		{
			string exportok=HRResource.GetResource("导出成功！", "009039044736");
			string exportsuccess=exportok;
			try

			{

				string id=this.selectcompanyids.Value;
				char [] chars=new Char[1];
				chars[0]=',';
				// An empty field yields one empty entry, and parsing that as a Guid throws, which
				// lands in the catch below.
				string [] ids=id.Split(chars);
				string questionnaireid=selectedids.Value;
				Questionnaire question=new Questionnaire(new Guid(questionnaireid));
				string questionname= question.Name;
				int j=0;
				string issame="";
				foreach(string companyid in ids)
				{
					Questionnaire q=new Questionnaire();
					Guid qid=Guid.NewGuid();
					// The duplicate check is by name within the target unit, so the same
					// questionnaire is never exported twice to one unit.
					if(Questionnaire.IsHasExportToUnit(question.Name,new Guid(companyid)))
						continue;
					q.ID=qid;
					q.UnitID=new Guid(companyid);
					q.Name=question.Name;
					q.CreateDate=question.CreateDate;
					q.TotalScore=question.TotalScore;
					q.ItemAmount=question.ItemAmount;
					// The copy is marked as exported and not yet used, which GetOriginName and
					// GetStatusName then display.
					q.Origin=1;
					q.IsUsed=0;
					q.Save();
					ArrayList itemlist=Questionnaire.GetItemList(new Guid(questionnaireid));
					// j counts copies actually made. issame gets the name appended once per copy;
					// for example, two new copies give "Name,Name".
					j++;
					if(issame!="")
					{
						issame=issame+",";
					}
					issame=issame+question.Name;
					foreach(QuestionnaireItem item in itemlist)
					{
						QuestionnaireItem questionitem=new QuestionnaireItem();
						questionitem.ID=Guid.NewGuid();
						// Each copied item gets a fresh ID but points at the new questionnaire ID
						// qid, not at the source.
						questionitem.QnID=qid;
						questionitem.Number=item.Number;
						questionitem.Name=item.Name;
						questionitem.Content=item.Content;
						questionitem.Score=item.Score;
						// 调查问卷添加题目分值
						questionitem.QuestionPoint=item.QuestionPoint;


						questionitem.Save();
					}
				}
				// When every unit was skipped, the user sees the same-name notice instead of
				// success.
				if(j>0)
				{
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", exportok, issame));
				}
				else
				{
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("已存在同名的问卷！", "009039044780"), HRResource.GetResource("已存在同名的问卷！", "009039044780")));
				}
				KDGrid1.DataBind();

			}
			catch(Exception err)
			{
				exportsuccess=err.StackTrace;
				 
				exportok=HRResource.GetResource("操作失败", "009039044860"); 
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", exportok, exportsuccess));
			}


		}
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and click handlers are wired
        /// before those events fire.
        /// </summary>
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
            lbExport.Click += new System.EventHandler(lbExport_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.LinkDelete.Click += new System.EventHandler(this.LinkDelete_Click);
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbQuery.Click += new System.EventHandler(this.LbQuery_Click);
        }
        #endregion
    }
}
