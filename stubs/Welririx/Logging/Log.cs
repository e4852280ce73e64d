// Stand-in for the application framework: Welririx.Logging, the server log (the process's error output).
using System;

namespace Welririx.Logging
{
	/// <summary>
	/// Writes what the server could not handle.
	/// </summary>
	public static class Log
	{
		/// <summary>Writes the exception with its stack.</summary>
		public static void Write(Exception p_exc)
		{
			Console.Error.WriteLine(DateTime.Now.ToString("s") + " " + p_exc);
		}
	}
}
