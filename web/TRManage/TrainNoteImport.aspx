<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.TRManage.TrainNoteImport" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainNoteImport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtSheetName" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="file" id="uploadFile" runat="server" />
    <input type="hidden" id="hdInputMode" runat="server" />
    <label><input type="radio" name="inputmode" value="0" onclick="document.getElementById('hdInputMode').value = this.value" />新增导入</label>
    <label><input type="radio" name="inputmode" value="1" onclick="document.getElementById('hdInputMode').value = this.value" />覆盖导入</label>
    <script type="text/javascript">
      // 导入方式：0 只新增（已有相同记录的行不导入），1 覆盖已有的记录；未选时为新增
      (function () { var m = document.getElementById("hdInputMode"); if (m.value != "1") m.value = "0"; document.querySelector("input[name=inputmode][value='" + m.value + "']").checked = true; })();
    </script>
  </form>
</body>
</html>
