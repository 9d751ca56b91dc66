/*
 * Static entry points for the application's commands: opening, editing, printing and saving fonts,
 * forms, scale forms and graphics. These come from files, from the connected printer
 * (LabelPrinter.Inst) or are created new. Each path loads its data and reports failures with
 * message boxes rather than exceptions. It then hands the result to an editor or print window
 * through Program.AppCo.AddForm. Printer-based commands first call AssertHasPrinter and return
 * quietly when no printer is connected. LoadFileData and SaveDataInFile do the shared file I/O,
 * and GetDefaultContext picks the printer's context or asks for printer capabilities.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using BrameNia.Forming;
using BrameNia.Fonting;
using BrameNia.Forming.GUI;
using BrameNia.GUI;
using BrameNia.Scaleing;
using BrameNia.Utils;

namespace BrameNia
{
   public class Shell
   {
      /// <summary>
      /// These are lowercase and have no dot, to match the trimmed, lowercased extension in
      /// ShowEditorForFile.
      /// </summary>
      public static string[] AllImgExts = { "pcx", "bmp", "png", "jpg", "jpeg", "gif", "tiff" };
      /// <summary>
      /// Static initializers run in textual order, so this must stay below AllImgExts. The joined
      /// result reads "*.pcx; *.bmp; *.png; …".
      /// </summary>
      static string ImgExtFilterStr = "*." + string.Join("; *.", AllImgExts);
      /// <summary>
      /// Each filter is "description (*.ext)|*.ext", the text|pattern pair format used by the file
      /// dialogs. The {0} index is reused for both halves.
      /// </summary>
      public static string FontFilterLpfb = L._("Label printer font binary") + String.Format(" (*.{0})|*.{0}", LPN.FontFileExtBin);
      public static string FontFilterAll = L._("Lable Printer font formats") + String.Format(" (*.{0}, *.{1}, *.{2})|*.{0}; *.{1}; *.{2}", LPN.FontFileExtBin, LPN.FontFileExtXml, LPN.FontFileExtZfn);
      /// <summary>
      /// FormOpenDialog joins these two as filters 1 and 2 and branches on that FilterIndex, so
      /// their order there matters.
      /// </summary>
      public static string FormFilterFSP = L._("Form with context") + String.Format(" (*.{0})|*.{0}", LPN.FormFormatFileExt);
      public static string FormFilterText = L._("Text file with form commands") + String.Format(" (*.{0})|*.{0}", LPN.ExtFormText);
      public static string ScaleFilterText = L._("Label printer scale form") + String.Format(" (*.{0})|*.{0}", LPN.ScaleFileExt);
      public static string GraphicFilterAll = L._("Graphic file") + "|" + ImgExtFilterStr;
      public static string GraphicFilterMonoPCX = L._("Monochrome PCX file") + " (*.pcx)|*.pcx";

      /// <summary>
      /// Builds one pattern list covering images plus the binary font, form pack, scale and form
      /// text extensions. Among the font formats, only the binary one is included, which matches
      /// the branches in ShowEditorForFile.
      /// </summary>
      public static string AllSupFilesFilter = L._("All supported file types") + "|" + ImgExtFilterStr + "; *." + LPN.FontFileExtBin + "; *." + LPN.FormFormatFileExt + "; *." + LPN.ScaleFileExt + "; *." + LPN.ExtFormText;

      /* * * * * * * * * *
       * Just messages   *
       * * * * * * * * * */
      #region Messages
      public static void LoadFailedMsg(string msg)
      {
         MessageBox.Show(msg, L._("Load failed"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      public static void DownloadFailedMsg(string msg)
      {
         MessageBox.Show(msg, L._("Download error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      #endregion
      #region General Utils
      public static void ShowEditorForFile(string fileName)
      {
         FileInfo fi = new FileInfo(fileName);
         // For "Label.PNG", the Extension is ".PNG", which becomes "png". The LPN extensions are
         // compared as they are against this lowercased text.
         string ext = fi.Extension.Trim('.').ToLower();
         if (AllImgExts.Contains(ext))
         {
            GraphicEditFromFile(fileName);
         }
         else if (ext == LPN.FormFormatFileExt)
         {
            FormEditFromFSP(fileName);
         }
         else if (ext == LPN.ExtFormText)
         {
            FormEditFromTxtFile(fileName);
         }
         else if (ext == LPN.FontFileExtBin)
         {
            FontEditFromFile(fileName);
         }
         else if (ext == LPN.ScaleFileExt)
         {
            ScaleEditFromFile(fileName);
         }
         else
         {
            MessageBox.Show(L._("Unknown file argument: {0}", fileName),
               L._("Unknown file"), MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      public static void ShowAboutDialog()
      {
         AboutBox ab = new AboutBox();
         ab.ShowDialog();
      }

      public static void NotImpelementedMsg()
      {
         MessageBox.Show(L._("Not implemented"));
      }

      /// <summary>
      /// Returns false after showing a warning. Printer commands call this first and return at once
      /// on false, so later calls to LabelPrinter.Inst assume a printer.
      /// </summary>
      public static bool AssertHasPrinter()
      {
         if (LabelPrinter.Inst != null)
         {
            return true;
         }
         MessageBox.Show(L._("This operation requires a printer to be connected"),
            L._("No Printer"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
         return false;
      }

      /// <summary>
      /// FileMode.Create overwrites an existing file. Any exception shows one error box and returns
      /// false, and the finally block still closes the stream.
      /// </summary>
      public static bool SaveDataInFile(string fileName, byte[] data)
      {
         Stream toWriteAt = null;
         try
         {
            toWriteAt = new BufferedStream(new FileStream(fileName, FileMode.Create));
            toWriteAt.Write(data, 0, data.Length);
            toWriteAt.Flush();
         }
         catch
         {
            MessageBox.Show(L._("Error writeing to file {0}", fileName), L._("Save error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }
         finally
         {
            // The bytes were flushed in the try, so a failed write is reported there.
            if (toWriteAt != null) toWriteAt.Close();
         }
         return true;
      }

      /// <summary>
      /// Returns null on any failure after showing a load-failed message, and callers test for
      /// null. The finally block closes the stream even after the return inside try.
      /// </summary>
      public static byte[] LoadFileData(string fileName)
      {
         Stream readFrom = null;
         try
         {
            FileInfo fi = new FileInfo(fileName);
            // Files over 8 MiB (8,388,608 bytes) are rejected by throwing into the catch, so they
            // are reported the same way as a read error.
            if (fi.Length > 8L * 1024L * 1024L) throw new Exception();
            readFrom = new BufferedStream(fi.OpenRead());
            byte[] bData = new byte[readFrom.Length];
            readFrom.Read(bData, 0, bData.Length);
            return bData;
         }
         catch
         {
            LoadFailedMsg(L._("Failed to load file {0}", fileName));
         }
         finally
         {
            if (readFrom != null) readFrom.Close();
         }
         return null;
      }

      #endregion
      #region Forms

      #region Utils
      /// <summary>
      /// Returns null after showing the download error, so callers only need a null check.
      /// </summary>
      public static FormDef FormGetFromPrinter(string formName)
      {
         try
         {
            return LabelPrinter.Inst.Forms.Get(formName);
         }
         catch (Exception ex)
         {
            DownloadFailedMsg(ex.Message);
         }
         return null;
      }
      #endregion
      public static void FormPrint(string formName)
      {
         if (!Shell.AssertHasPrinter()) return;
         FormDef form = FormGetFromPrinter(formName);
         if (form != null)
         {
            FormContext context = FormContext.GetPrinterContext();
            // Only shows a warning for each missing font or graphic; the print window opens
            // regardless.
            CheckAllDataIsAvailable(form, context);
            Program.AppCo.AddForm(new FormPrintForm(form, context, formName));
         }
      }

      public static void FormOpenDialog()
      {
         OpenFileDialog of = new OpenFileDialog();
         of.Filter = FormFilterFSP + "|" + FormFilterText;
         if (of.ShowDialog() == DialogResult.OK)
         {
            // FilterIndex counts from 1, following the filter order: 1 is the form pack and 2 is
            // the command text file.
            switch (of.FilterIndex)
            {
               case 1:
                  FormEditFromFSP(of.FileName);
                  break;
               case 2:
                  FormEditFromTxtFile(of.FileName);
                  break;
            }
         }
      }

      /// <summary>
      /// srcLoc is the file path or printer form name the form came from. It is null for a new
      /// form.
      /// </summary>
      public static void FormEditor(FormDef form, FormContext context, string srcLoc)
      {
         CheckAllDataIsAvailable(form, context);
         Program.AppCo.AddForm(new LPItemEditForm(new FormEditControl(form, context, srcLoc)));
      }

      public static void FormEditFromLP(string formName)
      {
         if (!Shell.AssertHasPrinter()) return;
         FormDef form = Shell.FormGetFromPrinter(formName);
         if (form != null)
         {
            FormEditor(form, FormContext.GetPrinterContext(), formName);
         }
      }

      public static void FormEditFromTxtFile(string fileName)
      {
         // A text file carries no printer capabilities, so the user picks them. The context gets
         // only the stock fonts for those capabilities.
         LPCapsSelectDialog lpodia = new LPCapsSelectDialog();
         if (lpodia.ShowDialog() == DialogResult.OK)
         {
            LPCaps caps = lpodia.GetSelectedCaps();
            byte[] data = LoadFileData(fileName);
            if (data != null)
            {
               FormDef form = FormParser.ParseBytes(data, caps);
               if (form != null)
               {
                  FormEditor(form, FormContext.ContextWithStockFontsFrom(caps), fileName);
               }
               else
               {
                  LoadFailedMsg(L._("Could not load a form from data in file '{0}'", fileName));
               }
            }
         }
      }

      /// <summary>
      /// Loads an XML-serialized FormSavePack holding a form plus its fonts and graphics as bytes,
      /// and merges each of them into the default context. When a name is already taken, the user
      /// is asked if the items are the same. If not, a new name is asked for, and the form's
      /// references are renamed. Any font or graphic that fails to decode aborts the load without
      /// opening the editor.
      /// </summary>
      public static void FormEditFromFSP(string file)
      {
         FormSavePack fsp = null;
         try
         {
            fsp = QuickSerializer.LoadUnsafe(file, typeof(FormSavePack)) as FormSavePack;
         }
         catch
         {
            LoadFailedMsg(L._("Could not load form pack from file {0}", file));
            return;
         }

         FormContext fCo = GetDefaultContext();
         // Null means no printer is connected and the capabilities dialog was cancelled.
         if (fCo == null) return;
         FormDef form = fsp.Form;

         foreach (string fontName in fsp.FontsBin.Keys)
         {
            BitFont bf = BitFont.LoadFromBytes(fsp.FontsBin[fontName]);
            if (bf == null)
            {
               LoadFailedMsg(L._("Failed to create font from bytes in file. Data may be corrupt or version is different"));
               return;
            }

            if (fCo.FontNames.Contains(fontName))
            {
               // Answering Yes keeps the printer's font of that name and drops the one in the
               // file.
               if (MessageBox.Show(L._("The file includes a font named '{0}' and there is a font on the printer with the same name. Are they the same", fontName),
                  L._("Font available"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
               {
                  AskNameDialog andi = AskNameDialog.ForFont(null);
                  andi.OcupiedNames = fCo.FontNames;
                  // If the rename dialog is cancelled, the file's font is not added and the form
                  // still refers to the existing font.
                  if (andi.ShowDialog() == DialogResult.OK)
                  {
                     fCo.AddFont(andi.GivenName, bf);
                     form.RenameUsedFont(fontName, andi.GivenName);
                  }
               }
            }
            else
            {
               fCo.AddFont(fontName, bf);
            }
         }

         foreach (string graphName in fsp.GraphsBin.Keys)
         {
            Image img = MonoPCX.Load(fsp.GraphsBin[graphName]);
            if (img == null)
            {
               LoadFailedMsg(L._("Failed to create Image from bytes in file. Data may be corrupt or version is different"));
               return;
            }

            // Handles graphic name clashes the same way as fonts: Yes keeps the printer's graphic,
            // and No with a new name adds the file's graphic under that name.
            if (fCo.GraphicNames.Contains(graphName))
            {
               if (MessageBox.Show(L._("The file includes a graphic named '{0}' and there is a graphic on the printer with the same name. Are they the same", graphName),
                  L._("Graphic available"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
               {
                  AskNameDialog andi = AskNameDialog.ForGraphic(null);
                  andi.OcupiedNames = fCo.GraphicNames;
                  if (andi.ShowDialog() == DialogResult.OK)
                  {
                     fCo.AddGraphic(andi.GivenName, img);
                     form.RenameUsedGraphic(graphName, andi.GivenName);
                  }
               }
            }
            else
            {
               fCo.AddGraphic(graphName, img);
            }
         }

         FormEditor(form, fCo, file);
      }

      public static void FormEditNew()
      {
         // The context is obtained first, so cancelling the capabilities dialog stops before the
         // settings dialog appears.
         FormContext fCo = GetDefaultContext();
         if (fCo == null) return;

         FormDef fdef = new FormDef();
         LPFormSettingsEditDialog fs = new LPFormSettingsEditDialog(fdef);
         if (fs.ShowDialog() == DialogResult.OK)
         {
            FormEditor(fdef, fCo, null);
         }
      }

      private static string FormSelectSaveFile()
      {
         SaveFileDialog sf = new SaveFileDialog();
         sf.Filter = FormFilterText;
         sf.Title = L._("Save form to file");
         if (sf.ShowDialog() == DialogResult.OK)
         {
            return sf.FileName;
         }
         return null;
      }

      /// <summary>
      /// Saves the form bytes exactly as downloaded, without parsing them. The file is chosen
      /// before anything is downloaded.
      /// </summary>
      public static void FormSaveAsFromLP(string formName)
      {
         if (!Shell.AssertHasPrinter()) return;
         string fileData = FormSelectSaveFile();
         if (fileData != null)
         {
            byte[] formData;
            try
            {
               formData = LabelPrinter.Inst.Forms.GetBytes(formName);
            }
            catch (Exception ex)
            {
               DownloadFailedMsg(ex.Message);
               return;
            }
            Shell.SaveDataInFile(fileData, formData);
         }
      }

      /// <summary>
      /// Checks only FIText and FIGraphic items. A missing font or graphic, whether GetX returns
      /// null or throws, gets its own message for each item that uses it, and the loop always
      /// continues.
      /// </summary>
      public static void CheckAllDataIsAvailable(FormDef form, FormContext context)
      {
         foreach (FormItem formItem in form.Items)
         {
            if (formItem is FIText)
            {
               string name = (formItem as FIText).FontName;
               try
               {
                  if (context.GetFont(name) == null) throw new Exception();
               }
               catch
               {
                  LoadFailedMsg(L._("Failed to get font '{0}' needed in the form", name));
               }
            }
            else if (formItem is FIGraphic)
            {
               string name = (formItem as FIGraphic).GraphicName;
               try
               {
                  if (context.GetGraphic(name) == null) throw new Exception();
               }
               catch
               {
                  LoadFailedMsg(L._("Failed to get graphic '{0}' needed in the form", name));
               }
            }
         }
      }

      /// <summary>
      /// With no printer, the user chooses capabilities and the context holds the stock fonts for
      /// them. Returns null if that dialog is cancelled, and callers then abort.
      /// </summary>
      public static FormContext GetDefaultContext()
      {
         if (LabelPrinter.Inst == null)
         {
            LPCapsSelectDialog lpodia = new LPCapsSelectDialog();
            if (lpodia.ShowDialog() == DialogResult.OK)
            {
               return FormContext.ContextWithStockFontsFrom(lpodia.GetSelectedCaps());
            }
            else
               return null;
         }
         else
            return FormContext.GetPrinterContext();
      }
      #endregion
      #region Scale Forms
      public static void ScaleOpenDialog()
      {
         OpenFileDialog of = new OpenFileDialog();
         of.Filter = ScaleFilterText;
         if (of.ShowDialog() == DialogResult.OK)
         {
            ScaleEditFromFile(of.FileName);
         }
      }

      public static void ScaleEditFromFile(string fileName)
      {
         byte[] data = LoadFileData(fileName);
         if (data != null)
         {
            // This catch also covers exceptions from building the editor in ScaleEdit, which are
            // reported as a load failure.
            try
            {
               ScaleEdit(ScaleDef.LoadUnsafe(data), fileName);
            }
            catch
            {
               LoadFailedMsg(L._("Loading scale form definition from the data in file {0}", fileName));
            }
         }
      }

      public static void ScaleEditFromLP(string name)
      {
         if (!Shell.AssertHasPrinter()) return;
         ScaleDef scDef;
         try
         {
            scDef = LabelPrinter.Inst.Scales.Get(name);
         }
         catch (Exception ex)
         {
            LoadFailedMsg(ex.Message);
            return;
         }
         Shell.ScaleEdit(scDef, name);
      }

      public static void ScaleEdit(ScaleDef scDef, string src)
      {
         Program.AppCo.AddForm(new LPItemEditForm(new ScaleDefControl(scDef, src)));
      }

      public static void ScaleEditNew()
      {
         ScaleEdit(new ScaleDef(), null);
      }

      public static void ScaleSaveAsFromLP(string name)
      {
         if (!Shell.AssertHasPrinter()) return;
         SaveFileDialog sf = new SaveFileDialog();
         sf.Filter = ScaleFilterText;
         if (sf.ShowDialog() == DialogResult.OK)
         {
            byte[] scDef;
            try
            {
               scDef = LabelPrinter.Inst.Scales.GetBytes(name);
            }
            catch (Exception ex)
            {
               DownloadFailedMsg(ex.Message);
               return;
            }
            Shell.SaveDataInFile(sf.FileName, scDef);
         }
      }
      #endregion
      #region BitFonts

      public static void FontOpenDialog()
      {
         OpenFileDialog of = new OpenFileDialog();
         of.Filter = FontFilterAll;
         if (of.ShowDialog() == DialogResult.OK)
         {
            FontEditFromFile(of.FileName);
         }
      }

      public static void FontEditor(BitFont bitFont, string src)
      {
         Program.AppCo.AddForm(new LPItemEditForm(new FontEditControl(bitFont, src, false)));
      }

      public static void FontEditFromFile(string fontFile)
      {
         BitFont bitFont;
         try
         {
            bitFont = BitFont.LoadByExtentionUnsafe(fontFile);
         }
         catch (Exception ex)
         {
            LoadFailedMsg(ex.Message);
            return;
         }

         FontEditor(bitFont, fontFile);
      }

      /// <summary>
      /// Tries the local font cache first and offers a download only on a miss. Download errors are
      /// swallowed, so a declined download or a failed one both end in the same load-failed message
      /// and a null return.
      /// </summary>
      public static BitFont FontLPGet(string fontName)
      {
         BitFont bitFont = FontsCache.GetBitFont(fontName);
         if (bitFont == null && MessageBox.Show(L._("Font '{0}' not found in cache. Try to download", fontName),
            L._("Download font from printer"), MessageBoxButtons.YesNo) == DialogResult.Yes)
         {
            try
            {
               // This uses LabelPrinter.Inst without a check. FontEditFromLP calls
               // AssertHasPrinter before calling here.
               bitFont = LabelPrinter.Inst.Fonts.Get(fontName);
            }
            catch { }
         }
         if (bitFont == null)
         {
            LoadFailedMsg(L._("Failed to load font '{0}' ", fontName));
         }
         return bitFont;
      }

      public static void FontEditFromLP(string fontName)
      {
         if (!Shell.AssertHasPrinter()) return;
         BitFont bitFont = Shell.FontLPGet(fontName);
         if (bitFont != null)
         {
            Shell.FontEditor(bitFont, fontName);
         }
      }

      public static void FontEditNew()
      {
         // Null when the font dialog or the encoding dialog is cancelled.
         BitFont bf = FontCreate.New();
         if (bf != null)
         {
            FontEditor(bf, null);
         }
      }

      public static void FontSaveAsFromLP(string fontName)
      {
         if (!Shell.AssertHasPrinter()) return;
         SaveFileDialog sf = new SaveFileDialog();
         sf.Title = L._("Download Font '{0}' to File", fontName);
         sf.Filter = FontFilterLpfb;
         if (sf.ShowDialog() == DialogResult.OK)
         {
            byte[] fontData;
            try
            {
               // Raw font bytes from the printer are written to the file unchanged.
               fontData = LabelPrinter.Inst.Fonts.GetBytes(fontName);
            }
            catch (Exception ex)
            {
               MessageBox.Show(ex.Message, L._("Downlaod error"));
               return;
            }
            Shell.SaveDataInFile(sf.FileName, fontData);
         }
      }
      #endregion
      #region Graphics
      public static Image GraphicGetFromPrinter(string graphicName)
      {
         try
         {
            return LabelPrinter.Inst.Graphs.Get(graphicName);
         }
         catch (Exception ex)
         {
            DownloadFailedMsg(ex.Message);
         }
         return null;
      }

      public static void GraphicOpenDialog()
      {
         OpenFileDialog of = new OpenFileDialog();
         of.Filter = GraphicFilterAll;
         if (of.ShowDialog() == DialogResult.OK)
         {
            GraphicEditFromFile(of.FileName);
         }
      }

      public static void GraphicEditFromLP(string graphicName)
      {
         if (!Shell.AssertHasPrinter()) return;
         Image img = Shell.GraphicGetFromPrinter(graphicName);
         if (img != null)
         {
            GraphicEditor(img, graphicName);
         }
      }

      /// <summary>
      /// Every image extension ends up here; MonoPCX.Load decodes PCX and BMP through CxImage and
      /// other formats through .NET, then reduces colour images to one bit per pixel.
      /// </summary>
      public static void GraphicEditFromFile(string fileName)
      {
         byte[] data = LoadFileData(fileName);
         if (data != null)
         {
            Image img = MonoPCX.Load(data);
            // A null image means MonoPCX could not decode the file's bytes.
            if (img == null)
            {
               LoadFailedMsg(L._("Failed loading image from data in file {0}", fileName));
               return;
            }
            GraphicEditor(img, fileName);
         }
      }

      public static void GraphicEditor(Image img, string src)
      {
         Program.AppCo.AddForm(new LPItemEditForm(new GraphicEditControl(img, src)));
      }

      public static void GraphicSaveAsFromLP(string graphicName)
      {
         if (!AssertHasPrinter()) return;
         SaveFileDialog sf = new SaveFileDialog();
         sf.Filter = GraphicFilterMonoPCX;
         if (sf.ShowDialog() == DialogResult.OK)
         {
            byte[] img;
            try
            {
               // The bytes are saved as received from the printer, under the monochrome PCX
               // filter.
               img = LabelPrinter.Inst.Graphs.GetBytes(graphicName);
            }
            catch (Exception ex)
            {
               DownloadFailedMsg(ex.Message);
               return;
            }
            SaveDataInFile(sf.FileName, img);
         }
      }

      #endregion
   }
}
