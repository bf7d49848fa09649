<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SurveyGroupEmployeeManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyGroupEmployeeManage</title>
  <script type="text/javascript">
    // 所点的列表行（行带 itemid，即行的键）选中，再点取消；f_chosen 在提交前把选中行的键以 sep 连接放进隐藏域，返回是否有选中行
    document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
    function f_chosen(id, sep) {
      var ids = [], rows = document.querySelectorAll("tr.chosen[itemid]");
      for (var i = 0; i < rows.length; i++) ids.push(rows[i].getAttribute("itemid"));
      document.getElementById(id).value = ids.join(sep || ",");
      return ids.length > 0;
    }
  </script>
  <style>tr.chosen { background: #fae9b0; }</style>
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
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" OnClientClick="return f_chosen('hdSelectItemIds');" />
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
