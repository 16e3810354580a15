// The client script of 084's tab control (TabControl.cs names it: ControlScriptPath + "tabcontrol.js").
// It works from what the control writes: the settings TabImagePath, strHeight, strOnClick, strPrevTab,
// strPrevContentID and tabList, and the ids TabLeftN, TabMidN, TabRightN of tab N and of the contents.

// The control's startup block calls it first; the control writes every setting itself, so it has nothing
// to do.
function tabInit() {
}

// A click on tab N (its TabMidN cell): hides the content shown before, shows the tab's own, draws the tab
// selected (tab_on_* images) and the one before not (tab_off_*), remembers both and runs strOnClick.
function changeTabs(tab, contentID) {
	var n = tab.id.substring(6), sides = ["Left", "Mid", "Right"];
	document.getElementById(strPrevContentID).style.display = "none";
	document.getElementById(contentID).style.display = "block";
	for (var i = 0; i < sides.length; i++) {
		var image = "_" + sides[i].toLowerCase() + ".gif')";
		document.getElementById("Tab" + sides[i] + strPrevTab).style.backgroundImage = "url('" + TabImagePath + "tab_off" + image;
		document.getElementById("Tab" + sides[i] + n).style.backgroundImage = "url('" + TabImagePath + "tab_on" + image;
	}
	strPrevTab = n;
	strPrevContentID = contentID;
	if (strOnClick != "") eval(strOnClick);
}

// Called on mouse over and again on mouse out: underlines the tab's caption while the pointer is on it.
function TabOver(tab) {
	tab.style.textDecoration = tab.style.textDecoration == "underline" ? "" : "underline";
}

// The home link of a Frames control: brings the shown frame (TabContentN) back to its tab's page.
function tabHome() {
	document.getElementById(strPrevContentID).src = tabList[strPrevTab - 1];
}

// A Frames control with a height of "*", on load and resize: the frames fill the window below the tabs.
function resizeTabControl() {
	var top = document.getElementById(strPrevContentID).getBoundingClientRect().top;
	for (var i = 1; strHeight == "*" && document.getElementById("TabContent" + i); i++) {
		document.getElementById("TabContent" + i).height = window.innerHeight - top;
	}
}
