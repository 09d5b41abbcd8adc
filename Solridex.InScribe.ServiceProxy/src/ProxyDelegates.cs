namespace Solridex.InScribe.ServiceProxy
{
	/// <summary>
	/// This class contains all the delegate used for a proxy.
	/// </summary>
	public static class ProxyDelegates
	{
		/// <summary>
		/// This delegate is for the progress of the proxy calls.
		/// </summary>
		/// <param name="progress">The amount read.</param>
		/// <param name="total">The total of the content.</param>
		public delegate void ProgressReportDelegate( int progress, int total );
	}
}
