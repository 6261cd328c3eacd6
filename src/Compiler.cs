/*
 * Compiles a XUL-style XML form into C# source text using CodeDom. GenerateCode loads the input,
 * reads the compilerinfo element and builds a namespace holding one partial UI class.
 * GenerateClassCode then adds private build methods, one for the ui node and one for each widget
 * that has children. GenerateFrameworkInitialize adds the override that calls the root build
 * method. Finally the namespace is rendered with the C# generator. Run writes that text next to
 * the input file.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Xml;
using System.IO;
using System.Text;
using RenbeVia.XULCompiler.CompilerClass.Nodes;

namespace RenbeVia.XULCompiler.CompilerClass {
	public class Compiler {

		internal Compiler() {}

		/// <summary>
		/// Only args[0] is used, and the output path appends ".xul.cs" to the whole input name, so
		/// page.xul becomes page.xul.xul.cs. Whatever GenerateCode returns is written to that file,
		/// including the empty string when compilerinfo is missing and the inherits error text.
		/// </summary>
		public void Run(string[] args) {
			if (args.Length == 0)
				Console.WriteLine("Usage: XulCompiler <file>");
			else {
				StreamWriter sw = File.CreateText(args[0] + ".xul.cs");
				sw.Write(this.GenerateCode(args[0]));
				sw.Close();
			}
		}

		#region Variables
		/// <summary>
		/// GenerateCode assigns this field for the current document before calling
		/// GenerateFrameworkInitialize, which relies on it in its XPath query.
		/// </summary>
		private System.Xml.XmlNamespaceManager	nsmgr;
		#endregion

		public string GenerateCode(string inputFileName) {

			// variabili di sopporto
			Microsoft.CSharp.CSharpCodeProvider		cscp	= new Microsoft.CSharp.CSharpCodeProvider();
			ICodeGenerator							icg		= cscp.CreateGenerator();

			// Create a TextReader to read the file.
			StreamReader sr = File.OpenText(inputFileName);

			// Create an XmlDocument based on the reading from the file
			System.Xml.XmlDocument xd = new XmlDocument();
			// With the resolver cleared, Load does not fetch external DTDs or entities that the
			// input references.
			xd.XmlResolver = null;
			xd.Load(sr);

			nsmgr			= new XmlNamespaceManager(xd.NameTable);
			// Every XPath query below uses this prefix, so the input's form elements must be in
			// this namespace URI or no node is matched.
			nsmgr.AddNamespace("xul", "urn:http://www.xulsharp.com/schemas");

			// get compiler information
			System.Xml.XmlNode compilerinfo	= xd.SelectSingleNode("//xul:form/xul:compilerinfo", nsmgr);
			// if the node is missing, the source is ignored
			if (compilerinfo == null)
				return string.Empty;

			// get namespace name
			CodeNamespace nw = new CodeNamespace();
			nw.Comments.Add(new CodeCommentStatement("Auto generated code. Do not modify"));
			nw.Comments.Add(new CodeCommentStatement("RenbeVia XUL Compiler v0.0.1"));
			nw.Imports.Add(new System.CodeDom.CodeNamespaceImport("RenbeVia.Common"));
			nw.Imports.Add(new System.CodeDom.CodeNamespaceImport("RenbeVia.UI"));
			if (compilerinfo.Attributes["namespace"] != null)
				nw.Name = compilerinfo.Attributes["namespace"].Value;

			if (compilerinfo.Attributes["inherits"] == null)
				return "Error: inherits mancante";
			// The class name is the inherits value plus a fixed suffix; for example,
			// inherits="Main" yields Main_XULUI.
			System.CodeDom.CodeTypeDeclaration codeclass = new CodeTypeDeclaration(compilerinfo.Attributes["inherits"].Value + "_XULUI");
			if (compilerinfo.Attributes["baseclass"] != null)
				codeclass.BaseTypes.Add(compilerinfo.Attributes["baseclass"].Value);
			else
				codeclass.BaseTypes.Add("RenbeVia.UI.Form");

			if (compilerinfo.Attributes["uri"] != null) {
				CodeMemberProperty cmpUri = new CodeMemberProperty();
				cmpUri.Name = "XulUriFilePath";
				cmpUri.Attributes = MemberAttributes.Override | MemberAttributes.Public;
				cmpUri.Type = new CodeTypeReference(typeof(string));
				cmpUri.GetStatements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(compilerinfo.Attributes["uri"].Value)));
				codeclass.Members.Add(cmpUri);
			}

			nw.Types.Add(codeclass);
			codeclass.IsClass = true;

			// build the tree
			this.GenerateClassCode("____XulBuildControlTree", codeclass, xd.SelectSingleNode("/xul:form/xul:ui", nsmgr));

			// apply FrameworkInitialize() when populated
			this.GenerateFrameworkInitialize(codeclass, xd);			

			StringBuilder			sb	= new StringBuilder();
			StringWriter			tw  = new StringWriter(sb);
			icg.GenerateCodeFromNamespace(nw, tw, null);
			return sb.ToString();
		}


		/// <summary>
		/// The body first calls base.FrameworkInitialize, then assigns Title if the ui node has a
		/// title attribute, and last calls the root build method with this cast to IParserAccessor.
		/// The control tree is therefore built after base initialization.
		/// </summary>
		private void GenerateFrameworkInitialize(System.CodeDom.CodeTypeDeclaration codeclass, System.Xml.XmlDocument xd) {

			// update code class
			CodeMemberMethod cmm			= new CodeMemberMethod();
			cmm.Name						= "FrameworkInitialize";
			cmm.Attributes					= MemberAttributes.Override | MemberAttributes.Public;
			cmm.ReturnType					= null;
			codeclass.Members.Add(cmm);

			cmm.Statements.Add(
				new CodeMethodInvokeExpression(
					new CodeBaseReferenceExpression(), "FrameworkInitialize" 
				)
			);

			System.Xml.XmlNode uiNode = xd.SelectSingleNode("/xul:form/xul:ui", nsmgr);
			if (uiNode.Attributes["title"] != null)
				cmm.Statements.Add(new CodeAssignStatement(
					new CodeVariableReferenceExpression("Title"),
					new CodePrimitiveExpression(uiNode.Attributes["title"].Value))
				);

			cmm.Statements.Add(new CodeMethodInvokeExpression(
				new CodeThisReferenceExpression(), "____XulBuildControlTree",
					new CodeCastExpression("RenbeVia.UI.IParserAccessor", new CodeThisReferenceExpression())));
		}

		/// <summary>
		/// Emits one private method named MemberName that takes the parent as _ctrl and fills it
		/// from uiNode's children; a null node adds nothing. The first call uses the root name that
		/// FrameworkInitialize invokes.
		/// </summary>
		private void GenerateClassCode(string MemberName, System.CodeDom.CodeTypeDeclaration codeclass, System.Xml.XmlNode uiNode) {

			if (uiNode == null)
				return;

			// add the generation of the form
			CodeMemberMethod contreeMethod	= new CodeMemberMethod();
			contreeMethod.Name				= MemberName;
			contreeMethod.Attributes		= MemberAttributes.Private;
			contreeMethod.Parameters.Add(new CodeParameterDeclarationExpression("RenbeVia.UI.IParserAccessor", "_ctrl"));
			contreeMethod.ReturnType		= null;
			codeclass.Members.Add(contreeMethod);

			foreach (System.Xml.XmlNode nl in uiNode.ChildNodes) {
				
				XNodeParser						xp	= new XNodeParser(nl);
				string							s	= xp.Generate(contreeMethod, codeclass);

				// An element that is not a known widget is written out as a literal.
				if (s == null && nl.NodeType == XmlNodeType.Element)
					xp.CreateLiteral(contreeMethod);

				// Widgets with children get their own build method named after the parser result,
				// which is the variable name of the created control.
				if (s != null && nl.ChildNodes.Count != 0) {

					// For parser result btn1, this emits
					// this.____XulBuildControlTreebtn1((IParserAccessor)btn1), and the recursive
					// call below generates that method from the node's children.
					contreeMethod.Statements.Add(new CodeMethodInvokeExpression(
						new CodeThisReferenceExpression(), "____XulBuildControlTree" + s,
						new CodeCastExpression("RenbeVia.UI.IParserAccessor", new CodeVariableReferenceExpression(s))));

					// recursivity
					this.GenerateClassCode("____XulBuildControlTree" + s, codeclass, nl);
				}
			}
		}
	}
}
