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
    <script type="text/javascript">
      // 流程结束通知的“点击这里查看”（WfProcess）：ClientGetData 取流程实例的单据地址（hqdjdz，相对于站点根目录），在新窗口打开
      function f_bill(processInstId) {
        var x = new XMLHttpRequest();
        x.open("GET", "../Workflow/ClientGetData.aspx?source=hqdjdz&ProcInsID=" + encodeURIComponent(processInstId));
        x.onload = function () { if (x.responseText != "") window.open("../" + x.responseText); };
        x.send();
      }
      // 证照到期、离退、借调到期预警的表格（PreviseJob…）：双击一行，打开该行职员（行的 id 为 EM_ID）的档案
      function f_openEmployeeRow() {
        var el = window.event ? (window.event.target || window.event.srcElement) : null;
        while (el && el.tagName != "TR") el = el.parentNode;
        if (el && el.id) window.open("../HumanManage/InfoMain.aspx?emid=" + encodeURIComponent(el.id));
      }
      function f_Certificate_tableClick() { f_openEmployeeRow(); }
      function f_retire_tableClick() { f_openEmployeeRow(); }
      function f_TempTransfer_tableClick() { f_openEmployeeRow(); }
    </script>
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
