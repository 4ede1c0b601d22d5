/*
 * Builds the on-screen keyboards for gaze text entry as jagged arrays of buttons, one inner array
 * per row. GetButtonsLayout maps a ButtonsLayoutType to one of the private static layout
 * properties. Each getter builds brand-new rows and button objects on every read, so callers never
 * share button instances. The kb and sb helpers create character keys and action keys and attach a
 * RelativeWidth. The Polish variants give keys an alternative character and add an Alt button. The
 * supervowel variants move the vowels off their usual keys and onto one wide key.
 */
using System;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Holds one assembled keyboard, pairing the layout kind with its rows of buttons. Instances
    /// come from GetButtonsLayout rather than from separate per-layout classes.
    /// </summary>
    public class ButtonsLayout
    {
        /// <summary>
        /// Type of available layout
        /// </summary>
        public ButtonsLayoutType ButtonsLayoutType { get; set; }

        /// <summary>
        /// Keyboard buttons, divided into subsequent rows
        /// </summary>
        public Button[][] Buttons { get; set; }

        /// <summary>
        /// Keyboard button 
        /// </summary>
        /// <param name="letter">Main letter</param>
        /// <param name="altLetter">Alternative letter</param>
        /// <param name="relativeWidth">Relative width</param>
        /// <param name="description">Explicit button text</param>
        /// <param name="altDescription">Explicit alternative button text</param>
        private static KeyButton kb(
            char letter,
            char? altLetter = null,
            double relativeWidth = 1.0f,
            string description = null,
            string altDescription = null)
        {
            // RelativeWidth is assigned in an object initializer after construction, so
            // KeyButton's constructor never sees it. A width of 2.0 occupies twice the share of a
            // default 1.0 key.
            return new KeyButton(letter, altLetter, description, altDescription) { RelativeWidth = relativeWidth };
        }

        /// <summary>
        /// Button with special action
        /// </summary>
        private static SpecialButton sb(SpecialButton.Type actionType, double relativeWidth = 1.0f)
        {
            // Action keys such as Shift, Alt and Backspace carry no character. They take a width
            // the same way character keys do, defaulting to 1.0.
            return new SpecialButton(actionType) { RelativeWidth = relativeWidth };
        }

        #region Layouts
        

        /// <summary>
        /// Five rows: digits, three letter rows and an action row. Because a getter builds the
        /// layout, each access returns a fresh object graph that callers may change without
        /// affecting later reads.
        /// </summary>
        private static ButtonsLayout Qwerty
        {
            get
            {
                Button[] row0 = new Button[] { kb('1'), kb('2'), kb('3'), kb('4'), kb('5'), kb('6'), kb('7'), kb('8'), kb('9'), kb('0') };
                Button[] row1 = new Button[] { kb('Q'), kb('W'), kb('E'), kb('R'), kb('T'), kb('Y'), kb('U'), kb('I'), kb('O'), kb('P') };
                Button[] row2 = new Button[] { kb('A'), kb('S'), kb('D'), kb('F'), kb('G'), kb('H'), kb('J'), kb('K'), kb('L'), kb('!') };
                Button[] row3 = new Button[] { kb('Z'), kb('X'), kb('C'), kb('V'), kb('B'), kb('N'), kb('M'), kb(','), kb('?')};
                // The widths on this row sum to 1 + 2 + 2 + 2 = 7, against 10 for each of the
                // first three rows and 9 for row3.
                Button[] row4 = new Button[] {sb(SpecialButton.Type.Shift), kb(' ', null, 2.0f), kb('.', null, 2.0f), sb(SpecialButton.Type.Backspace, 2.0f)};

                // Row order in the outer array follows the variable names, so Buttons[0] is the
                // digit row here.
                Button[][] buttons = new Button[][] { row0, row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.Qwerty,
                    Buttons = buttons
                };
            }
        }

        private static ButtonsLayout QwertySupervowel
        {
            get
            {
                Button[] row0 = new Button[] { kb('1'), kb('2'), kb('3'), kb('4'), kb('5'), kb('6'), kb('7'), kb('8'), kb('9'), kb('0') };
                // The '◊' key takes the explicit description "◊  A  E  Y  U  I  O" in place of its
                // single letter. Its width of 5 restores the row total: 1 + 1 + 1 + 5 + 1 + 1 =
                // 10, matching the ten-key digit row.
                Button[] row1 = new Button[] { kb('Q'), kb('W'), kb('R'), kb('◊', null, 5.0f, "◊  A  E  Y  U  I  O"), kb('T'), kb('P') };
                // A is missing, so this row has nine keys.
                Button[] row2 = new Button[] { kb('S'), kb('D'), kb('F'), kb('G'), kb('H'), kb('J'), kb('K'), kb('L'), kb('!') };
                Button[] row3 = new Button[] { kb('Z'), kb('X'), kb('C'), kb('V'), kb('B'), kb('N'), kb('M'), kb(','), kb('?'), };
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Shift), kb(' ', null, 2.0f), kb('.', null, 2.0f), sb(SpecialButton.Type.Backspace, 2.0f) };

                Button[][] buttons = new Button[][] { row0, row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.QwertySupervowel,
                    Buttons = buttons
                };
            }
        }

        /// <summary>
        /// Every digit has a symbol as its alternative character, and several letters carry a
        /// Polish diacritic alternative. An Alt action key is added beside Shift.
        /// </summary>
        private static ButtonsLayout QwertyPolish
        {
            get
            {
                Button[] row0 = new Button[] { kb('1', '!'), kb('2', '@'), kb('3', '#'), kb('4', '%'), kb('5', '%'), kb('6', '"'), kb('7', '&'), kb('8', '*'), kb('9', '('), kb('0', ')') };
                Button[] row1 = new Button[] { kb('Q'), kb('W'), kb('E', 'Ę'), kb('R'), kb('T'), kb('Y'), kb('U'), kb('I'), kb('O', 'Ó'), kb('P') };
                Button[] row2 = new Button[] { kb('A', 'Ą'), kb('S', 'Ś'), kb('D'), kb('F'), kb('G'), kb('H'), kb('J'), kb('K'), kb('L', 'Ł') };
                // The comma key is 2.1 wide with ':' as its alternative, so the row sums to 7 × 1
                // + 2.1 = 9.1.
                Button[] row3 = new Button[] { kb('Z', 'Ż'), kb('X', 'Ź'), kb('C', 'Ć'), kb('V'), kb('B'), kb('N', 'Ń'), kb('M'), kb(',', ':', 2.1) };
                // The widths here sum to 1 + 1 + 2.1 + 2.1 + 1 + 2.1 = 9.4.
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Shift), sb(SpecialButton.Type.Alt), kb(' ', null, 2.1), kb('.', null, 2.1), kb('?', '!'), sb(SpecialButton.Type.Backspace, 2.1) };

                Button[][] buttons = new Button[][] { row0, row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.QwertyPolish,
                    Buttons = buttons
                };
            }
        }

        /// <summary>
        /// Combines the Polish alternatives with the supervowel key. It uses widths of 2.0 where
        /// QwertyPolish uses 2.1.
        /// </summary>
        private static ButtonsLayout QwertyPolishSupervowel
        {
            get
            {
                Button[] row0 = new Button[] { kb('1', '!'), kb('2', '@'), kb('3', '#'), kb('4', '%'), kb('5', '%'), kb('6', '"'), kb('7', '&'), kb('8', '*'), kb('9', '('), kb('0', ')') };
                // The second description, "◊  Ą  Ę  Ó", is passed as altDescription, so the vowel
                // key also has alternative text. A, E and O are absent from the letter rows, so
                // their diacritic forms appear only there.
                Button[] row1 = new Button[] { kb('Q'), kb('W'), kb('R'), kb('◊', null, 5.0f, "◊  A  E  Y  U  I  O", "◊  Ą  Ę  Ó"), kb('T'), kb('P') };
                Button[] row2 = new Button[] { kb('S', 'Ś'), kb('D'), kb('F'), kb('G'), kb('H'), kb('J'), kb('K'), kb('L', 'Ł') };
                // The widths total 7 + 2.0 = 9, and the action row below also totals 1 + 1 + 2 + 2
                // + 1 + 2 = 9.
                Button[] row3 = new Button[] { kb('Z', 'Ż'), kb('X', 'Ź'), kb('C', 'Ć'), kb('V'), kb('B'), kb('N', 'Ń'), kb('M'), kb(',', ':', 2.0f) };
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Shift), sb(SpecialButton.Type.Alt), kb(' ', null, 2.0f), kb('.', null, 2.0f), kb('?', '!'), sb(SpecialButton.Type.Backspace, 2.0f) };

                Button[][] buttons = new Button[][] { row0, row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.QwertyPolishSupervowel,
                    Buttons = buttons
                };
            }
        }

        /// <summary>
        /// Identical to QwertyPolish except that the action row has no Shift button, leaving Alt as
        /// the only modifier key.
        /// </summary>
        private static ButtonsLayout QwertyPolishNoShift
        {
            get
            {
                Button[] row0 = new Button[] { kb('1', '!'), kb('2', '@'), kb('3', '#'), kb('4', '%'), kb('5', '%'), kb('6', '"'), kb('7', '&'), kb('8', '*'), kb('9', '('), kb('0', ')') };
                Button[] row1 = new Button[] { kb('Q'), kb('W'), kb('E', 'Ę'), kb('R'), kb('T'), kb('Y'), kb('U'), kb('I'), kb('O', 'Ó'), kb('P') };
                Button[] row2 = new Button[] { kb('A', 'Ą'), kb('S', 'Ś'), kb('D'), kb('F'), kb('G'), kb('H'), kb('J'), kb('K'), kb('L', 'Ł') };
                Button[] row3 = new Button[] { kb('Z', 'Ż'), kb('X', 'Ź'), kb('C', 'Ć'), kb('V'), kb('B'), kb('N', 'Ń'), kb('M'), kb(',', ':', 2.1) };
                // Without Shift the row sums to 1 + 2.1 + 2.1 + 1 + 2.1 = 8.3.
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Alt), kb(' ', null, 2.1), kb('.', null, 2.1), kb('?', '!'), sb(SpecialButton.Type.Backspace, 2.1) };

                Button[][] buttons = new Button[][] { row0, row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.QwertyPolishNoShift,
                    Buttons = buttons
                };
            }
        }

        /// <summary>
        /// Identical to QwertyPolishSupervowel except that Shift is dropped from the action row.
        /// </summary>
        private static ButtonsLayout QwertyPolishSupervowelNoShift
        {
            get
            {
                Button[] row0 = new Button[] { kb('1', '!'), kb('2', '@'), kb('3', '#'), kb('4', '%'), kb('5', '%'), kb('6', '"'), kb('7', '&'), kb('8', '*'), kb('9', '('), kb('0', ')') };
                Button[] row1 = new Button[] { kb('Q'), kb('W'), kb('R'), kb('◊', null, 5.0f, "◊  A  E  Y  U  I  O", "◊  Ą  Ę  Ó"), kb('T'), kb('P') };
                Button[] row2 = new Button[] { kb('S', 'Ś'), kb('D'), kb('F'), kb('G'), kb('H'), kb('J'), kb('K'), kb('L', 'Ł') };
                Button[] row3 = new Button[] { kb('Z', 'Ż'), kb('X', 'Ź'), kb('C', 'Ć'), kb('V'), kb('B'), kb('N', 'Ń'), kb('M'), kb(',', ':', 2.0f) };
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Alt), kb(' ', null, 2.0f), kb('.', null, 2.0f), kb('?', '!'), sb(SpecialButton.Type.Backspace, 2.0f) };

                Button[][] buttons = new Button[][] { row0, row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.QwertyPolishSupervowelNoShift,
                    Buttons = buttons
                };
            }
        }

        private static ButtonsLayout Alphabetic
        {
            get
            {
                // The letters run in alphabetical order across three rows: 9 letters, then 10,
                // then 7 followed by ',' and '?'.
                Button[] row1 = new Button[] { kb('A'), kb('B'), kb('C'), kb('D'), kb('E'), kb('F'), kb('G'), kb('H'), kb('I') };
                Button[] row2 = new Button[] { kb('J'), kb('K'), kb('L'), kb('M'), kb('N'), kb('O'), kb('P'), kb('Q'), kb('R'), kb('S') };
                Button[] row3 = new Button[] { kb('T'), kb('U'), kb('V'), kb('W'), kb('X'), kb('Y'), kb('Z'), kb(','), kb('?') };
                // The widths sum to 1 + 2 + 2 + 1 + 2 = 8. '!' has its own key here because no
                // digit row provides it.
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Shift), kb(' ', null, 2.0f), kb('.', null, 2.0f), kb('!'), sb(SpecialButton.Type.Backspace, 2.0f) };

                Button[][] buttons = new Button[][] { row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.Alphabetic,
                    Buttons = buttons
                };
            }
        }

        /// <summary>
        /// Four rows with no digit row. The comma starts the first row, and '?' and '!' sit as
        /// separate keys on the action row.
        /// </summary>
        private static ButtonsLayout Dvorak
        {
            get
            {
                Button[] row1 = new Button[] { kb(','), kb('P'), kb('Y'), kb('F'), kb('G'), kb('C'), kb('R'), kb('L') };
                Button[] row2 = new Button[] { kb('A'), kb('O'), kb('E'), kb('U'), kb('I'), kb('D'), kb('H'), kb('T'), kb('N'), kb('S') };
                Button[] row3 = new Button[] { kb('Q'), kb('J'), kb('K'), kb('X'), kb('B'), kb('M'), kb('W'), kb('V'), kb('Z') };
                // The space key is 2.5 wide here, giving a row total of 1 + 2.5 + 2 + 1 + 1 + 2 =
                // 9.5.
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Shift), kb(' ', null, 2.5f), kb('.', null, 2.0f), kb('?'), kb('!'), sb(SpecialButton.Type.Backspace, 2.0f) };

                Button[][] buttons = new Button[][] { row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.Dvorak,
                    Buttons = buttons
                };
            }
        }

        /// <summary>
        /// Four rows with no digit row, with ',' and '?' ending the third row, as in Alphabetic.
        /// </summary>
        private static ButtonsLayout Colemak
        {
            get
            {
                Button[] row1 = new Button[] { kb('Q'), kb('W'), kb('F'), kb('P'), kb('G'), kb('J'), kb('L'), kb('U'), kb('Y') };
                Button[] row2 = new Button[] { kb('A'), kb('R'), kb('S'), kb('T'), kb('D'), kb('H'), kb('N'), kb('E'), kb('I'), kb('O') };
                Button[] row3 = new Button[] { kb('Z'), kb('X'), kb('C'), kb('V'), kb('B'), kb('K'), kb('M'), kb(','), kb('?') };
                // The widths sum to 1 + 2 + 2 + 1 + 2 = 8, the same action row as Alphabetic.
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Shift), kb(' ', null, 2.0f), kb('.', null, 2.0f), kb('!'), sb(SpecialButton.Type.Backspace, 2.0f) };

                Button[][] buttons = new Button[][] { row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.Colemak,
                    Buttons = buttons
                };
            }
        }

        /// <summary>
        /// Four rows with no digit row, shaped like Colemak but with a wider 2.5 space key.
        /// </summary>
        private static ButtonsLayout Workman
        {
            get
            {
                Button[] row1 = new Button[] { kb('Q'), kb('D'), kb('R'), kb('W'), kb('B'), kb('J'), kb('F'), kb('U'), kb('P') };
                Button[] row2 = new Button[] { kb('A'), kb('S'), kb('H'), kb('T'), kb('G'), kb('Y'), kb('N'), kb('E'), kb('O'), kb('I') };
                Button[] row3 = new Button[] { kb('Z'), kb('X'), kb('M'), kb('C'), kb('V'), kb('K'), kb('L'), kb(','), kb('?') };
                // The widths sum to 1 + 2.5 + 2 + 1 + 2 = 8.5.
                Button[] row4 = new Button[] { sb(SpecialButton.Type.Shift), kb(' ', null, 2.5f), kb('.', null, 2.0f), kb('!'), sb(SpecialButton.Type.Backspace, 2.0f) };

                Button[][] buttons = new Button[][] { row1, row2, row3, row4 };
                return new ButtonsLayout
                {
                    ButtonsLayoutType = ButtonsLayoutType.Workman,
                    Buttons = buttons
                };
            }
        }

        #endregion Layouts

        /// <summary>
        /// Get keyboard layout
        /// </summary>
        public static ButtonsLayout GetButtonsLayout(ButtonsLayoutType buttonsLayoutType)
        {
            // Each case reads a property getter, so every call builds a new layout. Two calls with
            // the same type return distinct objects.
            switch (buttonsLayoutType)
            {
                case ButtonsLayoutType.Qwerty: return Qwerty;
                case ButtonsLayoutType.QwertySupervowel: return QwertySupervowel;
                case ButtonsLayoutType.QwertyPolish: return QwertyPolish;
                case ButtonsLayoutType.QwertyPolishNoShift: return QwertyPolishNoShift;
                case ButtonsLayoutType.QwertyPolishSupervowel: return QwertyPolishSupervowel;
                case ButtonsLayoutType.QwertyPolishSupervowelNoShift: return QwertyPolishSupervowelNoShift;
                case ButtonsLayoutType.Alphabetic: return Alphabetic;
                case ButtonsLayoutType.Dvorak: return Dvorak;
                case ButtonsLayoutType.Colemak: return Colemak;
                case ButtonsLayoutType.Workman: return Workman;
                // Any value outside the listed cases lands here, including integers cast to
                // ButtonsLayoutType that match no named member. It throws a plain
                // System.Exception, which is the only reason the System namespace is imported.
                default: throw new Exception("Not recognized keyboard buttons layout type");
            }
        }
    }
}
