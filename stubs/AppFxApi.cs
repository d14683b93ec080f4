// Stand-in for the DVDVideoSoft.AppFxApi framework library, which can't be had here: the
// setting names, actions, extender contract and exceptions that the program uses.
using System;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using Microsoft.Win32;
using NLog;

namespace DVDVideoSoft.AppFxApi
{
    public static class Defs
    {
        /// <summary>Names of stored settings; a value is kept under its name's text.</summary>
        public enum PN { LastPresetIndex, LastCategoryIndex, LastOutputFolder, CreateITunesPlaylist, ShutDown, CurrentTheme, ItemsToHide }

        /// <summary>What the program asks of its extender.</summary>
        public enum ACT { ModifyForm, SetProgressForm, OnShown }
    }

    /// <summary>Lets a type named in the settings (ext_impl) change the main window.</summary>
    public interface IAppExtender
    {
        void Init(Logger log, Form form, LanguageManager locMgr, PropsProvider provider, RegistryKey appRegKey);

        void DoAction(Defs.ACT action, Form form, object argument, object helper);

        object Get(Defs.PN name);
    }

    /// <summary>The extender used when the settings name none: it does nothing.</summary>
    public class DummyExtender : IAppExtender
    {
        public void Init(Logger log, Form form, LanguageManager locMgr, PropsProvider provider, RegistryKey appRegKey)
        {
        }

        public void DoAction(Defs.ACT action, Form form, object argument, object helper)
        {
        }

        public object Get(Defs.PN name)
        {
            return null;
        }
    }

    /// <summary>Marks a provider whose values are stored.</summary>
    public interface IPropsSaveToHelper
    {
    }

    public class InitException : Exception
    {
        public InitException(string message) : base(message)
        {
        }
    }

    /// <summary>An error that was already reported to the user.</summary>
    public class CaughtAndHandledException : Exception
    {
    }
}
