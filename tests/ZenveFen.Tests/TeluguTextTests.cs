using System.Linq;
using Xunit;

namespace ZenveFen.Tests
{
    public class TeluguPhoneticEngineTests
    {
        [Fact]
        public void Convert_TakesADictionaryWordWhole()
        {
            Assert.Equal("తెలుగు", TeluguPhoneticEngine.Convert("telugu"));
            Assert.Equal("అమ్మ", TeluguPhoneticEngine.Convert("Amma"));
        }

        [Theory]
        [InlineData("kalam", "కలం")]      // word-final m is anusvara
        [InlineData("panchu", "పంచు")]    // n before a consonant is anusvara
        [InlineData("madan", "మదన్")]     // word-final n stays a consonant
        [InlineData("srikar", "శ్రీకర్")]  // the sri prefix
        [InlineData("prakash", "ప్రకష్")]  // word-final sh after other letters is ష
        [InlineData("sh", "శ్")]          // a lone sh stays శ
        [InlineData("meyaka", "మేయక")]     // the y of ey before a vowel starts the next syllable
        public void Convert_AppliesTheLetterRules(string roman, string telugu)
        {
            Assert.Equal(telugu, TeluguPhoneticEngine.Convert(roman));
        }
    }

    public class TeluguLookupTests
    {
        [Fact]
        public void DictionaryPrefix_NarrowsBeyondItsTwoLetterBucket()
        {
            var romans = TeluguDictionary.GetByPrefix("shar").Select(w => w.Roman).ToList();

            Assert.Contains("sharma", romans);
            Assert.Contains("sharada", romans);
            Assert.DoesNotContain("shiva", romans);
        }

        [Fact]
        public void CorpusEngine_WithNoCorpusFile_FallsBackToTheDictionary()
        {
            Assert.True(TeluguCorpusEngine.TryGetExact("amma", out var telugu));
            Assert.Equal("అమ్మ", telugu);
            Assert.Equal(TeluguDictionary.GetByPrefix("shar"), TeluguCorpusEngine.GetByPrefix("shar"));
        }
    }

    public class TeluguLegacyTextTests
    {
        [Fact]
        public void ToPua_MovesEveryCharacterIntoF0xxButLineBreaks()
        {
            Assert.Equal("\uF041\uF080\uF020\uF020\uF020\r\n",
                TeluguPreviewBridge.ToPua("A€ \u00A0\uF020\r\n"));
        }

        [Theory]
        [InlineData("à°•", "క")]    // UTF-8 stored through code page 1252 comes back
        [InlineData("Anu 7", "Anu 7")] // ASCII stays
        [InlineData("Café", "Café")]  // bytes that are no UTF-8 stay
        [InlineData("క", "క")]        // Unicode Telugu is no stored text and stays
        public void DecodeStoredText_ReadsBackStoredUtf8(string stored, string text)
        {
            Assert.Equal(text, TeluguLegacyText.DecodeStoredText(stored));
        }
    }
}
