<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcCopy" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcCopy</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:DropDownList id="ddlServiceList" runat="server" />
    <asp:TextBox id="txtProcessDesc" runat="server" />
    <asp:RadioButtonList id="rblCopyOption" runat="server" />
    <input type="hidden" id="hdValidFrom" runat="server" />
    <input type="hidden" id="hdValidTo" runat="server" />
    <input type="hidden" id="hdSourceSrvID" runat="server" />
    <asp:CheckBox id="chkCopyWFDef" runat="server" />
    <asp:CheckBox id="chkCopyWFForm" runat="server" />
    <asp:CheckBox id="chkCopyWFOwner" runat="server" />
    <asp:CheckBox id="chkCopyWFManager" runat="server" />
    <asp:CheckBox id="chkCopyWFMessage" runat="server" />
    <erp:KDErpButton id="btn_Submit" runat="server" />
    <erp:KDErpButton id="btn_Cancel" runat="server" />
    <erp:KDDatePicker id="validFrom" runat="server" />
    <erp:KDDatePicker id="validTo" runat="server" />
    <script>
      function f_CopyFinished(id) { window.returnValue = id; window.close(); }
      <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    </script>
  </form>
</body>
</html>
