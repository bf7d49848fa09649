<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraiseGuide" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraiseGuide</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript">
      // 附件的“下载”：代码给的地址 ../Public/AttachmentFileDownload.aspx?FileID=… 不在树中；按 FileID 下载 PubAttachmentFile
      // 的是 FormManage/AccessoryDownload.aspx 的 flag=0 分支，在新窗口中打开，本页不动
      function GOTO(url) { window.open('../FormManage/AccessoryDownload.aspx?flag=0&' + url.substring(url.indexOf('?') + 1)); }
    </script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkFile" value="<%# Eval("FID") %>" /> <%# ShowControl(Eval("FID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FFileName" />
        <asp:TemplateColumn><ItemTemplate><%# Convert.ToInt32(Eval("FFileSize")) / 1024 %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FUploadDate" />
      </Columns>
    </kd:KDGrid>
    <asp:Label id="lblStatus" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="guideData" runat="server" />
    <asp:LinkButton id="lbnUpload" runat="server" Text="上传" />
    <asp:LinkButton id="lbnDelete" runat="server" Text="删除" OnClientClick="document.getElementById('selectedids').value = [].map.call(document.querySelectorAll('input[name=chkFile]:checked'), function (c) { return c.value; }).join(','); return document.getElementById('selectedids').value != '';" />
    <asp:LinkButton id="lbnSave" runat="server" Text="保存" />
    <input type="file" id="UploadedFile" runat="server" />
    <asp:Panel id="container" runat="server" />
    <asp:TextBox id="txtSummarize" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
