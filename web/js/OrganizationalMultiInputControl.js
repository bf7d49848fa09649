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
