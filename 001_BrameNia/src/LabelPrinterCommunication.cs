using System;
using System.IO.Ports;
using System.Collections.Generic;
using BrameNia.Utils;

namespace BrameNia {

    /// <summary>
    /// Call for most interaction with a networked LP2844 label printer
    /// Has one session state. Call BeginCommands and EndCommands to lock the 
    /// printer in a session before sending commands. 
    /// Note that one session (one instance of this class) shold reflsect one
    /// serial port connection. This class does not do any synchronization 
    /// handling. it is up to the user to make sure no two instances commincates
    /// with same printer. 
    /// </summary>
    public class LabelPrinterCommunication {

        #region serial port

        /// <summary>
        /// Serial port connection comunicated with
        /// </summary>
        public SerialPort COM { get { return com; } }
        private SerialPort com;

        /// <summary>
        /// Check if give serial port is attached to a networked LP2844 printer
        /// by sending a TI command and seein if we get a responce that makes sence
        /// </summary>
        /// <param name="sp">Serial port to test</param>
        /// <returns>True if attached printer seems to be LP2844</returns>
        public static bool CheckForPrinter(SerialPort sp) {
            // The port is closed again on both paths; an exception counts as no printer.
            try {
                ComFuncs.OpenCom(sp);
                IList<string> ans=ComFuncs.SendCommandAndReadReply(sp, "TI", true);
                sp.Close();
                if (ans != null && ans.Count > 0) {
                    // A valid identification reply is taken to be exactly two space-separated
                    // words. Any other shape counts as no printer.
                    string[] parts = ans[0].Split(' ');
                    if (parts.Length == 2) return true;
                }
            }
            catch { sp.Close(); }
            return false;
        }
        #endregion

        /// <summary>
        /// Constructor takes and open serial port
        /// </summary>
        /// <param name="_sp">Serial port to communicate with</param>
        public LabelPrinterCommunication(SerialPort _sp) {
            // The probe runs before the port is stored, so a failed check leaves no half-built
            // session. The check opens and closes the port itself, so BeginCommands must still be
            // called afterwards.
            if (!CheckForPrinter(_sp)) throw new ArgumentException(L._("No Printer on given serial port"));
            com = _sp;
            formNames = new List<string>();
            fontNames = new List<string>();
            graphNames = new List<string>();
            scaleNames = new List<string>();
        }

        #region Settings

        /// <summary>
        /// Tell the printer that from now on it is paper we use 
        /// </summary>
        public void SetPaperMode() {
            ComFuncs.SendCommand(com, "s0,0,0,P");
        }

        /// <summary>
        /// Tell printer thet media is labels from now on
        /// </summary>
        public void SetLabelMode() {
            ComFuncs.SendCommand(com, "s0,0,0,L");
        }

        /// <summary>
        /// Let object recreate own variables telling what sorst of artwork exist on printer
        /// </summary>
        public void RecreateNameLists() {
            RecreateFontsList();
            RecreateFormsList();
            RecreateGraphicsList();
            // Scale names are fetched only when UseScaleForms is set, because RecreateScalesList
            // throws if it is off.
            if (UseScaleForms)
                RecreateScalesList();
            // Memory counters are read last, so they reflect the state after the lists were
            // refreshed.
            UpdateMemoryInfo();
        }

        /// <summary>
        /// soft reset the printer
        /// </summary>
        public void Reset() {
            // Each reset command waits for the printer to become ready before the next one is
            // sent. After that the cached name lists are rebuilt, because a reset may change what
            // is stored.
            ComFuncs.SendCommand(com, "M");
            WaitReadyForCommands();
            ComFuncs.SendCommand(com, "N");
            WaitReadyForCommands();
            RecreateNameLists();
        }
        #endregion

        #region Session
        /// <summary>
        /// Call in the beginning of a session to lock printer serial port and allow
        /// communication with printer to start. 
        /// </summary>
        public void BeginCommands() { ComFuncs.OpenCom(com); }

        /// <summary>
        /// Call when session ends to release printer serial port
        /// </summary>
        public void EndCommands() { com.Close(); }

