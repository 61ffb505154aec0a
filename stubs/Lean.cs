// Stand-in for the Lean Touch and Lean Localization plug-ins: the finger-down event, raised by the
// host's input, and translations read from the phrases file that ships with the game (Phrases.txt,
// `name = text` lines).
using System;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public bool StartedOverGui;
    }

    public static class LeanTouch
    {
        public static event Action<LeanFinger> OnFingerDown;

        /// <summary>The host's input: a finger touches the screen (not Lean Touch API).</summary>
        public static void SimulateFingerDown(bool startedOverGui) => throw new NotImplementedException();
    }
}

namespace Lean.Localization
{
    public class LeanTranslation
    {
        public string Text;
    }

    public static class LeanLocalization
    {
        /// <summary>The phrase of that name, or null when the phrases file has none.</summary>
        public static LeanTranslation GetTranslation(string translationName) => throw new NotImplementedException();
    }
}
