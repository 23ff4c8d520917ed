// Stand-in for the outside COM device driver "DeviceManager.FPMain". Not the real driver and no
// device is driven: each device does its part against the file named by its File/Serial setting.
// A printer appends each document it prints there and keeps its journal (receipts, pay in, pay out,
// Z reports) in FILE.journal; a display writes its text there; a scale reads its weight from the
// first line and appends programmed items after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;

namespace PrintersDriversLib
{
    /// <summary>
    /// The settings that SaveSettings keeps for one named device.
    /// </summary>
    public class DeviceSettings
    {
        public string Name;
        public int DeviceID;
        public string Port = string.Empty;
        public int BaudRate;
        public string IP = string.Empty;
        public int IPPort;
        public string Operator = string.Empty;
        public string Password = string.Empty;
        public string Serial = string.Empty;
        public int Encoding;
        public bool UpperCase;
        public List<string> Headers = new List<string>();
        public List<string> Details = new List<string>();
        public List<string> Totals = new List<string>();
        public List<string> Footers = new List<string>();
    }

    [ProgId("DeviceManager.FPMain")]
    public class FPMain : LateBound
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private static readonly string[] PaymentNames = { "CASH", "CARD", "ACCOUNT", "VOUCHER", "ADVANCE" };

        private DeviceSettings settings = new DeviceSettings();
        private StringBuilder document;
        private StringBuilder payments;
        private double documentSum;

        public FPMain()
        {
            Device = Device.None;
            ScriptInfo = new ScriptInfo();
        }

        #region Devices and settings

        public Device Device { get; set; }
        public int Country { get; set; }
        public bool IsAvailable { get { return Device.ID > 0; } }
        public string DeviceName { get { return Device.Name; } }
        public string ActiveProperties { get { return Device.ActiveProperties; } }
        public int DevicesCount { get { return Device.Models.Length; } }
        public Device[] AvailableDevices { get { return Device.Models; } }

        public Device FindDeviceByID(int id)
        {
            return Device.Models.FirstOrDefault(d => d.ID == id) ?? Device.None;
        }

        public string Port { get { return settings.Port; } set { settings.Port = value; } }
        public int BaudRate { get { return settings.BaudRate; } set { settings.BaudRate = value; } }
        public string IP { get { return settings.IP; } set { settings.IP = value; } }
        public int IPPort { get { return settings.IPPort; } set { settings.IPPort = value; } }
        public string Operator { get { return settings.Operator; } set { settings.Operator = value; } }
        public string Password { get { return settings.Password; } set { settings.Password = value; } }
        public string Serial { get { return settings.Serial; } set { settings.Serial = value; } }
        public int Encoding { get { return settings.Encoding; } set { settings.Encoding = value; } }
        public bool UpperCase { get { return settings.UpperCase; } set { settings.UpperCase = value; } }

        private static string ConfigPath(string configFile)
        {
            return string.IsNullOrEmpty(configFile)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DeviceManager", "Devices.xml")
                : configFile;
        }

