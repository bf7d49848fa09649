<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.NewDataRightScheme" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>NewDataRightScheme</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="FNumber" runat="server" />
    <asp:TextBox id="FName" runat="server" />
    <asp:TextBox id="FNote" runat="server" />
    <asp:Literal id="message" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="FNumber" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="FNumber" />
    <input type="hidden" id="SchemeID" runat="server" />
    <input type="button" value="保存" onclick="f_save()" />
    <script type="text/javascript">
      function f_xml(s) { return s.replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;"); }
      // 方案由 SaveDataRightScheme 新增（AddSchema）或修改（EditSchema），答复为“方案ID|结果”
      function f_save() {
        var id = document.getElementById("SchemeID").value;
        var xml = "<Scheme>" + (id ? "<ID>" + id + "</ID>" : "") +
          "<Number>" + f_xml(document.getElementById("FNumber").value) + "</Number>" +
          "<Name>" + f_xml(document.getElementById("FName").value) + "</Name>" +
          "<Note>" + f_xml(document.getElementById("FNote").value) + "</Note></Scheme>";
        var x = new XMLHttpRequest();
        x.open("POST", "SaveDataRightScheme.aspx?source=" + (id ? "EditSchema" : "AddSchema"), false);
        x.send(xml);
        var result = x.responseText.split("|");
        if (result[1] == "Success") document.getElementById("SchemeID").value = result[0];
        alert(result[1]);
      }
    </script>
  </form>
</body>
</html>
