<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ReserveManage.EmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeList</title>
  <script type="text/javascript">
    // The rows carry the talent's employee as itemid; an information table opens for the row last clicked.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("tr[itemid]"); if (row) itemid = row.getAttribute("itemid"); };
    function showDetailInfo(tableid) { location.href = "InfoMain.aspx?emid=" + itemid + "&TableID=" + tableid; }
    // 查找：人事的职员查找 FindEmpList 按姓名或代码的一部分找出职员（行的 itemid），以逗号连接放入 hdMultiSearchResults，列出其中的后备人才
    function f_search() {
      var req = new XMLHttpRequest();
      req.open("GET", "../HumanManage/FindEmpList.aspx?emname=" + encodeURIComponent(document.getElementById("txtSearchName").value));
      req.onload = function () {
        var ids = [], found = new DOMParser().parseFromString(req.responseText, "text/html").querySelectorAll("[itemid]");
        for (var i = 0; i < found.length; i++) if (ids.indexOf(found[i].getAttribute("itemid")) < 0) ids.push(found[i].getAttribute("itemid"));
        if (ids.length == 0) { alert("没有找到职员！"); return; }
        document.getElementById("hdMultiSearchResults").value = ids.join(",");
        document.getElementById("hdReservedType").value = document.getElementById("txtReservedTypeNames").value = "";
        __doPostBack("lbRefresh", "");
      };
      req.send(null);
    }
  </script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" AllowSorting="true">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="TypeName" />
        <asp:BoundColumn DataField="RelayPositionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="CurrPositionName" />
      </Columns>
    </kd:KDGrid>
    <asp:Table id="detailInfo" runat="server" />
    <asp:LinkButton id="lbnDeleteEmployee" runat="server" />
    <asp:RadioButton id="cbxAll" runat="server" />
    <asp:RadioButton id="cbxSelect" runat="server" />
    <input type="hidden" id="hdReservedType" runat="server" />
    后备类别 <input type="text" id="txtReservedTypeNames" runat="server" readonly="readonly" />
    <a href="#" onclick="F7Open('pubcode', true, 'f_setReservedTypes', '', 'F7A1B2C3-0081-4E00-8000-000000000100'); return false;">选择</a>
    <script type="text/javascript">
      // 后备类别: the reserve types (public codes of the category 后备类别, 推断) chosen in the F7 page go ","-joined, as the list's
      // query splits them, into hdReservedType, their names into the box (kept over the post); the list then shows the talents of
      // those types (a name search's result, which the list reads first, is dropped, as a name search drops the types).
      function f_setReservedTypes(ids, names) {
        document.getElementById("hdReservedType").value = ids.join(",");
        document.getElementById("txtReservedTypeNames").value = names.join(",");
        document.getElementById("hdMultiSearchResults").value = "";
        __doPostBack("lbRefresh", "");
      }
    </script>
    <input type="hidden" id="hdMultiSearchResults" runat="server" />
    <input type="hidden" id="hdFromCEO" runat="server" />
    <input type="hidden" id="selectemployee" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    姓名 <input type="text" id="txtSearchName" /> <a href="javascript:f_search()">查找</a>
    <asp:DropDownList id="drpEmpLevel" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbchangePosition" runat="server" />
    <asp:Label id="lDetailInfo" runat="server" />
  </form>
</body>
</html>