        /// <summary>
        /// This must be set before RecreateNameLists or any Scale* call. Otherwise scale names stay
        /// empty, or the call throws.
        /// </summary>
        public bool UseScaleForms { get; set; }

        #endregion

        #region waitforready
        private const int SleepTime = 300;
        private const int WAIT_READY_TIMES = 20;
        /// <summary>
        /// Send the Command telling printer is ready to receive new commands and data, and wait until we get
        /// sucess or fail response. If success continue and return, on error throw. if no responce after N tries throw
        /// </summary>
        private void WaitReadyForCommands() {
            // The status query is sent only once. The loop below then polls for any reply: up to
            // 20 reads with 300 ms sleeps between them, about 6 s plus the read timeouts, before
            // it gives up.
            ComFuncs.SendCommand(com, "TI");
            for (int i = 0; i < WAIT_READY_TIMES; i++) {
                // Any non-null byte block counts as ready. The reply content is not checked.
                if (null != ComFuncs.ReadBytesUntillTimeout(com))
                    return;
                else
                    System.Threading.Thread.Sleep(SleepTime);
            }
            throw new Exception(L._("Waiting for printer to become ready took to long"));
        }
        #endregion


        #region List reply bread
        /// <summary>
        /// Create a list of names in a response to a command wenn reply format is
        /// count,name1,name2,..
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private IList<string> GetNumberedReplyList(string cmd) {
            IList<string> reply = ComFuncs.SendCommandAndReadReply(com, cmd, true);
            // The first reply line holds the entry count. For example, "2","A","B" gives
            // ["A","B"]. A count that does not match the number of lines throws, and callers turn
            // that into a list-specific message.
            int count = int.Parse(reply[0]);
            if (count+1 != reply.Count) throw new Exception();
            reply.RemoveAt(0);
            return reply;
        }
        #endregion

        #region Forms
        /// <summary>
        /// Return a list with all forms stored on printer, but not scale forms if not scales enabled. 
        /// That is forms starting with R
        /// </summary>
        /// <returns></returns>
        public ICollection<string> FormsList() {
            return formNames;
        }
        private List<string> formNames;
        /// <summary>
        /// Read content of stored bitmap form from printer
        /// </summary>
        /// <param name="formName">form name</param>
        /// <returns>form bytes</returns>
        public byte[] FormGetBytes(string formName) {
            ComFuncs.SendCommand(com, "FI\"" + formName + '"');
            byte[] dt = ComFuncs.ReadBytesUntillTimeout(com);
            if (dt == null) throw new Exception(L._("No data returned for form '{0}' from printer", formName));
            return dt;
        }
        /// <summary>
        /// Transfer the bitmap sepcified by barr to printer and store it under form name given
        /// </summary>
        /// <param name="formName">form name</param>
        /// <param name="barr">byte data of bitmap</param>
        public void FormStore(string formName, byte[] barr) {
            // The printer does not overwrite by name, so the caller must delete first. The cached
            // list is what this check relies on.
            if (formNames.Contains(formName)) throw new Exception("Internal: FormStore form is not deleted before call");
            //bitmaps are transfered as a single block of bytes inside this command envolope:
            // FS"name"\n<binary-block>\nFE\n
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // The name is encoded as ASCII, so non-ASCII characters in a form name are replaced
            // during encoding.
            byte[] bb = System.Text.Encoding.ASCII.GetBytes("FS\"" + formName + '"');
            ms.Write(bb, 0, bb.Length);
            ms.WriteByte((byte)'\n');
            ms.Write(barr, 0, barr.Length);
            ms.WriteByte((byte)'\n');
            bb = System.Text.Encoding.ASCII.GetBytes("FE");
            ms.Write(bb, 0, bb.Length);
            ms.WriteByte((byte)'\n');
            //Send da bytes
            ms.Seek(0,System.IO.SeekOrigin.Begin);
            // The constructor performs the whole upload. The object is not kept.
            new BackgroundTransfer(ms, com.BaseStream, (int)ms.Length, L._("Uploading form '{0}' to printer", formName));
            // Success is confirmed by waiting for ready and then finding the name in a freshly
            // read list, because the upload gives no direct acknowledgement.
            WaitReadyForCommands();
            RecreateFormsList();
            if (!formNames.Contains(formName)) throw new Exception(L._("Form not in list after sending data"));
            UpdateMemoryInfo();
        }
        /// <summary>
        /// Delete form with given name from printer
        /// </summary>
        /// <param name="formName">form name</param>
        public void FormDelete(string formName) {
            ComFuncs.SendCommand(com, "FK\"" + formName + '"');
            // Unlike a store, a delete is followed by a fixed 300 ms pause rather than a ready
            // poll, before the list is reread to confirm it.
            System.Threading.Thread.Sleep(SleepTime);
            //printer has no feedback if nessesary, so we need to 
            RecreateFormsList();
            if (formNames.Contains(formName)) throw new Exception(L._("Form strill in list after sending delete command"));
            UpdateMemoryInfo();
        }
        /// <summary>
        /// Read list of forms from printer and store locally 
        /// </summary>
        private void RecreateFormsList() {
            // The list is cleared before the query. If the query fails, the cache is left empty
            // rather than stale.
            formNames.Clear();
            try {
                formNames.AddRange(GetNumberedReplyList("UF"));
            }
            catch (Exception) {
                throw new Exception(L._("Failed to create forms name list"));
            }
        }

