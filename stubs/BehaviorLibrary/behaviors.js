// Stand-in, not the maker's code: the IE behaviours of BehaviorLibrary/ (*.htc), which are not in the tree and which no
// current browser runs. Each element that they drove gets the standard control it stands for, posting what the server reads:
// - <kdweb:DatePicker value="…" onchange="…">: a date box showing its value; a change runs the element's own onchange.
//   With for="HIDDEN" (markup beside a hidden date input) it shows that input's date and fills it on change.
// - <Kingdee:DropDownList id name selectedindex onchange> with its <Kingdee:Item text value> (DropDownList.htc, written by
//   013's DropDownList): a list of its items with its selected index, posting the chosen value under the element's name.
// - <TSNS:TabStrip> (tabstrip.htc, 017's KDTabStripOld): a click on a tab first puts the tab's index into the strip's
//   helper field (__<id>_helper), which the server reads back on the postback that the tab's link makes.
// - The tree of 017's KDTreeView (Treeview.htc: a table with ExpandImage and CollapseImage): a click on the button of a
//   node that has children (tr[HasChild]) shows or hides the row of its children and swaps the button's image.
// The tab list (TabList.htc), the condition grid (KDGRID.htc) and the filter projects (KDFilterProjects.htc): see the
// .htc files of the same names beside this file.
// The control scripts js/OrganizationalSingletonInputControl.js and js/OrganizationalMultiInputControl.js load this file.
(function () {
    // "2026/12/14 0:00:00", "2026-12-14" -> "2026-12-14", as a date box holds it
    function isoDate(text) {
        var m = /^\s*(\d{4})[-\/.](\d{1,2})[-\/.](\d{1,2})/.exec(text || '');
        if (!m) return '';
        return m[1] + '-' + (m[2].length < 2 ? '0' : '') + m[2] + '-' + (m[3].length < 2 ? '0' : '') + m[3];
    }

    function datePicker(el) {
        var box = document.createElement('input'), hidden = el.getAttribute('for');
        hidden = hidden && document.getElementById(hidden);
        box.type = 'date';
        if (el.id) box.id = el.id;
        box.value = isoDate(hidden ? hidden.value : el.getAttribute('value'));
        if (/^false$/i.test(el.getAttribute('enabled') || '')) box.disabled = true;
        if (el.getAttribute('style')) box.setAttribute('style', el.getAttribute('style'));
        if (hidden) box.addEventListener('change', function () { hidden.value = box.value; });
        for (var i = 0; i < el.attributes.length; i++) {
            if (/^on/i.test(el.attributes[i].name)) box.setAttribute(el.attributes[i].name, el.attributes[i].value);
        }
        el.parentNode.replaceChild(box, el);
    }

    function dropDownList(el) {
        var list = document.createElement('select'), items = el.getElementsByTagName('Kingdee:Item');
        for (var i = 0; i < el.attributes.length; i++) {
            if (/^(id|name|style|disabled|on\w+)$/i.test(el.attributes[i].name)) list.setAttribute(el.attributes[i].name, el.attributes[i].value);
        }
        for (var j = 0; j < items.length; j++) list.options.add(new Option(items[j].getAttribute('text'), items[j].getAttribute('value')));
        list.selectedIndex = parseInt(el.getAttribute('selectedindex'), 10);
        el.parentNode.replaceChild(list, el);
    }

    function tabStrip(el) {
        var helper = document.getElementsByName('__' + el.id + '_helper')[0], tabs = el.querySelectorAll('td.tab a');
        for (var i = 0; i < tabs.length; i++) {
            (function (index) { tabs[i].addEventListener('click', function () { if (helper) helper.value = index; }, true); })(i);
        }
    }

    function treeView(tree) {
        tree.addEventListener('click', function (e) {
            var row = e.target.tagName == 'IMG' && e.target.closest('tr');
            if (!row || !row.hasAttribute('HasChild') || !row.nextElementSibling) return;
            var children = row.nextElementSibling, open = children.style.display == 'none';
            children.style.display = open ? '' : 'none';
            e.target.src = tree.getAttribute(open ? 'ExpandImage' : 'CollapseImage');
        });
    }

    function run() {
        var pickers = document.getElementsByTagName('kdweb:DatePicker');
        while (pickers.length) datePicker(pickers[0]);
        var lists = document.getElementsByTagName('Kingdee:DropDownList');
        while (lists.length) dropDownList(lists[0]);
        var strips = document.getElementsByTagName('TSNS:TabStrip');
        for (var i = 0; i < strips.length; i++) if (!strips[i].getAttribute('data-tabs')) { strips[i].setAttribute('data-tabs', '1'); tabStrip(strips[i]); }
        var trees = document.querySelectorAll('table[ExpandImage][CollapseImage]:not([data-tree])');
        for (var j = 0; j < trees.length; j++) { trees[j].setAttribute('data-tree', '1'); treeView(trees[j]); }
    }

    if (document.readyState === 'loading') document.addEventListener('DOMContentLoaded', run);
    else run();
})();
