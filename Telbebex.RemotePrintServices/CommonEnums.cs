namespace Telbebex.RemotePrintServices
{
    /// <summary>
    /// The enumerations shared by the service, the device managers and the host. The numbers of
    /// TReports, TBaudRates and TEncoding are the codes that the device driver takes.
    /// </summary>
    public static class CommonEnums
    {
        public enum TCountry { Bulgaria = 0, Russia = 1 }

        public enum TLanguages { BulgarianLanguage = 0, EnglishLanguage = 1, RussianLanguage = 2 }

        public enum TReports { XReport = 0, ZReport = 1, EJReport = 2, PeriodReportShort = 3, PeriodReportLong = 4, NumberReportShort = 5, NumberReportLong = 6 }

        public enum ReceiptTypes { FiscalReceipt = 0, NonFiscalReceipt = 1, RefundReceipt = 2, XReport = 3, ZReport = 4, PayIn = 5, Payout = 6, ExtendedReport = 7 }

        public enum OperType { Sale, Refund, AdvancePayment }

        public enum TBaudRates { br1200 = 1200, br2400 = 2400, br4800 = 4800, br9600 = 9600, br19200 = 19200, br38400 = 38400, br57600 = 57600, br115200 = 115200 }

        public enum TUpperCase { Normal = 0, Upper = 1 }

        public enum TEncoding { Windows1251 = 0, CP866 = 1, UTF8 = 2 }

        public enum DeviceType { Printer, Display, Scale }
    }
}
