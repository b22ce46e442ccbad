using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Timer
{
	/// <summary>
	/// Single instance of the program. Named system mutexes do not reach across processes under
	/// Mono, so the mutex is a lock file in the app folder holding the process id of the running
	/// copy. A second launch leaves its request (show the window, files to load) in a request file
	/// beside it; the running copy takes the request and deletes the file, which is its answer.
	/// </summary>
	public class ClassMutex
	{
		// The running copy looks for requests on its refresh timer, so the wait covers two periods.
		private static int MUTEX_RESPONSE_TIMEOUT = 2 * ClassOptions.TIMER_REFRESH_DEF;

		private Encoding		m_tEncoding;
		private List<string>	m_slFiles;
		private string			m_sLockFile;
		private string			m_sRequestFile;
		private bool			m_bEnabled;
		private bool			m_bOwner;
		private bool			m_bShowWindow;
		private bool			m_bRequestSent;

		// ----------------------------------------------------------------------

		public ClassMutex(bool bCreateOrFree, string sEncoding)
		{
			m_bEnabled		= bCreateOrFree;
			m_tEncoding		= Encoding.GetEncoding(sEncoding);
			m_slFiles		= new List<string>();
		}
		// ----------------------------------------------------------------------

		public void EnableMutex(bool bEnable)
		{
			m_bEnabled = bEnable;
		}
		// ----------------------------------------------------------------------
		// True when this launch is the only running copy.

		public bool CreateMutex(string sExePath, string sAppDir)
		{
			string sBase	= sAppDir + Path.GetFileNameWithoutExtension(sExePath);
			m_sLockFile		= sBase + ".lock";
			m_sRequestFile	= sBase + ".request";

			if (!m_bEnabled) {
				return true;
			}
			// CreateNew fails when the file exists. A lock file whose process is gone was left by a
			// copy that ended without freeing it, so it is removed and the creation tried again.
			for (int i = 0; i < 2; i++) {
				try {
					using (FileStream tStream = new FileStream(m_sLockFile, FileMode.CreateNew)) {
						byte[] baId = Encoding.ASCII.GetBytes(Process.GetCurrentProcess().Id.ToString());
						tStream.Write(baId, 0, baId.Length);
					}
					m_bOwner = true;
					return true;
				}
				catch (IOException) {
					if (IsOwnerRunning()) {
						return false;
					}
					FreeMutex();
				}
			}
			return true;
		}
		// ----------------------------------------------------------------------

		public void SetWindowMustBeShown(bool bShowWindow, bool bSendRequest)
		{
			m_bShowWindow = bShowWindow;
			if (bSendRequest) {
				SendRequest();
			}
		}
		// ----------------------------------------------------------------------
		// The paths are made absolute, as the running copy has another working folder.

		public void SetFilesToLoad(List<string> slFiles, bool bSendRequest)
		{
			m_slFiles = slFiles.ConvertAll(Path.GetFullPath);
			if (bSendRequest) {
				SendRequest();
			}
		}
		// ----------------------------------------------------------------------
		// True when the running copy took the request within the time limit. Otherwise the request
		// is withdrawn.

		public bool WaitForResponse()
		{
			Stopwatch tWatch = Stopwatch.StartNew();
			while (m_bRequestSent && tWatch.ElapsedMilliseconds < MUTEX_RESPONSE_TIMEOUT) {
				if (!File.Exists(m_sRequestFile)) {
					return true;
				}
				Thread.Sleep(100);
			}
			try {
				File.Delete(m_sRequestFile);
			}
			catch (Exception) {
			}
			return false;
		}
		// ----------------------------------------------------------------------
		// For the running copy: takes a waiting request and answers it by deleting the file.

		public bool TakeRequest(ref bool bShowWindow, ref List<string> slFiles)
		{
			if (!m_bOwner || !File.Exists(m_sRequestFile)) {
				return false;
			}
			try {
				slFiles		= new List<string>(File.ReadAllLines(m_sRequestFile, m_tEncoding));
				File.Delete(m_sRequestFile);
			}
			catch (Exception) {
				return false;
			}
			bShowWindow		= slFiles.Count > 0 && slFiles[0] == "1";
			slFiles.RemoveRange(0, Math.Min(1, slFiles.Count));
			return true;
		}
		// ----------------------------------------------------------------------

		public void FreeMutex()
		{
			if (m_bEnabled && m_sLockFile != null) {
				try {
					File.Delete(m_sLockFile);
				}
				catch (Exception) {
				}
			}
			m_bOwner = false;
		}
		// ----------------------------------------------------------------------

		private bool IsOwnerRunning()
		{
			try {
				Process.GetProcessById(int.Parse(File.ReadAllText(m_sLockFile)));
				return true;
			}
			catch (Exception) {
				return false;
			}
		}
		// ----------------------------------------------------------------------
		// The request is written beside and then renamed, so the running copy never reads half a
		// file. Line 0 is the show-window flag, each further line a file.

		private void SendRequest()
		{
			List<string> slLines = new List<string>(m_slFiles);
			slLines.Insert(0, m_bShowWindow ? "1" : "0");
			try {
				File.WriteAllLines(m_sRequestFile + ".tmp", slLines, m_tEncoding);
				File.Delete(m_sRequestFile);
				File.Move(m_sRequestFile + ".tmp", m_sRequestFile);
				m_bRequestSent = true;
			}
			catch (Exception) {
				m_bRequestSent = false;
			}
		}
	}
}