        #region printing
        /// <summary>
        /// Print 'sets' number of sets with 'same' identically copies of each form
        /// in current label 
        /// </summary>
        /// <param name="sets">The variation, each set usually has new variable expansions</param>
        /// <param name="same">A bunch of items in each variation, each usually a duplicate of the same</param>
        /// <returns></returns>
        public bool PrintActiveForm(int sets, int same) {
            // Sends sets and copies as "P<sets>,<same>", for example "P3,2". No reply is read, so
            // the result is always true.
            ComFuncs.SendCommand(com, "P" + sets+","+same);
            return true;
        }
        /// <summary>
        /// Return the number of prints left on printer.
        /// Does not reflect queued  prints.
        /// </summary>
        /// <returns></returns>
        public int PrintsLeft() {
            ComFuncs.SendCommand(com, "PI");
            string response = null;
            for (int a = 0; a < 10; a++) {
                bool timeout=false;
                // Up to 10 reads with a 300 ms pause after each empty one. The first non-null line
                // ends the loop.
                response = ComFuncs.ReadLine(com);
                if (response == null) timeout = true;//we didnt get a responce, timeout hapenned
                if (!timeout) break;
                System.Threading.Thread.Sleep(SleepTime);
            }
            if (response == null)
                throw new Exception(L._("Request for number of prints left timed out 10 times"));
            string[] parts = response.Split(',');
            int qty, sets, same;
            try {
                // A reply with fewer than three fields throws IndexOutOfRangeException, which this
                // FormatException handler does not catch.
                qty = int.Parse(parts[0]);
                sets = int.Parse(parts[1]);
                same = int.Parse(parts[2]);
            }
            catch (FormatException) {
                throw new Exception(L._("Invalid responce for prints left command"));
            }
            // For example, a reply of "2,3,1" gives 2*3+1 = 7.
            return qty * sets + same;
        }
        /// <summary>
        /// Tell printer to use edit or create form as the label content
        /// </summary>
        /// <param name="formName"></param>
        public void FormSetActive(string formName) {
            ComFuncs.SendCommand(com, "FR\"" + formName + '"');
        }
        /// <summary>
        /// When printer prompts for variable values we must send them here
        /// </summary>
        /// <param name="varValues">Dictioanry with variable prompts and values</param>
        public void SendVars(Dictionary<string, string> varValues) {
            // An empty dictionary is rejected before the prompt command is sent, so the printer is
            // never left waiting for values.
            if (varValues.Count == 0)
                throw new Exception("SendVars called without var arguments");
            ComFuncs.SendCommand(com, "?");
            //Printer now gives prompts for variable, one at a time with ? in the end and waits for a 
            //responce after every prompt
            string prompt;
            while (true) {
                // A null read, meaning timeout or end of prompts, ends the exchange normally. The
                // first prompt not found as a key breaks out of the loop and throws.
                prompt = ComFuncs.ReadLine(com);
                //if end of prompts we get a newline back
                if (prompt == null) return;
                // Prompts must match dictionary keys exactly, including any trailing characters
                // the printer sends.
                if (!varValues.ContainsKey(prompt)) break;
                string value = varValues[prompt];
                ComFuncs.SendData(com, value);
            }
            throw new Exception(L._("No value for variable with propmpt '{0}' was given", prompt));
        }

