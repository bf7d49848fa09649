<%@ Page Language="C#" AutoEventWireup="false" Inherits="ZalleRia.ATSManage.AttendanceCollectQuery" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceCollectQuery</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <input type="checkbox" id="chkSelectSchema" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    开始日期 <input type="hidden" id="hdBeginDate" runat="server" />
    <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    结束日期 <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："开始日期,结束日期"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return v('hdBeginDate') + ',' + v('hdEndDate');
      }
    </script>
  </form>
</body>
</html>
