/*
 * Checks Telugu7Encoder.Convert against the glyph table in Telugu7_FullMapping.json, read from the
 * test output directory. Expected strings are built by Glyphs from "Section:key" references into
 * that table and then decoded with TeluguLegacyText.DecodeStoredText.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace ZenveFen.Tests
{
    public class Telugu7EncoderTests
    {
        /// <summary>
        /// Parsed once for the whole class, so the JSON file must be copied beside the test
        /// binaries.
        /// </summary>
        private static readonly JsonElement Table =
            JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Telugu7_FullMapping.json"))).RootElement;

        /// <summary>
        /// The glyphs that the table's entries give, in order; a plain string stands for itself.
        /// </summary>
        private static string Glyphs(params string[] parts) =>
            TeluguLegacyText.DecodeStoredText(string.Concat(parts.Select(p =>
                p.Contains(':') ? Table.GetProperty(p.Split(':')[0]).GetProperty(p.Split(':')[1]).GetString() : p)));

        [Fact]
        public void Convert_WritesAPhraseInTheTablesGlyphs()
        {
            // The expected order puts the ra vattu glyph before the consonant it follows in
            // Unicode, and the second మ of మ్మ as a vattu after the first.
            Assert.Equal(
                Glyphs("Vattu:ర", "Gunintam:పే", "Gunintam:మ", " ", "Base:అ", "Gunintam:మ", "Vattu:మ", ", ",
                    "Gunintam:మో", "Gunintam:హ", "Gunintam:న్", "!"),
                Telugu7Encoder.Convert("ప్రేమ అమ్మ, మోహన్!"));
        }

        /// <summary>
        /// The expected glyphs show the fallbacks: కు is split into consonant and sign, and ఙ్ gets
        /// Base:్ because the table has no half form for it.
        /// </summary>
        [Theory]
        [InlineData("కి", new[] { "Gunintam:కి" })]                            // a joined syllable
        [InlineData("కు", new[] { "Gunintam:క", "Base:ు" })]                   // consonant and sign
        [InlineData("క", new[] { "Gunintam:క" })]                              // the consonant alone
        [InlineData("స్త్ర", new[] { "Vattu:ర", "Gunintam:స", "Vattu:త" })]     // left and right vattu
        [InlineData("ఙ్", new[] { "Gunintam:ఙ", "Base:్" })]                   // no half form
        public void Convert_LooksUpFromTheMostSpecificForm(string telugu, string[] glyphs)
        {
            Assert.Equal(Glyphs(glyphs), Telugu7Encoder.Convert(telugu));
        }

        [Fact]
        public void Convert_PassesOtherTextThrough()
        {
            // Latin letters, digits and brackets come back unchanged.
            Assert.Equal("Photoshop 2026 (A4)", Telugu7Encoder.Convert("Photoshop 2026 (A4)"));
        }

        [Fact]
        public void Table_CoversEveryWordThePhoneticEngineKnows()
        {
            var words = TeluguPhoneticEngine.PublicCommonWords.Values
                .Append(TeluguPhoneticEngine.Convert("roo kroo Ra xau kH"));

            // Any '?' in the output counts as a word the table cannot encode.
            Assert.DoesNotContain(words, word => Telugu7Encoder.Convert(word).Contains('?'));
        }
    }
}
