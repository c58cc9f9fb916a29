/*
 * Contract whose only member, _Show, takes a bool show flag.
 */
namespace CrossApp
{
    public interface ViewInterface
    {
        void _Show(bool show);
    }
}
