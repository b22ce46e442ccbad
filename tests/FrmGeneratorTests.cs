/*
 * Checks that FrmGenerator builds its password from the options. With upper, lower and special
 * characters off and a length of 12, the result must be exactly twelve digits.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace Timer.Tests
{
    public class FrmGeneratorTests
    {
        [Fact]
        public void GeneratesPasswordFromTheOptionsSettings()
        {
            ClassOptions tOptions = new ClassOptions();
            // The ini is loaded first, so the generator fields set below override whatever it
            // provides.
            tOptions.LoadIniFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini"));
            tOptions.m_bGeneratorUppercase = false;
            tOptions.m_bGeneratorLowercase = false;
            tOptions.m_bGeneratorSpecial = false;
            tOptions.m_iGeneratorLength = 12;

            using (FrmGenerator tGenerator = new FrmGenerator(SystemFonts.DefaultFont, new ClassInit(false, "utf-8"), tOptions))
            {
                Assert.Matches("^[0-9]{12}$", tGenerator.GetPassword());
            }
        }
    }
}
