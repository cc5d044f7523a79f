// Stand-in for the claims core system (its HealthClaim and HealthContactCentre APIs), which cannot be had here.
// It answers the three calls that Service1 makes, getClaim, searchClaim and searchPartyClaimList, by looking up
// the claims stored in claims.json, on http://localhost:9090/BaNCSServicesHL/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace ClaimsCore
{
    public class Program
    {
        const string Prefix = "http://localhost:9090/BaNCSServicesHL/";
        static readonly JavaScriptSerializer js = new JavaScriptSerializer();
        static List<Dictionary<string, object>> claims;

        public static void Main()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "claims.json");
            claims = js.Deserialize<List<Dictionary<string, object>>>(File.ReadAllText(file));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            Console.WriteLine("Claims core stand-in on " + Prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                context.Response.Close();
            }
        }

        static void answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            object reply;
            if (request.HttpMethod == "GET" && path.EndsWith("/api/ClaimServices/HealthClaim/13.0/getClaim"))
            {
                reply = getClaim(request.QueryString["claimNumber"]);
            }
            else if (request.HttpMethod == "POST" && path.EndsWith("/api/ClaimServices/HealthClaim/13.0/searchClaim"))
            {
                reply = searchClaim(text(body(request), "policyNumber"));
            }
            else if (request.HttpMethod == "POST" && path.EndsWith("/api/ContactCentreServices/HealthContactCentre/13.0/searchPartyClaimList"))
            {
                reply = searchPartyClaimList(text(body(request), "partyCode"));
            }
            else
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] data = Encoding.UTF8.GetBytes(js.Serialize(reply));
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        static object getClaim(string claimNumber)
        {
            Dictionary<string, object> claim = claims.FirstOrDefault(c => text(c, "claimNumber") == claimNumber);
            if (claim == null)
            {
                return new { response = result("404", "Claim " + claimNumber + " not found") };
            }
            return new { claimDetail = claim, response = result("200", "Success") };
        }

        static object searchClaim(string policyNumber)
        {
            if (string.IsNullOrEmpty(policyNumber))
            {
                return new { response = result("400", "policyNumber is required") };
            }
            var found = claims.Where(c => text(c, "pol_policy_number") == policyNumber)
                .Select(c => new { policyNumber = policyNumber, searchResult = new[] { new { name = "Claim Number", value = text(c, "claimNumber") } } })
                .ToList();
            return new { searchEntityDetail = found, response = result("200", "Success"), count = found.Count };
        }

        static object searchPartyClaimList(string partyCode)
        {
            if (string.IsNullOrEmpty(partyCode))
            {
                return new { partyCode = partyCode, responseCode = "400", responseMessage = "partyCode is required" };
            }
            var found = new List<object>();
            foreach (Dictionary<string, object> claim in claims)
            {
                foreach (Dictionary<string, object> relation in (IEnumerable)claim["relations"])
                {
                    if (text((Dictionary<string, object>)relation["party"], "partyCode") == partyCode)
                    {
                        found.Add(new { entityNumber = text(claim, "claimNumber"), relatedStake = text(relation, "role"), policyNo = text(claim, "pol_policy_number") });
                    }
                }
            }
            return new { partyCode = partyCode, responseCode = "200", responseMessage = "Success", fetchEntityList = found };
        }

        static object result(string code, string message)
        {
            return new { responseCode = code, responseMessage = message };
        }

        static Dictionary<string, object> body(HttpListenerRequest request)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                return js.Deserialize<Dictionary<string, object>>(reader.ReadToEnd()) ?? new Dictionary<string, object>();
            }
        }

        static string text(Dictionary<string, object> json, string key)
        {
            object value;
            return json.TryGetValue(key, out value) ? value as string : null;
        }
    }
}
