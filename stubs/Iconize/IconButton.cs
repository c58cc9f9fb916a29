// Stand-in for the FormsPlugin.Iconize package's IconButton (not its real code): a plain Button
// whose Text names the icon, e.g. "fa-refresh".
namespace FormsPlugin.Iconize
{
    public class IconButton : Xamarin.Forms.Button
    {
    }
}
