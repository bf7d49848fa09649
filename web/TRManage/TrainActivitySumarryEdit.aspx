<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivitySumarryEdit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivitySumarryEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:RegularExpressionValidator id="revEndTime" runat="server" ControlToValidate="txtEndTime" />
    <asp:RegularExpressionValidator id="revBeginTime" runat="server" ControlToValidate="txtBeginTime" />
    <asp:TextBox id="txtBeginTime" runat="server" />
    <asp:TextBox id="txtEndTime" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtActivityName" runat="server" />
    <asp:TextBox id="txtStatus" runat="server" />
    <asp:TextBox id="txtPlanBeginDate" runat="server" />
    <asp:TextBox id="txtPlanEndDate" runat="server" />
    <asp:TextBox id="txtPlanCost" runat="server" />
    <asp:TextBox id="txtRealCost" runat="server" />
    <asp:TextBox id="txtSumarry" runat="server" />
    <input type="hidden" id="hdRealBeginDate" runat="server" />
    <kdweb:DatePicker id="dpRealBeginDate" for="hdRealBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdRealEndDate" runat="server" />
    <kdweb:DatePicker id="dpRealEndDate" for="hdRealEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSumarryDate" runat="server" />
    <kdweb:DatePicker id="dpSumarryDate" for="hdSumarryDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSumarryId" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <asp:RegularExpressionValidator id="revCost" runat="server" ControlToValidate="txtPlanCost" />
    <span id="toolbar">
      <asp:LinkButton id="lbSave" runat="server" Text="保存" />
      <asp:LinkButton id="lbApprove" runat="server" Text="审批" />
    </span>
    <a href="TrainActivityClassSummaryList.aspx?ActivityID=<%= ActivityId %>&amp;approvestatus=<%= hdStatus.Value %>" target="_blank">课程总结</a>
    <script type="text/javascript">
      // 工具条的第 first 到 last 个按钮停用（disabled 为真）或再用；代码传的 toolbar 在浏览器里是 window.toolbar，故按 id 取本页的工具条
      function DisableToolbarGroup(bar, first, last, disabled) {
        var b = document.getElementById("toolbar").getElementsByTagName("a");
        for (var i = first - 1; i < last && i < b.length; i++) {
          if (disabled) { b[i].setAttribute("data-href", b[i].getAttribute("href")); b[i].removeAttribute("href"); }
          else if (b[i].getAttribute("data-href")) b[i].setAttribute("href", b[i].getAttribute("data-href"));
        }
      }
    </script>
    <script><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
