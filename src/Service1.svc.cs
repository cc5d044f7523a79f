/*
 * Answers a claim-history request by choosing one of three lookup routes. A claim number goes
 * straight to getClaim. A policy number goes through searchClaim. Otherwise a member, client or
 * family code goes through searchPartyClaimList. Each claim number found is then fetched with
 * getClaim and passed to the mapper, which fills cHR1. Every outbound call is logged twice:
 * sp_TPA_InsertServiceLog stores the request and returns a row id, and SP_UpdateLogs later writes
 * the response to that id. The one Hashtable htab carries the parameters and is cleared before
 * each procedure call, and any exception ends in a fallback response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.Configuration.Install;
using System.ServiceModel.Syndication;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using DorriRix;
using System.Security.Cryptography.X509Certificates;



namespace ABHICL_HealthCoreXML
{
    public class Service1 : IService1
    {

        /// <summary>
        /// Collaborators and the parameter table are created per call, so nothing is kept between
        /// requests. Every path returns cHR1.
        /// </summary>
        public ClaimHistoryRes ClaimHistoryReq(ClaimHistoryRequest Req1)
        {

            string APIResponse = string.Empty;
            string Reqmessage = string.Empty;
            string searchResponse = string.Empty;
            string postData = string.Empty;
            string intimationnumber = string.Empty;
            string partyCode = string.Empty;
            // Number of claims handed to the mapper. It stays 0 when a search returns no entity
            // list, and that steers the code to the "No Record Found" branches.
            int claimCount = 0;
            ClaimHistoryRes cHR1 = new ClaimHistoryRes();
            Hashtable htab = new Hashtable();
            DAL dal1 = new DAL();
            SearchClaimListAPIRequest searchclaimlist = new SearchClaimListAPIRequest();
            getClaimAPIRequest getclaim = new getClaimAPIRequest();
            SearchClaimAPIRequest searchclaim = new SearchClaimAPIRequest();
            getclaimToClaimHistoryMap mapobj = new getclaimToClaimHistoryMap();
            List<string> myList = new List<string>();
            
            try
            {

                // The getClaim URL ends in "claimNumber=", so each claim number is appended as is,
                // without encoding. If the base URL setting is absent, concatenating null leaves
                // just the path.
                string getClaimAPI = System.Configuration.ConfigurationManager.AppSettings["ClaimsCoreBaseUrl"] + "/api/ClaimServices/HealthClaim/13.0/getClaim?claimNumber=";
                string searchclaimlistAPI = System.Configuration.ConfigurationManager.AppSettings["ClaimsCoreBaseUrl"] + "/api/ContactCentreServices/HealthContactCentre/13.0/searchPartyClaimList";
                string searchClaimAPI = System.Configuration.ConfigurationManager.AppSettings["ClaimsCoreBaseUrl"] + "/api/ClaimServices/HealthClaim/13.0/searchClaim";



                // The request is serialized once for the log row, and obj1 is deserialized back
                // from that same text, so everything after this reads obj1 rather than Req1.
                Reqmessage = new JavaScriptSerializer().Serialize(Req1);
                htab.Clear();
                 htab.Add("@RequestUri", "https://esb.example/Claim_History/Service1.svc/ClaimHistory");
                htab.Add("@RequestMessage", Reqmessage);
                
                // Row id of the incoming-request log. The final serialized response is written to
                // it at the end of the try block.
                int IntegrationID = dal1.execute_sprc_with_return("sp_TPA_InsertServiceLog", htab);

                ClaimHistoryRequest obj1 = new JavaScriptSerializer().Deserialize<ClaimHistoryRequest>(Reqmessage);

                // Fields are checked in the order claim number, policy number, then party codes,
                // and only the first non-empty one drives the lookup.
                if (!string.IsNullOrEmpty(obj1.ClaimNumber))
                {
                    claimCount = 1; //Only one claim number is requested here.
                    intimationnumber = obj1.ClaimNumber;

                    string getclaimApi = getClaimAPI + intimationnumber;

                    htab.Clear();
                    htab.Add("@RequestUri", getclaimApi.ToString());
                    htab.Add("@RequestMessage", "");
                    
                    int getapiId = dal1.execute_sprc_with_return("sp_TPA_InsertServiceLog", htab);
                    
                    // callgetApi fills APIResponse through ref. Replace strips every "200_" in the
                    // text, not just a leading one; for example "200_{...}" becomes "{...}".
                    getclaim.callgetApi(getclaimApi, ref APIResponse);
                    APIResponse = APIResponse.Replace("200_", "");
                    
                    htab.Clear();
                    htab.Add("@Id", getapiId);
                    htab.Add("@ResMessage", APIResponse.ToString());
                    dal1.execute_sprc("SP_UpdateLogs", htab);

                    // The capacity only reserves room, so both lists start empty and the mapper
                    // adds the entries.
                    cHR1.ResponseObj = new List<ResponseObj>(claimCount);
                    cHR1.Response = new List<response1>(claimCount);

                    // Index 0 with count 1 marks this as the sole claim. partyCode is still empty
                    // on this path.
                    mapobj.mapGetClaimtoClaimHisres(APIResponse, 0, claimCount, ref cHR1, partyCode);
                    
                }

                else if (!string.IsNullOrEmpty(obj1.PolicyNumber1))
                {
                    

                    // Only the policy number filters the search. The other fields are set to empty
                    // strings and advanceSearch to an empty list, so they serialize as "" and []
                    // rather than null.
                    SearchClaimReq searchReq = new SearchClaimReq();
                    searchReq.advanceSearch = new List<advanceSearch>();
                    searchReq.policyNumber = obj1.PolicyNumber1;
                    searchReq.claimNumber = "";
                    searchReq.claimReceivedFromDate = "";
                    searchReq.claimReceivedToDate = "";
                    searchReq.claimStatus = "";
                    searchReq.primaryDiagnosis = "";
                    searchReq.product = "";
                    searchReq.typeofClaim = "";

                    postData = new JavaScriptSerializer().Serialize(searchReq);

                    htab.Clear();
                    htab.Add("@RequestUri", searchClaimAPI.ToString());
                    htab.Add("@RequestMessage", postData);
                    
                    int searchclaimId = dal1.execute_sprc_with_return("sp_TPA_InsertServiceLog", htab);

                    searchclaim.callsearchclaimApi(searchClaimAPI, postData, ref searchResponse);
                    searchResponse = searchResponse.Replace("200_", "");
                    
                    htab.Clear();
                    htab.Add("@Id", searchclaimId);
                    htab.Add("@ResMessage", searchResponse.ToString());
                    dal1.execute_sprc("SP_UpdateLogs", htab);


                    SearchClaimRes searchclaimres = new JavaScriptSerializer().Deserialize<SearchClaimRes>(searchResponse);
                    // A null searchEntityDetail leaves claimCount at 0, so a "200" answer then
                    // lands in "No Record Found".
                    if (searchclaimres.searchEntityDetail != null)
                        claimCount = searchclaimres.searchEntityDetail.Count;

                    // The code is compared as the string "200". A missing response object throws
                    // here, and the catch block answers instead.
                    if (claimCount > 0 && searchclaimres.response.responseCode == "200")
                    {
                        cHR1.ResponseObj = new List<ResponseObj>(claimCount);
                        cHR1.Response = new List<response1>(claimCount);

                        for (int i = 0; i < claimCount; i++)
                        {
                            // Reset per entry, so an entry with no "Claim Number" field is fetched
                            // with an empty number and not the previous one; its URL then ends in
                            // "claimNumber=".
                            intimationnumber = string.Empty;
                            APIResponse = string.Empty;
                            foreach (SearchResult searchResultobj in searchclaimres.searchEntityDetail[i].searchResult)
                            {
                                // Only an exact "Claim Number" name matches, and the first match
                                // ends the scan.
                                if (searchResultobj.name == "Claim Number")
                                {
                                    intimationnumber = searchResultobj.value;
                                    break;
                                }
                            }

                            string getclaimApi = getClaimAPI + intimationnumber;

                            htab.Clear();
                            htab.Add("@RequestUri", getclaimApi.ToString());
                            htab.Add("@RequestMessage", "");
                            
                            int getapiId = dal1.execute_sprc_with_return("sp_TPA_InsertServiceLog", htab);

                            getclaim.callgetApi(getclaimApi, ref APIResponse);
                            APIResponse = APIResponse.Replace("200_", "");
                            
                            htab.Clear();
                            htab.Add("@Id", getapiId);
                            htab.Add("@ResMessage", APIResponse.ToString());
                            dal1.execute_sprc("SP_UpdateLogs", htab);

                            // i tells the mapper which of the claimCount claims this response
                            // belongs to.
                            mapobj.mapGetClaimtoClaimHisres(APIResponse, i, claimCount, ref cHR1, partyCode);
                        }
                    }

                    else if (claimCount == 0 && searchclaimres.response.responseCode == "200")
                    {
                        cHR1.ResponseObj = new List<ResponseObj>(1);
                        cHR1.Response = new List<response1>(1);

                        ResponseObj resobj = new ResponseObj();
                        resobj.Message = "No Record Found";
                        resobj.Code = "0";
                        cHR1.ResponseObj.Add(resobj);

                    }
                    else
                    {


                        // Any other outcome passes the upstream response code and message back to
                        // the caller unchanged.
                        cHR1.ResponseObj = new List<ResponseObj>(1);
                        cHR1.Response = new List<response1>(1);

                        ResponseObj resobj = new ResponseObj();

                        resobj.Code = searchclaimres.response.responseCode;
                        resobj.Message = searchclaimres.response.responseMessage;

                        cHR1.ResponseObj.Add(resobj);

                       
                    }
                }

                else
                {
                    SearchPartyClaimListReq obja = new SearchPartyClaimListReq();

                    // Party code precedence is member, then client, then family. If all three are
                    // empty, partyCode stays empty and is sent that way.
                    if (!string.IsNullOrEmpty(obj1.MemberCode))
                    {
                        partyCode = obj1.MemberCode;
                    }
                    else if (!string.IsNullOrEmpty(obj1.ClientCode))
                    {
                        partyCode = obj1.ClientCode;
                    }
                    else if (!string.IsNullOrEmpty(obj1.FamilyId))
                    {
                        partyCode = obj1.FamilyId;
                    }


                    obja.partyCode = partyCode;
                    postData = new JavaScriptSerializer().Serialize(obja);

                    htab.Clear();
                    htab.Add("@RequestUri", searchclaimlistAPI.ToString());
                    htab.Add("@RequestMessage", "request2");
                    

                    int searchclaimlistId = dal1.execute_sprc_with_return("sp_TPA_InsertServiceLog", htab);

                    searchclaimlist.callsearchclaimlistApi(searchclaimlistAPI, postData, ref searchResponse);
                    searchResponse = searchResponse.Replace("200_", "");


                    htab.Clear();
                    htab.Add("@Id", searchclaimlistId);
                    htab.Add("@ResMessage", searchResponse.ToString());
                    dal1.execute_sprc("SP_UpdateLogs", htab);

                    searchPartyClaimListRes searchPartyClaimListres = new JavaScriptSerializer().Deserialize<searchPartyClaimListRes>(searchResponse);

                    // claimCount counts every entity entry, duplicates included.
                    if (searchPartyClaimListres.fetchEntityList != null)
                        claimCount = searchPartyClaimListres.fetchEntityList.Count;

                    if (searchPartyClaimListres.fetchEntityList != null)
                    {
                        foreach (var item in searchPartyClaimListres.fetchEntityList)
                        {
                            intimationnumber = item.entityNumber;
                            myList.Add(intimationnumber);
                        }
                    }
                    // The set drops repeated entity numbers, so each claim is fetched once. For
                    // example, entries A, A, B give claimCount 3 but only two getClaim calls, for
                    // A and B.
                    HashSet<string> myset = new HashSet<string>(myList);

                    int myint = myset.Count;
                    // This branch is taken whenever the set is non-empty. The "200" check inside
                    // decides whether anything is fetched.
                    if (myint > 0)
                    {
                        if (searchPartyClaimListres.responseCode == "200" && myint > 0)
                        {
                            cHR1.ResponseObj = new List<ResponseObj>(myint);
                            cHR1.Response = new List<response1>(myint);

                            
                            APIResponse = string.Empty;

                            // Each iteration overwrites APIResponse through callgetApi before it
                            // is logged and mapped.
                            foreach (var intnum in myset)
                            {

                                string getclaimApi = getClaimAPI + intnum;

                                htab.Clear();
                                htab.Add("@RequestUri", getclaimApi.ToString());
                                htab.Add("@RequestMessage", "");
                                
                                int getapiId = dal1.execute_sprc_with_return("sp_TPA_InsertServiceLog", htab);

                                getclaim.callgetApi(getclaimApi, ref APIResponse);
                                APIResponse = APIResponse.Replace("200_", "");

                                htab.Clear();
                                htab.Add("@Id", getapiId);
                                htab.Add("@ResMessage", APIResponse.ToString());
                                dal1.execute_sprc("SP_UpdateLogs", htab);

                                // Each call passes index 0, the pre-dedup claimCount and the
                                // chosen partyCode.
                                mapobj.mapGetClaimtoClaimHisres(APIResponse, 0, claimCount, ref cHR1, partyCode);
                            }
                        }
                    }

                    else if (claimCount == 0 && searchPartyClaimListres.responseCode == "200")
                    {
                        cHR1.ResponseObj = new List<ResponseObj>(1);
                        cHR1.Response = new List<response1>(1);

                        ResponseObj resobj = new ResponseObj();
                        resobj.Message = "No Record Found";
                        resobj.Code = "0";
                        cHR1.ResponseObj.Add(resobj);

                    }
                    else
                    {



                        cHR1.ResponseObj = new List<ResponseObj>(1);
                        cHR1.Response = new List<response1>(1);
                        ResponseObj resobj = new ResponseObj();

                        resobj.Code = searchPartyClaimListres.responseCode;
                        resobj.Message = searchPartyClaimListres.responseMessage;

                        cHR1.ResponseObj.Add(resobj);
                                                                        
                    }
                }               
                
                // The serialized result here is what gets written to the incoming-request log row
                // below.
                string data = new JavaScriptSerializer().Serialize(cHR1);
                int total = 0;
                // Sums totalSIUtilised over the mapped entries; for example "1500" and "2500" give
                // "4000". An empty Response list gives "0". int.Parse throws on a null or
                // non-numeric value, and the catch then replaces the whole answer.
                foreach (var item in cHR1.Response)
                {
                    total +=  int.Parse(item.totalSIUtilised);

                }
                cHR1.totalSIUtilised = total.ToString();
               
                htab.Clear();
                htab.Add("@Id", IntegrationID);
                htab.Add("@ResMessage", data);

                dal1.execute_sprc("SP_UpdateLogs", htab);
                
            }
            catch (Exception)
            {
                // Any exception from logging, an API call, parsing or mapping lands here. Both
                // lists are replaced, so any claims already mapped are discarded and the caller
                // gets code "0" with an empty message.
                cHR1.ResponseObj = new List<ResponseObj>(1);
                cHR1.Response = new List<response1>(1);

                ResponseObj resobj = new ResponseObj();
                resobj.Code = "0";
                resobj.Message = "";
                cHR1.ResponseObj.Add(resobj);

                 return cHR1;
            }

            return cHR1;
        }
    }
}
