using System.ComponentModel;
using Telbebex.Resources;

namespace Telbebex.PrintServiceHost.Helpers
{
    /// <summary>
    /// Represents the category localization based on the selected language <see cref="System.ComponentModel.CategoryAttribute"/>.
    /// </summary>
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        #region Private fields...
        // The key to the localized resouce.
        private string key;
        #endregion

        #region Constructors...
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedCategoryAttribute"/> class using the specified key.
        /// </summary>
        /// <param name="key">The key to the localized resouce.</param>
        public LocalizedCategoryAttribute(string key)
            : base(key)
        {
            // The key is kept here, but the lookup below uses the value it is given.
            this.key = key;
        }
        #endregion

        #region Protected methods...
        /// <summary>
        /// Looks up the localized string for a value.
        /// </summary>
        /// <param name="value">The identifier for the localized resouce.</param>
        /// <returns>The localized string for value, if found; otherwise, the empty string.</returns>
        protected override string GetLocalizedString(string value)
        {
            // Resource keys carry a "str" prefix, so the category "Printer" is looked up as
            // "strPrinter".
            return Dictionary.GetResource("str" + value);
        } 
        #endregion
    }
}
