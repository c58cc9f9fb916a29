// Stand-in for FFImageLoading's Forms renderer on Android (Xamarin.FFImageLoading.Forms): its start-up
// call. No image is loaded or cached here.
namespace FFImageLoading.Forms.Droid
{
    public static class CachedImageRenderer
    {
        public static void Init() { }
    }
}
