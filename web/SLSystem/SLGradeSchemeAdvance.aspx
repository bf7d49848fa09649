<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLGradeSchemeAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLGradeSchemeAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtDept" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <asp:TextBox id="txtjob" runat="server" />
    <asp:CheckBox id="ckb1" runat="server" />
    <asp:CheckBox id="ckb2" runat="server" />
    <asp:CheckBox id="ckb3" runat="server" />
    <asp:CheckBox id="ckb4" runat="server" />
    <asp:CheckBox id="ckb5" runat="server" />
    <asp:CheckBox id="ckbcover" runat="server" />
    <asp:TextBox id="txtGradeVerName" runat="server" />
    <asp:TextBox id="txtSPointVerName" runat="server" />
    <asp:TextBox id="txtSPRuleVerName" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="ltdesc" runat="server" />
    <input type="hidden" id="schemeid" runat="server" />
    <input type="hidden" id="jobid" runat="server" />
    <input type="hidden" id="GradeVerGUID" runat="server" />
    <input type="hidden" id="SPointVerGUID" runat="server" />
    <input type="hidden" id="SPRuleVerGUID" runat="server" />
    <script>function setFormula(id, name) { SPRuleVerGUID.value = id; txtSPRuleVerName.value = name; }</script>
    <a href="../FormulaManage/FormulaList.aspx?type=66" target="_blank">定级规则</a>
  </form>
</body>
</html>
