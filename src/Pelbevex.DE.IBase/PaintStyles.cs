/*
 * Drawing styles numbered 0–5; Default is the last value, 5, not 0.
 */
namespace Pelbevex.DE.IBase
{
    public enum PaintStyles
    { 
        WindowsXP = 0,
        OfficeXP =1,
        Office2000=2,
        Office2003 =3,
        Skin  =4,
        Default=5
    }
}
