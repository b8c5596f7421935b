/*
 * Holds a language's ISO code and language key, which only the constructor sets.
 */
namespace Selrolor.WelnoNex
{
    public class LanguageData
    {
        public string ISO { get; private set; }
        public string LanguageKey { get; private set; }
        
        public LanguageData(string _ISO, string _LanguageKey)
        {
            ISO = _ISO;
            LanguageKey = _LanguageKey;
        }

    }
}
