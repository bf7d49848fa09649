// F7 选择：打开 Public/F7Select.aspx（相对本脚本所在的 js 目录），所选行交给 callback（打开本页的页面上的函数）。
var F7Root = document.currentScript ? document.currentScript.src.replace(/js\/F7\.js.*$/i, '') : '../';

function F7Open(type, multi, callback, range) {
  window.open(F7Root + 'Public/F7Select.aspx?SelectType=' + encodeURIComponent(type) + '&AllowMultiSelect=' + (multi ? 'true' : 'false')
    + '&Range=' + encodeURIComponent(range || '') + '&Callback=' + encodeURIComponent(callback), 'F7Select', 'width=720,height=480,resizable=yes,scrollbars=yes');
}

// 控件生成的 F7 字段函数同步地取 ret（ret.id、ret.name、ret.fullname）：第一次调用打开 F7 页面并返回 null，
// 选定后再调用一次那个字段函数，此时返回所选的第一行。
var F7Answer = null, F7Field = null;
function GeneralSearch(type, multi, level, range, parameter, showField) {
  if (F7Answer != null) { var ret = F7Answer; F7Answer = null; return ret; }
  F7Field = GeneralSearch.caller;
  F7Open(type, multi == 'true', 'F7Answered', range);
  return null;
}
function F7Answered(ids, names, fullnames) {
  F7Answer = { id: ids[0], name: names[0], fullname: fullnames[0] };
  var field = F7Field; F7Field = null;
  if (field) field();
}

// 字段函数以 document.all('id') 取元素：浏览器的 document.all 可以这样调用；不能调用时（如 jsdom）按 id 取。
try { document.all(''); } catch (e) { Object.defineProperty(document, 'all', { value: function (id) { return document.getElementById(id); } }); }
