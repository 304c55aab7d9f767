/*
 * Each log file sits in the directory current at its first use, is named from the current user
 * name plus a suffix such as _ClientLog.txt, and is opened for append. Each public write method
 * fetches its listener, locks on it, and writes the message followed by a tab and the local time.
 * It then flushes at once. CloseListeners removes and closes whatever listeners exist.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Sylelor.ContentSharing.Common
{
	/// <summary>
	/// Writes timestamped lines to per-user log files. Each log has its own lazily created
	/// listener, also added to Trace.Listeners, so Trace output reaches every open log. The
	/// getters are synchronized, so two threads logging first at once share one listener.
	/// </summary>
	public class TraceLog
	{
		/// <summary>
		/// One listener per log file, null until its getter first runs. They are static, so all
		/// callers in the process share them.
		/// </summary>
		private static TextWriterTraceListener CommonListener;
		private static TextWriterTraceListener ClientListener;
		private static TextWriterTraceListener AppShellListener;
		private static TextWriterTraceListener AppShellCommonListener;
		private static TextWriterTraceListener PWSListener;
		public TraceLog()
		{}
		[MethodImpl(MethodImplOptions.Synchronized)]
		private static TextWriterTraceListener GetCommonListener()
		{
			if(CommonListener == null)
			{	
				// For a user name U the file is U_CommonLog.txt under CurrentDirectory as it
				// stands at this first call; changing the directory later doesn't move an open
				// log.
				String LogFile = Path.Combine(System.Environment.CurrentDirectory,System.Environment.UserName + "_CommonLog.txt");		
				// Append keeps the log of an earlier run and writes after it.
				FileStream debugStream = new FileStream(LogFile,System.IO.FileMode.Append); 
				CommonListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(CommonListener);
			}
			return CommonListener;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		private static TextWriterTraceListener GetClientListener()
		{
			if(ClientListener == null)
			{	
				String LogFile = Path.Combine(System.Environment.CurrentDirectory, System.Environment.UserName + "_ClientLog.txt");		
				FileStream debugStream = new FileStream(LogFile,System.IO.FileMode.Append); 
				ClientListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(ClientListener);                
			}
			return ClientListener;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		private static TextWriterTraceListener GetAppShellListener()
		{
			if(AppShellListener == null)
			{	
				String LogFile = Path.Combine(System.Environment.CurrentDirectory,System.Environment.UserName + "_AppShellLog.txt");
				
				FileStream debugStream = new FileStream(LogFile,System.IO.FileMode.Append); 
				AppShellListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(AppShellListener);
			}
			return AppShellListener;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		private static TextWriterTraceListener GetAppShellCommonListener()
		{
			if(AppShellCommonListener == null)
			{	
				String LogFile = Path.Combine(System.Environment.CurrentDirectory,System.Environment.UserName + "_AppShellCommonLog.txt");		
				FileStream debugStream = new FileStream(LogFile,System.IO.FileMode.Append); 
				AppShellCommonListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(AppShellCommonListener);
			}
			return AppShellCommonListener;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static TextWriterTraceListener GetPWSListener()
		{
			if (PWSListener == null)
			{
				String LogFile = Path.Combine(System.Environment.CurrentDirectory, System.Environment.UserName + "_PWSLog.txt");
				FileStream debugStream = new FileStream(LogFile, System.IO.FileMode.Append);
				PWSListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(PWSListener);
			}
			return PWSListener;
		}
		public static void WriteToTrace(string message)
		{

		}
		public static void WriteToExceptionLog(string message)
		{
			// Locking on the listener keeps a line and its flush from interleaving with another
			// thread's write to the same file. The getter returns the same instance on each call
			// once it is created.
			lock (GetClientListener())
			{
				// Messages go to the _ClientLog.txt file. The timestamp comes after a tab and uses
				// DateTime.Now in the current culture's default format.
				GetClientListener().WriteLine(message + "\t" + DateTime.Now.ToString());

				// Flushing after each line puts it in the file at once, so it is kept even if the
				// process ends without closing the listeners.
				GetClientListener().Flush();
			}
		}


		public static void WriteForAppShell(string message)
		{
            lock (GetAppShellListener())
            {
                GetAppShellListener().WriteLine(message + "\t" + System.DateTime.Now.ToString());

                GetAppShellListener().Flush();
            }
        }
        public static void WriteForAppShellCommon(string message)
        {
            lock (GetAppShellCommonListener())
            {
                GetAppShellCommonListener().WriteLine(message + "\t" + System.DateTime.Now.ToString());
                GetAppShellCommonListener().Flush();
            }
        }
        public static void WriteForPWS(string message)
        {
            lock (GetPWSListener())
            {
                GetPWSListener().WriteLine(message + "\t" + System.DateTime.Now.ToString());
                GetPWSListener().Flush();
            }
        }

		/// <summary>
		/// Each listener is taken out of Trace.Listeners before it is closed, so Trace output
		/// elsewhere stops reaching it, and closing also closes its file stream. Listeners never
		/// created are skipped.
		/// </summary>
		public static void CloseListeners()
		{
			if(CommonListener != null)
			{
				Trace.Listeners.Remove(CommonListener);
				CommonListener.Close();
			}
			if(ClientListener != null)
			{
				Trace.Listeners.Remove(ClientListener);
				ClientListener.Close();
			}			
			if(AppShellListener != null)
			{
				Trace.Listeners.Remove(AppShellListener);
				AppShellListener.Close();
			}
			if (PWSListener != null)
			{
				Trace.Listeners.Remove(PWSListener);
				PWSListener.Close();
			}
			if (AppShellCommonListener != null)
			{
				Trace.Listeners.Remove(AppShellCommonListener);
				AppShellCommonListener.Close();
			}
		}

	}
	
}
