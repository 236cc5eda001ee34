/*
 * Enumerates change kinds; None comes first, so default(ChangeCategory) is None.
 */
namespace PelbeRo.Common
{
    public enum ChangeCategory
    {
        None,
        Bug,
        Enhancement,
        ReTested
    }
}
