/*
 * Tests drive the compiler end to end. Each case writes a XUL form to a fresh temp folder and runs
 * Startup.Main on its path, as a user would. It then checks the C# text written beside the form
 * using substring and regex matches. Console output is read by swapping Console.Out for a
 * StringWriter. One case builds a XulCodeDomObject directly to check how a server field keeps its
 * creation expression.
 */
using System;
using System.CodeDom;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using RenbeVia.XULCompiler.CompilerClass;
using RenbeVia.XULCompiler.CompilerClass.Nodes;
using Xunit;

namespace XulCompiler.Tests {
	// Main writes to Console, so the tests that read it run one at a time.
	[Collection("Console")]
	public class CompilerTests {

		/// <summary>
		/// Default compilerinfo, whose namespace, inherits and uri values the header asserts expect
		/// as Demo.App, Main_XULUI and "main.xul".
		/// </summary>
		const string Info = "<xul:compilerinfo namespace=\"Demo.App\" inherits=\"Main\" uri=\"main.xul\"/>";

		// Writes a form to a temp folder, runs the program on it as a user does and returns the file it writes.
		static string Compile(string body, string info = Info) {
			// Each call gets its own folder, so a case can never read output left by an earlier
			// compile.
			string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "form.xul");
			File.WriteAllText(path, "<xul:form xmlns:xul=\"urn:http://www.xulsharp.com/schemas\">" + info + body + "</xul:form>");
			Startup.Main(new[] { path });
			// The output name is the input path with ".xul.cs" appended, e.g. form.xul becomes
			// form.xul.xul.cs.
			return File.ReadAllText(path + ".xul.cs");
		}

		static string Ui(string children) {
			return "<xul:ui title=\"Hello\">" + children + "</xul:ui>";
		}

		static string Capture(Action run) {
			TextWriter old = Console.Out;
			StringWriter sw = new StringWriter();
			Console.SetOut(sw);
			// Restoring in finally means a throwing action still leaves Console.Out as it was for
			// the next test.
			try { run(); } finally { Console.SetOut(old); }
			return sw.ToString();
		}

		[Fact]
		public void NoArgumentPrintsUsageAndWritesNoFile() {
			string dir = Directory.CreateTempSubdirectory().FullName;
			string cwd = Environment.CurrentDirectory;
			// The working directory is an empty folder, so the empty-folder check also catches a
			// file written to a relative path.
			Environment.CurrentDirectory = dir;
			try {
				Assert.Contains("Usage: XulCompiler <file>", Capture(() => Startup.Main(new string[0])));
				Assert.Empty(Directory.GetFiles(dir));
			} finally { Environment.CurrentDirectory = cwd; }
		}

		[Fact]
		public void ClassHeaderAndFrameworkInitialize() {
			string cs = Compile(Ui("<xul:label value=\"a\"/>"));
			Assert.Contains("namespace Demo.App {", cs);
			Assert.Contains("public class Main_XULUI : RenbeVia.UI.Form {", cs);
			Assert.Matches("public override string XulUriFilePath \\{\\s*get \\{\\s*return \"main.xul\";", cs);
			// Title, taken from the ui element's title, is set after base.FrameworkInitialize and
			// before the control tree is built.
			Assert.Matches("public override void FrameworkInitialize\\(\\) \\{\\s*base.FrameworkInitialize\\(\\);\\s*Title = \"Hello\";\\s*"
				+ "this.____XulBuildControlTree\\(\\(\\(RenbeVia.UI.IParserAccessor\\)\\(this\\)\\)\\);", cs);

			// Without baseclass the class derives from RenbeVia.UI.Form; baseclass replaces that,
			// and the form needs no namespace.
			cs = Compile(Ui(""), "<xul:compilerinfo inherits=\"Main\" baseclass=\"My.Base\"/>");
			Assert.Contains("public class Main_XULUI : My.Base {", cs);
		}

		[Fact]
		public void WidgetAttributesBecomeTypedProperties() {
			string cs = Compile(Ui(
				"<xul:label value=\"Hi\" valign=\"center\"/>" +
				"<xul:textbox type=\"password\" maxlength=\"10\" readonly=\"true\"/>" +
				"<xul:hbox/><xul:vbox/>" +
				"<xul:tabbox orientation=\"bottom\"/><xul:checkbox checked=\"true\"/>"));
			// The \1 backreference ties the variable, the AddParsedSubObject call and the ID
			// string to one generated name, such as xo3.
			Assert.Matches("RenbeVia.UI.Widgets.Label (xo\\d+) = new RenbeVia.UI.Widgets.Label\\(\\);\\s*_ctrl.AddParsedSubObject\\(\\1\\);\\s*\\1.ID = \"\\1\";\\s*"
				+ "\\1.Text = \"Hi\";\\s*\\1.VerticalAlign = RenbeVia.UI.Widgets.Label.VerticalAlignType.Center;", cs);
			Assert.Matches("xo\\d+.Type = RenbeVia.UI.Widgets.TextBox.ControlType.Password;\\s*xo\\d+.Maxlength = 10;\\s*xo\\d+.Readonly = true;", cs);
			// hbox and vbox both become Box and differ only in Orient.
			Assert.Contains(".Orient = RenbeVia.UI.Widgets.Box.Orientation.Horizontal;", cs);
			Assert.Contains(".Orient = RenbeVia.UI.Widgets.Box.Orientation.Vertical;", cs);
			Assert.Matches("xo\\d+.Orientation = RenbeVia.UI.Widgets.TabBox.OrientationEnum.Bottom;", cs);
			// A checkbox's checked attribute is emitted as its Value property.
			Assert.Matches("xo\\d+.Value = true;", cs);
		}

