// Stand-in for the DVDVideoSoft.AppFx framework library, which can't be had here: the main
// window's base with the program's settings (FreeVideoToApp.exe.config beside the program),
// its registry key, themes (files in the Themes folder beside the program) and language.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using Microsoft.Win32;
using NLog;

namespace DVDVideoSoft.AppFx
{
    public class DvsMain : Form
    {
        public static readonly Logger Log = LogManager.GetLogger("DvsMain");
        public static readonly string App_Title_PN = "AppTitle";
        public static readonly string CurrentTheme_RN = Defs.PN.CurrentTheme.ToString();
        public static readonly string DefaultThemeId = "Default";
        /// <summary>A progress form for the extender; nothing sets one here.</summary>
        public static Form formSetProgress;

        protected Controller controller;
        protected PropMan propman;
        protected LanguageManager locMgr;
        protected RegistryKey appRegKey;
        protected string appPath;
        protected string appPersonalProfileDir;
        protected RegistryPropsReader registry;
        protected string currentTheme;
        protected List<string> availableThemes;
        protected ThemeLoader themeLoader;
        private PropsProvider provider;
        private Splash splash;

        public DvsMain()
        {
            appPath = Path.GetDirectoryName(GetType().Assembly.Location);
        }

        /// <summary>Reads the program's settings and sets up its key, language and themes.</summary>
        public virtual void Init(bool configurationRequired)
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location);
            propman = new PropMan(configuration.AppSettings.Settings);
            if (configurationRequired && propman[App_Title_PN] == null)
            {
                throw new InitException("The program's settings give no " + App_Title_PN + ".");
            }
            controller = new Controller(propman);
            locMgr = new LanguageManager();
            appRegKey = Registry.CurrentUser.CreateSubKey(@"Software\" + GetType().Assembly.GetName().Name);
            registry = new RegistryPropsReader(appRegKey);
            provider = new PropsProvider(registry);
            appPersonalProfileDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string themesFolder = Path.Combine(appPath, "Themes");
            availableThemes = Directory.GetFiles(themesFolder, "*.theme").Select(Path.GetFileNameWithoutExtension).ToList();
            themeLoader = new ThemeLoader(themesFolder);
        }

        public void SetSplash(Splash splash)
        {
            this.splash = splash;
        }

        protected override void OnShown(EventArgs e)
        {
            if (splash != null)
            {
                splash.Close();
            }
            base.OnShown(e);
        }

        public PropsProvider GetProvider()
        {
            return provider;
        }

        /// <summary>Puts the loaded theme's colours on the window.</summary>
        protected void SetTheme(bool refresh)
        {
            BackColor = themeLoader.BackColor;
            ForeColor = themeLoader.ForeColor;
            if (refresh)
            {
                Refresh();
            }
        }

        /// <summary>There is no subscription service here: none is found, and the program stays unsubscribed.</summary>
        protected void ReadSubscriptionInfo(bool refresh)
        {
        }
    }

    public class Controller
    {
        /// <summary>The prefix of the names of UI settings.</summary>
        public static readonly string UI_EN = "UI_";

        public Controller(PropMan propMan)
        {
            PropMan = propMan;
        }

        public PropMan PropMan { get; private set; }
    }

    /// <summary>The program's settings by name.</summary>
    public class PropMan
    {
        private readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public PropMan(KeyValueConfigurationCollection settings)
        {
            foreach (KeyValueConfigurationElement setting in settings)
            {
                props[setting.Key] = setting.Value;
            }
        }

        public object this[string name]
        {
            get
            {
                object value;
                props.TryGetValue(name, out value);
                return value;
            }
        }

        /// <summary>An instance of the type that the setting names (assembly-qualified), or null without the setting.</summary>
        public object GetCodeObject(string name)
        {
            string typeName = this[name] as string;
            return typeName == null ? null : Activator.CreateInstance(Type.GetType(typeName, true));
        }
    }

    public static class ExtensionMethods
    {
        /// <summary>Keeps the stored value, or stores the default when none is stored.</summary>
        public static void AddStorableValue(this IPropsSaveToHelper helper, Defs.PN name, object defaultValue)
        {
            PropsProvider provider = (PropsProvider)helper;
            if (!provider.Reader.IsValueExists(name.ToString()))
            {
                Set(provider, name, defaultValue);
            }
        }

        /// <summary>Stores the value for the next start.</summary>
        public static void Set(this PropsProvider provider, Defs.PN name, object value)
        {
            provider.Reader.Key.SetValue(name.ToString(), value);
            provider.Reader.Key.Flush();
        }
    }

    /// <summary>The program ships one language, so only the culture is set.</summary>
    public class LanguageManager
    {
        public void ApplyCultureForAll(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture ?? CultureInfo.CurrentUICulture;
        }
    }

    /// <summary>Reads a theme file: lines of BackColor=, ForeColor= (HTML colours) and Borderless=.</summary>
    public class ThemeLoader
    {
        private readonly string folder;

        public ThemeLoader(string folder)
        {
            this.folder = folder;
        }

        public Color BackColor { get; private set; }

        public Color ForeColor { get; private set; }

        public bool IsBorderless { get; private set; }

        public bool Load(string id)
        {
            try
            {
                Dictionary<string, string> theme = File.ReadAllLines(Path.Combine(folder, id + ".theme"))
                    .Select(line => line.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2)
                    .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
                BackColor = ColorTranslator.FromHtml(theme["BackColor"]);
                ForeColor = ColorTranslator.FromHtml(theme["ForeColor"]);
                IsBorderless = bool.Parse(theme["Borderless"]);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
