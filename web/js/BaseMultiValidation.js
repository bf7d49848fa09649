// 多项校验控件（Kingdee.ERP.Web.UI.WebControls.BaseMultiValidator、MultiValidator）的客户端脚本，控件以 ScriptPath（默认 ../js/）载入。
// 控件的启动脚本查看 Page_MultiValidationVer，调用 MultiValidatorOnLoad；提交时调用 Page_MultiClientValidate、MultiValidatorCommonOnSubmit。
// 每个校验控件的元素带 controltovalidate（以逗号分隔的控件 ID）、evaluationfunction、initialvalue、validationexpression、display、enabled，
// 按服务器端的同名校验：必填（各控件的值去空白后都不等于 initialvalue）、正则表达式（整个值匹配）；范围、比较、自定义校验在服务器端恒为通过，此处亦然。
var Page_MultiValidationVer = "1";
var Page_MultiIsValid = true;

function MultiValidatorOnLoad() {
    if (typeof (Page_MultiValidators) != "undefined") Page_MultiValidationActive = true;
}

function MultiValidatorValues(val) {
    var ids = (val.getAttribute("controltovalidate") || "").split(","), values = [];
    for (var i = 0; i < ids.length; i++) {
        var c = ids[i] ? document.getElementById(ids[i]) : null;
        if (c) values.push(c.value == null ? "" : String(c.value));
    }
    return values;
}

function MultiRequiredValidatorEvaluateIsValid(val) {
    var values = MultiValidatorValues(val), initial = (val.getAttribute("initialvalue") || "").replace(/^\s+|\s+$/g, "");
    for (var i = 0; i < values.length; i++) if (values[i].replace(/^\s+|\s+$/g, "") == initial) return false;
    return true;
}

function MultiRegularExpressionValidatorEvaluateIsValid(val) {
    var values = MultiValidatorValues(val), expression = val.getAttribute("validationexpression") || "";
    for (var i = 0; i < values.length; i++) {
        var m = new RegExp(expression).exec(values[i]);
        if (!m || m.index != 0 || m[0].length != values[i].length) return false;
    }
    return true;
}

// 逐个校验，显示未通过者的错误信息（display 为 Dynamic 时占位随之显隐，否则只改可见性），返回是否全部通过
function Page_MultiClientValidate() {
    Page_MultiIsValid = true;
    for (var i = 0; i < Page_MultiValidators.length; i++) {
        var val = Page_MultiValidators[i], f = window[val.getAttribute("evaluationfunction")];
        var ok = val.getAttribute("enabled") == "False" || typeof (f) != "function" || f(val);
        if (val.getAttribute("display") == "Dynamic") val.style.display = ok ? "none" : "";
        else if (val.getAttribute("display") != "None") val.style.visibility = ok ? "hidden" : "visible";
        if (!ok) Page_MultiIsValid = false;
    }
    return Page_MultiIsValid;
}

function MultiValidatorCommonOnSubmit() {
    return Page_MultiIsValid;
}
