// Stand-in for the outside COM device driver "DeviceManager": its device types, models and
// receipt templates. Not the real driver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrintersDriversLib
{
    [ProgId("DeviceManager.eDeviceTypes")]
    public class eDeviceTypes
    {
        public int FiscalPrinter { get { return 1; } }
        public int NonFiscalPrinter { get { return 2; } }
        public int Display { get { return 3; } }
        public int ElectronicScale { get { return 4; } }
    }

    /// <summary>
    /// A device model. ActiveProperties names, as tags, the settings that its connection uses.
    /// </summary>
    public class Device : LateBound
    {
        public int ID { get; set; }
        public int DeviceType { get; set; }
        public string Name { get; set; }
        public string ActiveProperties { get; set; }
        public int DisplaySymbols { get; set; }

        /// <summary>
        /// ID 0 is "no device".
        /// </summary>
        public static readonly Device None = new Device { ID = 0, Name = string.Empty, ActiveProperties = string.Empty };

        public static readonly Device[] Models =
        {
            new Device { ID = 1, DeviceType = 1, Name = "Fiscal printer (serial)", ActiveProperties = "<Port><BaudRate><Operator><Password><File><Encoding><UpperCase><Templates>" },
            new Device { ID = 2, DeviceType = 1, Name = "Fiscal printer (LAN)", ActiveProperties = "<IP><IPPort><Operator><Password><File><Encoding><UpperCase><Templates>" },
            new Device { ID = 3, DeviceType = 2, Name = "Receipt printer", ActiveProperties = "<Printer><File><Encoding><UpperCase><Templates>" },
            new Device { ID = 4, DeviceType = 3, Name = "Customer display 2x20", ActiveProperties = "<Port><BaudRate><File><Encoding><UpperCase>", DisplaySymbols = 20 },
            new Device { ID = 5, DeviceType = 4, Name = "Scale (serial)", ActiveProperties = "<Port><BaudRate><File>" },
        };
    }

    /// <summary>
    /// The receipt templates, read from Templates.txt beside this library.
    /// </summary>
    [ProgId("DeviceManager.FPTempales")]
    public class FPTempales
    {
        private readonly List<KeyValuePair<string, List<string>>> templates = new List<KeyValuePair<string, List<string>>>();

        public FPTempales()
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(FPTempales).Assembly.Location), "Templates.txt");
            foreach (string line in File.ReadAllLines(path).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                if (line.StartsWith("["))
                {
                    templates.Add(new KeyValuePair<string, List<string>>(line.Trim('[', ']'), new List<string>()));
                }
                else
                {
                    templates.Last().Value.Add(line);
                }
            }
        }

        public int Count { get { return templates.Count; } }

        public string Name(int template) { return templates[template].Key; }

        private string[] Lines(int template, string kind)
        {
            return templates[template].Value.Where(l => l.StartsWith(kind + ":")).Select(l => l.Substring(2)).ToArray();
        }

        public int HeadersCount(int template) { return Lines(template, "H").Length; }
        public int DetailsCount(int template) { return Lines(template, "D").Length; }
        public int TotalsCount(int template) { return Lines(template, "T").Length; }
        public int FootersCount(int template) { return Lines(template, "F").Length; }
        public string HeaderLine(int template, int index) { return Lines(template, "H")[index]; }
        public string DetailLine(int template, int index) { return Lines(template, "D")[index]; }
        public string TotalLine(int template, int index) { return Lines(template, "T")[index]; }
        public string FooterLine(int template, int index) { return Lines(template, "F")[index]; }
    }
}
