<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailWizard2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailWizard2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="ImageNext" runat="server" />
    <asp:DropDownList id="ddlEmployeeCode" runat="server" />
    <asp:DropDownList id="ddlPeriodID" runat="server" />
    <span id="message" runat="server"></span>
    <input type="hidden" id="examType" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdBusi" runat="server" />
    <asp:TextBox id="txtBusiType" runat="server" />
    <a href="ActualPeriodSelect.aspx" target="_blank">选择业务统计期间</a>
    <a href="BusiTypeSelect.aspx?Permission=actual&amp;examType=<%= examType.Value %>" target="_blank">选择业务类别</a>
    <script type="text/javascript">
      // 期间与业务类别的选择页交回所选的 ID 与名称
      function f_setActualPeriod(id, name) { document.getElementById('hdPeriodId').value = id; document.getElementById('txtPeriodName').value = name; }
      function f_setBusiType(id, name) { document.getElementById('hdBusi').value = id; document.getElementById('txtBusiType').value = name; }
    </script>
  </form>
</body>
</html>
