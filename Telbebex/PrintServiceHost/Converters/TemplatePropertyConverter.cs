/*
 * Offers the names of the configured templates as standard values, even when there are none.
 * Building the intermediate dictionary keyed by ID throws if two templates share an ID.
 */
using System.ComponentModel;
using System.Linq;
using Telbebex.PrintServiceHost.Common;

namespace Telbebex.PrintServiceHost.Converters
{
    public class TemplatePropertyConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        { 
            return new StandardValuesCollection(Program.Setup.Templates.ToDictionary(x => x.ID, x => x.Name).Values);
        }
    }
}
