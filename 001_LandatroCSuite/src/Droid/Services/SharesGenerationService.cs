using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Android.Graphics;
using Landatro.CSuite.SharedClient;
using Path = System.IO.Path;

namespace Landatro.CSuite.Droid.Services
{
    /// <summary>
    /// Splits the seed picture into two shares by visual cryptography (two of two): the picture
    /// is turned gray and then into black and white pixels, and each pixel becomes a 2 x 2 block
    /// in each share. Both blocks have two black cells; for a white pixel they are the same
    /// random block, for a black pixel one is the other's opposite. Either share alone is noise;
    /// laid over each other they show the picture, white pixels half black and black ones all
    /// black. Both return 0 on success and -1 on any failure.
    /// </summary>
    public class SharesGenerationService : ISharesGenerationService
    {
        private static readonly int White = (int)Color.White;
        private static readonly int Black = (int)Color.Black;

        /// <summary>
        /// The six 2 x 2 blocks with two black cells, cells in reading order.
        /// </summary>
        private static readonly bool[][] Blocks =
        {
            new[] { true, true, false, false }, new[] { false, false, true, true }, new[] { true, false, true, false },
            new[] { false, true, false, true }, new[] { true, false, false, true }, new[] { false, true, true, false }
        };

        private readonly ImageManipulationService imageService = new ImageManipulationService();

        /// <summary>
        /// Writes the grayscale picture, the halftone and the two shares of inputfile into the
        /// shares folder srcImagePath.
        /// </summary>
        public async Task<int> GenerateShares(string srcImagePath, string inputfile)
        {
            try
            {
                var paths = imageService.GetSharesPath(srcImagePath);
                var seed = BitmapFactory.DecodeFile(await imageService.ReduceSize(inputfile));
                int width = seed.Width, height = seed.Height;
                var pixels = new int[width * height];
                seed.GetPixels(pixels, 0, width, 0, 0, width, height);

                var gray = new int[pixels.Length];
                for (int i = 0; i < pixels.Length; i++)
                {
                    int luma = (((pixels[i] >> 16) & 0xFF) * 299 + ((pixels[i] >> 8) & 0xFF) * 587 + (pixels[i] & 0xFF) * 114) / 1000;
                    gray[i] = unchecked((int)0xFF000000) | (luma << 16) | (luma << 8) | luma;
                }
                Save(gray, width, height, paths[0]);

                var black = HalfTone(gray, width, height);
                Save(Array.ConvertAll(black, isBlack => isBlack ? Black : White), width, height, paths[3]);

                var share1 = new int[4 * pixels.Length];
                var share2 = new int[4 * pixels.Length];
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        var block = Blocks[RandomNumberGenerator.GetInt32(Blocks.Length)];
                        for (int cell = 0; cell < 4; cell++)
                        {
                            int index = (2 * y + cell / 2) * 2 * width + 2 * x + cell % 2;
                            share1[index] = block[cell] ? Black : White;
                            share2[index] = block[cell] != black[y * width + x] ? Black : White;
                        }
                    }
                }
                Save(share1, 2 * width, 2 * height, paths[1]);
                Save(share2, 2 * width, 2 * height, paths[2]);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Lays share 2 over share 1 of the shares folder: a cell is black where either is black.
        /// </summary>
        public Task<int> JoinShares(string shares)
        {
            return Task.Run(() =>
            {
                try
                {
                    var paths = imageService.GetSharesPath(shares);
                    var share1 = BitmapFactory.DecodeFile(paths[1]);
                    var share2 = BitmapFactory.DecodeFile(paths[2]);
                    int width = share1.Width, height = share1.Height;
                    var pixels1 = new int[width * height];
                    var pixels2 = new int[width * height];
                    share1.GetPixels(pixels1, 0, width, 0, 0, width, height);
                    share2.GetPixels(pixels2, 0, width, 0, 0, width, height);
                    var joined = new int[pixels1.Length];
                    for (int i = 0; i < joined.Length; i++)
                    {
                        joined[i] = pixels1[i] == Black || pixels2[i] == Black ? Black : White;
                    }
                    Save(joined, width, height, paths[5]);
                    return 0;
                }
                catch (Exception)
                {
                    return -1;
                }
            });
        }

        /// <summary>
        /// Black and white by Floyd-Steinberg error diffusion, so grays keep their shade as a
        /// density of black pixels.
        /// </summary>
        private static bool[] HalfTone(int[] gray, int width, int height)
        {
            var level = Array.ConvertAll(gray, pixel => (float)(pixel & 0xFF));
            var black = new bool[gray.Length];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = y * width + x;
                    black[i] = level[i] < 128;
                    float error = level[i] - (black[i] ? 0 : 255);
                    if (x + 1 < width) level[i + 1] += error * 7 / 16;
                    if (y + 1 < height)
                    {
                        if (x > 0) level[i + width - 1] += error * 3 / 16;
                        level[i + width] += error * 5 / 16;
                        if (x + 1 < width) level[i + width + 1] += error / 16;
                    }
                }
            }
            return black;
        }

        private static void Save(int[] pixels, int width, int height, string path)
        {
            Util.SaveBitmapToFile(Bitmap.CreateBitmap(pixels, width, height, Bitmap.Config.Argb8888), path);
        }
    }
}
