namespace System.Runtime.InteropServices.ComTypes
{
    /// <summary>
    /// A structured storage object: a COM compound file or one of its storages (IStorage).
    /// Only its identity is declared: the callers pass it on and call none of its methods.
    /// </summary>
    [ComImport, Guid("0000000b-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage
    {
    }
}
