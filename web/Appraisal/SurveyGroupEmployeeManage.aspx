<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SurveyGroupEmployeeManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyGroupEmployeeManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgItemList1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <a href="SurveyPerformerTempSetting.aspx?ExamType=<%= ViewState["ExamType"] %>" target="_blank">设置评价对象</a>
    <a href="SurveyPerformerDelConfirm.aspx?PerformerName=" target="_blank">删除评价对象</a>
    <iframe name="frmPerformer" src="../Trees/SurveyGroupEmployeeTree.aspx?ExamType=<%= ViewState["ExamType"] %>&amp;solutionId=<%= SolutionId %>"></iframe>
    <a href="javascript:f_addEmployee()">添加评价对象</a>
    <script type="text/javascript">
      // 方案考核对象树中勾选的职员（节点 ID 为 "Emp"+ID）或组织单元（"Unt"+ID），以逗号结尾交给 lbAddEmployee
      function f_addEmployee() {
        var s = "", boxes = frames["frmPerformer"].document.querySelectorAll("label[CID] > input:checked");
        for (var i = 0; i < boxes.length; i++) {
          var id = boxes[i].parentNode.getAttribute("CID");
          if (/^(Emp|Unt)/.test(id)) s += id.substring(3) + ",";
        }
        document.getElementById("hdEmployeeIds").value = s;
        __doPostBack("lbAddEmployee", "");
      }
    </script>
  </form>
</body>
</html>
