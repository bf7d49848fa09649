<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpTrainNoteAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpTrainNoteAdd</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="txtclassname" runat="server" />
    <a href="javascript:void window.open('TrainClassTypeTree.aspx?from=EmpTrainNoteAdd&amp;code=' + document.getElementById('RangeCodes').value)">选择课程</a>
    <asp:TextBox id="txtemp" runat="server" />
    <a href="#" onclick="F7Open('employee', true, 'f_setEmp', document.getElementById('RangeCodes').value); return false;">选择职员</a>
    <asp:ImageButton id="ImageAdd" runat="server" AlternateText="添加" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:ImageButton id="ImageDel" runat="server" AlternateText="删除" />
    <asp:ImageButton id="ImageAddAll" runat="server" AlternateText="全部添加" />
    <asp:ImageButton id="ImageDelAll" runat="server" AlternateText="全部删除" />
    <asp:ListBox id="lbMemberSelected" runat="server" SelectionMode="Multiple" />
    <asp:ListBox id="lbMemberList" runat="server" SelectionMode="Multiple" />
    <input type="hidden" id="hdclassid" runat="server" />
    <input type="hidden" id="hdclassname" runat="server" />
    <input type="hidden" id="hdempids" runat="server" />
    <input type="hidden" id="hdempnames" runat="server" />
    <input type="hidden" id="RangeCodes" runat="server" />
    <img id="LookUp1" runat="server" />
    <img id="LookUp2" runat="server" />
    <img id="Img1" runat="server" />
    <asp:DropDownList id="drpStatus" runat="server" />
    <asp:LinkButton id="lbEmp" runat="server" />
    <asp:LinkButton id="lbClass" runat="server" Text="课程" />
    <script type="text/javascript">
      // 课程选择（TrainClassTypeTree 中课程列表的确定）交回所选课程，再由 lbClass 带出其培训类型与课程性质
      function f_setClass(id, name) {
        document.getElementById("hdclassid").value = id;
        document.getElementById("hdclassname").value = name;
        document.getElementById("txtclassname").value = name;
        __doPostBack("lbClass", "");
      }
      // 职员选择（F7 页 employee）交回所选职员：ID 与姓名各以逗号连入 hdempids、hdempnames，由 lbEmp 加入待选职员列表
      function f_setEmp(ids, names) {
        if (!ids.length) return;
        document.getElementById("hdempids").value = ids.join(",");
        document.getElementById("hdempnames").value = names.join(",");
        document.getElementById("txtemp").value = names.join(",");
        __doPostBack("lbEmp", "");
      }
    </script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtClassType" runat="server" />
    <asp:TextBox id="txtTrainType" runat="server" />
    <input type="hidden" id="hdClassTypeId" runat="server" />
    <input type="hidden" id="hdTrainTypeId" runat="server" />
  </form>
</body>
</html>
