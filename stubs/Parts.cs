// Stand-ins for the DVDVideoSoft.Controls, PresetEditor, AVConverter, VideoUtils and Resources
// framework libraries, which can't be had here: the types that the program names, and the
// presets list loaded from the presets file beside the program.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DVDVideoSoft.AVConverter;

namespace DVDVideoSoft.Controls
{
    public class SkinListView : ListView
    {
    }

    public class DoubleCombo
    {
    }
}

namespace DVDVideoSoft.PresetEditor
{
    public interface IPresetEditor
    {
        string Capability_PN { get; }

        string AppExtender_PN { get; }

        void Init(PresetCollection presets);

        PresetCollection GetPresetCollection();
    }
}

namespace DVDVideoSoft.AVConverter
{
    public interface IAVConverter
    {
    }

    public interface IMediaTagsWriter
    {
    }

    /// <summary>The names of the presets listed in a presets file.</summary>
    public class PresetCollection : List<string>
    {
        /// <summary>Reads &lt;Preset Name="…"/&gt; entries; null when the file can't be read.</summary>
        public static PresetCollection Load(string path)
        {
            try
            {
                PresetCollection presets = new PresetCollection();
                presets.AddRange(XDocument.Load(path).Root.Elements("Preset").Select(preset => (string)preset.Attribute("Name")));
                return presets;
            }
            catch
            {
                return null;
            }
        }
    }
}

namespace DVDVideoSoft.VideoUtils
{
    public class AudioFilePlayer
    {
    }
}

namespace DVDVideoSoft.Resources
{
    public static class CommonData
    {
        public static string FilesNotOpened { get { return "These files could not be opened:"; } }

        public static string Play { get { return "Play"; } }

        public static string Stop { get { return "Stop"; } }

        public static string Warning { get { return "Warning"; } }
    }
}
