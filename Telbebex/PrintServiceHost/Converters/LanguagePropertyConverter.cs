/*
 * Supplies the names in Program.Setup.Languages as the fixed drop-down choices of any property
 * editor that reads TypeConverter standard values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Telbebex.PrintServiceHost.Converters
{
    [SuppressMessage("ReSharper", "UnusedType.Global")]
    public class LanguagePropertyConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Only the language names are offered and the IDs are dropped; a duplicate ID makes
            // ToDictionary throw ArgumentException.
            IDictionary<int, string> collection = Program.Setup.Languages.ToDictionary(x => x.ID, x => x.Name);
            return new StandardValuesCollection(collection.Values.ToArray());
        }
    }
}
