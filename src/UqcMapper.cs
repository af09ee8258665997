/*
 * Maps free-text unit names to GST UQC codes written as "CODE-DESCRIPTION". A private dictionary
 * keyed by lowercase text holds abbreviations, singular and plural forms, and British and American
 * spellings. AutoDetect normalizes its input and then makes a single exact lookup. UqcCodes is a
 * separate public list of the 45 codes, and every value in the alias map is one of them, so a
 * detected code can always be found in that list.
 */
using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>
    /// GST UQC (Unit of Measure) codes and auto-detection from unit names.
    /// </summary>
    public static class UqcMapper
    {
        /// <summary>Common unit names and aliases mapped to GST UQC codes.</summary>
        private static readonly Dictionary<string, string> _aliasMap = new Dictionary<string, string>
        {
            { "bag", "BAG-BAGS" }, { "bags", "BAG-BAGS" },
            { "bal", "BAL-BALE" }, { "bale", "BAL-BALE" }, { "bales", "BAL-BALE" },
            { "bdl", "BDL-BUNDLES" }, { "bundle", "BDL-BUNDLES" }, { "bundles", "BDL-BUNDLES" },
            { "bkl", "BKL-BUCKLES" }, { "buckle", "BKL-BUCKLES" }, { "buckles", "BKL-BUCKLES" },
            { "bou", "BOU-BILLION OF UNITS" },
            { "box", "BOX-BOX" }, { "boxes", "BOX-BOX" },
            { "btl", "BTL-BOTTLES" }, { "bottle", "BTL-BOTTLES" }, { "bottles", "BTL-BOTTLES" },
            { "bun", "BUN-BUNCHES" }, { "bunch", "BUN-BUNCHES" }, { "bunches", "BUN-BUNCHES" },
            { "can", "CAN-CANS" }, { "cans", "CAN-CANS" },
            { "cbm", "CBM-CUBIC METERS" }, { "cubic meter", "CBM-CUBIC METERS" }, { "cubic meters", "CBM-CUBIC METERS" }, { "cubic mtr", "CBM-CUBIC METERS" },
            { "ccm", "CCM-CUBIC CENTIMETERS" }, { "cubic centimeter", "CCM-CUBIC CENTIMETERS" }, { "cubic centimeters", "CCM-CUBIC CENTIMETERS" }, { "cubic cm", "CCM-CUBIC CENTIMETERS" },
            { "cms", "CMS-CENTIMETERS" }, { "cm", "CMS-CENTIMETERS" }, { "centimeter", "CMS-CENTIMETERS" }, { "centimeters", "CMS-CENTIMETERS" }, { "centimetre", "CMS-CENTIMETERS" }, { "centimetres", "CMS-CENTIMETERS" },
            { "ctn", "CTN-CARTONS" }, { "carton", "CTN-CARTONS" }, { "cartons", "CTN-CARTONS" },
            { "doz", "DOZ-DOZENS" }, { "dozen", "DOZ-DOZENS" }, { "dozens", "DOZ-DOZENS" },
            { "drm", "DRM-DRUMS" }, { "drum", "DRM-DRUMS" }, { "drums", "DRM-DRUMS" },
            { "ggk", "GGK-GREAT GROSS" }, { "great gross", "GGK-GREAT GROSS" },
            { "gms", "GMS-GRAMMES" }, { "gm", "GMS-GRAMMES" }, { "gram", "GMS-GRAMMES" }, { "grams", "GMS-GRAMMES" }, { "gramme", "GMS-GRAMMES" }, { "grammes", "GMS-GRAMMES" },
            { "grs", "GRS-GROSS" }, { "gross", "GRS-GROSS" },
            { "gyd", "GYD-GROSS YARDS" }, { "gross yard", "GYD-GROSS YARDS" }, { "gross yards", "GYD-GROSS YARDS" },
            { "kgs", "KGS-KILOGRAMS" }, { "kg", "KGS-KILOGRAMS" }, { "kilogram", "KGS-KILOGRAMS" }, { "kilograms", "KGS-KILOGRAMS" },
            { "klr", "KLR-KILOLITRE" }, { "kl", "KLR-KILOLITRE" }, { "kilolitre", "KLR-KILOLITRE" }, { "kiloliter", "KLR-KILOLITRE" },
            { "kme", "KME-KILOMETRE" }, { "km", "KME-KILOMETRE" }, { "kilometre", "KME-KILOMETRE" }, { "kilometer", "KME-KILOMETRE" }, { "kilometres", "KME-KILOMETRE" }, { "kilometers", "KME-KILOMETRE" },
            { "ltr", "LTR-LITRES" }, { "ltrs", "LTR-LITRES" }, { "litre", "LTR-LITRES" }, { "litres", "LTR-LITRES" }, { "liter", "LTR-LITRES" }, { "liters", "LTR-LITRES" },
            { "mlt", "MLT-MILILITRE" }, { "ml", "MLT-MILILITRE" }, { "mililitre", "MLT-MILILITRE" }, { "millilitre", "MLT-MILILITRE" }, { "milliliter", "MLT-MILILITRE" },
            { "mtr", "MTR-METERS" }, { "mtrs", "MTR-METERS" }, { "meter", "MTR-METERS" }, { "meters", "MTR-METERS" }, { "metre", "MTR-METERS" }, { "metres", "MTR-METERS" },
            { "mts", "MTS-METRIC TON" }, { "mt", "MTS-METRIC TON" }, { "metric ton", "MTS-METRIC TON" }, { "metric tons", "MTS-METRIC TON" }, { "metric tonne", "MTS-METRIC TON" },
            { "nos", "NOS-NUMBERS" }, { "no", "NOS-NUMBERS" }, { "number", "NOS-NUMBERS" }, { "numbers", "NOS-NUMBERS" }, { "num", "NOS-NUMBERS" },
            { "pac", "PAC-PACKS" }, { "pack", "PAC-PACKS" }, { "packs", "PAC-PACKS" }, { "packet", "PAC-PACKS" }, { "packets", "PAC-PACKS" },
            { "pcs", "PCS-PIECES" }, { "pc", "PCS-PIECES" }, { "piece", "PCS-PIECES" }, { "pieces", "PCS-PIECES" },
            { "prs", "PRS-PAIRS" }, { "pr", "PRS-PAIRS" }, { "pair", "PRS-PAIRS" }, { "pairs", "PRS-PAIRS" },
            { "qtl", "QTL-QUINTAL" }, { "quintal", "QTL-QUINTAL" }, { "quintals", "QTL-QUINTAL" },
            { "rol", "ROL-ROLLS" }, { "roll", "ROL-ROLLS" }, { "rolls", "ROL-ROLLS" },
            { "set", "SET-SETS" }, { "sets", "SET-SETS" },
            { "sqf", "SQF-SQUARE FEET" }, { "sqft", "SQF-SQUARE FEET" }, { "sq ft", "SQF-SQUARE FEET" }, { "square feet", "SQF-SQUARE FEET" }, { "square foot", "SQF-SQUARE FEET" },
            { "sqm", "SQM-SQUARE METERS" }, { "sq m", "SQM-SQUARE METERS" }, { "square meter", "SQM-SQUARE METERS" }, { "square meters", "SQM-SQUARE METERS" }, { "square metre", "SQM-SQUARE METERS" },
            { "sqy", "SQY-SQUARE YARDS" }, { "sq yd", "SQY-SQUARE YARDS" }, { "square yard", "SQY-SQUARE YARDS" }, { "square yards", "SQY-SQUARE YARDS" },
            { "tbs", "TBS-TABLETS" }, { "tab", "TBS-TABLETS" }, { "tabs", "TBS-TABLETS" }, { "tablet", "TBS-TABLETS" }, { "tablets", "TBS-TABLETS" },
            { "tgm", "TGM-TEN GROSS" }, { "ten gross", "TGM-TEN GROSS" },
            { "thd", "THD-THOUSANDS" }, { "thousand", "THD-THOUSANDS" }, { "thousands", "THD-THOUSANDS" },
            { "ton", "TON-TONNES" }, { "tons", "TON-TONNES" }, { "tonne", "TON-TONNES" }, { "tonnes", "TON-TONNES" },
            { "tub", "TUB-TUBES" }, { "tube", "TUB-TUBES" }, { "tubes", "TUB-TUBES" },
            { "ugs", "UGS-US GALLONS" }, { "gallon", "UGS-US GALLONS" }, { "gallons", "UGS-US GALLONS" }, { "us gallon", "UGS-US GALLONS" }, { "us gallons", "UGS-US GALLONS" },
            { "unt", "UNT-UNITS" }, { "unit", "UNT-UNITS" }, { "units", "UNT-UNITS" },
            { "yds", "YDS-YARDS" }, { "yd", "YDS-YARDS" }, { "yard", "YDS-YARDS" }, { "yards", "YDS-YARDS" },
            { "oth", "OTH-OTHERS" }, { "other", "OTH-OTHERS" }, { "others", "OTH-OTHERS" }
        };

        /// <summary>
        /// Holds each of the 45 codes once, in alphabetical order by code except OTH-OTHERS, which
        /// comes last. A code listed here can be returned by AutoDetect only if the alias map has a
        /// key that points to it.
        /// </summary>
        public static readonly string[] UqcCodes = new[]
        {
            "BAG-BAGS", "BAL-BALE", "BDL-BUNDLES", "BKL-BUCKLES", "BOU-BILLION OF UNITS",
            "BOX-BOX", "BTL-BOTTLES", "BUN-BUNCHES", "CAN-CANS", "CBM-CUBIC METERS",
            "CCM-CUBIC CENTIMETERS", "CMS-CENTIMETERS", "CTN-CARTONS", "DOZ-DOZENS", "DRM-DRUMS",
            "GGK-GREAT GROSS", "GMS-GRAMMES", "GRS-GROSS", "GYD-GROSS YARDS", "KGS-KILOGRAMS",
            "KLR-KILOLITRE", "KME-KILOMETRE", "LTR-LITRES", "MLT-MILILITRE", "MTR-METERS",
            "MTS-METRIC TON", "NOS-NUMBERS", "PAC-PACKS", "PCS-PIECES", "PRS-PAIRS",
            "QTL-QUINTAL", "ROL-ROLLS", "SET-SETS", "SQF-SQUARE FEET", "SQM-SQUARE METERS",
            "SQY-SQUARE YARDS", "TBS-TABLETS", "TGM-TEN GROSS", "THD-THOUSANDS", "TON-TONNES",
            "TUB-TUBES", "UGS-US GALLONS", "UNT-UNITS", "YDS-YARDS", "OTH-OTHERS"
        };

        /// <summary>
        /// Returns a UQC code when the unit name matches a known alias, otherwise null.
        /// </summary>
        public static string AutoDetect(string unitName)
        {
            // Null, empty and whitespace-only input returns null, the same result as an unknown
            // name, so callers cannot tell these cases apart.
            if (string.IsNullOrWhiteSpace(unitName))
                return null;

            // Trims surrounding whitespace, strips every trailing dot, then lowercases with
            // invariant rules to match the lowercase keys. For example, " Kgs.. " becomes "Kgs..",
            // then "Kgs", then "kgs". Whitespace before a dot is not removed, so "kg ." becomes
            // "kg " and finds nothing. Spaces inside a name are not collapsed either, so "sq  ft"
            // with two spaces also misses.
            string key = unitName.Trim().TrimEnd('.').ToLowerInvariant();
            // The dictionary uses the default case-sensitive comparer, so a new key must be
            // lowercase to be reachable, and a key added twice makes the initializer throw when
            // the class is first used. Matching is on the whole string only: "kg bag" finds
            // nothing, although "kg" and "bag" each would. Short keys can be close to other units'
            // words: "mt" maps to MTS-METRIC TON, while "mtr" and "metre" map to MTR-METERS.
            if (_aliasMap.TryGetValue(key, out string uqc))
                return uqc;

            // An unmatched name returns null, not OTH-OTHERS. Only the literal aliases "oth",
            // "other" and "others" produce that code.
            return null;
        }
    }
}
