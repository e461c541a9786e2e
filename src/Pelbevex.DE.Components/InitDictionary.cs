/*
 * Holds two static string-to-integer dictionaries shared inside the assembly. Both stay null until
 * code assigns them.
 */
namespace Pelbevex.DE.Components
{
	internal class InitDictionary
	{
		internal static System.Collections.Generic.Dictionary<string, int> DICCodeNavigator;
		internal static System.Collections.Generic.Dictionary<string, int> DICMouseImageIndex;
	}
}
