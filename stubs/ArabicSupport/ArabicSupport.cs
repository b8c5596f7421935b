// Stand-in for ArabicSupport (right-to-left text shaping): the game only imports the namespace; text is left as it is.
namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string text)
        {
            return text;
        }
    }
}
