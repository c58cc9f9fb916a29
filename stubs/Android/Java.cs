// Stand-in for Java's runtime types that the app's Android code uses (Java.Lang.Object, Java.Util.Locale,
// Java.IO.File): plain .NET classes, no Java VM behind them.
using System.Globalization;

namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        public virtual void Dispose() { }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public static Locale Default => new Locale { Language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName };
        public string Language { get; private set; }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; }
    }
}
