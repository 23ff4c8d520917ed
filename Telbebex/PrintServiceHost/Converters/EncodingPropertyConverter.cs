using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telbebex.PrintServiceHost.Converters
{
    public class EncodingPropertyConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            IDictionary<int, string> collection = Program.Setup.Encodings.ToDictionary(x => x.ID, x => x.Name);
            return new StandardValuesCollection(collection.Values.ToArray());
        }
    }
}
