<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnaireExport" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireExport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="QuestionItemList" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdPointList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CodeName" />
        <asp:BoundColumn DataField="AvgScore" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="qiid" runat="server" />
    <script>var qnitemid = ''; document.onclick = function (e) { var tr = e.target.closest('#QuestionItemList tr'); if (tr && tr.cells[0].tagName == 'TD') qnitemid = tr.cells[0].innerText; };</script>
    <a href="#" onclick="window.open('QuestionnaireEvaluteList.aspx?qnitemid=' + qnitemid + '&amp;qninstanceid=' + qiid.value)">评价内容</a>
  </form>
</body>
</html>
