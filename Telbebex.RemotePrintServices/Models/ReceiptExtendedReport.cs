/*
 * A serializable holder for an integer Report and two doubles, From and To. XmlSerializer writes
 * each public property as a child element with the same name.
 */
using System;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices.Models
{
    /// <summary>
    /// AnonymousType keeps this class from appearing as a named type in any schema generated from
    /// it.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ReceiptExtendedReport
    {
        /// <summary>
        /// All three fields stay at zero until they are set.
        /// </summary>
        private int reportField;
        private double fromField;
        private double toField;

        public int Report
        {
            get
            {
                return this.reportField;
            }
            set
            {
                this.reportField = value;
            }
        }

        public double From
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }

        public double To
        {
            get
            {
                return this.toField;
            }
            set
            {
                this.toField = value;
            }
        }
    }
}
