using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// One cell of a worksheet. Row and Column are the file's own 1-based coordinates.
    /// </summary>
    public class SheetNumber
    {
        /// <summary>
        /// Row and Column are 1-based and are 0 when the cell address cannot be parsed.
        /// </summary>
        public int Row { get; set; }

        public int Column { get; set; }

        public decimal Value { get; set; }
    }

    /// <summary>
    /// The numeric cells of a sheet. FirstRow and FirstColumn are the top-left cell of
    /// the sheet's range.
    /// </summary>
    public class SheetNumbers
    {
        /// <summary>
        /// Offsets from FirstRow and FirstColumn map file cells onto table positions, because the
        /// table starts at the range's top-left corner and not at A1.
        /// </summary>
        public int FirstRow { get; set; }

        public int FirstColumn { get; set; }

        public List<SheetNumber> Cells { get; set; }
    }

    /// <summary>
    /// Reads the numeric cells of an .xlsx worksheet straight from the file.
    /// </summary>
    public static class XlsxNumberReader
    {
        /// <summary>
        /// Relative difference within which a rounded value counts as the same number.
        /// </summary>
        private const decimal ROUND_TRIP_PRECISION = 0.000000000001M;

        /// <summary>
        /// Largest magnitude a decimal can hold.
        /// </summary>
        private const double MAX_VALUE_DOUBLE = 7.922816251426434E+28;

        /// <summary>
        /// Every .xlsx file is a zip container, and every zip container starts with the
        /// two characters PK.
        /// </summary>
        private static readonly byte[] ZIP_SIGNATURE = new byte[] { 0x50, 0x4B };

        /// <summary>
        /// True when the file is an .xlsx (a zip container) rather than some other file
        /// that only carries the xlsx extension.
        /// </summary>
        public static bool IsXlsxFile(string filePath)
        {
            using (FileStream file = File.OpenRead(filePath))
            {
                byte[] found = new byte[ZIP_SIGNATURE.Length];
                // A file shorter than two bytes is not a zip container.
                return file.Read(found, 0, found.Length) == found.Length
                    && found.SequenceEqual(ZIP_SIGNATURE);
            }
        }

        public static SheetNumbers Read(string filePath, string sheetName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(filePath))
            {
                ZipArchiveEntry entry = OpenSheet(archive, sheetName);
                // A null result means the sheet's part could not be found; callers then leave the
                // values as read.
                if (entry == null )
                {
                    return null;
                }

                using (Stream stream = entry.Open())
                {
                    return ReadCells(stream);
                }
            }
        }

        /// <summary>
        /// Finds the worksheet part for the sheet with the given name through the
        /// workbook's relationships.
        /// </summary>
        private static ZipArchiveEntry OpenSheet(ZipArchive archive, string sheetName)
        {
            string spreadsheet = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            string relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            string packageRelationships = "http://schemas.openxmlformats.org/package/2006/relationships";

            XDocument workbook = ReadXml(archive, "xl/workbook.xml");
            XDocument belongsTo = ReadXml(archive, "xl/_rels/workbook.xml.rels");
            if (workbook == null || belongsTo == null)
            {
                return null;
            }

            XElement sheet = workbook.Descendants(XName.Get("sheet", spreadsheet))
                .FirstOrDefault(element => (string)element.Attribute("name") == sheetName);
            if (sheet == null)
            {
                return null;
            }

            // The sheet's id names the relationship that points at the file holding its cells.
            string id = (string)sheet.Attribute(XName.Get("id", relationships));
            XElement file = belongsTo.Descendants(XName.Get("Relationship", packageRelationships))
                .FirstOrDefault(element => (string)element.Attribute("Id") == id);
            if (file == null)
            {
                return null;
            }

            return archive.GetEntry(PartPath((string)file.Attribute("Target")));
        }

        /// <summary>
        /// A relationship's target is written relative to xl/, or absolute to the archive.
        /// </summary>
        private static string PartPath(string target)
        {
            // For example, "worksheets/sheet1.xml" becomes "xl/worksheets/sheet1.xml", and
            // "/xl/worksheets/sheet1.xml" becomes "xl/worksheets/sheet1.xml".
            return target.StartsWith("/") ? target.TrimStart('/') : "xl/" + target;
        }

        private static XDocument ReadXml(ZipArchive archive, string part)
        {
            ZipArchiveEntry entry = archive.GetEntry(part);
            if (entry == null)
            {
                return null;
            }

            using (Stream stream = entry.Open())
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// Reads the numeric cells off the raw worksheet. A cell counts as numeric when it
        /// has no type or the type "n" and its value parses as a number.
        /// </summary>
        private static SheetNumbers ReadCells(Stream sheet)
        {
            SheetNumbers numbers = new SheetNumbers { Cells = new List<SheetNumber>() };
            bool hasRange = false;

            using (XmlReader reader = XmlReader.Create(sheet))
            {
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    // The dimension element says where the range starts.
                    if (reader.LocalName == "dimension")
                    {
                        // Only the start of the range is used; the end is not needed to place the
                        // cells.
                        hasRange = ReadDimension(reader.GetAttribute ("ref"), numbers);
                    }
                    else if (reader.LocalName == "c")
                    {
                        ReadCell(reader, numbers.Cells);
                    }
                }
            }

            // Without a usable range, the top-left corner comes from the cells themselves.
            if (!hasRange && numbers.Cells.Any())
            {
                // Without a dimension, the smallest row and column of the numeric cells stand in
                // for the corner, even if text cells lie above or to the left of them.
                numbers.FirstRow = numbers.Cells.Min(cell => cell.Row);
                numbers.FirstColumn = numbers.Cells.Min(cell => cell.Column);
            }

            return numbers;
        }

        private static bool ReadDimension(string reference, SheetNumbers numbers)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return false;
            }

            string first = reference.Split(':')[0];
            numbers.FirstRow = RowNumber(first);
            numbers.FirstColumn = ColumnNumber(first);

            return numbers.FirstRow > 0 && numbers.FirstColumn > 0;
        }

        private static void ReadCell(XmlReader cell, List<SheetNumber> numbers)
        {
            string address = cell.GetAttribute("r");
            string type = cell.GetAttribute("t");

            if (cell.IsEmptyElement || string.IsNullOrEmpty(address))
            {
                return;
            }

            // The value is read before the type check so the reader moves past this cell's
            // children either way.
            string text = ValueOf(cell);
            // Cells of type s (shared string), b, e, str or inlineStr are skipped.
            if (type != null && type != "n" )
            {
                return;
            }

            double value;
            // The file always writes numbers in invariant form, whatever the current culture.
            if (text == null || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return;
            }

            // A value this large does not fit in a decimal.
            if (Math.Abs(value) >= MAX_VALUE_DOUBLE)
            {
                return;
            }

            numbers.Add(new SheetNumber
            {
                Row = RowNumber(address),
                Column = ColumnNumber(address),
                Value = Exact((decimal)value),
            });
        }

        /// <summary>
        /// Rounds to the fewest decimals, up to ten, that stay within the tolerance of
        /// the stored value.
        /// </summary>
        private static decimal Exact(decimal rounded)
        {
            // Tries 0 to 9 decimals and returns the first that stays within the relative
            // tolerance. For example, 0.30000000000000004 becomes 0.3, and 12 stays 12.
            for (int digits = 0; digits < 10; digits++)
            {
                decimal candidate = decimal.Round(rounded, digits);
                // Zero has zero tolerance, but rounding 0 to 0 decimals is exact, so it returns 0.
                if (Math.Abs(rounded - candidate) <= Tolerance(rounded))
                {
                    return candidate;
                }
            }

            // When no shorter form fits, the value is kept to 10 decimals.
            return decimal.Round(rounded, 10);
        }

        private static decimal Tolerance(decimal value)
        {
            return Math.Abs(value) * ROUND_TRIP_PRECISION;
        }

        /// <summary>
        /// Reads the text of the cell's v element, or null when it has none.
        /// </summary>
        private static string ValueOf(XmlReader cell)
        {
            int cellDepth = cell.Depth;
            while (cell.Read() && cell.Depth > cellDepth)
            {
                if (cell.NodeType == XmlNodeType.Element && cell.LocalName == "v")
                {
                    // ReadElementContentAsString moves past the v element; the reader then stops
                    // inside the cell, and the outer loop goes on from there.
                    return cell.ReadElementContentAsString();
                }
            }

            return null;
        }

        private static int RowNumber(string reference)
        {
            int row;
            // Only the digits are kept. For example, "AB12" gives 12, and an address with no
            // digits gives 0.
            return int.TryParse(new string(reference.Where(char.IsDigit).ToArray()), out row) ? row : 0;
        }

        private static int ColumnNumber(string reference)
        {
            return reference.TakeWhile(char.IsLetter)
                .Aggregate(0, (column, letter) => column * 26 + (char.ToUpperInvariant(letter) - 'A' + 1));
        }
    }
}
