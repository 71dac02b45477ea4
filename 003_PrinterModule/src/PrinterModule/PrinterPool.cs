using torraLia;
using printEngine;

namespace PrinterModule
{
	/// <summary>
	/// Receives the errors of a print job, on the print thread.
	/// </summary>
	public delegate void ExceptionCallback(System.Exception e);

	/// <summary>
	/// One printer: the badges waiting for it and the engine that prints them.
	/// </summary>
	public class PrinterPool
	{
		public BadgePool pool;
		public PrintEngine engine;
	}
}
