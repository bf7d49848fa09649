/*
 * Lets a user attach files to a workflow process instance and lists the attachments already held
 * for it. On the first request the instance id is taken from the query string and kept in
 * ViewState, so later upload postbacks still know which instance they belong to. The grid merges
 * two sources: database rows returned by PubAttachmentFile for this type and instance (flag 0),
 * and files found on disk in a folder named after the instance (flag 1). An upload is checked,
 * read fully into memory and saved as a PubAttachmentFile entity, and the grid is then rebound so
 * the new row appears.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BaseManagement;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HInter;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Base.Workflow;

namespace HrWebUIV92.FormManage
{
    /// <summary>
    /// 多附件上传界面
    /// </summary>
    public class AccessoryUpload : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Controls declared in the markup; InitializeComponent attaches the upload button's click
        /// handler and its caption before base.OnInit runs.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputFile UploadedFile;
        protected System.Web.UI.WebControls.Panel container;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageButton1;

        #region 属性
        /// <summary>
        /// Virtual folder mapped by GetRealPath; being static, it is shared by every request, so
        /// changing it moves where disk attachments are looked for on all pages.
        /// </summary>
        public static string SavePath = @"../HumanManage/Documents/Workflow";
        /// <summary>
        /// Category passed to GetListBySourceId and written on every saved entity, so the grid
        /// shows only attachments saved with this same value.
        /// </summary>
        protected string type = "SLWageAttachFile";

        private static object synRoot = new object();


        //为了流程申请中处理上传文件的保存文件夹，加一全局变量ToCreatedProcessInsID
        private Guid ToCreatedProcessInsID
        {
            // ViewState carries the id across postbacks; if no query parameter set it on the first
            // load, Guid.Empty is returned and used as both source id and folder name.
            get
            {
                if (ViewState["ToCreated"] != null)
                {
                    return (Guid)ViewState["ToCreated"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set { ViewState["ToCreated"] = value; }
        }

        #endregion

        #region 页面初始化函数

        /// <summary>
        /// 初始化DataGrid，设置表头
        /// </summary>
        private void InitialGrid()
        {
            // Indexes 0 to 4 must match the column order in the markup; each header is localized
            // through HRResource.
            dgItemList.Columns[0].HeaderText = HRResource.GetResource("管理", "009001025967");
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("文件名", "009001025968");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("大小(KB)", "009001025969");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("上传时间", "009001025970");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("创建人", "009001057842");
        }

        /// <summary>
        /// 页面初始化事件<br></br>
        /// 初始化页面基本信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AccessoryUpload));


            // The id is resolved only once; on postbacks the value comes back from ViewState.
            if (!IsPostBack)
            {
                InitialGrid();

                #region 新流程业务框架改造
                //为了流程申请中处理上传文件的保存文件夹，加一全局属性ToCreatedProcessInsID
                if (Request.QueryString["ToBeCreatedID"] != null)
                {
                    // ToBeCreatedID takes precedence over ProcessInstanceId; a malformed value
                    // makes new Guid throw a FormatException.
                    ToCreatedProcessInsID = new Guid(Request.QueryString["ToBeCreatedID"]);
                }
                else
                    if (Request.QueryString["ProcessInstanceId"] != null)
                    {
                        ToCreatedProcessInsID = new Guid(Request.QueryString["ProcessInstanceId"]);
                    }

                // Checked separately and assigned last, so ActivityInstanceId overrides either
                // earlier value; with both ToBeCreatedID and ActivityInstanceId present, the
                // activity's process instance is used.
                if (Request.QueryString["ActivityInstanceId"] != null)
                {

                    Guid actid = new Guid(Request.QueryString["ActivityInstanceId"]);
                    ToCreatedProcessInsID = ActivityInstanceFactory.Instance.GetActivityInstance(actid).ProcessInstance.Id;
                }
                #endregion
            }

            //绑定DataGrid数据，调用通讯层代理类PubAttachmentFile的GetListBySourceId方法
            dgItemList.DataSource = dgItemList_GetDatasource();
            dgItemList.DataKeyField = "FID";
            dgItemList.DataBind();
        }

        private bool DoCreate()
        {
            return false;
        }

        #endregion

        #region 重载函数
        /// <summary>
        /// 覆盖InitializeComponent方法，初始化该页面。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 初始化组件，覆盖基类的同名方法
        /// </summary>
        private void InitializeComponent()
        {
            this.ImageButton1.Click += new System.EventHandler(this.ImageButton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.ImageButton1.Text = HRResource.GetResource("上传附件", "009001025977");

        }
        #endregion

        /*以下是判断上传文件所需要的方法*/
        #region 附件判断方法

        /// <summary>
        /// 获取上传文件要保存的实地地址
        /// </summary>
        /// <returns></returns>
        private string GetRealPath()
        {
            // With instance id G this yields the mapped SavePath followed by a backslash and G,
            // giving each instance its own subfolder.
            return Server.MapPath(SavePath) + @"\" + this.ToCreatedProcessInsID.ToString();
        }

        /// <summary>
        /// 通过SourceID创建存储上传文件的文件名
        /// </summary>
        /// <param name="extentFileName">文件后缀名</param>
        /// <param name="index">文件序号</param>
        /// <returns></returns>
        private string MakeFileName(string extentFileName, int index)
        {
            // The extension must include its dot: index 2 with ".doc" gives the instance id, then
            // two underscores, then "2.doc".
            return ToCreatedProcessInsID.ToString() + "__" + index + extentFileName;
        }

        /// <summary>
        /// 创建上传文件的目录
        /// </summary>
        private void CreateDirectory()
        {
            // Directory.CreateDirectory also creates missing parent folders; the Exists check
            // skips the call when the folder is already there.
            if (!Directory.Exists(this.GetRealPath()))
                Directory.CreateDirectory(this.GetRealPath());
        }

        /// <summary>
        /// 从选中文件路径获取文件名
        /// </summary>
        /// <param name="pathAndFile">文件路径</param>
        /// <returns></returns>
        private string GetFileName(string pathAndFile)
        {
            // Backslash is tried first, so "C:\a\b.txt" gives "b.txt"; only when there is none is
            // a slash tried ("x/y.txt" gives "y.txt"); a name with neither is returned unchanged.
            int len = pathAndFile.LastIndexOf('\\');
            if (len >= 0)
                return pathAndFile.Substring(len + 1);
            len = pathAndFile.LastIndexOf('/');
            if (len >= 0)
                return pathAndFile.Substring(len + 1);
            return pathAndFile;
        }


        #endregion

        #region dategrid操作

        /// <summary>
        /// 为DataGrid绑定数据
        /// </summary>
        private DataTable dgItemList_GetDatasource()
        {
            // Database rows get flag 0, which selects the FileID-based download link.
            DataTable dt = PubAttachmentFile.GetListBySourceId(type, ToCreatedProcessInsID.ToString());
            // A DataColumn built from just a name has string type, so the flags are stored as "0"
            // and "1", which ShowControl and GetDownLoadUrl compare as strings.
            DataColumn dtc = new DataColumn("flag");
            dt.Columns.Add(dtc);
            foreach (DataRow dr in dt.Rows)
            {
                dr["flag"] = 0;
            }

            //保存区取得数据
            System.Collections.ArrayList fis = new System.Collections.ArrayList();

            // Each file in the instance folder becomes a row with only name, length in bytes and
            // creation time set, and flag 1; these rows are appended after all database rows.
            if (System.IO.Directory.Exists(GetRealPath()))
            {
                string[] fileNameList = Directory.GetFiles(GetRealPath());
                if (fileNameList != null && fileNameList.Length > 0)
                {
                    for (int i = 0; i < fileNameList.Length; i++)
                    {
                        FileInfo fi = new FileInfo(fileNameList[i]);
                        fis.Add(fi);
                    }
                }
            }

            if (fis.Count > 0)
            {
                foreach (FileInfo fi in fis)
                {
                    DataRow dr = dt.NewRow();
                    dr["FFileName"] = fi.Name;
                    dr["FFileSize"] = fi.Length;
                    dr["FUploadDate"] = fi.CreationTime;
                    dr["flag"] = 1;
                    dt.Rows.Add(dr);
                }
            }


            return dt;
        }



        /// <summary>
        /// 为DataGrid绑定数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetDataSource(Object sender,EventArgs e)
        {
            // The sender must be a KDGrid, or the cast throws InvalidCastException; the table is
            // rebuilt from both sources each time.
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = dgItemList_GetDatasource();
            dgItemList.DataKeyField = "FID";
        }


        #endregion

        /// <summary>
        /// Disk files (flag "1") are addressed by instance id plus URL-encoded file name; database
        /// files are addressed by their FileID and flag.
        /// </summary>
        protected string GetDownLoadUrl(string fileID, string flag, string filename)
        {
            if (flag == "1")
            {
                return string.Format("../FormManage/AccessoryDownload.aspx?ProcessInsID={0}&FileName={1}&flag=", fileID, HttpContext.Current.Server.UrlEncode(filename), flag);
            }
            else
                return string.Format("../FormManage/AccessoryDownload.aspx?FileID={0}&flag={1}", fileID, flag);
        }
        /// <summary>
        /// For disk files fid is not used and the page's own instance id builds a plain link; for
        /// database files the link calls the client-side GOTO with the encoded URL, so GOTO must
        /// exist in the page script.
        /// </summary>
        protected string ShowControl(string fid, string flag, string filename)
        {
            if (flag == "1")
            {
                string strTestControl = @"<a href='{0}' style=""COLOR: blue;cursor:hand; TEXT-DECORATION: underline"">{1}</a>";
                return string.Format(strTestControl, GetDownLoadUrl(ToCreatedProcessInsID.ToString(), flag, filename), HRResource.GetResource("下载", "009001025976"));
            }
            else
                return @"<a style=""COLOR: blue;cursor:hand; TEXT-DECORATION: underline"" onclick=""javascript:GOTO(encodeURI('" + GetDownLoadUrl(fid, flag, "") + @"'))"">" + HRResource.GetResource("下载", "009020035427") + @"</a>&nbsp;";
        }

        #region 附件上传
        /// <summary>
        /// 附件上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageButton1_Click(object sender, System.EventArgs e)
        {
            System.Web.HttpPostedFile postedFile;
            try
            {
                // Any exception while reading the posted file is reported with the over-4-MB
                // message and nothing is saved.
                postedFile = UploadedFile.PostedFile;
            }
            catch (Exception)
            {
                string scriptInclude = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                string html = scriptInclude + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("文件大小超过4兆，上传失败！", "009020035429"), HRResource.GetResource("文件大小超过4兆，上传失败！", "009020035429"));
                Response.Write(html);
                return;


            }
            if (postedFile != null)
            {
                // An empty file is rejected before any entity is created.
                if (postedFile.ContentLength == 0)
                {
                    string scriptInclude = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                    string html = scriptInclude + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("文件大小为0，上传失败！", "009020035428"), HRResource.GetResource("文件大小为0，上传失败！", "009020035428"));
                    Response.Write(html);
                    return;
                }
                else
                {
                    //控制文件大小。最大为： 4MB
                    if (postedFile.ContentLength > 4194304)
                    {
                        string scriptInclude = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                        string html = scriptInclude + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("文件大小超过4兆，上传失败！", "009020035429"), HRResource.GetResource("文件大小超过4兆，上传失败！", "009020035429"));
                        Response.Write(html);
                        return;
                    }

                    try
                    {
                        PubAttachmentFile entity = new PubAttachmentFile();

                        //把已上传来的文件信息填充到一个实体
                        entity.ID = Guid.NewGuid();
                        entity.FileSize = postedFile.ContentLength;
                        // The buffer is sized to ContentLength, and the whole file content goes
                        // into the entity.
                        byte[] theData = new byte[entity.FileSize];
                        postedFile.InputStream.Read(theData, 0, entity.FileSize);  //获取文件流，并保存到二进制数组中
                        entity.Content = theData;
                        entity.ContentType = postedFile.ContentType;
                        string[] sArray;
                        string fileName = postedFile.FileName;
                        // Only backslash paths are trimmed: "C:\docs\a.pdf" becomes "a.pdf", while
                        // a name containing only forward slashes is stored as sent.
                        if (fileName.IndexOf(@"\") != -1)
                        {     //获得文件名
                            sArray = fileName.Split(new char[] { '\\' });
                            fileName = sArray[sArray.Length - 1];
                        }
                        // The limit applies after trimming; a longer name ends the request with a
                        // message and no save.
                        if (fileName.Length > 255)      // 判断文件名长度
                        {
                            string scriptInclude = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                            string html = scriptInclude + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("上传失败", "009001025978"), HRResource.GetResource("文件名过长，上传失败！", "009020035434"));
                            Response.Write(html);
                            return;
                        }
                        else
                        {
                            entity.Name = fileName;
                            entity.FileName = fileName;
                        }
                        entity.UploadDate = DateTime.Now;
                        // SourceID together with Type is what GetListBySourceId matches, so this
                        // row appears in this instance's grid.
                        entity.SourceID = ToCreatedProcessInsID;
                        entity.Type = type;
                        entity.EM_ID = WebUtils.CurrentEmployee.ID;

                        //将文件信息存储到数据库中
                        entity.Save();
                    }
                    catch
                    {
                        string scriptInclude = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                        string html = scriptInclude + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("上传失败", "009001025978"), HRResource.GetResource("上传失败", "009001025978"));
                        Response.Write(html);
                    }
                }
            }
            else
            {
                string scriptInclude = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                string html = scriptInclude + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("文件不存在，请重新选择！", "009020035431"), HRResource.GetResource("文件不存在，请重新选择！", "009020035431"));
                Response.Write(html);
            }
            // This rebind runs after a successful save, a save failure or a missing file; the
            // early-return rejections skip it and keep the grid bound in Page_Load.
            dgItemList.DataSource = dgItemList_GetDatasource();
            dgItemList.DataKeyField = "FID";
            dgItemList.DataBind();
        }
        #endregion
    }
}
