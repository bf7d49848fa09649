<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:TextBox id="txtFTitle" runat="server" />
    <asp:TextBox id="txtTaskTitleName" runat="server" />
    <asp:TextBox id="txtFormScheme" runat="server" />
    <asp:TextBox id="txtStartTime" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:CheckBox id="chkAllowScore" runat="server" />
    <input type="hidden" id="valid_from" runat="server" />
    <input type="hidden" id="valid_to" runat="server" />
    <input type="hidden" id="prePeriod_valid_to" runat="server" />
    <input type="hidden" id="gatherPeriodId" runat="server" />
    <input type="hidden" id="operate_from" runat="server" />
    <input type="hidden" id="operate_to" runat="server" />
    <input type="hidden" id="hdFormSchemeID" runat="server" />
    <a href="ObjectiveFormSchemeTree.aspx" target="_blank">选择评估表方案</a>
    <script type="text/javascript">
      // 评估表方案选择页交回所选方案：评估表模式 1 用该方案
      function f_setFormScheme(id, name) { document.getElementById("hdFormSchemeID").value = id; document.getElementById("hdFormMode").value = "1"; document.getElementById("txtFormScheme").value = name; }
    </script>
    <input type="hidden" id="hdFormMode" runat="server" />
    <input type="hidden" id="periodStartDate" runat="server" />
    <input type="hidden" id="hdStartMode" runat="server" />
  </form>
</body>
</html>
