<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.GradeControlSet" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GradeControlSet</title>
  <script type="text/javascript">
    // 确定: the chosen first and last grades of the range into hdfirstGradeID and hdlastGradeID, then the save (lbSure).
    function f_sure() {
      document.getElementById("hdfirstGradeID").value = document.getElementById("dllFirstGrade").value;
      document.getElementById("hdlastGradeID").value = document.getElementById("dllLastGrade").value;
      __doPostBack("lbSure", "");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgsure" OnClientClick="f_sure(); return false;" runat="server" />
    <asp:DropDownList id="dllCompany" runat="server" />
    <asp:DropDownList id="dllFirstGrade" runat="server" />
    <asp:DropDownList id="dllLastGrade" runat="server" />
    <input type="hidden" id="hdfirstGradeID" runat="server" />
    <input type="hidden" id="hdlastGradeID" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:Label id="SuccessMsg" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="dllCompany" />
    <asp:CheckBox id="inputRepeat" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="lberrmsg" runat="server" /></script>
  <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
</body>
</html>
