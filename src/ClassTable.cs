/*
 * Keeps a grid of string cells addressed by column and row, holding its own row and column counts
 * on top of a ClassTableData store, and converts it to and from several text layouts and a binary
 * byte array. The text layouts are a long-tag layout, a short-tag layout that also carries cell
 * lengths, a layout with caller-supplied tags, and separator-delimited CSV. Each writer builds one
 * string or byte array; the file savers then write it with the chosen charset and clear the
 * modified flag on success. The text loaders read the file with the same charset, erase the table,
 * size it again from the stored counts and fill it through SetValue. Cells can also carry binary
 * data as a stream mark followed by lowercase hex, and a column can be searched with several match
 * modes or sorted in place by string, number or date. InitTable, RedefineTable or a loader must
 * size the table before SetValue or GetValue have any effect.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace Timer
{
    /* CLASS_TABLE
     * Basic data table class. 
     * 
     * Supports loading, saving, sorting, searching.
     */

    [Serializable]

    public class ClassTable
    {
		/* --- CLASS_TABLE --- fields -------------------------------------- */

        private Timer.ClassTableData m_tData;
		/// <summary>
		/// Row and column counts held by this class itself, apart from the store. They are -1 until
		/// the table is sized, so loops bounded by them run zero times, and GetValue checks indexes
		/// against them.
		/// </summary>
		private int m_iRowCount;
		private int m_iColCount;
        /// <summary>
        /// Largest edit distance that a TAB_SEARCHMODE_SIMILAR search still accepts; it starts at
        /// TAB_SEARCHSIMILARITY_MIN (5).
        /// </summary>
        private int m_iSearchSimilarityMin;
		/// <summary>
		/// Set only by InitTable and cleared only by EraseTable. While it is false, SetValue
		/// refuses writes, GetValue returns empty strings, and RedefineTable goes through InitTable
		/// instead of resizing.
		/// </summary>
		private bool m_bInitiated;
        /// <summary>
        /// Raised by each accepted SetValue, by a resize of a sized table and by sorts. Cleared by
        /// EraseTable, by successful saves and loads, and by UnsetModified.
        /// </summary>
        private bool m_bModified;

        /// <summary>
        /// Holds either a name that Encoding.GetEncoding accepted or an empty string. File reads
        /// and writes use it unless the caller asks for the default encoding, and the binary stream
        /// uses it too.
        /// </summary>
        private string m_sCharSet; // user defined, fixed
        /// <summary>
        /// Only reported to callers through GetCharsetLoaded; the loaders do not switch m_sCharSet
        /// to it.
        /// </summary>
        private string m_sCharSetLoaded; // loaded from xml
        /// <summary>
        /// Written after each cell by SaveToCSVString and searched for by LoadFromCSVFile; defaults
        /// to TAB_CSVSEPARATOR.
        /// </summary>
        private string m_sCSVSeparator;

		/* --- CLASS_TABLE --- constructor --------------------------------- */

		public ClassTable ( String sCharset )
		{
            // A table built this way has no size yet: its counts stay -1 and SetValue fails until
            // InitTable, RedefineTable or a loader sizes it.
            this.Initialize();

            // SetCharset validates the name. An unknown name leaves the charset empty, which later
            // selects the default file encoding and UTF-8 for streams.
            this.SetCharset( sCharset );
        }

		/// <summary>
		/// Sizes the table at once, so cells can be written right away; negative sizes make
		/// InitTable fail and leave the table unsized.
		/// </summary>
		public ClassTable ( int iColumns, int iRows, String sCharset )
		{
			this.Initialize();

			this.InitTable( iColumns, iRows );

            this.SetCharset( sCharset );
		}

        /* --- CLASS_TABLE --- admin functions ----------------------------- */

        private void Initialize()
        {
            // Puts each field except the charset in its unsized default, and runs before any
            // sizing so that InitTable finds m_bInitiated false and accepts the new size; the
            // constructors set the charset afterwards.
            this.m_iRowCount = -1;
            this.m_iColCount = -1;
            this.m_iSearchSimilarityMin = ClassTable.TAB_SEARCHSIMILARITY_MIN;
            this.m_bInitiated = false;
            // A fresh store; EraseTable later empties this same object through Clear instead of
            // replacing it.
            this.m_tData = new ClassTableData();
            this.m_bModified = false;
            this.m_sCSVSeparator = ClassTable.TAB_CSVSEPARATOR;
            this.m_sCharSetLoaded = "";
        }

        /// <summary>
        /// Sizes the table only once: after it succeeds, m_bInitiated blocks further calls until
        /// EraseTable, so later size changes must go through RedefineTable. Zero rows or columns
        /// are allowed and give an empty table that AddRows can grow. Negative values return false
        /// and change nothing, and a successful call leaves the modified flag as it was.
        /// </summary>
        public bool InitTable( int iColumns, int iRows )
        {
            if( ( this.m_bInitiated == true ) ||
                ( iColumns < 0 ) ||
                ( iRows < 0 )
              )
            {
                return ( false );
            }

            this.m_iRowCount = iRows;
            this.m_iColCount = iColumns;

            this.m_tData.SetRanges( iColumns, iRows );

            this.m_bInitiated = true;

            return ( true );
        }

        /// <summary>
        /// Returns the table to the unsized state of a new object but keeps the charset, CSV
        /// separator and similarity threshold, so a later InitTable or RedefineTable can size it
        /// again. The modified flag is cleared as well.
        /// </summary>
        public void EraseTable()
        {
            this.m_iRowCount = -1;
            this.m_iColCount = -1;
            this.m_bInitiated = false;
            this.m_tData.Clear();
            this.m_bModified = false;
        }

        /// <summary>
        /// Replaces the destination's contents with this table. The destination is erased first, so
        /// RedefineTable finds it unsized and sizes it through InitTable to this table's counts
        /// before the store copies the cells. The destination ends up marked modified, because
        /// EraseTable had cleared the flag. Any exception gives false, and the destination may then
        /// be left erased or only partly filled.
        /// </summary>
        public bool CopyToTable( Timer.ClassTable tDestTable )
        {
            try
            {
                tDestTable.EraseTable();
                tDestTable.RedefineTable( this.GetColumns(), this.GetRows() );
                this.m_tData.CopyTo( tDestTable.m_tData );
                tDestTable.m_bModified = true;
            }
            catch( Exception ) 
            { 
                return ( false );
            }
            return ( true );
        }

        /// <summary>
        /// Adds this table's rows below the destination's rows. The destination takes this table's
        /// column count but keeps its own row count for the resize, so its count is raised by hand
        /// after the store appends the cells. Example: appending a 3-row table to a 5-row table
        /// leaves the destination with 8 rows.
        /// </summary>
        public bool AppendToTable( Timer.ClassTable tDestTable )
        {
            try
            {
                tDestTable.RedefineTable( this.GetColumns(), tDestTable.GetRows() );
                this.m_tData.AppendTo( tDestTable.m_tData );
                tDestTable.m_iRowCount += this.GetRows();
                tDestTable.m_bModified = true;
            }
            catch( Exception )
            {
                return( false );
            }
            return ( true );
        }

        /// <summary>
        /// Validates the name by asking Encoding for it and discarding the result. Any exception,
        /// including one for a null name, stores an empty string, which the file methods read as a
        /// request for the default encoding.
        /// </summary>
        public void SetCharset( String sCharSet )
        { 
            try
            {
                Encoding.GetEncoding( sCharSet );
                this.m_sCharSet = sCharSet;
            }
            catch( Exception ) 
            { 
                this.m_sCharSet = "";
            }
        }

        public String GetCharset()
        { 
            return( this.m_sCharSet );
        }

        /// <summary>
        /// Returns the charset name found by the last load, or an empty string when a text load
        /// found no charset tag or nothing has been loaded yet.
        /// </summary>
        public String GetCharsetLoaded()
        {
            return( this.m_sCharSetLoaded );
        }

        /// <summary>
        /// Sets the largest edit distance at which TAB_SEARCHMODE_SIMILAR still returns a row. The
        /// value is not range-checked; 0 accepts only identical non-empty cells.
        /// </summary>
        public void SetSearchSimilarityMin( int iSearchSimilarityMin )
        {
            this.m_iSearchSimilarityMin = iSearchSimilarityMin;
        }

        public int GetSearchSimilarityMin()
        {
            return( this.m_iSearchSimilarityMin );
        }

        /// <summary>
        /// Changes the separator for later saves and loads. LoadFromCSVFile reads its Length before
        /// anything else, so it must not be null there.
        /// </summary>
        public void SetCSVSeparator( String sCSVSeparator )
        {
            this.m_sCSVSeparator = sCSVSeparator;
        }

        public String CSVSeparator()
        {
            return( this.m_sCSVSeparator );
        }

        /* --- CLASS_TABLE --- save ---------------------------------------- */

        ///////////////// SAVE TO FILE /////////////////

        public bool SaveToFile( String sFileName, bool bUseDefaultCharset )
        {
            // Writes the long-tag layout built by SaveToString to a file. The modified flag is
            // cleared only when the write succeeded, so a failed save leaves the table marked
            // modified.
            String sTxt = this.SaveToString();

            if( this.SaveStringToFile( sTxt, sFileName, bUseDefaultCharset ) == false )
            {
                return ( false );
            }

            this.m_bModified = false;

            return ( true );
        }

        /// <summary>
        /// Same as SaveToFile but with the short-tag layout of SaveToString2, whose cell tags also
        /// carry each cell's length; LoadFromFile2 reads it back.
        /// </summary>
        public bool SaveToFile2( String sFileName, bool bUseDefaultCharset )
        {
            // new stringpacked version

            String sTxt = this.SaveToString2();

            if( this.SaveStringToFile( sTxt, sFileName, bUseDefaultCharset ) == false )
            {
                return( false );
            }

            this.m_bModified = false;

            return ( true );
        }

        /// <summary>
        /// Lets the caller choose every tag and the line break. SaveToStringCustom still writes
        /// each cell's length and a '&gt;' after the column-begin text, and LoadFromFileCustom
        /// reads such a file back when given the same tags.
        /// </summary>
        public bool SaveToFileCustom( String sFileName, String sLineFeed,
            String sXMLHead, String sXMLTableBegin, String sXMLRowsBegin,
            String sXMLRowsEnd, String sXMLColumnsBegin, String sXMLColumnsEnd,
            String sXMLCharsetBegin, String sXMLCharsetEnd,
            String sXMLRowBegin, String sXMLColumnBegin,
            String sXMLColumnEnd, String sXMLRowEnd, String sXMLTableEnd,
            bool bUseDefaultCharset )
        {
            String sTxt = this.SaveToStringCustom( sLineFeed,
                sXMLHead, sXMLTableBegin, sXMLRowsBegin, sXMLRowsEnd,
                sXMLColumnsBegin, sXMLColumnsEnd,
              sXMLCharsetBegin, sXMLCharsetEnd,
              sXMLRowBegin, sXMLColumnBegin, sXMLColumnEnd, sXMLRowEnd, sXMLTableEnd );

            if( this.SaveStringToFile( sTxt, sFileName, bUseDefaultCharset ) == false )
            {
                return ( false );
            }

            this.m_bModified = false;

            return ( true );
        }

        /// <summary>
        /// Writes the text of SaveToCSVString and, like the other savers, clears the modified flag
        /// only on success. LoadFromCSVFile reads the file back with the table's charset when one
        /// is set.
        /// </summary>
        public bool SaveToCSVFile( string sFileName, bool bUseDefaultCharset )
        {
            String sTxt = this.SaveToCSVString();

            if( this.SaveStringToFile( sTxt, sFileName, bUseDefaultCharset ) == false )
            {
                return( false );
            }

            this.m_bModified = false;

            return ( true );
        }

        //////// SAVE TO STRING ////////
        // old

        public String SaveToString()
        {
            // Builds the long-tag layout: a header line, the table tag, then the row count, column
            // count and charset each between their tags, then for each row a row-tag line, one
            // line per cell with the cell text between column tags, and a closing row-tag line.
            // Each line ends in CR LF. Example: a cell "a" becomes '
            // <CLASS_TABLE_COLUMN>a</CLASS_TABLE_COLUMN>'. Cell text is written as it is, and
            // LoadFromString takes each cell up to the next column-end tag.
            StringBuilder sStringBuilder = new StringBuilder();

            sStringBuilder.Append( Timer.ClassTable.TAB_XMLHEAD + Timer.ClassTable.TAB_LINEFEED );
            sStringBuilder.Append( Timer.ClassTable.TAB_XMLTABLEBEGIN + Timer.ClassTable.TAB_LINEFEED );
            sStringBuilder.Append( Timer.ClassTable.TAB_XMLROWSBEGIN + this.GetRows().ToString() +
                    Timer.ClassTable.TAB_XMLROWSEND + Timer.ClassTable.TAB_LINEFEED );
            sStringBuilder.Append( Timer.ClassTable.TAB_XMLCOLUMNSBEGIN + this.GetColumns().ToString() +
                    Timer.ClassTable.TAB_XMLCOLUMNSEND + Timer.ClassTable.TAB_LINEFEED );
            // An empty charset gives an empty tag pair, which LoadFromString reads back as an
            // empty loaded charset name.
            sStringBuilder.Append( Timer.ClassTable.TAB_XMLCHARSETBEGIN + this.GetCharset().ToString() +
                    Timer.ClassTable.TAB_XMLCHARSETEND + Timer.ClassTable.TAB_LINEFEED );

            // GetRows is -1 for an unsized table, so the loops add no rows and the text carries
            // counts of -1.
            for( int i = 0; i < this.GetRows(); i++ )
            {
                sStringBuilder.Append( Timer.ClassTable.TAB_XMLROWBEGIN + Timer.ClassTable.TAB_LINEFEED );

                for( int j = 0; j < this.GetColumns(); j++ )
                {
                    sStringBuilder.Append( Timer.ClassTable.TAB_XMLCOLUMNBEGIN + this.GetValue( j, i ) +
                        Timer.ClassTable.TAB_XMLCOLUMNEND + Timer.ClassTable.TAB_LINEFEED );
                }

                sStringBuilder.Append( Timer.ClassTable.TAB_XMLROWEND + Timer.ClassTable.TAB_LINEFEED );
            }

            sStringBuilder.Append( Timer.ClassTable.TAB_XMLTABLEEND + Timer.ClassTable.TAB_LINEFEED );

            return ( sStringBuilder.ToString() );
        }

        /// <summary>
        /// The short-tag layout is SaveToStringCustom fed with the tags ending in 2. A cell "abc"
        /// is written as '  &lt;CT_C=3&gt;abc&lt;/CT_C&gt;'.
        /// </summary>
        public String SaveToString2()
        {
            return ( this.SaveToStringCustom( Timer.ClassTable.TAB_LINEFEED,
            Timer.ClassTable.TAB_XMLHEAD,
            Timer.ClassTable.TAB_XMLTABLEBEGIN2, Timer.ClassTable.TAB_XMLROWSBEGIN2,
            Timer.ClassTable.TAB_XMLROWSEND2, Timer.ClassTable.TAB_XMLCOLUMNSBEGIN2,
            Timer.ClassTable.TAB_XMLCOLUMNSEND2,
            Timer.ClassTable.TAB_XMLCHARSETBEGIN2, Timer.ClassTable.TAB_XMLCHARSETEND2,
            Timer.ClassTable.TAB_XMLROWBEGIN2, Timer.ClassTable.TAB_XMLCOLUMNBEGIN2,
            Timer.ClassTable.TAB_XMLCOLUMNEND2, Timer.ClassTable.TAB_XMLROWEND2,
            Timer.ClassTable.TAB_XMLTABLEEND ) );
        }

        /// <summary>
        /// Writes the caller's tags in the same order as SaveToString. Each cell line is the
        /// column-begin text, the cell length in characters, '&gt;', the cell text and the
        /// column-end text. The loader finds the '&gt;' after the column-begin text and reads up to
        /// the next column-end text, so the stored length is not needed to read the value back.
        /// </summary>
        public String SaveToStringCustom( String sLineFeed,
            String sXMLHead, String sXMLTableBegin, String sXMLRowsBegin,
            String sXMLRowsEnd, String sXMLColumnsBegin, String sXMLColumnsEnd, 
            String sXMLCharsetBegin, String sXMLCharsetEnd, String sXMLRowBegin,
              String sXMLColumnBegin, String sXMLColumnEnd, String sXMLRowEnd,
              String sXMLTableEnd )
        {
            StringBuilder sStringBuilder = new StringBuilder();

            sStringBuilder.Append( sXMLHead + sLineFeed );
            sStringBuilder.Append( sXMLTableBegin + sLineFeed );
            sStringBuilder.Append( sXMLRowsBegin + this.GetRows().ToString() +
                sXMLRowsEnd + sLineFeed );
            sStringBuilder.Append( sXMLColumnsBegin + this.GetColumns().ToString() +
                sXMLColumnsEnd + sLineFeed );
            sStringBuilder.Append( sXMLCharsetBegin + this.GetCharset().ToString() +
                sXMLCharsetEnd + sLineFeed );

            for( int i = 0; i < this.GetRows(); i++ )
            {
                sStringBuilder.Append( sXMLRowBegin + sLineFeed );

                for( int j = 0; j < this.GetColumns(); j++ )
                {
                    // GetValueLength counts the characters of the cell string, not encoded bytes,
                    // so a one-character cell records 1 whatever charset the file is later written
                    // in.
                    sStringBuilder.Append( sXMLColumnBegin + this.GetValueLength( j, i ).ToString() +
                        ">" + this.GetValue( j, i ) +
                        sXMLColumnEnd + sLineFeed);
                }

                sStringBuilder.Append( sXMLRowEnd + sLineFeed );
            }

            sStringBuilder.Append( sXMLTableEnd + sLineFeed );

            return ( sStringBuilder.ToString() );
        }

        /// <summary>
        /// Emits the rows in order, puts the separator after each cell including the last, and ends
        /// each row with CR LF. Example: one row holding "1" and "2" gives "1;2;\r\n". Cells are
        /// written without quoting.
        /// </summary>
        public String SaveToCSVString()
        {
            StringBuilder sStringBuilder = new StringBuilder();

            for( int j = 0; j < this.GetRows(); j++ )
            {
                for( int i = 0; i < this.GetColumns(); i++ )
                {
                    sStringBuilder.Append( this.GetValue( i, j ) + this.m_sCSVSeparator );
                }
                sStringBuilder.Append( Timer.ClassTable.TAB_LINEFEED );
            }

            return ( sStringBuilder.ToString() );
        }

        ////////////// SAVE STRING TO FILE ///////////////

        public bool SaveStringToFile( String sString, String sFileName, bool bUseDefaultCharset )
        {
            // Writes the whole string in one call and replaces any existing file. With
            // bUseDefaultCharset true or no charset set, File.WriteAllText uses UTF-8 without a
            // byte order mark; otherwise the stored charset encodes the text. Any exception, such
            // as a missing directory or denied access, gives false.
            try
            {
                if( ( bUseDefaultCharset == true ) || String.IsNullOrEmpty( this.m_sCharSet ) )
                {
                    File.WriteAllText( sFileName, sString );
                }
                else
                {
                    File.WriteAllText( sFileName, sString, Encoding.GetEncoding( this.m_sCharSet ) );
                }
            }
            catch( Exception )
            {
                return ( false );
            }

            return ( true );
        }

        ////////////// SAVE TO BINARY STREAM /////////////

        public byte[] SaveToStream()
        {
            // Without a charset, UTF-8 is used, as by the file savers.
            Encoding chEncoding = String.IsNullOrEmpty( this.m_sCharSet ) ? Encoding.UTF8 : Encoding.GetEncoding( this.GetCharset() );
            // Builds the binary layout: a TAB_HEADER_SIZE (2056) byte header with TAB_VERSION
            // encoded at byte 0 and the charset name at byte TAB_CHARSET_POSITION (256), zero
            // elsewhere; then the column and row counts as 4-byte little-endian integers; then
            // each cell in row order as a 4-byte little-endian byte length, the encoded bytes and
            // one zero byte. An empty cell is only a zero length. Returns null when a write
            // throws, and clears the modified flag on success.
            byte[] baStreamOutput = null;

            MemoryStream memStream = new MemoryStream();

            byte[] baTxt = new byte[Timer.ClassTable.TAB_HEADER_SIZE];
            byte[] bTxt = null;
            // One zero byte, written after each non-empty cell; LoadFromStream skips it by moving
            // one byte past the cell text.
            byte[] b1Cr = new byte[1];
            byte[] b4Int = new byte[4];

            String sTxt = Timer.ClassTable.TAB_VERSION;
            bTxt = chEncoding.GetBytes( sTxt );
            Array.Copy( bTxt, 0, baTxt, 0, bTxt.Length );

            // charset

            sTxt = this.m_sCharSet;
            bTxt = chEncoding.GetBytes( sTxt );

            Array.Copy( bTxt, 0, baTxt, Timer.ClassTable.TAB_CHARSET_POSITION, bTxt.Length );

            // build stream

            try
            {
                memStream.Write( baTxt, 0, baTxt.Length );

                // columns

                int i = this.GetColumns();

                // Splits the count into four bytes, lowest first. Example: 300 columns (0x12C)
                // give 2C 01 00 00. The arithmetic shift keeps the sign, so -1 from an unsized
                // table gives FF FF FF FF.
                b4Int[0] = (byte) ( i       & 0x000000FF );
                i = i >> 8;
                b4Int[1] = (byte) ( i       & 0x000000FF );
                i = i >> 8;
                b4Int[2] = (byte) ( i       & 0x000000FF );
                i = i >> 8;
                b4Int[3] = (byte) ( i       & 0x000000FF );

                memStream.Write( b4Int, 0, b4Int.Length );

                // rows

                i = this.GetRows();

                b4Int[0] = (byte) ( i       & 0x000000FF );
                i = i >> 8;
                b4Int[1] = (byte) ( i & 0x000000FF );
                i = i >> 8;
                b4Int[2] = (byte) ( i & 0x000000FF );
                i = i >> 8;
                b4Int[3] = (byte) ( i & 0x000000FF );

                memStream.Write( b4Int, 0, b4Int.Length );

                for( int j = 0; j < this.GetRows(); j++ )
                {
                    for( int k = 0; k < this.GetColumns(); k++ )
                    {
                        // The test uses the character length, but the length written is the
                        // encoded byte count, so a one-character cell whose character takes two
                        // bytes in UTF-8 writes a length of 2.
                        if( this.GetValueLength( k, j ) > 0 )
                        {
                            bTxt = chEncoding.GetBytes( this.GetValue( k, j ) );
                            i = bTxt.Length;
                            b4Int[0] = (byte) ( i & 0x000000FF );
                            i = i >> 8;
                            b4Int[1] = (byte) ( i & 0x000000FF );
                            i = i >> 8;
                            b4Int[2] = (byte) ( i & 0x000000FF );
                            i = i >> 8;
                            b4Int[3] = (byte) ( i & 0x000000FF );

                            // length

                            memStream.Write( b4Int, 0, b4Int.Length );

                            memStream.Write( bTxt, 0, bTxt.Length );

                            memStream.Write( b1Cr, 0, 1 );
                        }
                        else // empty value
                        {
                            // An empty cell gets neither text nor a trailing zero byte; the reader
                            // matches this by not skipping a trailer after a zero length.
                            b4Int[0] = 0;
                            b4Int[1] = 0;
                            b4Int[2] = 0;
                            b4Int[3] = 0;

                            memStream.Write( b4Int, 0, b4Int.Length );
                        }
                    }
                }
            }
            catch( Exception )
            {
                return ( baStreamOutput );
            }

            this.m_bModified = false;

            return ( memStream.ToArray() );
        }

        /* --- CLASS_TABLE --- load ---------------------------------------- */

        ////////////////// LOAD FROM FILE ///////////////////

        public bool LoadFromFile( String sFileName, bool bUseDefaultCharset )
        {
            // Reads the whole file as text and parses the long-tag layout. An unreadable file
            // yields an empty string, in which LoadFromString finds no row-count tag, so it
            // returns false without touching the table.
            string sTxt = this.LoadStringFromFile( sFileName, bUseDefaultCharset );

            return ( this.LoadFromString( sTxt ) );
        }

        /// <summary>
        /// Same as LoadFromFile for the short-tag layout written by SaveToFile2.
        /// </summary>
        public bool LoadFromFile2( String sFileName, bool bUseDefaultCharset )
        {
            string sTxt = this.LoadStringFromFile( sFileName, bUseDefaultCharset );

            return ( this.LoadFromString2( sTxt ) );
        }

        /// <summary>
        /// Reads a file whose tags the caller supplies; they have to match the tags used when
        /// saving. Each cell must still be the column-begin text, something ending in '&gt;', the
        /// value and the column-end text, as SaveToStringCustom writes it.
        /// </summary>
        public bool LoadFromFileCustom( String sFileName, 
            String sXMLRowsBegin, String sXMLRowsEnd, String sXMLColumnsBegin, 
            String sXMLColumnsEnd, String sXMLCharsetBegin, String sXMLCharsetEnd, 
            String sXMLRowBegin, String sXMLColumnBegin, String sXMLColumnEnd, 
            bool bUseDefaultCharset )
        {
            string sTxt = this.LoadStringFromFile( sFileName, bUseDefaultCharset );

            return ( this.LoadFromStringCustom( sTxt, sXMLRowsBegin, sXMLRowsEnd, sXMLColumnsBegin, 
                sXMLColumnsEnd, sXMLCharsetBegin, sXMLCharsetEnd, 
                sXMLRowBegin, sXMLColumnBegin, sXMLColumnEnd ) );
        }

        /// <summary>
        /// Rebuilds the table from separator-delimited text. The table is erased and sized 1 by 1;
        /// it gains a column when a cell lands past the last column and a row at each line break,
        /// so it ends as wide as the widest line. Rows are expected to end in CR LF: the search is
        /// for CR, and the LF after it is skipped by moving one more character. An empty or
        /// unreadable file returns false before the table is erased.
        /// </summary>
        public bool LoadFromCSVFile( String sFileName )
        {
            int iVal1Begin;
            int iFoundCSVLF = -1;
            int iCSVSeparatorPos;
            String sCellTxt;
            bool bFoundLineFeed = false;
            int iStringLength;
            int iSepLength = this.m_sCSVSeparator.Length;
            int iColIn = 0;
            int iRowIn = 0;

            String sTxt = this.LoadStringFromFile( sFileName, false );

            if( sTxt == "" )
            {
                return ( false );
            }

            iStringLength = sTxt.Length;

            this.EraseTable();
            this.RedefineTable( 1, 1 );
            iVal1Begin = 0;

            // Example: "a;b;\r\nc;d;\r\n", as SaveToCSVString writes it, loads as 2 rows and 3
            // columns. The separator after the last cell opens a third, empty column. Each pass
            // first finds where the next cell ends, at a separator or a line break.
            while( true )
            {
                iFoundCSVLF = sTxt.IndexOf( Timer.ClassTable.TAB_CSVLINEFEED, iVal1Begin );
                // Adding the CR's length makes the position point just past the CR. When a line
                // break wins, the cell text therefore runs up to and including the CR, which the
                // TrimEnd below strips. A CR at position 0 stays 0 and is not treated as a line
                // break.
                if( iFoundCSVLF > 0 )
                {
                    iFoundCSVLF += Timer.ClassTable.TAB_CSVLINEFEED.Length;
                }
                iCSVSeparatorPos = sTxt.IndexOf( this.m_sCSVSeparator, iVal1Begin );

                // A line break counts when it comes before the next separator, or when no
                // separator is left and another line follows it, so lines without a separator
                // are rows too. Text after the last separator falls through to the tail case.
                if( ( iFoundCSVLF > 0 ) && 
                    ( ( iFoundCSVLF < iCSVSeparatorPos ) || 
                      ( iCSVSeparatorPos < 0 && iFoundCSVLF + 1 < iStringLength ) ) )
                {
                    bFoundLineFeed = true;
                    iCSVSeparatorPos = iFoundCSVLF;
                }

                if( iCSVSeparatorPos < 0 )
                {
                    if( ( iStringLength - iVal1Begin )  > 0 )
                    {
                        sCellTxt = sTxt.Substring( iVal1Begin, 
                            iStringLength - iVal1Begin );

                        // TrimEnd with an empty character array trims white space, so the CR LF
                        // after the last cell of the file becomes an empty string.
                        sCellTxt = sCellTxt.TrimEnd( new char[] { } );

                        this.SetValue( iColIn, iRowIn, sCellTxt );
                    }
                    break;
                }

                // Two separators in a row give a zero-length cell, for which no SetValue call is
                // made.
                if( ( iCSVSeparatorPos - iVal1Begin ) > 0 )
                {
                    sCellTxt = sTxt.Substring( iVal1Begin, iCSVSeparatorPos - iVal1Begin );

                    // Only the first cell of a line loses leading white space, and only a cell
                    // ended by a line break loses trailing white space, which is where its CR
                    // goes; inner cells keep their spaces.
                    if( iColIn == 0 )
                    {
                        sCellTxt = sCellTxt.TrimStart( new char[] { } );
                    }
                    if( bFoundLineFeed )
                    {
                        sCellTxt = sCellTxt.TrimEnd( new char[] { } );
                    }
                    this.SetValue( iColIn, iRowIn, sCellTxt );
                }

                // After a separator, the next cell starts past the separator's length. After a
                // line break it starts one CR length past the break's end, which skips the LF.
                if( bFoundLineFeed == false )
                {
                    iVal1Begin = iCSVSeparatorPos + iSepLength;
                }
                else
                {
                    iVal1Begin = iCSVSeparatorPos + Timer.ClassTable.TAB_CSVLINEFEED.Length;
                }

                if( bFoundLineFeed == false )
                {
                    iColIn++;
                    if( iColIn >= this.GetColumns() )
                    {
                        this.RedefineTable( iColIn + 1, this.GetRows() );
                    }
                }

                // A line break starts the next row at column 0, and the row is added as soon as
                // the break is read. The CR LF at the very end of the file fails the break test
                // above, which needs a character after it, so it adds no empty row.
                if( bFoundLineFeed == true )
                {
                    iColIn = 0;
                    iRowIn++;
                    this.AddRows( 1 );
                    bFoundLineFeed = false;
                }
            }

            if( bFoundLineFeed == true )
            {
                this.AddRows( 1 );
            }

            // A successful load leaves the table unmodified, although SetValue and RedefineTable
            // raised the flag along the way.
            this.m_bModified = false;

            return ( true );
        }

        //////////////// LOAD FROM STRING ///////////////////

        public bool LoadFromString( String sContent )
        {
            // Parses the long-tag layout by plain text search, without an XML parser. It reads the
            // row count, looks for the column count and charset only after the end of the row
            // count, and then fills the cells row by row, each search starting where the previous
            // one ended. A missing row-count or column-count tag returns false with the table
            // untouched, while a missing charset tag only empties the loaded charset name. Any
            // exception, such as a count that is not a number, erases the table and returns false.
            String sCellTxt;
            int iRowsBegin, iRowsEnd;
            int iColsBegin, iColsEnd, iCharsetBegin, iCharsetEnd;
            int iRows, iCols;
            int iResult;
            try
            {
                // TABLE
                iRowsBegin = sContent.IndexOf( Timer.ClassTable.TAB_XMLROWSBEGIN );
                iRowsEnd = sContent.IndexOf( Timer.ClassTable.TAB_XMLROWSEND );

                if( ( iRowsBegin == -1 ) || ( iRowsEnd == -1 ) )
                {
                    return ( false );
                }

                sCellTxt = sContent.Substring( ( iRowsBegin + Timer.ClassTable.TAB_XMLROWSBEGIN.Length ),
                    iRowsEnd - ( iRowsBegin + Timer.ClassTable.TAB_XMLROWSBEGIN.Length ) );
                    
                // The number between the first row-count tags decides how many row tags are looked
                // for below.
                iRows = int.Parse( sCellTxt );
                
                // COLS
                iResult = iRowsEnd;

                iColsBegin = sContent.IndexOf( Timer.ClassTable.TAB_XMLCOLUMNSBEGIN, iResult );
                iColsEnd = sContent.IndexOf( Timer.ClassTable.TAB_XMLCOLUMNSEND, iResult );

                if( ( iColsBegin == -1 ) || ( iColsEnd == -1 ) )
                {
                    return ( false );
                }

                sCellTxt = sContent.Substring(
                    ( iColsBegin + Timer.ClassTable.TAB_XMLCOLUMNSBEGIN.Length ),
                                            iColsEnd - ( iColsBegin + Timer.ClassTable.TAB_XMLCOLUMNSBEGIN.Length ) );

                iCols = int.Parse( sCellTxt );

                // charset
                iResult = iColsEnd;

                iCharsetBegin = sContent.IndexOf( Timer.ClassTable.TAB_XMLCHARSETBEGIN, iResult );
                iCharsetEnd = sContent.IndexOf( Timer.ClassTable.TAB_XMLCHARSETEND, iResult );

                if( ( iCharsetBegin == -1 ) || ( iCharsetEnd == -1 ) )
                {
                    this.m_sCharSetLoaded = "";
                    // Without a charset tag, the cell search starts right after the column count.
                    iCharsetEnd = iResult;
                }
                else
                {
                    this.m_sCharSetLoaded = 
                        sContent.Substring( ( iCharsetBegin + Timer.ClassTable.TAB_XMLCHARSETBEGIN.Length ),
                                            iCharsetEnd - ( iCharsetBegin + Timer.ClassTable.TAB_XMLCHARSETBEGIN.Length ) );
                }

                // VALUES
                iResult = iCharsetEnd;

                // The table is erased and sized only after both counts have parsed, so text
                // rejected above leaves the old contents in place.
                this.EraseTable();
                this.InitTable( iCols, iRows );

                for( int i = 0; i < iRows; i++ )
                {
                    iCharsetBegin = sContent.IndexOf( Timer.ClassTable.TAB_XMLROWBEGIN, iResult );

                    // Fewer row tags than the stated count shrink the table to the rows actually
                    // found, and the load still counts as a success.
                    if( iCharsetBegin == -1 )
                    {
                        this.RedefineTable( iCols, i );
                        break;
                    }

                    iResult = iCharsetBegin + Timer.ClassTable.TAB_XMLROWBEGIN.Length;

                    // Each cell is the text between the next column-begin tag and the first
                    // column-end tag after it. The next search starts after that end tag, so cells
                    // are taken in order.
                    for( int j = 0; j < iCols; j++ )
                    {
                        iCharsetBegin = sContent.IndexOf( Timer.ClassTable.TAB_XMLCOLUMNBEGIN, iResult );
                        iCharsetEnd = sContent.IndexOf( Timer.ClassTable.TAB_XMLCOLUMNEND, iCharsetBegin );

                        if( ( iCharsetBegin == -1 ) || ( iCharsetEnd == -1 ) )
                        {
                            return ( false );
                        }

                        sCellTxt =  sContent.Substring(
                            ( iCharsetBegin + Timer.ClassTable.TAB_XMLCOLUMNBEGIN.Length ),
                                                       iCharsetEnd - ( iCharsetBegin + Timer.ClassTable.TAB_XMLCOLUMNBEGIN.Length ) );

                        this.SetValue( j, i, sCellTxt );

                        iResult = iCharsetEnd + Timer.ClassTable.TAB_XMLCOLUMNEND.Length;
                    }
                }
            }
            catch( Exception )
            {
                this.EraseTable();
                return ( false );
            }

            this.m_bModified = false;

            return ( true );
        }

        /// <summary>
        /// Loads the short-tag layout by passing the tags ending in 2 to LoadFromStringCustom.
        /// </summary>
        public bool LoadFromString2( String sContent )
        {
            return ( this.LoadFromStringCustom( sContent, Timer.ClassTable.TAB_XMLROWSBEGIN2,
              Timer.ClassTable.TAB_XMLROWSEND2, Timer.ClassTable.TAB_XMLCOLUMNSBEGIN2,
              Timer.ClassTable.TAB_XMLCOLUMNSEND2,
              Timer.ClassTable.TAB_XMLCHARSETBEGIN2, Timer.ClassTable.TAB_XMLCHARSETEND2,
              Timer.ClassTable.TAB_XMLROWBEGIN2, Timer.ClassTable.TAB_XMLCOLUMNBEGIN2,
              Timer.ClassTable.TAB_XMLCOLUMNEND2 ) );
        }

        /// <summary>
        /// Follows the same steps as LoadFromString with caller-given tags, but takes each cell's
        /// text from just after the first '&gt;' that follows the column-begin text, which skips
        /// the length SaveToStringCustom puts there. Example: in '  &lt;CT_C=3&gt;abc&lt;/CT_C&gt;'
        /// it finds '&lt;CT_C=', then the '&gt;' after 3, and takes abc up to '&lt;/CT_C&gt;'. With
        /// a begin tag that itself ends in '&gt;', that '&gt;' is the one found, so long-tag cells
        /// read as in LoadFromString.
        /// </summary>
        public bool LoadFromStringCustom( String sContent,
            String sXMLRowsBegin, String sXMLRowsEnd, String sXMLColumnsBegin, String sXMLColumnsEnd,
            String sXMLCharsetBegin, String sXMLCharsetEnd,
            String sXMLRowBegin, String sXMLColumnBegin, String sXMLColumnEnd )
        {
            String sCellTxt;
            int iRowsBegin, iRowsEnd;
            int iColsBegin, iColsEnd, iCharsetBegin, iCharsetEnd;
            int iRows, iCols;
            int iResult;
            try
            {
                // TABLE
                iRowsBegin = sContent.IndexOf( sXMLRowsBegin );
                iRowsEnd = sContent.IndexOf( sXMLRowsEnd );

                if( ( iRowsBegin == -1 ) || ( iRowsEnd == -1 ) )
                {
                    return ( false );
                }

                sCellTxt = sContent.Substring( ( iRowsBegin + sXMLRowsBegin.Length ),
                    iRowsEnd - ( iRowsBegin + sXMLRowsBegin.Length ) );

                iRows = int.Parse( sCellTxt );

                // COLS
                iResult = iRowsEnd;

                iColsBegin = sContent.IndexOf( sXMLColumnsBegin, iResult );
                iColsEnd = sContent.IndexOf( sXMLColumnsEnd, iResult );

                if( ( iColsBegin == -1 ) || ( iColsEnd == -1 ) )
                {
                    return ( false );
                }

                sCellTxt = sContent.Substring(
                    ( iColsBegin + sXMLColumnsBegin.Length ),
                                            iColsEnd - ( iColsBegin + sXMLColumnsBegin.Length ) );

                iCols = int.Parse( sCellTxt );

                // charset
                iResult = iColsEnd;

                iCharsetBegin = sContent.IndexOf( sXMLCharsetBegin, iResult );
                iCharsetEnd = sContent.IndexOf( sXMLCharsetEnd, iResult );

                if( ( iCharsetBegin == -1 ) || ( iCharsetEnd == -1 ) )
                {
                    this.m_sCharSetLoaded = "";
                    iCharsetEnd = iResult;
                }
                else
                {
                    this.m_sCharSetLoaded = 
                        sContent.Substring( ( iCharsetBegin + sXMLCharsetBegin.Length ),
                                            iCharsetEnd - ( iCharsetBegin + sXMLCharsetBegin.Length ) );
                }

                // VALUES
                iResult = iCharsetEnd;

                this.EraseTable();
                this.InitTable( iCols, iRows );

                for( int i = 0; i < iRows; i++ )
                {
                    iCharsetBegin = sContent.IndexOf( sXMLRowBegin, iResult );

                    if( iCharsetBegin == -1 )
                    {
                        this.RedefineTable( iCols, i );
                        break;
                    }

                    // new xml
                    iResult = iCharsetBegin + sXMLRowBegin.Length;

                    for( int j = 0; j < iCols; j++ )
                    {
                        // new xml
                        iCharsetBegin = sContent.IndexOf( sXMLColumnBegin, iResult );

                        // replaced with col length
                        iCharsetBegin = sContent.IndexOf( ">", iCharsetBegin );
                        iCharsetEnd = sContent.IndexOf( sXMLColumnEnd, iCharsetBegin );

                        if( ( iCharsetBegin == -1 ) || ( iCharsetEnd == -1 ) )
                        {
                            return ( false );
                        }

                        sCellTxt =  sContent.Substring(
                            ( iCharsetBegin + 1 ),
                                                       iCharsetEnd - ( iCharsetBegin + 1 ) );

                        this.SetValue( j, i, sCellTxt );

                        // new xml
                        iResult = iCharsetEnd + sXMLColumnEnd.Length;
                    }
                }
            }
            catch( Exception )
            {
                this.EraseTable();
                return ( false );
            }

            this.m_bModified = false;

            return ( true );
        }

        ////////////// LOAD FROM STREAM ////////////////

        /* returns true when loading was successful */
        public bool LoadFromStream( byte[] baStreamInput )
        {
            // Header and cells are decoded with this table's charset. The charset name stored in
            // the header only goes to m_sCharSetLoaded, so writer and reader must be built with
            // the same charset. Without a charset, UTF-8 is used, as by the file loaders.
            Encoding chEncoding = String.IsNullOrEmpty( this.m_sCharSet ) ? Encoding.UTF8 : Encoding.GetEncoding( this.GetCharset() );
            // Reads the layout that SaveToStream writes: a header that must start with
            // TAB_VERSION, then the column and row counts, then the cells. The table is resized
            // with RedefineTable instead of being erased, and each cell within the new size is
            // then set from the stream. An exception erases the table, while the earlier false
            // returns for a short stream leave it as far as loading got.
            byte[] baTxt = new byte[Timer.ClassTable.TAB_HEADER_SIZE];

            String sTxt;

            // A stream no longer than the header is refused, since it could not hold the counts.
            if( ( baStreamInput == null ) || ( baStreamInput.Length <= Timer.ClassTable.TAB_HEADER_SIZE ) )
            {
                return ( false );
            }

            try
            {
                Array.Copy( baStreamInput, 0, baTxt, 0, baTxt.Length );
                sTxt = chEncoding.GetString( baTxt );

                // The whole header is decoded, and the version must sit at character 0; in UTF-8
                // the zero padding after it decodes to NUL characters, which do not affect the
                // test.
                if( sTxt.IndexOf( Timer.ClassTable.TAB_VERSION ) != 0 )
                {
                    return ( false );
                }

                // charset
                Array.Copy( baStreamInput, Timer.ClassTable.TAB_CHARSET_POSITION, 
                    baTxt, 0, baTxt.Length - Timer.ClassTable.TAB_CHARSET_POSITION );

                // The bytes from TAB_CHARSET_POSITION onward were copied to the front of the
                // buffer. Trailing zero padding is cut off, and an empty result keeps the name
                // loaded before.
                sTxt = chEncoding.GetString( baTxt ).TrimEnd( new char[] { '\x00' } );

                if( sTxt != "" ) 
                {
                    this.m_sCharSetLoaded = sTxt;
                }
                
                // begin of first cell
                int iStreamPointer = Timer.ClassTable.TAB_HEADER_SIZE;

                // Each 4-byte field is checked against the array length before it is read, so a
                // truncated stream returns false instead of throwing.
                if( ( iStreamPointer + 4 ) > baStreamInput.Length )
                {
                    return ( false );
                }

                // cols
                int iCols = ( baStreamInput[iStreamPointer + 3] << 24 ) |
                            ( ( baStreamInput[iStreamPointer + 2] & 0xff ) << 16 ) | 
                            ( ( baStreamInput[iStreamPointer + 1] & 0xff ) << 8 ) | 
                            ( baStreamInput[iStreamPointer] & 0xff );

                // The count was rebuilt lowest byte first, the reverse of SaveToStream's split;
                // the top byte shifted by 24 restores the sign, so FF FF FF FF reads back as -1.
                iStreamPointer += sizeof( int );

                if( ( iStreamPointer + 4 ) > baStreamInput.Length )
                {
                    return ( false );
                }

                // rows
                int iRows = ( baStreamInput[iStreamPointer + 3] << 24 ) | 
                            ( ( baStreamInput[iStreamPointer + 2] & 0xff ) << 16 ) | 
                            ( ( baStreamInput[iStreamPointer + 1] & 0xff ) << 8 ) | 
                            ( baStreamInput[iStreamPointer] & 0xff );

                // An unsized table is sized here through InitTable; a negative count from the
                // stream is refused, and the size stays as it was.
                this.RedefineTable( iCols, iRows );
                iStreamPointer += sizeof( int );

                for( int i = 0; i < iRows; i++ )
                {
                    for( int j = 0; j < iCols; j++ )
                    {
                        if( ( iStreamPointer + 4 ) > baStreamInput.Length )
                        {
                            return ( false );
                        }

                        int iLength = ( baStreamInput[iStreamPointer + 3] << 24 ) |
                                ( ( baStreamInput[iStreamPointer + 2] & 0xff ) << 16 ) | 
                                ( ( baStreamInput[iStreamPointer + 1] & 0xff ) << 8 ) | 
                                ( baStreamInput[iStreamPointer] & 0xff );

                        // stream with invalid lengths!?
                        if( ( iLength < 0 ) || ( ( iLength + iStreamPointer + 4 ) > baStreamInput.Length ) ) 
                        {
                            // avoid exception
                            iLength = 0;
                        }

                        // A negative length, or one that runs past the end, is read as zero: the
                        // cell gets an empty string, and the pointer moves only past the length
                        // field.
                        baTxt = new byte[iLength];

                        iStreamPointer += sizeof( int );

                        if( iStreamPointer > baStreamInput.Length )
                        {
                            return ( false );
                        }

                        Array.Copy( baStreamInput, iStreamPointer, baTxt, 0, iLength );

                        sTxt = chEncoding.GetString( baTxt );

                        this.SetValue( j, i, sTxt );

                        // trailing 00 after cell
                        if( iLength > 0 )
                        {
                            // Example: a 3-byte cell whose length field starts at 2064 moves the
                            // pointer to 2064 + 4 + 3 + 1 = 2072, the start of the next length
                            // field.
                            iStreamPointer += iLength + 1;
                        }
                    }
                }
            }
            catch( Exception )
            {
                this.EraseTable();
                return ( false );
            }

            this.m_bModified = false;

            return( true );
        }

        /// <summary>
        /// Reads the whole file at once. When bUseDefaultCharset is true or no charset is set,
        /// File.ReadAllText uses its default detection, UTF-8 unless a byte order mark says
        /// otherwise; otherwise the stored charset decodes the file. I/O failures, including a
        /// missing file, return an empty string, which the text loaders treat as a failed load.
        /// </summary>
        public String LoadStringFromFile( String sFileName, bool bUseDefaultCharset )
        {
            string sTxt = "";

            try
            {
                if( ( bUseDefaultCharset == true ) || ( this.m_sCharSet == "" ) )
                {
                    sTxt = File.ReadAllText( sFileName );
                }
                else
                {
                    sTxt = File.ReadAllText( sFileName, Encoding.GetEncoding( this.m_sCharSet ) );
                }
            }
            catch( IOException )
            {
                return ( "" );
            }
            return ( sTxt );
        }

        /* --- CLASS_TABLE --- access functions ------------------------- */

        // --- CLASS_TABLE --- get/set functions ---
        // number of rows

        public int GetRows()
        {
            // -1 before the table is sized.
            return ( this.m_iRowCount );
        }

        /// <summary>
        /// Overwrites only the count held here, without resizing the store or marking the table
        /// modified; GetValue then checks row indexes against this value.
        /// </summary>
        public void SetRowCount( int iRowCount )
        {
            this.m_iRowCount = iRowCount;
        }

        // number of columns

        public int GetColumns()
        {
            return ( this.m_iColCount );
        }

        public bool IsModified()
        {
            return ( this.m_bModified );
        }
        /// <summary>
        /// Lets a caller declare the current contents saved without writing them.
        /// </summary>
        public void UnsetModified()
        {
            this.m_bModified = false;
        }

        /* --- CLASS_TABLE --- modification functions -------------------- */

        /* add number of rows, all other rows are unchanged or empty */
        public void AddRows( int iRows )
        {
            // Grows the table by iRows and keeps the column count. A negative iRows shrinks it,
            // and a result below zero is refused by RedefineTable.
            this.RedefineTable( this.m_iColCount, this.m_iRowCount + iRows );
        }

        /* delete row, returns false if fails */
        public bool DeleteRow( int iRow )
        {
            // The count drops only when the store reports success; this method does no index check
            // of its own.
            if( this.m_tData.DeleteRow( iRow ) )
            {
                this.m_iRowCount--;
                return( true );
            }
            return( false );
        }

        /* insert empty row, returns false if fails */
        public bool InsertRow( int iRow )
        {
            // The count rises only when the store reports that it inserted the row.
            if( this.m_tData.InsertRow( iRow ) )
            {
                this.m_iRowCount++;
                return ( true );
            }
            return ( false );
        }

        /* redefines row and column count */
        public void RedefineTable( int iColumns, int iRows )
        {
            // Resizes a sized table and marks it modified. An unsized table is sized by InitTable
            // instead, which leaves the modified flag as it was. Negative sizes also go to
            // InitTable, which refuses them, so the table keeps its size. Whether existing cells
            // survive a resize depends on the store's SetRanges.
            if( ( this.m_bInitiated == false ) ||
                ( iColumns < 0 ) ||
                ( iRows < 0 ) )
            {
                this.InitTable( iColumns, iRows );
                return;
            }

            this.m_tData.SetRanges( iColumns, iRows );
            this.m_iRowCount = iRows;
            this.m_iColCount = iColumns;

            this.m_bModified = true;
        }

        /* --- CLASS_TABLE --- value access set ---------------------------- */

        public bool SetValue( int iColumn, int iRow, String sValue )
        {
            // Writes only into a sized table at non-negative indexes. There is no upper-bound
            // check here; the store's SetData result is passed on, and only an accepted write
            // marks the table modified.
            if( ( this.m_bInitiated == false ) ||
                ( iColumn < 0 ) ||
                ( iRow < 0 ) )
            {
                return ( false );
            }

            if( this.m_tData.SetData( iColumn, iRow, sValue ) == false )
            {
                return ( false );
            }

            this.m_bModified = true;

            return ( true );
        }

        /// <summary>
        /// Behaves as SetValue; the ref parameter is read but never assigned, so the caller's
        /// string stays as it was.
        /// </summary>
        public bool SetValueRef( int iColumn, int iRow, ref String sValue )
        {
            if( ( this.m_bInitiated == false ) ||
                ( iColumn < 0 ) ||
                ( iRow < 0 ) )
            {
                return ( false );
            }

            if( this.m_tData.SetData( iColumn, iRow, sValue ) == false )
            {
                return ( false );
            }

            this.m_bModified = true;

            return ( true );
        }

        public bool SetValue( int iColumn, int iRow, int iValue )
        {
            return ( this.SetValue( iColumn, iRow, iValue.ToString() ) );
        }

        /// <summary>
        /// double.ToString uses the current culture, so the decimal separator in the cell follows
        /// the culture at write time, and GetValueAsDouble parses with the culture at read time.
        /// </summary>
        public bool SetValue( int iColumn, int iRow, double dValue )
        {
            return ( this.SetValue( iColumn, iRow, dValue.ToString() ) );
        }

        /// <summary>
        /// Booleans are stored as "1" or "0", which GetValueAsBoolean turns back by testing the
        /// integer for non-zero.
        /// </summary>
        public bool SetValue( int iColumn, int iRow, bool bValue )
        {
            if( bValue )
            {
                return ( this.SetValue( iColumn, iRow, "1" ) );
            }

            return ( this.SetValue( iColumn, iRow, "0" ) );
        }

        /// <summary>
        /// Stores binary data as TAB_STREAMMARK followed by two lowercase hex digits per byte, high
        /// nibble first. Example: bytes 0x0A and 0xFF become "&lt;CT_STREAM&gt;0aff". Null or empty
        /// data stores an empty string and returns 0; otherwise the byte count is returned.
        /// </summary>
        public int SetValueAsByteArray( int iColumn, int iRow, byte[] baData )
        {
            if( ( baData == null ) || ( baData.Length == 0 ) )
            {
                this.SetValue( iColumn, iRow, "" );
                return ( 0 );
            }

            char[] hexChars = new char[baData.Length * 2];
            String sTxt = Timer.ClassTable.TAB_STREAMMARK;
            int iVal;

            for( int j = 0; j < baData.Length; j++ )
            {
                iVal = baData[j] & 0xFF;
                // iVal >> 4 picks the high nibble and & 0x0F the low one; 0xFF gives 15 and 15, so
                // "ff".
                hexChars[j * 2] = TAB_HEXARRAY[iVal >> 4];
                hexChars[j * 2 + 1] = TAB_HEXARRAY[iVal & 0x0F];
            }

            // stream mode, for each char a 2 byte hex value
            sTxt += new string( hexChars );

            this.SetValue( iColumn, iRow, sTxt );

            return ( baData.Length );
        }

        /// <summary>
        /// Reads the whole file into memory and stores it as hex. Returns false for a missing or
        /// unreadable file, and also for an empty one, because SetValueAsByteArray returns 0 for
        /// zero bytes.
        /// </summary>
        public bool SetValueAsFile( int iColumn, int iRow, String sFileName )
        {
            byte[] baData;

            try
            {
                if( File.Exists( sFileName ) == false )
                {
                    return ( false );
                }

                baData = File.ReadAllBytes( sFileName );
            }
            catch( Exception )
            {
                return ( false );
            }

            return( ( this.SetValueAsByteArray( iColumn, iRow, baData ) != 0 ) );
        }

        /// <summary>
        /// Same as SetValueAsFile but returns the byte count: -1 for a missing or unreadable file,
        /// 0 for an empty one.
        /// </summary>
        public int SetValueAsFileWithLength( int iColumn, int iRow, String sFileName )
        {
            byte[] baData;

            try
            {
                if( File.Exists( sFileName ) == false )
                {
                    return ( -1 );
                }

                baData = File.ReadAllBytes( sFileName );
            }
            catch( Exception )
            {
                return ( -1 );
            }

            return ( this.SetValueAsByteArray( iColumn, iRow, baData ) );
        }

        /* takes the whole file into one cell,
         * returns file length or -1 */
        public int SetValueAsLargeFile( int iColumn, int iRow, String sFileName )
        {
            // Builds the same hex cell as SetValueAsByteArray but reads the file in
            // TAB_LARGEFILE_BLOCK (32768) byte blocks, adding 65536 hex characters per full block.
            // For the last, shorter block both buffers are reallocated to its size, so no leftover
            // characters from the previous block are appended. Example: a 70000-byte file is read
            // as 32768, 32768 and 4464 bytes and gives 11 + 140000 characters. Returns the file
            // length cast to int, or -1 for a missing file or any exception.
            StringBuilder sStringBuilder = new StringBuilder();
            FileStream fsFile;
            long lFileLength = -1;
            long lLength;
            long lInBuffLength;
            byte[] baInBuff = new byte[Timer.ClassTable.TAB_LARGEFILE_BLOCK];
            char[] cOutBuff = new char[Timer.ClassTable.TAB_LARGEFILE_BLOCK * 2];

            int iVal;


            try
            {
                // cell value with ultra long string
                if( File.Exists( sFileName ) == false )
                {
                    return ( -1 );
                }

                lFileLength = ( new FileInfo( sFileName ) ).Length;
                sStringBuilder.Append( Timer.ClassTable.TAB_STREAMMARK ); // mark it as stream
                lLength = lFileLength;

                fsFile = new FileStream( sFileName, FileMode.Open, FileAccess.Read );

                while( lLength > 0 )
                {
                    lInBuffLength = Timer.ClassTable.TAB_LARGEFILE_BLOCK;

                    // last block
                    if( lLength < Timer.ClassTable.TAB_LARGEFILE_BLOCK )
                    {
                        lInBuffLength = lLength;
                        baInBuff = new byte[lInBuffLength];
                        cOutBuff = new char[lInBuffLength * 2];
                    }
                    fsFile.Read( baInBuff, 0, baInBuff.Length );
                
                    for( int j = 0; j < baInBuff.Length; j++ )
                    {
                        iVal = baInBuff[j] & 0xFF;
                        cOutBuff[j * 2] = TAB_HEXARRAY[iVal >> 4];
                        cOutBuff[j * 2 + 1] = TAB_HEXARRAY[iVal & 0x0F];
                    }

                    // stream mode, for each char a 2 byte hex value
                    sStringBuilder.Append( cOutBuff );

                    lLength -= lInBuffLength;
                }

                fsFile.Close();

                this.SetValue( iColumn, iRow, sStringBuilder.ToString() );

                // clears all characters the builder contains
                sStringBuilder.Length = 0;
                sStringBuilder.Capacity = 0;

                // garbage collect
                GC.Collect();
            }
            catch( Exception )
            {
                return ( -1 );
            }

            return ( (int) lFileLength );
        }

        /* --- CLASS_TABLE --- value access get ---------------------------- */

        public String GetValue( int iColumn, int iRow )
        {
            // Returns an empty string for an unsized table or any index outside the counts held
            // here, so callers can read past the edges; otherwise it returns the store's string as
            // it is.
            if( ( this.m_bInitiated == false ) ||
                ( iColumn < 0 ) ||
                ( iRow < 0 ) )
            {
                return ( "" );
            }

            if( ( iRow >= this.m_iRowCount ) ||
                ( iColumn >= this.m_iColCount ) )
            {
                return ( "" );
            }

            return ( this.m_tData.GetData( iColumn, iRow ) );
        }

        /// <summary>
        /// Same checks as GetValue, but reported: false with an empty string for a bad index or an
        /// unsized table, and also when the store holds null for the cell.
        /// </summary>
        public bool GetValueRef( int iColumn, int iRow, ref String sValue )
        {
            if( ( this.m_bInitiated == false ) ||
                ( iColumn < 0 ) ||
                ( iRow < 0 ) )
            {
                sValue = "";
                return ( false );
            }

            if( ( iRow >= this.m_iRowCount ) ||
                ( iColumn >= this.m_iColCount ) )
            {
                sValue =  "";
                return( false );
            }

            sValue =  this.m_tData.GetData( iColumn, iRow );
            if( sValue == null )
            {
                sValue = "";
                return ( false );
            }
            return ( true );
        }

        /// <summary>
        /// Length in characters of the cell; 0 outside the table.
        /// </summary>
        public int GetValueLength( int iColumn, int iRow )
        {
            return ( this.GetValue( iColumn, iRow ).Length );
        }



        /// <summary>
        /// Parses the whole cell with int.Parse under the current culture. Empty cells, text such
        /// as "1.5" and values beyond the int range all give 0.
        /// </summary>
        public int GetValueAsInt( int iColumn, int iRow )
        {
            String sVal = this.GetValue( iColumn, iRow );
            int iRet = 0;

            if( ( sVal == null ) || ( sVal.Length == 0 ) )
            {
                return ( 0 );
            }

            try
            {
                iRet = int.Parse( sVal );
            }
            catch( Exception )
            {
                iRet = 0;
            }

            return ( iRet );
        }

        /// <summary>
        /// Empty or unparsable cells give 0, so numeric sorts place them with real zeros.
        /// </summary>
        public double GetValueAsDouble( int iColumn, int iRow )
        {
            String sVal = this.GetValue( iColumn, iRow );
            double dRet = 0;

            if( ( sVal == null ) || ( sVal.Length == 0 ) )
            {
                return ( 0 );
            }

            try
            {
                dRet = double.Parse( sVal );
            }
            catch( Exception )
            {
                dRet = 0;
            }

            return ( dRet );
        }

        /// <summary>
        /// Chooses between plain numbers and date-times turned into ticks, so the value sort can
        /// use one comparison for both.
        /// </summary>
        public double GetValueAsDouble( int iColumn, int iRow, bool bFromDateTime )
        {
            if( bFromDateTime )
            {
                return( this.GetValueAsDateTimeDouble( iColumn, iRow ) );
            }
            return( this.GetValueAsDouble( iColumn, iRow ) );
        }

        /// <summary>
        /// Turns any date text that DateTime.TryParse accepts under the current culture into
        /// TAB_DATETIMEFORMAT; empty or unparsable cells give an empty string.
        /// </summary>
        public String GetValueAsDateTime( int iColumn, int iRow )
        {
            String sVal = this.GetValue( iColumn, iRow ); // format yyyy-MM-dd HH:mm:ss
            DateTime dtStamp;

            if( ( sVal == null ) || ( sVal.Length == 0 ) )
            {
                return ( "" );
            }

            if( DateTime.TryParse( sVal, out dtStamp ) )
            {
                return( dtStamp.ToString( Timer.ClassTable.TAB_DATETIMEFORMAT ) );
            }

            return( "" );
        }

        /// <summary>
        /// Returns the parsed time's Ticks as a double, so later times give larger numbers; empty
        /// or unparsable cells give 0 and sort before parsed dates.
        /// </summary>
        public double GetValueAsDateTimeDouble( int iColumn, int iRow )
        {
            String sVal = this.GetValue( iColumn, iRow ); // format yyyy-MM-dd HH:mm:ss
            DateTime dtStamp;

            if( ( sVal == null ) || ( sVal.Length == 0 ) )
            {
                return ( 0 );
            }

            if( DateTime.TryParse( sVal, out dtStamp ) )
            {
                return ( dtStamp.Ticks );
            }

            return ( 0 );
        }



        /// <summary>
        /// Any non-zero integer is true; empty or non-numeric text is false because GetValueAsInt
        /// returns 0 for it.
        /// </summary>
        public bool GetValueAsBoolean( int iColumn, int iRow )
        {
            return ( this.GetValueAsInt( iColumn, iRow ) != 0 );
        }

        /// <summary>
        /// Reverses SetValueAsByteArray. It returns null when the cell has no stream mark, and an
        /// empty array when a hex pair fails to parse. The byte count is (length - 11) / 2, where
        /// 11 is the mark's length. Example: "&lt;CT_STREAM&gt;0aff" has 15 characters, which gives
        /// 2 bytes, 0x0A and 0xFF.
        /// </summary>
        public byte[] GetValueAsByteArray( int iColumn, int iRow )
        {
            String sVal, sHex;
            byte[] v = null;

            sVal = this.GetValue( iColumn, iRow );
            if( ( sVal != null ) && ( sVal.Length > 0 ) && 
                ( sVal.IndexOf( Timer.ClassTable.TAB_STREAMMARK ) != -1 ) )
            {
                v = new byte[ ( sVal.Length - Timer.ClassTable.TAB_STREAMMARK.Length ) / 2 ];
                int i = 0;
                try
                {
                    // skip stream starttag
                    for( int j = Timer.ClassTable.TAB_STREAMMARK.Length; j < sVal.Length; j += 2 )
                    {
                        sHex = sVal.Substring( j, 2 );
                        v[i] = Byte.Parse( sHex, NumberStyles.HexNumber, CultureInfo.InvariantCulture );
                        i++;
                    }
                }
                catch( Exception )
                {
                    return ( new byte[0] );
                }
            }
            return ( v );
        }

        /// <summary>
        /// Writes the decoded bytes over any existing file; a cell with no decoded data, or a
        /// failed write, gives false.
        /// </summary>
        public bool GetValueAsFile( int iColumn, int iRow, String sFileName )
        {
            try
            {
                byte[] baContainer = this.GetValueAsByteArray( iColumn, iRow );

                if( ( baContainer == null ) || ( baContainer.Length == 0 ) )
                {
                    return ( false );
                }

                File.WriteAllBytes( sFileName, baContainer );
            }
            catch( Exception )
            {
                return ( false );
            }

            return ( true );
        }

        /// <summary>
        /// Decodes a large hex cell block by block instead of building one byte array. It deletes
        /// any existing file, then parses up to TAB_LARGEFILE_BLOCK bytes from hex pairs and writes
        /// each block. The buffer is reallocated for the last, shorter block, so Write covers only
        /// its bytes. On any exception the stream is closed and false is returned, and a partly
        /// written file may remain.
        /// </summary>
        public bool GetValueAsLargeFile( int iColumn, int iRow, String sFileName )
        {
            FileStream fStream = null;
            String sContainer = "", sHex;
            byte[] baOutBuf = new byte[Timer.ClassTable.TAB_LARGEFILE_BLOCK];
            try
            {
                if( this.GetValueRef( iColumn, iRow, ref sContainer ) == false )
                {
                    return ( false );
                }

                if( ( sContainer == null ) || 
                    ( sContainer.Length == 0 ) || 
                    ( sContainer.IndexOf( Timer.ClassTable.TAB_STREAMMARK ) == -1 ) )
                {
                    return ( false );
                }

                if( File.Exists( sFileName ) == true )
                {
                    File.Delete( sFileName );
                }

                fStream = new FileStream( sFileName, FileMode.Create );

                // Number of bytes encoded: two hex characters per byte after the mark. An odd
                // leftover character is dropped by the integer division.
                long lLength = ( sContainer.Length - Timer.ClassTable.TAB_STREAMMARK.Length ) / 2;
                long lOutBuffLength;
                // first block starts after streammark
                int i = Timer.ClassTable.TAB_STREAMMARK.Length;

                while( lLength > 0 )
                {
                    lOutBuffLength = Timer.ClassTable.TAB_LARGEFILE_BLOCK;

                    // last block -> new length
                    if( lLength < Timer.ClassTable.TAB_LARGEFILE_BLOCK )
                    {
                        lOutBuffLength = lLength;
                        baOutBuf = new byte[lLength];
                    }

                    for( int j = 0; j < lOutBuffLength; j++ )
                    {
                        sHex = sContainer.Substring( i, 2 );
                        baOutBuf[j] = Byte.Parse( sHex, NumberStyles.HexNumber, CultureInfo.InvariantCulture );
                        // skip writed bytes
                        i += 2;
                    }

                    fStream.Write( baOutBuf, 0, baOutBuf.Length );

                    lLength -= lOutBuffLength;
                }

                fStream.Close();
            }
            catch( Exception )
            {
                if( fStream != null )
                {
                    fStream.Close();
                }
                return ( false );
            }

            return ( true );
        }

        /* --- CLASS_TABLE --- search functions ---------------------------- */

        /* returns row index of value or -1 */
        public int FindValue( String sSearchValue, bool bSubStringAllowed )
        {
            // Scans rows from the top and, within a row, columns from the left. It returns the
            // first row where any cell equals the value exactly (ordinal, case-sensitive) or, with
            // bSubStringAllowed, contains it by a culture-sensitive IndexOf. Returns -1 when
            // nothing matches or the table is unsized.
            String sTab;
            int iFoundStrIndex = -1;

            // search all cells for the value (sequential)
            for( int i = 0; i < this.m_iRowCount; i++ )
            {
                for( int j = 0; j < this.m_iColCount; j++ )
                {
                    // get value
                    sTab = this.GetValue( j, i );

                    if( ( sTab.Equals( sSearchValue ) ) ||
                        ( bSubStringAllowed && ( sTab.IndexOf( sSearchValue ) != -1 ) ) )
                    {
                        iFoundStrIndex = i;
                        break;
                    }
                }
                if( iFoundStrIndex != -1 )
                {
                    break;
                }
            }

            return ( iFoundStrIndex );
        }

        // value modes
        public enum TAB_SEARCHMODE
        {
            /// <summary>
            /// Modes without their own case in FindNextValueInColumn, EXACTCASE and SUBSTRINGWORD,
            /// fall to its default branch and match only the exact, case-sensitive value.
            /// </summary>
            TAB_SEARCHMODE_EXACTCASE = 0,
            TAB_SEARCHMODE_NOCASE = 1,
            TAB_SEARCHMODE_SUBSTRINGWORD = 2,
            TAB_SEARCHMODE_SUBWORD = 3,
            TAB_SEARCHMODE_SUBSTRING = 4,
            TAB_SEARCHMODE_SUBSTRING_FIRST = 5,
            TAB_SEARCHMODE_SUBSTRING_LAST = 6,
            TAB_SEARCHMODE_SIMILAR = 7,            
        }
 
        /* find value in column, eventually a substring is allowed
         * returns row index of value or -1 */
        public int FindValueInColumn( int iColumn, String sValue, ClassTable.TAB_SEARCHMODE tMode )
        {
            // Starts the search at row 0.
            return ( this.FindNextValueInColumn( iColumn, 0, sValue, tMode ) );
        }

        /* find the next occurance of a value or substring in a column
         * returns row index of value or -1 */
        public int FindNextValueInColumn( int iColumn, int iRow, String sValue, ClassTable.TAB_SEARCHMODE tMode )
        {
            // Returns the first row from iRow down whose cell in iColumn matches by tMode, or -1.
            // The case-insensitive modes lowercase both sides with ToLower, which uses the current
            // culture. The similarity mode instead scans each row from iRow and, after the loop,
            // returns the row with the smallest edit distance if that distance is within
            // m_iSearchSimilarityMin.
            int iRet = -1;
            int iSW;
            int iSimilarity = Timer.ClassTable.TAB_SEARCHSIMILARITY_START;
            int iSimilarityRes = Timer.ClassTable.TAB_SEARCHSIMILARITY_START;
            int iRowSimilar = -1;

            // A column past the end returns -1 at once; a negative column is not caught here, and
            // GetValue reads its cells as empty strings.
            if( iColumn >= this.m_iColCount )
            {
                return ( -1 );
            }

            for( int i = iRow; i < this.m_iRowCount; i++ )
            {
                String sCellTxt = this.GetValue( iColumn, i );

                switch( tMode )
                {
                    case ( ClassTable.TAB_SEARCHMODE.TAB_SEARCHMODE_NOCASE ):
                        {
                            if( sCellTxt.ToLower().Equals( sValue.ToLower() ) )
                            {
                                iRet = i;
                                // This break leaves only the switch; the check of iRet after the
                                // switch ends the row loop.
                                break;
                            }
                            break;
                        }

                    case ( ClassTable.TAB_SEARCHMODE.TAB_SEARCHMODE_SUBSTRING ):
                        {
                            if( sCellTxt.ToLower().IndexOf( sValue.ToLower() ) != -1 )
                            {
                                iRet = i;
                                break;
                            }
                            break;
                        }

                    case ( ClassTable.TAB_SEARCHMODE.TAB_SEARCHMODE_SUBSTRING_FIRST ):
                        {
                            if( sCellTxt.ToLower().IndexOf( sValue.ToLower() ) == 0 )
                            {
                                iRet = i;
                                break;
                            }
                            break;
                        }

                    case ( ClassTable.TAB_SEARCHMODE.TAB_SEARCHMODE_SUBSTRING_LAST ):
                        {
                            // Matches when the first occurrence of the value starts exactly where
                            // a suffix of that length would start; the length test keeps that
                            // position from going negative.
                            if( ( sCellTxt.Length >= sValue.Length ) &&
                                ( sCellTxt.ToLower().IndexOf( sValue.ToLower() ) == ( sCellTxt.Length - sValue.Length ) ) )
                            {
                                iRet = i;
                                break;
                            }
                            break;
                        }

                    // The value must stand as a whole word. It may be the whole cell; it may start
                    // the cell and be followed by a space, comma or semicolon; or it may follow
                    // one of these and be followed by one or by the end of the cell. Only the
                    // first occurrence in the cell is checked. Example: "bar" matches "foo, bar"
                    // and "bar;x" but not "barn".
                    case ( ClassTable.TAB_SEARCHMODE.TAB_SEARCHMODE_SUBWORD ):
                        {
                            sCellTxt = sCellTxt.ToLower();
                            iSW = sCellTxt.IndexOf( sValue.ToLower() );

                            if( ( iSW != -1 ) && 
                                ( sCellTxt.Length >= sValue.Length ) )
                            {
                                if( iSW == 0 )
                                {
                                    if( ( iSW + sValue.Length == sCellTxt.Length ) ||
                                        ( sCellTxt[( sValue.Length )] == ' ' ) ||
                                        ( sCellTxt[sValue.Length] == ',' ) ||
                                        ( sCellTxt[sValue.Length] == ';' ) )
                                    {
                                        iRet = i;
                                        break;
                                    }
                                    else // no real subword, abort!
                                    {
                                        // This break only ends the check of this row; the scan
                                        // goes on with the next row.
                                        break;
                                    }
                                }
                                else
                                {
                                    if( ( ( iSW + sValue.Length == sCellTxt.Length ) ||
                                        ( sCellTxt[( iSW + sValue.Length )] == ' ' ) ||
                                        ( sCellTxt[iSW + sValue.Length] == ',' ) ||
                                        ( sCellTxt[iSW + sValue.Length] == ';' ) ) &&
                                        ( ( sCellTxt[( iSW - 1 )] == ' ' ) ||
                                        ( sCellTxt[iSW - 1] == ',' ) ||
                                        ( sCellTxt[( iSW - 1 )] == ';' ) ) )
                                    {
                                        iRet = i;
                                        break;
                                    }

                                }
                            }

                            break;
                        }

                    // Each row is compared, since iRet stays -1 in this mode, and <= lets a later
                    // row with an equal distance replace an earlier one. Example: distance 4 at
                    // row 2 and distance 4 at row 6 keep row 6, which is returned because 4 is
                    // within the default threshold of 5. An empty cell or value scores 100, which
                    // only a threshold of 100 or more accepts.
                    case ( ClassTable.TAB_SEARCHMODE.TAB_SEARCHMODE_SIMILAR ):
                        {
                            // distance 0 means identity, distance > 0 not identical
                            // and similarity the maximum of both lengths
                            iSimilarity = this.GetDamerauLevenshteinDistance( sCellTxt, sValue );

                            if( iSimilarity <= iSimilarityRes )
                            {
                                iSimilarityRes = iSimilarity;
                                // preselect similar results to return best similar match later
                                iRowSimilar = i;
                            }
                            break;
                        }

                    default:
                        {
                            // Exact, case-sensitive comparison of the cell with the value.
                            if( this.GetValue( iColumn, i ).Equals( sValue ) )
                            {
                                iRet = i;
                            }
                            break;
                        }
                }

                if( iRet != -1 )
                {
                    break;
                }
            }

            // The best row is returned only when its distance is within the threshold; otherwise
            // the result stays -1.
            if( ( tMode == ClassTable.TAB_SEARCHMODE.TAB_SEARCHMODE_SIMILAR ) &&
                ( iRowSimilar != -1 ) &&
                ( iSimilarityRes <= this.m_iSearchSimilarityMin ) ) 
            {
                iRet = iRowSimilar;
            }

            return ( iRet );
        }

        /* find value in column in between two substrings 
         * returns row index of value or -1 */
        public int FindValueInColumn2( int iColumn, String sStartValue, String sEndValue, bool bMultiCase )
        {
            // Starts the search at row 0.
            return ( this.FindNextValueInColumn2( iColumn, 0, sStartValue, sEndValue, bMultiCase ) );
        }

        /* find the next occurance of a value or substring in a column
         * in between two substrings
         * returns row index of value or -1
         */
        public int FindNextValueInColumn2( int iColumn, int iRow, String sStartValue, String sEndValue, bool bMultiCase )
        {
            // Finds the first row from iRow whose cell starts with sStartValue, ends with
            // sEndValue and is strictly longer than the two together, so the two cannot overlap
            // and some text lies between them. Both strings must be non-empty. Example: start "ab"
            // and end "yz" skip "abyz" (4 is not more than 4) but match "abxyz". With bMultiCase,
            // both sides are lowercased, and the lowered search strings are kept for later rows.
            int iRet = -1;

            if( ( sStartValue == null ) || 
                ( sStartValue.Length <= 0 ) || 
                ( sEndValue == null ) || 
                ( sEndValue.Length <= 0 ) )
            {
                return ( iRet );
            }
            int iSubStrLen = sStartValue.Length + sEndValue.Length;

            for( int i = iRow; i < this.m_iRowCount; i++ )
            {
                if( iColumn < this.m_iColCount )
                {
                    String sCellTxt = this.GetValue( iColumn, i );

                    // faster match is string (cell) lengthes ar very eploratory in io databases
                    if( sCellTxt.Length > iSubStrLen )
                    {
                        if( bMultiCase == true ) // not case sensitive
                        {
                            sCellTxt = sCellTxt.ToLower();
                            sStartValue = sStartValue.ToLower();
                            sEndValue = sEndValue.ToLower();
                        }

                        if( ( sCellTxt.IndexOf( sStartValue, 0 ) == 0 ) && // index of startstr at beginning
                            ( sCellTxt.Substring( sCellTxt.Length  - sEndValue.Length,
                              sCellTxt.Length - ( sCellTxt.Length  - sEndValue.Length ) ).Equals( sEndValue ) ) )
                        {
                            iRet = i;
                            break;
                        }
                    }
                }
            }

            return ( iRet );
        }

        /* --- CLASS_TABLE --- sort functions ------------------------------ */

        /* sort whole table from 0 to rows-1 */
        public bool TableSort( int iColumn, bool bAscending, bool bSortByValue, bool bSortByDateTime )
        {
            // Passes the row count as the end row; the ranged overload clamps it to the last row.
            return ( this.TableSort( iColumn, 0, this.GetRows(), bAscending, bSortByValue, bSortByDateTime ) );
        }

        /* sort between rowbegin and rowend */
        public bool TableSort( int iColumn, int iRowBegin, int iRowEnd, bool bAscending, 
            bool bSortByValue, bool bSortByDateTime )
        {
            // Sorts rows iRowBegin through iRowEnd inclusive by one column and moves whole rows. A
            // begin past the row count restarts at 0, and an end past the last row is clamped; a
            // table with fewer than two rows returns true unchanged. String order uses the
            // culture-aware CompareTo; bSortByValue compares numbers and bSortByDateTime compares
            // ticks, with unparsable cells counting as 0. The table is marked modified even when
            // no row moved.
            if( this.m_bInitiated == false )
            {
                return ( false );
            }

            if( this.GetRows() < 2 )
            {
                return ( true );
            }

            if( iRowBegin > this.GetRows() )
            {
                iRowBegin = 0;
            }

            if( iRowEnd >= this.GetRows() )
            {
                iRowEnd = this.GetRows() - 1;
            }

            if( ( bSortByValue == false ) && ( bSortByDateTime == false ) )
            {
                this.TableQuickSort( iRowBegin, iRowEnd, iColumn, bAscending );
            }
            else
            {
                this.TableQuickSortValue( iRowBegin, iRowEnd, iColumn, bAscending, bSortByDateTime );
            }

            this.m_bModified = true;

            return ( true );
        }

        ////////////// sort from rowbegin to rowend, ignored empty fields at the end of list after sorting

        public bool TableSortIgnoreEmpty( int iColumn, int iRowBegin, int iRowEnd, bool bAscending, 
            bool bSortByValue, bool bSortByDateTime )
        {
            // table with identical column count, no row (empty)
            ClassTable tTable = new ClassTable( this.m_iColCount, 0, this.m_sCharSet );

            // bFilled turns true when a row has any non-empty cell, so it marks the rows to keep.
            bool bFilled;

            // exclude empty lines
            for( int i = 0; i < this.GetRows(); i++ )
            {
                // Rows with at least one non-empty cell are copied in order into a temporary table
                // of the same width. That table is sorted with the same row range, its rows are
                // written back from row 0, and each row below them is blanked, so empty rows end
                // up at the bottom. Example: rows "b", "", "a" sorted ascending on column 0 become
                // "a", "b", "". The row range indexes the compacted rows, and a table with no
                // filled row is left as it is.
                bFilled = false;
                for( int j = 0; j < this.GetColumns(); j++ )
                {
                    if( this.GetValue( j, i ) != "" )
                    {
                        bFilled = true;
                        break;
                    }
                }
                if( bFilled == true )
                {
                    // add next row and fill it with contents of filled row i
                    tTable.AddRows( 1 );
                    for( int j = 0; j < this.GetColumns(); j++ )
                    {
                        tTable.SetValue( j, ( tTable.GetRows() - 1 ), this.GetValue( j, i ) );
                    }
                }
            }

            if( tTable.GetRows() > 0 )
            {
                tTable.TableSort( iColumn, iRowBegin, iRowEnd, bAscending, bSortByValue, bSortByDateTime );

                for( int i = 0; i < tTable.GetRows(); i++ )
                {
                    for( int j = 0; j < this.GetColumns(); j++ )
                    {
                        this.SetValue( j, i, tTable.GetValue( j, i ) );
                    }
                }

                for( int i = tTable.GetRows(); i < this.GetRows(); i++ )
                {
                    for( int j = 0; j < this.GetColumns(); j++ )
                    {
                        this.SetValue( j, i, "" );
                    }
                }

                this.m_bModified = true;
            }

            return (true );
        }

        /* soets a known table in quick sort, not usable for unkknown tables */
        private void TableQuickSort( int ilo, int ihi, int iColumn, bool bAscending )
        {
            // Sorts rows ilo through ihi in place by the string in iColumn, using a three-way
            // partition around the value of the middle row. During the loop, rows ilo to mid-1
            // sort before the pivot, mid to lo-1 equal it, and hi+1 to ihi sort after it. A row at
            // hi that belongs after the pivot stays there; otherwise it is swapped to lo and, if
            // it sorts before, moved on to mid. Rows equal to the pivot are then in place, so only
            // the two outer ranges recurse, and descending order flips both comparisons.
            if( ilo >= ihi )
            {
                return;
            }

            String sMedStr = this.GetValue( iColumn, (ilo + ihi) / 2 );

            int lo, hi;
            int mid = lo = ilo;
            hi = ihi;
            String sTrans;

            while( lo <= hi )
            {
                if( ( ( this.GetValue( iColumn, hi ).CompareTo( sMedStr ) ) > 0 ) && ( bAscending != false ) ||
                    ( ( this.GetValue( iColumn, hi ).CompareTo( sMedStr ) ) < 0 ) && ( ! bAscending ) )
                {
                    hi--;
                    continue;
                }
                else
                {
                    // Rows are swapped cell by cell through SetValue, so each swap marks the table
                    // modified and costs one read and two writes per column.
                    for( int i = 0; i < this.GetColumns(); i++ )
                    {
                        sTrans = this.GetValue( i, lo );
                        this.SetValue( i, lo, this.GetValue( i, hi ) );
                        this.SetValue( i, hi, sTrans );
                    }

                    if( ( ( this.GetValue( iColumn, lo ).CompareTo( sMedStr ) ) < 0 ) && ( bAscending != false ) ||
                        ( ( this.GetValue( iColumn, lo ).CompareTo( sMedStr ) ) > 0 ) && ( ! bAscending ) )
                    {
                        for( int i = 0; i < this.GetColumns(); i++ )
                        {
                            sTrans = this.GetValue( i, mid );
                            this.SetValue( i, mid, this.GetValue( i, lo ) );
                            this.SetValue( i, lo, sTrans );
                        }
                        mid++;
                    }

                    lo++;
                }
            }

            this.TableQuickSort( ilo, mid - 1, iColumn, bAscending );
            this.TableQuickSort( hi + 1, ihi, iColumn, bAscending );
        }

        /* numeric sort of a row */
        private void TableQuickSortValue( int ilo, int ihi, int iColumn, bool bAscending,  bool bSortByDateTime )
        {
            // Uses the same partition as TableQuickSort but compares GetValueAsDouble results
            // instead of strings. Cells are parsed again at every comparison, and equal values,
            // including all unparsable cells at 0, gather around the pivot without further
            // recursion.
            if( ilo >= ihi )
            {
                return;
            }

            // value to compare
            Double dMedVal = this.GetValueAsDouble( iColumn, (ilo + ihi) / 2, bSortByDateTime );

            int lo, hi;
            int mid = lo = ilo;
            hi = ihi;
            String sTrans;

            while( lo <= hi )
            {
                if( ( ( this.GetValueAsDouble( iColumn, hi, bSortByDateTime ) > dMedVal ) && ( bAscending != false ) ) ||
                    ( ( this.GetValueAsDouble( iColumn, hi, bSortByDateTime ) < dMedVal ) && ( ! bAscending ) ) )
                {
                    hi--;
                    continue;
                }
                else
                {
                    for( int i = 0; i < this.GetColumns(); i++ )
                    {
                        sTrans = this.GetValue( i, lo );
                        this.SetValue( i, lo, this.GetValue( i, hi ) );
                        this.SetValue( i, hi, sTrans );
                    }

                    if( ( ( this.GetValueAsDouble( iColumn, lo, bSortByDateTime ) < dMedVal ) && ( bAscending != false ) ) ||
                        ( ( this.GetValueAsDouble( iColumn, lo, bSortByDateTime ) > dMedVal ) && ( ! bAscending ) ) )
                    {
                        for( int i = 0; i < this.GetColumns(); i++ )
                        {
                            sTrans = this.GetValue( i, mid );
                            this.SetValue( i, mid, this.GetValue( i, lo ) );
                            this.SetValue( i, lo, sTrans );
                        }
                        mid++;
                    }
                    lo++;
                }
            }

            this.TableQuickSortValue( ilo, mid - 1, iColumn, bAscending, bSortByDateTime );
            this.TableQuickSortValue( hi + 1, ihi, iColumn, bAscending, bSortByDateTime );
        }

        /* return boolean if a column is numeric */

        public bool IsColumnNumeric( int iColumn )
        {
            // Samples TAB_NUMERIC_CHECK (15) random rows, possibly the same row more than once,
            // and calls the column numeric when each sample parses as a double under the current
            // culture. An empty cell fails the test, and rows that were not sampled are not
            // checked.
            Random tRandom = new Random();

            for( int i = 0; i < Timer.ClassTable.TAB_NUMERIC_CHECK; i++ )
            {
                int iRow = tRandom.Next( this.GetRows() );
                Double dVal;
                if( Double.TryParse( this.GetValue( iColumn, iRow ), out dVal ) == false )
                {
                    return ( false );
                }
            }
            return ( true );
        }

        /// <summary>
        /// Uses the same sampling as IsColumnNumeric, but an empty cell counts as a valid date, so
        /// a column of empty cells is reported as date-time.
        /// </summary>
        public bool IsColumnDateTime( int iColumn )
        {
            Random tRandom = new Random();
            DateTime dtStamp;
            string sVal;

            for( int i = 0; i < Timer.ClassTable.TAB_NUMERIC_CHECK; i++ )
            {
                int iRow = tRandom.Next( this.GetRows() );
                sVal = this.GetValue( iColumn, iRow );
                if( ( sVal != "" ) && ( DateTime.TryParse( sVal, out dtStamp ) == false ) ) // empty date = ok
                {
                    return ( false );
                }
            }
            return ( true );
        }


        /* fuzzy matching */

        public int GetDamerauLevenshteinDistance( string sSource, string sCompare )
        {
            // Computes the edit distance with two rolling rows: pre holds the distances for the
            // previous character of sCompare and cur those for the current one. Each entry is the
            // cheapest of an insertion, a deletion, or a substitution that costs 0 for equal
            // characters. Swapping the arrays after each character keeps memory at two rows of n +
            // 1 entries. Example: "kitten" against "sitting" gives 3. A null or empty string on
            // either side returns 100, which the similarity search treats as a poor match.
            if( string.IsNullOrEmpty( sSource ) )
            {
                return 100;
            }

            if( string.IsNullOrEmpty( sCompare ) )
            {
                return 100;
            }

            int n = sSource.Length;
            int m = sCompare.Length;

            if( n == 0 )
            {
                return ( m );
            }

            if( m == 0 )
            {
                return ( n );
            }

            int[] pre = new int[n + 1];
            int[] cur = new int[n + 1];

            int i;
            for( i = 0; i <= n; i++)
            {
                pre[i] = i;
            }

            int j;
            char cM;
            for( j = 1; j <= m; j++)
            {
                cM = sCompare[j - 1];
                cur[0] = j;
                for( i = 1; i <= n; i++ )
                {
                    int dist = ( ( sSource[i - 1] == cM ) ? 0 : 1 );
                    cur[i] = Math.Min( 
                        Math.Min( cur[i - 1] + 1, pre[i] + 1 ), pre[i - 1] + dist );
                }
                int[] tmp = pre;
                pre = cur;
                cur = tmp;
            }
            return ( pre[n] );
        }

        /* TAB_CLASS - CONSTANT FIELDS --------------------------------- */

        // alternative stream format
        public static String TAB_XMLHEAD = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>"; // xml file code header, new version
        public static String TAB_XMLTABLEBEGIN = "<CLASS_TABLE_XML>";                // xml file begin of part
        public static String TAB_XMLTABLEEND = "</CLASS_TABLE_XML>";                 // xml file code table end
        public static String TAB_XMLROWSBEGIN = "<CLASS_TABLE_ROWS>";                // xml file code tag begin rows
        public static String TAB_XMLROWSEND = "</CLASS_TABLE_ROWS>";                 // xml file code tag end rows
        /// <summary>
        /// Row and cell tags start with spaces for indentation, and the loaders search with these
        /// spaces included, so text indented differently is not found.
        /// </summary>
        public static String TAB_XMLROWBEGIN = " <CLASS_TABLE_ROW>";                 // xml file code tag begin of row
        public static String TAB_XMLROWEND = " </CLASS_TABLE_ROW>";                  // xml file code tag end of row
        public static String TAB_XMLCOLUMNSBEGIN = "<CLASS_TABLE_COLUMNS>";          // xml file codeloadstr tag begin cols
        public static String TAB_XMLCOLUMNSEND = "</CLASS_TABLE_COLUMNS>";           // xml file code tag end cols
        public static String TAB_XMLCOLUMNBEGIN = "  <CLASS_TABLE_COLUMN>";          // xml file code tag begin of col
        /// <summary>
        /// No leading space, because the column-end tag follows the cell text on the same line.
        /// </summary>
        public static String TAB_XMLCOLUMNEND = "</CLASS_TABLE_COLUMN>";             // xml file code tag end of col
        public static String TAB_XMLCHARSETBEGIN = "<CLASS_TABLE_CHARSET>";
        public static String TAB_XMLCHARSETEND = "</CLASS_TABLE_CHARSET>";

        // stream format
        public static String TAB_XMLTABLEBEGIN2 = "<CLASS_TABLE_XML2>";              // xml file begin of part
        public static String TAB_XMLTABLEEND2 = "</CLASS_TABLE_XML2>";               // xml file code table end
        public static String TAB_XMLROWSBEGIN2 = "<CT_ROWS>";                        // xml file code tag begin rows
        public static String TAB_XMLROWSEND2 = "</CT_ROWS>";                         // xml file code tag end rows
        public static String TAB_XMLROWBEGIN2 = " <CT_R>";                           // xml file code tag begin of row
        public static String TAB_XMLROWEND2 = " </CT_R>";                            // xml file code tag end of row
        public static String TAB_XMLCOLUMNSBEGIN2 = "<CT_COLUMNS>";                  // xml file code tag begin cols
        public static String TAB_XMLCOLUMNSEND2 = "</CT_COLUMNS>";                   // xml file code tag end cols
        /// <summary>
        /// Ends in '=' because SaveToStringCustom writes the cell length and '&gt;' right after it,
        /// giving '&lt;CT_C=3&gt;' for a three-character cell.
        /// </summary>
        public static String TAB_XMLCOLUMNBEGIN2 = "  <CT_C=";                        // xml file code tag begin of col
        public static String TAB_XMLCOLUMNEND2 = "</CT_C>";                           // xml file code tag end of col
        public static String TAB_XMLCHARSETBEGIN2 = "<CT_CHARSET>";                  // xml file code tag charset
        public static String TAB_XMLCHARSETEND2 = "</CT_CHARSET>";                  // xml file code tag charset

        /// <summary>
        /// Line break after each tag line and after each CSV row.
        /// </summary>
        public static String TAB_LINEFEED = "\r\n";                                  // code for a single line feed
        /// <summary>
        /// Only the CR is searched for when loading CSV; the loader skips the character after it as
        /// the LF.
        /// </summary>
        public static String TAB_CSVLINEFEED = "\r";

        public static String TAB_ENCODINGCHARSET = "utf-8";                         // default charset

        public static String TAB_ERROR_FILESIZE = "Error: Filesize > 2GB";           // not a valid file length

        /// <summary>
        /// Must start the decoded stream header at character 0 for LoadFromStream to accept the
        /// stream.
        /// </summary>
        public static String TAB_VERSION = "CLASS_TABLE V1.000PDB";                  // version code for basic stream file

        /// <summary>
        /// Byte offset in the stream header where the charset name is written and read; the encoded
        /// version text has to fit in the bytes before it.
        /// </summary>
        public static int TAB_CHARSET_POSITION = 256;                                // position of charset name in bytes
        /// <summary>
        /// Hex cells take two characters per byte, so one full block becomes 65536 characters.
        /// </summary>
        public static int TAB_LARGEFILE_BLOCK = 32768;                               // block size in store and load, about 32 k
        /// <summary>
        /// Number of random rows sampled by IsColumnNumeric and IsColumnDateTime.
        /// </summary>
        public static int TAB_NUMERIC_CHECK = 15;                                    // number of checks for numeric columns
        /// <summary>
        /// Default for m_iSearchSimilarityMin: the largest edit distance a similarity search
        /// accepts, compared with &lt;=.
        /// </summary>
        public static int TAB_SEARCHSIMILARITY_MIN = 5;                              // below this value a similar result will be returned
        /// <summary>
        /// Starting best distance in the similarity search. It lies above any distance for strings
        /// shorter than 1000 characters and above the 100 given for empty strings, so the first
        /// compared row becomes a candidate.
        /// </summary>
        public static int TAB_SEARCHSIMILARITY_START = 1000;                         // above this value a similar result will be not accepted
        /// <summary>
        /// The hex digits are read from the position right after this mark's 11 characters.
        /// </summary>
        public static String TAB_STREAMMARK = "<CT_STREAM>";                         // marker for indicating large file streams in table value cells

        public static String TAB_CSVSEPARATOR = ";";

        public static String TAB_DATETIMEFORMAT = "yyyy-MM-dd HH:mm:ss";             // from microsoft web pages

        // Mapping byte[] to hex string
        private static char[] TAB_HEXARRAY = "0123456789abcdef".ToCharArray();

        // Total header size for all fields in bytes
        public static int TAB_HEADER_SIZE = 2056;

    }
}
