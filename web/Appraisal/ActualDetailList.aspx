<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailList" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdSelected" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" OnClientClick="if (!chosen) return false; document.getElementById('hdSelected').value = chosen[1].textContent;" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="ActualDetailAdd1.aspx?examType=<%= ViewState["ExamType"] %>" target="_blank">新增</a>
    <a href="ActualDetailWizard1.aspx?examType=<%= ViewState["ExamType"] %>" target="_blank">引入</a>
    <a href="javascript:openChosen('ActualDetailEdit.aspx?ExamType=<%= ViewState["ExamType"] %>&amp;busiTypeId={3}&amp;selectedids={1}')">修改</a>
    <script type="text/javascript">
    var chosen = null;
    document.getElementById("myLedger").onclick = function (e) { var t = e.target; while (t && t.tagName != "TR") t = t.parentNode; if (t) chosen = t.cells; };
    function openChosen(url) { if (chosen) window.open(url.replace(/\{(\d)\}/g, function (m, c) { return chosen[c].textContent; })); }
    </script>
  </form>
</body>
</html>
