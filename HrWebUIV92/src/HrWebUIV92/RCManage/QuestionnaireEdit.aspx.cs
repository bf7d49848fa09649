/*
 * Creates a questionnaire, or renames and moves an existing one, in a popup form. Page_Load joins
 * the permission codes into rangeCodes on every request. On the first load with a qid query value,
 * it fills in the name, the unit's full name and the hidden unit id, and keeps the loaded name in
 * ViewState. btnOK_Click uses the same qid to choose between update and insert, and runs the
 * name-per-unit duplicate check where it is needed. On success it calls closewindow, which closes
 * the popup.
 */
using System;
using System.Collections;//使用 ArrayList 必须引用的包
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.CommonSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    public class QuestionnaireEdit : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.WebControls.TextBox qname;
        protected System.Web.UI.WebControls.TextBox qunitname;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitid;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected string rangeCodes;
        #region  web方法设计器生成的代码
       
        protected void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(QuestionnaireEdit));
            string[] PermissionCogeArr;
            Guid PermissionItem = new Guid("36bae236-d7d5-4b5e-b8da-fd61735944ff");
            PermissionCogeArr = WebUtils.GetPermissionCode(PermissionItem);
            string pcode = string.Empty;
            // Joins the codes with commas. For example, {"01","02"} gives "01,02", and an empty
            // array leaves rangeCodes as an empty string.
            foreach (string id in PermissionCogeArr)
            {
                if (pcode != string.Empty) { pcode += ","; }
                pcode += id;
            }
            this.rangeCodes = pcode;
            if (!IsPostBack)
            {
                // A missing qid and an empty qid both mean create mode; the fields then keep
                // whatever the markup gives them.
                if ((Request["qid"]!=null) && (Request["qid"] != string.Empty))
                {
                    Questionnaire q = new Questionnaire(new Guid(Request["qid"].ToString()));
                    qname.Text = q.Name;
                    // The loaded name is kept across postbacks so that btnOK_Click can tell
                    // whether the user changed it.
                    this.ViewState["QName"] = q.Name;
                    qunitname.Text = OrganizationalUnit.GetOrganizationalUnit(q.UnitID).FullName;
                    unitid.Value = q.UnitID.ToString();
                }


            }

        }
        //初始化设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            btnOK.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion
        #region
        //事件处理程序
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            //保存调查问卷表
            Questionnaire newquest;
            if ((Request["qid"] != null) && (Request["qid"] != string.Empty))
            {
                // An unchanged name already belongs to this record, so the duplicate check is
                // skipped. The comparison is exact and untrimmed, so adding a trailing space
                // counts as a change.
                if ((this.ViewState["QName"] != null) && (this.ViewState["QName"].ToString()==qname.Text))
                {
                    newquest = new Questionnaire(new Guid(Request["qid"].ToString()));
                    newquest.Name = qname.Text;
                    newquest.UnitID = new Guid(unitid.Value.ToString());
                    // Editing stamps the full current time, while the create branch keeps only the
                    // date.
                    newquest.CreateDate = DateTime.Now;
                    newquest.Save();
                }
                else if (Questionnaire.IsHasExportToUnit(qname.Text.Trim(), new Guid(unitid.Value)) == false)
                {
                    // This branch is reached only when the new name is not already used in the
                    // chosen unit. The check trims the name, but the record saves it as typed.
                    Questionnaire oldquest = new Questionnaire(new Guid(Request["qid"].ToString()));
                    oldquest.Name = qname.Text;
                    oldquest.UnitID = new Guid(unitid.Value.ToString());
                    oldquest.CreateDate = DateTime.Now;
                    oldquest.Save();

                }
                else
                {
                    // A fresh Guid key lets each notice register. Returning here skips
                    // closewindow, so the form stays open for another name.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("已存在同名的问卷！", "009039044780"), HRResource.GetResource("已存在同名的问卷！", "009039044780")));
                    return;
                }
            }
            else
            {
                // unitid must hold a Guid string, because new Guid throws on an empty or malformed
                // value before any save happens.
                if (Questionnaire.IsHasExportToUnit(qname.Text.Trim(), new Guid(unitid.Value)) == false)
                {
                    newquest = new Questionnaire();
                    newquest.ID = Guid.NewGuid();
                    newquest.Name = qname.Text;
                    newquest.UnitID = new Guid(unitid.Value.ToString());
                    newquest.TotalScore = 0;
                    newquest.IsUsed = 0;
                    // Round-tripping through the long date string drops the time, so 14:30 becomes
                    // midnight of the same day. Both the formatting and the parsing use the
                    // current culture.
                    newquest.CreateDate = Convert.ToDateTime(DateTime.Now.ToLongDateString());
                    newquest.Save();
                }
                else
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", HRResource.GetResource("已存在同名的问卷！", "009039044780"), HRResource.GetResource("已存在同名的问卷！", "009039044780")));
                    return;
                }

            }

            //返回到上级窗口
            closewindow();
        }


        #region 关闭窗口
        private void closewindow()
        {
            // Emits script that sets pagereturnvalue to true and closes the popup. It runs only
            // after one of the Save calls has returned.
            ltscript.Text = "pagereturnvalue=true;window.close();";
        }
        #endregion
        #endregion

    }
}
