using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenveFen
{
    /// <summary>
    /// The key tables behind TeluguRomaProcessor: what one keystroke types, and the hotstrings
    /// that rewrite the end of the output as later keys arrive. Letters follow the case rules of
    /// TeluguPhoneticEngine; a Shift letter is written "+" and the lowercase letter.
    /// </summary>
    public sealed class TeluguMappingEngine
    {
        private static readonly Dictionary<string, string> BaseOutputs = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            ["k"] = "క్", ["+k"] = "ఖ్", ["g"] = "గ్", ["+g"] = "ఘ్", ["c"] = "చ్", ["+c"] = "ఛ్",
            ["j"] = "జ్", ["+j"] = "ఝ్", ["+t"] = "ట్", ["t"] = "త్", ["+d"] = "డ్", ["d"] = "ద్",
            ["+n"] = "ణ్", ["n"] = "న్", ["p"] = "ప్", ["+p"] = "ఫ్", ["b"] = "బ్", ["+b"] = "భ్",
            ["m"] = "మ్", ["y"] = "య్", ["r"] = "ర్", ["+r"] = "ఱ్", ["l"] = "ల్", ["+l"] = "ళ్",
            ["v"] = "వ్", ["w"] = "వ్", ["+s"] = "శ్", ["s"] = "స్", ["h"] = "హ్", ["f"] = "ఫ్",
            ["x"] = "క్ష్",
            ["+m"] = "ం", ["+h"] = "ః",
            ["a"] = "అ", ["+a"] = "ఆ", ["i"] = "ఇ", ["+i"] = "ఈ", ["u"] = "ఉ", ["+u"] = "ఊ",
            ["e"] = "ఎ", ["+e"] = "ఏ", ["o"] = "ఒ", ["+o"] = "ఓ"
        };

        /// <summary>
        /// h after a consonant makes the aspirate or sibilant; ksh makes క్ష.
        /// </summary>
        private static readonly (string typed, string consonant)[] Aspirates = new[]
        {
            ("kh", "ఖ"), ("gh", "ఘ"), ("ch", "చ"), ("jh", "ఝ"), ("Th", "ఠ"), ("Dh", "ఢ"), ("th", "థ"),
            ("dh", "ధ"), ("ph", "ఫ"), ("bh", "భ"), ("sh", "శ"), ("Sh", "ష"), ("ksh", "క్ష")
        };

        /// <summary>
        /// Vowel keys after a consonant: "a" keeps the inherent vowel, a second letter lengthens
        /// or joins the first.
        /// </summary>
        private static readonly (string typed, string sign)[] VowelSigns = new[]
        {
            ("a", ""), ("A", "ా"), ("i", "ి"), ("I", "ీ"), ("u", "ు"), ("U", "ూ"), ("e", "ె"), ("E", "ే"),
            ("o", "ొ"), ("O", "ో"), ("aa", "ా"), ("ee", "ీ"), ("ii", "ీ"), ("oo", "ూ"), ("uu", "ూ"),
            ("ai", "ై"), ("au", "ౌ"), ("ou", "ౌ")
        };

        private static readonly (string typed, string vowel)[] LongVowels = new[]
        {
            ("aa", "ఆ"), ("ee", "ఈ"), ("ii", "ఈ"), ("oo", "ఊ"), ("uu", "ఊ"), ("ai", "ఐ"), ("au", "ఔ"), ("ou", "ఔ")
        };

        private static readonly Dictionary<string, (string replacement, int deleteKeys)> Hotstrings =
            new Dictionary<string, (string replacement, int deleteKeys)>(StringComparer.Ordinal);

        /// <summary>
        /// Builds the hotstrings once. Each one's shorter forms are added before it, so its
        /// deleteKeys can be read off what its earlier keys leave.
        /// </summary>
        static TeluguMappingEngine()
        {
            var consonants = "kgcjtdnpbmyrlvwshfxKGCJTDNPBRLS"
                .Select(c => (typed: c.ToString(), output: BaseOf(c)))
                .Select(k => (k.typed, consonant: k.output.Substring(0, k.output.Length - 1)))
                .ToList();
            foreach (var (typed, consonant) in Aspirates)
            {
                AddHotstring(typed, consonant + "్");
                consonants.Add((typed, consonant));
            }
            // Single vowel keys first, since the two-letter forms take back what they left.
            foreach (var (vowel, sign) in VowelSigns.OrderBy(v => v.typed.Length))
            {
                foreach (var (typed, consonant) in consonants)
                {
                    AddHotstring(typed + vowel, consonant + sign);
                }
            }
            foreach (var (typed, vowel) in LongVowels)
            {
                AddHotstring(typed, vowel);
            }
        }

        private static string BaseOf(char c) =>
            BaseOutputs.TryGetValue(char.IsUpper(c) ? "+" + char.ToLowerInvariant(c) : c.ToString(), out var output) ? output : c.ToString();

        /// <summary>
        /// What these keys leave when typed alone: a hotstring's replacement, or each key's base
        /// output.
        /// </summary>
        private static string Typed(string keys) =>
            Hotstrings.TryGetValue(keys, out var hs) ? hs.replacement : string.Concat(keys.Select(BaseOf));

        private static void AddHotstring(string keys, string replacement)
        {
            int deleteKeys = Typed(keys.Substring(0, keys.Length - 1)).Length + BaseOf(keys[keys.Length - 1]).Length;
            Hotstrings[keys] = (replacement, deleteKeys);
        }

        /// <summary>
        /// The Telugu one keystroke types, or null for a key with none.
        /// </summary>
        public string? GetBaseOutput(string key)
        {
            return BaseOutputs.TryGetValue(key, out var output) ? output : null;
        }

        /// <summary>
        /// For a suffix of the typed keys: how many UTF-16 characters of output to take back and
        /// what to type in their place, or null.
        /// </summary>
        public (string replacement, int deleteKeys)? GetHotstring(string typed)
        {
            return Hotstrings.TryGetValue(typed, out var hs) ? hs : null;
        }
    }
}
