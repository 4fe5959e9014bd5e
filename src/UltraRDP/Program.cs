/*
 * Starts the application and keeps the loaded settings and the resource lookup in static
 * properties that the rest of the program reads. Main builds a Settings object and fills it from
 * the binary file if one exists. It then creates the ResourceManager and only after that opens
 * frmMain. Settings writes itself whole with BinaryFormatter on Save. Load reads the file back
 * through a binder that admits three types, then copies four values into the current instance.
 */
using System;
using System.Windows.Forms;
using System.Resources; 
using System.Reflection; 
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace UltraRDP
{
    [Serializable()]
    public class Settings
    {
        /// <summary>
        /// The path is relative, so FileStream resolves it against the process's current directory;
        /// Save and Load both use it.
        /// </summary>
        private string settingFilename = "ultrardp.dat";
        private System.Windows.Forms.FormWindowState _MainWindowState;
        /// <summary>
        /// These defaults stay in effect when no settings file exists, because Load then changes
        /// nothing.
        /// </summary>
        private int _TryToConnect = 5;
        private LanguageEnum _Language = LanguageEnum.enUS;
        private bool _MinimizeToSystemTray = false;

        public Settings()
        {
        }

        public void Load()
        {
            if (File.Exists(settingFilename))
            {
                using (FileStream fs = new FileStream(settingFilename, FileMode.Open))
                {
                    IFormatter formatter = new BinaryFormatter();
                    // The binder compares the full type name only and ignores the assembly name;
                    // any other type in the file throws SerializationException, which reaches the
                    // caller of Load.
                    formatter.Binder = new SettingsBinder();
                    Settings oSettings = formatter.Deserialize(fs) as Settings;
                    // Only these four values are copied, so settingFilename keeps this instance's
                    // value even though the serialized object carries one too.
                    this._MainWindowState = oSettings.MainWindowState;
                    this._TryToConnect = oSettings.TryToConnect;
                    this._Language = oSettings.Language;
                    this._MinimizeToSystemTray = oSettings.MinimizeToSystemTray;
                }
            }
        }

        public void Save()
        {
            // FileMode.Create truncates an existing file, so each save replaces the whole previous
            // content.
            FileStream fs = new FileStream(settingFilename, FileMode.Create);
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(fs, this);
            fs.Close();
        }


        public int TryToConnect
        {
            get { return _TryToConnect; }
            set { _TryToConnect = value; }
        }



        public System.Windows.Forms.FormWindowState MainWindowState
        {
            get { return this._MainWindowState; }
            set { this._MainWindowState = value; }
        }

        public LanguageEnum Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        public bool MinimizeToSystemTray
        {
            get { return _MinimizeToSystemTray; }
            set { _MinimizeToSystemTray = value; }
        }

        private sealed class SettingsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type[] allowedTypes = { typeof(Settings), typeof(LanguageEnum), typeof(System.Windows.Forms.FormWindowState) };
                foreach (Type allowedType in allowedTypes)
                {
                    if (allowedType.FullName == typeName)
                    {
                        return allowedType;
                    }
                }
                throw new SerializationException("Unexpected type in settings file: " + typeName);
            }
        }

    }

    static class Program
    {

        private static ResourceManager _ResourceManager;
        private static Settings _Settings;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, otherwise the framework throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            _Settings = new Settings();
            _Settings.Load();
            // Settings and the ResourceManager are both set before frmMain is constructed, so code
            // reached from its constructor can already read them through the static properties.
            _ResourceManager = new ResourceManager("UltraRDP.UltraRDP", Assembly.GetExecutingAssembly());      
            Application.Run(new frmMain());
        }

        public static Settings Settings
        {
            get { return _Settings; }
            set { _Settings = value; }
        }

        public static ResourceManager ResourceManager
        {
            get { return Program._ResourceManager; }
            set { Program._ResourceManager = value; }
        }
    }
}
