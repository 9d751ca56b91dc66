/*
 * Serializable clipboard payload: a command string with an optional image and optional font bytes,
 * each paired with its own flag.
 */
using System;
using BrameNia.Fonting;
using System.Drawing; 

namespace BrameNia.Utils
{
    [Serializable]
    public class FormItemForClipboardObject
    {
        #region Basic Properties

        public string Cmd { get; set; }

        public bool hasImage { get; set; }
        public Image Image { get; set; } // set to null if no image

        public bool hasBitFont { get; set; }
        public byte[] BitFontBytes { get; set; }
        
        #endregion
    } 
}
