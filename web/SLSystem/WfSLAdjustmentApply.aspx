<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" EnableEventValidation="false" Inherits="Kingdee.HR_SLWeb.SLSystem.WfSLAdjustmentApply" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfSLAdjustmentApply</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSubmit" runat="server" />
    <asp:LinkButton id="lbReSubmit" runat="server" />
    <asp:LinkButton id="lbDelEmpApply" runat="server" />
    <input type="text" id="txtSubject" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdSelDelIds" runat="server" />
    <input type="hidden" id="hdUpdateData" runat="server" />
    <input type="hidden" id="hdVersionID" runat="server" />
    <input type="hidden" id="hdSubjectID" runat="server" />
    <input type="hidden" id="hdIsDisplayTotalRow" runat="server" />
    <input type="hidden" id="hdIsSaveRecord" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script>function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function addEmps(ids, names, version) { var r = post('GetDataForClient.aspx?source=AddEmpsSLHistoryRecord', '<Root>' + ['<%= BillID %>', version, txtSubject.value, '<%= WfType %>', ids, '2', '<%= BillID %>' ? '2' : '1', names].join('\n') + '</Root>').split('~~'); alert(r[0]); location.href = location.pathname + location.search.replace(/&BillId=[^&]*/, '') + '&BillId=' + r[2]; }</script>
    <a href="WfSLEmpSelect.aspx?Type=AdjustmentApply&amp;RangeCodes=<%= RangesCode %>&amp;VersionID=<%= VersionID %>" target="_blank">选择职员</a>
    <a href="WfSLApplyRpt.aspx?BillId=<%= BillID %>&amp;ServiceType=2" target="_blank">申请报表</a>
    流程 <input id="process" />
    <a href="#" onclick="__doPostBack('lbSubmit', process.value)">提交</a>
    <a href="#" onclick="__doPostBack('lbSave', '')">保存</a>
  </form>
</body>
</html>
