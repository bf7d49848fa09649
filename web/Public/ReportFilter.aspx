<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Public.ReportFilter" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReportFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lblReport" runat="server" />
    <div>
      <asp:DropDownList id="ddlSchema" runat="server" AutoPostBack="true" />
      <asp:TextBox id="txtSchemaName" runat="server" />
      <erp:KDErpButton id="btnSave" runat="server" />
      <erp:KDErpButton id="btnDelete" runat="server" />
      <erp:KDErpButton id="btnDefault" runat="server" />
    </div>
    <asp:Repeater id="rptCondition" runat="server">
      <ItemTemplate>
        <div>
          <asp:DropDownList id="ddlField" runat="server" />
          <asp:DropDownList id="ddlCompare" runat="server" />
          <asp:TextBox id="txtValue" runat="server" />
          <asp:DropDownList id="ddlLink" runat="server" />
        </div>
      </ItemTemplate>
    </asp:Repeater>
    <asp:Repeater id="rptSort" runat="server">
      <ItemTemplate>
        <div>
          <asp:DropDownList id="ddlSortField" runat="server" />
          <asp:DropDownList id="ddlSort" runat="server" />
        </div>
      </ItemTemplate>
    </asp:Repeater>
    <asp:CheckBoxList id="cblProject" runat="server" RepeatColumns="4" />
    <input type="hidden" id="hdHighLevels" runat="server" />
    <% if (HighLevelUrl != "") { %>
    <iframe id="frmHighLevel" name="frmHighLevel" src="<%= HighLevelUrl %>"></iframe>
    <% } %>
    <input type="hidden" id="hdProject" runat="server" />
    <% if (ProjectUrl != "") { %>
    <iframe id="frmProject" name="frmProject" src="<%= ProjectUrl %>"></iframe>
    <% } %>
    <input type="hidden" id="hdStatMode" runat="server" />
    <% if (StatModeUrl != "") { %>
    <iframe id="frmStatMode" name="frmStatMode" src="<%= StatModeUrl %>"></iframe>
    <% } %>
    <erp:KDErpButton id="btnOK" runat="server" />
    <script type="text/javascript">
      // 保存、确定前取高级页面的条件串、显示项目页面所选的字段和统计方式页面的统计方式（推断：各页以 GetHighLevels()、GetProjects()、GetStatMode() 交出）
      document.getElementById('Form1').onsubmit = function () {
        try { var v = frames['frmHighLevel'].GetHighLevels(); if (v != null) document.getElementById('hdHighLevels').value = v; } catch (e) { }
        try { var p = frames['frmProject'].GetProjects(); if (p != null) document.getElementById('hdProject').value = p; } catch (e) { }
        try { var m = frames['frmStatMode'].GetStatMode(); if (m != null) document.getElementById('hdStatMode').value = m; } catch (e) { }
      };
      <asp:Literal id="ltScript" runat="server" />
    </script>
  </form>
</body>
</html>
