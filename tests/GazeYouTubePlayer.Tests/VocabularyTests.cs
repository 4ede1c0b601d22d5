/*
 * Exercises the word-suggestion code against small vocabulary files that the TempDirectoryTest
 * base writes. Each vocabulary line holds a word, a count F and an optional count FU, separated by
 * tabs. The tests check that every search method ranks suggestions by the rating derived from
 * these counts. They also check that the typed pattern's case is copied onto the suggestions and
 * that saving merges entries. The Prompter test reads the same format under the fixed name
 * vocabulary.voc after RunIn, and checks that words marked as used are counted in the saved file.
 */
using System.IO;
using System.Text;
using QuariLix.Collections;
using Xunit;

namespace GazeYouTubePlayer.Tests
{
    public class VocabularyTests : TempDirectoryTest
    {
        [Fact]
        public void EachSearchMethodSuggestsBestRatedFirst()
        {
            // ratings (F + 2 FU) / 3: kotek 3.67, kot 1.67, lot 1.33, pies 1, koty 0.67
            var vocabulary = Vocabulary.Load(WriteFile("words.voc", "kot\t5", "kotek\t9\t1", "koty/AB\t2", "lot\t4", "pies\t3"), Encoding.UTF8);
            Assert.Equal(new[] { "kotek", "kot", "koty" }, vocabulary.GetSuggestions("ko", Vocabulary.SearchMethod.StartsWith).Words);
            Assert.Equal(new[] { "kotek", "kot", "lot", "koty" }, vocabulary.GetSuggestions("ot", Vocabulary.SearchMethod.Contains).Words);
            // rating / distance among the words sharing the first letter: kot 1.67/1, kotek 3.67/3, koty 0.67/2
            Assert.Equal(new[] { "kot", "kotek", "koty" }, vocabulary.GetSuggestions("kit", Vocabulary.SearchMethod.LevensteinDistance).Words);
            // "kot" shares the pairs "@k" and "t[" of "@kt[", the others one pair at most
            Assert.Equal(new[] { "kot" }, vocabulary.GetSuggestions("kt", Vocabulary.SearchMethod.BCM).Words);
        }

        [Fact]
        public void SimpleVocabularyFindsMergedWordsAndTheNearest()
        {
            var vocabulary = new SimpleVocabulary(new[] { "", "kot", "pies" });
            Assert.Equal(new[] { "kot" }, vocabulary.Find("kit", Vocabulary.SearchMethod.LevensteinDistance));
            Assert.Equal(new[] { "kot" }, vocabulary.Find("koc", Vocabulary.SearchMethod.BCM));
            // Merging adds the other vocabulary's words, so the exact match "koc" then wins under
            // BCM, where the same pattern gave "kot" before.
            vocabulary.AddVocabulary(new SimpleVocabulary(new[] { "koc" }));
            Assert.Equal(new[] { "koc", "kot" }, vocabulary.Find("ko"));
            Assert.Equal(new[] { "koc" }, vocabulary.Find("koc", Vocabulary.SearchMethod.BCM));
        }

        [Fact]
        public void VocabularyFileRulesRecasingAndNextLetters()
        {
            var vocabulary = Vocabulary.Load(WriteFile("words.voc", "kot\t1", "kot/XY\t2\t1", "kotek\t9"), Encoding.UTF8);
            Assert.Equal(new[] { "Kotek", "Kot" }, vocabulary.GetSuggestions("Ko").Words);
            Assert.Equal(new[] { "KOTEK", "KOT" }, vocabulary.GetSuggestions("KO").Words);
            // kotek (3) goes on with 'e', kot (5/3) ends there
            Assert.Equal(new[] { 'e', ' ' }, vocabulary.GetSuggestions("kot").Letters);
            Assert.Empty(vocabulary.GetSuggestions(" ").Words);

            string saved = Path.Combine(Dir, "saved.voc");
            vocabulary.Save(saved, Encoding.UTF8);
            // The two "kot" lines are merged with their counts added (1+2 and 0+1) and the "/XY"
            // suffix dropped, and the missing FU of "kotek" is written as 0.
            Assert.Equal(new[] { "kot\t3\t1", "kotek\t9\t0" }, File.ReadAllLines(saved));
        }
    }

    /// <summary>
    /// xUnit does not run tests of one collection in parallel, so tests sharing this collection
    /// never run at the same time as this one.
    /// </summary>
    [Collection("Current directory")]
    public class PrompterTests : TempDirectoryTest
    {
        [Fact]
        public void PrompterSuggestsFromTheVocabularyFileAndSavesUsedWords()
        {
            string path = WriteFile("vocabulary.voc", "kot\t5", "kotek\t9\t1");
            RunIn();
            var prompter = new Prompter(Vocabulary.SearchMethod.StartsWith);
            prompter.SearchPattern = "Ko";
            Assert.Equal(new[] { "Kotek", "Kot" }, prompter.SuggestedWords);
            Assert.Equal(new[] { 't' }, prompter.SuggestedLetters);
            prompter.WordWasUsedByUser("kot");
            prompter.WordWasUsedByUser("kot");
            prompter.SaveChanges();
            // Each use adds one to FU, so "kot" goes from no FU to 2 while F stays 5, and "kotek"
            // is saved unchanged.
            Assert.Equal(new[] { "kot\t5\t2", "kotek\t9\t1" }, File.ReadAllLines(path));
        }
    }
}
