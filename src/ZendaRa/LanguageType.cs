/*
 * Ten language codes starting at EN, which is 0 and default.
 */
namespace ZendaRa
{
	public enum LanguageType
	{
		EN,
		CN,
		FR,
		GE,
		IT,
		RU,
		SP,
		PT,
		TA,
		TK
	}
}
