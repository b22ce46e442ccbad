using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Timer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static private void Main()
        {
            ClassMutex classMutex = CreateMutex();

            // A null result means a running copy accepted the files, so this launch exits without
            // opening a form.
            if (classMutex != null) {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmTimer(classMutex));
            }
        }

        static private ClassMutex CreateMutex()
        {
            ClassOptions classOptions = new ClassOptions();
            ClassMutex classMutex = new ClassMutex(bCreateOrFree: true, sEncoding: classOptions.m_sCharsetInternal);

            List<string> sFilesToLoad = new List<string>();

            classOptions.InitHomeFolders(false);

            classOptions.m_sIniFile = classOptions.m_sAppDir + ClassOptions.TIMER_FILE;
            classOptions.LoadIniFile(classOptions.m_sIniFile);

            // With single-instance mode off, the mutex is disabled and every launch runs on its
            // own.
            if (!classOptions.m_bOneInstance)
            {
                classMutex.EnableMutex(false);
                return classMutex;
            }

            // True means no other copy holds the mutex, so this launch runs normally; otherwise
            // its arguments go to the copy already running.
            if (classMutex.CreateMutex(Application.ExecutablePath, classOptions.m_sAppDir))
                return classMutex;

            classMutex.SetWindowMustBeShown(true, false);
            // Starts at 1 because the first entry of the argument list is skipped and only the
            // later ones are sent as files.
            for (int i = 1; i < classOptions.m_saArgs.Length; i++)
                sFilesToLoad.Add(classOptions.m_saArgs[i]);

            // Resending... OK, lets send a message to the previous instance
            classMutex.SetFilesToLoad(sFilesToLoad, true);
            // Without an answer the earlier copy is taken to be gone, so this launch takes over
            // the mutex and runs itself instead of quitting.
            if (!classMutex.WaitForResponse())
            {
                // No response, so free the mutex and create it again for this instance
                classMutex.FreeMutex();
                classMutex.CreateMutex(Application.ExecutablePath, classOptions.m_sAppDir);
                return classMutex;
            }

            // The previous instance responded, so this one closes
            return null;
        }
    }
}