        private static List<DeviceSettings> ReadAll(string path)
        {
            if (!File.Exists(path))
            {
                return new List<DeviceSettings>();
            }
            using (StreamReader reader = new StreamReader(path))
            {
                return (List<DeviceSettings>)new XmlSerializer(typeof(List<DeviceSettings>)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Sets up the named device from its saved settings; with none saved it has no device.
        /// </summary>
        public void LoadSettings(string name, string configFile)
        {
            settings = ReadAll(ConfigPath(configFile)).FirstOrDefault(s => s.Name == name) ?? new DeviceSettings { Name = name };
            Device = FindDeviceByID(settings.DeviceID);
        }

        public void SaveSettings(string name, string configFile)
        {
            string path = ConfigPath(configFile);
            List<DeviceSettings> all = ReadAll(path);
            all.RemoveAll(s => s.Name == name);
            settings.Name = name;
            settings.DeviceID = Device.ID;
            all.Add(settings);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(List<DeviceSettings>)).Serialize(writer, all);
            }
        }

        #endregion

        #region Template lines

        private static void Resize(List<string> lines, int count)
        {
            while (lines.Count < count) lines.Add(string.Empty);
            if (lines.Count > count) lines.RemoveRange(count, lines.Count - count);
        }

        public int Headers { get { return settings.Headers.Count; } set { Resize(settings.Headers, value); } }
        public int Details { get { return settings.Details.Count; } set { Resize(settings.Details, value); } }
        public int Totals { get { return settings.Totals.Count; } set { Resize(settings.Totals, value); } }
        public int Footers { get { return settings.Footers.Count; } set { Resize(settings.Footers, value); } }
        public string GetHeaderLine(int index) { return settings.Headers[index]; }
        public string GetDetailLine(int index) { return settings.Details[index]; }
        public string GetTotalLine(int index) { return settings.Totals[index]; }
        public string GetFooterLine(int index) { return settings.Footers[index]; }
        public void SetHeaderLine(int index, string line) { settings.Headers[index] = line; }
        public void SetDetailLine(int index, string line) { settings.Details[index] = line; }
        public void SetTotalLine(int index, string line) { settings.Totals[index] = line; }
        public void SetFooterLine(int index, string line) { settings.Footers[index] = line; }

        public ScriptInfo ScriptInfo { get; private set; }

        private void AppendTemplate(List<string> lines)
        {
            foreach (string line in lines.Where(l => l.Length > 0))
            {
                document.AppendLine(ScriptInfo.Fill(line));
            }
        }

        #endregion

        #region Files

        private string DeviceFile(int deviceType)
        {
            if (Device.DeviceType != deviceType && !(deviceType == 1 && Device.DeviceType == 2))
            {
                throw new InvalidOperationException("The device does not support this operation.");
            }
            if (string.IsNullOrEmpty(settings.Serial))
            {
                throw new InvalidOperationException("The device has no file set.");
            }
            return settings.Serial;
        }

        private Encoding TextEncoding
        {
            get { return settings.Encoding == 1 ? System.Text.Encoding.GetEncoding(866) : settings.Encoding == 2 ? new UTF8Encoding(false) : System.Text.Encoding.GetEncoding(1251); }
        }

        private void Output(string text, bool append)
        {
            string file = DeviceFile(Device.DeviceType);
            text = settings.UpperCase ? text.ToUpper() : text;
            if (append)
                File.AppendAllText(file, text, TextEncoding);
            else
                File.WriteAllText(file, text, TextEncoding);
        }

        private bool IsFiscal { get { return Device.DeviceType == 1; } }

        private string JournalPath { get { return DeviceFile(1) + ".journal"; } }

        /// <summary>
        /// The journal's lines: kind (R receipt, I pay in, O pay out, Z report), number, OLE date, sum.
        /// </summary>
        private List<string[]> Journal
        {
            get { return File.Exists(JournalPath) ? File.ReadAllLines(JournalPath).Select(l => l.Split(';')).ToList() : new List<string[]>(); }
        }

        private void AddToJournal(string kind, int number, double sum)
        {
            File.AppendAllText(JournalPath, string.Format(Invariant, "{0};{1};{2};{3}\n", kind, number, DateTime.Now.ToOADate(), sum));
        }

        private static DateTime Date(string[] entry)
        {
            return DateTime.FromOADate(double.Parse(entry[2], Invariant));
        }

        private static double Sum(IEnumerable<string[]> entries)
        {
            return Math.Round(entries.Sum(e => double.Parse(e[3], Invariant)), 2);
        }

        #endregion

        #region Printer

        public string ECRID { get { return IsFiscal ? string.Format("ECR{0:D6}", Device.ID) : string.Empty; } }

        /// <summary>
        /// The number of the last fiscal receipt; 0 before the first and on a non-fiscal printer.
        /// </summary>
        public int ReceiptID
        {
            get { return IsFiscal ? Journal.Where(e => e[0] == "R").Select(e => int.Parse(e[1])).LastOrDefault() : 0; }
        }

        public DateTime ReceiptDate
        {
            get
            {
                string[] last = IsFiscal ? Journal.LastOrDefault(e => e[0] == "R") : null;
                return last == null ? DateTime.MinValue : Date(last);
            }
        }

        public void ReceiptNew()
        {
            DeviceFile(1);
            document = new StringBuilder();
            payments = new StringBuilder();
            documentSum = 0;
            AppendTemplate(settings.Headers);
        }

        public void ReceiptAddText(string text)
        {
            document.AppendLine(text);
        }

        public void ReceiptAddItem(string code, string name, double price, double quantity, object taxGroup, double taxPercent, string description, double discount)
        {
            double amount = Math.Round(price * quantity * (100 - discount) / 100, 2);
            documentSum += amount;
            document.AppendLine(string.Format(Invariant, "{0} {1} {2:0.000} x {3:0.00} = {4:0.00} {5}", code, name, quantity, price, amount, taxGroup).Trim());
            if (!string.IsNullOrEmpty(description))
            {
                document.AppendLine("  " + description);
            }
        }

        public void ReceiptAddPayment(double amount, int payment, bool last)
        {
            if (amount != 0)
            {
                payments.AppendLine(string.Format(Invariant, "{0} {1:0.00}", PaymentNames[payment], amount));
            }
        }

        /// <summary>
        /// Prints the open receipt and returns its sum; a refund enters the journal as a negative sum.
        /// </summary>
        public double ReceiptPrint(bool invoice, bool refund, bool copy, int copies, bool bookingControl)
        {
            AppendTemplate(settings.Details);
            AppendTemplate(settings.Totals);
            document.AppendLine(string.Format(Invariant, "{0} {1:0.00}", refund ? "REFUND TOTAL" : "TOTAL", documentSum));
            document.Append(payments);
            AppendTemplate(settings.Footers);
            if (IsFiscal)
            {
                int number = ReceiptID + 1;
                AddToJournal("R", number, refund ? -documentSum : documentSum);
                document.AppendLine(string.Format("RECEIPT {0:D6} {1} {2:yyyy-MM-dd HH:mm}", number, ECRID, DateTime.Now));
            }
            Output(document + "----------------------------------------\n", true);
            document = null;
            return documentSum;
        }

        /// <summary>
        /// Prints a report and returns the sum of the receipts it covers: X and Z since the last Z
        /// (Z then closes them), EJ lists them; the period and number reports take receipts between
        /// from and to (empty for no bound), the long ones list each receipt.
        /// </summary>
        public double Report(object reportType, string from, string to)
        {
            int report = Convert.ToInt32(reportType);
            if (!IsFiscal)
            {
                throw new InvalidOperationException("The device has no fiscal memory.");
            }
            List<string[]> journal = Journal;
            List<string[]> sinceZ = journal.Skip(journal.FindLastIndex(e => e[0] == "Z") + 1).ToList();
            int zNumber = journal.Count(e => e[0] == "Z") + 1;
            List<string[]> receipts;
            string title;
            switch (report)
            {
                case 0:
                case 1:
                case 2:
                    receipts = sinceZ.Where(e => e[0] == "R").ToList();
                    title = report == 0 ? "X REPORT" : report == 1 ? string.Format("Z REPORT {0}", zNumber) : "ELECTRONIC JOURNAL";
                    break;
                case 3:
                case 4:
                    DateTime start = string.IsNullOrWhiteSpace(from) ? DateTime.MinValue : DateTime.Parse(from);
                    DateTime end = string.IsNullOrWhiteSpace(to) ? DateTime.MaxValue : DateTime.Parse(to);
                    receipts = journal.Where(e => e[0] == "R" && Date(e) >= start && Date(e) <= end).ToList();
                    title = string.Format("REPORT BY DATE {0} - {1}", from, to);
                    break;
                case 5:
                case 6:
                    int first = string.IsNullOrWhiteSpace(from) ? int.MinValue : int.Parse(from);
                    int lastNumber = string.IsNullOrWhiteSpace(to) ? int.MaxValue : int.Parse(to);
                    receipts = journal.Where(e => e[0] == "R" && int.Parse(e[1]) >= first && int.Parse(e[1]) <= lastNumber).ToList();
                    title = string.Format("REPORT BY NUMBER {0} - {1}", from, to);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("reportType");
            }

            double total = Sum(receipts);
            StringBuilder text = new StringBuilder(title + "\n");
            if (report == 2 || report == 4 || report == 6)
            {
                foreach (string[] e in receipts)
                {
                    text.AppendFormat(Invariant, "RECEIPT {0} {1:yyyy-MM-dd HH:mm} {2}\n", e[1], Date(e), e[3]);
                }
            }
            if (report <= 1)
            {
                text.AppendFormat(Invariant, "PAY IN {0:0.00}\nPAY OUT {1:0.00}\n", Sum(sinceZ.Where(e => e[0] == "I")), Sum(sinceZ.Where(e => e[0] == "O")));
            }
            text.AppendFormat(Invariant, "RECEIPTS {0}\nTOTAL {1:0.00}\n", receipts.Count, total);
            if (report == 1)
            {
                AddToJournal("Z", zNumber, total);
            }
            Output(text + "----------------------------------------\n", true);
            return total;
        }

        public void PayIn(double sum)
        {
            CashOperation("I", "PAY IN", sum);
        }

        public void PayOut(double sum)
        {
            CashOperation("O", "PAY OUT", sum);
        }

        private void CashOperation(string kind, string title, double sum)
        {
            AddToJournal(kind, 0, sum);
            Output(string.Format(Invariant, "{0} {1:0.00}\n----------------------------------------\n", title, sum), true);
        }

        #endregion

        #region Display

        public int DisplaySymbols { get { return Device.DisplaySymbols; } }

        public void DisplaySetText(string text)
        {
            DeviceFile(3);
            Output(text, false);
        }

        public void DisplayClearText()
        {
            DeviceFile(3);
            Output(string.Empty, false);
        }

        #endregion

        #region Scale

        /// <summary>
        /// The weight on the scale: the number on the first line of its file.
        /// </summary>
        public double ScaleGetQuantity(double price, string description)
        {
            return double.Parse(File.ReadLines(DeviceFile(4)).First().Trim(), Invariant);
        }

        public void ScaleItemPrograming(string code, string name, double quantity, double price, string barcode, string description)
        {
            string file = DeviceFile(4);
            if (!File.Exists(file))
            {
                File.WriteAllText(file, "0.000\n");
            }
            File.AppendAllText(file, string.Format(Invariant, "PLU;{0};{1};{2};{3};{4};{5}\n", code, name, quantity, price, barcode, description));
        }

        #endregion
    }
}
