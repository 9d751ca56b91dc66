using System;
using System.Collections.Generic;
using System.Linq;
using BrameNia.Fonting;
using System.Drawing;

namespace BrameNia.Forming
{
    /// <summary>
    /// An execution context for a form with...
    ///  1. Font list and spareloading for named fonts on the printer
    ///  2. Graphic list and sporadic loading for named graphics on the printer
    ///  3. Support for stock fonts on the printer
    /// </summary>
    public class FormContext
    {
        /// <summary>
        /// Occurs when an external font has been inserted or removed from the list
        /// </summary>
        public delegate void FontListChangedHandler();
        /// <summary>
        /// Occurs when an external font has been inserted or removed from the list
        /// </summary>
        public event FontListChangedHandler FontListChanged;
        /// <summary>
        /// Occurs when a graph has been inserted or removed from the list
        /// </summary>
        public delegate void GraphicListChangedHandler();
        /// <summary>
        /// Occurs when a graph has been inserted or removed from the list
        /// </summary>
        public event GraphicListChangedHandler GraphicListChanged;
        /// <summary>
        /// Font objects read from printer - probably better to not add ones that we did not get from
        /// the printer, since the name is the same as for the one on the printer, but unless its re-read
        /// the names nevertheless mean this. This is especially awkward when a new font has been added and the
        /// form loaded is the one just added. So then we only read that new font and won't use it
        /// </summary>
        private Dictionary<String, BitFont> printerFonts;
        /// <summary>
        /// Added fonts in the form
        /// </summary>
        private Dictionary<String, BitFont> addedFonts;
        /// <summary>
        /// Stock fonts #1..#4
        /// </summary>
        private Dictionary<String, BitFont> stockFonts;
        /// <summary>
        /// Graphics read from printer
        /// </summary>
        private Dictionary<String, Image> printerGraphs;
        /// <summary>
        /// Graphics we added to this form
        /// </summary>
        private Dictionary<String, Image> addedGraphs;
        /// <summary>
        /// External font names
        /// </summary>
        private List<String> fontNames;
        /// <summary>
        /// Names of graphics
        /// </summary>
        private List<String> graphicNames;

        public FormContext()
        {
            printerFonts = new Dictionary<string, BitFont>();
            addedFonts = new Dictionary<string, BitFont>();
            stockFonts = new Dictionary<string, BitFont>();
            printerGraphs = new Dictionary<string, Image>();
            addedGraphs = new Dictionary<string, Image>();
            fontNames = new List<string>();
            graphicNames = new List<string>();
        }

        /// <summary>
        /// Get the name of a font
        /// </summary>
        public ICollection<String> FontNames
        {
            get
            {
                return fontNames;
            }
        }

        /// <summary>
        /// Get the name of a graphic
        /// </summary>
        public ICollection<string> GraphicNames
        {
            get
            {
                return graphicNames;
            }
        }

        public bool IsGraphicOnPrinter(String graphName)
        {
            // A name counts as on the printer only if it is listed and was not added locally; a
            // local addition with the same name hides the printer copy.
            return GraphicNames.Contains(graphName) && !addedGraphs.ContainsKey(graphName);
        }

        public bool IsStockFont(String fontName)
        {
            return stockFonts.ContainsKey(fontName);
        }

        /// <summary>
        /// Setup all internal names from printer lists
        /// </summary>
        private void AddStockFonts(LPCaps lpcaps)
        {
            // Stock fonts are named "1", "2", and so on, in the order the capabilities list them,
            // so these names must not clash with font names coming from the printer.
            int n = 1;
            foreach (var font in lpcaps.StockFonts)
            {
                stockFonts.Add(n.ToString(), font);
                fontNames.Add(n.ToString());
                n++;
            }
        }

