using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The attachment links of the appraisal guide and the scoring forms open FormManage/AccessoryDownload.aspx?flag=0&amp;FileID=…:
    /// a guide attachment saved as AppraiseGuide's 上传 saves it comes back with its name and bytes.
    /// </summary>
    public class AttachmentDownloadTests
    {
        // The host's side of one request: the headers and the bytes that the page's response sends.
        private class Request : SimpleWorkerRequest
        {
            public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
            public readonly MemoryStream Body = new MemoryStream();
            public Request(string query) : base("FormManage/AccessoryDownload.aspx", query, TextWriter.Null) { }
            public override void SendKnownResponseHeader(int index, string value) { Headers[GetKnownResponseHeaderName(index)] = value; }
            public override void SendUnknownResponseHeader(string name, string value) { Headers[name] = value; }
            public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
        }

        [Fact]
        public void AGuideAttachmentComesBackWithItsNameAndBytes()
        {
            WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            byte[] content = { 0, 1, 2, 250, 255, 65 };
            PubAttachmentFile attach = new PubAttachmentFile
            {
                ID = Guid.NewGuid(), Name = "评价指南.txt", FileName = "评价指南.txt", Content = content, ContentType = "text/plain",
                FileSize = content.Length, UploadDate = DateTime.Now, SourceID = Guid.NewGuid(), Type = "AppGuideAttachment"
            };
            attach.Save();

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            Request request = new Request("flag=0&FileID=" + attach.ID);
            HttpContext context = new HttpContext(request);
            HttpContext.Current = context;
            try
            {
                HrWebUIV92.FormManage.AccessoryDownload page = new HrWebUIV92.FormManage.AccessoryDownload();
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { context });
                page.GetType().GetMethod("Page_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
                context.Response.Flush();
            }
            finally { HttpContext.Current = null; }

            Assert.Equal("attachment;filename=\"" + Uri.EscapeDataString("评价指南") + ".txt\"", request.Headers["Content-Disposition"]);
            Assert.Equal(content, request.Body.ToArray());
        }
    }
}
