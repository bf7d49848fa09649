/*
 * Lets a user point the performance business periods used by one appraisal formula at other
 * periods. On first load it reads the formula named by the "id" query value and stores its period
 * ids in ViewState. It lists those periods in the spread with blank new-name and new-id cells for
 * the client to fill. On OK it reads the client's comma-separated new ids and '^'-separated names,
 * rewrites the ids in the formula content and its reference XML, and saves the formula under the
 * name kept in ViewState. It then emits script that closes the window, setting pageReturnValue to
 * true or false.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

namespace HR_APPWeb
{
    public class EditActualPeriod : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton btnOK;
        protected KDErpButton btnCancel;
        /// <summary>
        /// Holds the formula content on first load; GetOldIds decides from it which period lookup
        /// to use.
        /// </summary>
        protected HtmlInputHidden HiddenFormula;
        /// <summary>
        /// Filled by the client with comma-separated new period ids, one entry per spread row, read
        /// only in btnOk_Click.
        /// </summary>
        protected HtmlInputHidden HiddenNewIds;
        protected HtmlInputHidden hdNameIDXml;
        /// <summary>
        /// Filled by the client with '^'-separated period names, matched to rows by position.
        /// </summary>
        protected HtmlInputHidden hdOldPeriodNames;
        /// <summary>
        /// Receives JavaScript that runs on the returned page to show messages or close the dialog.
        /// </summary>
        protected Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        /// <summary>
        /// Read from the query string on every request, before the postback check, so btnOk_Click
        /// also has it.
        /// </summary>
        string _id;
        /// <summary>
        /// 返回时需要的业务类型名称
        /// </summary>
        protected string FormulaName
        {
            get
            {
                // ViewState keeps the name across the postback to btnOk_Click; it stays empty if
                // the first load had no id.
                if (ViewState["FormulaName"] != null)
                {
                    return ViewState["FormulaName"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["FormulaName"] = value;
            }
        }
        /// <summary>
        /// ArrayList类型的旧的绩效业务期间的id,通过公式id获得
        /// </summary>
        ArrayList _oldIDs = new ArrayList();
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(EditActualPeriod));
            btnOK.Text = HRResource.GetResource("确定", "009036039732");
            btnCancel.Text = HRResource.GetResource("取消", "009036039579");

            _id = Request["id"];
            if (!Page.IsPostBack)
            {
                #region 取得被替换的绩效业务期间的信息
                // Without an id, HiddenFormula stays empty, GetOldIds returns an empty list, and
                // the page alerts and closes.
                if (_id != null && _id != string.Empty)
                {
                    Formula fml = Formula.GetFormula(new Guid(_id));
                    HiddenFormula.Value = fml.Content;
                    FormulaName = fml.Name;
                    hdNameIDXml.Value = fml.RefObjectXml;
                }

                _oldIDs = GetOldIds(HiddenFormula.Value);
                // The _oldIDs field starts empty on every request, so the ids are kept in
                // ViewState for btnOk_Click.
                this.ViewState["OldIds"] = _oldIDs;

                #endregion
                KDSpread1.ExtentX = 8;
                KDSpread1.ExtentY = 48;
                KDSpread1.Width = "100%";
                KDSpread1.Height = "100%";
                KDSpread1.ShowSerialColumn = true;
                KDSpread1.AllowSort = true;
                KDSpread1.ShowColHeaders = true;
                KDSpread1.AllowRowMove = true;
                KDSpread1.CtrlID = "KDSpread1";
                // Four '|'-separated headers, in the same order as FieldText.
                KDSpread1.HeaderText = HRResource.GetResource("原业务期间名称", "009036042010") + "|" + HRResource.GetResource("新业务期间名称", "009036042011") + "|OldID|NewID";

                KDSpread1.FieldText = "FOldName|FNewName|FOldID|FNewID";
                KDSpread1.CellTypes = "FOldName|FNewName|FOldID|FNewID";
                KDSpread1.ColsWidth = "30|30|20|20";
                
                try
                {
                    if (_oldIDs.Count > 0)
                    {
                        KDSpread1.DataSource = GetDataSources();
                    }
                    else
                    {
                        KDSpread1.DataSource = new DataTable();
                         // Setting pageReturnValue to false before closing reports to the opener
                         // that nothing changed.
                         ltscript.Text = "alert('" +HRResource.GetResource("该公式没有业务期间！", "009036042014")+"');pageReturnValue = false;window.close();";
                    }
                }
                catch
                {
                    KDSpread1.DataSource = new DataTable();
                    ltscript.Text = "alert('" +HRResource.GetResource("绩效目标的计算公式设置错误", "009036042015") +"');pageReturnValue = false;window.close();";
                }
            }
        }

        /// <summary>
        /// 获取旧的绩效业务期间的Id
        /// </summary>
        /// <param name="strXML"></param>
        /// <returns></returns>
        private ArrayList GetOldIds(string strXML)
        {
            ArrayList GetID = new ArrayList();
            // Null or empty content means the formula has no periods.
            if (strXML == null || strXML == "")
            {
                return GetID;
            }

            // The lookup flags depend only on whether the content contains "refObj"; the id is
            // read again from the request, not from strXML.
            if(strXML.IndexOf("refObj") !=-1)
            {
                  GetID = ActualPeriod.GetAllPeriodID(new Guid(Request["id"]), 1, 1);
            }
            else
            {
                  GetID = ActualPeriod.GetAllPeriodID(new Guid(Request["id"]), 0, 0);
            }
            return GetID;
        }
        /// <summary>
        /// 给Spread1绑定数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataSources()
        {
            DataTable db = new DataTable();
            db.Columns.Add("FOldName");
            db.Columns.Add("FNewName");
            db.Columns.Add("FOldID");
            db.Columns.Add("FNewID");

            // Each row takes its old name from the stored period; the new name and new id are left
            // blank for the client to fill.
            if (_oldIDs.Count > 0)
            {
                for (int i = 0; i < _oldIDs.Count; i++)
                {
                    DataRow row = db.NewRow();
                    ActualPeriod period = ActualPeriod.GetActualPeriod(new Guid(_oldIDs[i].ToString()));
                    row["FOldName"] = period.Name;
                    row["FNewName"] = "";
                    row["FOldID"] = _oldIDs[i].ToString();
                    row["FNewID"] = "";
                    db.Rows.Add(row);
                }
            }

            return db;
        }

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
            this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no ids chosen the handler emits no script, so the dialog stays open and the
            // formula is unchanged.
            if (HiddenNewIds.Value.Length <= 0)
            {
                return;
            }
            // Both arrays are indexed by position against the stored old ids. The client must send
            // them in that order with at least as many entries. An empty id entry leaves that
            // period as it is.
            string[] aryNewIDs = HiddenNewIds.Value.Split(new char[] { ',' });
            string[] arrOldPeriodNames = hdOldPeriodNames.Value.Split(new char[] { '^' });
            Formula fml;
            try
            {
                // The formula is reloaded, so the rewrite works on the stored content and not on
                // the hidden field.
                fml = Formula.GetFormula(new Guid(_id));
            }
            catch (Exception ex)
            {
               ltscript.Text = "showErrorMsg('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
               return;
            }
            //============ 替换id ===========
            //新旧公式
            string strNewFormula ;
            //旧的业务期间id 
            ArrayList arrayOldID = (ArrayList)this.ViewState["OldIds"];
            //新的业务期间id
            ArrayList arrayNewID = new ArrayList();
            // Each old id gets a random temporary GUID, and ids are swapped in two passes: old to
            // temporary, then temporary to chosen. Replacing directly would merge chains. For
            // example, swapping A→B and B→A would first turn A into B, then turn every B,
            // including the new one, into A.
            for (int i = 0; i < arrayOldID.Count; i++)
            {
                arrayNewID.Add(Guid.NewGuid().ToString());
            }
            // 获取公式字符串
            strNewFormula = fml.Content;
            //获取refObjectXml
            string strNameIDXml = fml.RefObjectXml ;
            for (int i = 0; i < arrayOldID.Count; i++)
            {
                if (aryNewIDs[i] != "")
                {
                    //替换新字符串
                    strNewFormula = strNewFormula.Replace(arrayOldID[i].ToString(), arrayNewID[i].ToString());
                    System.Text.StringBuilder newNameIDXml = new System.Text.StringBuilder();
                    // Walks the XML, cutting it just after each occurrence of the old id. Each cut
                    // piece is rebuilt and appended; the tail with no match is appended unchanged.
                    // A match at position 0 ends the walk like no match.
                    while (strNameIDXml.Length > 0)
                    {
                        int index = strNameIDXml.IndexOf(arrayOldID[i].ToString());
                        if (index <= 0)
                        {
                            newNameIDXml.Append(strNameIDXml);
                            strNameIDXml = "";
                        }
                        else
                        {
                            // 36 is the length of a hyphenated GUID string, so the piece ends
                            // right after the old id.
                            string itemStr = strNameIDXml.Substring(0, index + 36);
                            strNameIDXml = strNameIDXml.Remove(0, index + 36);

                            // Keeps everything up to and including the last "Text" before the id;
                            // what follows is a '|||'-delimited record.
                            int nameIndex = itemStr.LastIndexOf("Text");
                           string BeforeNameIndex = itemStr.Substring(0, nameIndex + 4);
                            itemStr = itemStr.Remove(0, nameIndex + 4);
                            newNameIDXml.Append(BeforeNameIndex);

                            // Splitting on a single '|' turns each '|||' into two empty entries,
                            // so "a|||b|||c|||<id>" yields a, b, c and the id at indexes 0, 3, 6
                            // and 9. Fields 0, 6 and 9 are kept, and field 3 is replaced by the
                            // name at position i.
                            string[] strName=itemStr.Split(new char[] { '|' });
                           
                            newNameIDXml.Append(strName[0]);
                            newNameIDXml.Append("|||");
                            //添加新的期间名称
                            newNameIDXml.Append(arrOldPeriodNames[i]);
                            newNameIDXml.Append("|||");
                            newNameIDXml.Append(strName[6]);
                            newNameIDXml.Append("|||");
                            newNameIDXml.Append(strName[9]);
                        }
                    }
                    strNameIDXml = newNameIDXml.ToString();
                    // The old id is swapped for the temporary one only after the rebuild, because
                    // the walk searches for the old id.
                    strNameIDXml = strNameIDXml.Replace(arrayOldID[i].ToString(), arrayNewID[i].ToString());

                }
            }
            // Second pass: turns the temporary ids into the user's chosen ids in both strings.
            for (int i = 0; i < arrayOldID.Count; i++)
            {
                if (aryNewIDs[i] != "")
                {
                    //替换新字符串
                    strNewFormula = strNewFormula.Replace(arrayNewID[i].ToString(), aryNewIDs[i].ToString());

                    //替换refObjectXml相应id
                   strNameIDXml = strNameIDXml.Replace(arrayNewID[i].ToString(), aryNewIDs[i].ToString());
                }
            }

            #region 更新公式
            try
            {
                // FormulaName is the name kept in ViewState on first load.
                fml.Update(FormulaName, strNewFormula, strNameIDXml);
            }
            catch (Exception ex)
            {
               ltscript.Text = "showErrorMsg('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
               return;
            }
            #endregion
            // On success the opener receives true and the dialog closes.
            ltscript.Text = "pageReturnValue = true;window.close();";
        }
    }
}
