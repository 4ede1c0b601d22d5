using System.IO;
using System.Text;
using QuariLix.Collections;
using Xunit;

namespace GazeYouTubePlayer.Tests
{
    public class VocabularyTests
    {
        [Fact]
        public void StartsWithSuggestionsComeBestFirst()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "kot\t5", "kotek\t9", "pies\t3" }, Encoding.UTF8);
            var vocabulary = Vocabulary.Load(path, Encoding.UTF8);
            var suggestions = vocabulary.GetSuggestions("ko", Vocabulary.SearchMethod.StartsWith);
            Assert.Equal(new[] { "kotek", "kot" }, suggestions.Words);
        }
    }
}
