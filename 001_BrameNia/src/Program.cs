using System;
using System.Windows.Forms;
using BrameNia.Utils;

namespace BrameNia
{
   public static class Program
   {
      /// <summary>
      /// Keeps every window opened through AddForm; the program ends when the last one closes.
      /// </summary>
      public class AppContext : ApplicationContext
      {
         int openForms;

         public void AddForm(Form form)
         {
            openForms++;
            form.FormClosed += delegate
            {
               if (--openForms == 0)
                  ExitThread();
            };
            form.Show();
         }
      }

      public static AppContext AppCo { get; private set; }

      [STAThread]
      public static void Main(string[] args)
      {
         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault(false);
         // Shows an exception no handler caught, as .NET does by default; Mono would end the
         // program (e.g. on the scale form editor, whose WPF part does not load there).
         Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
         {
            MessageBox.Show(e.Exception.Message, L._("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
         };
         LPSettings.Init();
         L.InitLocalize();
         LPCapsAccess.Init();

         AppCo = new AppContext();
         AppCo.AddForm(new MainForm());
         foreach (string arg in args)
            Shell.ShowEditorForFile(arg);
         Application.Run(AppCo);
      }
   }
}
