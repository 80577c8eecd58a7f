document.addEventListener('click', async function (event) {
    var link = event.target.closest('#BranchSwitchLink');
    if (link) {
        event.preventDefault();
        var dialog = document.createElement('dialog');
        dialog.innerHTML = await (await fetch(link.href)).text();
        document.body.append(dialog);
        dialog.showModal();
    }
});
