/*
 * Renders a set of image-based tabs as HTML tables and connects them to client script that
 * switches the visible content. Callers build the tab list with AddTab and NewRow, which fill
 * parallel 1-based arrays. OnPreRender clamps the selection, registers the page scripts and a
 * stylesheet, and then copies every setting into ViewState. Render writes the tab strip and, in
 * Frames mode, one iframe per tab. On a postback, LoadViewState restores the arrays and settings,
 * and RaisePostBackEvent takes the clicked tab number from the event argument.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using Microsoft.VisualBasic;

namespace Vallevan.Web
{
    [ToolboxData("<{0}:TabControl runat=server></{0}:TabControl>"), Themeable(true)]
    public class TabControl : System.Web.UI.WebControls.WebControl, IPostBackEventHandler
    {
        /// <summary>
        /// Each value is written into the init script as the number intTabType, so changing a value
        /// changes what the client script receives.
        /// </summary>
        public enum TabTypes
        {
            Frames = 1,
            PostBack = 2,
            Dynamic = 3
        }

        /// <summary>
        /// These three arrays run in parallel and index 0 is never used: slot i holds tab i. Each
        /// starts with length 1, so GetUpperBound(0) always equals the tab count; after two AddTab
        /// calls the length is 3 and the upper bound is 2.
        /// </summary>
        private string[] TabListText = new string[1];
        private string[] TabListIcon = new string[1];
        /// <summary>
        /// What an action string means depends on TabType. In Dynamic mode it is the ID of a page
        /// element to show or hide, in Frames mode it is the iframe's src URL, and in PostBack mode
        /// it is only written into the init script.
        /// </summary>
        private string[] TabListAction = new string[1];
        /// <summary>
        /// From index 1 on, each entry is the number of a tab that begins a new row. Slot 0 holds
        /// 0, which never matches a tab number, so it never starts a row.
        /// </summary>
        private int[] RowList = new int[1];
        /// <summary>
        /// Only AddTab changes this value; the TabCount setter discards whatever it is given.
        /// </summary>
        private int _TabCount = 0;
        /// <summary>
        /// In Frames mode, "*" for height or width means fill the window: OnPreRender adds resize
        /// handlers and Render gives the iframes 95% or 100% instead.
        /// </summary>
        private string _Height = "80%";
        private string _Width = "100%";
        private string _TabWidth = "";
        private string _TabHeight = "21";
        private string _BGColor = "#FFFFFF";
        private TabTypes _TabType = TabTypes.Dynamic;
        /// <summary>
        /// This is a 1-based tab number. OnPreRender forces it into the range 1..TabCount before
        /// anything is rendered.
        /// </summary>
        private int _TabSelected = 1;
        private string _ControlImagePath = "/Images/";
        private string _ControlScriptPath = "/JS/";
        private bool _TabHome = false;
        private bool _ApplyContentStyle = true;
        private string _OnClick = "";
        private string _TabTitleClass = "";

        [Bindable(true), Category("Data"), DefaultValue(TabTypes.Dynamic)]
        public TabTypes TabType
        {
            get { return _TabType; }
            set { _TabType = value; }
        }

        [Bindable(true), Category("Data"), DefaultValue(1)]
        public int TabSelected
        {
            get { return _TabSelected; }
            set { _TabSelected = value; }
        }

        [Bindable(true), Category("Data"), DefaultValue(0)]
        public int TabCount
        {
            get { return _TabCount; }
            set { }
        }

        [Bindable(true), Category("Data"), UrlProperty, DefaultValue("/Images/")]
        public string ControlImagePath
        {
            get { return _ControlImagePath; }
            set { _ControlImagePath = value; }
        }

        [Bindable(true), Category("Data"), DefaultValue("/JS/")]
        public string ControlScriptPath
        {
            get { return _ControlScriptPath; }
            set { _ControlScriptPath = value; }
        }

        [Bindable(true), Category("Appearance"), DefaultValue("80%")]
        public string ContentHeight
        {
            get { return _Height; }
            set { _Height = value; }
        }

        [Bindable(true), Category("Appearance"), DefaultValue("100%")]
        public string ContentWidth
        {
            get { return _Width; }
            set { _Width = value; }
        }

        [Bindable(true), Category("Appearance"), DefaultValue("")]
        public string TabWidth
        {
            get { return _TabWidth; }
            set { _TabWidth = value; }
        }

        [Bindable(true), Category("Appearance"), DefaultValue("21")]
        public string TabHeight
        {
            get { return _TabHeight; }
            set { _TabHeight = value; }
        }

        [Bindable(true), Category("Appearance"), DefaultValue("#FFFFFF")]
        public string BGColor
        {
            get { return _BGColor; }
            set { _BGColor = value; }
        }

        [Bindable(true), Category("Appearance"), DefaultValue(false)]
        public bool TabHome
        {
            get { return _TabHome; }
            set { _TabHome = value; }
        }

        [Bindable(true), Category("Appearance"), DefaultValue(true)]
        public bool ApplyContentStyle
        {
            get { return _ApplyContentStyle; }
            set { _ApplyContentStyle = value; }
        }

        [Bindable(true), Category("Data"), DefaultValue("")]
        public string OnClick
        {
            get { return _OnClick; }
            // Double quotes are replaced because the value is embedded inside the double-quoted
            // JavaScript literal strOnClick in the init script.
            set { _OnClick = value.Replace("\"", "'"); }
        }

        [Bindable(true), Category("Appearance"), DefaultValue("")]
        public string TabTitleClass
        {
            get { return _TabTitleClass; }
            set { _TabTitleClass = value; }
        }

        public TabControl()
        {
        }

        /// <summary>
        /// Writes every field under a fixed key; LoadViewState reads back exactly the same keys.
        /// OnPreRender calls this last, so the clamped selection and the resolved image path are
        /// what survive the round trip.
        /// </summary>
        public void SaveToViewState()
        {
            this.ViewState["TabListText"] = TabListText;
            this.ViewState["TabListIcon"] = TabListIcon;
            this.ViewState["TabListAction"] = TabListAction;
            this.ViewState["RowList"] = RowList;
            this.ViewState["TabCount"] = _TabCount;
            this.ViewState["Height"] = _Height;
            this.ViewState["Width"] = _Width;
            this.ViewState["TabWidth"] = _TabWidth;
            this.ViewState["TabHeight"] = _TabHeight;
            this.ViewState["BGColor"] = _BGColor;
            this.ViewState["TabType"] = _TabType;
            this.ViewState["TabSelected"] = _TabSelected;
            this.ViewState["ControlImagePath"] = _ControlImagePath;
            this.ViewState["ControlScriptPath"] = _ControlScriptPath;
            this.ViewState["TabHome"] = _TabHome;
            this.ViewState["ApplyContentStyle"] = _ApplyContentStyle;
            this.ViewState["OnClick"] = _OnClick;
            this.ViewState["TabTitleClass"] = _TabTitleClass;
        }

        /// <summary>
        /// base.LoadViewState must run first, because the ViewState bag is empty until it does.
        /// Each key is then cast straight to its field type, which depends on SaveToViewState
        /// having stored all of them.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            TabListText = (string[])this.ViewState["TabListText"];
            TabListIcon = (string[])this.ViewState["TabListIcon"];
            TabListAction = (string[])this.ViewState["TabListAction"];
            RowList = (int[])this.ViewState["RowList"];
            _TabCount = (int)this.ViewState["TabCount"];
            _Height = (string)this.ViewState["Height"];
            _Width = (string)this.ViewState["Width"];
            _TabWidth = (string)this.ViewState["TabWidth"];
            _TabHeight = (string)this.ViewState["TabHeight"];
            _BGColor = (string)this.ViewState["BGColor"];
            _TabType = (TabTypes)this.ViewState["TabType"];
            _TabSelected = (int)this.ViewState["TabSelected"];
            _ControlImagePath = (string)this.ViewState["ControlImagePath"];
            _ControlScriptPath = (string)this.ViewState["ControlScriptPath"];
            _TabHome = (bool)this.ViewState["TabHome"];
            _ApplyContentStyle = (bool)this.ViewState["ApplyContentStyle"];
            _OnClick = (string)this.ViewState["OnClick"];
            _TabTitleClass = (string)this.ViewState["TabTitleClass"];
        }

        /// <summary>
        /// In PostBack mode, Render gives each tab a postback reference whose argument is its
        /// number i, so the argument arrives here as that number. A non-numeric argument leaves the
        /// selection unchanged, and a numeric value outside 1..TabCount is clamped later in
        /// OnPreRender.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            if (Information.IsNumeric(eventArgument))
            {
                _TabSelected = int.Parse(eventArgument);
            }
        }

        /// <summary>
        /// Increments the count before resizing, so the new tab lands at index _TabCount. For
        /// example, the first call sets the count to 1, grows each array to length 2 and fills slot
        /// 1.
        /// </summary>
        public void AddTab(string TabText, string TabImage, string TabIDAction)
        {
            _TabCount += 1;
            Array.Resize(ref TabListText, _TabCount + 1);
            Array.Resize(ref TabListIcon, _TabCount + 1);
            Array.Resize(ref TabListAction, _TabCount + 1);
            TabListText[_TabCount] = TabText;
            TabListIcon[_TabCount] = TabImage;
            TabListAction[_TabCount] = TabIDAction;
        }

        /// <summary>
        /// Grows RowList by one and records the number the next added tab will get. After three
        /// tabs it stores 4, so Render starts a new row table before tab 4. Two calls with no
        /// AddTab in between store the same number twice, and Render then writes two row breaks
        /// before that tab.
        /// </summary>
        public void NewRow()
        {
            Array.Resize(ref RowList, RowList.GetUpperBound(0) + 2);
            RowList[RowList.GetUpperBound(0)] = _TabCount + 1;
        }

        /// <summary>
        /// Scans tabs from 1 upward with a case-sensitive comparison and selects the first match.
        /// If no text matches, the selection is left as it was.
        /// </summary>
        public void SelectTabName(string TabText)
        {
            int i;
            for (i = 1; i <= TabListText.GetUpperBound(0); i++)
            {
                if (TabText == TabListText[i])
                {
                    TabSelected = i;
                    break;
                }
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            int i;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Resolves an application-relative path such as "~/Images/" into a client URL and
            // stores it back, because Render and the scripts read the resolved field. This runs
            // before the empty check, so it happens even when there are no tabs.
            ControlImagePath = this.ResolveUrl(ControlImagePath);
            // With no tabs, nothing is registered and SaveToViewState is not called; Render still
            // writes a notice.
            if (_TabCount == 0) return;
            // Clamps the selection into range: with 3 tabs, a value of 5 becomes 3 and a value of
            // 0 becomes 1.
            if (_TabSelected > _TabCount) _TabSelected = _TabCount;
            if (_TabSelected < 1) _TabSelected = 1;
            if (!Page.ClientScript.IsClientScriptBlockRegistered("VTabControlInit"))
            {
                // Builds the init script, which sets global client variables from the current
                // settings.
                sb.Append("<script Language='JavaScript'>TabImagePath=\"" + ControlImagePath + "\"; ");
                sb.Append("intTabType=" + (int)_TabType);
                sb.Append("; strHeight=\"" + _Height + "\"; ");
                sb.Append("strWidth=\"" + _Width + "\"; ");
                sb.Append("strOnClick=\"" + _OnClick + "\"; ");
                sb.Append("strPrevTab=\"" + _TabSelected + "\"; ");
                sb.Append("strPrevContentID=\"");
                // In Frames mode, the previous content ID is the iframe ID "TabContentN". When
                // TabHome is set, the script also gets a tabList array with every tab's URL. In
                // the other modes, the previous content ID is the selected tab's action string.
                if (TabType == TabTypes.Frames)
                {
                    sb.Append("TabContent" + TabSelected + "\";\n");
                    if (_TabHome)
                    {
                        sb.Append("var tabList = new Array(");
                        for (i = 1; i <= TabListText.GetUpperBound(0); i++)
                        {
                            if (i > 1) sb.Append(",");
                            // JavaScriptStringEncode escapes quotes and backslashes, so an action
                            // can't end the single-quoted literal early.
                            sb.Append("'" + HttpUtility.JavaScriptStringEncode(TabListAction[i]) + "'");
                        }
                        sb.Append(");");
                    }
                }
                else
                {
                    sb.Append(HttpUtility.JavaScriptStringEncode(TabListAction[TabSelected]) + "\";");
                }
                sb.Append("</script>\n");
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "VTabControlInit", sb.ToString());
            }
            // Registers the stylesheet and the external tabcontrol.js file together. The .Tab and
            // .TabContent classes defined here are the ones Render and the startup script assign.
            if (!Page.ClientScript.IsClientScriptBlockRegistered("VTabControlJS"))
            {
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "VTabControlCSS",
                    "<style>" +
                        ".Tab { font-weight: normal; font-size: 8pt; cursor: default; color: #0000ff; font-style: normal; font-family: \"MS Sans Serif\", Arial, sans-serif; text-align : center; }\n" +
                        ".TabContent { border-left:solid 1px #919B9C; border-bottom:solid 1px #919B9C; border-right:solid 1px #919B9C; }" +
                    "</style>\n");
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "VTabControlJS",
                    "<script Language='JavaScript' src='" + ControlScriptPath + "tabcontrol.js'></script>");
            }
            // Reuses the builder for the startup script, which calls tabInit. Startup scripts are
            // placed after the form's markup, so the getElementById calls below can find the
            // content elements.
            sb.Length = 0;
            sb.Append("<script Language='JavaScript'>tabInit(); ");
            // In Dynamic mode, every tab's content element is hidden except the selected one. When
            // ApplyContentStyle is true, each element also gets the TabContent class and the
            // control's width and height.
            if (_TabType == TabTypes.Dynamic)
            {
                for (i = 1; i <= TabListAction.GetUpperBound(0); i++)
                {
                    string contentID = HttpUtility.JavaScriptStringEncode(TabListAction[i]);
                    if (i != _TabSelected)
                    {
                        sb.Append("document.getElementById(\"" + contentID + "\").style.display='none';");
                    }
                    else
                    {
                        sb.Append("document.getElementById(\"" + contentID + "\").style.display='block';");
                    }
                    if (_ApplyContentStyle)
                    {
                        sb.Append("document.getElementById(\"" + contentID + "\").className='TabContent';");
                        sb.Append("document.getElementById(\"" + contentID + "\").style.width='" + _Width + "';");
                        sb.Append("document.getElementById(\"" + contentID + "\").style.height='" + _Height + "';");
                    }
                }
            }
            else if (_TabType == TabTypes.Frames && !Page.ClientScript.IsClientScriptBlockRegistered("VTabControlSS"))
            {
                // A "*" dimension needs resizeTabControl to run on load and on every resize so the
                // frames can fill the window.
                if (_Height == "*" || _Width == "*")
                {
                    sb.Append("window.onresize=resizeTabControl; window.onload=resizeTabControl;");
                }
            }
            // The closing tag is appended and the script is registered only when the startup key
            // is not already present.
            if (!Page.ClientScript.IsClientScriptBlockRegistered("VTabControlSS"))
            {
                sb.Append("</script>\n");
                Page.ClientScript.RegisterStartupScript(this.GetType(), "VTabControlSS", sb.ToString());
            }
            // Saving here stores the values after clamping and ResolveUrl.
            SaveToViewState();
        }

        protected override void Render(HtmlTextWriter output)
        {
            int i, j;
            string ImageName;
            // A hidden field with the fixed ID hiddenCurrentTab1 and the value "1" is written
            // ahead of the tab table.
            System.Web.UI.WebControls.HiddenField HiddenField = new System.Web.UI.WebControls.HiddenField();
            HiddenField.Value = "1";
            HiddenField.ID = "hiddenCurrentTab1";
            HiddenField.RenderControl(output);

            // The notice is followed by the table markup anyway, so an empty control still writes
            // an empty strip.
            if (_TabCount == 0) output.Write("No tabs added to Tab Control!");
            output.Write("<table bgcolor='" + BGColor + "' width='" + _Width + "' id='TabControl' cellpadding=0 cellspacing=0 border=0><tr>\n");

            output.Write("<tr><td style=\"background-Image:url('" + _ControlImagePath + "tab_nothing.gif');\">\n");
            output.Write("<table bgcolor='" + _BGColor + "' cellpadding=0 cellspacing=0 border=0><tr>\n");
            // A home cell linking to tabHome is added only in Frames mode, and only when TabHome
            // is true.
            if (_TabType == TabTypes.Frames && _TabHome)
            {
                output.Write("<td background='" + _ControlImagePath + "tab_nothing.gif'>&nbsp;<a href='javascript:tabHome();'><img src='" + _ControlImagePath + "tab_home.gif' border='0' /></a>&nbsp;&nbsp;&nbsp;</td>\n");
            }
            for (i = 1; i <= TabListText.GetUpperBound(0); i++)
            {
                // The selected tab takes its images from the tab_on_ prefix and every other tab
                // from tab_off_. Each tab is drawn as three cells whose backgrounds are prefix
                // plus left.gif, mid.gif and right.gif.
                if (i == _TabSelected)
                {
                    ImageName = _ControlImagePath + "tab_on_";
                }
                else
                {
                    ImageName = _ControlImagePath + "tab_off_";
                }
                // When this tab's number is in RowList, the current inner table is closed and a
                // new one is opened, so the tab starts a new visual row.
                for (j = 1; j <= RowList.GetUpperBound(0); j++)
                {
                    if (RowList[j] == i)
                    {
                        output.Write("</tr></table><table bgcolor='" + _BGColor + "' cellpadding=0 cellspacing=0 border=0><tr>\n");
                    }
                }
                output.Write("<td id='TabLeft" + i + "' nowrap style=\"width:10px;background-Image:url('" + ImageName + "left.gif');\"></td>\n");
                output.Write("<td id=TabMid" + i + " class='Tab' valign='bottom' height='" + _TabHeight + "' ");
                if (!string.IsNullOrEmpty(_TabWidth))
                {
                    output.Write("width='" + _TabWidth + "' ");
                }
                output.Write("style=\"background-Image:url('" + ImageName + "mid.gif');\" nowrap onmouseover='TabOver(this)' onmouseout='TabOver(this)' ");
                // Exactly one of the three onclick branches fires. Dynamic passes the content
                // element ID, encoded first for JavaScript and then for the HTML attribute.
                // PostBack posts the number i back to RaisePostBackEvent. Frames passes the ID of
                // the matching iframe.
                if (_TabType == TabTypes.Dynamic)
                {
                    output.Write("onclick=\"changeTabs(this, '" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(TabListAction[i])) + "');\">");
                }
                if (_TabType == TabTypes.PostBack)
                {
                    output.Write("onclick=\"" + Page.ClientScript.GetPostBackEventReference(this, i.ToString()) + "\">");
                }
                if (_TabType == TabTypes.Frames)
                {
                    output.Write("onclick=\"changeTabs(this, 'TabContent" + i + "');\">");
                }
                // The icon is optional; an empty or null entry means no img element is written.
                if (!string.IsNullOrEmpty(TabListIcon[i]))
                {
                    output.Write("<img src='" + HttpUtility.HtmlAttributeEncode(TabListIcon[i]) + "' border=0 /> ");
                }
                output.Write("<span style='position:relative; top:-3px;' ");
                if (!string.IsNullOrEmpty(_TabTitleClass))
                {
                    output.Write("class='" + HttpUtility.HtmlAttributeEncode(_TabTitleClass) + "' ");
                }
                // The tab text is HTML-encoded, so markup in a title is shown as plain text.
                output.Write(" >" + HttpUtility.HtmlEncode(TabListText[i]) + "</span></td>\n");
                output.Write("<td id='TabRight" + i + "' nowrap style=\"width:10px;background-Image:url('" + ImageName + "right.gif');\"></td>\n");
            }
            output.Write("</tr></table>\n");
            output.Write("</td><td style=\"background-Image:url('" + _ControlImagePath + "tab_nothing.gif');\"></td></tr></table>\n");

            // Frames mode writes one iframe per tab, using the tab's action as its src. Only the
            // selected frame is displayed, and the TabContent class is added when
            // ApplyContentStyle is true.
            if (_TabType == TabTypes.Frames)
            {
                for (i = 1; i <= TabListAction.GetUpperBound(0); i++)
                {
                    output.Write("<iframe ");
                    if (_Width != "*")
                    {
                        output.Write("width='" + _Width + "' ");
                    }
                    else
                    {
                        output.Write("width='100%' ");
                    }
                    if (_Height != "*")
                    {
                        output.Write("height='" + _Height + "' ");
                    }
                    else
                    {
                        output.Write("height='95%' ");
                    }
                    output.Write("id='TabContent" + i + "' name='TabContent" + i + "' src='" + HttpUtility.HtmlAttributeEncode(TabListAction[i]) + "' frameborder=0");
                    if (i == _TabSelected)
                    {
                        output.Write(" style='display:block;'");
                    }
                    else
                    {
                        output.Write(" style='display:none;'");
                    }
                    if (_ApplyContentStyle)
                    {
                        output.Write(" class='TabContent'");
                    }
                    output.Write(">No IFrame Support!</iframe>\n");
                }
            }
        }
    }
}
