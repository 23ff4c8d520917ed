/*
 * Exposes fiscal printer driver readings, filling in the receipt number and date when the driver
 * reports none.
 */
#region Using Directives

using Telbebex.RemotePrintServices.Models;
using System;
using PrintersDriversLib;

#endregion Using Directives

namespace Telbebex.RemotePrintServices.DeviceManager
{
    public partial class PrintersDeviceManager : DriverDeviceManager
    {
        private Receipt receipt;

        #region Constructors

        /// <summary>
        /// Both constructors pass the same fixed device name to the base manager; only the second
        /// also supplies configuration and dictionary files.
        /// </summary>
        public PrintersDeviceManager(CommonEnums.TCountry country) : base("Fiscal_Printer_00", country) { }

        public PrintersDeviceManager(CommonEnums.TCountry country, string configFile, string dictionaryFile)
            : base("Fiscal_Printer_00", country, configFile, dictionaryFile) { }

        #endregion Constructors

        #region Public Properties

        public string ECRID
        {
            get { return driver.ECRID; }
        }

        public int ReceiptID
        {
            get
            {
                int result = driver.ReceiptID;
                // A driver value of 0 is treated as missing; with no receipt held, 0 is returned
                // as is.
                if (result == 0 && receipt != null)
                    result = receipt.Acct;
                return result;
            }
        }

        public DateTime ReceiptDate
        {
            get
            {
                DateTime result = driver.ReceiptDate;
                // Dates before 1 January 2010, such as DateTime.MinValue, are replaced by the
                // current local time.
                if (result < new DateTime(2010, 1, 1))
                    result = DateTime.Now;
                return result;
            }
        }
        #endregion Public Properties
    }
}
