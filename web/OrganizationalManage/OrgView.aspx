<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgView" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgView</title>
  <script type="text/javascript">
    // A double click on a unit, its head's position or the head in the chart opens its details.
    function nodeof(evt) { return evt.target.parentNode; }
    function orgunit_ondblclick(evt) { open("OrgType.aspx?tb=1&type=<%= Type %>&unitID=" + evt.target.getAttribute("pid")); }
    function positiondetail_ondbclick(evt, i) { open("ViewPosition.aspx?PositionID=" + nodeof(evt).getAttribute("POS_ID").split("|")[i]); }
    function employee_ondblclick(evt, i) { open("../Info_Org/EmpInfo.aspx?emid=" + nodeof(evt).getAttribute("Em_ID").split("|")[i]); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Xml id="XmlWfProcDef" runat="server" />
    <embed src="SVGCanvas.aspx" type="image/svg+xml" />
  </form>
</body>
</html>
