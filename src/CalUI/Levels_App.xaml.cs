/*
 * Starts the levels editor only when a machine-wide named mutex can be taken within two seconds;
 * otherwise it shows a message and shuts down. The editor window runs modally while the mutex is
 * held, and the mutex is released after the window closes. Any exception during startup or while
 * the window is open is shown with its type name and message, and then the application shuts down.
 */
using System;
using System.Threading;
using System.Windows;

namespace CalUI
{
    /// <summary>
    /// Interaction logic for Levels_App.xaml
    /// </summary>
    public partial class Levels_App : Application
    {
        const string mutex_id = "Global\\{91D4EBC3-545A-493E-999B-2BC06DB84D90}";

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // Global (machine-wide) mutex
                using (Mutex globalMutex = new Mutex(false, mutex_id))
                {
                    bool acquiredGlobalMutex = false;

                    try
                    {
                        try
                        {
                            // The wait gives up after 2000 ms, which is the case where another
                            // process holds the mutex.
                            acquiredGlobalMutex = globalMutex.WaitOne(2000, false);
                            if (!acquiredGlobalMutex)
                            {
                                MessageBox.Show("BraroDex core resources are already in use.");
                                this.Shutdown();
                                return;
                            }
                        }
                        catch (AbandonedMutexException)
                        {
                            // The wait still acquired the mutex that the ended instance abandoned.
                            acquiredGlobalMutex = true;
                        }

                        MainEditor editor = new MainEditor();
                        editor.ShowDialog();
                    }
                    finally
                    {
                        // The release happens only when this process acquired the mutex, because
                        // releasing a mutex it does not own throws.
                        if (acquiredGlobalMutex)
                        {
                            globalMutex.ReleaseMutex();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception " + ex.GetType().Name + " in the application '" + ex.Message + "'");
                this.Shutdown();
            }
        }
    }
}
