<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantJobWillEdit" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantJobWillEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <span id="intit" runat="server"></span>
    <asp:LinkButton id="btnOK" runat="server" />
    <asp:ListBox id="tradelist" runat="server" />
    <asp:ListBox id="tradelist2" runat="server" />
    <asp:ListBox id="function" runat="server" />
    <asp:ListBox id="functionlist2" runat="server" />
    <asp:ListBox id="placelist" runat="server" />
    <asp:ListBox id="placelist2" runat="server" />
    <asp:ListBox id="companykindlist" runat="server" />
    <asp:ListBox id="companykindlist2" runat="server" />
    <asp:DropDownList id="salarydrp" AutoPostBack="true" runat="server" />
    <asp:ListBox id="functionlist" runat="server" />
    <asp:ImageButton id="ibnAddtra" runat="server" />
    <asp:ImageButton id="ibnDeltra" runat="server" />
    <asp:ImageButton id="ibnAddFun" runat="server" />
    <asp:ImageButton id="ibnDelFun" runat="server" />
    <asp:ImageButton id="ibnAddPla" runat="server" />
    <asp:ImageButton id="ibnDelPla" runat="server" />
    <asp:ImageButton id="ibnAddKin" runat="server" />
    <asp:ImageButton id="ibnADelKin" runat="server" />
    <asp:DropDownList id="workkinddrp" runat="server" />
    <asp:TextBox id="remark" runat="server" />
    <asp:Label id="lbSalaryRequire" runat="server" />
    <asp:TextBox id="txtSalaryRequire" runat="server" />
    <asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtSalaryRequire" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <a href="#" onclick="window.open('IssuedPositionList.aspx?applicantid=<%= applicantid %>')">应聘职位</a>
  </form>
</body>
</html>
