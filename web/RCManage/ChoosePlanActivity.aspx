<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ChoosePlanActivity" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChoosePlanActivity</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_ok(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDXGrid id="kdxGrid" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="dropdownlist" />
        <erp:HeaderColumn Type="label" />
      </erp:Header>
    </erp:KDXGrid>
    <script type="text/javascript">
      // 确定: the rows whose 选择 is 是 go to the opener's f_setPlanActivity ("1" activities, "0" plans), their IDs and names joined by ","
      var gridXml = "<%= HttpUtility.JavaScriptStringEncode(kdxGrid.DataXml) %>";
      function f_ok() {
        var rows = new DOMParser().parseFromString(gridXml || "<DATA/>", "text/xml").getElementsByTagName("ROW"), ids = [], names = [];
        for (var r = 0; r < rows.length; r++) {
          var box = document.getElementsByName("kdxGrid$" + r + "$0")[0], cell = rows[r].getElementsByTagName("CELL")[1];
          if (box && box.value == "是") { ids.push(cell.getAttribute("value")); names.push(cell.getAttribute("text")); }
        }
        opener.f_setPlanActivity("<%= bActivity %>", ids.join(","), names.join(","));
        close();
      }
    </script>
  </form>
</body>
</html>
