using System.Resources;

namespace QuickFileLocker
{
    public static class Strings
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("QuickFileLocker.Strings", typeof(Strings).Assembly);

        public static string GetString(string name)
        {
            return resourceManager.GetString(name);
        }
    }

    public static class Localization
    {
        /// <summary>
        /// The text in the chosen language. English is the only language shipped.
        /// </summary>
        public static string Translate(string text)
        {
            return text;
        }
    }
}
