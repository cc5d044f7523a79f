using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using static ABHICL_HealthCoreXML.ClaimHistoryRes;
using static ABHICL_HealthCoreXML.ClaimHistoryReqObsoolete;
using static System.ABHICL_HealthCoreXML.Request;


namespace ABHICL_HealthCoreXML
{
    [ServiceContract]
    public interface IService1
    {
       
        [OperationContract]
        [WebInvoke(UriTemplate = "/ClaimHistory", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, Method = "POST")]
        ClaimHistoryRes ClaimHistoryReq(ClaimHistoryRequest Req1);
    }
}
