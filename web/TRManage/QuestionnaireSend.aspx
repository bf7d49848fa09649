<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.TrainingManage.QuestionnaireSend" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireSend</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:ListBox id="lbMemberSelected" runat="server" />
    <asp:ListBox id="lbMemberList" runat="server" />
    <img id="Img2" runat="server" />
    <asp:LinkButton id="lbSend" runat="server" Text="发送" />
    <asp:LinkButton id="lbEmp" runat="server" Text="列出人员" />
    <asp:TextBox id="txtName" runat="server" />
    <input type="hidden" id="hdStopTime" runat="server" />
    <kdweb:DatePicker id="dpStopTime" for="hdStopTime"></kdweb:DatePicker>
    <input type="hidden" id="EmpIDs" runat="server" />
    <input type="hidden" id="EmpNames" runat="server" />
    <input type="text" id="lbShowText" runat="server" />
    <input type="hidden" id="hdStartTime" runat="server" />
    <kdweb:DatePicker id="dpStartTime" for="hdStartTime"></kdweb:DatePicker>
    <input type="hidden" id="rangeCodes" runat="server" />
    <input type="hidden" id="qid" runat="server" />
    <input type="hidden" id="hunitid" runat="server" />
    <asp:TextBox id="txtunitname" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元选择（OrgUnitTree 的确定，"名称~ID~编码"）：单元 ID 与名称，"列出人员"（lbEmp）据 hunitid 列出其人员
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("hunitid").value = n[1]; document.getElementById("txtunitname").value = n[0]; }
    </script>
    <asp:ImageButton id="ImageAdd" runat="server" />
    <asp:ImageButton id="ImageDel" runat="server" />
    <asp:ImageButton id="ImageAddAll" runat="server" />
    <asp:ImageButton id="ImageDelAll" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
