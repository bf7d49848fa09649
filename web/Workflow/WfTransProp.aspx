<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTransProp" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTransProp</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="Textbox1" runat="server" />
    <asp:TextBox id="Textbox2" runat="server" />
    <asp:TextBox id="Textbox3" runat="server" />
    <asp:TextBox id="Textbox4" runat="server" />
    <asp:DropDownList id="listVarType" runat="server" />
    <asp:DropDownList id="listLeftBracket" runat="server" />
    <asp:DropDownList id="listRightBracket" runat="server" />
    <asp:DropDownList id="listCompareOp" runat="server" />
    <asp:DropDownList id="listCombineOp" runat="server" />
    <erp:KDErpButton id="btCancel" runat="server" />
    <asp:Label id="lblLabel" runat="server" />
    <asp:Label id="lblComment" runat="server" />
    <erp:KDErpButton id="btScriptTransCond" runat="server" OnClientClick="window.open('WfExpressionEditFrame.aspx'); return false;" />
    <a href="#" onclick="window.open('WfTransVarTree.aspx'); return false;">变量</a>
    <erp:KDTextBox id="txtLabel" runat="server" />
    <erp:KDTextBox id="txtComment" runat="server" />
    <erp:KDXGrid id="XGridCondition" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDTabStrip id="tsHoriz" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <erp:KDXGrid id="KDXGrid1" runat="server" />
    <erp:KDIcon id="KDIconAddCondition" runat="server" />
    <erp:KDIcon id="KDIconDeleteCondition" runat="server" />
    <erp:KDErpButton id="btOK" runat="server" />
    <ie:MultiPage id="mpHoriz" runat="server" />
    <asp:Panel id="Panel1" runat="server" />
  </form>
</body>
</html>
