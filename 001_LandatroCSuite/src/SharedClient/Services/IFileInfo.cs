/*
 * Reads per-file facts from a path: media duration, file size and video resolution.
 */
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Services
{
    public interface IFileInfo
    {
        int GetMediaFileDuration(string filePath);
        int GetFileSize(string filePath);
        Landatro.CSuite.SharedClient.Models.Resolution GetVideoResolution(string filePath);        
    }
}
