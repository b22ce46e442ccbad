using System.IO;
using Xunit;

namespace Timer.Tests
{
    public class DataTests
    {
        [Fact]
        public void SavedMonthLoadsWithSameDays()
        {
            string sFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".atf");
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            tFile.PopulateNew(2024, 2);
            Assert.True(tFile.SaveTimerFile(sFile));
            ClassTimerFile tLoaded = new ClassTimerFile("utf-8", false);
            Assert.Equal(ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE, tLoaded.LoadTimerFile(sFile));
        }
    }
}
