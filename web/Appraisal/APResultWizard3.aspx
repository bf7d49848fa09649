<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APResultWizard3" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APResultWizard3</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <erp:KDErpButton id="ImageNext" runat="server" />
    <asp:LinkButton id="lbsubmit" runat="server" />
    <asp:Repeater id="DocumentColumnRepeater" runat="server"><ItemTemplate><div><%# ((System.Data.DataColumn)Container.DataItem).ColumnName %></div></ItemTemplate></asp:Repeater>
    <asp:Repeater id="DictionaryColumnRepeater" runat="server"><ItemTemplate><div><%# ((Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField)Container.DataItem).Name %> <%# ((Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField)Container.DataItem).ID %></div></ItemTemplate></asp:Repeater>
    <asp:Repeater id="DefaultRepeater" runat="server"><ItemTemplate><div><%# ShowAt(Container.DataItem, 0) %> <%# ShowAt(Container.DataItem, 1) %> <%# ShowAt(Container.DataItem, 2) %></div></ItemTemplate></asp:Repeater>
    <input type="hidden" name="mappingXml" />
    <div id="message" runat="server"></div>
    <input type="hidden" id="examType" runat="server" />
  </form>
</body>
</html>