        #endregion printing

        #endregion forms

        #region fonts

        /// <summary>
        /// Get a list of stored typefont names
        /// </summary>
        /// <returns>List of typefonts by name</returns>
        public ICollection<string> FontsList() {
            return fontNames;
        }
        private List<string> fontNames;
        /// <summary>
        /// Read bytes of font with font name
        /// </summary>
        /// <param name="fontName">Font name</param>
        /// <returns>TypeFont bytes</returns>
        public byte[] FontGetBytes(string fontName) {
            ComFuncs.SendCommand(com, "EI\"" + fontName + "\"");
            //Read from seriel, The first two bytes are length of bytes remaining in block
            try {
                // The download starts with a 2-byte big-endian length of the remaining block. For
                // example, 0x01,0x02 gives 258 more bytes.
                int firstByte = com.ReadByte();
                int secondByte = com.ReadByte();
                int totalLength = firstByte * 256 + secondByte;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                new BackgroundTransfer(com.BaseStream, ms, totalLength, L._("Downloading font '{0}'", fontName));
                return ms.ToArray();
            }
            catch (TimeoutException) {
                throw new Exception(L._("Timeout when reading font '{0}' from printer", fontName));
            }
        }
        /// <summary>
        /// Delte font with given name from printer
        /// </summary>
        /// <param name="fontName">Font name</param>
        public void FontDelete(string fontName) {
            ComFuncs.SendCommand(com, "EK\"" + fontName + '"');
            // As with forms, removal is checked by rereading the list after a fixed pause.
            System.Threading.Thread.Sleep(SleepTime);
            //printer has no feedback if nessesary, so we need to 
            RecreateFontsList();
            if (fontNames.Contains(fontName)) throw new Exception(L._("Font still in list after sending delete command"));
            UpdateMemoryInfo();
        }
        /// <summary>
        /// Send a Typefont to a given name to printer
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="barr"></param>
        public void FontStore(string fontName, byte[] barr) {
            if (fontNames.Contains(fontName)) throw new Exception("Internal: Storeing font with name that is used on printer. Delete must be called first");
            //fonts are transfered as a single block of bytes inside this command envolope:
            // ES"name"<font-block>\n
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // Only the first character of fontName goes into the store command. The check below
            // still looks for the full fontName in the reread list.
            byte[] bb = System.Text.Encoding.ASCII.GetBytes("ES\"" + fontName[0] + '"');
            ms.Write(bb, 0, bb.Length);

            // No newline separates the name from the font block, unlike forms.
            ms.Write(barr, 0, barr.Length);
            ms.WriteByte((byte)'\n');
            //Send da bytes
            ms.Seek(0,System.IO.SeekOrigin.Begin);
            new BackgroundTransfer(ms, com.BaseStream, (int)ms.Length, L._("Uploading font '{0}' to printer", fontName));
            WaitReadyForCommands();
            RecreateFontsList();
            if(!fontNames.Contains(fontName))throw new Exception(L._("Font not in list after sending data"));
            UpdateMemoryInfo();
        }

        #region internal

        /// <summary>
        /// Read list of fonts on printer
        /// </summary>
        private void RecreateFontsList() {
            fontNames.Clear();
            try {
                fontNames.AddRange(GetNumberedReplyList("UE"));
            }
            catch (Exception) {
                throw new Exception(L._("Failed to create fonts name list"));
            }
        }
        #endregion internal


        #endregion

        #region scales

