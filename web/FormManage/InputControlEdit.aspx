<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.FormManage.InputControlEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InputControlEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="Message" runat="server" />
    <asp:RadioButton id="ActivityParticipant" runat="server" GroupName="ValueSource" />
    <asp:RadioButton id="SystemDataRef" runat="server" GroupName="ValueSource" />
    <asp:ListBox id="readerList" runat="server" SelectionMode="Multiple" />
    <asp:ListBox id="editorList" runat="server" SelectionMode="Multiple" />
    <asp:ListBox id="editorListSys" runat="server" SelectionMode="Multiple" />
    <asp:RadioButtonList id="AllowNull" runat="server" />
    <asp:DropDownList id="DataType" runat="server" />
    <asp:DropDownList id="ddlInputMode" runat="server" />
    <asp:DropDownList id="ProcessKeyData" runat="server" />
    <asp:DropDownList id="ddlSystemRefObject" runat="server" />
    <asp:TextBox id="txtSystemRef" runat="server" />
    <input type="hidden" id="hdRefType" runat="server" />
    <input type="hidden" id="hdRefRef" runat="server" />
    <input type="hidden" id="hdRefFlag" runat="server" />
    <input type="hidden" id="hdRefTableField" runat="server" />
    <input type="hidden" id="hdSysModify" runat="server" />
    <label><input type="checkbox" id="cbSysModify" onclick="document.getElementById('hdSysModify').value = this.checked ? '1' : '0'" />系统数据允许修改（所选活动可编辑）</label>
    <script type="text/javascript">document.getElementById("cbSysModify").checked = document.getElementById("hdSysModify").value == "1";</script>
    <input type="hidden" id="ProcessId" runat="server" />
    <input type="hidden" id="FormItemId" runat="server" />
    <input type="hidden" id="FormItemName" runat="server" />
    <erp:KDErpButton id="ImageButton1" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:Button id="Btn_Cancel" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
