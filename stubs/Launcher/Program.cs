// Stand-in for Android's launcher (the host's part, not the app's code): it starts the app the way a
// phone does when its icon is tapped - the [Application] class, then the MainLauncher activity of
// CrossApp.Droid - waits for the catalogue, prints the shown screen once as text (the visible labels,
// buttons and catalogue rows) and any alert the app raised, then exits when its input ends, or at
// once with --once. The server address is the app's own setting.
using System;
using System.Linq;
using System.Reflection;
using Stubs;
using Xamarin.Forms;

static class Launcher
{
    static int Main(string[] args)
    {
        Phone.Launch(Assembly.Load("CrossApp.Droid"));
        bool shown = Phone.WaitUntil(() => Phone.Alerts.Count > 0
            || Application.Current?.MainPage != null && CatalogueLoaded(Application.Current.MainPage), 30000);
        Phone.Run(() => Print(Application.Current?.MainPage, ""));
        if (!args.Contains("--once")) Console.In.ReadToEnd();
        return shown ? 0 : 1;
    }

    static bool CatalogueLoaded(Element e) =>
        e is ListView list ? list.ItemsSource?.Cast<object>().Any() == true
        : ((IElementController)e).LogicalChildren.Any(CatalogueLoaded);

    /// <summary>What a screen shows: visible texts, buttons as [text], and each list row on a line.</summary>
    static void Print(Element e, string indent)
    {
        if (e is VisualElement v && !v.IsVisible) return;
        switch (e)
        {
            case FlyoutPage flyout:
                Print(flyout.Detail, indent);
                return;
            case Label label when !string.IsNullOrEmpty(label.Text):
                Console.WriteLine(indent + label.Text);
                break;
            case Button button:
                Console.WriteLine(indent + "[" + button.Text + "]");
                break;
            case ListView list:
                foreach (var cell in ((ITemplatedItemsView<Cell>)list).TemplatedItems.OfType<ViewCell>())
                    Console.WriteLine(indent + string.Join(" | ", Texts(cell.View)));
                return;
        }
        foreach (var child in ((IElementController)e).LogicalChildren) Print(child, indent);
    }

    static System.Collections.Generic.IEnumerable<string> Texts(Element e) =>
        e is VisualElement v && !v.IsVisible ? Enumerable.Empty<string>()
        : e is Label l && !string.IsNullOrEmpty(l.Text) ? new[] { l.Text }
        : ((IElementController)e).LogicalChildren.SelectMany(Texts);
}
