/*
 * Wraps WinForms, file, text, process and preset-editor operations for the main form in static
 * helpers. Each helper takes its inputs typed as object, casts them to the expected type and
 * performs exactly one property read, property write, event subscription or method call. The
 * helpers keep no state, and the only call order they need is the one the wrapped framework
 * members need, such as pairing list-view update calls. A mismatched argument type fails with
 * InvalidCastException at the cast, and a null receiver fails with NullReferenceException at the
 * member access, since casting null succeeds. Every helper is marked NoInlining, so the JIT keeps
 * each one as a separate call frame instead of folding it into its caller.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FreeVideoToApp
{
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Text;

    using DVDVideoSoft.Controls;
    using DVDVideoSoft.DialogForms;
    using DVDVideoSoft.Resources;
    using DVDVideoSoft.Utils;
    using DVDVideoSoft.AVConverter;
    using DVDVideoSoft.VideoUtils;

    public sealed partial class Main : DVDVideoSoft.AppFx.DvsMain
    {
        /// <summary>
        /// Shows any CommonDialog (open, save or folder browser) modally without an explicit owner.
        /// The returned DialogResult is the only way to tell confirmation from cancellation, so
        /// check it before reading the chosen path or files.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowCommonDialog(object dialog)
        {
            return ((CommonDialog)dialog).ShowDialog();
        }

        /// <summary>
        /// The cast accepts only FolderBrowserDialog, so pass the same folder browser that was
        /// shown through ShowCommonDialog or ShowCommonDialogOwned, not a file dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedPath(object dialog)
        {
            return ((FolderBrowserDialog)dialog).SelectedPath;
        }

        /// <summary>
        /// Returns Control.Focus's own result, which is false when the control cannot take focus,
        /// for example while hidden or disabled. This lets a caller tell whether focus actually
        /// moved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FocusControl(object control)
        {
            return ((Control)control).Focus();
        }

        /// <summary>
        /// Creates every missing level of the path and returns a DirectoryInfo, and it succeeds
        /// without change when the directory already exists. For example, "C:\out\clips" creates
        /// both "out" and "clips" if neither exists. An invalid or inaccessible path throws instead
        /// of returning null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDirectory(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object builder)
        {
            return ((StringBuilder)builder).Length;
        }

        /// <summary>
        /// StringBuilder.Remove edits the builder in place and returns that same builder.
        /// startIndex plus length must not exceed the current length, or it throws
        /// ArgumentOutOfRangeException. Example: for "a, b, " (length 6, from GetBuilderLength),
        /// RemoveFromBuilder(builder, 4, 2) leaves "a, b".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveFromBuilder(object builder, int startIndex, int length)
        {
            return ((StringBuilder)builder).Remove(startIndex, length);
        }

        /// <summary>
        /// Counts through the ICollection&lt;ConversionItem&gt; interface, so a List, an array or
        /// any other collection that implements it passes the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetConversionItemCount(object items)
        {
            return ((System.Collections.Generic.ICollection<DVDVideoSoft.Utils.ConversionItem>)items).Count;
        }

        /// <summary>
        /// With RestoreDirectory true, the dialog restores the process's current directory when it
        /// closes. Browsing therefore does not change how relative paths resolve in the rest of the
        /// program.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRestoreDirectory(object dialog, bool value)
        {
            ((FileDialog)dialog).RestoreDirectory = value;
        }

        /// <summary>
        /// Multiselect lets the dialog return several files, which GetFileNames then reads. The
        /// cast accepts only OpenFileDialog, not save dialogs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMultiselect(object dialog, bool value)
        {
            ((OpenFileDialog)dialog).Multiselect = value;
        }

        /// <summary>
        /// UseWaitCursor shows the wait cursor over this control and its children while the pointer
        /// is over them. It works independently of the application-wide cursor set through
        /// SetCurrentCursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseWaitCursor(object control, bool value)
        {
            ((Control)control).UseWaitCursor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWaitCursor()
        {
            return Cursors.WaitCursor;
        }

        /// <summary>
        /// Replaces the application cursor at once. GetWaitCursor and GetDefaultCursor supply the
        /// two values for bracketing long work, and the default has to be set back explicitly
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentCursor(object cursor)
        {
            Cursor.Current = (Cursor)cursor;
        }

        /// <summary>
        /// Returns a string[] with every selected path, holding one element when Multiselect is
        /// off. It comes back as object, so callers must cast it to string[] before indexing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNames(object dialog)
        {
            return ((FileDialog)dialog).FileNames;
        }

        /// <summary>
        /// Keeps only what follows the last directory separator, so "C:\clips\intro.avi" yields
        /// "intro.avi".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPathFileName(object path)
        {
            return Path.GetFileName((string)path);
        }

        /// <summary>
        /// string.Concat treats a null part as empty, so Concat4("a", null, "b", "c") gives "abc".
        /// A non-string argument throws at the cast instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concat4(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        /// <summary>
        /// Empties only the selection; the items themselves stay in the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSelectedItems(object items)
        {
            ((ListView.SelectedListViewItemCollection)items).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectControl(object control)
        {
            ((Control)control).Select();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemFocused(object item, bool value)
        {
            ((ListViewItem)item).Focused = value;
        }

        /// <summary>
        /// Scrolls the list so the item at this index is in view. An index outside the item range
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureIndexVisible(object listView, int index)
        {
            ((ListView)listView).EnsureVisible(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultCursor()
        {
            return Cursors.Default;
        }

        /// <summary>
        /// Reads CommonData.FilesNotOpened each time it is called instead of caching it.
        /// GetPlayText, GetStopText and GetWarningText do the same for their own CommonData
        /// members.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilesNotOpenedText()
        {
            return CommonData.FilesNotOpened;
        }

        /// <summary>
        /// Follows the same rules as Concat4: null parts count as empty and non-string parts fail
        /// the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concat3(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        /// <summary>
        /// Passing an owner makes the message box modal to that window rather than free-floating,
        /// unlike ShowMessageBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowOwnedMessageBox(object owner, object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show((IWin32Window)owner, (string)text, (string)caption, buttons, icon);
        }

        /// <summary>
        /// BeginUpdate stops the list from redrawing until the matching EndUpdate. The calls nest,
        /// so every BeginListUpdate needs its own EndListUpdate on the same list, or the list stays
        /// frozen on screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginListUpdate(object listView)
        {
            ((ListView)listView).BeginUpdate();
        }

        /// <summary>
        /// Detaches the item from its list, and every later item shifts down one index. When
        /// removing several items by index, go from the highest index down so that none is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveItem(object item)
        {
            ((ListViewItem)item).Remove();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsControlFocused(object control)
        {
            return ((Control)control).Focused;
        }

        /// <summary>
        /// FocusedItem is null when no item has focus, so check the result before passing it to
        /// EnsureItemVisible or SetItemFocused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFocusedItem(object listView)
        {
            return ((ListView)listView).FocusedItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureItemVisible(object item)
        {
            ((ListViewItem)item).EnsureVisible();
        }

        /// <summary>
        /// Closes one BeginListUpdate; redraw resumes only after the outermost pair ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndListUpdate(object listView)
        {
            ((ListView)listView).EndUpdate();
        }

        /// <summary>
        /// Stopping and then starting a WinForms timer restarts its interval from zero. Its Tick
        /// handlers run on the UI thread, so they may touch controls directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopTimer(object timer)
        {
            ((Timer)timer).Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartTimer(object timer)
        {
            ((Timer)timer).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPlayText()
        {
            return CommonData.Play;
        }

        /// <summary>
        /// The cast accepts any ToolStripItem, so the same helper relabels buttons and menu
        /// entries, for example with GetPlayText or GetStopText.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemText(object item, object text)
        {
            ((ToolStripItem)item).Text = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMenuItemChecked(object item, bool value)
        {
            ((ToolStripMenuItem)item).Checked = value;
        }

        /// <summary>
        /// Removes every item from the collection, not only the selected ones as ClearSelectedItems
        /// does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearListItems(object items)
        {
            ((ListView.ListViewItemCollection)items).Clear();
        }

        /// <summary>
        /// Owned variant of ShowCommonDialog: the dialog is modal to the given window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowCommonDialogOwned(object dialog, object owner)
        {
            return ((CommonDialog)dialog).ShowDialog((IWin32Window)owner);
        }

        /// <summary>
        /// For an open dialog, FileName is the first selected file. For a save dialog, it is the
        /// name the user chose or typed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDialogFileName(object dialog)
        {
            return ((FileDialog)dialog).FileName;
        }

        /// <summary>
        /// Writes the text exactly as given, with no line terminator added, so separate lines must
        /// include their own newline.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(object writer, object text)
        {
            ((TextWriter)writer).Write((string)text);
        }

        /// <summary>
        /// Closing flushes buffered text and releases the underlying stream. Any later WriteText on
        /// this writer throws ObjectDisposedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object writer)
        {
            ((TextWriter)writer).Close();
        }

        /// <summary>
        /// Returns the next line with its terminator removed, and null once the end of the input is
        /// reached. That null is what ends a read loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLine(object reader)
        {
            return ((TextReader)reader).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader)
        {
            ((TextReader)reader).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWarningText()
        {
            return CommonData.Warning;
        }

        /// <summary>
        /// Owner-less variant of ShowOwnedMessageBox, with the default OK button and no icon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBox(object text, object caption)
        {
            return MessageBox.Show((string)text, (string)caption);
        }

        /// <summary>
        /// KeyCode excludes modifier flags, so Ctrl+A yields Keys.A; modifiers must be read from
        /// the event args separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Keys GetKeyCode(object args)
        {
            return ((KeyEventArgs)args).KeyCode;
        }

        /// <summary>
        /// Checks only the form of the path: "C:\x" and "\x" count as rooted, "clips\x" does not,
        /// and the path need not exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPathRooted(object path)
        {
            return Path.IsPathRooted((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlTag(object control)
        {
            return ((Control)control).Tag;
        }

        /// <summary>
        /// Returns false instead of throwing for a null, malformed or inaccessible path, as well as
        /// for a missing one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDragData(object args)
        {
            return ((DragEventArgs)args).Data;
        }

        /// <summary>
        /// GetData returns null when the drag data has no entry in the requested format. For
        /// DataFormats.FileDrop, the entry is a string[] of dropped paths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataByFormat(object data, object format)
        {
            return ((IDataObject)data).GetData((string)format);
        }

        /// <summary>
        /// Lowercases using the current culture. Combined with ContainsText, this gives a
        /// case-insensitive test, for example ToLower("Clip.MP4") contains ".mp4".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLower(object text)
        {
            return ((string)text).ToLower();
        }

        /// <summary>
        /// string.Contains is ordinal and case-sensitive, and it throws ArgumentNullException when
        /// the searched-for value is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContainsText(object text, object value)
        {
            return ((string)text).Contains((string)value);
        }

        /// <summary>
        /// The effect set during DragEnter or DragOver decides whether a drop is accepted;
        /// DragDropEffects.None rejects it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDragEffect(object args, DragDropEffects effect)
        {
            ((DragEventArgs)args).Effect = effect;
        }

        /// <summary>
        /// Maps a position within the selection to an item index. With items 2 and 5 selected,
        /// position 0 returns 2 and position 1 returns 5; a position past the selection count
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedIndex(object indices, int position)
        {
            return ((ListView.SelectedIndexCollection)indices)[position];
        }

        /// <summary>
        /// Clone returns an unattached copy of the item with its subitems. Assigning that copy
        /// through SetListItem replaces whatever item was at that index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneItem(object item)
        {
            return ((ListViewItem)item).Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListItem(object items, int index, object item)
        {
            ((ListView.ListViewItemCollection)items)[index] = (ListViewItem)item;
        }

        /// <summary>
        /// Reads Capability_PN through the IPresetEditor interface, so any implementation passes
        /// the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCapabilityPresetName(object editor)
        {
            return ((DVDVideoSoft.PresetEditor.IPresetEditor)editor).Capability_PN;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppExtenderPresetName(object editor)
        {
            return ((DVDVideoSoft.PresetEditor.IPresetEditor)editor).AppExtender_PN;
        }

        /// <summary>
        /// Hands the editor a PresetCollection; GetPresetCollection reads a collection back from
        /// the same editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitPresetEditor(object editor, object presets)
        {
            ((DVDVideoSoft.PresetEditor.IPresetEditor)editor).Init((PresetCollection)presets);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPresetCollection(object editor)
        {
            return ((DVDVideoSoft.PresetEditor.IPresetEditor)editor).GetPresetCollection();
        }

        /// <summary>
        /// Returns the timer interval in milliseconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTimerInterval(object timer)
        {
            return ((Timer)timer).Interval;
        }

        /// <summary>
        /// Close raises FormClosing first, and a handler there can cancel it, so the form may still
        /// be open afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        /// <summary>
        /// String != compares contents ordinally, so separately built equal strings do not differ.
        /// Two nulls do not differ, while null and "" do.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsDiffer(object first, object second)
        {
            return (string)first != (string)second;
        }

        /// <summary>
        /// Shows the form modally over the owner and returns whichever DialogResult the form sets
        /// when it closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowFormDialog(object form, object owner)
        {
            return ((Form)form).ShowDialog((IWin32Window)owner);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemEnabled(object item, bool value)
        {
            ((ToolStripItem)item).Enabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsToolStripItemEnabled(object item)
        {
            return ((ToolStripItem)item).Enabled;
        }

        /// <summary>
        /// Returns the live drop-down collection, so ClearToolStripItems and AddToolStripItem on it
        /// change the menu directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDropDownItems(object item)
        {
            return ((ToolStripDropDownItem)item).DropDownItems;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearToolStripItems(object items)
        {
            ((ToolStripItemCollection)items).Clear();
        }

        /// <summary>
        /// Creates an item with the given text, optional image and click handler, and returns it so
        /// the caller can set its Tag through SetToolStripItemTag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddToolStripItem(object items, object text, object image, object onClick)
        {
            return ((ToolStripItemCollection)items).Add((string)text, (Image)image, (EventHandler)onClick);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemTag(object item, object tag)
        {
            ((ToolStripItem)item).Tag = tag;
        }

        /// <summary>
        /// The cast requires exactly List&lt;int&gt;; other int collections fail here, unlike
        /// GetConversionItemCount, which accepts any ICollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetIntListCount(object list)
        {
            return ((System.Collections.Generic.List<int>)list).Count;
        }

        /// <summary>
        /// Indexing past the collection's count throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetToolStripItemAt(object items, int index)
        {
            return ((ToolStripItemCollection)items)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStartInfo(object process)
        {
            return ((Process)process).StartInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStartFileName(object startInfo, object fileName)
        {
            ((ProcessStartInfo)startInfo).FileName = (string)fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStartFileName(object startInfo)
        {
            return ((ProcessStartInfo)startInfo).FileName;
        }

        /// <summary>
        /// GetCurrentThread, GetThreadCulture and GetCultureName chain together to yield a culture
        /// name such as "en-US" for the calling thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentThread()
        {
            return System.Threading.Thread.CurrentThread;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetThreadCulture(object thread)
        {
            return ((System.Threading.Thread)thread).CurrentCulture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCultureName(object culture)
        {
            return ((System.Globalization.CultureInfo)culture).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStartArguments(object startInfo, object arguments)
        {
            ((ProcessStartInfo)startInfo).Arguments = (string)arguments;
        }

        /// <summary>
        /// Returns true only when a new process resource was started; FileName and Arguments must
        /// be set on StartInfo first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartProcess(object process)
        {
            return ((Process)process).Start();
        }

        /// <summary>
        /// Static Process.Start may return null when no new process is created, so check the result
        /// before using it as a Process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartProcessByName(object fileName)
        {
            return Process.Start((string)fileName);
        }

        /// <summary>
        /// Adding an index to SelectedIndices selects that item in the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddSelectedIndex(object indices, int index)
        {
            return ((ListView.SelectedIndexCollection)indices).Add(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStopText()
        {
            return CommonData.Stop;
        }

        /// <summary>
        /// Layout stays suspended until ResumeLayout is called on the same control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItems(object items, object newItems)
        {
            ((ToolStripItemCollection)items).AddRange((ToolStripItem[])newItems);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        /// <summary>
        /// Sets properties on the target from resource entries keyed by this name, such as
        /// "name.Text", for the current UI culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyResources(object resources, object target, object name)
        {
            ((System.ComponentModel.ComponentResourceManager)resources).ApplyResources(target, (string)name);
        }

        /// <summary>
        /// The handler receives CancelEventArgs; setting Cancel keeps the drop-down from opening.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddOpeningHandler(object dropDown, object handler)
        {
            ((ToolStripDropDown)dropDown).Opening += (System.ComponentModel.CancelEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(object item, object name)
        {
            ((ToolStripItem)item).Name = (string)name;
        }

        /// <summary>
        /// Every call adds another subscription, so calling it twice with the same handler makes
        /// the handler run twice per click; the same holds for AddTickHandler and
        /// AddControlClickHandler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItemClickHandler(object item, object handler)
        {
            ((ToolStripItem)item).Click += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultExt(object dialog, object extension)
        {
            ((FileDialog)dialog).DefaultExt = (string)extension;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTickHandler(object timer, object handler)
        {
            ((Timer)timer).Tick += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolTip(object toolTip, object control, object caption)
        {
            ((ToolTip)toolTip).SetToolTip((Control)control, (string)caption);
        }

        /// <summary>
        /// With UseVisualStyleBackColor true, the button draws its visual-style background instead
        /// of BackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object button, bool value)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlDarkDarkColor()
        {
            return SystemColors.ControlDarkDark;
        }

        /// <summary>
        /// Setting Color.Transparent from GetTransparentColor throws ArgumentException on a control
        /// that does not support transparent backgrounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        /// <summary>
        /// The owner-draw modes render nothing for items unless a DrawItem handler paints them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDrawMode(object comboBox, DrawMode mode)
        {
            ((ComboBox)comboBox).DrawMode = mode;
        }

        /// <summary>
        /// ComboBoxStyle.DropDownList limits input to choosing listed entries, with no free typing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownStyle(object comboBox, ComboBoxStyle style)
        {
            ((ComboBox)comboBox).DropDownStyle = style;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattingEnabled(object listControl, bool value)
        {
            ((ListControl)listControl).FormattingEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinimumSize(object control, Size size)
        {
            ((Control)control).MinimumSize = size;
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for user-made changes, not when code sets the
        /// selected index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectionChangeCommittedHandler(object comboBox, object handler)
        {
            ((ComboBox)comboBox).SelectionChangeCommitted += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetTransparentColor()
        {
            return Color.Transparent;
        }

        /// <summary>
        /// AllowDrop must be true before the control raises DragEnter and DragDrop at all.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAllowDrop(object control, bool value)
        {
            ((Control)control).AllowDrop = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnHeaders(object columns, object headers)
        {
            ((ListView.ColumnHeaderCollection)columns).AddRange((ColumnHeader[])headers);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetContextMenuStrip(object control, object menu)
        {
            ((Control)control).ContextMenuStrip = (ContextMenuStrip)menu;
        }

        /// <summary>
        /// FullRowSelect affects only Details view, where a click anywhere on a row selects the
        /// whole row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFullRowSelect(object listView, bool value)
        {
            ((ListView)listView).FullRowSelect = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHeaderStyle(object listView, ColumnHeaderStyle style)
        {
            ((ListView)listView).HeaderStyle = style;
        }

        /// <summary>
        /// With HideSelection false, selected rows stay highlighted after the list loses focus.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHideSelection(object listView, bool value)
        {
            ((ListView)listView).HideSelection = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseCompatibleStateImageBehavior(object listView, bool value)
        {
            ((ListView)listView).UseCompatibleStateImageBehavior = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetView(object listView, View view)
        {
            ((ListView)listView).View = view;
        }

        /// <summary>
        /// SelectedIndexChanged can fire once for the deselection and again for the new selection,
        /// so handlers should expect more than one event per click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectedIndexChangedHandler(object listView, object handler)
        {
            ((ListView)listView).SelectedIndexChanged += (EventHandler)handler;
        }
    }
}
