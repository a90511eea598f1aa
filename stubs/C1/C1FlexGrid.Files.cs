// Stand-in for ComponentOne's C1FlexGrid file methods (C1.Win.C1FlexGrid; not served by any
// registry here): SaveGrid/LoadGrid as tab-separated text, SaveExcel/LoadExcel as one sheet of an
// .xls workbook, the .xls work handed to NPOI (HSSF). Members the program calls only.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        /// <summary>
        /// Writes the cells (with the fixed cells when IncludeFixedCells), one line a row, fields split by
        /// tab (comma for TextComma), in the given encoding.
        /// </summary>
        public void SaveGrid(Stream stream, FileFormatEnum format, FileFlags flags, Encoding encoding)
        {
            string sep = format == FileFormatEnum.TextComma ? "," : "\t";
            int r0 = (flags & FileFlags.IncludeFixedCells) != 0 ? 0 : Rows.Fixed;
            int c0 = (flags & FileFlags.IncludeFixedCells) != 0 ? 0 : Cols.Fixed;
            StreamWriter writer = new StreamWriter(stream, encoding);
            for (int r = r0; r < Rows.Count; r++)
            {
                string[] fields = new string[Cols.Count - c0];
                for (int c = c0; c < Cols.Count; c++)
                    fields[c - c0] = Convert.ToString(this[r, c]);
                writer.Write(string.Join(sep, fields) + "\r\n");
            }
            writer.Flush();
        }

        /// <summary>
        /// Reads text written by SaveGrid (encoding from its byte order mark, else the system's) into the
        /// cells from (0, 0) with IncludeFixedCells, else from the first scrollable cell, growing Rows and
        /// Cols to fit; trailing NULs after the text are ignored.
        /// </summary>
        public void LoadGrid(Stream stream, FileFormatEnum format, FileFlags flags)
        {
            string text = new StreamReader(stream, Encoding.Default, true).ReadToEnd().TrimEnd('\0');
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int count = lines.Length;
            if (count > 0 && lines[count - 1] == "")
                count--;
            char sep = format == FileFormatEnum.TextComma ? ',' : '\t';
            int r0 = (flags & FileFlags.IncludeFixedCells) != 0 ? 0 : Rows.Fixed;
            int c0 = (flags & FileFlags.IncludeFixedCells) != 0 ? 0 : Cols.Fixed;
            for (int r = 0; r < count; r++)
            {
                string[] fields = lines[r].Split(sep);
                if (Rows.Count <= r0 + r)
                    Rows.Count = r0 + r + 1;
                if (Cols.Count < c0 + fields.Length)
                    Cols.Count = c0 + fields.Length;
                for (int c = c0; c < Cols.Count; c++)
                    this[r0 + r, c] = c - c0 < fields.Length ? fields[c - c0] : null;
            }
        }

        /// <summary>
        /// Writes the grid (with the fixed cells when IncludeFixedCells) as the sheet sheetName of the
        /// .xls file, keeping the file's other sheets and replacing a sheet of the same name.
        /// </summary>
        public void SaveExcel(string fileName, string sheetName, FileFlags flags)
        {
            HSSFWorkbook book;
            if (File.Exists(fileName))
            {
                using (FileStream fs = File.OpenRead(fileName))
                    book = new HSSFWorkbook(fs);
            }
            else
            {
                book = new HSSFWorkbook();
            }
            int index = book.GetSheetIndex(sheetName);
            if (index >= 0)
                book.RemoveSheetAt(index);
            ISheet sheet = book.CreateSheet(sheetName);
            if (index >= 0)
                book.SetSheetOrder(sheetName, index);

            int r0 = (flags & FileFlags.IncludeFixedCells) != 0 ? 0 : Rows.Fixed;
            int c0 = (flags & FileFlags.IncludeFixedCells) != 0 ? 0 : Cols.Fixed;
            for (int c = c0; c < Cols.Count; c++)
                sheet.SetColumnWidth(c - c0, Math.Min(255, Cols[c].WidthDisplay / 7 + 1) * 256);
            for (int r = r0; r < Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r - r0);
                for (int c = c0; c < Cols.Count; c++)
                {
                    ICell cell = row.CreateCell(c - c0);
                    object v = this[r, c];
                    if (v is bool)
                        cell.SetCellValue((bool)v);
                    else if (v is IConvertible && !(v is string) && !(v is char) && !(v is DateTime))
                        cell.SetCellValue(Convert.ToDouble(v, CultureInfo.InvariantCulture));
                    else if (v != null)
                        cell.SetCellValue(v.ToString());
                }
            }
            using (FileStream fs = File.Create(fileName))
                book.Write(fs);
        }

        /// <summary>
        /// Reads the sheet sheetName of the .xls file into the cells (from (0, 0) with IncludeFixedCells,
        /// else after the fixed ones), sizing Rows and Cols to the sheet. Throws when the file or sheet is missing.
        /// </summary>
        public void LoadExcel(string fileName, string sheetName, FileFlags flags)
        {
            HSSFWorkbook book;
            using (FileStream fs = File.OpenRead(fileName))
                book = new HSSFWorkbook(fs);
            ISheet sheet = book.GetSheet(sheetName);
            if (sheet == null)
                throw new ArgumentException("Sheet '" + sheetName + "' is not in " + fileName);

            int r0 = (flags & FileFlags.IncludeFixedCells) != 0 ? 0 : Rows.Fixed;
            int c0 = (flags & FileFlags.IncludeFixedCells) != 0 ? 0 : Cols.Fixed;
            int rows = sheet.PhysicalNumberOfRows == 0 ? 0 : sheet.LastRowNum + 1;
            int cols = 0;
            for (int r = 0; r < rows; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null)
                    cols = Math.Max(cols, row.LastCellNum);
            }
            Rows.Count = r0 + rows;
            Cols.Count = c0 + cols;
            for (int r = r0; r < Rows.Count; r++)
            {
                IRow row = sheet.GetRow(r - r0);
                for (int c = c0; c < Cols.Count; c++)
                    this[r, c] = CellValue(row == null ? null : row.GetCell(c - c0));
            }
        }

        private static object CellValue(ICell cell)
        {
            if (cell == null)
                return null;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                default: return null;
            }
        }
    }
}
