<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APTalkRecord" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APTalkRecord</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <table id="tbTalkRecord" runat="server"><tr><td></td></tr></table>
    <input type="hidden" id="hdSelfSign" runat="server" />
    <input type="hidden" id="hdSeniorSign" runat="server" />
    <input type="hidden" id="hdshortComing" runat="server" />
    <input type="hidden" id="hdMeasure" runat="server" />
    <input type="hidden" id="hdSupport" runat="server" />
    <input type="hidden" id="hdRemark" runat="server" />
    <input type="hidden" id="hdEmployeeCode" runat="server" />
    <input type="hidden" id="hdEmployeeJob" runat="server" />
    <input type="hidden" id="hdSuperiorPosition" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" Text="保存" OnClientClick="f_collect();" />
    <script type="text/javascript">
      // 保存：面谈记录表中的签字框与缺点、措施、帮助、备注各框（代码给的 id）放入 lbnSave 读的隐藏域
      function f_collect() {
        var pairs = { txrSelfSign: 'hdSelfSign', txrSeniorSign: 'hdSeniorSign', txrshortComing: 'hdshortComing', txrMeasure: 'hdMeasure', txrSupport: 'hdSupport', txrRemark: 'hdRemark' };
        for (var box in pairs) { var el = document.getElementById(box); if (el) document.getElementById(pairs[box]).value = el.value; }
      }
    </script>
  </form>
</body>
</html>
