/*
 * Declares one service operation: a JSON POST to /ClaimHistory that reads a ClaimHistoryRequest
 * body and answers with a ClaimHistoryRes.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using DorriRix;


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
