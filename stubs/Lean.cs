// Stand-in for the Lean Touch and Lean Localization plug-ins: the finger-down event, raised by the
// host's input, and translations read from the phrases file that ships with the game (Phrases.txt,
// `name = text` lines).
using System;
using System.Collections.Generic;
using System.IO;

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
        public static void SimulateFingerDown(bool startedOverGui) =>
            OnFingerDown?.Invoke(new LeanFinger { StartedOverGui = startedOverGui });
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
        private static Dictionary<string, LeanTranslation> _phrases;

        /// <summary>The phrase of that name, or null when the phrases file has none.</summary>
        public static LeanTranslation GetTranslation(string translationName)
        {
            if (_phrases == null)
            {
                _phrases = new Dictionary<string, LeanTranslation>();
                foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Phrases.txt")))
                {
                    var i = line.IndexOf('=');
                    if (i > 0 && !line.TrimStart().StartsWith("#"))
                    {
                        _phrases[line.Substring(0, i).Trim()] = new LeanTranslation { Text = line.Substring(i + 1).Trim() };
                    }
                }
            }
            return _phrases.TryGetValue(translationName, out var translation) ? translation : null;
        }
    }
}
