namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Resumes the paused upload.
    /// </summary>
    public class ResumeFile
    {
    }
}
