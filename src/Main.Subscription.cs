/*
 * Adds to the Main form a setting name built on the Controller.UI_EN prefix, and a method that
 * refreshes subscription info by calling ReadSubscriptionInfo with true.
 */
using System.Resources;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.PresetEditor;
using DVDVideoSoft.AVConverter;
using DVDVideoSoft.VideoUtils;

namespace FreeVideoToApp
{
	public sealed partial class Main : DvsMain
	{
		//Some useful names
		public static readonly string iTunesPlaylistEnabled_PN = Controller.UI_EN + "iTunesPlaylistEnabled";
		/// <summary>
		/// NoInlining keeps this method as its own stack frame, so the JIT never folds it into its
		/// callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshSubscriptionInfo()
		{
			ReadSubscriptionInfo(true);
		}
	}
}