        /// <summary>
        /// Get the font for a particular font name currently
        /// </summary>
        /// <param name="fontName">Name of font to load</param>
        /// <returns>Font with that name</returns>
        public BitFont GetFont(String fontName)
        {
            // Lookup order is stock, then added, then cached printer fonts, so a stock or added
            // font hides a printer font with the same name.
            if (!fontNames.Contains(fontName))
                throw new Exception("Request for font with name that is not in names list");
            if (stockFonts.ContainsKey(fontName))
                return stockFonts[fontName];
            if (addedFonts.ContainsKey(fontName))
                return addedFonts[fontName];
            if (printerFonts.ContainsKey(fontName))
                return printerFonts[fontName];
            else
            {
                // The first request for a printer font loads it and caches it for the rest of this
                // context's life.
                BitFont f = Shell.FontLPGet(fontName);
                // If not found, then try to remove the font name, and raise the event and return
                // null
                if (f == null)
                {
                    // A font that cannot be loaded is removed from the names list, so later
                    // requests for it throw instead of trying again.
                    FontNames.Remove(fontName);
                    if (FontListChanged != null)
                        FontListChanged();
                    return null;
                }
                printerFonts.Add(fontName, f);
                return f;
            }
        }

        /// <summary>
        /// Get the graphic for a particular graphic name currently
        /// </summary>
        /// <param name="graphicName">Name of graphic to load</param>
        /// <returns>Graphic with that name</returns>
        public Image GetGraphic(String graphicName)
        {
            // Unlike GetFont, an unknown graphic name returns null instead of throwing.
            if (!graphicNames.Contains(graphicName))
                return null;
            if (addedGraphs.ContainsKey(graphicName))
                return addedGraphs[graphicName];
            if (printerGraphs.ContainsKey(graphicName))
                return printerGraphs[graphicName];
            else
            {
                Image img = null;
                try
                {
                    img = LabelPrinter.Inst.Graphs.Get(graphicName);
                }
                catch (Exception ex)
                {
                    Shell.DownloadFailedMsg(ex.Message);
                }
                if (img == null)
                {
                    GraphicNames.Remove(graphicName);
                    if (GraphicListChanged != null)
                        GraphicListChanged();
                    return null;
                }
                printerGraphs.Add(graphicName, img);
                return img;
            }
        }

        /// <summary>
        /// Add a font to this context
        /// </summary>
        /// <param name="fontName">Name to add it as</param>
        /// <param name="bf">Font object to add</param>
        public void AddFont(String fontName, BitFont bf)
        {
            // Dictionary.Add throws on a duplicate name before the names list changes; a name
            // already listed from the printer is still appended again to fontNames.
            addedFonts.Add(fontName, bf);
            fontNames.Add(fontName);
            if (FontListChanged != null)
                FontListChanged();
        }

        /// <summary>
        /// Add a graphic to this context
        /// </summary>
        /// <param name="graphName">Name to add it as</param>
        /// <param name="img">Graphic object to add</param>
        public void AddGraphic(String graphName, Image img)
        {
            // A duplicate graphic name throws here before the names list or the event is touched.
            addedGraphs.Add(graphName, img);
            graphicNames.Add(graphName);
            if (GraphicListChanged != null)
                GraphicListChanged();
        }

        /// <summary>
        /// Return a context with the stock fonts of the given caps and the font names and
        /// graphics names of the current printer
        /// </summary>
        /// <param name="lpcaps"></param>
        public static FormContext ContextWithStockFontsFrom(LPCaps lpcaps)
        {
            FormContext ctx = new FormContext();
            ctx.AddStockFonts(lpcaps);
            // Without a current printer the context holds only the stock fonts and no graphics.
            if (LabelPrinter.Inst != null)
            {
                ctx.fontNames.AddRange(LabelPrinter.Inst.Fonts.GetNames());
                ctx.graphicNames.AddRange(LabelPrinter.Inst.Graphs.GetNames());
            }
            return ctx;
        }

        /// <summary>
        /// Return a context for the printer
        /// </summary>
        public static FormContext GetPrinterContext()
        {
            FormContext ctx = new FormContext();
            // Requires a current printer; with Inst null this throws a NullReferenceException.
            ctx.AddStockFonts(LabelPrinter.Inst.LPCaps);
            ctx.fontNames.AddRange(LabelPrinter.Inst.Fonts.GetNames());
            ctx.graphicNames.AddRange(LabelPrinter.Inst.Graphs.GetNames());
            return ctx;
        }
    }
}
