<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.ProcessServiceForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessServiceForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtServiceName" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtServiceName" EnableClientScript="false" />
    <asp:TextBox id="txtDesc" runat="server" TextMode="MultiLine" />
    <input type="hidden" id="Mode" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:Literal id="lterrmsg" runat="server" />
    <script type="text/javascript">var m_dictReturn; <asp:Literal id="lbscript" runat="server" /></script>
  </form>
</body>
</html>
