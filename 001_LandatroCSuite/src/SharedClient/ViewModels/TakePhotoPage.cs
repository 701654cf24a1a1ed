namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// Names the photo page by nameof; its key is AppViews.TakePhotoPageKey.
    /// </summary>
    public class TakePhotoPage
    {
    }
}
