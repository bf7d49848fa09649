<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MarkView_Query" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MarkView_Query</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:LinkButton id="lbAddSort" runat="server" />
    <asp:LinkButton id="lbDelSort" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:Label id="LabelCondition" runat="server" />
    <select id="sname1" runat="server"></select>
    <select id="con1" runat="server"></select>
    <input type="text" id="keyword1" runat="server" />
    <select id="ItemSelect1" runat="server"></select>
    <input type="hidden" id="CategoryItem" runat="server" />
    <input type="hidden" id="ConditionNum" runat="server" />
    <input type="hidden" id="SortNum" runat="server" />
    <asp:TextBox id="tbText" runat="server" />
    <asp:Button id="OkBtn" runat="server" />
    <asp:Label id="Label1" runat="server" />
    <asp:TextBox id="Textbox1" runat="server" />
    <select id="Select1" runat="server"></select>
    <select id="Select2" runat="server"></select>
    <input type="text" id="Text1" runat="server" />
    <input type="hidden" id="Hidden1" runat="server" />
    <input type="hidden" id="Hidden2" runat="server" />
    <input type="hidden" id="Hidden3" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btn_new_Condition" runat="server" />
    <erp:KDErpButton id="btn_dele_Condition" runat="server" />
    <erp:KDErpButton id="btn_new_a1" runat="server" />
    <erp:KDErpButton id="btn_dele_1" runat="server" />
    <asp:Literal id="ltscript_keyword" runat="server" />
  </form>
</body>
</html>
