/*
 * Supplies the country names from Program.Setup as drop-down choices for a property grid field.
 */
namespace Telbebex.PrintServiceHost.Converters
{
    using System.ComponentModel;
    using System.Linq;

    public class CountryPropertyConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Keying by ID makes a repeated ID throw ArgumentException; only the names are
            // offered.
            return new StandardValuesCollection(
            Program.Setup.Countries.ToDictionary(x => x.ID, x => x.Name).Values);
        }
    }
}
