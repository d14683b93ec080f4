/*
 * xUnit tests that build the program's main window in this process and check what start-up makes
 * of the settings, the presets, the registry key and the themes, plus one test that runs a copy of
 * the program under mono and reads what a test extender prints. The tests share the program's
 * registry key and the files beside the program (Presets.xml is moved away, Test.theme is
 * written), so parallel runs are turned off. Each test starts from an emptied key and its own
 * temporary work folder, and the work folder is removed afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.Utils;
using Microsoft.Win32;
using NLog;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FreeVideoToApp.Tests
{
    public class MainTests : IDisposable
    {
        /// <summary>
        /// The folder of the assembly holding Main, where the program's config, Presets.xml and
        /// Themes folder sit.
        /// </summary>
        private static readonly string ProgramFolder = Path.GetDirectoryName(typeof(Main).Assembly.Location);
        /// <summary>
        /// The same key that DvsMain.Init opens, Software\ plus the assembly name; CreateSubKey
        /// opens it if it already exists.
        /// </summary>
        private readonly RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\FreeVideoToApp");
        /// <summary>
        /// A GUID in "N" format is 32 hex digits with no hyphens, so each test gets its own folder
        /// name.
        /// </summary>
        private readonly string work = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public MainTests()
        {
            // Stored values such as LastPresetIndex or CurrentTheme would otherwise carry over
            // from earlier tests or runs.
            foreach (string name in key.GetValueNames())
            {
                key.DeleteValue(name);
            }
            Directory.CreateDirectory(work);
        }

        public void Dispose()
        {
            Directory.Delete(work, true);
        }

        [Fact]
        public void StartUpBuildsTheWindowFromTheSettingsAndPresets()
        {
            // The title expected here is the text Programs.GetHumanName gives for
            // "FreeVideoToApp", split at the capitals.
            using (Main main = new Main())
            {
                Assert.Equal("Free Video To App", main.Text);
                Assert.NotNull(main.Icon);
                Assert.Equal(new[] { "Name", "Duration" }, List(main).Columns.Cast<ColumnHeader>().Select(column => column.Text));
                // The presets must appear in the order Presets.xml lists them.
                Assert.Equal(new object[] { "MP4 - H.264 video, AAC audio", "AVI - MPEG-4 video, MP3 audio", "MP3 - 192 kbps", "WAV - 44.1 kHz stereo" },
                    Find<ComboBox>(main, "presetComboBox").Items.Cast<object>());
            }
        }

        [Fact]
        public void MissingPresetsStopStartUpWithInitException()
        {
            string presets = Path.Combine(ProgramFolder, "Presets.xml");
            // Without the file, PresetCollection.Load catches the load error and gives null, which
            // start-up has to turn into this InitException; finally puts the file back for the
            // other tests.
            File.Move(presets, presets + ".away");
            try
            {
                Assert.Equal("Presets could not be loaded.", Assert.Throws<InitException>(() => new Main()).Message);
            }
            finally
            {
                File.Move(presets + ".away", presets);
            }
        }

        [Fact]
        public void OutputFolderIsStoredOrPersonalWithTheWorkDirReplaced()
        {
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            using (Main main = new Main())
            {
                Assert.Equal(personal, Find<TextBox>(main, "outputFolderTextBox").Text);
            }
            // The first start, with nothing stored, must store the Personal folder it showed.
            Assert.Equal(personal, key.GetValue("LastOutputFolder"));

            // %DVS_WORK_DIR% is to be replaced by the program folder with the rest kept, e.g.
            // "/opt/app" plus "/out" gives "/opt/app/out".
            key.SetValue("LastOutputFolder", "%DVS_WORK_DIR%/out");
            using (Main main = new Main())
            {
                TextBox box = Find<TextBox>(main, "outputFolderTextBox");
                Assert.Equal(ProgramFolder + "/out", box.Text);
                Assert.Equal(box.Text, Field<ToolTip>(main, "toolTip").GetToolTip(box));
            }

            key.SetValue("LastOutputFolder", work);
            using (Main main = new Main())
            {
                Assert.Equal(work, Find<TextBox>(main, "outputFolderTextBox").Text);
            }
        }

        [Fact]
        public void ChosenPresetIsSelectedAtTheNextStartAndOneTooFarSelectsTheFirst()
        {
            // The index chosen here must be kept by the time this window is disposed, so the next
            // start can select it again.
            using (Main main = Shown(new Main()))
            {
                Find<ComboBox>(main, "presetComboBox").SelectedIndex = 1;
            }
            using (Main main = Shown(new Main()))
            {
                Assert.Equal(1, Find<ComboBox>(main, "presetComboBox").SelectedIndex);
            }

            // Four presets give indexes 0 to 3, so a stored 4 is one past the end and must fall
            // back to 0.
            key.SetValue("LastPresetIndex", 4);
            using (Main main = Shown(new Main()))
            {
                Assert.Equal(0, Find<ComboBox>(main, "presetComboBox").SelectedIndex);
            }
        }

        [Fact]
        public void StoredThemeIsUsedWhileItExistsElseTheDefault()
        {
            string theme = Path.Combine(ProgramFolder, "Themes", "Test.theme");
            // ThemeLoader.Load reads these key=value lines, and Borderless=true is expected to
            // become FormBorderStyle.None.
            File.WriteAllText(theme, "BackColor=#102030\nForeColor=#FFFFFF\nBorderless=true\n");
            try
            {
                key.SetValue("CurrentTheme", "Test");
                using (Main main = Shown(new Main()))
                {
                    Assert.Equal(Color.FromArgb(0x10, 0x20, 0x30).ToArgb(), main.BackColor.ToArgb());
                    Assert.Equal(FormBorderStyle.None, main.FormBorderStyle);
                }
            }
            finally
            {
                File.Delete(theme);
            }
            // The key still names "Test", but the file is gone, so the start must fall back to the
            // default theme.
            using (Main main = Shown(new Main()))
            {
                Assert.Equal(Color.FromArgb(0xF3, 0xF3, 0xF3).ToArgb(), main.BackColor.ToArgb());
                Assert.Equal(FormBorderStyle.Sizable, main.FormBorderStyle);
            }
        }

        [Fact]
        public void CommandLineFilesAreListedAndTheExtenderHidesMenuItems()
        {
            string program = Path.Combine(work, "program");
            // The work copy lets the config be changed without touching the shared program folder.
            CopyFolder(ProgramFolder, program);
            string config = Path.Combine(program, "FreeVideoToApp.exe.config");
            // ext_impl names ReportingExtender, which the started program creates from its config.
            File.WriteAllText(config, File.ReadAllText(config).Replace("</appSettings>",
                "<add key=\"ext_impl\" value=\"" + typeof(ReportingExtender).AssemblyQualifiedName + "\" /></appSettings>"));
            WriteWav(Path.Combine(work, "a.wav"), 2);
            WriteWav(Path.Combine(work, "b.wav"), 65);
            File.WriteAllText(Path.Combine(work, "c.txt"), "not a media file");
            WriteWav(Path.Combine(work, "d.wav"), 1);

            // The missing file is left out, the last row listed (b.wav) is selected, 65 seconds
            // shows as 00:01:05, and the extender's ItemsToHide hides remove and clear.
            Assert.Equal(new[] { "a.wav 00:00:02 False", "b.wav 00:01:05 True", "add True", "remove False", "clear False" },
                Run(program, "a.wav", "b.wav", "missing.wav"));
            // Listing is expected to stop at c.txt, which is not a media file: d.wav is absent
            // even though it is valid, so a.wav is the last row and is selected.
            Assert.Equal(new[] { "a.wav 00:00:02 True", "add True", "remove False", "clear False" },
                Run(program, "a.wav", "c.txt", "d.wav"));
        }

        [Fact]
        public void MenuRemovesTheSelectedRowAndClearsTheList()
        {
            WriteWav(Path.Combine(work, "a.wav"), 1);
            WriteWav(Path.Combine(work, "b.wav"), 2);
            using (Main main = Shown(new Main()))
            {
                ListView list = List(main);
                // Removes any rows that start-up put there, so only the two added files remain.
                list.Items.Clear();
                // AddItemToList is private, so it is called by reflection with full paths.
                MethodInfo addItemToList = typeof(Main).GetMethod("AddItemToList", BindingFlags.Instance | BindingFlags.NonPublic);
                addItemToList.Invoke(main, new object[] { Path.Combine(work, "a.wav") });
                addItemToList.Invoke(main, new object[] { Path.Combine(work, "b.wav") });
                // The list behind the rows must stay in step with them through remove and clear.
                var items = Field<System.Collections.Generic.IList<ConversionItem>>(main, "conversionItems");
                list.Items[0].Selected = true;

                MenuItem(list, "remove").PerformClick();
                Assert.Equal(new[] { "b.wav" }, list.Items.Cast<ListViewItem>().Select(row => row.Text));
                // After a.wav is removed, only b.wav remains, and its item must hold the 2 seconds
                // written for it.
                Assert.Equal(TimeSpan.FromSeconds(2), Assert.Single(items).Duration);

                MenuItem(list, "clear").PerformClick();
                Assert.Empty(list.Items);
                Assert.Empty(items);
            }
        }

        private static string[] Run(string program, params string[] files)
        {
            // The paths are relative to the working directory, so "../a.wav" resolves to a file in
            // the work folder beside the copied program.
            ProcessStartInfo start = new ProcessStartInfo("mono", "FreeVideoToApp.exe " + string.Join(" ", files.Select(file => "../" + file)))
            {
                WorkingDirectory = program,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process child = Process.Start(start))
            {
                // Without a window manager the window is never activated and the program stays open.
                if (!child.WaitForExit(60000))
                {
                    child.Kill();
                }
                // The output is read only after the exit or kill; splitting on '\n' and dropping
                // empty entries leaves one entry per printed line.
                return child.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        private static Main Shown(Main main)
        {
            main.Show();
            // DoEvents handles the queued messages, so the Shown handlers run before the test goes
            // on.
            Application.DoEvents();
            return main;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws unless exactly one control with that name exists anywhere beneath the
            // parent.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static ListView List(Main main)
        {
            return Find<ListView>(main, "filesListView");
        }

        private static ToolStripItem MenuItem(ListView list, string tag)
        {
            // Menu items are found by their Tag, the same strings that ItemsToHide names.
            return list.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(item => (string)item.Tag == tag);
        }

        private static T Field<T>(Main main, string name)
        {
            // Reads a private instance field of Main by its name.
            return (T)typeof(Main).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
        }

        /// <summary>
        /// Copies files and subfolders recursively, so the Themes folder comes along too.
        /// </summary>
        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string folder in Directory.GetDirectories(from))
            {
                CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
            }
        }

        /// <summary>Writes a silent mono 8 kHz 16-bit PCM WAV file.</summary>
        private static void WriteWav(string path, int seconds)
        {
            // 8000 samples a second at 2 bytes each, e.g. 2 seconds gives 32000 data bytes.
            int dataLength = seconds * 8000 * 2;
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write("RIFF".ToCharArray());
                // The RIFF size is the file length less 8: the remaining 36 header bytes plus the
                // data.
                writer.Write(36 + dataLength);
                writer.Write("WAVEfmt ".ToCharArray());
                // The fmt chunk is 16 bytes: format 1 (PCM), 1 channel, 8000 Hz, 16000 bytes a
                // second, a block align of 2 and 16 bits.
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(8000);
                writer.Write(8000 * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write("data".ToCharArray());
                writer.Write(dataLength);
                writer.Write(new byte[dataLength]);
            }
        }
    }

    /// <summary>
    /// An extender for the started program: once the program has taken in its command-line files,
    /// it prints the list's rows and which menu items stay available, then closes the window.
    /// </summary>
    public class ReportingExtender : IAppExtender
    {
        public void Init(Logger log, Form form, LanguageManager locMgr, PropsProvider provider, RegistryKey appRegKey)
        {
            // Activation is expected to come only after start-up has listed the command-line
            // files, so the report shows the final state.
            form.Activated += (sender, e) =>
            {
                ListView list = (ListView)form.Controls.Find("filesListView", true).Single();
                foreach (ListViewItem row in list.Items)
                {
                    // SubItems[1] is the Duration column.
                    Console.WriteLine(row.Text + " " + row.SubItems[1].Text + " " + row.Selected);
                }
                foreach (ToolStripItem item in list.ContextMenuStrip.Items)
                {
                    Console.WriteLine(item.Tag + " " + item.Available);
                }
                // Closing through BeginInvoke lets the handler return first; the window then
                // closes and the process can exit.
                form.BeginInvoke(new Action(form.Close));
            };
        }

        public void DoAction(Defs.ACT action, Form form, object argument, object helper)
        {
        }

        public object Get(Defs.PN name)
        {
            // Tags to hide are joined by '|'; the extender returns null for every other setting.
            return name == Defs.PN.ItemsToHide ? "remove|clear" : null;
        }
    }
}
