// Stand-in, not the maker's code: the IE behaviours of BehaviorLibrary/ (*.htc), which are not in the tree and which no
// current browser runs. Each element that they drove gets the standard control it stands for, posting what the server reads:
// - <kdweb:DatePicker value="…" onchange="…">: a date box showing its value; a change runs the element's own onchange.
//   With for="HIDDEN" (markup beside a hidden date input) it shows that input's date and fills it on change.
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

    function run() {
        var pickers = document.getElementsByTagName('kdweb:DatePicker');
        while (pickers.length) datePicker(pickers[0]);
    }

    if (document.readyState === 'loading') document.addEventListener('DOMContentLoaded', run);
    else run();
})();
