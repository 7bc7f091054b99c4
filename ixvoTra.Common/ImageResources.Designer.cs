using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ImageResources
{

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal ImageResources()
    {
    }

    internal static global::System.Resources.ResourceManager GetResourceManager()
    {
        if ((ImageResources.resourceMan == null))
        {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringTable.GetString(1203304218), typeof(ImageResources).Assembly);
            ImageResources.resourceMan = temp;
        }
        return ImageResources.resourceMan;
    }

    internal static global::System.Globalization.CultureInfo GetCulture()
    {
        return ImageResources.resourceCulture;
    }

    internal static void SetCulture(global::System.Globalization.CultureInfo value)
    {
        ImageResources.resourceCulture = value;
    }

    internal static global::System.Drawing.Bitmap GetAttachmentBitmap()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304296), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetPreviewBitmap()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304285), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetStarBitmap()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304270), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetEmptyStarBitmap()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304379), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetBitmap05()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304367), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetWorkingBitmap()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304344), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetBitmap07()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304434), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetBitmap08()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304418), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetBitmap09()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304407), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetBitmap10()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203304390), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }

    internal static global::System.Drawing.Bitmap GetBitmap11()
    {
        object obj = ImageResources.GetResourceManager().GetObject(StringTable.GetString(1203303995), ImageResources.resourceCulture);
        return ((global::System.Drawing.Bitmap)(obj));
    }
}