        /// <summary>
        /// Get list of stored scale form names
        /// </summary>
        /// <returns>List of scale form names</returns>
        public ICollection<string> ScalesList() {
            // This throws unless UseScaleForms is set. The same guard is repeated in every scale
            // member.
            AssersScalesOn();
            return scaleNames;
        }
        private List<string> scaleNames;
        /// <summary>
        /// Read scale form bytes from printer with given form name
        /// </summary>
        /// <param name="scaleName"></param>
        /// <returns></returns>
        public byte[] ScaleGetBytes(string scaleName) {
            AssersScalesOn();
            ComFuncs.SendCommand(com, "SI\"" + scaleName + '"');
            byte[] dt = ComFuncs.ReadBytesUntillTimeout(com);
            if (dt == null) throw new Exception(L._("No data returned for scale form '{0}' from printer", scaleName));
            return dt;
        }
        /// <summary>
        /// Delete scale from printer with given name
        /// </summary>
        /// <param name="scaleName">name of scale</param>
        public void ScaleDelete(string scaleName) {
            AssersScalesOn();
            ComFuncs.SendCommand(com, "SK\"" + scaleName + '"');
            // Unlike the other deletes, this one waits for the ready reply instead of a fixed
            // sleep.
            WaitReadyForCommands();
            //printer has no feedback if nessesary, so we need to 
            RecreateScalesList();
            if (scaleNames.Contains(scaleName)) throw new Exception(L._("Scale form strill in list after sending delete command"));
            UpdateMemoryInfo();
        }

        public void ScaleStore(string scaleName, byte[] barr) {
            AssersScalesOn();
            if (scaleNames.Contains(scaleName)) throw new Exception("Internal: ScaleStore form is not deleted before call");
            //scales are transfered as a single block of bytes inside this command envolope:
            // SS"name"\n<binary-block>SE\n
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            //NOTE: scales is the only format that needs two \n\n before and beafter the SS command (its probaly a printer bug)
            ms.WriteByte((byte)'\n');ms.WriteByte((byte)'\n');
            // The block is wrapped by two leading newlines before SS and two trailing newlines
            // after SE.
            byte[] bb = System.Text.Encoding.ASCII.GetBytes("SS\"" + scaleName + '"');
            ms.Write(bb, 0, bb.Length);
            ms.WriteByte((byte)'\n');
            // No newline comes between the data block and SE, unlike forms.
            ms.Write(barr, 0, barr.Length);
            bb = System.Text.Encoding.ASCII.GetBytes("SE");
            ms.Write(bb, 0, bb.Length);
            ms.WriteByte((byte)'\n');
            ms.WriteByte((byte)'\n');
            //Send da bytes
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            new BackgroundTransfer(ms, com.BaseStream, (int)ms.Length, L._("Uploading scale form '{0}' to printer", scaleName));
            WaitReadyForCommands();
            RecreateScalesList();
            if (!scaleNames.Contains(scaleName)) throw new Exception(L._("Scale form not in list after sending data"));
            UpdateMemoryInfo();
        }

        #region internal

        /// <summary>
        /// Read list of scale_form_names on printer
        /// </summary>
        private void RecreateScalesList() {
            AssersScalesOn();
            scaleNames.Clear();
            try {
                scaleNames.AddRange(GetNumberedReplyList("US"));
            }
            catch {
                throw new Exception(L._("Failed to create scales name list"));
            }
        }
        /// <summary>
        /// Assertion that only scale functions are called with scales turned on
        /// </summary>
        private void AssersScalesOn() {
            if (!UseScaleForms) throw new Exception("Call scale function with UseScaleForms not set");
        }
        #endregion internal

        #endregion

        #region graphic

