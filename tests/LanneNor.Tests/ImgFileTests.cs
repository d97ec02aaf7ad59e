/*
 * Checks that ImgFile.Name is the file name without its extension, with or without an extension
 * and even when the folder name holds a dot.
 */
using LanneNor;
using Xunit;

namespace LanneNor.Tests
{
    public class ImgFileTests
    {
        [Fact]
        public void PathName_GivesTheFileNameWithoutItsExtension()
        {
            Assert.Equal("sky", new ImgFile(@"C:\Pic\sky.jpg").Name);
            Assert.Equal("sky", new ImgFile(@"C:\Pic\sky").Name);
            Assert.Equal("sky", new ImgFile(@"C:\Pic.old\sky").Name);
        }
    }
}
