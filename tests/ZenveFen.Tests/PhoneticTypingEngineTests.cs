using System.Linq;
using Xunit;

namespace ZenveFen.Tests
{
    public class PhoneticTypingEngineTests
    {
        private static PhoneticTypingEngine Typed(string letters)
        {
            var engine = new PhoneticTypingEngine();
            foreach (char letter in letters) engine.AddLetter(letter);
            return engine;
        }

        [Fact]
        public void TypedWord_IsCommittedAndSentAsAnu7InThePrivateUseRange()
        {
            var engine = Typed("amma");

            string telugu = engine.Commit();

            Assert.Equal("అమ్మ", telugu);
            Assert.False(engine.HasWord);
            Assert.Equal(TeluguPreviewBridge.ToPua(Telugu7Encoder.Convert("అమ్మ")),
                engine.GetTextToSend(telugu, TextInjectionMode.PuaSendInput));
        }

        [Fact]
        public void Backspace_TakesTheLastLetterBack_AndSaysWhenThereWasNone()
        {
            var engine = Typed("kalamu");

            Assert.True(engine.Backspace());
            Assert.Equal("kalam", engine.Word);
            Assert.Equal("కలం", engine.Preview);
            Assert.False(new PhoneticTypingEngine().Backspace());
        }

        [Fact]
        public void Pick_GivesTheNumberedSuggestion_OrNothingPastTheList()
        {
            var engine = Typed("shar");
            var suggestions = engine.Suggestions;
            Assert.InRange(suggestions.Count, 2, 9);
            Assert.Equal(suggestions.Count, suggestions.Distinct().Count());
            Assert.Equal(9, Typed("s").Suggestions.Count);

            Assert.Null(engine.Pick(suggestions.Count + 1));
            Assert.Equal("shar", engine.Word);
            Assert.Equal(suggestions[1], engine.Pick(2));
            Assert.False(engine.HasWord);
        }
    }
}
