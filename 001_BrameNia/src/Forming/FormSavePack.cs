/*
 * Bundles a form definition with the binary data of each font and graphic it uses, so everything
 * can be stored together. Code works with the name-to-bytes dictionaries, while XML serialization
 * sees them only through the Fonts and Graphs arrays of SBPair, whose accessors convert in each
 * direction. CreateUnsafe fills the pack from a form context and throws if any used resource has
 * no data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BrameNia.Fonting;
using BrameNia.Utils;

namespace BrameNia.Forming
{
    [Serializable()]
    public class FormSavePack
    {
        public const string FileExt = "fwc";

        /// <summary>
        /// XmlSerializer cannot handle Dictionary, so the dictionary is ignored and exposed through
        /// this array; setting the array replaces the whole dictionary.
        /// </summary>
        public SBPair[] Fonts
        {
            get { return SBPair.ArrayFromDict(FontsBin); }
            set { FontsBin = SBPair.DictFromArray(value); }
        }

        [XmlIgnore]
        public Dictionary<String, byte[]> FontsBin;

        public SBPair[] Graphs
        {
            get { return SBPair.ArrayFromDict(GraphsBin); }
            set { GraphsBin = SBPair.DictFromArray(value); }
        }

        [XmlIgnore]
        public Dictionary<String, byte[]> GraphsBin;

        public FormDef Form { get; set; }

        /// <summary>
        /// Starts with empty dictionaries so that CreateUnsafe can add to them; outside code gets a
        /// pack through CreateUnsafe.
        /// </summary>
        private FormSavePack()
        {
            this.FontsBin = new Dictionary<string, byte[]>();
            this.GraphsBin = new Dictionary<string, byte[]>();
        }

        /// <summary>
        /// Each font name must resolve to a BitFont with non-null bytes, and each graphic to an
        /// image that MonoPCX encodes to non-null bytes. The first one that fails throws, and no
        /// pack is returned. A name listed twice throws from Dictionary.Add.
        /// </summary>
        public static FormSavePack CreateUnsafe(FormDef form, FormContext context)
        {
            FormSavePack fpack = new FormSavePack();
            foreach (string f in form.UsedFontNames())
            {
                BitFont bf = context.GetFont(f);
                if (bf != null)
                {
                    byte[] data = bf.GetLPBytes();
                    if (data != null)
                    {
                        fpack.FontsBin.Add(f, data);
                        continue;
                    }
                }
                throw new Exception(L._("Failed to get data for used font '{0}'", f));
            }
            foreach (string g in form.UsedGraphicNames())
            {
                System.Drawing.Image img = context.GetGraphic(g);
                if (img != null)
                {
                    byte[] data = MonoPCX.GetBytes(img);
                    if (data != null)
                    {
                        fpack.GraphsBin.Add(g, data);
                        continue;
                    }
                }
                throw new Exception(L._("Failed to get data for used graphic '{0}'", g));
            }
            fpack.Form = form;
            return fpack;
        }
    }

    [Serializable()]
    public class SBPair
    {
        public string Key { get; set; }

        public byte[] Value { get; set; }

        /// <summary>
        /// The array follows the dictionary's enumeration order.
        /// </summary>
        public static SBPair[] ArrayFromDict(Dictionary<string, byte[]> di)
        {
            List<SBPair> pairs = new List<SBPair>();
            foreach (string key in di.Keys)
            {
                SBPair sp = new SBPair();
                sp.Key = key;
                sp.Value = di[key];
                pairs.Add(sp);
            }
            return pairs.ToArray();
        }

        /// <summary>
        /// A duplicate or null key in the array throws from Dictionary.Add.
        /// </summary>
        public static Dictionary<string, byte[]> DictFromArray(SBPair[] arr)
        {
            Dictionary<string, byte[]> di = new Dictionary<string, byte[]>();
            foreach (SBPair sp in arr)
            {
                di.Add(sp.Key, sp.Value);
            }
            return di;
        }
    }

}
