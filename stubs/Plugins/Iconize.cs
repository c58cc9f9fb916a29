// Stand-in for the Iconize plugins (Xam.Plugin.Iconize, Xam.Plugin.Iconize.FontAwesome,
// Xam.FormsPlugin.Iconize): registering the Font Awesome module and the Android icon controls. Nothing
// draws icons here; the IconButton stand-in (stubs/Iconize) shows its icon name as text.
using System.Collections.Generic;

namespace Plugin.Iconize
{
    public interface IIconModule { }

    public static class Iconize
    {
        internal static readonly List<IIconModule> Modules = new List<IIconModule>();
        public static void With(IIconModule module) { lock (Modules) Modules.Add(module); }
    }
}

namespace Plugin.Iconize.Fonts
{
    public class FontAwesomeModule : IIconModule { }
}

namespace FormsPlugin.Iconize.Droid
{
    public static class IconControls
    {
        /// <summary>Names the toolbar and tab layouts whose icons the plugin would draw; nothing is drawn here.</summary>
        public static void Init(int toolbarResourceId, int tabLayoutResourceId) { }
    }
}
