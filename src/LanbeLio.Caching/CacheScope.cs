/*
 * Lists seven cache scopes, valued zero through six in declaration order.
 */
namespace LanbeLio.Caching
{
	public enum CacheScope
	{
		User,
		Session,
		ImpersonatedUser,
		ImpersonatedUserCompany,
		UserCompany,
		Global,
		PureFunction,
	}
}
