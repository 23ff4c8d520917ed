/*
 * Offers the names of the installed printers as a drop-down list in a property grid. The list is
 * offered only when at least one printer is installed, and it is read afresh on every call.
 * GetStandardValuesExclusive keeps the TypeConverter default of false, so other names can still be
 * typed.
 */
using System.ComponentModel;
using System.Drawing.Printing;
using Telbebex.PrintServiceHost.Helpers;

namespace Telbebex.PrintServiceHost.Converters
{
    public class PrinterPropertyConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return PrinterSettings.InstalledPrinters.Count > 0;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // gettings the installed printer
            return new StandardValuesCollection(PrinterSettings.InstalledPrinters);
        }
    }
}
