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
    <script>[].forEach.call(document.querySelectorAll('td[field$="_B"], td[field="B.FValidDate"], td[field="B.FIsAgree"]'), function (td) { td.contentEditable = true; });
      function rows() { var f = [].map.call(document.querySelector('tr td[field]').parentNode.querySelectorAll('td[field]'), function (td) { return td.getAttribute('field'); }); return '<root><col>' + f.map(function (c) { return '<c>' + c + '</c>'; }).join('') + '</col>' + [].map.call(document.querySelectorAll('tr'), function (tr) { var c = tr.querySelectorAll('td[field]'); return c.length ? '<row>' + [].map.call(c, function (td) { return '<c>' + td.innerText.replace(/&/g, '&amp;').replace(/</g, '&lt;') + '</c>'; }).join('') + '</row>' : ''; }).join('') + '</root>'; }</script>
    <a href="#" onclick="hdUpdateData.value = rows(); __doPostBack('lbSubmit', process.value)">提交</a>
    <a href="#" onclick="hdUpdateData.value = rows(); __doPostBack('lbSave', '')">保存</a>
    <script type="text/javascript">
      // 每条薪酬行（A.FID 为记录 ID）一个勾选框；删除所选时勾选的记录 ID 以逗号连接放入 hdSelDelIds
      [].forEach.call(document.querySelectorAll('td[field="A.FID"]'), function (td) {
        var cb = document.createElement("input"); cb.type = "checkbox"; cb.name = "chkRecord"; cb.value = td.textContent;
        td.parentNode.cells[0].appendChild(cb);
      });
      function f_delete() {
        var ids = [], boxes = document.getElementsByName("chkRecord");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        if (ids.length == 0) return;
        document.getElementById("hdSelDelIds").value = ids.join(",");
        __doPostBack("lbDelEmpApply", "");
      }
    </script>
    <a href="#" onclick="f_delete(); return false;">删除职员</a>
  </form>
</body>
</html>
