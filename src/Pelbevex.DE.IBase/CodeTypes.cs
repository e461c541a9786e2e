/*
 * Kinds of code text, numbered consecutively from CSharp as 0 through Others as 16.
 */
namespace Pelbevex.DE.IBase
{
    public enum CodeTypes
    {
        CSharp = 0,
        C=1,
        CSS=2,
        HTML=3,
        INI=4,
        JAVA=5,
        JAVASCRIPT=6,
        JSP=7,
        PERL=8,
        PERLSCRIPT=9,
        PHP=10,
        RUBY=11,
        SQL=12,
        XML=13,
        TXT=14,
        VB=15,
        Others=16
    }
}
