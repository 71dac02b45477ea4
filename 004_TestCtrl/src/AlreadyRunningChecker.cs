using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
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
			string[] lOurs = commandLine(lCurrent.Id);
			string lProgram = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
			foreach (Process lProcess in Process.GetProcesses())
			{
				if (lProcess.Id != lCurrent.Id && runsThisProgram(lProcess, lCurrent.ProcessName, lOurs, lProgram) && (owner(lProcess.Id) == lOwner) == pSameUser)
					return lProcess.Id;
			}
			return 0;
		}

		/// <summary>
		/// True for a process of this program: one of this one's name (pName), or, under Mono, where the
		/// other processes of a program carry the runtime's name, one whose command line starts with the
		/// same runtime as this one's (pOurs) and names the same program file (pProgram).
		/// </summary>
		private static bool runsThisProgram(Process pProcess, string pName, string[] pOurs, string pProgram)
		{
			try
			{
				if (pProcess.ProcessName == pName)
					return true;
				string[] lTheirs = commandLine(pProcess.Id);
				return lTheirs[0] == pOurs[0] && Array.Exists(lTheirs, a => Path.GetFileName(a) == pProgram);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>A process's command line, where the system tells it; otherwise none.</summary>
		private static string[] commandLine(int pProcessId)
		{
			try
			{
				return File.ReadAllText("/proc/" + pProcessId + "/cmdline").Split('\0');
			}
			catch (Exception)
			{
				return new string[0];
			}
		}

		[DllImport("user32.dll")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);
		private const int SW_RESTORE = 9;

		/// <summary>
		/// Brings the running instance's main window forward on Windows; where the windowing system
		/// offers no such call, as under Mono, it is only logged.
		/// </summary>
		public static void ActivateProcessMainWindow(long pProcessId)
		{
			CLogger.debug("Program already running as process " + pProcessId);
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return;
			IntPtr lWindow = Process.GetProcessById((int)pProcessId).MainWindowHandle;
			if (lWindow != IntPtr.Zero)
			{
				ShowWindowAsync(lWindow, SW_RESTORE);
				SetForegroundWindow(lWindow);
			}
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
