/*
 * Builds CodeDOM expressions that construct UI widgets by their fully qualified type names, so
 * generated code can create each control. Every factory method bumps one shared static counter
 * before returning a fresh CodeObjectCreateExpression, and BaseNumber reads that counter back. The
 * count therefore reflects every factory call made in the process so far, across all control
 * kinds, and nothing shown here resets it. Only GetLiteralControl passes a constructor argument;
 * every other method emits a parameterless constructor call.
 */
using System.CodeDom;

namespace RenbeVia.XULCompiler.CompilerClass.Common
{
	public class Parser
	{

		#region Properties

		/// <summary>
		/// Read-only view of the running count of factory calls; for example, after GetBoxControl
		/// and then GetLabelControl on a fresh process it returns 2.
		/// </summary>
		public static int BaseNumber
		{
			get { return Parser.baseNumber; }
		}
		#endregion

		#region Widgets
		/// <summary>
		/// Wraps the literal text as the single constructor argument; a null literal is emitted as
		/// a null constant rather than rejected.
		/// </summary>
		public static CodeObjectCreateExpression GetLiteralControl(string literal)
		{
			baseNumber++;

			// The type is given as a plain string, so CodeDOM does not check that the widget type
			// exists; a misspelled name only surfaces when the generated code is compiled.
			return new CodeObjectCreateExpression(
				"RenbeVia.UI.Widgets.LiteralControl",
				 new CodeExpression[] { new CodePrimitiveExpression(literal) });

		}

		/// <summary>
		/// From here on, each factory returns a new expression object per call, so callers can
		/// attach it to separate statements without sharing instances.
		/// </summary>
		public static CodeObjectCreateExpression GetLabelControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Label");
		}

		public static CodeObjectCreateExpression GetBoxControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Box");
		}

		public static CodeObjectCreateExpression GetTextBoxControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.TextBox");
		}

		public static CodeObjectCreateExpression GetButtonControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Button");
		}

		public static CodeObjectCreateExpression GetSplitterControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Splitter");
		}

		public static CodeObjectCreateExpression GetMenuBarControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.MenuBar");
		}

		public static CodeObjectCreateExpression GetMenuControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Menu");
		}

		public static CodeObjectCreateExpression GetMenuItemControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.MenuItem");
		}


		public static CodeObjectCreateExpression GetMenuSeparatorControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.MenuSeparator");
		}

		public static CodeObjectCreateExpression GetContainerControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Container");
		}


		public static CodeObjectCreateExpression GetTreeControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Tree");
		}

		public static CodeObjectCreateExpression GetGridControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Grid");
		}

		public static CodeObjectCreateExpression GetRowsControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Rows");
		}

		public static CodeObjectCreateExpression GetRowControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Row");
		}


		public static CodeObjectCreateExpression GetTabBoxControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.TabBox");
		}

		public static CodeObjectCreateExpression GetTabControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Tab");
		}

		public static CodeObjectCreateExpression GetComboBoxControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.ComboBox");
		}

		public static CodeObjectCreateExpression GetBrowserControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.Browser");
		}

		public static CodeObjectCreateExpression GetStatusBarControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.StatusBar");
		}
		public static CodeObjectCreateExpression GetStatusBarPanelControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.StatusBarPanel");
		}

		public static CodeObjectCreateExpression GetToolBoxControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.ToolBox");
		}

		#endregion

		#region FancyControls
		/// <summary>
		/// Unlike the other controls, this type lives in the FancyControls namespace rather than
		/// Widgets.
		/// </summary>
		public static CodeObjectCreateExpression GetObjectBaseViewerFancyControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.FancyControls.ObjectBaseViewer");
		}
		#endregion

		#region CoreControls

		/// <summary>
		/// Despite its region, this control is constructed from the Widgets namespace.
		/// </summary>
		public static CodeObjectCreateExpression GetArrowScrollBoxControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.ArrowScrollBox");
		}

		#endregion

		public static CodeObjectCreateExpression GetCheckBoxControl()
		{
			baseNumber++;

			return new CodeObjectCreateExpression("RenbeVia.UI.Widgets.CheckBox");
		}


		#region Variables
		/// <summary>
		/// Starts at 0 and rises by exactly one per factory call, before the expression is built.
		/// </summary>
		static int baseNumber = 0;
		#endregion

	}
}
