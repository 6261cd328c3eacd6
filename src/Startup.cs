using System;
using RenbeVia.XULCompiler.CompilerClass;

namespace RenbeVia.XULCompiler.CompilerClass {
	/// <summary>
	/// Startup class
	/// </summary>
	public class Startup {
		/// <summary>
		/// Application starts here
		/// </summary>
		/// <param name="args">Command line parameters</param>
		public static void Main(string[] args) {
			Console.WriteLine("XULCompiler");
			try
			{
				Compiler comp = new Compiler();
				comp.Run(args);
			}
			catch  (Exception ex)
			{
				Console.WriteLine("Error: {0}", ex.Message);
				// The message is printed and the exception rethrown, so the process still ends
				// with the failure.
				throw;
			}
		}
	}
}
