using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrameNia.Utils;
using Xunit;

namespace BrameNia.Tests
{
   public class StartTests
   {
      [Fact]
      public void ShippedModelsLoadWithZekaDefault()
      {
         LPCapsAccess.Init();
         Assert.StartsWith("Zeka", LPCapsAccess.Default.PrinterModel);
         Assert.Equal(5, LPCapsAccess.Default.StockFontsBytes.Count());
         Assert.Contains(LPCapsAccess.AllCaps, c => c.PrinterModel == "LP2844" && !c.SupportsScaleForms);
      }

      [Fact]
      public void SettingsSaveAndLoadBack()
      {
         FieldInfo inst = typeof(LPSettings).GetField("_inst", BindingFlags.NonPublic | BindingFlags.Static);
         if (LPSettings.Inst == null) LPSettings.Init();
         LPSettings s = LPSettings.Inst;
         s.COM_Name = "/tmp/brame-test/port";
         s.COM_Speed = 19200;
         s.COM_Parity = Parity.Even;
         s.ReadTimeout = 321;
         s.MainFormSize = new Size(640, 480);
         try
         {
            s.Save();
            // Init loads the file only while no instance exists, as at the program's start.
            inst.SetValue(null, null);
            LPSettings.Init();
            LPSettings r = LPSettings.Inst;
            Assert.NotSame(s, r);
            Assert.Equal(new object[] { "/tmp/brame-test/port", 19200, Parity.Even, 321, new Size(640, 480), LPSettings.DefaultLang },
               new object[] { r.COM_Name, r.COM_Speed, r.COM_Parity, r.ReadTimeout, r.MainFormSize, r.Lang });
         }
         finally
         {
            File.Delete(Path.Combine(Application.StartupPath, "settings.config"));
            // Later tests start from the default settings again.
            inst.SetValue(null, null);
         }
      }

      [Fact]
      public void LanguageFromPoFileIsUsed()
      {
         if (LPSettings.Inst == null) LPSettings.Init();
         string dir = Path.Combine(Application.StartupPath, "langs");
         string po = Path.Combine(dir, "tt.po");
         Directory.CreateDirectory(dir);
         // A header and an entry over several lines (both with an empty msgid), and an entry not
         // yet translated.
         File.WriteAllText(po, "# test\nmsgid \"\"\nmsgstr \"\"\n\"Language: tt\\n\"\n\nmsgid \"\"\n\"Long\"\nmsgstr \"\"\n\"Lang\"\n\n"
            + "msgid \"Free Memory: {0}\"\nmsgstr \"Freier Speicher: {0}\"\nmsgid \"Other\"\nmsgstr \"\"\n");
         LPSettings.Inst.Lang = "tt";
         try
         {
            L.InitLocalize();
            Assert.Contains("tt", L.ListAvailableLanguages());
            Assert.Equal("Freier Speicher: 7", L._("Free Memory: {0}", 7));
            Assert.Equal("Settings", L._("Settings"));
            Assert.Equal("Other", L._("Other"));
            // A context menu with a separator among its items is localized without an error.
            var form = new Form { ContextMenuStrip = new ContextMenuStrip() };
            form.ContextMenuStrip.Items.AddRange(new ToolStripItem[] { new ToolStripMenuItem("A"), new ToolStripSeparator() });
            L.LocalizeControlTexts(form);
         }
         finally
         {
            // An empty catalogue translates nothing, so later tests see the original texts.
            File.WriteAllText(po, "");
            L.InitLocalize();
            File.Delete(po);
            LPSettings.Inst.Lang = LPSettings.DefaultLang;
         }
      }
   }
}
