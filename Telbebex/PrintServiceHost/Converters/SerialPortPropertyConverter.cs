/*
 * Offers the serial port names reported by the system as a drop-down list in a property grid. The
 * names are queried both in GetStandardValuesSupported and again when the list is built, so the
 * list is offered only while at least one port exists.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;

namespace Telbebex.PrintServiceHost.Converters
{
    public class SerialPortPropertyConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return SerialPort.GetPortNames().Count() > 0;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // gettings the installed serial ports
            return new StandardValuesCollection(SerialPort.GetPortNames());
        }
    }
}
