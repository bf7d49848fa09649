<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.GatherPeriodAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GatherPeriodAdd</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_save" runat="server" OnClientClick="__doPostBack('lknSave', ''); return false;" />
    <erp:KDErpButton id="btn_cancel" runat="server" OnClientClick="window.close(); return false;" />
    <asp:LinkButton id="lknSave" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtSequence" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:Label id="lblTitle" runat="server" />
    <asp:Label id="lblMsg" runat="server" />
    <asp:DropDownList id="ddlInterval" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <kdweb:DatePicker id="start_date" for="hdStartDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="stop_date" for="hdEndDate"></kdweb:DatePicker>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 已被引用的周期：代码置 start_date、stop_date 的 enabled 为 false，日期框随之不可改
      var dps = [start_date, stop_date];
      document.addEventListener('DOMContentLoaded', function () { dps.forEach(function (d) { if (d.enabled === false) document.getElementById(d.id).disabled = true; }); });
    </script>
  </form>
</body>
</html>
