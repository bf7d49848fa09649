// 多行信息录入控件（Kingdee.ERP.HRMS.WebControls.OrganizationalMultiInputControl）的客户端脚本，控件以启动脚本载入。
// - 载入 IE 行为的替身 ../BehaviorLibrary/behaviors.js：控件写出的 kdweb:DatePicker 成为日期框、Kingdee:DropDownList 成为下拉列表；
// - 控件写出的日期框 onchange 所调用的函数。
(function () {
    var s = document.createElement('script');
    s.src = '../BehaviorLibrary/behaviors.js';
    document.body.appendChild(s);
})();

// 日期框改变：把所选日期（yyyy-MM-dd）放入控件读取的隐藏域 hdDate_<字段ID>&<行号>
function hdDate_Onchange(hiddenId) {
    var box = window.event && window.event.target;
    if (!box || box.tagName != 'INPUT') box = document.getElementById('DatePicker_' + hiddenId.substring(hiddenId.indexOf('hdDate_') + 7));
    document.getElementById(hiddenId).value = box.value;
}

// 默认单值（IsDefaultSingletonValue）一列的勾选框：勾选一行即取消同列其他行；取消时若同列再无勾选，则仍保留并提示（控件写在
// 载入本文件的 <script src> 元素中的同名函数，浏览器不执行带 src 的 script 元素的内容）
function SetDefaultSingletonValue(tableid, itemid) {
    var item = document.getElementById(tableid.substring(0, tableid.lastIndexOf('_')) + '_' + itemid);
    var table = item.closest('table'), cellIndex = item.closest('td').cellIndex, boxes = [];
    for (var i = 1; i < table.rows.length; i++) {
        var box = table.rows[i].cells[cellIndex] && table.rows[i].cells[cellIndex].querySelector('input[type=checkbox]');
        if (box) boxes.push(box);
    }
    if (item.checked) {
        for (var j = 0; j < boxes.length; j++) if (boxes[j] != item) boxes[j].checked = false;
    } else {
        for (var k = 0; k < boxes.length; k++) if (boxes[k].checked) return;
        item.checked = true;
        alert('Must select one!');
    }
}
