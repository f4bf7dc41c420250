using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class Resources2
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal Resources2()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
        {
            ResourceManager temp = new ResourceManager(StringResources.ResolveString(107554583), typeof(Resources2).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    internal static Bitmap GetBitmapResource01()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107553810), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource02()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554622), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetSplashBitmap()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554638), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource03()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554648), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource04()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554678), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource05()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554944), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource06()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554961), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource07()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554982), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource08()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554992), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource09()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107555022), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource10()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107555036), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource11()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107555062), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource12()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554828), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource13()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554835), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource14()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554854), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource15()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554865), resourceCulture);
        return (Bitmap)obj;
    }

    internal static Bitmap GetBitmapResource16()
    {
        object obj = GetResourceManager().GetObject(StringResources.ResolveString(107554900), resourceCulture);
        return (Bitmap)obj;
    }
}
