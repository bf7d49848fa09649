<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainExamSend" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainExamSend</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <img id="Img3" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:RadioButton id="rbCheck1" runat="server" />
    <asp:RadioButton id="rbCheck2" runat="server" />
    <asp:RadioButton id="rbCheck3" runat="server" />
    <asp:LinkButton id="lbSend" runat="server" Text="发送" />
    <asp:ImageButton id="ImageAdd" runat="server" AlternateText="添加" />
    <asp:ImageButton id="ImageDel" runat="server" AlternateText="删除" />
    <asp:ImageButton id="ImageAddAll" runat="server" AlternateText="全部添加" />
    <asp:ImageButton id="ImageDelAll" runat="server" AlternateText="全部删除" />
    <asp:ListBox id="lbMemberList" runat="server" />
    <asp:ListBox id="lbMemberSelected" runat="server" />
    <input type="hidden" id="EmpID" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <a href="#" onclick="F7Open('employee', false, 'f_setEmp', document.getElementById('RangesCode').value); return false;">选择指定人</a>
    <script type="text/javascript">
      // 职员选择（F7 页 employee，单选）交回"指定人"：ID 入 EmpID，姓名入 txtEmp
      function f_setEmp(ids, names) { document.getElementById("EmpID").value = ids[0]; document.getElementById("txtEmp").value = names[0]; }
    </script>
    <input type="hidden" id="hdStopTime" runat="server" />
    <kdweb:DatePicker id="dpStopTime" for="hdStopTime"></kdweb:DatePicker>
    <input type="hidden" id="RangesCode" runat="server" />
    <input type="hidden" id="PositionID" runat="server" />
    <input type="hidden" id="pid" runat="server" />
    <asp:DropDownList id="drpActivity" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpPaper" runat="server" />
    <asp:DropDownList id="drpClass" runat="server" AutoPostBack="true" />
  </form>
</body>
</html>
