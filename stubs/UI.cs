// Stand-in for the game's script API: what the script shows on screen.
using System.Collections.Generic;

namespace RDR2.UI
{
    public class Screen
    {
        /// <summary>Every subtitle shown, in order; the host side hands each new one on.</summary>
        internal static readonly List<string> Shown = new List<string>();

        protected Screen()
        {
        }

        /// <summary>Shows the text; showing the subtitle that is already up again adds nothing.</summary>
        public static void DisplaySubtitle(string text)
        {
            if (Shown.Count == 0 || Shown[Shown.Count - 1] != text)
            {
                Shown.Add(text);
            }
        }
    }

    public enum Font
    {
    }
}
