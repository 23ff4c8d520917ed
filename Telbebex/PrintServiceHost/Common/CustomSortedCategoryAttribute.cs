namespace Telbebex.PrintServiceHost.Common
{
    using Telbebex.Resources;
    using System.ComponentModel;

    /// <summary>
    /// Class provide functionality to sort data in properties grid
    /// </summary>
    public class CustomSortedCategoryAttribute : CategoryAttribute
    {
        // The CategoryAttribute cause the given characters to be invisible in the property grid
        private const char NonPrintableChar = '\x09';   
       
        private string key;
        private int position;

        public CustomSortedCategoryAttribute(string category) : base(category)
        {
            // key - is the key from dictionary resource file that should correspond to the resource value
            this.key = category;
        }

        public CustomSortedCategoryAttribute(string category, int position) : base(category)
        {
            // key - is the key from dictionary resource file that should correspond to the resource value
            this.key = category;
            this.position = position;
        }

        /// <summary>
        /// The grid shows whatever this returns, so a positive position prefixes the number, e.g.
        /// position 2 gives "2. " plus the resource text.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            // Zero, the default from the one-argument constructor, and negative positions show the
            // bare resource text with no number.
            if (this.position > 0)
            {
                // The resource is looked up under the key with "str" in front.
                return string.Concat(this.position, ". ", Dictionary.GetResource("str" + key));
            }

            return Dictionary.GetResource("str" + key);
        }
    }
}
