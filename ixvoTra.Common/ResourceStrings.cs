#pragma warning disable 1591

/// <summary>
///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class ResourceStrings {
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal ResourceStrings() {
    }

    /// <summary>
    ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalveMexData", typeof(ResourceStrings).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    /// <summary>
    ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
    ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
    /// </summary>
    internal static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }

    internal static void SetCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    /// <summary>
    ///   Stand-in for the missing decoder of hidden strings: returns the id as decimal text.
    /// </summary>
    internal static string ResolveString(int id) {
        return id.ToString();
    }
}
