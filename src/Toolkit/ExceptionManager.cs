using System;
using System.Diagnostics;

namespace Torrimex.Toolkit.ExceptionManagement
{
	/// <summary>
	/// Reports exceptions that are handled but must not pass unseen.
	/// </summary>
	public static class ExceptionManager
	{
		/// <summary>
		/// Writes ex, inner exceptions included, to the trace log as an error.
		/// </summary>
		public static void Publish(Exception ex)
		{
			Trace.TraceError(ex.ToString());
		}
	}
}
