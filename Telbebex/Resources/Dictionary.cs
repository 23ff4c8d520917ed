using System.Globalization;
using System.Resources;

namespace Telbebex.Resources
{
    /// <summary>
    /// The program's texts, in the language that Setup.Load sets as the UI culture: Bulgarian by
    /// default (Dictionary.resx), English (Dictionary.en.resx); other languages fall back to Bulgarian.
    /// </summary>
    public static class Dictionary
    {
        private static readonly ResourceManager resourceManager = new ResourceManager(typeof(Dictionary));

        /// <summary>
        /// A key with no text gives the empty string.
        /// </summary>
        public static string GetResource(string key)
        {
            return resourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? string.Empty;
        }
    }
}
