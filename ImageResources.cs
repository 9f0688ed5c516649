using System.Drawing;

internal static class ImageResources
{
    /// <summary>
    /// The logo: a blank placeholder.
    /// </summary>
    public static Image Logo()
    {
        return new Bitmap(98, 86);
    }
}
