/*
 * Runs end-to-end tests against the built service and the ClaimsCore process, which the shared
 * RunningService fixture starts once for the whole test class. Each test posts a JSON search to
 * the service's ClaimHistory endpoint and checks the ClaimHistoryRes it returns. The claim, policy
 * and party codes expected here (C1 to C3, P1, M1, M2) must match the entries in ClaimsCore's
 * claims.json. The last test also reads the ServiceLog database directly to check what the service
 * logged.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Script.Serialization;
using DorriRix;
using Npgsql;
using Xunit;

namespace ClaimHistory.Tests
{
    // Starts stubs/ClaimsCore and the built service, both as they run from the README, for the tests below.
    public class RunningService : IDisposable
    {
        /// <summary>
        /// Field initialisers run in order, so ClaimsCore is listening on 9090, the port in its own
        /// prefix, before the service starts. Both processes run under mono.
        /// </summary>
        readonly Process stub = start("ClaimsCore.exe", 9090);
        readonly Process service = start("ClaimHistory.exe", 8080);

        /// <summary>
        /// Polls the port up to 100 times, 200 ms apart, for about 20 seconds in all, and returns
        /// as soon as a TCP connection succeeds.
        /// </summary>
        static Process start(string exe, int port)
        {
            Process process = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe)) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // Only whether the connection opens matters, so it is closed at once.
                    new TcpClient("localhost", port).Close();
                    return process;
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new Exception(exe + " did not start");
        }

        public ClaimHistoryRes post(string json)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                string answer = client.UploadString("http://localhost:8080/Service1.svc/ClaimHistory", json);
                // JavaScriptSerializer fills ClaimHistoryRes by property name, so a reply field
                // whose name differs is left at its default.
                return new JavaScriptSerializer().Deserialize<ClaimHistoryRes>(answer);
            }
        }

        public void Dispose()
        {
            // Kill stops both processes without a graceful shutdown.
            service.Kill();
            stub.Kill();
        }
    }

    public class ServiceTests : IClassFixture<RunningService>
    {
        readonly RunningService running;

        /// <summary>
        /// xUnit passes in the single fixture instance, so every test in this class talks to the
        /// same two processes.
        /// </summary>
        public ServiceTests(RunningService running)
        {
            this.running = running;
        }

        [Fact]
        public void ClaimNumberAnswersItsMappedClaim()
        {
            ClaimHistoryRes res = running.post("{\"ClaimNumber\":\"C1\"}");

            Assert.Equal("200", res.ResponseObj.Single().Code);
            response1 claim = res.Response.Single();
            Assert.Equal("C1", claim.Claim_Number);
            Assert.Equal("P1", claim.vchPolicyNumber);
            Assert.Equal("Asha Rao", claim.Patient_Name);
            Assert.Equal("Cashless", claim.ClaimType);
            Assert.Equal("50000", claim.Claim_Amount);
            Assert.Equal("20000", res.totalSIUtilised);
        }

        [Fact]
        public void PolicyNumberAnswersEachClaimOfThePolicy()
        {
            ClaimHistoryRes res = running.post("{\"PolicyNumber1\":\"P1\"}");

            Assert.All(res.ResponseObj, r => Assert.Equal("200", r.Code));
            Assert.Equal(new[] { "C1", "C2" }, res.Response.Select(c => c.Claim_Number));
            Assert.Equal(new[] { "Cashless", "Reimbursement" }, res.Response.Select(c => c.ClaimType));
            Assert.Equal("25000", res.totalSIUtilised);
        }

        [Fact]
        public void MemberCodeAnswersEachOfItsClaimsOnce()
        {
            ClaimHistoryRes res = running.post("{\"MemberCode\":\"M1\"}");

            Assert.Equal(new[] { "200", "200" }, res.ResponseObj.Select(r => r.Code));
            // Sorting before comparing checks that each claim comes back once, without relying on
            // their order.
            Assert.Equal(new[] { "C1", "C2" }, res.Response.Select(c => c.Claim_Number).OrderBy(n => n));
            Assert.All(res.Response, c => Assert.Equal("M1", c.Client_Code));
            Assert.Equal("25000", res.totalSIUtilised);
        }

        [Fact]
        public void FirstNonEmptyPartyCodeWins()
        {
            // These cases show the precedence: MemberCode beats ClientCode, which beats FamilyId.
            // FamilyId alone is used when it is the only party code given.
            Assert.Equal("C3", running.post("{\"FamilyId\":\"M2\"}").Response.Single().Claim_Number);
            Assert.Equal("M2", running.post("{\"ClientCode\":\"M2\",\"FamilyId\":\"M1\"}").Response.Single().Client_Code);
            Assert.Equal("M1", running.post("{\"MemberCode\":\"M1\",\"ClientCode\":\"M2\"}").Response.First().Client_Code);
        }

        [Fact]
        public void SearchesWithoutClaimsOrWithAnUpstreamErrorAnswerACodeAndMessage()
        {
            // An unknown policy or member gives code 0 with No Record Found rather than an error.
            foreach (string json in new[] { "{\"PolicyNumber1\":\"P9\"}", "{\"MemberCode\":\"M9\"}" })
            {
                ResponseObj none = running.post(json).ResponseObj.Single();
                Assert.Equal("0", none.Code);
                Assert.Equal("No Record Found", none.Message);
            }
            // A request with no fields reaches searchPartyClaimList without a party code.
            // ClaimsCore then answers 400 with "partyCode is required", and the service passes
            // that code and message back unchanged.
            ResponseObj error = running.post("{}").ResponseObj.Single();
            Assert.Equal("400", error.Code);
            Assert.Equal("partyCode is required", error.Message);
        }

        [Fact]
        public void EachRequestAndOutboundCallIsLoggedWithItsResponse()
        {
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClaimHistory.exe");
            string connection = ConfigurationManager.OpenExeConfiguration(config).ConnectionStrings.ConnectionStrings["ServiceLog"].ConnectionString;
            using (NpgsqlConnection con = new NpgsqlConnection(connection))
            {
                con.Open();
                // The highest id before the call marks where this test's rows begin, and coalesce
                // gives 0 on an empty table. The exact row checks below assume no other request is
                // logged in between.
                int before = Convert.ToInt32(new NpgsqlCommand("SELECT coalesce(max(id), 0) FROM service_log", con).ExecuteScalar());

                running.post("{\"ClaimNumber\":\"C2\"}");

                NpgsqlCommand rows = new NpgsqlCommand("SELECT request_uri, request_message, res_message FROM service_log WHERE id > @before ORDER BY id", con);
                rows.Parameters.AddWithValue("before", before);
                using (NpgsqlDataReader reader = rows.ExecuteReader())
                {
                    // In id order, the first row is the inbound request with the service's own
                    // reply. The second is the outbound getClaim call with the ClaimsCore reply,
                    // and there are no other rows.
                    Assert.True(reader.Read());
                    Assert.Contains("\"ClaimNumber\":\"C2\"", reader.GetString(1));
                    Assert.Contains("\"Claim_Number\":\"C2\"", reader.GetString(2));
                    Assert.True(reader.Read());
                    Assert.EndsWith("getClaim?claimNumber=C2", reader.GetString(0));
                    Assert.Contains("\"claimNumber\":\"C2\"", reader.GetString(2));
                    Assert.False(reader.Read());
                }
            }
        }
    }
}
