using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class Captured
{
	/// <summary>
	/// What the action writes to standard output, or to standard error when error is true.
	/// </summary>
	public static string Log(Action action, bool error = false)
	{
		var writer = new StringWriter();
		var old = error ? Console.Error : Console.Out;
		if (error) Console.SetError(writer); else Console.SetOut(writer);
		try
		{
			action();
		}
		finally
		{
			if (error) Console.SetError(old); else Console.SetOut(old);
		}
		return writer.ToString();
	}
}
