/*
 * Holds a FileHandler together with a content string; both are set in the constructor and can't be
 * changed from outside.
 */
using Selrolor.Belvinia.Entities;

namespace Selrolor.WelnoNex
{
    public class BelviniaTextResource
    {
        public BelviniaTextResource(FileHandler handler, string content)
        {
            FileHandler = handler;
            Content = content;
        }

        public string Content
        {
            get; private set;
        }

        public FileHandler FileHandler
        {
            get; private set;
        }
    }
}