		[Fact]
		public void ServerObjectIsFieldWithOwnBuildMethod() {
			string cs = Compile(Ui("<xul:vbox runat=\"server\" id=\"panel\"><xul:label value=\"in\"/></xul:vbox>"));
			Assert.Contains("protected RenbeVia.UI.Widgets.Box panel;", cs);
			Assert.Contains("this.panel = new RenbeVia.UI.Widgets.Box();", cs);
			// A runat="server" element with an id becomes a protected field named by that id. It
			// also gets its own build method, named ____XulBuildControlTree plus the id.
			Assert.Contains("this.____XulBuildControlTreepanel(((RenbeVia.UI.IParserAccessor)(panel)));", cs);
			Assert.Matches("private void ____XulBuildControlTreepanel\\(RenbeVia.UI.IParserAccessor _ctrl\\) \\{\\s*// xo\\d+\\s*RenbeVia.UI.Widgets.Label", cs);

			// A field keeps the creation expression it was given, arguments included.
			CodeObjectCreateExpression create = new CodeObjectCreateExpression("Demo.Widget", new CodePrimitiveExpression(5));
			XulCodeDomObject o = new XulCodeDomObject(create);
			CodeMemberMethod method = new CodeMemberMethod();
			o.AssingServerObject("w", new CodeTypeDeclaration());
			o.AddInParsedSubObject(method, new CodeTypeDeclaration());
			// Right == create compares references, so the very expression passed in, argument 5
			// and all, must be the one assigned.
			Assert.Contains(method.Statements.OfType<CodeAssignStatement>(), a => a.Right == create);
		}

		[Fact]
		public void SharedOnclickGivesOneHandlerPair() {
			string cs = Compile(Ui("<xul:button label=\"A\" onclick=\"OnOk\"/><xul:button label=\"B\" onclick=\"OnOk\"/>"));
			// Two buttons sharing onclick give two subscriptions but only one virtual method and
			// one private forwarder.
			Assert.Equal(2, Regex.Matches(cs, "xo\\d+\\.Click \\+= new System.EventHandler\\(this.OnOk_Handler\\);").Count);
			Assert.Single(Regex.Matches(cs, "protected virtual void OnOk\\(object sender, System.EventArgs e\\)"));
			Assert.Single(Regex.Matches(cs, "private void OnOk_Handler\\(object sender, System.EventArgs e\\) \\{\\s*this.OnOk\\(sender, e\\);"));
		}

		[Fact]
		public void ContainerForTakesPropertyAndInheritsSetsContent() {
			string cs = Compile(Ui("<xul:container for=\"Content\" inherits=\"Demo.App.Page\"/>"));
			// for="Content" assigns an existing property instead of creating a control, and
			// inherits becomes the ContainedControl's type.
			Match m = Regex.Match(cs, "RenbeVia.UI.Widgets.Container (xo\\d+);\\s*\\1 = this.Content;\\s*\\1.ContainedControl = new Demo.App.Page\\(\\);");
			Assert.True(m.Success, cs);
			// A control taken from a property is not added to the parent again.
			Assert.DoesNotContain("_ctrl.AddParsedSubObject(" + m.Groups[1].Value + ")", cs);
		}

		[Fact]
		public void UnknownElementBecomesLiteral() {
			string cs = Compile(Ui("<xul:label value=\"a\"/><xul:description value=\"Hi\" Width=\"100\">hello <xul:label value=\"x\"/></xul:description><!-- c --><xul:label value=\"b\"/>"));
			// An unknown element becomes one self-closed literal with lowercased attributes (Width
			// becomes width), dropping its text and children, while the comment leaves no trace.
			int literal = cs.IndexOf("_ctrl.AddParsedSubObject(new RenbeVia.UI.Widgets.LiteralControl(\"<xul:description value=\\\"Hi\\\" width=\\\"100\\\"/>\"));");
			Assert.True(cs.IndexOf("Text = \"a\";") < literal && literal < cs.IndexOf("Text = \"b\";"), cs);
			Assert.DoesNotContain("()))", cs);
			// A single build method shows the label nested in the unknown element got no method of
			// its own.
			Assert.Single(Regex.Matches(cs, "private void ____XulBuildControlTree\\("));
		}

		[Fact]
		public void RefusalsAndErrors() {
			// An empty compilerinfo leaves the output file empty.
			Assert.Equal("", Compile(Ui("<xul:label/>"), ""));
			Assert.Contains("Error: inherits mancante", Compile(Ui(""), "<xul:compilerinfo namespace=\"N\"/>"));

			string missing = Path.Combine(Directory.CreateTempSubdirectory().FullName, "none.xul");
			// A missing input makes Main throw, yet "Error: " is printed first.
			string output = Capture(() => Assert.ThrowsAny<Exception>(() => Startup.Main(new[] { missing })));
			Assert.Contains("Error: ", output);
		}
	}
}
