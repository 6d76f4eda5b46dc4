/*
 * Declares a cache module identifier enumeration with one explicitly numbered member.
 */
namespace LanbeLio.Caching
{
	public enum CacheModuleId
	{
		Charting_GetExcelTemplates = 3467,
	}
}
