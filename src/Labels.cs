/*
 * Label subclasses whose font size is preset to the platform's medium or large named size.
 */
using Xamarin.Forms;

namespace CrossApp
{
    public class MediumLabel : Label
    {
        public MediumLabel()
        {
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
        }
    }

    public class LargeLabel : Label
    {
        public LargeLabel()
        {
            FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
        }
    }
}
