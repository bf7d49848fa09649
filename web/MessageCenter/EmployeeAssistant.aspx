<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MessageCenter.EmployeeAssistant" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeAssistant</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <p><asp:Literal id="ltCount" runat="server" /></p>
    <a href="EmployeeAssistant.aspx?list=task&amp;status=0">待办</a>
    <a href="EmployeeAssistant.aspx?list=task&amp;status=1">已办</a>
    <a href="EmployeeAssistant.aspx?list=message&amp;status=0">未读通知</a>
    <a href="EmployeeAssistant.aspx?list=message&amp;status=1">已读通知</a>
    <asp:PlaceHolder id="phProxy" runat="server">
      <a href="EmployeeAssistant.aspx?list=proxy&amp;status=0">代理待办</a>
      <a href="EmployeeAssistant.aspx?list=proxy&amp;status=1">代理已办</a>
    </asp:PlaceHolder>
    <table>
      <asp:Repeater id="rptList" runat="server">
        <ItemTemplate>
          <tr>
            <td><a href="<%# HttpUtility.HtmlAttributeEncode(Convert.ToString(Eval("Link"))) %>" target="_blank"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Subject"))) %></a></td>
            <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Principal"))) %></td>
            <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Name"))) %></td>
            <td><%# Eval("RecDate", "{0:yyyy-MM-dd HH:mm}") %></td>
          </tr>
        </ItemTemplate>
      </asp:Repeater>
    </table>
    <asp:Literal id="ltNotice" runat="server" />
    <ul>
      <asp:Repeater id="rptLinks" runat="server">
        <ItemTemplate>
          <li><a href="<%# HttpUtility.HtmlAttributeEncode(Convert.ToString(Eval("UrlPath"))) %>" target="_blank"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Name"))) %></a></li>
        </ItemTemplate>
      </asp:Repeater>
    </ul>
  </form>
</body>
</html>
