using System;
using System.ComponentModel;
using Telbebex.Resources;

namespace Telbebex.PrintServiceHost.Helpers
{
    /// <summary>
    /// Represents the property localization based on the selected language <see cref="System.ComponentModel.DisplayNameAttribute"/>.
    /// </summary>
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        // Represents the property localization based on the selected language.
        #region Private fields...
        // The key to the localized resouce.
        private string key;

        /// <summary>
        /// Number of trailing spaces added to the display name.
        /// </summary>
        private int category;	// indicates the category 
        #endregion

        #region Constructors...
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedDisplayNameAttribute"/> class using the specified key.
        /// </summary>
        /// <param name="key">The key to the localized resouce.</param>
        /// <param name="category">The category.</param>
        public LocalizedDisplayNameAttribute(string key, int category = 0)
            : base(key)
        {
            this.key = key;
            this.category = category;
        }
        #endregion

        #region Public properties...
        /// <summary>
        /// Gets the display name for a property.
        /// </summary>
        /// <value>The display name else <see cref="String.Empty"/>.</value>
        public override string DisplayName
        {
            get
            {
                // The base class keeps the raw key; the name shown is always looked up again
                // through the resource dictionary.
                string value = Dictionary.GetResource(key);

                // filling the category
                if (category == 0)
                {
                    return value;
                }

                // Trailing spaces make names with the same text differ, so a category of 2 gives
                // the text plus two spaces.
                for (int i = 0; i < category; i++)
                {
                    value = value + " ";
                }

                return value;
            }
        }
        #endregion
    }
}
