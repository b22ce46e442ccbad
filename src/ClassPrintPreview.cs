using System;

namespace Timer
{
    internal class ClassPrintPreview
    {
        #region Const

        public static int CPPRV_LINECOUNT = 40; // Antalet linjer som ska skrivas ut per sida
        /// <summary>
        /// Being static, this is evaluated once when the class is first used. Every later instance
        /// gets that same time stamp unless SetOptions replaces it.
        /// </summary>
        public static string CPPRV_TITLE_DEF = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); // Titeln som ska skrivas ut
        public static bool CPPRV_ADDPAGENUMBERS_DEF = false; // Skriv ut sidnummer
        public static bool CPPRV_DRAWBORDER_DEF = true; // Rita ram runt sidan och tabellen
        public static bool CPPRV_DRAWLINES_DEF = true; // Rita linjer i tabellen
        public static double CPPRV_FACTOR_DEF = 0.707442; // Skalfaktor för A4-sidan
        /// <summary>
        /// In DrawHeader this percentage is applied to the graphic height alone.
        /// </summary>
        public static float CPPRV_HEADER_FONT_PERC = 0.017f; // I procent, relaterat till riktvärdet (graphic.Height + graphic.Width / 2). Detta riktvärde är baserat på en utskrift på A4-papper
        public static float CPPRV_HEADERPAGES_FONT_PERC = 0.0156f; // I procent, relaterat till riktvärdet (graphic.Height + graphic.Width / 2). Detta riktvärde är baserat på en utskrift på A4-papper
        public static float CPPRV_CONTENT_FONT_PERC = 0.0075f; // I procent, relaterat till riktvärdet (graphic.Height + graphic.Width / 2). Detta riktvärde är baserat på en utskrift på A4-papper
        public static float CPPRV_CONTENT_FONT_PERC_LANDSCAPE = 0.0111f; // I procent, relaterat till riktvärdet (graphic.Height + graphic.Width / 2). Detta riktvärde är baserat på en utskrift på A4-papper i liggande
        public static int CPPRV_DEF_DPI = 96;	// Standardupplösning
        #endregion

        #region Variables

        private System.Drawing.Graphics m_tGraphic; // Graphic att skriva ut på
        private ClassTable m_tDataTable; // Tabell med data som ska skrivas ut
        private ClassTable m_tSizesTable; // Tabell med kolumnbredd
        private int m_iGraphicWidth; // Graphic-bredd
        private int m_iGraphicHeight; // Graphic-höjd
        private string m_sTitle; // Titeln som ska skrivas ut
        private bool m_bAddPageNumbers; // Skriv ut sidnummer
        private bool m_bDrawBorder; // Rita ram runt sidan och tabellen
        private bool m_bDrawLines; // Rita linjer i tabellen
        private System.Drawing.Font m_tFont;  // Font att använda
        private int m_iCurrentPageIndex; // Index (nuvarande sida)
        private int m_iDPIValue;	// Upplösning (Används endast om man vill skriva ut direkt från fönstret med hög upplösning)
        #endregion

        #region Public
        /// <summary>
        /// Används om inte samma utskriftsmetod kommer att användas hela tiden.
        /// Dvs om Graphic och kolumnbredder.
        /// </summary>
        public ClassPrintPreview(System.Drawing.Font tFont, ref System.Drawing.Graphics tGraphic, int iWidth, int iHeight, ClassTable tDataTable, ClassTable tSizesTable)
        {
            m_tFont = tFont;
            m_tGraphic = tGraphic;
            m_iGraphicWidth = iWidth;
            m_iGraphicHeight = iHeight;
            m_tDataTable = tDataTable;
            m_tSizesTable = tSizesTable;

            // Använd standardinställningarna
            m_sTitle = CPPRV_TITLE_DEF;
            // These defaults apply until SetOptions is called.
            m_bAddPageNumbers = CPPRV_ADDPAGENUMBERS_DEF;
            m_bDrawBorder = CPPRV_DRAWBORDER_DEF;
            m_bDrawLines = CPPRV_DRAWLINES_DEF;
            m_iCurrentPageIndex = 1;
            m_iDPIValue = CPPRV_DEF_DPI;
        }

