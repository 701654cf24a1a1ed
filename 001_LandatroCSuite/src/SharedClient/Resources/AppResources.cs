namespace Landatro.CSuite.SharedClient.Resources
{
    /// <summary>
    /// Texts the shared client shows on screens.
    /// </summary>
    public static class AppResources
    {
        public static string ErrorMessage => "Something went wrong, please try again";
    }
}
