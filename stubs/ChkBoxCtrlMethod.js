// STAND-IN: not the shared ChkBoxCtrlMethod.js kept on the forms file server, which can't be had
// here. Check Box Control copies this file's text to the clipboard, followed by the call it
// generates:
//
//     if (box1_1 !== 'undefined') {
//         checkBoxCtrl(formInstanceId, "box1_1", getCheckBoxList());
//     }
//
// Each set of getCheckBoxList() is one group: at most one box of a set stays checked. The state
// box keeps the names of the checked boxes, so the form's state is restored from it.
function checkBoxCtrl(formInstanceId, stateBox, boxSets) {
    var form = (typeof globalThis !== 'undefined') ? globalThis : this;
    var state = form[stateBox];
    var checkedBoxes = [];

    for (var i = 0; i < boxSets.length; i++) {
        var kept = null;

        for (var j = 0; j < boxSets[i].length; j++) {
            var box = form[boxSets[i][j]];

            if (box && box.checked) {
                if (kept === null) {
                    kept = boxSets[i][j];
                } else {
                    box.checked = false;
                }
            }
        }

        if (kept !== null) {
            checkedBoxes.push(kept);
        }
    }

    if (state) {
        state.value = checkedBoxes.join(",");
    }

    return checkedBoxes;
}
