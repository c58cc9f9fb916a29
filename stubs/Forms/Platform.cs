// Stand-in for Xamarin.Forms' Android platform part (Xamarin.Forms.Platform.Android): Forms.Init hands
// Forms its platform services on the phone's main thread, LoadApplication shows the app's MainPage,
// enables each element shown and gives it the renderer the app exported for its type. Alerts and action
// sheets arrive through MessagingCenter, as on a phone, and wait in Phone.Alerts / Phone.ActionSheets
// for whoever drives the device to answer them; a picker asked to take focus shows its list in Phone.Pickers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        public static void Init(Android.Content.Context activity, Bundle bundle)
        {
            Device.PlatformServices = new PhoneServices();
            Device.Info = new PhoneInfo();
            DependencyService.Register<PhoneResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class PhoneResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PhoneInfo : DeviceInfo
        {
            /// <summary>
            /// These are fixed values here; on a device they come from its display.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class PhoneTicker : Ticker
        {
            Timer timer;
            /// <summary>
            /// A thread-pool timer fires every 16 ms and posts to the main thread; Android ticks on
            /// the display's frames.
            /// </summary>
            protected override void EnableTimer() => timer = new Timer(_ => Device.BeginInvokeOnMainThread(() => SendSignals()), null, 0, 16);
            protected override void DisableTimer() { timer?.Dispose(); timer = null; }
        }

        class PhoneServices : IPlatformServices
        {
            static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient();
            public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Always Light here; Android follows the system's dark mode setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public void BeginInvokeOnMainThread(Action action) => Stubs.Phone.Post(action);
            public Ticker CreateTicker() => new PhoneTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            /// <summary>
            /// Every name gives Color.Default here; Android resolves its own named colors.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);
            /// <summary>
            /// Throws here, where Android returns the app's isolated store.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            /// <summary>
            /// Only records the view intent in Phone.Intents; Android starts an activity for the
            /// address.
            /// </summary>
            public void OpenUriAction(Uri uri) => Stubs.Phone.Intents.Add(new Android.Content.Intent(Android.Content.Intent.ActionView).SetData(Android.Net.Uri.Parse(uri.ToString())));
            public void QuitApplication() => Stubs.Phone.Top?.Finish();
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Stubs.Phone.Post(() => { if (!callback()) timer.Dispose(); }), null, interval, interval);
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                // The target type and useOldSizes are ignored here, though Android's sizes depend
                // on them.
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 18;
                    case NamedSize.Large: return 22;
                    default: return 16;
                }
            }

            /// <summary>A line of text or a 40 dp square, within the room given.</summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                var text = (view as Label)?.Text ?? (view as Button)?.Text;
                // An estimate, not a measure: five characters give 48 by 24 (8 × 5 + 8), capped at
                // widthConstraint, and heightConstraint is not used.
                var size = new Size(text != null ? Math.Min(widthConstraint, 8 * text.Length + 8) : 40, text != null ? 24 : 40);
                return new SizeRequest(size);
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    /// <summary>Renders a Forms view as a native Android view (the Control).</summary>
    public class ViewRenderer : global::Android.Views.ViewGroup
    {
        public ViewRenderer() : base(Stubs.Phone.Top) { }
        public View Element { get; private set; }
        public global::Android.Views.View Control { get; private set; }

        public void SetElement(View element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<View>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<View> e) { }

        protected void SetNativeControl(global::Android.Views.View control)
        {
            Control = control;
            RemoveAllViews();
            if (control != null) AddView(control);
        }
    }

    public static class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, ViewRenderer> renderers = new ConditionalWeakTable<VisualElement, ViewRenderer>();

        public static ViewRenderer GetRenderer(VisualElement element) => renderers.TryGetValue(element, out var r) ? r : null;

        /// <summary>Enables the element and those under it, and renders each that has an exported renderer.</summary>
        internal static void Show(Element element)
        {
            if (element is VisualElement visual)
            {
                visual.IsPlatformEnabled = true;
                if (visual is Picker picker)
                {
                    picker.FocusChangeRequested -= Stubs.Phone.OpenPicker;
                    picker.FocusChangeRequested += Stubs.Phone.OpenPicker;
                }
                var type = Registrar.Registered.GetHandlerTypeForObject(visual);
                if (visual is View view && type != null && typeof(ViewRenderer).IsAssignableFrom(type) && GetRenderer(visual) == null)
                {
                    var renderer = (ViewRenderer)Activator.CreateInstance(type);
                    renderers.Add(visual, renderer);
                    renderer.SetElement(view);
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList()) Show(child);
        }
    }

    public class FormsApplicationActivity : global::Android.App.Activity
    {
        public void LoadApplication(Application application)
        {
            Stubs.Phone.Listen();
            application.DescendantAdded += (s, e) => Platform.Show(e.Element);
            Platform.Show(application.MainPage);
        }
    }
}

namespace Stubs
{
    public static partial class Phone
    {
        public static List<AlertArguments> Alerts { get; } = new List<AlertArguments>();
        public static List<ActionSheetArguments> ActionSheets { get; } = new List<ActionSheetArguments>();
        public static List<Picker> Pickers { get; } = new List<Picker>();
        static bool listening;

        /// <summary>Answers a picker's focus request as the platform does: its list opens for the user to choose.</summary>
        internal static void OpenPicker(object sender, VisualElement.FocusRequestArgs e)
        {
            if (!e.Focus) return;
            var picker = (Picker)sender;
            Console.WriteLine("[PICKER] " + picker.Title + ": " + string.Join(" | ", picker.Items));
            Pickers.Add(picker);
            e.Result = true;
        }

        internal static void Listen()
        {
            if (listening) return;
            listening = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(Alerts, Page.AlertSignalName, (page, a) =>
            {
                Console.WriteLine("[ALERT] " + a.Title + ": " + a.Message);
                Alerts.Add(a);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(ActionSheets, Page.ActionSheetSignalName, (page, a) =>
            {
                Console.WriteLine("[ACTION SHEET] " + a.Title + ": " + string.Join(" | ", a.Buttons));
                ActionSheets.Add(a);
            });
        }
    }
}
