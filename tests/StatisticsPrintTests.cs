using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Timer.Tests
{
    public class StatisticsPrintTests
    {
        /// <summary>
        /// Searches the form's whole control tree by name and casts the first match, so a renamed
        /// or missing control throws at the index instead of returning null.
        /// </summary>
        private static T Find<T>(Form tForm, string sName) where T : Control
        {
            return (T)tForm.Controls.Find(sName, true)[0];
        }

        /// <summary>
        /// Renders the control offscreen and counts the pixels whose ARGB equals the colour
        /// exactly, so blended edge shades are not counted and the result measures drawn area, not
        /// position.
        /// </summary>
        private static int CountPixels(Control tControl, Color tColor)
        {
            int iCount = 0;
            using (Bitmap tBitmap = new Bitmap(tControl.Width, tControl.Height))
            {
                // DrawToBitmap captures what the control currently paints, which is why each test
                // shows its form before counting.
                tControl.DrawToBitmap(tBitmap, new Rectangle(0, 0, tControl.Width, tControl.Height));
                for (int x = 0; x < tBitmap.Width; x++)
                    for (int y = 0; y < tBitmap.Height; y++)
                        if (tBitmap.GetPixel(x, y).ToArgb() == tColor.ToArgb())
                            iCount++;
            }
            return iCount;
        }

        [Fact]
        public void StatisticsShowMonthTotalsAndChartTheDays()
        {
            // Two days in February 2024: 08:00 to 17:00 less a 30-minute break gives 8:30, and
            // 09:00 to 15:00 with no break gives 6:00, so the month totals 14:30 of work and 00:30
            // of break.
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            tFile.PopulateNew(2024, 2);
            tFile.SetRanges("08:00", "01:00");
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            tDay.SetBegin("08:00:00");
            tDay.AddBreak("12:00:00-12:30:00", true, false);
            tDay.SetEnd("17:00:00");
            tFile.SetDay("2024-02-05", tDay, false);
            tDay = new ClassTimerDay("utf-8");
            tDay.SetBegin("09:00:00");
            tDay.SetEnd("15:00:00");
            tFile.SetDay("2024-02-06", tDay, false);
            tFile.Refresh(true, true, false);
            ClassOptions tOptions = new ClassOptions();

            // tOptions goes by ref, so the colours read below come from whatever options object
            // the constructor leaves in the variable.
            FrmStatistics tForm = new FrmStatistics(SystemFonts.DefaultFont, new ClassInit(false, "utf-8"), ref tOptions, "", tFile);
            tForm.Show();
            Assert.Equal("14:30", Find<Label>(tForm, "LblWorkValue").Text);
            Assert.Equal("00:30", Find<Label>(tForm, "LblBreakValue").Text);
            // 14:30 hours of work and 0:30 of break drawn to the same scale
            PictureBox tChart = Find<PictureBox>(tForm, "PctChart");
            int iBreak = CountPixels(tChart, tOptions.m_tFormColors.GetCustomColor("StatsBreak"));
            Assert.NotEqual(0, iBreak);
            // 14.5 hours over 0.5 hours is 29, so the work area must lie between 20 and 40 times
            // the break area, leaving room for rounding at the edges of the drawn areas.
            Assert.InRange(CountPixels(tChart, tOptions.m_tFormColors.GetCustomColor("StatsWork")), 20 * iBreak, 40 * iBreak);
            tForm.Close();
        }

        [Fact]
        public void PreviewOfTwoPagesOfRowsCountsAndDrawsBoth()
        {
            // the heading and 80 rows: 40 rows to a page below the repeated heading
            ClassTable tData = new ClassTable("utf-8");
            tData.RedefineTable(2, 81);
            ClassTable tSizes = new ClassTable("utf-8");
            tSizes.RedefineTable(2, 1);
            for (int i = 0; i < 81; i++)
                tData.SetValue(0, i, "Row " + i);
            tSizes.SetValue(0, 0, 30.0);
            tSizes.SetValue(1, 0, 70.0);

            FrmPrintPreview tForm = new FrmPrintPreview(SystemFonts.DefaultFont, new ClassInit(false, "utf-8"), new ClassOptions(), tData, tSizes, "Title");
            tForm.Show();
            Label tPage = Find<Label>(tForm, "LblPage");
            PictureBox tSurface = Find<PictureBox>(tForm, "PctPage");
            Assert.Equal("1 / 2", tPage.Text);
            // Black pixels show that rows or lines were drawn on the page rather than an empty
            // surface.
            Assert.NotEqual(0, CountPixels(tSurface, Color.Black));
            // The click must both advance the page counter and redraw the surface with the
            // remaining 40 rows.
            Find<Button>(tForm, "BtnNext").PerformClick();
            Assert.Equal("2 / 2", tPage.Text);
            Assert.NotEqual(0, CountPixels(tSurface, Color.Black));
            tForm.Close();
        }
    }
}
