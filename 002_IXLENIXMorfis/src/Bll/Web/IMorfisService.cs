/*
 * Declares the WCF client contract for one remote operation that returns a MorfisDataSet, in both
 * blocking and Task-based forms.
 */
namespace IXLENIX.Morfis.Bll.Web
{
  using IXLENIX.Morfis.Dal;
  using System;
  using System.CodeDom.Compiler;
  using System.ServiceModel;
  using System.Threading.Tasks;

  [ServiceContract(ConfigurationName="Web.IMorfisService"), GeneratedCode("System.ServiceModel", "4.0.0.0")]
  public interface IMorfisService
  {
    [OperationContract(Action="http://tempuri.org/IMorfisService/GetMorfisData", ReplyAction="http://tempuri.org/IMorfisService/GetMorfisDataResponse")]
    MorfisDataSet GetMorfisData();

    /// <summary>
    /// This method shares the synchronous method's Action, so WCF treats it as an asynchronous call
    /// of the same operation.
    /// </summary>
    [OperationContract(Action="http://tempuri.org/IMorfisService/GetMorfisData", ReplyAction="http://tempuri.org/IMorfisService/GetMorfisDataResponse")]
    Task<MorfisDataSet> GetMorfisDataAsync();
  }
}
