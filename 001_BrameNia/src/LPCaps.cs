namespace BrameNia
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Serialization;
	using BrameNia.Fonting;
	using BrameNia.Utils;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// Class represent set of value different LP printers might have
	/// </summary>
	[Serializable]
	public class LPCaps
	{
		/// <summary>
		/// Current version
		/// </summary>
		private const string curVer = "0.0.0.1";

		private BitFont[] stockFonts; // set from outside

		/// <summary>
		/// Initializes a new instance of the LPCaps class.
		/// </summary>
		public LPCaps()
		{
			CodePagesMap = new Dictionary<int, string>();
			version = curVer;
		}

		/// <summary>
		/// Gets or sets the xml file version
		/// </summary>
		[XmlAttribute("ver")]
		public string version { get; set; }

		/// <summary>
		/// Gets or sets Printer model
		/// </summary>
		[XmlAttribute("printer")]
		public string PrinterModel { get; set; }

		/// <summary>
		/// ToString override
		/// </summary>
		/// <returns>Printer model</returns>
		public override string ToString()
		{
			return this.PrinterModel;
		}

		/// <summary>
		/// Gets or sets printer maximum form width in pixels (bitmap width).
		/// </summary>
		public int MaxFormWidth { get; set; }

		/// <summary>
		/// Gets or sets printer maximum form length in pixels (bitmap height).
		/// </summary>
		public int MaxFormHeight { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this printer supports scale forms feature.
		/// </summary>
		public bool SupportsScaleForms { get; set; }

		/// <summary>
		/// Getter for serializer. Holds dictionary code page[codePageValue name]
		/// </summary>
		public CodePagePair[] CodePages
		{
			get
			{
				List<CodePagePair> pairs = new List<CodePagePair>();
				// Entries come out in the dictionary's enumeration order, so the serialized order
				// of code pages is not guaranteed to match the file they were read from.
				foreach (int code in this.CodePagesMap.Keys)
				{
					pairs.Add(new CodePagePair(code, this.CodePagesMap[code]));
				}

				return pairs.ToArray();
			}

			set
			{
				foreach (CodePagePair pair in value)
				{
					// Assigning by key means a code page listed twice keeps the last label value
					// instead of throwing; entries already in the map are kept, not cleared.
					this.CodePagesMap[pair.CodePage] = pair.LabelValue;
				}
			}
		}

		/// <summary>
		/// Gets or sets holds dictionary code page[codePageValue name]
		/// </summary>
		[XmlIgnore]
		public Dictionary<int, string> CodePagesMap { get; set; }

		/// <summary>
		/// Read stock fonts.
		/// </summary>
		[XmlIgnore]
		public BitFont[] StockFonts
		{
			get
			{
				return this.stockFonts;
			}
		}

		/// <summary>
		/// Sets stock fonts.
		/// </summary>
		/// <param name="fonts">Stock fonts</param>
		public void SetStockFonts(BitFont[] fonts)
		{
			// A null array throws here before the limit check; an empty array is accepted.
			if (fonts.Length > 9)
			{
				throw new Exception(L._("Can't have more than nine fonts"));
			}

			this.stockFonts = fonts;
		}

		/// <summary>
		/// Getter for serializer. Holds array of bitfont bytes for all non-OCR and non-scalable fonts
		/// </summary>
		public byte[][] StockFontsBytes
		{
			get
			{
				List<byte[]> ret = new List<byte[]>();
				// Throws when no stock fonts have been set, because the field stays null until
				// SetStockFonts or deserialization assigns it.
				foreach (BitFont bf in this.stockFonts)
				{
					ret.Add(bf.GetLPBytes());
				}

				return ret.ToArray();
			}

			set
			{
				List<BitFont> fonts = new List<BitFont>();
				foreach (byte[] ba in value)
				{
					fonts.Add(BitFont.LoadFromBytes(ba));
				}

				// The count is checked only after every font has been parsed, so an oversized list
				// still pays the full parse cost before it is rejected.
				if (fonts.Count > 9)
				{
					throw new Exception(L._("Can't have more than nine stock fonts in printer definition"));
				}

				foreach (BitFont bf in fonts)
				{
					// LoadFromBytes is treated as returning null on bad data, and one failed font
					// rejects the whole set.
					if (bf == null)
					{
						throw new Exception(L._("Loading some of the stock fonts failed"));
					}
				}

				this.stockFonts = fonts.ToArray();
			}
		}
	}

	/// <summary>
	/// Provides access to LP printers capabilities
	/// </summary>
	public class LPCapsAccess
	{
		/// <summary>
		/// default lp capabilities
		/// </summary>
		private static LPCaps defcap;

		/// <summary>
		/// all LP capabilities
		/// </summary>
		private static ICollection<LPCaps> allCaps;

		/// <summary>
		/// Gets default printer LP capabilities
		/// </summary>
		public static LPCaps Default
		{
			get
			{
				return defcap;
			}
		}

		/// <summary>
		/// Read all printers caps.
		/// </summary>
		public static ICollection<LPCaps> AllCaps
		{
			get
			{
				return allCaps;
			}
		}

		/// <summary>
		/// Loads all last printers info
		/// </summary>
		public static void Init()
		{
			allCaps = GetAllCaps();
			foreach (LPCaps cap in allCaps)
			{
				// A model whose name starts with "zeka" becomes the default; if several match, the
				// last one in file order wins. A definition without a printer attribute has a null
				// model and is not the default.
				if (cap.PrinterModel != null && cap.PrinterModel.ToLower().StartsWith("zeka"))
				{
					defcap = cap;
				}
			}

			// fallback
			if (defcap == null && allCaps.Count > 0)
			{
				// When no name matches, the first loaded definition is used, so the default
				// follows the directory listing order.
				defcap = allCaps.First();
			}
		}

		/// <summary>
		/// Loads every xml file from printers folder and parses it to lpcaps.
		/// </summary>		
		/// <returns>List of printer capabilities</returns>
		private static IList<LPCaps> GetAllCaps()
		{
			List<LPCaps> ret = new List<LPCaps>();
			string capsFolder = Application.StartupPath + "\\Printers\\";
			string[] capsFiles;
			try
			{
				capsFiles = Directory.GetFiles(capsFolder, "*.xml");
			}
			catch
			{
				// Any failure to list the folder ends up here and returns an empty list, leaving
				// Default null after Init.
				MessageBox.Show(L._("Folder with printer model definitions doesn't exists. Please fix before continuing"), L._("No printer definitions"));
				return ret;
			}

			foreach (string capsFile in capsFiles)
			{
				LPCaps curCaps = null;

				try
				{
					// A file that deserializes to something other than LPCaps yields null and
					// would then fail the check below with a null reference.
					curCaps = QuickSerializer.LoadUnsafe(capsFile, typeof(LPCaps)) as LPCaps;
				}
				catch
				{
					Shell.LoadFailedMsg(L._("Error loading printer model definition from file: {0}", capsFile));
					continue;
				}

				// there must be at least some code pages and five stock fonts in file
				if (curCaps.CodePagesMap.Count == 0 || curCaps.StockFonts == null || curCaps.StockFonts.Length != 5)
				{
					Shell.LoadFailedMsg(L._("Not enough data in printer model definition from file: {0}", capsFile));
					continue;
				}

				ret.Add(curCaps);
			}

			// no caps found
			if (ret.Count == 0)
			{
				MessageBox.Show(L._("There are no printer model definitions in printer folder. Please fix before continuing"), L._("No printer definitions"));
			}

			return ret;
		}
	}
}
