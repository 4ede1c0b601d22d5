/*
 * Keeps word and letter suggestions in step with the typed text by giving the last word to a
 * Prompter after each text change, and lets a subclass replace that word with a chosen suggestion.
 * The suggestion properties are refreshed only while suggestions are enabled in the settings.
 */
using System;
using BrivaRix.Geometry;
using QuariLix.Collections;
using static QuariLix.Collections.Vocabulary;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public abstract class BaseGazeKeyboardWithSuggestions : BaseGazeKeyboard, ITextEntryWithSuggestions
    {        
        protected Prompter prompter;

        public BaseGazeKeyboardWithSuggestions(GazeKeyboardSettings settings, SearchMethod searchMethod, LevenshteinSearchingSettings levenshteinSearchingSettings) : 
            base(settings)
        {
            this.prompter = new Prompter(searchMethod, settings.UseSupervowel, levenshteinSearchingSettings);
            // Subscribing here means every text change, including those made by useWordSuggestion,
            // refreshes the suggestions.
            this.TextChanged += this.BaseButtonsKeyboardWithSuggestions_TextChanged;
        }

        private void BaseButtonsKeyboardWithSuggestions_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Settings.SuggestionsEnabled)
            {
                this.prompter.SearchPattern = this.LastWord;
                
                // Arrays are compared by reference, so the event fires whenever the prompter hands
                // back different array instances, even with equal contents.
                bool fireEvent = (SuggestedWords != this.prompter.SuggestedWords || this.SuggestedLetters != this.prompter.SuggestedLetters);
                this.SuggestedWords = prompter.SuggestedWords;
                this.SuggestedLetters = prompter.SuggestedLetters;
                this.SuggestedExpressions = null;

                if (fireEvent) this.onSuggestionsChanged();
            }
        }

        /// <summary>
        /// This is a delegate property, not an event, so assigning to it replaces any handler set
        /// before.
        /// </summary>
        public EventHandler SuggestionsChanged { get; set; }
        protected void onSuggestionsChanged()
        {
            if (this.SuggestionsChanged != null) this.SuggestionsChanged(this, EventArgs.Empty);
        }

        public string[] SuggestedWords { get; private set; }

        public char[] SuggestedLetters { get; private set; }

        public string[] SuggestedExpressions { get; private set; }

        protected void useWordSuggestion(string word)
        {
            if (String.IsNullOrWhiteSpace(word)) return;
            
            int idx=this.Text.LastIndexOfAny(QuariLix.TextHelper.PunctuationMarksWithSpace);
            // A hit on a punctuation mark moves idx past it, so the mark is kept and the word
            // follows it.
            if (idx >= 0 && this.Text[idx] != ' ') idx++;
            if (idx < 0)
            {
                // With no separator, "wo" becomes "world " and idx of -1 gives cursor -1+5+2=6,
                // the end of the text.
                this.Text = word + " ";
            }
            else
            {
                this.Text = this.Text.Substring(0, idx) + " " + word + " ";
            }            

            // For "hi, wo" with "world", idx is 3 and the cursor goes to 10, after the trailing space.
            this.CursorPosition = idx + word.Length + 2;
            // Same reset as after a typed character, so a one-shot shift or alt does not carry
            // over.
            this.state.Shift = false;
            this.state.Alt = false;

            if (this.VoiceFeedback) Speaker.Speak(word);
        }

        public void UseBestWordSuggestion()
        {
            if (this.SuggestedWords == null || this.SuggestedWords.Length == 0) return;
            this.useWordSuggestion(this.SuggestedWords[0]);
        }
    }
}
