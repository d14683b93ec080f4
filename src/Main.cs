/*
 * A Windows Forms main window that collects media files into a list, lets the user pick a
 * conversion preset and an output folder, and keeps those choices through a property provider and
 * the registry. The constructor builds the controls and loads presets from Presets.xml in the
 * application folder; Init then runs base setup and InitSettings, which chooses an extender, fills
 * the preset box and registers stored values. On Load the theme, extender changes, column widths
 * and stored preset are applied, Shown hides context menu items the extender names, and the first
 * Activated adds files given on the command line. List view rows and conversionItems are matched
 * by index, so adding, removing and clearing each change both lists.
 */
using DVDVideoSoft.AppFx;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.AVConverter;
using DVDVideoSoft.Controls;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.PresetEditor;
using DVDVideoSoft.Utils;
using DVDVideoSoft.VideoUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace FreeVideoToApp
{
    public sealed partial class Main : DvsMain
    {
        /// <summary>
        /// Set on first activation when the command line has any argument, even one that is not an
        /// existing file; it decides whether the file list gets focus.
        /// </summary>
        private bool hasStartupFiles;
        private PresetCollection presets;
        private IAVConverter converter;
        private IMediaTagsWriter tagsWriter;
        private IAppExtender extender;
        /// <summary>
        /// True from the constructor until the first Activated event, so command-line files are
        /// added only once.
        /// </summary>
        private bool firstActivation;
        private object lockObject;
        private string currentFile;
        private ResourceManager resourceManager;
        private ResourceManager commonResourceManager;
        private FormProgress progressForm;
        private OptionsForm optionsForm;
        private NameFormatForm nameFormatForm;
        private TagsForm tagsForm;
        private IPresetEditor presetEditor;
        private AudioFilePlayer audioPlayer;
        private IProgressDlg progressDlg;
        private PropsProvider settingsProvider;
        private PropsProvider userSettingsProvider;
        private PropsProvider presetProvider;
        /// <summary>
        /// Parallel to filesListView rows: item i here belongs to row i there.
        /// </summary>
        private IList<ConversionItem> conversionItems;
        private Adjuster adjuster;
        private ToolTip toolTip;
        private bool initialized;
        private int currentItemIndex;
        private int convertedCount;
        private int failedCount;
        private bool isConverting;
        private bool isCancelled;
        private int totalItems;
        private IList<Control> themedControls;
        private System.ComponentModel.IContainer components;
        private TextBox outputFolderTextBox;
        private Button editPresetButton;
        private Button browseButton;
        private FolderBrowserDialog folderBrowserDialog;
        private Button addFilesButton;
        private OpenFileDialog openFileDialog;
        private SkinListView filesListView;
        private ColumnHeader nameColumn;
        private ColumnHeader infoColumn;
        private Button playButton;
        private Button tagsButton;
        private Button removeButton;
        private Button clearButton;
        private Label presetLabel;
        private Label sizeHintLabel;
        private ContextMenuStrip filesContextMenu;
        private ToolStripMenuItem removeMenuItem;
        private ToolStripMenuItem renameMenuItem;
        private ToolStripMenuItem clearMenuItem;
        private ToolStripMenuItem tagsMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem addMenuItem;
        private SaveFileDialog saveFileDialog;
        private ToolStripMenuItem openFolderMenuItem;
        private OpenFileDialog openPresetDialog;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem aboutMenuItem;
        private ComboBox presetComboBox;
        private DoubleCombo formatCombo;
        private Button convertButton;
        private Button optionsButton;
        private Button helpButton;
        private Timer progressTimer;
        private Button infoButton;
        private Label statusLabel;
        private Label outputFolderLabel;
        private ToolStripMenuItem zipMenuItem;
        private ToolTip hintToolTip;
        private Timer animationTimer;
        private ToolStripMenuItem playMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem settingsMenuItem;

        public Main()
        {
            // Controls must exist first, because Init and InitSettings write to presetComboBox and
            // outputFolderTextBox.
            InitializeComponent();
            firstActivation = true;
            adjuster = new Adjuster();
            conversionItems = new List<ConversionItem>();
            // Init throws InitException when presets is null, so the presets are loaded before
            // Init runs.
            presets = PresetCollection.Load(Path.Combine(appPath, "Presets.xml"));
            Init(true);
        }

        /// <summary>
        /// Runs base initialization, sets the icon and a title read from the property manager,
        /// checks the presets, then runs InitSettings.
        /// </summary>
        public override void Init(bool configurationRequired)
        {
            if (DvsMain.Log.IsTraceEnabled)
            {
                DvsMain.Log.Trace("Main.Init started");
            }
            base.Init(configurationRequired);
            Icon = FreeVideoToApp.Properties.Resources.FormIcon;
            Text = controller.PropMan[DvsMain.App_Title_PN] as string;
            if (presets == null)
            {
                throw new InitException("Presets could not be loaded.");
            }
            if (DvsMain.Log != null)
            {
                InitSettings();
            }
            // Reached only when none of the steps above threw.
            initialized = true;
            if (DvsMain.Log.IsTraceEnabled)
            {
                DvsMain.Log.Trace("Main.Init finished");
            }
        }

        private void InitSettings()
        {
            // The "as" cast yields null for a missing object or one of another type; DummyExtender
            // replaces null below, so later extender calls need no null checks.
            extender = propman.GetCodeObject("ext_impl") as IAppExtender;
            GetProvider();
            if (extender == null)
            {
                extender = new DummyExtender();
            }
            FillPresetComboBox();
            GetProvider().AddStorableValue(Defs.PN.LastPresetIndex, 0);
            GetProvider().AddStorableValue(Defs.PN.LastCategoryIndex, 0);
            // Only a real extender is initialized; the DummyExtender fallback skips this call.
            if (!(extender is DummyExtender))
            {
                if (DvsMain.Log.IsTraceEnabled)
                {
                    DvsMain.Log.Trace("Initializing application extender");
                }
                extender.Init(DvsMain.Log, this, locMgr, GetProvider(), appRegKey);
            }
            outputFolderTextBox.ReadOnly = true;
            // appPersonalProfileDir is passed as the fallback when the registry holds no folder.
            string lastOutputFolder = registry.GetValue(Defs.PN.LastOutputFolder.ToString(), appPersonalProfileDir);
            // The placeholder is expanded to the application path, so "%DVS_WORK_DIR%\out" becomes
            // appPath followed by "\out".
            if (lastOutputFolder.Contains("%DVS_WORK_DIR%"))
            {
                lastOutputFolder = lastOutputFolder.Replace("%DVS_WORK_DIR%", appPath);
            }
            // With no stored value, the profile folder is set through the provider.
            if (!registry.IsValueExists(Defs.PN.LastOutputFolder.ToString()))
            {
                GetProvider().Set(Defs.PN.LastOutputFolder, appPersonalProfileDir);
            }
            outputFolderTextBox.Text = lastOutputFolder;
            UpdateOutputFolderToolTip(outputFolderTextBox, new EventArgs());
            // Registered after the text box is filled, so GetOutputFolder returns the folder just
            // shown.
            GetProvider().AddStorableValue(Defs.PN.LastOutputFolder, GetOutputFolder());
            // A separate provider for program-wide settings, read from appRegKey.
            settingsProvider = new PropsProvider(new RegistryPropsReader(appRegKey));
            settingsProvider.AddStorableValue(Defs.PN.CreateITunesPlaylist, 1);
            settingsProvider.AddStorableValue(Defs.PN.ShutDown, 0);
            settingsProvider.AddStorableValue(Defs.PN.CurrentTheme, DvsMain.DefaultThemeId);
        }

        private void OnMainFormLoad(object sender, EventArgs e)
        {
            if (DvsMain.Log.IsTraceEnabled)
            {
                DvsMain.Log.Trace("Loading theme");
            }
            // The stored theme is loaded only when it is among availableThemes; otherwise
            // themeLoaded stays false.
            currentTheme = registry.GetValue(DvsMain.CurrentTheme_RN, DvsMain.DefaultThemeId);
            bool themeLoaded = false;
            if (availableThemes.Contains(currentTheme))
            {
                themeLoaded = themeLoader.Load(currentTheme);
            }
            if (DvsMain.Log.IsTraceEnabled)
            {
                DvsMain.Log.Trace("Applying extender to form");
            }
            extender.DoAction(Defs.ACT.ModifyForm, this, null, themeLoader);
            presetComboBox.SelectedIndexChanged += new EventHandler(OnPresetComboBoxSelectedIndexChanged);
            locMgr.ApplyCultureForAll(null);
            using (Graphics graphics = filesListView.CreateGraphics())
            {
                // Width of "00:00:00" in the list font, cut to whole pixels and scaled by 1.3; a
                // 50-pixel string gives a 65-pixel column.
                infoColumn.Width = (int)((int)graphics.MeasureString("00:00:00", filesListView.Font).Width * 1.3);
            }
            // The name column takes the rest minus 4 pixels; a 476-pixel list with a 65-pixel info
            // column gives 407.
            nameColumn.Width = filesListView.Width - infoColumn.Width - 4;
            if (!adjuster.Initialized)
            {
                adjuster.Init(this);
            }
            // Adjust runs only when Init above succeeded, now or on an earlier Load.
            if (adjuster.Initialized)
            {
                adjuster.Adjust(themeLoader.IsBorderless, true);
            }
            // Falls back to the default theme when the stored one did not load; if neither loads,
            // SetTheme is not called.
            if (themeLoaded)
            {
                SetTheme(true);
            }
            else if (availableThemes.Contains(DvsMain.DefaultThemeId) && themeLoader.Load(DvsMain.DefaultThemeId))
            {
                SetTheme(true);
            }
            SetControlsEnabled(true);
            // The selection handler was attached above, so choosing the stored preset writes its
            // index back through the provider.
            SelectStoredPreset();
            if (DvsMain.formSetProgress != null)
            {
                if (DvsMain.Log.IsTraceEnabled)
                {
                    DvsMain.Log.Trace("Setting progress form");
                }
                extender.DoAction(Defs.ACT.SetProgressForm, this, DvsMain.formSetProgress, null);
            }
            if (DvsMain.Log.IsTraceEnabled)
            {
                DvsMain.Log.Trace("Main form loaded");
            }
        }

        private void OnMainFormShown(object sender, EventArgs e)
        {
            if (DvsMain.Log.IsTraceEnabled)
            {
                DvsMain.Log.Trace("Main form shown");
            }
            extender.DoAction(Defs.ACT.OnShown, this, null, null);
            // A null result means nothing is hidden.
            object itemsToHide = extender.Get(Defs.PN.ItemsToHide);
            if (itemsToHide == null)
            {
                return;
            }
            // Names are split on '|' and matched against each item's Tag, not its text, so
            // "add|clear" hides the items tagged "add" and "clear".
            string[] names = ((string)itemsToHide).Split('|');
            for (int i = 0; i < names.Length; i++)
            {
                string itemName = names[i];
                foreach (ToolStripItem item in filesContextMenu.Items)
                {
                    if (object.Equals(item.Tag, itemName))
                    {
                        item.Visible = false;
                    }
                }
            }
        }

        private void GetCommandLineFiles(IList<string> files)
        {
            // The first element is the program itself, so copying starts at index 1; the list is
            // cleared first so it holds only arguments.
            string[] args = Environment.GetCommandLineArgs();
            files.Clear();
            for (int i = 1; i < args.Length; i++)
            {
                files.Add(args[i]);
            }
        }

        private void OnMainFormActivated(object sender, EventArgs e)
        {
            if (!firstActivation)
            {
                return;
            }
            firstActivation = false;
            List<string> files = new List<string>();
            GetCommandLineFiles(files);
            hasStartupFiles = files.Count > 0;
            // An exception from any file ends the loop; files added before it stay in the list and
            // no message is shown.
            try
            {
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        AddItemToList(file);
                    }
                }
            }
            catch
            {
            }
            // Selecting the last row lets FocusFilesList scroll to it.
            if (filesListView.Items.Count > 0)
            {
                filesListView.Items[filesListView.Items.Count - 1].Selected = true;
            }
            adjuster.Reset();
            if (hasStartupFiles)
            {
                FocusFilesList(null, null);
            }
        }

        private void AddItemToList(string file)
        {
            // The item is built before anything is added, so if its constructor throws, neither
            // list changes and the caller can report the file.
            ConversionItem item = new ConversionItem(file);
            conversionItems.Add(item);
            // The row shows the file name and the item's duration as two-digit hours, minutes and
            // seconds.
            filesListView.Items.Add(new ListViewItem(new string[] { (string)GetPathFileName(file), item.Duration.ToString(@"hh\:mm\:ss") }));
        }

        /// <summary>
        /// Has an event-handler signature; OnMainFormActivated calls it with null arguments.
        /// </summary>
        private void FocusFilesList(object sender, EventArgs e)
        {
            // Scrolls the first selected row into view before focusing the list.
            if (filesListView.SelectedIndices.Count > 0)
            {
                EnsureIndexVisible(filesListView, filesListView.SelectedIndices[0]);
            }
            FocusControl(filesListView);
        }

        private void OnAddMenuItemClick(object sender, EventArgs e)
        {
            // Cancelling the dialog adds nothing.
            if (ShowCommonDialogOwned(openFileDialog, this) != DialogResult.OK)
            {
                return;
            }
            // Files that can't be read are skipped and named in one warning, as "a.txt, b.doc".
            System.Text.StringBuilder notOpened = new System.Text.StringBuilder();
            foreach (string file in (string[])GetFileNames(openFileDialog))
            {
                try
                {
                    AddItemToList(file);
                }
                catch
                {
                    // Each failed name is followed by ", ".
                    notOpened.Append((string)Concat3(GetPathFileName(file), ", ", null));
                }
            }
            if (GetBuilderLength(notOpened) > 0)
            {
                // Drops the trailing ", " left by the last name, so "a.txt, b.doc, " becomes
                // "a.txt, b.doc".
                RemoveFromBuilder(notOpened, GetBuilderLength(notOpened) - 2, 2);
                ShowOwnedMessageBox(this, Concat3(GetFilesNotOpenedText(), Environment.NewLine, notOpened.ToString()), GetWarningText(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void OnRemoveMenuItemClick(object sender, EventArgs e)
        {
            // Rows and items share their indexes, so both are removed from the end.
            for (int i = filesListView.Items.Count - 1; i >= 0; i--)
            {
                // Walking forward would shift the next row into index i after a removal and skip
                // it.
                if (filesListView.Items[i].Selected)
                {
                    filesListView.Items.RemoveAt(i);
                    conversionItems.RemoveAt(i);
                }
            }
        }

        private void OnClearMenuItemClick(object sender, EventArgs e)
        {
            // conversionItems is cleared as well so it stays matched to the empty list view.
            ClearListItems(filesListView.Items);
            conversionItems.Clear();
        }

        /// <summary>
        /// Fills the preset box with the names of the loaded presets.
        /// </summary>
        private void FillPresetComboBox()
        {
            // The preset objects themselves are added; the box shows each one's ToString text.
            presetComboBox.Items.AddRange(presets.ToArray());
        }

        /// <summary>
        /// Selects the stored preset, or the first one when the stored index is past the end.
        /// </summary>
        private void SelectStoredPreset()
        {
            // A stored "3" with five presets selects index 3; a stored "7" selects 0.
            int index = int.Parse(registry.GetValue(Defs.PN.LastPresetIndex.ToString(), "0"));
            presetComboBox.SelectedIndex = index < presetComboBox.Items.Count ? index : 0;
        }

        private void OnPresetComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Each change of selection is stored, including the one made at load.
            GetProvider().Set(Defs.PN.LastPresetIndex, presetComboBox.SelectedIndex);
        }

        private string GetOutputFolder()
        {
            // The text box is read-only, so its text changes only through code.
            return outputFolderTextBox.Text;
        }

        private void UpdateOutputFolderToolTip(object sender, EventArgs e)
        {
            // The tooltip repeats the full folder text.
            SetToolTip(toolTip, outputFolderTextBox, GetOutputFolder());
        }

        /// <summary>
        /// Only the file list, the preset box and the output folder box are switched.
        /// </summary>
        private void SetControlsEnabled(bool enabled)
        {
            filesListView.Enabled = enabled;
            presetComboBox.Enabled = enabled;
            outputFolderTextBox.Enabled = enabled;
        }

        /// <summary>
        /// Builds the controls and wires the form's events; the menu item Tag values are the names
        /// OnMainFormShown compares against.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            filesListView = new SkinListView();
            nameColumn = new ColumnHeader();
            infoColumn = new ColumnHeader();
            filesContextMenu = new ContextMenuStrip(components);
            addMenuItem = new ToolStripMenuItem();
            removeMenuItem = new ToolStripMenuItem();
            clearMenuItem = new ToolStripMenuItem();
            presetLabel = new Label();
            presetComboBox = new ComboBox();
            outputFolderLabel = new Label();
            outputFolderTextBox = new TextBox();
            toolTip = new ToolTip(components);
            openFileDialog = new OpenFileDialog();
            filesContextMenu.SuspendLayout();
            SuspendLayout();
            nameColumn.Text = "Name";
            infoColumn.Text = "Duration";
            filesListView.Name = "filesListView";
            filesListView.View = View.Details;
            filesListView.FullRowSelect = true;
            filesListView.HideSelection = false;
            filesListView.Columns.AddRange(new ColumnHeader[] { nameColumn, infoColumn });
            filesListView.ContextMenuStrip = filesContextMenu;
            filesListView.Location = new Point(12, 12);
            filesListView.Size = new Size(476, 230);
            filesListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            addMenuItem.Name = "addMenuItem";
            addMenuItem.Text = "Add...";
            addMenuItem.Tag = "add";
            addMenuItem.Click += new EventHandler(OnAddMenuItemClick);
            removeMenuItem.Name = "removeMenuItem";
            removeMenuItem.Text = "Remove";
            removeMenuItem.Tag = "remove";
            removeMenuItem.Click += new EventHandler(OnRemoveMenuItemClick);
            clearMenuItem.Name = "clearMenuItem";
            clearMenuItem.Text = "Clear";
            clearMenuItem.Tag = "clear";
            clearMenuItem.Click += new EventHandler(OnClearMenuItemClick);
            filesContextMenu.Name = "filesContextMenu";
            filesContextMenu.Items.AddRange(new ToolStripItem[] { addMenuItem, removeMenuItem, clearMenuItem });
            presetLabel.Name = "presetLabel";
            presetLabel.Text = "Preset:";
            presetLabel.Location = new Point(12, 257);
            presetLabel.AutoSize = true;
            presetLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            presetComboBox.Name = "presetComboBox";
            presetComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            presetComboBox.Location = new Point(110, 254);
            presetComboBox.Size = new Size(378, 21);
            presetComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            outputFolderLabel.Name = "outputFolderLabel";
            outputFolderLabel.Text = "Output folder:";
            outputFolderLabel.Location = new Point(12, 290);
            outputFolderLabel.AutoSize = true;
            outputFolderLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            outputFolderTextBox.Name = "outputFolderTextBox";
            outputFolderTextBox.Location = new Point(110, 287);
            outputFolderTextBox.Size = new Size(378, 20);
            outputFolderTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            openFileDialog.Multiselect = true;
            ClientSize = new Size(500, 320);
            Controls.AddRange(new Control[] { filesListView, presetLabel, presetComboBox, outputFolderLabel, outputFolderTextBox });
            Name = "Main";
            StartPosition = FormStartPosition.CenterScreen;
            Load += new EventHandler(OnMainFormLoad);
            Shown += new EventHandler(OnMainFormShown);
            Activated += new EventHandler(OnMainFormActivated);
            filesContextMenu.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
