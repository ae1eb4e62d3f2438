// Stand-in for the jQuery flexigrid plugin, which no package registry serves: only what the views call.
(function ($) {
    $.fn.flexigrid = function (p) {
        return this.each(function () {
            var t = $(this), g = $('<div/>').insertBefore(t).append($('<h3/>').text(p.title)), page = 1, pages = 1,
                head = $('<tr/>'), pager = $('<span/>'), qtype = $('<select/>'), query = $('<input/>');
            $.each(p.buttons, function (i, b) {
                $('<button/>').text(b.name).click(function () { b.onpress(b.name, g[0]); }).appendTo(g);
            });
            $.each(p.colModel, function (i, c) {
                $('<th/>').text(c.display).appendTo(head).click(function () {
                    p.sortorder = p.sortname == c.name && p.sortorder == 'asc' ? 'desc' : 'asc';
                    p.sortname = c.name;
                    load();
                });
            });
            $.each(p.searchitems, function (i, s) { $('<option/>').val(s.name).text(s.display).appendTo(qtype); });
            t.append($('<thead/>').append(head), '<tbody/>').appendTo(g).on('click', 'tbody tr', function () {
                $(this).toggleClass('trSelected');
            });
            function go(step, label) {
                return $('<button/>').text(label).click(function () { page = Math.min(Math.max(page + step, 1), pages); load(); });
            }
            if (p.usepager) g.append(go(-1, '<'), pager, go(1, '>'));
            g.append(qtype, query, $('<button>Search</button>').click(function () { page = 1; load(); }));
            function load() {
                $.post(p.url, { page: page, rp: p.rp, sortname: p.sortname, sortorder: p.sortorder, qtype: qtype.val(), query: query.val() }, function (d) {
                    pages = Math.max(1, Math.ceil(d.total / p.rp));
                    if (page > pages) { page = pages; return load(); }
                    $('tbody', t).empty().append($.map(d.rows, function (r) {
                        return $('<tr/>').attr('id', 'row' + r.id).append($.map(r.cell, function (c) { return $('<td/>').text(c || '')[0]; }))[0];
                    }));
                    pager.text(' ' + page + ' / ' + pages + ' ');
                }, p.dataType);
            }
            this.flexReload = load;
            load();
        });
    };
    $.fn.flexReload = function () {
        return this.each(function () { this.flexReload(); });
    };
})(jQuery);
