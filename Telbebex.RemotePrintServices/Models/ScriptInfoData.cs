/*
 * Carries a set of string values, all null until assigned, which XmlSerializer maps to child
 * elements named after the thirteen public properties, such as Caption, VAT, SDC and Common. Each
 * property is a plain get/set over its own private backing field, with no validation or
 * conversion, so any text, empty strings included, passes through unchanged. Because element names
 * come from the property names, renaming a property changes which XML element it reads and writes.
 */
namespace Telbebex.RemotePrintServices.Models
{
    /// <summary>
    /// Serializable marks the type for runtime serialization of its fields; AnonymousType keeps the
    /// XML type inline rather than a named schema type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ScriptInfoData
    {

        private string captionField;

        private string partnerField;
        
        private string objectField;

        private string tableField;

        private string operatorField;

        private string userField;

        private string ownerField;

        private string itemField;

        private string totalField;

        private string vATField;

        private string discountField;

        private string invoiceField;

        private string sDCField;

        private string uTMField;

        private string commonField;

        public string Caption
        {
            get
            {
                return this.captionField;
            }
            set
            {
                this.captionField = value;
            }
        }

        public string Partner
        {
            get
            {
                return this.partnerField;
            }
            set
            {
                this.partnerField = value;
            }
        }

        /// <summary>
        /// Object here is only a property name and does not clash with System.Object; in the XML it
        /// becomes an element called Object.
        /// </summary>
        public string Object
        {
            get
            {
                return this.objectField;
            }
            set
            {
                this.objectField = value;
            }
        }

        public string Operator
        {
            get
            {
                return this.operatorField;
            }
            set
            {
                this.operatorField = value;
            }
        }

        public string Owner
        {
            get
            {
                return this.ownerField;
            }
            set
            {
                this.ownerField = value;
            }
        }

        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        public string Total
        {
            get
            {
                return this.totalField;
            }
            set
            {
                this.totalField = value;
            }
        }

        /// <summary>
        /// Element names keep the capitals of the property, so the XML tag must read VAT, not Vat,
        /// for the value to be loaded.
        /// </summary>
        public string VAT
        {
            get
            {
                return this.vATField;
            }
            set
            {
                this.vATField = value;
            }
        }

        public string Discount
        {
            get
            {
                return this.discountField;
            }
            set
            {
                this.discountField = value;
            }
        }

        public string Invoice
        {
            get
            {
                return this.invoiceField;
            }
            set
            {
                this.invoiceField = value;
            }
        }

        public string SDC
        {
            get
            {
                return this.sDCField;
            }
            set
            {
                this.sDCField = value;
            }
        }

        public string UTM
        {
            get
            {
                return this.uTMField;
            }
            set
            {
                this.uTMField = value;
            }
        }

        /// <summary>
        /// A null Common, like any other unset property here, is left out of the output XML instead
        /// of being written as an empty element.
        /// </summary>
        public string Common
        {
            get
            {
                return this.commonField;
            }
            set
            {
                this.commonField = value;
            }
        }
    }


}
