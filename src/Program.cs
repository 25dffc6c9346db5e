using System;
using System.Windows.Forms;

namespace RENBERIO.Fatca
{
    using System.Threading;

    using RENBERIO.Fatca.Helpers;

    /// <summary>
    /// The program.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Добавляем обработчики исключений
            Application.ThreadException += ApplicationOnThreadException;
            // ThreadException only covers exceptions on the UI message loop; this handler catches
            // those thrown on other threads.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            // Стартуем программу
            Application.EnableVisualStyles();
            // Must run before the first window is created, otherwise Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FatcaForm());
        }

        /// <summary>
        /// The application on thread exception.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void ApplicationOnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        /// <summary>
        /// The current domain on unhandled exception.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed object and need not derive from Exception, so a
            // non-Exception value is wrapped to give HandleException a non-null Exception.
            HandleException(e.ExceptionObject as Exception ?? new Exception("Необработанное исключение не унаследованное от System.Exception: " + e.ExceptionObject.ToString()));
        }

        /// <summary>
        /// The handle exception.
        /// </summary>
        /// <param name="ex">
        /// The ex.
        /// </param>
        private static void HandleException(Exception ex)
        {
            ex.DisplayException("Непредвиденная ошибка", "");
            // Runs only after the error display call returns, so the user sees the error before
            // the message loop is asked to close.
            Application.Exit();
        }
    }
}
