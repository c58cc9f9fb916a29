using Xamarin.Forms;

namespace CrossApp
{
    /// <summary>
    /// StackLayout laid out top to bottom.
    /// </summary>
    public class VStack : StackLayout
    {
        public VStack()
        {
            Orientation = StackOrientation.Vertical;
        }
    }

    /// <summary>
    /// StackLayout laid out left to right.
    /// </summary>
    public class HStack : StackLayout
    {
        public HStack()
        {
            Orientation = StackOrientation.Horizontal;
        }
    }
}
