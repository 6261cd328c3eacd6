/*
 * Turns one XUL element into CodeDOM code that builds a widget. Generate matches the lower-cased
 * element name against a fixed set of tags and asks Common.Parser for the expression that creates
 * the matching control. It wraps that expression in a XulCodeDomObject and copies recognized
 * attributes onto it as plain values, enum members or event bindings. When runat is server, it
 * also ties the widget to the generated class, adds the object into the method being built and
 * returns the object's name. An element that matches no tag gets null from Generate, and
 * CreateLiteral can instead append a statement that adds the element's markup as a literal
 * control.
 */
using System;
using System.CodeDom;
using System.Xml;

namespace RenbeVia.XULCompiler.CompilerClass.Nodes
{
    /// <summary>
    /// Holds a single XmlNode for its whole life. Every member reads from that node and none
    /// changes it, so Name, IsServerObject, Generate and CreateLiteral can be called in any order
    /// on one instance.
    /// </summary>
    public class XNodeParser
    {
        /// <summary>
        /// The element being translated; the constructor sets it once, and it is only read
        /// afterwards.
        /// </summary>
        private XmlNode xmlnode;
    
        /// <summary>
        /// Only code in the same assembly can create a parser. The node is stored as given, with no
        /// null check, so a null node fails at the first member that reads it.
        /// </summary>
        internal XNodeParser(XmlNode node)
        {
            xmlnode=node;
        }

        /// <summary>
        /// True only when an attribute named exactly runat exists and its value, lower-cased,
        /// equals server. The attribute lookup is by exact name and only the value is folded to
        /// lower case, so runat="Server" gives true but RunAt="server" gives false.
        /// </summary>
        public bool IsServerObject
        {
            get
            {
                XmlAttribute	attr=xmlnode.Attributes["runat"];

                // No runat attribute at all counts as false, the same as any value other than
                // server.
                if(attr==null) return false;

                if(attr.Value.ToLower()=="server") return true;

                return false;
            }
        }
    
        /// <summary>
        /// Element name in lower case, prefix included; for example, XUL:Button gives xul:button.
        /// CreateLiteral writes this form as the tag name, so a literal never keeps the element's
        /// original casing.
        /// </summary>
        public string Name
        {
            get
            {
                return xmlnode.Name.ToLower();
            }
        }

