// 单行信息录入控件（Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl）的客户端脚本，控件以启动脚本载入。
// - 载入 IE 行为的替身 ../BehaviorLibrary/behaviors.js：控件写出的 kdweb:DatePicker 成为日期框、Kingdee:DropDownList 成为下拉列表；
// - 控件写在隐藏单元格（XMLDoc_…）中的字段说明（ID!$!名称!$!类型!$!…）不显示，移入单元格的 fields 属性；
// - 控件写出的 onchange 所调用的函数。
(function () {
    var s = document.createElement('script');
    s.src = '../BehaviorLibrary/behaviors.js';
    document.body.appendChild(s);
    var cells = document.querySelectorAll('td[id*="XMLDoc_"]');
    for (var i = 0; i < cells.length; i++) {
        cells[i].setAttribute('fields', cells[i].textContent);
        cells[i].textContent = '';
    }
})();

// 日期框改变：把所选日期（yyyy-MM-dd）放入控件读取的隐藏域 hdDate_<字段ID>
function hdDate_Onchange(hiddenId) {
    var box = window.event && window.event.target;
    if (!box || box.tagName != 'INPUT') box = document.getElementById('DatePicker_' + hiddenId.substring(hiddenId.indexOf('hdDate_') + 7));
    document.getElementById(hiddenId).value = box.value;
}

// 列表改变：
// - 异动信息的异动行政类型选"无"时，各字段的必填标记（…_REDSTAR）不显示，否则显示（同控件呈现时的处理）；
// - 兼职信息的兼职职级：所选职级放入页面读取的 jobGradeID。
function onDegreeFieldChange(listId) {
    var list = document.getElementById(listId);
    var text = list.selectedIndex < 0 ? '' : list.options[list.selectedIndex].text;
    if (/fbe8457c-d399-4f10-bb95-524decc60685$/i.test(listId)) {
        var stars = document.querySelectorAll('[id$="_REDSTAR"]');
        for (var i = 0; i < stars.length; i++) stars[i].style.display = text.replace(/^\s+|\s+$/g, '') == '无' ? 'none' : '';
    } else if (document.getElementById('jobGradeID')) {
        document.getElementById('jobGradeID').value = list.value;
    }
}

// 兼职职位选定后（F7 返回）：所选职位放入页面读取的 hdPositionId
function onPartTimeJobGradeFieldChange() {
    var position = document.querySelector('input[id$="hdF7Return_198d6b22-77d4-4304-9997-622e254c6072"]');
    if (position && document.getElementById('hdPositionId')) document.getElementById('hdPositionId').value = position.value;
}
