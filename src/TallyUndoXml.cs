using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// The XML that was pushed into Tally, turned into the request that deletes the
    /// same things again.
    /// </summary>
    public class TallyUndoXml
    {
        private readonly XDocument document;
        private readonly List<XElement> targets;

        private TallyUndoXml(XDocument document)
        {
            this.document = document;
            // Only direct children of each TALLYMESSAGE are candidates; nested elements inside a
            // voucher or master are never targets on their own.
            targets = document.Descendants("TALLYMESSAGE")
                              .Elements()
                              .Where(element =>
                              {
                                  // Ledger masters from the master import
                                  // wrapper carry no ACTION at all;
                                  // they were still created by the push, so
                                  // they must be in the undo set too. Only an
                                  // explicit Modify or Cancel is left alone,
                                  // since those never created anything.
                                  var action = (string)element.Attribute("ACTION");
                                  // Actions are compared ignoring case, so "create" and "CREATE"
                                  // are treated the same as "Create".
                                  return action == null
                                      || string.Equals(action, "Create", StringComparison.OrdinalIgnoreCase)
                                      || string.Equals(action, "Delete", StringComparison.OrdinalIgnoreCase);
                              })
                              .ToList();
        }

        public static TallyUndoXml TryParse(string xml)
        {
            // Null or empty input gives null rather than an empty undo, so callers can tell
            // "cannot undo" apart from "nothing to undo".
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            try
            {
                return new TallyUndoXml(XDocument.Parse(xml));
            }
            catch (XmlException ex)
            {
                // Only malformed XML is caught here; the warning records why no undo will be
                // offered for this import.
                Logger.LogException(ex, "Tally XML could not be read, so this import cannot be undone", LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Master types the request puts into Tally, for example "LEDGER" and "STOCKITEM".
        /// VOUCHER is left out.
        /// </summary>
        public static List<string> FindMasterTypes(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return new List<string>();
            }

            // This scans the raw string instead of parsing, so it can run before a TallyUndoXml
            // exists and still works when the request does not parse. It captures the first
            // element name right after each TALLYMESSAGE opening tag; for "<TALLYMESSAGE><LEDGER
            // NAME=..." that is "LEDGER".
            var matches = new Regex("<TALLYMESSAGE\\b[^>]*>\\s*<([A-Za-z][\\w.]*)").Matches(xml);

            return matches.Cast<Match>()
                          .Select(match => match.Groups[1].Value)
                          .Where(elementName => elementName != "VOUCHER")
                          .Distinct(StringComparer.OrdinalIgnoreCase)
                          .ToList();
        }

        /// <summary>
        /// Master element types this request touches, e.g. "LEDGER", "STOCKITEM".
        /// Vouchers are left out.
        /// </summary>
        public List<string> MasterTypes
        {
            get
            {
                return targets.Where(IsMaster)
                              .Select(target => target.Name.LocalName)
                              .Distinct(StringComparer.OrdinalIgnoreCase)
                              .ToList();
            }
        }

        /// <summary>
        /// Drops from the undo set every master that was already in the Tally snapshot
        /// read before the push, so the undo never deletes it. Returns how many were
        /// dropped.
        /// </summary>
        public int RemoveMastersThatExisted(MasterSnapshot mastersBeforePush)
        {
            // The matches are collected into a list first, because removing from targets while
            // enumerating it would throw.
            var skipped = targets
                .Where(IsMaster)
                .Where(target => ExistedBeforePush(target, mastersBeforePush))
                .ToList();
            skipped.ForEach(target =>
            {
                targets.Remove(target);
                // The element is also detached from the document, so ToDeleteXml cannot send it
                // even if the target list is rebuilt.
                target.Remove();
            });
            return skipped.Count;
        }

        private static bool IsMaster(XElement target)
        {
            return target.Name.LocalName != "VOUCHER";
        }

        private static bool ExistedBeforePush(XElement target, MasterSnapshot mastersBeforePush)
        {
            var name = (string)target.Attribute("NAME");
            // A master without a NAME attribute cannot be matched against the snapshot, so it
            // stays in the undo set.
            return name != null && mastersBeforePush.Contains(target.Name.LocalName, name);
        }

        /// <summary>
        /// True when there is at least one Create-style target to act on.
        ///
        /// Deliberately about targets and not <see cref="MasterTypes"/>: a request that
        /// created only ledgers is still a real push and must be undoable, even though
        /// it would be odd for a push with no vouchers.
        /// </summary>
        public bool HasTargets
        {
            get { return targets.Count > 0; }
        }

        /// <summary>
        /// True only when every Create target is a VOUCHER that can be looked up in
        /// Tally by its REMOTEID. Masters can be matched by NAME
        /// and left for the user to delete by hand, but a voucher that would come
        /// back as DUPLICATE and be left standing is worse than one Tally would not
        /// delete at all, so it is checked up front.
        ///
        /// Vacuously true when there are no targets.
        /// </summary>
        public bool TargetsOnlyIdentifiedVouchers
        {
            get
            {
                // Every target must be a VOUCHER with a REMOTEID; a single master or a voucher
                // without REMOTEID makes this false.
                return targets.All(target => target.Name.LocalName == "VOUCHER"
                                            && target.Attribute("REMOTEID") != null);
            }
        }

        /// <summary>
        /// True when the request asks Tally to ignore duplicates. A
        /// duplicate there is reported as IGNORED rather than ERRORS, so a delete
        /// that came back with IGNORED set is not proof that anything was cancelled.
        ///
        /// Looked for the element rather than parsed out of the string, so it stays
        /// correct if the element ever moves within the request.
        /// </summary>
        public bool IgnoresDuplicates
        {
            get
            {
                var element = document.Descendants("IMPORTDUPS").FirstOrDefault();
                // The value is trimmed but compared case-sensitively, so only the exact text
                // "Ignore Duplicates" counts.
                return element != null && element.Value.Trim() == "Ignore Duplicates";
            }
        }

        /// <summary>
        /// Converts every targeted element to ACTION="Delete" and returns the document.
        /// Elements inside TALLYMESSAGE that are not targets are removed, so nothing
        /// that was not created by the push is sent for deletion.
        /// </summary>
        public string ToDeleteXml()
        {
            // Every non-target element inside a TALLYMESSAGE is removed, so the
            // request carries only the deletes.
            var targetSet = new HashSet<XElement>(targets);
            // Removal has to come before ACTION is rewritten. Elements dropped by
            // RemoveMastersThatExisted are already gone, and the removal takes everything else the
            // push carried but did not create.
            document.Descendants("TALLYMESSAGE")
                    .Elements()
                    .Where(element => !targetSet.Contains(element))
                    .Remove();

            targets.ForEach(target => target.SetAttributeValue("ACTION", "Delete"));

            // The document is changed in place, so a second call returns the same delete request
            // and the original push XML cannot be recovered from this object.
            return document.ToString(SaveOptions.DisableFormatting);
        }
    }
}
