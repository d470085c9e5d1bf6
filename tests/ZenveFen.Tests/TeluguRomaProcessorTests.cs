using Xunit;

namespace ZenveFen.Tests
{
    public class TeluguRomaProcessorTests
    {
        [Fact]
        public void Convert_TypesWordsKeyByKey()
        {
            var processor = new TeluguRomaProcessor();

            Assert.Equal("అమ్మ", processor.Convert("amma"));
            Assert.Equal("తెలుగు", processor.Convert("telugu"));
        }

        [Theory]
        [InlineData("kaa", "కా")]      // a second vowel lengthens after a consonant
        [InlineData("kou", "కౌ")]      // or joins, taking back a vowel sign
        [InlineData("ai", "ఐ")]        // joined vowels alone
        [InlineData("khaa", "ఖా")]     // an aspirate followed by a vowel
        [InlineData("kshi", "క్షి")]    // ksh
        [InlineData("Ta", "ట")]        // a Shift letter
        [InlineData("k a", "క్ అ")]    // an earlier word does not join the next one
        public void Convert_AppliesTheHotstrings(string typed, string telugu)
        {
            Assert.Equal(telugu, new TeluguRomaProcessor().Convert(typed));
        }
    }
}
