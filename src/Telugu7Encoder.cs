/*
 * Converts Unicode Telugu text into glyph strings for a legacy Telugu font, using lookup tables
 * read once from a JSON file beside the application. Convert walks the input one syllable cluster
 * at a time. A cluster is a Telugu base character, then any virama-joined followers (vattus), then
 * at most one vowel sign or a trailing virama. Each cluster is rebuilt as left-side vattu glyphs,
 * then the base glyph, then right-side vattu glyphs. The finished string goes through
 * TeluguLegacyText.DecodeStoredText before it is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace ZenveFen;

public static class Telugu7Encoder
{
    // ── Load mapping data ────────────────────────────────────────────────
    private sealed class MappingData
    {
        public Dictionary<string, string> Base { get; set; } = new();
        public Dictionary<string, string> Vattu { get; set; } = new();
        public Dictionary<string, string> Gunintam { get; set; } = new();
        public List<string> LeftVattu { get; set; } = new();
    }

    /// <summary>
    /// Built by the static initializer, so a missing or malformed mapping file makes the first use
    /// of the class throw; a JSON null gives empty tables, and then Telugu characters pass through
    /// unmapped.
    /// </summary>
    private static readonly MappingData Maps = Load();

    private static MappingData Load()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Telugu7_FullMapping.json");
        string jsonText = File.ReadAllText(path, System.Text.Encoding.UTF8);
        return JsonSerializer.Deserialize<MappingData>(jsonText, new JsonSerializerOptions { PropertyNameCaseInsensitive = true }) ?? new MappingData();
    }

    // ── Character class helpers ──────────────────────────────────────────
    private static bool IsTelugu(char c) => c >= '\u0C00' && c <= '\u0C7F';

    private const string Matras = "ాిీుూృౄెేైొోౌౕౖౢౣ";
    private static bool IsMatra(char c) => Matras.IndexOf(c) >= 0;

    private const char Virama = '్';  // U+0C4D

    // ── Main convert: Unicode Telugu → Telugu 7 font text ────────────────
    public static string Convert(string input)
    {
        if (string.IsNullOrEmpty(input)) return string.Empty;

        var output = new StringBuilder();
        int i = 0;

        while (i < input.Length)
        {
            char ch = input[i];

            // Characters outside U+0C00 to U+0C7F, such as Latin letters, spaces and digits, are
            // copied unchanged and never start a cluster.
            if (!IsTelugu(ch))
            {
                output.Append(ch);
                i++;
                continue;
            }

            int j = i + 1;
            var vattus = new List<string>();

            // Collects each virama plus Telugu character pair; for "క్ర" this adds "ర" to vattus
            // and moves j from 1 to 3.
            while (j + 1 < input.Length && input[j] == Virama && IsTelugu(input[j + 1]))
            {
                vattus.Add(input[j + 1].ToString());
                j += 2;
            }

            string matra = "";
            // Only one vowel sign is taken, so a second one starts a cluster of its own on the
            // next pass.
            if (j < input.Length && IsMatra(input[j]))
            {
                matra = input[j].ToString();
                j++;
            }

            bool gunintamPending = false;
            // A virama counts as trailing only when no vowel sign came first and the vattu loop
            // left it behind, for example at the end of the input or before a space.
            if (matra.Length == 0 && j < input.Length && input[j] == Virama)
            {
                gunintamPending = true;
                j++;
            }

            string syllable = ch + matra;

            string baseCore;
            // Lookup order is the half form (base plus virama), then the whole syllable, then base
            // and vowel sign mapped apart, then the bare base from Gunintam or Base.
            if (gunintamPending && Maps.Gunintam.TryGetValue(ch + Virama.ToString(), out string? gHalf))
            {
                baseCore = gHalf;
                gunintamPending = false;
            }
            else if (Maps.Gunintam.TryGetValue(syllable, out string? gSyl))
            {
                baseCore = gSyl;
            }
            else if (matra.Length > 0)
            {
                Maps.Gunintam.TryGetValue(ch.ToString(), out string? gBase);
                Maps.Base.TryGetValue(ch.ToString(), out string? bBase);
                Maps.Base.TryGetValue(matra, out string? bMatra);
                // If the vowel sign has no Base entry, bMatra is null and nothing is added after
                // the base glyph.
                baseCore = (gBase ?? bBase ?? ch.ToString()) + bMatra;
            }
            else if (Maps.Gunintam.TryGetValue(ch.ToString(), out string? gFallback))
            {
                baseCore = gFallback;
            }
            else if (Maps.Base.TryGetValue(ch.ToString(), out string? bFallback))
            {
                baseCore = bFallback;
            }
            else
            {
                baseCore = ch.ToString();
            }

            var leftBuffer = new StringBuilder();
            var rightBuffer = new StringBuilder();
            foreach (string v in vattus)
            {
                // A follower with no Vattu entry is dropped from the output.
                if (!Maps.Vattu.TryGetValue(v, out string? vf)) continue;
                if (Maps.LeftVattu.Contains(v)) leftBuffer.Append(vf);
                else rightBuffer.Append(vf);
            }

            output.Append(leftBuffer).Append(baseCore).Append(rightBuffer);

            // Still set only when no half form was found, so the virama glyph goes after any
            // right-side vattus.
            if (gunintamPending)
            {
                if (Maps.Base.TryGetValue(Virama.ToString(), out string? viramaGlyph))
                    output.Append(viramaGlyph);
            }

            i = j;
        }

        // The whole converted string is passed through DecodeStoredText once, after every cluster
        // has been appended.
        return TeluguLegacyText.DecodeStoredText(output.ToString());
    }
}
