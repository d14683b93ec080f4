// Stand-in for the DVDVideoSoft.Utils framework library, which can't be had here: the splash,
// program names, settings kept in the registry, the item for a listed file (its duration read
// by TagLibSharp) and the window adjuster.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DVDVideoSoft.AppFxApi;
using Microsoft.Win32;

namespace DVDVideoSoft.Utils
{
    /// <summary>A borderless window showing a picture while the program starts.</summary>
    public class Splash : Form
    {
        public static Splash ShowSplash(string name, Bitmap bitmap)
        {
            Splash splash = new Splash
            {
                Text = name,
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                BackgroundImage = bitmap,
                ClientSize = bitmap.Size,
                ShowInTaskbar = false
            };
            splash.Show();
            splash.Refresh();
            return splash;
        }
    }

    public static class Programs
    {
        /// <summary>The program's name with its words split at capitals.</summary>
        public static string GetHumanName(string programName)
        {
            return Regex.Replace(programName, "(?<=[a-z0-9])(?=[A-Z])", " ");
        }

        /// <summary>The program's words in lower case joined by hyphens.</summary>
        public static string GetProgramPageUrlSubstring(string programName)
        {
            return GetHumanName(programName).ToLowerInvariant().Replace(' ', '-');
        }
    }

    /// <summary>Reads the values of a registry key.</summary>
    public class RegistryPropsReader
    {
        public RegistryPropsReader(RegistryKey key)
        {
            Key = key;
        }

        public RegistryKey Key { get; private set; }

        public string GetValue(string name, string defaultValue)
        {
            return Key.GetValue(name, defaultValue).ToString();
        }

        public bool IsValueExists(string name)
        {
            return Key.GetValue(name) != null;
        }
    }

    /// <summary>Named values kept in a registry key.</summary>
    public class PropsProvider : IPropsSaveToHelper
    {
        public PropsProvider(RegistryPropsReader reader)
        {
            Reader = reader;
        }

        internal RegistryPropsReader Reader { get; private set; }
    }

    /// <summary>A file in the list, with its duration as the file gives it.</summary>
    public class ConversionItem
    {
        public ConversionItem(string file)
        {
            using (TagLib.File media = TagLib.File.Create(file))
            {
                Duration = media.Properties.Duration;
            }
        }

        public TimeSpan Duration { get; private set; }
    }

    /// <summary>Fits a form's border to its theme and lays it out again.</summary>
    public class Adjuster
    {
        private Form form;

        public bool Initialized { get; private set; }

        public void Init(Form form)
        {
            this.form = form;
            Initialized = true;
        }

        public void Adjust(bool borderless, bool sizable)
        {
            form.FormBorderStyle = borderless ? FormBorderStyle.None : sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
        }

        public void Reset()
        {
            form.PerformLayout();
        }
    }
}
