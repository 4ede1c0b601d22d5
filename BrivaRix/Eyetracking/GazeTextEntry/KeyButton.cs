/*
 * A keyboard button for one letter and an optional alternate letter whose labels default to the
 * letters: KeyButton('a', '@') gets Description "a" and AltDescription "@". Without an alternate
 * letter or alt label, AltDescription is empty, and a non-empty explicit label always wins.
 */
using System.Diagnostics.Contracts;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Simple button of keyboard with a single letter
    /// </summary>
    public class KeyButton : Button
    {
        public char Letter { get; protected set; }
        public char? AltLetter { get; protected set; }


        public KeyButton(char letter, char? altLetter = null, string description = null, string altDescription = null)
            : base(null, null)
        {
            this.Letter = letter;
            this.AltLetter = altLetter;
            if (!string.IsNullOrEmpty(description))
                this.description = description;
            else
                this.description = this.Letter.ToString();
            if (!string.IsNullOrEmpty(altDescription))
                this.altDescription = altDescription;
            else if(!this.AltLetter.HasValue)
                this.altDescription = "";
            else
                this.altDescription = this.AltLetter.Value.ToString();
        }
    }
}
