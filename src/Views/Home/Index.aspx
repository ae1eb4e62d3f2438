<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<html>
<head>
<style>.trSelected { background: #9cf; }</style>
<script src="/Scripts/jquery.min.js"></script>
<script src="/Scripts/flexigrid.js"></script>
</head>
<body>
<table id="grid"></table>
<script>
function columns(names) {
    return $.map(names.split(' '), function (n) { return { display: n, name: n }; });
}
function press(name, grid) {
    var ids = $('.trSelected', grid).map(function () { return this.id.substr(3); }).get();
    if (name == 'Add') location = '/Home/AddStudent';
    if (name == 'Edit' && ids.length == 1) location = '/Home/AddStudent/' + ids[0];
    if (name == 'Delete' && ids.length) $.post('/Home/DelStudent', { ids: ids.join() }, function (ok) { if (ok) $('#grid').flexReload(); });
}
$('#grid').flexigrid({
    url: '/Home/FlexigridList', dataType: 'json', title: 'Students',
    colModel: columns('ID Name Age Address Mobile QQ Description'),
    searchitems: columns('Name Address Mobile QQ Description'),
    buttons: [{ name: 'Add', onpress: press }, { name: 'Edit', onpress: press }, { name: 'Delete', onpress: press }],
    sortname: 'ID', sortorder: 'asc', usepager: true, rp: 10
});
</script>
</body>
</html>
