using Landatro.CSuite.Core.Entities;
using Xunit;

namespace Landatro.CSuite.Tests
{
    public class CoreTests
    {
        [Fact]
        public void FileResolutionReadsBackWhatItWrites()
        {
            var resolution = new FileResolution("640,480,extra");
            Assert.Equal(640, resolution.Width);
            Assert.Equal(480, resolution.Height);
            Assert.Equal("640,480", new FileResolution(resolution.ToString()).ToString());
            Assert.ThrowsAny<System.Exception>(() => new FileResolution("640"));
        }
    }
}
