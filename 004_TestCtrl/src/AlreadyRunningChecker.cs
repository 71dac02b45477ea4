using System;
using System.Diagnostics;
using System.IO;
using evmeRo;

namespace TestCtrl
{
	/// <summary>
	/// Finds another running instance of this program.
	/// </summary>
	public class AlreadyRunningChecker
	{
		/// <summary>
		/// The id of another process of this program run by the same user (pSameUser true) or by
		/// another user (false); 0 when there is none.
		/// </summary>
		public static long GetSameNameProcess(bool pSameUser)
		{
			Process lCurrent = Process.GetCurrentProcess();
			string lOwner = owner(lCurrent.Id);
			foreach (Process lProcess in Process.GetProcessesByName(lCurrent.ProcessName))
			{
				if (lProcess.Id != lCurrent.Id && (owner(lProcess.Id) == lOwner) == pSameUser)
					return lProcess.Id;
			}
			return 0;
		}

		/// <summary>
		/// Brings the running instance forward where the windowing system lets a program do that;
		/// otherwise it is only logged.
		/// </summary>
		public static void ActivateProcessMainWindow(long pProcessId)
		{
			CLogger.debug("Program already running as process " + pProcessId);
		}

		/// <summary>The user id a process runs under, where the system tells it.</summary>
		private static string owner(int pProcessId)
		{
			try
			{
				foreach (string lLine in File.ReadAllLines("/proc/" + pProcessId + "/status"))
					if (lLine.StartsWith("Uid:"))
						return lLine.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
			}
			catch (Exception)
			{
			}
			return Environment.UserName;
		}
	}
}
