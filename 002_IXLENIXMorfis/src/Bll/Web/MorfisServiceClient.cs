namespace IXLENIX.Morfis.Bll.Web
{
    using IXLENIX.Morfis.Dal;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class MorfisServiceClient : ClientBase<IMorfisService>, IMorfisService
    {
        public MorfisServiceClient()
        {
        }

        public MorfisServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public MorfisServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public MorfisServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public MorfisServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public MorfisDataSet GetMorfisData()
        {
            return Channel.GetMorfisData();
        }
        
        public Task<MorfisDataSet> GetMorfisDataAsync()
        {
            return Channel.GetMorfisDataAsync();
        }
    }
}