        /// <summary>
        /// Används om inte samma utskriftsmetod kommer att användas hela tiden.
        /// Dvs om Graphic eller kolumnbredder.
        /// </summary>
        public ClassPrintPreview(System.Drawing.Font tFont, System.Drawing.Graphics tGraphic, int iWidth, int iHeight, ClassTable tTable, ClassTable tSizesTable)
        {
            m_tFont = tFont;
            m_tGraphic = tGraphic;
            m_iGraphicWidth = iWidth;
            m_iGraphicHeight = iHeight;
            m_tDataTable = tTable;
            m_tSizesTable = tSizesTable;

            // Använd standardinställningarna
            m_sTitle = CPPRV_TITLE_DEF;
            m_bAddPageNumbers = CPPRV_ADDPAGENUMBERS_DEF;
            m_bDrawBorder = CPPRV_DRAWBORDER_DEF;
            m_bDrawLines = CPPRV_DRAWLINES_DEF;
            // This constructor leaves m_iDPIValue at 0 until SetDPIValue is called. CalcDPIValue
            // then returns values unscaled.
            m_iCurrentPageIndex = 1;
        }

        /// <summary>
        /// Sätter utskriftsalternativen.
        /// </summary>
        public void SetOptions(string sTitle, bool bAddPageNumbers, bool bDrawLines, bool bDrawBorder)
        {
            m_sTitle = sTitle;
            m_bAddPageNumbers = bAddPageNumbers;
            m_bDrawLines = bDrawLines;
            m_bDrawBorder = bDrawBorder;
        }

        /// <summary>
        /// Används endast om man vill skriva ut direkt från fönstret med hög upplösning.
        /// Anropas efter SetOptions.
        /// </summary>
        public void SetDPIValue(int iDPIValue)
        {
            m_iDPIValue = iDPIValue;
            // Zero or negative values fall back to 96 DPI, so CalcDPIValue never scales by a
            // non-positive factor.
            if (m_iDPIValue <= 0)
            {
                m_iDPIValue = CPPRV_DEF_DPI;
            }
        }

        /// <summary>
        /// Beräkna utskriftsvärden med hänsyn till aktuell upplösning.
        /// </summary>
        public int CalcDPIValue(int iOriginValue)
        {
            int iValue;
            // Only resolutions above 96 scale the value. At 144 DPI, 50 becomes 50 * 144 / 96 =
            // 75. Integer division truncates, so 51 becomes 76. At 96 or below, the value is
            // returned unchanged.
            if (m_iDPIValue > CPPRV_DEF_DPI)
            {
                // Tag hänsyn till storleksandringen av skärmen
                iValue = (iOriginValue * m_iDPIValue) / CPPRV_DEF_DPI;
            }
            else
            {
                // Inga speciella inställningar har gjorts
                iValue = iOriginValue;
            }
            return iValue;
        }

        /// <summary>
        /// Kollar hur många sidor det finns att skriva ut totalt sett för all data i DataTable.
        /// </summary>
        /// <returns>Sidantalet.</returns>
        public int GetPageCount()
        {
            int iRow = 0; // Startrad att börja i i tabellen
            int iPages = 1; // Antal sidor som kommer att behövas skrivas ut, en sida kommer alltid att behövas skrivas ut

            // Går igenom alla rader
            while (m_tDataTable.GetRows() - 1 > (iRow + CPPRV_LINECOUNT))
            {
                iRow += CPPRV_LINECOUNT;
                iPages++;
            }

            // Return
            return iPages;
        }

        /// <summary>
        /// Geter för att veta på vilken sidnummer som förhandsvisningen fokuserar på.
        /// </summary>
        /// <returns>Sidan som förhandsvisningen fokusarar på.</returns>
        public int GetCurrentPage()
        {
            return m_iCurrentPageIndex;
        }

        /// <summary>
        /// Seter för att sätta vilken sida som förhandsvisningen fokusarar på.
        /// </summary>
        public void SetCurrentPage(int iPage)
        {
            // Any page outside 1 to GetPageCount() falls back to page 1 rather than raising an
            // error.
            if (iPage < 1 || iPage > GetPageCount())
            {
                m_iCurrentPageIndex = 1; // Fokusarar på första sidan
            }
            else
            {
                m_iCurrentPageIndex = iPage;
            }
        }

