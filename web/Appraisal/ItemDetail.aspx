<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ItemDetail" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ItemDetail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:Label id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:Label id="txtCode" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# Request["pageType"] == "search" ? "" : "<a href=\"ItemModify.aspx?itemID=" + Eval("ID") + "&amp;typeId=" + Request["id"] + "\" target=\"_blank\">修改</a>" %>
          <%# Request["pageType"] == "search" ? "<a href=\"javascript:void(0)\" onclick=\"alert(callService('ClientGetData.aspx?source=selectBusiItem&amp;busiTypeId=" + ViewState["busiTypeId"] + "', '<root>" + Eval("ID") + ",</root>'))\">选择</a>" : "" %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><a href="ItemDrop.aspx?DeleteItemsID=<%# Eval("ID") %>">删除</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <a href="ItemCreate.aspx?typeId=<%= Request["id"] %>" target="_blank">新增统计项目</a>
    <a href="ItemTypeCreate.aspx?typeId=<%= Request["id"] %>" target="_blank">新增下级类别</a>
    <a href="ItemTypeModify.aspx?typeId=<%= Request["id"] %>" target="_blank">修改类别</a>
    <a href="ItemTypeDrop.aspx?typeId=<%= Request["id"] %>" target="_blank">删除类别</a>
    <script type="text/javascript">
    function callService(url, body) { var x = new XMLHttpRequest(); x.open("POST", url, false); x.send(body); return x.responseText; }
    </script>
  </form>
</body>
</html>
