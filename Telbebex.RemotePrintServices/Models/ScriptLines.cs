/*
 * XML model holding four ordered groups of text lines: header, detail, total and footer. Each
 * property serializes as an element named after it, with one "Row" child per string.
 */
namespace Telbebex.RemotePrintServices.Models {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ScriptLines {
        
        /// <summary>
        /// None of the four backing fields has an initializer, so each list is null on a new
        /// instance until it is assigned or filled by deserialization.
        /// </summary>
        private List<string> headersField;
        
        private List<string> detailsField;
        
        private List<string> totalsField;
        
        private List<string> footersField;
        
        /// <summary>
        /// IsNullable=false means a null entry gets no xsi:nil marker. Callers should keep the
        /// lists free of null strings.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Row", IsNullable=false)]
        public List<string> Headers {
            get {
                return this.headersField;
            }
            set {
                this.headersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Row", IsNullable=false)]
        public List<string> Details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Row", IsNullable=false)]
        public List<string> Totals {
            get {
                return this.totalsField;
            }
            set {
                this.totalsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Row", IsNullable=false)]
        public List<string> Footers {
            get {
                return this.footersField;
            }
            set {
                this.footersField = value;
            }
        }
    }
}
