/*
 * Holds one operator's code, name and group as plain strings, which XmlSerializer reads and writes
 * through the public properties; each value starts as null, and a null value is left out of the
 * serialized XML.
 */
namespace Telbebex.RemotePrintServices.Models
{
    /// <summary>
    /// AnonymousType maps this class to an inline element type rather than a named schema type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ReceiptOperator
    {

        private string codeField;

        private string nameField;

        private string groupField;

        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string Group
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }
    }


}
