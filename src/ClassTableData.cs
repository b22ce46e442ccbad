/*
 * Stores table cells as a list of string arrays, all of the width m_iColumns and none holding
 * null. SetRanges resizes the table while keeping the cells that still fit. InsertRow and
 * DeleteRow shift the rows below them. CopyTo and AppendTo copy cells into fresh arrays of another
 * instance, so the two never share a row.
 */
using System;
using System.Collections.Generic;

namespace Timer
{
    /* CLASS_TABLE_DATA
     * Cell store behind ClassTable: a list of rows, each an array of column strings.
     * Cells inside the ranges that were never set read "".
     */

    [Serializable]

    public class ClassTableData
    {
        private List<string[]> m_tRows;
        private int m_iColumns;

        public ClassTableData()
        {
            m_tRows = new List<string[]>();
            m_iColumns = 0;
        }

        // Sets the ranges; cells still inside them are kept, the rest are dropped
        public void SetRanges(int iColumns, int iRows)
        {
            // Negative sizes become 0, which leaves an empty table.
            if (iColumns < 0) iColumns = 0;
            if (iRows < 0) iRows = 0;

            if (m_tRows.Count > iRows)
            {
                // Surplus rows are dropped before the width is adjusted, so no work is done on
                // rows about to go.
                m_tRows.RemoveRange(iRows, m_tRows.Count - iRows);
            }
            for (int i = 0; i < m_tRows.Count; i++)
            {
                // A row of another width is replaced by a new array that keeps the overlap. Going
                // from 3 to 5 columns keeps cells 0 to 2, and cells 3 and 4 read "". Going from 5
                // to 3 drops cells 3 and 4.
                if (m_tRows[i].Length != iColumns)
                {
                    string[] saRow = NewRow(iColumns);
                    Array.Copy(m_tRows[i], saRow, Math.Min(iColumns, m_tRows[i].Length));
                    m_tRows[i] = saRow;
                }
            }
            while (m_tRows.Count < iRows)
            {
                m_tRows.Add(NewRow(iColumns));
            }
            m_iColumns = iColumns;
        }

        public void Clear()
        {
            m_tRows.Clear();
            m_iColumns = 0;
        }

        public string GetData(int iColumn, int iRow)
        {
            if (IsInRange(iColumn, iRow) == false)
            {
                return "";
            }
            // Every row has m_iColumns cells, so a column that passes IsInRange always exists in
            // the array.
            return m_tRows[iRow][iColumn];
        }

        public bool SetData(int iColumn, int iRow, string sValue)
        {
            if (IsInRange(iColumn, iRow) == false)
            {
                return false;
            }
            // A null value is stored as "", keeping every cell non-null.
            m_tRows[iRow][iColumn] = sValue ?? "";
            return true;
        }

        public bool InsertRow(int iRow)
        {
            // iRow equal to the row count is allowed and appends a row at the end.
            if (iRow < 0 || iRow > m_tRows.Count)
            {
                return false;
            }
            m_tRows.Insert(iRow, NewRow(m_iColumns));
            return true;
        }

        public bool DeleteRow(int iRow)
        {
            if (iRow < 0 || iRow >= m_tRows.Count)
            {
                return false;
            }
            m_tRows.RemoveAt(iRow);
            return true;
        }

        // Deep copy of all cells into tDest
        public void CopyTo(ClassTableData tDest)
        {
            // SetRanges with 0 rows gives tDest the source's width without any rows, and AppendTo
            // then adds copies of every row.
            tDest.Clear();
            tDest.SetRanges(m_iColumns, 0);
            AppendTo(tDest);
        }

        // Adds all rows below the rows of tDest and grows its range
        public void AppendTo(ClassTableData tDest)
        {
            foreach (string[] saRow in m_tRows)
            {
                // Rows take the destination's width, so a 4-column source appended to a 2-column
                // table keeps only cells 0 and 1.
                string[] saCopy = NewRow(tDest.m_iColumns);
                Array.Copy(saRow, saCopy, Math.Min(saRow.Length, saCopy.Length));
                tDest.m_tRows.Add(saCopy);
            }
        }

        private bool IsInRange(int iColumn, int iRow)
        {
            return (iColumn >= 0 && iColumn < m_iColumns && iRow >= 0 && iRow < m_tRows.Count);
        }

        private static string[] NewRow(int iColumns)
        {
            string[] saRow = new string[iColumns];
            for (int i = 0; i < iColumns; i++)
            {
                saRow[i] = "";
            }
            return saRow;
        }
    }

    public enum enTableTypes
    {
        /// <summary>
        /// The explicit value 2 is the number behind Typ_Day.
        /// </summary>
        Typ_Day = 2
    }
}
