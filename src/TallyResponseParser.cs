/*
 * Reads the counters and line error from a Tally import response into a TallyResponseData,
 * returning zero counts for empty or malformed input instead of throwing.
 */
using System;
using System.Xml;

namespace ExcelToTally
{
    public static class TallyResponseParser
    {
        public static TallyResponseData Parse(string responseXml)
        {
            var data = new TallyResponseData();
            // A null or empty response gives all zero counts and no line error.
            if (string.IsNullOrEmpty(responseXml)) return data;

            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(responseXml);

                // The document element is read as the root, so a declaration or comment before
                // the root element is passed over.
                var root = doc.DocumentElement;
                // Only direct children of the root element are read, so counters nested deeper are
                // not picked up.
                if (root == null || !root.HasChildNodes) return data;

                foreach (XmlNode node in root.ChildNodes)
                {
                    // Element names are matched case-sensitively, and an unknown element is
                    // skipped.
                    switch (node.Name)
                    {
                        case "CREATED":
                            // TryParse leaves the value at 0 on non-numeric text, so "abc" counts
                            // as zero; if an element repeats, the last one wins.
                            int.TryParse(node.InnerText, out var created);
                            data.Created = created;
                            break;
                        case "ALTERED":
                            int.TryParse(node.InnerText, out var altered);
                            data.Altered = altered;
                            break;
                        case "DELETED":
                            int.TryParse(node.InnerText, out var deleted);
                            data.Deleted = deleted;
                            break;
                        case "IGNORED":
                            int.TryParse(node.InnerText, out var ignored);
                            data.Ignored = ignored;
                            break;
                        case "ERRORS":
                            int.TryParse(node.InnerText, out var errors);
                            data.Errors = errors;
                            break;
                        case "CANCELLED":
                            int.TryParse(node.InnerText, out var cancelled);
                            data.Cancelled = cancelled;
                            break;
                        case "COMBINED":
                            int.TryParse(node.InnerText, out var combined);
                            data.Combined = combined;
                            break;
                        case "LINEERROR":
                            // An empty LINEERROR does not overwrite a message set by an earlier
                            // one.
                            if (!string.IsNullOrEmpty(node.InnerText))
                                data.LineError = node.InnerText;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A malformed document fails in LoadXml before any counter is set, so after this
                // warning the result holds zeros.
                Logger.LogException(ex, "Failed to parse Tally response XML", LogLevel.Warning);
            }

            return data;
        }
    }
}
