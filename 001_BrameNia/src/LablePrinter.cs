using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using BrameNia.Utils;

namespace BrameNia
{
    /// <summary>
    /// Functions for named fonts on printer
    /// </summary>
    public class LPFontFuncs : ItemFuncs
    {
        /// <summary>
        /// Binds the shared ItemFuncs operations to the font commands of the communication object.
        /// </summary>
        public LPFontFuncs(LabelPrinterCommunication lpc)
            : base(lpc)
        {
            DeleteIntr = lpc.FontDelete;
            StoreBytesIntr = lpc.FontStore;
            GetBytesIntr = lpc.FontGetBytes;
            GetNames = lpc.FontsList;
            Memory = lpc.FontsMemory;
        }

        /// <summary>
        /// Get a font from the printer
        /// </summary>
        /// <param name="name">Font's name on printer</param>
        /// <returns>The font requested</returns>
        public Fonting.BitFont Get(String name)
        {
            Byte[] fd = GetBytes(name);
            return Fonting.BitFont.LoadFromBytes(fd);
        }

        /// <summary>
        /// Store a font to the printer
        /// </summary>
        /// <param name="name">Name to store it as</param>
        /// <param name="bitFont">Font to store</param>
        public void Store(String name, BrameNia.Fonting.BitFont bitFont)
        {
            Byte[] bytes = bitFont.GetLPBytes();
            StoreBytes(name, bytes);
        }
    }

    /// <summary>
    /// Functions for printer named forms
    /// </summary>
    public class LPFormFuncs : ItemFuncs
    {
        /// <summary>
        /// Binds the shared ItemFuncs operations to the form commands of the communication object.
        /// </summary>
        public LPFormFuncs(LabelPrinterCommunication lpc)
            : base(lpc)
        {
            DeleteIntr = lpc.FormDelete;
            StoreBytesIntr = lpc.FormStore;
            GetBytesIntr = lpc.FormGetBytes;
            GetNames = lpc.FormsList;
            Memory = lpc.FormsMemory;
        }

        /// <summary>
        /// Get a form from the printer
        /// </summary>
        /// <param name="name">Form's name on printer</param>
        /// <returns>The form requested</returns>
        public Forming.FormDef Get(String name)
        {
            Byte[] bytes = GetBytes(name);
            // Parsing uses the capabilities of the current printer instance, so Inst must be set
            // when this runs.
            return BrameNia.Forming.FormParser.ParseBytes(bytes, LabelPrinter.Inst.LPCaps);
        }

        /// <summary>
        /// Store a form to the printer
        /// </summary>
        /// <param name="name">Name to store it as</param>
        /// <param name="form">Form to store</param>
        public void Store(String name, Forming.FormDef form)
        {
            Byte[] bytes = Forming.FormParser.GetBytes(form, LabelPrinter.Inst.LPCaps);
            StoreBytes(name, bytes);
        }
    }

    /// <summary>
    /// Functions for printer images
    /// </summary>
    public class LPGraphFuncs : ItemFuncs
    {
        /// <summary>
        /// Binds the shared ItemFuncs operations to the graphic commands of the communication
        /// object.
        /// </summary>
        public LPGraphFuncs(LabelPrinterCommunication lpc)
            : base(lpc)
        {
            DeleteIntr = lpc.PicDelete;
            StoreBytesIntr = lpc.PicStore;
            GetBytesIntr = lpc.PicGet;
            GetNames = lpc.PicsList;
            Memory = lpc.GraphicsMemory;
        }

        /// <summary>
        /// Get an image from the printer
        /// </summary>
        /// <param name="name">Image's name on printer</param>
        /// <returns>The image requested</returns>
        public Image Get(string name)
        {
            var bytes = GetBytes(name);
            var img = MonoPCX.Load(bytes);
            // A null result from the decoder becomes an exception here, so callers get either an
            // image or a throw.
            if (img == null)
                throw new Exception(L._("Failed to create image from printer graphic '{0}'", name));
            return img;
        }


        /// <summary>
        /// Store an image to the printer
        /// </summary>
        /// <param name="name">Name to store it as</param>
        /// <param name="image">Image to store</param>
        public void Store(String name, Image image)
        {
            var bytes = MonoPCX.GetBytes(image);
            StoreBytes(name, bytes);
        }
    }

