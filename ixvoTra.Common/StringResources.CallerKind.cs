/// <summary>
/// The part of StringResources that Global.cs uses but does not declare: who first touched the
/// class (recorded by its static constructor).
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
