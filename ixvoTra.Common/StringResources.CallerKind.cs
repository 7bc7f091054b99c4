/// <summary>
/// Who first touched StringResources, recorded by its static constructor in Global.cs.
/// </summary>
internal static partial class StringResources
{
 [System.Flags]
 internal enum CallerKind
 {
  RuntimeHandle=1,
  NoCaller=2,
  ForeignAssembly=4,
  SameAssembly=8
 }
}