    /// <summary>
    /// Functions for printer scales
    /// </summary>
    public class LPScaleFuncs : ItemFuncs
    {
        /// <summary>
        /// Binds the shared ItemFuncs operations to the scale commands of the communication object.
        /// </summary>
        public LPScaleFuncs(LabelPrinterCommunication lpc)
            : base(lpc)
        {
            DeleteIntr = lpc.ScaleDelete;
            StoreBytesIntr = lpc.ScaleStore;
            GetBytesIntr = lpc.ScaleGetBytes;
            GetNames = lpc.ScalesList;
            Memory = lpc.ScalesMemory;
        }

        /// <summary>
        /// Get a scale from the printer
        /// </summary>
        /// <param name="name">Scale's name on printer</param>
        /// <returns>The scale requested</returns>
        public Scaleing.ScaleDef Get(String name)
        {
            Byte[] fd = GetBytes(name);
            return Scaleing.ScaleDef.LoadUnsafe(fd);
        }

        /// <summary>
        /// Store a scale to the printer
        /// </summary>
        /// <param name="name">Name to store it as</param>
        /// <param name="scDef">ScaleDefe to store</param>
        public void Store(String name, BrameNia.Scaleing.ScaleDef scDef)
        {
            Byte[] bytes = scDef.GetBytes();
            StoreBytes(name, bytes);
        }
    }

    /// <summary>
    /// Label printer - instance for active printer. Also class for acting as far as printing
    /// and communicating goes
    ///  1. Communications with the printer
    ///  2. Manipulating stored items on the printer - forms, font, graphics, scales
    /// </summary>
    public class LabelPrinter
    {
        /// <summary>
        /// Instance of label printer - type thats currently connected to. Will be null if
        /// none.
        /// </summary>
        static private LabelPrinter _inst;

        /// <summary>
        /// Class for dealing with the serial port and so forth
        /// </summary>
        private LabelPrinterCommunication lpc;
        /// <summary>
        /// Font functions
        /// </summary>
        private LPFontFuncs fonts;
        /// <summary>
        /// Form Functions
        /// </summary>
        private LPFormFuncs forms;
        /// <summary>
        /// Graphics Functions
        /// </summary>
        private LPGraphFuncs graphs;
        /// <summary>
        /// Scale functions
        /// </summary>
        private LPScaleFuncs scales;
        /// <summary>
        /// Capabilities that the printer has
        /// </summary>
        private LPCaps lpcaps;

        /// <summary>
        /// Maximum number of checks for prints left before giving up
        /// </summary>
        private const int BIG_PRINTS_LEFT_WAIT = 1000;

        /// <summary>
        /// We may have made the printer available or non-availble
        /// </summary>
        public delegate void AvailabilityMaybeChangeHandler();
        /// <summary>
        /// The label printer has become a different type - or differnt conditions for availability
        /// </summary>
        static public event AvailabilityMaybeChangeHandler AvailabilityMaybeChange;

        public LPFontFuncs Fonts
        {
            get
            {
                return fonts;
            }
        }

        public LPFormFuncs Forms
        {
            get
            {
                return forms;
            }
        }

        public LPGraphFuncs Graphs
        {
            get
            {
                return graphs;
            }
        }

        public LPScaleFuncs Scales
        {
            get
            {
                return scales;
            }
        }

        /// <summary>
        /// Total free memory on printer
        /// </summary>
        public int TotalFreeMemory
        {

            get
            {
                return lpc.TotalFreeMemory;
            }
        }

        /// <summary>
        /// Capabilities that the printer has.
        /// Setting it will set other stuff that depended on the printer to work too
        /// </summary>
        public LPCaps LPCaps
        {
            get
            {
                return lpcaps;
            }
            set
            {
                // The communication object's scale-form flag comes from the capabilities, so
                // setting LPCaps must happen before any scale form work.
                lpcaps = value;
                lpc.UseScaleForms = lpcaps.SupportsScaleForms;
            }
        }

        /// <summary>
        /// Current printer instance - null if none
        /// </summary>
        static public LabelPrinter Inst
        {
            get
            {
                return _inst;
            }
        }

        /// <summary>
        /// If no printer, try to setup now
        /// </summary>
        static public void TryCreate()
        {
            // The serial port is created before the model definitions are checked, and a missing
            // definition throws before any printer instance is made.
            SerialPort comn = LPSettings.Inst.CreateSerialPort();
            if (LPCapsAccess.Default == null)
                throw new Exception(L._("Can not use printer without printer model definitions"));
            try
            {
                // The old instance is dropped first, so if construction throws, Inst stays null
                // and does not point to the previous printer.
                _inst = null;
                _inst = new LabelPrinter(new LabelPrinterCommunication(comn));
                _inst.LPCaps = LPCapsAccess.Default;
            }
            finally
            {
                // Label printer availability changed, if exception thrown we know at
                // least the printer is not there now
                if (AvailabilityMaybeChange != null)
                    AvailabilityMaybeChange();
            }
        }

