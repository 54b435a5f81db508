/*
 * Creates the Saving_Test component and runs one frame, then reads through RootBinding.Save what
 * it left behind. The typed values stay in the default file, the integer entry is gone, and the
 * file another_save_file no longer exists.
 */
using Tests.Support;
using Xunit;

namespace Tests.Saves
{
    public class SavingModuleTests
    {
        [Fact]
        public void SavingTestSavesDeletesAnEntryAndAFile()
        {
            UnityHost.NewScene();
            Root.Settings.Saving save = RootBinding.Save;
            UnityHost.Create<Saving_Test>();
            UnityHost.Frames(1);

            // Test_Int reads back the -1 fallback, so no such entry remains.
            Assert.Equal(-1, save.LoadParam("Test_Int", -1));
            Assert.Equal(1.666f, save.LoadParam("Test_Float", 0f));
            Assert.Equal("caca", save.LoadParam<string>("Test_String"));
            Assert.True(save.LoadParam<bool>("Test_Bool"));
            // The float in the other file falls back to -1, and ES2 reports that the file is gone.
            Assert.Equal(-1f, save.LoadParam("Test_Float", -1f, "another_save_file"));
            Assert.False(ES2.Exists("another_save_file"));
        }
    }
}