        /// <summary>
        /// Skriver ut sidans övre del.
        /// </summary>
        public void DrawHeader()
        {
            int iX;
            int iMargin = 17; // Marginal i procent
            int generalMargin; // Allmän marginal

            // This is width / 20 while CPPRV_LINECOUNT is 40. If CPPRV_LINECOUNT were 20 or less,
            // this would divide by zero or give a negative margin.
            generalMargin = m_iGraphicWidth / (CPPRV_LINECOUNT - 20);

            // Titeln ska finnas i mitten av sidan på nedersta raden
            string sTitle;
            System.Drawing.Point tLineFrom;
            System.Drawing.Point tLineTo;
            System.Drawing.Font printFont;
            System.Drawing.Brush printBrush;
            System.Drawing.Pen printPen;
            System.Drawing.SizeF textsize;

            // Rubriken
            float fSpecificFontSize = m_iGraphicHeight * CPPRV_HEADER_FONT_PERC; // I procent, relaterat till riktvärdet (graphic.Height + graphic.Width / 2). Detta riktvärde är baserat på en utskrift på A4-papper
            printFont = new System.Drawing.Font(m_tFont.Name, fSpecificFontSize, m_tFont.Style, System.Drawing.GraphicsUnit.Pixel);
            printBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            printPen = new System.Drawing.Pen(printBrush);
            sTitle = m_sTitle;
            textsize = m_tGraphic.MeasureString(sTitle, printFont); // Beräkna textstorlek
            iX = (int)textsize.Width;
            // The title is centred horizontally. Its bottom edge sits on height / 17, which is 64
            // for a height of 1100.
            m_tGraphic.DrawString(sTitle, printFont, printBrush, (m_iGraphicWidth - iX) / 2, (m_iGraphicHeight / iMargin) - printFont.Height);

            // Linjen
            tLineFrom = new System.Drawing.Point(generalMargin, (m_iGraphicHeight / iMargin) + generalMargin);
            // The underline sits generalMargin below height / 17. DrawTable puts the top of the
            // table at height / 12 + generalMargin, so the two do not line up exactly.
            tLineTo = new System.Drawing.Point(m_iGraphicWidth - generalMargin, (m_iGraphicHeight / iMargin) + generalMargin);
            m_tGraphic.DrawLine(printPen, tLineFrom, tLineTo);

            // Sidantal
            if (m_bAddPageNumbers)
            {
                fSpecificFontSize = m_iGraphicHeight * CPPRV_HEADERPAGES_FONT_PERC;
                printFont.Dispose();
                printFont = new System.Drawing.Font(m_tFont.Name, fSpecificFontSize, m_tFont.Style, System.Drawing.GraphicsUnit.Pixel);
                // The total comes from GetPageCount, so the text is "(current / total)".
                sTitle = "(" + m_iCurrentPageIndex.ToString() + " / " + GetPageCount().ToString() + ")";
                textsize = m_tGraphic.MeasureString(sTitle, printFont); // Beräkna textstorlek
                iX = (int)textsize.Width;
                // The page number is right-aligned to the margin and raised by 2 * (height / 45)
                // above the title baseline.
                m_tGraphic.DrawString(sTitle, printFont, printBrush, (m_iGraphicWidth - generalMargin - iX), (m_iGraphicHeight / iMargin) - (2 * (m_iGraphicHeight/45)));
            }
            printFont.Dispose();
            printBrush.Dispose();
            printPen.Dispose();
        }

