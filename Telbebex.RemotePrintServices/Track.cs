/*
 * A data contract with a title and a singer, both strings that are null by default.
 */
using System.Runtime.Serialization;

namespace Telbebex.RemotePrintServices
{
    [DataContract]
    public class Track
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Singer { get; set; }
    }
}
