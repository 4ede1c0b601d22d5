/*
 * Button kinds that change the typed text when selected. A SuggestionButton carries a word that is
 * also its label. An ActionButton carries a function that takes the current text and the shared
 * GazeKeyboardState and returns the new text. A SpecialButton builds that function from its Type:
 * Backspace edits the text, and the other types only change state flags. SpecialButtons holds the
 * Shift, Caps Lock and Alt buttons that a layout pass records.
 */
using System;
using QuariLix;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class SuggestionButton : Button
    {
        /// <summary>
        /// Public and mutable: suggestion updates overwrite it in place, and an empty string marks
        /// an unused slot.
        /// </summary>
        public string Word;

        public SuggestionButton(string word) : base() 
        {
            this.Word = word;
        }

        /// <summary>
        /// Returns Word, so the drawn label always follows the current suggestion rather than the
        /// base description field.
        /// </summary>
        public override string Description
        {
            get
            {
                return this.Word;
            }
        }
    }

    public class ActionButton : Button
    {
        public Func<string, GazeKeyboardState, string> Action { get; protected set; }

        public ActionButton(string description, Func<string, GazeKeyboardState, string> action) : base()
        {
            this.description = description;
            this.Action = action;
        }
    }

    public class SpecialButton : ActionButton
    {
        private Type actionType;
        public Type ActionType { get { return this.actionType; } private set { this.actionType = value; } }
        
        public enum Type
        {
            None,
            Backspace,
            Shift,
            CapsLock,
            Alt
        }

        /// <summary>
        /// Passes nulls to the base, then fills description and Action in the switch, so None and
        /// any unlisted value also end with a non-null Action that returns the text unchanged.
        /// </summary>
        public SpecialButton(Type actionType) : base(null, null)
        {
            this.ActionType = actionType;

            switch (actionType)
            {
                case Type.None:
                default:
                    description = "---";
                    Action =
                        (text, state) =>
                            {
                                return text;
                            };
                    break;
                case Type.Backspace:
                    description = "Backspace";
                    Action =
                        (text, state) =>
                        {
                            // Empty text is returned as is, so Substring is never called with a
                            // negative length. With Alt on, the text goes through
                            // TextHelper.RemoveLastWord and Alt is switched off; without Alt, "ab"
                            // becomes "a".
                            if (text.Length > 0)
                                if (state.Alt)
                                {
                                    state.Alt = false;
                                    return TextHelper.RemoveLastWord(text);
                                }
                                else
                                    return text.Substring(0, text.Length - 1);
                            else
                                return text;
                        };
                    break;
                case Type.Shift:
                    description = "Shift";
                    Action =
                        (text, state) =>
                        {
                            state.Shift = true;
                            return text;
                        };
                    break;
                case Type.CapsLock:
                    description = "Caps Lock";
                    Action =
                        (text, state) =>
                        {
                            // Unlike Shift and Alt, which are only ever set here, Caps Lock
                            // toggles, so a second press turns it off.
                            state.CapsLock = !state.CapsLock;
                            return text;
                        };
                    break;
                case Type.Alt:
                    description = "Alt";
                    Action =
                        (text, state) =>
                        {
                            state.Alt = true;
                            return text;
                        };
                    break;
            }
        }
    }

    public class SpecialButtons
    {
        // this buttons need special reaction
        public SpecialButton ShiftButton, CapsLockButton, AltButton;
    }
}
