// 报表（台账）控件（Kingdee.ERP.HRMS.KDHRWebControls.HRPrint）的客户端脚本，控件在页面上载入本文件。
// iLdgExportData()：把页面上台账的行（所见各列，含表头）交给用户，存为可作表格打开的 CSV 文件（UTF-8，文件名取台账标题）。
// 导出页面在台账呈现后调用它（ltscript 中的 "iLdgExportData();"），脚本先于台账执行时等页面载完再导出。
function iLdgExportData() {
    if (document.readyState == 'loading') { document.addEventListener('DOMContentLoaded', iLdgExportData); return; }
    var ledgers = document.querySelectorAll('div[ledger] > table');
    for (var l = 0; l < ledgers.length; l++) {
        var lines = [], rows = ledgers[l].rows;
        for (var r = 0; r < rows.length; r++) {
            var cells = [];
            for (var c = 0; c < rows[r].cells.length; c++) {
                if (rows[r].cells[c].style.display == 'none') continue;
                cells.push('"' + rows[r].cells[c].textContent.replace(/"/g, '""') + '"');
            }
            lines.push(cells.join(','));
        }
        var a = document.createElement('a');
        a.download = (ledgers[l].parentNode.getAttribute('ledger') || document.title || 'ledger') + '.csv';
        a.href = 'data:text/csv;charset=utf-8,' + encodeURIComponent('\ufeff' + lines.join('\r\n') + '\r\n');
        document.body.appendChild(a);
        a.click();
        document.body.removeChild(a);
    }
}
