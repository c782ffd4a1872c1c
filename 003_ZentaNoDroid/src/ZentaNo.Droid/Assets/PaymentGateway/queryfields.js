// The payment pages' fields take the values of the page's query of their names.
var query = new URLSearchParams(window.location.search);
var fields = document.getElementById("payment").elements;
for (var i = 0; i < fields.length; i++) {
    if (fields[i].name && query.has(fields[i].name))
        fields[i].value = query.get(fields[i].name);
}
