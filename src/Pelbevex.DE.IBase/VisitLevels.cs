/*
 * Visibility of a generated member: private is 1 and public is 2.
 */
namespace Pelbevex.DE.IBase
{
    public enum VisitLevels
    {
        _private=1,
        _public=2
    }
}
