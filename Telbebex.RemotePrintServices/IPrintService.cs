using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Telbebex.RemotePrintServices
{
    /// <summary>
    /// The REST contract that point-of-sale clients call.
    /// </summary>
    [ServiceContract]
    public interface IPrintService
    {
        /// <summary>
        /// inputMessage carries the whole Receipt XML in the query string. PostMessage takes the
        /// same document in the body instead.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetMessage?inputMessage={inputMessage}")]
        string GetMessage(string inputMessage);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMessage")]
        string PostMessage(Stream data);

        [OperationContract]
        [WebGet(UriTemplate = "Test")]
        string Test();

        [OperationContract]
        [WebGet(UriTemplate = "DisplayClearText")]
        string DisplayClearText();

        [OperationContract]
        [WebGet(UriTemplate = "DisplaySetText?text={text}")]
        string DisplaySetText(string text);

        /// <summary>
        /// The numbers are bound from query-string values, and only description goes through text
        /// decoding.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ScaleGetQuantity?price={price}&description={description}")]
        double ScaleGetQuantity(double price, string description);

        [OperationContract]
        [WebGet(UriTemplate = "ScaleItemPrograming?code={code}&name={name}&quantity={quantity}&price={price}&barcode={barcode}&description={description}")]
        string ScaleItemPrograming(string code, string name, double quantity, double price, string barcode, string description);

        /// <summary>
        /// Catch-all template: any path not matched by the other templates reaches Info, which
        /// serves the documentation pages.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "{*name}")]
        Stream Info(string name);
    }
}
