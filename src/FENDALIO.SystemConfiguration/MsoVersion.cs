namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Office versions, by their major version number.
    /// </summary>
    public enum MsoVersion
    {
        mso11 = 11,
        Office2007 = 12,
        Office2010 = 14,
        Office2013 = 15,
        Office2016 = 16
    }
}
