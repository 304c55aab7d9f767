/*
 * Holds one shared static instance; the private constructor keeps other code from creating more.
 */
using System.Diagnostics;
namespace Sylelor.ContentSharing.Common
{
	public class SylelorEventLogZWS
	{

		private SylelorEventLogZWS()
		{
		}

		public static SylelorEventLogZWS sylelorEventLog = new SylelorEventLogZWS();

		TextWriterTraceListener ZWSListener = new TextWriterTraceListener();

		public static void WriteEntry(string message)
		{
		}
	}
}