        /// <summary>
        /// Builds the widget for the stored element and returns the name of the object that holds
        /// it. ctd is the method that receives the construction code, and codeclass is the
        /// generated class that server objects are attached to. Attributes not listed for a tag are
        /// ignored, and so are enum attributes whose value matches none of the listed cases.
        /// Boolean attributes go through bool.Parse and numeric ones through int.Parse, so a value
        /// such as visible="yes" or cols="ten" throws a FormatException and ends the whole call.
        /// </summary>
        public string Generate(CodeMemberMethod ctd,CodeTypeDeclaration codeclass)
        {
            // Matching is on the lower-cased name, so xul:Label and XUL:LABEL reach the same case
            // as xul:label. The xul: prefix is part of the text compared, so a label element with
            // any other prefix falls through to the null return.
            switch (xmlnode.Name.ToLower())
            {
            case "xul:label":
                {
                    // Every case follows the same pattern: get the control's creation expression
                    // from Common.Parser, add properties and events from attributes, attach a
                    // server member if requested, then add the object into ctd and return its
                    // name.
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetLabelControl());
                    // Text and AccessKey are copied as raw strings; nothing here checks, for
                    // example, that an access key is a single character.
                    if(xmlnode.Attributes["value"]!=null)_ctrl.Properties.Add("Text",xmlnode.Attributes["value"].Value);
			if(xmlnode.Attributes["accesskey"]!=null)_ctrl.Properties.Add("AccessKey",xmlnode.Attributes["accesskey"].Value);
			// Unlike the textbox and button cases, Disabled here is passed as the raw string
			// rather than parsed, so any value is accepted without an exception.
			if(xmlnode.Attributes["disabled"]!=null)_ctrl.Properties.Add("Disabled",xmlnode.Attributes["disabled"].Value);
			// Flex is kept as a string in every case that reads it, so a value such as 1 or 2 is
			// never checked as a number here.
			if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			// visible must read true or false in any letter case, and bool.Parse also allows
			// surrounding spaces; anything else throws.
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			if(xmlnode.Attributes["valign"]!=null)
				{
					// The value is lower-cased before matching, so valign="Center" selects Center.
					// Values such as top or bottom match no case and set no VerticalAlign at all.
					string valign = xmlnode.Attributes["valign"].Value.ToLower();
					switch (valign){
							case "none":
								{
									_ctrl.Properties.AddEnum("VerticalAlign","RenbeVia.UI.Widgets.Label.VerticalAlignType.None");
								}
								break;
							case "center":
								{
									_ctrl.Properties.AddEnum("VerticalAlign","RenbeVia.UI.Widgets.Label.VerticalAlignType.Center");
								}
								break;
					}

				}

			// The whole id XmlAttribute is passed, not its Value, so an element with
			// runat="server" but no id passes null.
			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			// Runs after all of this case's Properties and Events additions.
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			// Every recognized case returns from inside the switch, so Generate yields null only
			// when no tag matched.
			return _ctrl.ObjectName;
                }
            case "xul:box":
            case "xul:hbox":
            case "xul:vbox":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetBoxControl());
                    // xul:hbox, or any box with orient="horizontal", sets Horizontal. The vertical
                    // test is separate, so a plain xul:box with no orient sets no Orient at all.
                    // An xul:hbox with orient="vertical" meets both tests and reaches AddEnum for
                    // Horizontal and then for Vertical.
                    if(xmlnode.Name.ToLower()=="xul:hbox" || (xmlnode.Attributes["orient"]!=null && xmlnode.Attributes["orient"].Value.ToLower()=="horizontal"))_ctrl.Properties.AddEnum("Orient","RenbeVia.UI.Widgets.Box.Orientation.Horizontal");
			if(xmlnode.Name.ToLower()=="xul:vbox"  || (xmlnode.Attributes["orient"]!=null && xmlnode.Attributes["orient"].Value.ToLower()=="vertical"))_ctrl.Properties.AddEnum("Orient","RenbeVia.UI.Widgets.Box.Orientation.Vertical");
			if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:textbox":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetTextBoxControl());
                    if(xmlnode.Attributes["type"]!=null)
				{
					// Type matching ignores case; an unlisted value such as search leaves Type
					// unset.
					string type = xmlnode.Attributes["type"].Value.ToLower();
					switch (type){
							case "autocomplete":
								{
									_ctrl.Properties.AddEnum("Type","RenbeVia.UI.Widgets.TextBox.ControlType.Autocomplete");
								}
								break;
							case "password":
								{
									_ctrl.Properties.AddEnum("Type","RenbeVia.UI.Widgets.TextBox.ControlType.Password");
								}
								break;
							case "timed":
								{
									_ctrl.Properties.AddEnum("Type","RenbeVia.UI.Widgets.TextBox.ControlType.Timed");
								}
								break;
					}

				}

