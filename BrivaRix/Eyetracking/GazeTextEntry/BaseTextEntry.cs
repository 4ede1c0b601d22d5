/*
 * Keeps the typed text and a cursor position shared by the text entry implementations, and raises
 * TextChanged only when the stored string actually changes. Derived classes add characters through
 * addChar, which makes several edits to Text while blockTextChangedEvent is set, then compares the
 * result with the starting text and fires at most one event. With voice feedback on, each added
 * character is announced through Speaker.
 */
using System;
using QuariLix;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public abstract class BaseTextEntry : ITextEntry
    {
        /// <summary>
        /// Set only for the duration of addChar, so the Text setter stays silent during its
        /// intermediate edits.
        /// </summary>
        bool blockTextChangedEvent = false;

        public virtual string TextProviderName { get; protected set; } //like in the title bar of the opened window: Notepad, Wordpad
        public virtual int CursorPosition { get; protected set; }
        string text = "";
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                var copyOfText = text;
                text = value;
                // Assigning an equal string raises no event.
                if (!blockTextChangedEvent)
                    if (!text.Equals(copyOfText))
                        onTextChanged();
            }
        }
        public string LastWord { get { return TextHelper.GetLastWord(text); } }
        public string LastSentence { get { return TextHelper.GetLastSentence(text); } }

        public void Clear()
        {
            Text = "";
        }
        private static string toString(char[] letters)
        {
            string result = "";
            foreach (var item in letters)
                result += item + ", ";
            return result.TrimEnd(new char[] { ',', ' ' });
        }
        public bool VoiceFeedback { get; set; }

        public BaseTextEntry()
        {
            VoiceFeedback = false;
            // GetType gives the runtime type, so a derived class gets its own name, not
            // BaseTextEntry.
            TextProviderName = this.GetType().Name;
            CursorPosition = 0;
            // Text is already empty here, so this raises no event.
            Clear();
        }
        //encapsulation of TextChanged, to be used by other classes
        public event TextChangedEventHandler TextChanged;
        protected void onTextChanged()
        {
            if (TextChanged != null)
                TextChanged(this, new TextChangedEventArgs(this.Text));
        }

        /// <summary>
        /// Trace with Text "Hello " at cursor 6 and c '.': the space is removed (cursor 5), '.' is
        /// appended (cursor 6), then a space (cursor 7), giving "Hello. " and one TextChanged
        /// event.
        /// </summary>
        protected virtual void addChar(char c)
        {
            blockTextChangedEvent = true; //only one event will be fired for all stuff below

            var copyOfText = Text;

            //a space directly before "." is removed
            if (Text.Length > 0 && c == '.' && Text[Text.Length - 1] == ' ')
            {
                Text = Text.Substring(0, Text.Length - 1);
                CursorPosition -= 1;
            }
            Text += c;
            CursorPosition += 1; //always for all characters
            if (c == '.')
            {
                Text += " ";
                CursorPosition += 1;
            }

            if (VoiceFeedback)
            {
                if (TextHelper.IsCharEndingSentence(c))
                {
                    Speaker.Speak(LastSentence);
                }
                else if (c == ' ' || c == ',')
                {
                    // Trailing spaces are trimmed first so the word just finished is spoken.
                    Speaker.Speak(TextHelper.GetLastWord(Text.TrimEnd(' '))); //speak the whole word instead of just the letter
                }
                else
                    Speaker.SpeakLetter(c);

            }

            if (!Text.Equals(copyOfText))
                onTextChanged();

            blockTextChangedEvent = false;
        }

        protected void moveToBegin()
        {
            CursorPosition = 0;
        }

        protected void moveToEnd()
        {
            // Places the cursor after the last character; for empty text this is 0.
            CursorPosition = Text.Length;
        }

    }
}
