/*
 * Keeps the program's serial-port, window-size, font-cache and language settings in one shared
 * instance, stored in a settings file in the executable's folder. Init must run before Inst is
 * read. It loads the file through QuickSerializer, shows a message if loading fails, falls back to
 * defaults, and fills in zero timeouts. Save writes the instance back, and CreateSerialPort opens
 * nothing: it only builds a configured port.
 */
using System;
using System.IO;
using System.IO.Ports;
using BrameNia.Utils;
using System.Drawing;

namespace BrameNia
{
    public class LPSettings
    {
        static string SettingsFileName = System.Windows.Forms.Application.StartupPath + "\\settings.config";

        #region Properties

        public const string DefaultLang = "Default";

        public Size MainFormSize { get; set; }

        public string COM_Name { get; set; }
        
        public int COM_Speed { get; set; }

        public Parity COM_Parity { get; set; }

        public byte COM_Bits { get; set; }

        public StopBits COM_StopBits { get; set; }

        public string FontsCacheFolder;
        
        public int WriteTimeout { get; set; }

        public int ReadTimeout { get; set; }

        public string Lang;

        #endregion

        private static LPSettings _inst = null;

        public static LPSettings Inst
        {
            get { return _inst; }
        }

        public static void Init()
        {
            if (new FileInfo(SettingsFileName).Exists)
            {
                // The "as" cast gives null for a result that is not an LPSettings, and that also
                // leads to the defaults below.
                try { _inst = QuickSerializer.LoadUnsafe(SettingsFileName, typeof(LPSettings)) as LPSettings; }
                catch (Exception ex)
                {
                    // A load error is reported but not rethrown, so startup goes on with default
                    // settings.
                    System.Windows.Forms.MessageBox.Show(ex.Message, L._("Settings load failed"));
                }
            }

            if (_inst == null)
            {
                _inst = new LPSettings();
                _inst.SetDefaults();
            }

            // Older settings files may lack timeouts; set them
            if (_inst.ReadTimeout == 0 || _inst.WriteTimeout == 0)
                _inst.ReadTimeout = _inst.WriteTimeout = 150;
        }


        /// <summary>
        /// Only one instance may be built: a second construction throws, and the first registers
        /// itself as Inst.
        /// </summary>
        private LPSettings()
        {
            if (_inst != null)
                throw new Exception("Internal error: LPSettings created twice");

            _inst = this;
        }

        private void SetDefaults()
        {
            COM_Name = "COM1";
            COM_Speed = 9600;
            COM_Parity = Parity.None;
            COM_Bits = 8;
            COM_StopBits = StopBits.One;
            FontsCacheFolder = string.Empty;
            Lang = DefaultLang;
        }

        public void Save()
        {
            QuickSerializer.SaveUnsafe(SettingsFileName, this);
        }

        public SerialPort CreateSerialPort()
        {
            // Port parameters are read from Inst, while the timeouts below come from this
            // instance. SerialPort treats both timeouts as milliseconds.
            SerialPort port = new SerialPort(Inst.COM_Name, Inst.COM_Speed,
                Inst.COM_Parity, Inst.COM_Bits, Inst.COM_StopBits);

            port.ReadTimeout = ReadTimeout;
            port.WriteTimeout = WriteTimeout;

            return port;
        }
    }
}
