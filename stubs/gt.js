// Stand-in for the framework's client script: messages, confirm, dialogs (browser windows) and the
// list page's row selection and card links.
function gtMessage(msg) { alert(msg); }
function gtForm() { return document.forms[0]; }
function gtConfirm(key, msg, target, arg) {
  var f = gtForm(), input = document.createElement('input');
  input.type = 'hidden'; input.name = 'TConfirm_' + key; input.value = confirm(msg) ? 'Y' : 'N';
  f.appendChild(input);
  var el = document.getElementsByName(target)[0];
  if (el && el.type == 'submit' && !arg) el.click(); else __doPostBack(target, arg || '');
}
function gtOpenDialog(url, w, h) { window.open(url, '_blank', 'width=' + (w || 800) + ',height=' + (h || 600)); }
function gtOwner() { return window.opener && !window.opener.closed ? window.opener : null; }
function gtSetOwnerValue(id, v) { var o = gtOwner(); if (o) { var el = o.document.getElementById(id); if (el) el.value = v; } }
function gtClickOwner(id) { var o = gtOwner(); if (o) { var el = o.document.getElementById(id); if (el) el.click(); } }
function gtCloseSelf() { window.close(); }
function gtCloseWindow(btnId, query) {
  var o = gtOwner();
  if (o) { if (btnId) gtClickOwner(btnId); else if (query && o.gtRequery) o.gtRequery(); }
  window.close();
}
var gtGrid = {};
function gtGridPage(card, newParams, query, path, gridId) { gtGrid = { card: card, newParams: newParams, query: query, path: path, gridId: gridId }; }
function gtSelectRow(gridId, idx) {
  document.getElementsByName(gridId + '$sel')[0].value = idx;
  var rows = document.querySelectorAll('tr[data-row]');
  for (var i = 0; i < rows.length; i++) rows[i].style.background = rows[i].getAttribute('data-row') == idx ? '#cde' : '';
}
function gtSelectedKeys() {
  var sel = document.getElementsByName(gtGrid.gridId + '$sel')[0];
  var row = sel && sel.value !== '' ? document.querySelector('tr[data-row="' + sel.value + '"]') : null;
  return row ? row.getAttribute('data-keys') : null;
}
function OpenCardForm(action) {
  var q = { INSERT: 'ShowPageDialogInsert', COPY: 'ShowPageDialogCopy', EDIT: 'ShowPageDialogEdit', VIEW: 'ShowPageDialogView' }[action];
  var url = gtGrid.card + '?CallAction=' + q;
  if (action != 'INSERT') { var keys = gtSelectedKeys(); if (keys === null) { alert('请选择记录！'); return; } url += '&' + keys; }
  if (gtGrid.newParams && action != 'EDIT' && action != 'VIEW') url += '&' + gtGrid.newParams;
  gtOpenDialog(url);
}
function gtOpenQuery() { gtOpenDialog(gtGrid.query + '?QueryKey=' + encodeURIComponent(gtGrid.path)); }
function gtRequery() { var b = document.querySelector('[data-gt="query"]'); if (b) b.click(); }
function gtQueryDone() { var o = gtOwner(); if (o && o.gtRequery) o.gtRequery(); window.close(); }
