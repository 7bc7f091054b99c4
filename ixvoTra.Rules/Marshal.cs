// Stands in for System.Runtime.InteropServices.Marshal.ReleaseComObject as RulesModule calls it.
// In Outlook the rules, stores, folders and items are COM objects; the Outlook stand-in's are plain
// objects, on which the real call throws ArgumentException. Real COM objects are still released.
namespace ixvoTra.Rules
{
    internal static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            if (System.Runtime.InteropServices.Marshal.IsComObject(o))
                return System.Runtime.InteropServices.Marshal.ReleaseComObject(o);

            return 0;
        }
    }
}
