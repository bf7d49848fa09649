<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTaskMaintainList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTaskMaintainList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <div><%= State %></div>
    <asp:Label id="lblName" runat="server" /><erp:KDTextBox id="KDTextName" runat="server" />
    <erp:KDTextBox id="tbAlias" runat="server" />
    <asp:Label id="lblType" runat="server" /><erp:KDDropDownList id="ddlType" runat="server" />
    <asp:Label id="lblOperate" runat="server" /><erp:KDTextBox id="KDTextOperate" runat="server" />
    <asp:CheckBox id="chkStatic" runat="server" />
    <asp:Label id="lblUrl" runat="server" /><erp:KDTextBox id="KDTextURL" runat="server" />
    <erp:KDFloatMask id="tbSequence" runat="server" />
    <erp:KDFloatMask id="KDFloatMask1" runat="server" />
    <erp:KDTextBox id="tbDescription" runat="server" />
    <asp:Label id="lblParaList" runat="server" />
    <erp:KDIcon id="iconMovePrior" runat="server" /><erp:KDIcon id="iconMoveNext" runat="server" />
    <erp:KDIcon id="iconInsert" runat="server" /><erp:KDIcon id="iconDelete" runat="server" />
    <erp:KDXGrid id="grid" runat="server">
      <erp:Header><erp:HeaderColumn /><erp:HeaderColumn /><erp:HeaderColumn Type="Drop" /><erp:HeaderColumn Type="Drop" /><erp:HeaderColumn /></erp:Header>
    </erp:KDXGrid>
    <input type="hidden" id="tbParent" runat="server" />
    <input type="submit" value="保存" />
    <input type="submit" value="删除" onclick="document.getElementById('tbParent').value = 'delete';" />
    <input type="hidden" id="functionId" runat="server" />
    <input type="hidden" id="methodId" runat="server" />
  </form>
</body>
</html>
