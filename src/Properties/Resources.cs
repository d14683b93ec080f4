using System.Drawing;

namespace FreeVideoToApp.Properties
{
    /// <summary>The program's own resources, embedded in the program.</summary>
    internal static class Resources
    {
        internal static Icon FormIcon
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("FreeVideoToApp.FormIcon.ico")); }
        }
    }
}
