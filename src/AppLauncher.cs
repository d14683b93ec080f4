/*
 * Starts the application by enabling visual styles, showing a splash image when it can, building
 * the main form and passing it the splash, then running the message loop on that form. If building
 * the form throws, the splash is closed and no loop starts; a CaughtAndHandledException ends
 * quietly, and any other exception first shows an error report dialog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.Utils;
using FreeVideoToApp.Properties;


namespace FreeVideoToApp
{
  internal static class AppLauncher
  {
    [STAThread]
    private static void Main() => Run();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Run()
    {
      Application.EnableVisualStyles();
      // This must run before any window is created, or Windows Forms throws
      // InvalidOperationException.
      Application.SetCompatibleTextRenderingDefault(false);
      a.cfq7fEiCuItIku004L.wqHe7XgzkwGS9();
      var programName = Assembly.GetExecutingAssembly().GetName().Name;
      Main program = null;
      Splash splash = null;
      try
      {
        // Any failure here is swallowed, so startup goes on with splash left null.
        splash = Splash.ShowSplash(programName, new Bitmap
          (typeof (Main).Assembly.GetManifestResourceStream(LQCb6GLI4MXgX6byJ7.OIUCTG8MvmDwSk1Xbn.TBZp5QYFC(5356))));
      }
      catch
      {
      }
      try
      {
        program = new Main();
        program.SetSplash(splash);
      }
      catch (CaughtAndHandledException)
      {
        if (splash != null)
        {
          splash.Close();
        }
        program = null;
      }
      catch (Exception exception)
      {
        if (splash != null)
        {
          splash.Close();
        }

        // The report uses the readable name looked up from the assembly name, plus the exception
        // message.
        var errorReportForm = new ErrorReportForm(Programs.GetHumanName(programName), exception.Message);
        errorReportForm.ProgramPageUrlSubstring = Programs.GetProgramPageUrlSubstring(programName);
        errorReportForm.Icon = Resources.FormIcon;
        errorReportForm.ShowModal(null);
        program = null;
      }

      if (program != null)
      {
        // This blocks until the main form closes.
        Application.Run(program);
      }
      else
      {
        if (splash != null)
        {
          splash.Close();
        }
      }
    }
  }
}
