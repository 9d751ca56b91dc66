using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BrameNia.Utils {
    /// <summary>
    /// Class with only static function _() that solves two purposes:
    ///  #need reference to an _ function that always works do deal with minor translation/localization errors in program (fail silently)
    ///  #need shorter form to write _("itemstring") (but we might want form {_(arg1, arg2, arg3)} formatting)
    /// </summary>
    public class L {
        /// <summary>
        /// While this is null, no engine exists. ListAvailableLanguages then offers only "Default",
        /// and _ returns text unchanged.
        /// </summary>
        private static ILocalizeEngine LocEng = null;//Will point to a valid localize implementation if translation should be used
        /// <summary>
        /// Call once in program start, and maybe again when language is changed.
        /// Create a localization engine able to give translated string according to current language settings
        /// or default original strings when no valid translation is available for the translation
        /// Note: Will use then name match in po files ti match language
        /// </summary>
        public static void InitLocalize() {
            //Calculate directory where all translations are
            LocEng = new PolikeLocalize(Application.StartupPath+"\\langs\\");
            // "Default" installs no translator, so texts go back to the originals.
            TranslateCall = NoLocalize;
            string lang = LPSettings.Inst.Lang;
            if (lang != "Default") {
                // The language must both be listed as a .po file and load without error. Otherwise
                // a message box is shown and the original texts are used.
                if (LocEng.AvailableLanguages().Contains(lang) && LocEng.ActivateLanguage(lang))
                    TranslateCall = LocEng.Translate;
                else
                    System.Windows.Forms.MessageBox.Show(string.Format("Loading localization Language {0} failed. Will use default", lang), "Localization error");
            }
        }
        #region Translate
        private delegate string TranslateCallHandler(string s);
        /// <summary>
        /// This starts as the identity function, so _ works even before InitLocalize is called.
        /// </summary>
        private static TranslateCallHandler TranslateCall=NoLocalize;
        private static string NoLocalize(string s) {
            return s;
        }
        /// <summary>
        /// See if transalte function is available and call it
        /// </summary>
        /// <param name="s">Text to translate</param>
        /// <returns>Translated text, or arg text if no valid translation exists for current language</returns>
        public static string _(string s) {
            return TranslateCall(s);
        }
        /// <summary>
        /// Give a string['params'] with parts to be subsituted
        /// return translated string formatted with oldargs and params
        /// (Note that if first arg is string.Format(s, args) that could be to be used in formatting. so now
        ///  the originalstring becomingt the first element in args, to be compatible with oldstyle params)
        /// </summary>
        /// <param name="s"></param>
        /// <param name="arg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string _(string s, object arg, params object[] args) {
            // A single argument is formatted directly. With more, arg is placed first, so {0} is
            // always arg and {1}... come from args.
            if (args == null || args.Length == 0) {
                // The format string is translated before formatting, so catalog entries keep their
                // {n} placeholders.
                return String.Format(_(s), arg);
            }
            else {
                List<object> all = new List<object>();
                all.Add(arg);
                all.AddRange(args);
                return String.Format(_(s), all.ToArray());
            }
        }
        #endregion

        #region Langs
        /// <summary>
        /// Return the names of available languages
        /// </summary>
        /// <returns></returns>
        public static string[] ListAvailableLanguages() {
            List<string> allLangs = new List<string>();
            allLangs.Add("Default");
            if (LocEng != null) {
                allLangs.AddRange(LocEng.AvailableLanguages());
            }
            return allLangs.ToArray();
        }
        #endregion

        #region ControlLocalization
        /// <summary>
        /// Localize one toolstripitem, and go recursice through all its children
        /// </summary>
        /// <param name="ti"></param>
        private static void LocalizeToolStripMenuItem(ToolStripItem ti) {
            ti.Text = L._(ti.Text);
            if (ti is ToolStripMenuItem) {
                ToolStripMenuItem mi = ti as ToolStripMenuItem;
                if (mi.DropDownItems != null && mi.DropDownItems.Count > 0) {
                    foreach (ToolStripItem innerti in mi.DropDownItems) {
                        // Only ToolStripMenuItem children are descended into. Separators and other
                        // item types among drop-downs are skipped.
                        if (innerti is ToolStripMenuItem)
                            LocalizeToolStripMenuItem(innerti as ToolStripMenuItem);
                    }
                }
            }
        }
        /// <summary>
        /// Make all texts on forms translated to desired language. invokable on form elements for custom translation
        /// </summary>
        /// <param name="c">Window or formelement whose text to translate</param>
        public static void LocalizeControlTexts(Control c) {
            // Children are translated before menu items, and every text goes through _ exactly
            // once per call. Calling this twice on the same form translates already translated
            // text.
            c.Text = L._(c.Text);
            if (c.Controls != null)
                foreach (Control inner in c.Controls)
                    LocalizeControlTexts(inner);

            //Wierd, dont think this passes up to an actual contextmenu if defined, so treat it as a control
            if (c.ContextMenuStrip != null)
                LocalizeControlTexts(c.ContextMenuStrip);

            if (c is ContextMenuStrip) {
                // Separators and other item types are ToolStripItems too.
                foreach (ToolStripItem ts in (c as ContextMenuStrip).Items) {
                    LocalizeToolStripMenuItem(ts);
                }
            }
            else if (c is MenuStrip) {
                foreach (ToolStripItem ts in (c as MenuStrip).Items) {
                    LocalizeToolStripMenuItem(ts);
                }
            }
            // MenuStrip and ContextMenuStrip derive from ToolStrip; their items were translated
            // above and are not translated a second time.
            else if (c is ToolStrip) {
                foreach (ToolStripItem ts in (c as ToolStrip).Items) {
                    LocalizeToolStripMenuItem(ts);
                }
            }
            if (c is ListView) {
                foreach (ColumnHeader ch in (c as ListView).Columns) {
                    ch.Text = L._(ch.Text);
                }
            }
            if (c is DataGridView) {
                foreach (DataGridViewColumn cc in (c as DataGridView).Columns) {
                    cc.HeaderText = L._(cc.HeaderText);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Read a gettext translation catalog (portable object, po file)
    /// </summary>
    class PolikeLocalize : ILocalizeEngine{
        private System.Collections.Generic.Dictionary<string, string> msgs;
        private const string FileExt = ".po";
        private string folder;
        public PolikeLocalize(string folder) {
            this.folder = folder;
        }
        /// <summary>
        /// See which languages we have po files for
        /// </summary>
        /// <returns></returns>
        public string[] AvailableLanguages() {
            string[] files;
            try {
                files = System.IO.Directory.GetFiles(folder, "*" + FileExt);
            }
            catch {
                return new string[0];
            }
            string[] langs = new string[files.Length];
            int name = 0;
            foreach (string f in files) {
                System.IO.FileInfo fi = new System.IO.FileInfo(f);
                string filename = fi.Name;
                // The language name is the file name without ".po". For example, "de.po" gives
                // "de".
                langs[name++] = filename.Substring(0, filename.Length - FileExt.Length);
            }
            return langs;
        }
        /// <summary>
        /// Activate the important parts of a po-file and so enable future call sto Translate better than passive behaviour
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public bool ActivateLanguage(string lang) {
            System.IO.FileInfo fi = new System.IO.FileInfo(folder + lang + FileExt);
            if (!fi.Exists)
                return false;
            // A failed load returns false but can still leave msgs replaced by a partially filled
            // dictionary.
            return LoadFromFile(fi.FullName);
        }
        private bool LoadFromFile(string fileName) {
            System.IO.StreamReader fileIO = null;
            try {
                fileIO = new System.IO.StreamReader(new System.IO.BufferedStream(new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read)));
                msgs = new System.Collections.Generic.Dictionary<string, string>();
                string id = null, str = null;
                while (!fileIO.EndOfStream) {
                    string l = fileIO.ReadLine();
                    // Only single-line entries are understood. Lines continuing a string or
                    // carrying plural forms are ignored.
                    if (l.Length == 0 || l[0] == '#')
                        continue;
                    if (l.StartsWith("msgid")) {
                        // Surrounding spaces and quotes are trimmed, but escape sequences such as
                        // \" or \n stay literal.
                        id = l.Substring(5).Trim(new char[] { ' ', '\"' });
                        continue;
                    }
                    if (l.StartsWith("msgstr")) {
                        str = l.Substring(6).Trim(new char[] { ' ', '\"' });
                        if (id != null && str != null) {
                            // A repeated msgid makes Add throw. The catch then reports the whole
                            // file as not loadable. The empty msgid of the header and of entries
                            // continued over several lines is no text to translate.
                            if (id.Length != 0)
                                msgs.Add(id, str);
                            id = str = null;
                            continue;
                        }
                    }
                }
                fileIO.Close();
                return true;
            }
            catch {
                if (fileIO != null) fileIO.Close();
                return false;
            }
        }

        /// <summary>
        /// Check dictionary of translations for a translation of a given string
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string Translate(string s) {
            // An id with no translation, and a found empty msgstr (not yet translated), both give
            // the original text.
            if (msgs.ContainsKey(s) && msgs[s].Length != 0) {
                return msgs[s];
            }
            else
                return s;
        }
    }
}