        /// <summary>
        /// Get list of stored picture names
        /// </summary>
        /// <returns>picture names</returns>
        public ICollection<string> PicsList() {
            return graphNames;
        }
        private List<string> graphNames;
        /// <summary>
        /// Transfer image in format readable by printer to printer. 
        /// Add picture name to stored graphic list
        /// </summary>
        /// <param name="picName">name of graphic on printer</param>
        /// <param name="barr">printer native format bitmap</param>
        public void PicStore(string picName, byte[] barr) {
            // The name must not already be cached, so callers delete first, as with forms and
            // fonts.
            if (graphNames.Contains(picName)) throw new Exception("Internal: graphic must be deleted before storeing with same name");
            System.IO.MemoryStream ms = new System.IO.MemoryStream(barr);
            //Graphics are stored agains in a envolope of
            //GM"name",dlen<bitmapbytes>, where dlen is abount of data in bitmapbytes
            ComFuncs.SendCommand(com, "GM\"" + picName+"\","+barr.Length);

            new BackgroundTransfer(ms, com.BaseStream, (int)ms.Length, L._("Uploading graphic '{0}' to printer", picName));
            WaitReadyForCommands();
            RecreateGraphicsList();
            if (!graphNames.Contains(picName)) throw new Exception(L._("Graphic not in list after sending data"));
            UpdateMemoryInfo();
        }
        /// <summary>
        /// Delte graphic from printer
        /// </summary>
        /// <param name="picName">the name of graphic</param>
        public void PicDelete(string picName) {
            ComFuncs.SendCommand(com, "GK\"" + picName + '"');
            System.Threading.Thread.Sleep(SleepTime);
            //printer has no feedback if nessesary, so we need to 
            RecreateGraphicsList();
            if (graphNames.Contains(picName)) throw new Exception(L._("Graphic still in list after sending delete command"));
            UpdateMemoryInfo();
        }

        /// <summary>
        /// Read graphic data from printer
        /// </summary>
        /// <param name="graphName">name of graphic on printer</param>
        /// <returns>byte data of bitmap</returns>
        public byte[] PicGet(string graphName) {
            ComFuncs.SendCommand(com, "GI\"" + graphName + '"');
            try {
                int firstByte = com.ReadByte();
                int secondByte = com.ReadByte();
                // This is the same 2-byte big-endian length prefix as fonts. Here it is not copied
                // into the result, so only the data bytes are returned.
                int totalLen = firstByte * 256 + secondByte;

                // The capacity is only a starting size. ToArray returns just the bytes written.
                System.IO.MemoryStream ms = new System.IO.MemoryStream(totalLen + 5);//make room for header and footer later
                new BackgroundTransfer(com.BaseStream, ms, (int)totalLen, L._("Downloading graphic '{0}'", graphName));
                return ms.ToArray();
            }
            catch (TimeoutException) {
                throw new Exception(L._("Timeout when reading graphic '{0}' from printer", graphName));
            }
        }

        #region internal

        /// <summary>
        /// Read list of pictures from printer
        /// </summary>
        private void RecreateGraphicsList() {
            graphNames.Clear();
            try {
                graphNames.AddRange(GetNumberedReplyList("UG"));
            }
            catch (Exception) {
                throw new Exception(L._("Failed to create graphics name list"));
            }
        }
        #endregion internal

        #endregion

        #region Memory
        public int ScalesMemory() {
            // Always 0. Scale memory is not read from the memory reply.
            return 0;
        }
        public int FormsMemory() {
            return _formsMemory;
        }
        public int GraphicsMemory() {
            return _graphicsMemory;
        }
        public int FontsMemory() {
            return _fontsMemory;
        }
        public int TotalFreeMemory {
            get {
                return _totalFreeMemory;
            }
        }
        private int _formsMemory, _graphicsMemory, _fontsMemory, _totalFreeMemory;
        private void UpdateMemoryInfo() {
            // Four comma-separated integers are expected, in the order forms, graphics, fonts,
            // total free. Missing fields cause IndexOutOfRangeException, which is not caught here.
            ComFuncs.SendCommand(com, "UM");
            string ans = ComFuncs.ReadLine(com);
            if (ans == null) throw new Exception(L._("No responce to memory status request"));
            string[] vals = ans.Split(',');
            try {
                _formsMemory = int.Parse(vals[0]);
                _graphicsMemory = int.Parse(vals[1]);
                _fontsMemory = int.Parse(vals[2]);
                _totalFreeMemory = int.Parse(vals[3]);
            }
            catch (FormatException) {
                throw new Exception(L._("Invalid responce to memory status request"));
            }
        }
        #endregion
    }
}