        /// <summary>
        /// Skriver ut tabellen i mitten av sidan.
        /// </summary>
        /// <param name="iStartRow">Startrad</param>
        /// <returns>Slutrad som skrevs ut, returnerar en ogiltigt större rad (index) än vad som finns i datatabellen om alla rader skrevs ut.</returns>
        public int DrawTable(int iStartRow)
        {
            const int iMargin = 12; // Marginal i procent
            int generalMargin; // Allmän marginal
            int iX, iY;
            int iWidth;
            int iRow = 0;
            int iCalcRow = 0; // Räknare för nuvarande rad
            int iRowHeight;
            bool bIsAlmostDone = false; // Används för att markera att allt har printats och att det och resten av tabellen ska göras klar på sidan
            float fSpecificFontSize;
            string sText;
            System.Drawing.Point tLineFrom;
            System.Drawing.Point tLineTo;
            System.Drawing.Rectangle rDrawingArea;
            System.Drawing.Font printFont;
            System.Drawing.Brush printBrush;
            System.Drawing.Pen printPen;

            System.Drawing.StringFormat sFormat = new System.Drawing.StringFormat();
            sFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

            // With CPPRV_LINECOUNT at 40, this is width / 20. A width of 800 gives 40. It must
            // match DrawHeader so that the table starts exactly on the title underline.
            generalMargin = m_iGraphicWidth / (CPPRV_LINECOUNT - 20);

            // rDrawingArea är ett dynamiskt värde som beskriver portvilt utrymme som finns på sidan för tabellen
            iRowHeight = m_iGraphicHeight - ((m_iGraphicHeight / iMargin) + (2 * generalMargin)); // Används för att beräkna en radhöjd av den sammanlagda höjden som finns i tabellen

            // Behöver ett expterimentielt värde som viktar upp rad värdet som vi just nu varit inne på i for-loopen
            // Detta expterimentiella värde behövs för att iRowHeight då inte blir så stort som det ska
            iRowHeight = iRowHeight / (CPPRV_LINECOUNT + 1); // Används för att beräkna en radhöjd av den sammanlagda höjden som finns i tabellen

            // Fyller ut allt utrymme runt als i mitten av sidan
            rDrawingArea = new System.Drawing.Rectangle(
                generalMargin, // X-koordinaten sätts (övre vänster hörn, inte utritat)
                (m_iGraphicHeight / iMargin) + generalMargin, // Y-koordinaten sätts (övre vänster hörn, inte utritat)
                m_iGraphicWidth - (2 * generalMargin), // Bredden sätts (inte utritade kanten medräknad)
                iRowHeight * ( CPPRV_LINECOUNT + 1) // Höjden sätts (inte utritade kanten medräknad)
            );

            // Textutskrift
            if (m_iGraphicHeight > m_iGraphicWidth)
            {
                // Portvilt
                fSpecificFontSize = m_iGraphicHeight * CPPRV_CONTENT_FONT_PERC; // I procent, relaterat till riktvärdet (graphic.Height + graphic.Width / 2). Detta riktvärde är baserat på en utskrift på A4-papper
            }
            else
            {
                // Liggande
                fSpecificFontSize = m_iGraphicHeight * CPPRV_CONTENT_FONT_PERC_LANDSCAPE; // I procent, relaterat till riktvärdet (graphic.Height + graphic.Width / 2). Detta riktvärde är baserat på en utskrift på A4-papper
            }
            printFont = new System.Drawing.Font(m_tFont.Name, fSpecificFontSize, m_tFont.Style, System.Drawing.GraphicsUnit.Pixel);
            printBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            printPen = new System.Drawing.Pen(System.Drawing.Color.Black);

            // Loopar igenom raderna
            for (; iCalcRow <= CPPRV_LINECOUNT; iCalcRow++)
            {
                // Loopar igenom kolumnerna
                iX = generalMargin;
                // Rows are spaced by Height / CPPRV_LINECOUNT, not by iRowHeight. Integer division
                // truncates both values.
                iY = rDrawingArea.Top + (iCalcRow * (rDrawingArea.Height / CPPRV_LINECOUNT)) + 1; // Lägg till + 1 för att få med utritad undre raden av kolumnen
                for (int iCalcColumn = 0; iCalcColumn < m_tDataTable.GetColumns(); iCalcColumn++)
                {
                    iX += 1; // Lägg till + 1 för att få med utritad vänstersida av kolumnen
                    sText = m_tDataTable.GetValue(iCalcColumn, iRow);
                    // Each column's width is its percentage from row 0 of the sizes table applied
                    // to the table width. With an area 720 wide, a value of 25 gives 180 pixels.
                    // The double result is truncated to int.
                    iWidth = (int)(m_tSizesTable.GetValueAsDouble(iCalcColumn, 0) * rDrawingArea.Width / 100d);
                    // Rita ut textsträngen, clippa om textsträngen inte får plats
                    m_tGraphic.DrawString(sText, printFont, printBrush, new System.Drawing.Rectangle(iX, iY, iWidth, (int)(System.Math.Ceiling(fSpecificFontSize * 1.3))), sFormat);
                    iX += iWidth;
                }
                // The first line on every page always shows table row 0, the heading row. After
                // that, the rows run from iStartRow onward. With iStartRow 41, the page shows row
                // 0 and then rows 41 to 80.
                if (iRow == 0)
                {
                    iRow = iStartRow;
                }
                else
                {
                    iRow++;
                }

                // Kolla nu så allt inte är slut
                if (iRow >= m_tDataTable.GetRows())
                {
                    // Nu är allt slut i tabellen
                    bIsAlmostDone = true;
                    break;
                }

                if (bIsAlmostDone)
                {
                    break;
                }
            }
            
            // Nu ska linjerna i tabellen dras upp (raden har inte ändrats)
            // Sätt till respektive kolumns (bakgrunden är redan utritad till general marginal, med andra ord finns det nu plats för kolumnerna)

            iX = generalMargin;

            // Loopar igenom kolumnerna
            for (int iCalcColumn = 0; iCalcColumn <= m_tDataTable.GetColumns(); iCalcColumn++)
            {
                // För att få med sista rutan
                if (iCalcColumn == m_tDataTable.GetColumns())
                {
                    iX = rDrawingArea.Right;
                }

                // Rita ut linjerna för nuvarande kolumn
                iY = rDrawingArea.Top;
                tLineFrom = new System.Drawing.Point(iX, iY);
                iY = rDrawingArea.Bottom;
                tLineTo = new System.Drawing.Point(iX, iY);

                if (iCalcColumn == 0 || iCalcColumn == m_tDataTable.GetColumns())
                {
                    // Första kolumnen eller sista kolumnen
                    if (m_bDrawBorder)
                    {
                        m_tGraphic.DrawLine(printPen, tLineFrom, tLineTo);
                    }
                }
                else
                {
                    // Kolumn mitt i tabellen
                    if (m_bDrawLines)
                    {
                        m_tGraphic.DrawLine(printPen, tLineFrom, tLineTo);
                    }
                }

                // Flytta fram
                iWidth = (int)(m_tSizesTable.GetValueAsDouble(iCalcColumn, 0) * rDrawingArea.Width / 100d);
                iX += iWidth;
            }

            // Nu finns det dynamiskt tillräckligt med utrymme för att rita ut linjerna i rekommenderad radlista (tabell av horisontella linjer)
            
            // Loopar igenom raderna
            for (int iLineRow = 0; iLineRow <= (CPPRV_LINECOUNT + 1); iLineRow++)
            {
                // Rita ut linje
                iX = generalMargin;
                iY =  rDrawingArea.Top + (iLineRow * (rDrawingArea.Height / CPPRV_LINECOUNT));
                tLineFrom = new System.Drawing.Point(iX, iY);
                iX = m_iGraphicWidth - generalMargin;
                tLineTo = new System.Drawing.Point(iX, iY);

                // The top line and the bottom line of the grid follow the border setting, not the
                // line setting. So does the line where iLineRow + iStartRow equals GetRows() + 1.
                if (iLineRow == 0 || iLineRow == (CPPRV_LINECOUNT + 1) || (iLineRow + iStartRow == (m_tDataTable.GetRows() + 1)))
                {
                    // Första raden, sista raden eller sista raden i tabellen
                    if (m_bDrawBorder)
                    {
                        m_tGraphic.DrawLine(printPen, tLineFrom, tLineTo);
                    }
                }
                else
                {
                    // Rad mitt i tabellen
                    if (m_bDrawLines)
                    {
                        m_tGraphic.DrawLine(printPen, tLineFrom, tLineTo);
                    }
                }
            }

            // Rita upp vitt i nederkanten, detta för att känts som resten av sidan ska kunna bli helt vit systematiskt och inte behöva lösa extrafall i när sidan är tom
            if (bIsAlmostDone)
            {
                rDrawingArea = new System.Drawing.Rectangle(
                    generalMargin - 1, // X-koordinaten sätts (övre vänster hörn, inte utritat)
                    (m_iGraphicHeight / iMargin) + generalMargin + ((iCalcRow+1) * iRowHeight) + 1, // Y-koordinaten sätts (övre vänster hörn, inte utritat)
                    m_iGraphicWidth - (2 * generalMargin) + 2, // Bredden sätts (inte utritade kanten medräknad)
                    (iRowHeight * (CPPRV_LINECOUNT - iCalcRow)) + 2 // Höjden sätts (inte utritade kanten medräknad)
                );
                using (System.Drawing.Brush tWhiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
                {
                    m_tGraphic.FillRectangle(tWhiteBrush, rDrawingArea);
                }
            }
            sFormat.Dispose();
            printFont.Dispose();
            printBrush.Dispose();
            printPen.Dispose();

            return iRow; // Returnera slutrad
        }
        #endregion
    }
}
