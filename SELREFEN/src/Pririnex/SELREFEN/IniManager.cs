/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace Pririnex.SELREFEN
{
	class IniManager
	{
		public IniManager()
		{
		}
	}
}
