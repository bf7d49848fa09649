<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainNoteReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainNoteReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbDelete" runat="server" />
    <input type="hidden" id="hdnoteid" runat="server" />
    <script type="text/javascript">
      // 台账每行的第一个隐藏列是培训记录的 ID：序号格里给每行一个勾选框；"删除"把勾选行的 ID 以逗号连入 hdnoteid，由 lbDelete 删除
      (function () {
        var rows = document.querySelectorAll("#myLedger tr");
        for (var i = 1; i < rows.length; i++) {
          var c = rows[i].cells, id = c.length > 1 ? c[1].textContent.trim() : "";
          if (id) { var b = document.createElement("input"); b.type = "checkbox"; b.className = "pick"; b.value = id; c[0].appendChild(b); }
        }
      })();
      function f_delete() {
        var ids = [], b = document.querySelectorAll("#myLedger input.pick:checked");
        for (var i = 0; i < b.length; i++) ids.push(b[i].value);
        if (!ids.length) return;
        document.getElementById("hdnoteid").value = ids.join(",");
        __doPostBack("lbDelete", "");
      }
    </script>
    <a href="javascript:f_delete()">删除</a>
  </form>
</body>
</html>
