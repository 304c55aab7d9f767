using System;
using System.IO;
using System.Diagnostics;
namespace Sylelor.ContentSharing.Common
{
	/// <summary>
	/// Writes timestamped lines to per-user log files. Each log has its own lazily created
	/// listener, also added to Trace.Listeners, so Trace output reaches every open log.
	/// </summary>
	public class TraceLog
	{
		private static TextWriterTraceListener CommonListener;
		private static TextWriterTraceListener ClientListener;
		private static TextWriterTraceListener AppShellListener;
		private static TextWriterTraceListener AppCommonShellListener;
		private static TextWriterTraceListener PWSListener;
		public TraceLog()
		{}
		private static TextWriterTraceListener GetDebugListener()
		{
			if(CommonListener == null)
			{	
				// The file goes in the current working directory, named by user, e.g.
				// "alice_CommonLog.txt", so several users sharing one folder get separate files.
				String LogFile = Path.Combine(System.Environment.CurrentDirectory,System.Environment.UserName + "_CommonLog.txt");		
				// OpenOrCreate neither truncates nor appends, so writing starts at offset zero of
				// any existing file.
				FileStream debugStream = new FileStream(LogFile,System.IO.FileMode.OpenOrCreate); 
				CommonListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(CommonListener);
			}
			return CommonListener;
		}
		private static TextWriterTraceListener GetClientListener()
		{
			if(ClientListener == null)
			{	
				String LogFile = Path.Combine(System.Environment.CurrentDirectory, System.Environment.UserName + "_ClientLog.txt");		
				FileStream debugStream = new FileStream(LogFile,System.IO.FileMode.OpenOrCreate); 
				ClientListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(ClientListener);                
			}
			return ClientListener;
		}
		private static TextWriterTraceListener GetAppShellListener()
		{
			if(AppShellListener == null)
			{	
				String LogFile = Path.Combine(System.Environment.CurrentDirectory,System.Environment.UserName + "_AppShellLog.txt");
				
				FileStream debugStream = new FileStream(LogFile,System.IO.FileMode.OpenOrCreate); 
				AppShellListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(AppShellListener);
			}
			return AppShellListener;
		}
		private static TextWriterTraceListener GetAppShellCommonListener()
		{
			if(AppCommonShellListener == null)
			{	
				String LogFile = Path.Combine(System.Environment.CurrentDirectory,System.Environment.UserName + "_AppShellCommonLog.txt");		
				FileStream debugStream = new FileStream(LogFile,System.IO.FileMode.OpenOrCreate); 
				AppCommonShellListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(AppCommonShellListener);
			}
			return AppCommonShellListener;
		}
		/// <summary>
		/// The only public getter, so callers outside this class can reach the PWS listener
		/// directly.
		/// </summary>
		public static TextWriterTraceListener GetPWSListener()
		{
			if (PWSListener == null)
			{
				String LogFile = Path.Combine(System.Environment.CurrentDirectory, System.Environment.UserName + "_PWSLog.txt");
				FileStream debugStream = new FileStream(LogFile, System.IO.FileMode.OpenOrCreate);
				PWSListener = new TextWriterTraceListener(debugStream);
				Trace.Listeners.Add(PWSListener);
			}
			return PWSListener;
		}
		/// <summary>
		/// Has no body, so messages passed here are dropped.
		/// </summary>
		public static void WriteToTrace(string message)
		{

		}
		public static void WriteToExceptionLog(string message)
		{
			// Locks on the listener instance, so concurrent writers to the same log never
			// interleave a line and its flush.
			lock (GetClientListener())
			{
				// Each entry is the message, a tab, then the local time in the current culture's
				// format.
				GetClientListener().WriteLine(message + "\t" + DateTime.Now.ToString());

				// Flushing after every line keeps the file current if the process ends without
				// CloseListeners.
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
		/// Removes each created listener from Trace.Listeners before closing it, so Trace never
		/// writes to a closed stream. The static fields keep their references.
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
			if (AppCommonShellListener != null)
			{
				Trace.Listeners.Remove(AppCommonShellListener);
				AppCommonShellListener.Close();
			}
		}

	}
	
}
