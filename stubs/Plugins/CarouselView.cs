// Stand-in for CarouselView.FormsPlugin's Android start-up: its Init call, which only keeps the
// renderer from being linked away on a phone.
namespace CarouselView.FormsPlugin.Android
{
    public static class CarouselViewRenderer
    {
        public static void Init() { }
    }
}