        private LabelPrinter(LabelPrinterCommunication lpc)
        {
            this.lpc = lpc;
            // All four item groups share one communication object, so all their commands go
            // through the same Begin/End bracketing.
            forms = new LPFormFuncs(lpc);
            fonts = new LPFontFuncs(lpc);
            graphs = new LPGraphFuncs(lpc);
            scales = new LPScaleFuncs(lpc);
        }

        /// <summary>
        /// Recheck all lists on printer and save remember them in local caches
        /// </summary>
        public void UpdateAll()
        {
            lpc.BeginCommands();
            try
            {
                lpc.RecreateNameLists();
            }
            finally
            {
                lpc.EndCommands();
            }
        }

        /// <summary>
        /// Clear all local caches - should do this if we know values has changed on printer
        /// since we read the values in. Anything currently being edited is not removed, only
        /// to save queries in the future
        /// </summary>
        public void ClearCaches()
        {
            // Only the byte caches are cleared; name lists are refreshed separately by UpdateAll.
            forms.ClearCache();
            fonts.ClearCache();
            graphs.ClearCache();
            scales.ClearCache();
        }

        /// <summary>
        /// Send direct text command to printer
        /// </summary>
        /// <param name="cmd">Command to send</param>
        /// <param name="sendLF">Send a linefeed after the \r, or not?</param>
        /// <returns>Lines in reply</returns>
        public IList<String> DirectCommand(String cmd, bool sendLF)
        {
            lpc.BeginCommands();
            try
            {
                return ComFuncs.SendCommandAndReadReply(lpc.COM, cmd, sendLF);
            }
            finally
            {
                lpc.EndCommands();
            }
        }
        
        /// <summary>
        /// Send a stream to the printer directly - assume set up
        /// </summary>
        /// <param name="s"></param>
        public void DirectSend(Stream s)
        {
            lpc.BeginCommands();
            try
            {
                // Transfers s.Length bytes from the stream, so the stream must support Length.
                new BackgroundTransfer(s, lpc.COM.BaseStream, (int)s.Length,
                    L._("Sending to printer"));
            }
            finally
            {
                lpc.EndCommands();
            }
        }

        /// <summary>
        /// Reset the printer
        /// </summary>
        public void Reset()
        {
            lpc.BeginCommands();
            try
            {
                lpc.Reset();
            }
            finally
            {
                lpc.EndCommands();
            }
            // After a reset, cached items may no longer match the printer, so all caches are
            // dropped.
            ClearCaches();
        }

        /// <summary>
        /// Print on the printer
        /// </summary>
        /// <param name="formName">The name of the form to print</param>
        /// <param name="printRequests">Requests to print, each with its counts and variables</param>
        /// <param name="printMode">Label or paper?</param>
        /// <exception cref="System.Exception">
        /// thrown if printing does not finish, or other problems with printing
        /// </exception>
        public void Print(String formName, ICollection<PrintRequest> printRequests,
                PrintMode printMode)
        {
            // A failure while setting mode or the active form reaches the EndCommands in the
            // finally too.
            lpc.BeginCommands();
            try
            {
                if (printMode == PrintMode.Label)
                    lpc.SetLabelMode();
                else
                    lpc.SetPaperMode();


                lpc.FormSetActive(formName);

                // Try loop with quite a lot of iterations count (BIG_PRINT_LEFT_WAIT) - then something
                // is not right! Maybe that the printer is not identified properly. For each iteration
                // a line is sent to the printer
                foreach (var request in printRequests)
                {
                    // Variables are sent only when the request has some; an empty dictionary skips
                    // that command.
                    if (request.Prvaps.Count != 0)
                        lpc.SendVars(request.Prvaps);

                    lpc.PrintActiveForm(request.NumSets, request.NumSame);
                    int checks = 0;
                    // Polls with no delay between checks; the limit is a count of queries, not a
                    // time, and it applies per request.
                    while (lpc.PrintsLeft() != 0)
                    {
                        // The counter is compared before it is incremented, so the exception comes
                        // on the check after BIG_PRINTS_LEFT_WAIT polls and reports that number
                        // plus one.
                        if (checks++ == BIG_PRINTS_LEFT_WAIT)
                            throw new Exception(L._("Printing still not done after {0} checks", checks));
                    }
                }
            }
            finally
            {
                lpc.EndCommands();
            }
        }
    }
}
