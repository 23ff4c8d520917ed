using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Telbebex.PrintServiceHost.Extensions
{
    /// <summary>
    /// Adds the CORS headers to the endpoint's answers, so that pages of other origins may call it.
    /// </summary>
    public class EnableCorsEndpointBehavior : IEndpointBehavior, IDispatchMessageInspector
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public object AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
        {
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            if (reply == null)
            {
                return;
            }

            object value;
            HttpResponseMessageProperty property = reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out value)
                ? (HttpResponseMessageProperty)value
                : new HttpResponseMessageProperty();
            property.Headers["Access-Control-Allow-Origin"] = "*";
            property.Headers["Access-Control-Allow-Methods"] = "GET, POST, OPTIONS";
            property.Headers["Access-Control-Allow-Headers"] = "Content-Type";
            reply.Properties[HttpResponseMessageProperty.Name] = property;
        }
    }
}