			// Cols, Rows, Size and Maxlength are parsed as int, so cols="40" passes the number 40.
			// An empty value, a fraction or a number beyond the Int32 range throws.
			if(xmlnode.Attributes["cols"]!=null)_ctrl.Properties.Add("Cols",int.Parse(xmlnode.Attributes["cols"].Value));
			if(xmlnode.Attributes["rows"]!=null)_ctrl.Properties.Add("Rows",int.Parse(xmlnode.Attributes["rows"].Value));
			if(xmlnode.Attributes["size"]!=null)_ctrl.Properties.Add("Size",int.Parse(xmlnode.Attributes["size"].Value));
			// Disabled, Multiline, Wrap and Readonly each accept only true or false in some letter
			// case.
			if(xmlnode.Attributes["disabled"]!=null)_ctrl.Properties.Add("Disabled",bool.Parse(xmlnode.Attributes["disabled"].Value));
			if(xmlnode.Attributes["maxlength"]!=null)_ctrl.Properties.Add("Maxlength",int.Parse(xmlnode.Attributes["maxlength"].Value));
			if(xmlnode.Attributes["multiline"]!=null)_ctrl.Properties.Add("Multiline",bool.Parse(xmlnode.Attributes["multiline"].Value));
			if(xmlnode.Attributes["wrap"]!=null)_ctrl.Properties.Add("Wrap",bool.Parse(xmlnode.Attributes["wrap"].Value));
			if(xmlnode.Attributes["readonly"]!=null)_ctrl.Properties.Add("Readonly",bool.Parse(xmlnode.Attributes["readonly"].Value));
			// Only the attribute's presence is tested, so value="" still sets an empty Value.
			if(xmlnode.Attributes["value"]!=null)_ctrl.Properties.Add("Value",xmlnode.Attributes["value"].Value);
			if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:button":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetButtonControl());
                    if(xmlnode.Attributes["accesskey"]!=null)_ctrl.Properties.Add("AccessKey",xmlnode.Attributes["accesskey"].Value);
			if(xmlnode.Attributes["disabled"]!=null)_ctrl.Properties.Add("Disabled",bool.Parse(xmlnode.Attributes["disabled"].Value));
			if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["label"]!=null)_ctrl.Properties.Add("Label",xmlnode.Attributes["label"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			// Events.Add takes the handler name first and the widget event second, so
			// onclick="SaveClicked" becomes Events.Add("SaveClicked","Click").
			if(xmlnode.Attributes["onclick"]!=null)_ctrl.Events.Add(xmlnode.Attributes["onclick"].Value,"Click");

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:splitter":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetSplitterControl());
                    if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			// none, before and after map to CollapseType members; any other value, both for
			// example, sets nothing.
			if(xmlnode.Attributes["collapse"]!=null)
				{
					string collapse = xmlnode.Attributes["collapse"].Value.ToLower();
					switch (collapse){
							case "none":
								{
									_ctrl.Properties.AddEnum("Collapse","RenbeVia.UI.Widgets.Splitter.CollapseType.None");
								}
								break;
							case "before":
								{
									_ctrl.Properties.AddEnum("Collapse","RenbeVia.UI.Widgets.Splitter.CollapseType.Before");
								}
								break;
							case "after":
								{
									_ctrl.Properties.AddEnum("Collapse","RenbeVia.UI.Widgets.Splitter.CollapseType.After");
								}
								break;
					}

				}

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:menubar":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetMenuBarControl());
                    if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:menu":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetMenuControl());
                    // Label and AccelText are both copied as plain text.
                    if(xmlnode.Attributes["label"]!=null)_ctrl.Properties.Add("Label",xmlnode.Attributes["label"].Value);
			if(xmlnode.Attributes["acceltext"]!=null)_ctrl.Properties.Add("AccelText",xmlnode.Attributes["acceltext"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:menuitem":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetMenuItemControl());
                    if(xmlnode.Attributes["label"]!=null)_ctrl.Properties.Add("Label",xmlnode.Attributes["label"].Value);
			if(xmlnode.Attributes["accesskey"]!=null)_ctrl.Properties.Add("AccessKey",xmlnode.Attributes["accesskey"].Value);
			if(xmlnode.Attributes["key"]!=null)_ctrl.Properties.Add("Key",xmlnode.Attributes["key"].Value);
			if(xmlnode.Attributes["acceltext"]!=null)_ctrl.Properties.Add("AccelText",xmlnode.Attributes["acceltext"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			// The attribute value checkbox maps to the member CheckBox; normal and radio map to
			// their like-named members, and any other value leaves Type unset.
			if(xmlnode.Attributes["type"]!=null)
				{
					string type = xmlnode.Attributes["type"].Value.ToLower();
					switch (type){
							case "normal":
								{
									_ctrl.Properties.AddEnum("Type","RenbeVia.UI.Widgets.MenuItem.MenuItemType.Normal");
								}
								break;
							case "radio":
								{
									_ctrl.Properties.AddEnum("Type","RenbeVia.UI.Widgets.MenuItem.MenuItemType.Radio");
								}
								break;
							case "checkbox":
								{
									_ctrl.Properties.AddEnum("Type","RenbeVia.UI.Widgets.MenuItem.MenuItemType.CheckBox");
								}
								break;
					}

				}

			// Wired the same way as the button's onclick: the attribute value is the handler name,
			// bound to Click.
			if(xmlnode.Attributes["onclick"]!=null)_ctrl.Events.Add(xmlnode.Attributes["onclick"].Value,"Click");

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:menuseparator":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetMenuSeparatorControl());
                    if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:container":
                {
                    XulCodeDomObject _ctrl;
                    // With a for attribute, the control gets a second constructor argument that
                    // references a property of the generated instance, so for="MainPanel" yields
                    // the expression this.MainPanel. The name is used exactly as written, and
                    // nothing here checks that such a property exists.
                    if(xmlnode.Attributes["for"]!=null)
                        _ctrl = new XulCodeDomObject(Common.Parser.GetContainerControl(),new CodePropertyReferenceExpression(new CodeThisReferenceExpression(),xmlnode.Attributes["for"].Value));
                    else
                        _ctrl = new XulCodeDomObject(Common.Parser.GetContainerControl());

			// Inherits goes through AddInherits rather than Add; it is the only attribute in this
			// method handled that way.
			if(xmlnode.Attributes["inherits"]!=null)_ctrl.Properties.AddInherits("Inherits",xmlnode.Attributes["inherits"].Value);
			if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:tree":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetTreeControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			// Four tree flags are parsed as bool and MaxRows as int, and each throws on a
			// malformed value like the other parsed attributes.
			if(xmlnode.Attributes["alternatingbackground"]!=null)_ctrl.Properties.Add("AlternatingBackground",bool.Parse(xmlnode.Attributes["alternatingbackground"].Value));
			if(xmlnode.Attributes["disablekeynavigation"]!=null)_ctrl.Properties.Add("DisableKeyNavigation",bool.Parse(xmlnode.Attributes["disablekeynavigation"].Value));
			if(xmlnode.Attributes["enablecolumndrag"]!=null)_ctrl.Properties.Add("EnableColumnDrag",bool.Parse(xmlnode.Attributes["enablecolumndrag"].Value));
			if(xmlnode.Attributes["hidecolumnpicker"]!=null)_ctrl.Properties.Add("HideColumnPicker",bool.Parse(xmlnode.Attributes["hidecolumnpicker"].Value));
			if(xmlnode.Attributes["maxrows"]!=null)_ctrl.Properties.Add("MaxRows",int.Parse(xmlnode.Attributes["maxrows"].Value));
			// Each on-attribute names a handler for the event written after it; for example,
			// onsortchanged="SortTree" binds SortTree to SortChanged. The five checks are
			// independent, so any subset may appear.
			if(xmlnode.Attributes["onselectedindexchanged"]!=null)_ctrl.Events.Add(xmlnode.Attributes["onselectedindexchanged"].Value,"SelectedIndexChanged");
			if(xmlnode.Attributes["onsortchanged"]!=null)_ctrl.Events.Add(xmlnode.Attributes["onsortchanged"].Value,"SortChanged");
			if(xmlnode.Attributes["onpagingsizechanged"]!=null)_ctrl.Events.Add(xmlnode.Attributes["onpagingsizechanged"].Value,"PagingSizeChanged");
			if(xmlnode.Attributes["onpageindexchanged"]!=null)_ctrl.Events.Add(xmlnode.Attributes["onpageindexchanged"].Value,"PageIndexChanged");
			if(xmlnode.Attributes["onneedrebind"]!=null)_ctrl.Events.Add(xmlnode.Attributes["onneedrebind"].Value,"NeedRebind");
			
			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:grid":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetGridControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:rows":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetRowsControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:row":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetRowControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:tabbox":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetTabBoxControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			// Reads the attribute orientation, not orient as the box and arrowscrollbox cases do,
			// and recognizes only top and bottom.
			if(xmlnode.Attributes["orientation"]!=null)
				{
					string orientation = xmlnode.Attributes["orientation"].Value.ToLower();
					switch (orientation){
							case "top":
								{
									_ctrl.Properties.AddEnum("Orientation","RenbeVia.UI.Widgets.TabBox.OrientationEnum.Top");
								}
								break;
							case "bottom":
								{
									_ctrl.Properties.AddEnum("Orientation","RenbeVia.UI.Widgets.TabBox.OrientationEnum.Bottom");
								}
								break;
					}

				}

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:tab":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetTabControl());
                    if(xmlnode.Attributes["label"]!=null)_ctrl.Properties.Add("Label",xmlnode.Attributes["label"].Value);
			if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:combobox":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetComboBoxControl());
                    // AllowNull goes through bool.Parse, so it must read true or false.
                    if(xmlnode.Attributes["allownull"]!=null)_ctrl.Properties.Add("AllowNull",bool.Parse(xmlnode.Attributes["allownull"].Value));
			if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:browser":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetBrowserControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			// src is copied to Source exactly as written.
			if(xmlnode.Attributes["src"]!=null)_ctrl.Properties.Add("Source",xmlnode.Attributes["src"].Value);

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:statusbar":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetStatusBarControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:statusbarpanel":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetStatusBarPanelControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			if(xmlnode.Attributes["label"]!=null)_ctrl.Properties.Add("Label",xmlnode.Attributes["label"].Value);

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:toolbox":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetToolBoxControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:objectbaseviewer":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetObjectBaseViewerFancyControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:arrowscrollbox":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetArrowScrollBoxControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			// Here orient fills a property named Orientation, whereas in the box case the same
			// attribute fills Orient.
			if(xmlnode.Attributes["orient"]!=null)
				{
					string orient = xmlnode.Attributes["orient"].Value.ToLower();
					switch (orient){
							case "horizontal":
								{
									_ctrl.Properties.AddEnum("Orientation","RenbeVia.UI.Widgets.ArrowScrollBox.OrientationEnum.Horizontal");
								}
								break;
							case "vertical":
								{
									_ctrl.Properties.AddEnum("Orientation","RenbeVia.UI.Widgets.ArrowScrollBox.OrientationEnum.Vertical");
								}
								break;
					}

				}

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            case "xul:checkbox":
                {
                    XulCodeDomObject _ctrl = new XulCodeDomObject(Common.Parser.GetCheckBoxControl());
                    if(xmlnode.Attributes["flex"]!=null)_ctrl.Properties.Add("Flex",xmlnode.Attributes["flex"].Value);
			if(xmlnode.Attributes["visible"]!=null)_ctrl.Properties.Add("Visible",bool.Parse(xmlnode.Attributes["visible"].Value));
			// The checked state becomes the Value property.
			if(xmlnode.Attributes["checked"]!=null)_ctrl.Properties.Add("Value",bool.Parse(xmlnode.Attributes["checked"].Value));
			// Label is plain text, while the checked value above is parsed.
			if(xmlnode.Attributes["label"]!=null)_ctrl.Properties.Add("Label",xmlnode.Attributes["label"].Value);

			if(IsServerObject)_ctrl.AssingServerObject(xmlnode.Attributes["id"],codeclass);
			_ctrl.AddInParsedSubObject(ctd,codeclass);
			return _ctrl.ObjectName;
                }
            }
            // Null means the element is not a known widget; the caller then writes it out as a
            // literal through CreateLiteral.
            return null;
        }

        /// <summary>
        /// Appends a statement that adds this element's markup as a literal control. For an element
        /// written as &lt;Foo:Bar A="x&amp;y"/&gt;, the text built is &lt;foo:bar
        /// a="x&amp;amp;y"/&gt;. Unlike Generate, it attaches no server member and returns nothing.
        /// </summary>
        public void CreateLiteral(CodeMemberMethod ctd)
        {
            // Writes the element as a self-closing tag, so any child nodes and text of the element
            // are not carried into the literal. Attribute values are escaped as XML.
            string output="<" + Name;
            // No attribute is skipped, so runat and id, when present, appear in the literal in
            // document order.
            foreach (XmlAttribute attr in xmlnode.Attributes)
            {
                // Attribute names are lower-cased but values keep their case; for example, an
                // attribute written as Width="100" becomes width="100" in the literal.
                output+=" " + attr.Name.ToLower() + "=\"" + System.Security.SecurityElement.Escape(attr.Value) + "\"";
            }
            // The closing is added even with no attributes, so an element such as xul:spacer
            // becomes <xul:spacer/>.
            output+="/>";
            // The markup string goes to Common.Parser.GetLiteralControl, and the resulting
            // expression is added through this class's own AddInParsedSubObject, not the
            // XulCodeDomObject method used by Generate.
            AddInParsedSubObject(ctd,Common.Parser.GetLiteralControl(output));
        }

        /// <summary>
        /// Protected, so derived classes can emit the same kind of call. It appends one statement
        /// that calls AddParsedSubObject, with ce as the only argument, on a variable named _ctrl.
        /// The variable is referenced only by name, so the generated method must already have a
        /// _ctrl in scope where this statement lands.
        /// </summary>
        protected void AddInParsedSubObject(CodeMemberMethod ctd,CodeExpression ce)
        {
            // Statements.Add appends, so each literal comes after whatever ctd already holds.
            ctd.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("_ctrl"),"AddParsedSubObject",new CodeExpression[]{ce}));
        }
    }
}
