using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Which masters already exist in Tally, captured before anything is pushed.
    /// Used to undo a failed push without touching anything that was already there.
    /// </summary>
    public class MasterSnapshot
    {
        private readonly Dictionary<string, HashSet<string>> namesByType;

        private MasterSnapshot(Dictionary<string, HashSet<string>> namesByType)
        {
            this.namesByType = namesByType;
        }

        /// <summary>
        /// Reads the masters that exist before the push.
        /// 
        /// Returns null when the request names no master types or when they cannot all
        /// be read, and a null snapshot has to be treated as "unknown" and not "nothing
        /// exists", because the wrong answer is deleting a master or ledger that was in
        /// Tally before the push.
        /// </summary>
        public static MasterSnapshot ReadBeforePush(string requestXml)
        {
            var masterTypes = TallyUndoXml.FindMasterTypes(requestXml);
            // No master types means there is nothing to protect; null is returned instead of an
            // empty snapshot so callers never read it as "nothing existed".
            if (masterTypes.Count == 0)
            {
                return null;
            }

            // The pull manager is built with a timeout of 600000, which is ten minutes if the unit
            // is milliseconds.
            var pullManager = new PullTallyDataManager(600000);
            // Master type keys ignore case, so "LEDGER" and "Ledger" from the request reach the
            // same name set.
            var namesByType = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

            foreach (var masterType in masterTypes)
            {
                var names = pullManager.GetMasterNames(masterType);
                // One unreadable type makes the whole snapshot unknown; a partial one could let
                // the undo delete a master of an unread type that already existed.
                if (names == null)
                {
                    return null;
                }

                namesByType[masterType] = names;
            }

            return new MasterSnapshot(namesByType);
        }

        /// <summary>True when every master type in the request was read from Tally.</summary>
        public bool Covers(IEnumerable<string> masterTypes)
        {
            // Callers should check this before relying on Contains, since an unread type simply
            // reports "not contained".
            return masterTypes.All(namesByType.ContainsKey);
        }

        public bool Contains(string masterType, string name)
        {
            // The name is trimmed before lookup, so padding in the pushed NAME attribute still
            // matches the stored name.
            return namesByType.TryGetValue(masterType, out var names) && names.Contains(name.Trim());
        }
    }
}
