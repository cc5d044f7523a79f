/*
 * Tests getclaimToClaimHistoryMap directly on a getClaim reply built in the test, without any
 * service or database. The helper claim assembles a claimDetail, and map wraps it with a response
 * code and runs the mapper on a fresh ClaimHistoryRes. Each test then checks the entries that one
 * mapping call leaves in the result.
 */
using System.Collections.Generic;
using System.Linq;
using DorriRix;
using Xunit;

namespace ClaimHistory.Tests
{
    public class MapperTests
    {
        /// <summary>
        /// A null claimDetail leaves the key out entirely. Both lists start empty, so Single in the
        /// tests also checks that exactly one entry ends up in each. Single quotes become double
        /// quotes only after the whole text is assembled, so no value may contain an apostrophe.
        /// </summary>
        static ClaimHistoryRes map(string code, string claimDetail)
        {
            ClaimHistoryRes res = new ClaimHistoryRes { ResponseObj = new List<ResponseObj>(), Response = new List<response1>() };
            string json = "{\"response\":{\"responseCode\":\"" + code + "\",\"responseMessage\":\"m\"}" + (claimDetail == null ? "" : ",\"claimDetail\":" + claimDetail) + "}";
            new getclaimToClaimHistoryMap().mapGetClaimtoClaimHisres(json.Replace('\'', '"'), 0, 1, ref res, "");
            return res;
        }

        /// <summary>
        /// The only cover carries an Expected Amount of 700. requirementRows become the childRows
        /// of the single Requirement column, and followUps become the claimFollowUp entries.
        /// </summary>
        static string claim(string total, string attributes, string requirementRows = "{'rows':[]}", string followUps = "{'createdBy':'nina','followUpTime':'01/01/2026 10:00:00'}")
        {
            return "{'TotalClaimedAmount':'" + total + "','claimdetailAttribute':[" + attributes + "],"
                + "'listOfCovers':[{'coverSetAttribute':[{'name':'Expected Amount','value':'700'}]}],"
                + "'requirements':[{'rows':[{'columns':[{'name':'Requirement','childRows':[" + requirementRows + "]}]}]}],"
                + "'claimFollowUp':[" + followUps + "]}";
        }

        [Fact]
        public void ClaimAmountAndTypeFollowTheClaimedAmountAndTypeOfClaim()
        {
            // With Type of Claim CA, the amount 900 is taken from TotalClaimedAmount and the
            // intimation date is the Probable DOA.
            response1 cashless = map("200", claim("900", "{'name':'Type of Claim','value':'CA'},{'name':'Date of Admission','value':'02/01/2026'},{'name':'Probable DOA','value':'03/01/2026'}")).Response.Single();
            Assert.Equal("900", cashless.Claim_Amount);
            Assert.Equal("Cashless", cashless.ClaimType);
            Assert.Equal("03/01/2026", cashless.Intimation_Date);

            // With RI and an empty total, the amount falls back to the cover's Expected Amount of
            // 700, and the intimation date becomes the Date of Admission instead.
            response1 reimbursement = map("200", claim("", "{'name':'Type of Claim','value':'RI'},{'name':'Date of Admission','value':'02/01/2026'},{'name':'Probable DOA','value':'03/01/2026'}")).Response.Single();
            Assert.Equal("700", reimbursement.Claim_Amount);
            Assert.Equal("Reimbursement", reimbursement.ClaimType);
            Assert.Equal("02/01/2026", reimbursement.Intimation_Date);
        }

        [Fact]
        public void RequirementsFollowUpsAndIcdCodeAreTakenByTheirRules()
        {
            // The earlier requirement group must be dropped entirely, because only the last group
            // counts.
            string earlier = "{'rows':[{'columns':[{'name':'Type of Requirement','value':'Old'},{'name':'Received Date','value':'d'},{'name':'Requirement Status','value':'NR'}]}]}";
            // Within the last group, the CL row and the row without a Received Date are both left
            // out, so only Kept remains.
            string last = "{'rows':["
                + "{'columns':[{'name':'Type of Requirement','value':'Kept'},{'name':'Received Date','value':'d'},{'name':'Requirement Status','value':'NR'}]},"
                + "{'columns':[{'name':'Type of Requirement','value':'Closed'},{'name':'Received Date','value':'d'},{'name':'Requirement Status','value':'CL'}]},"
                + "{'columns':[{'name':'Type of Requirement','value':'Undated'},{'name':'Requirement Status','value':'NR'}]}]}";
            // The expected date is the second entry's, which is later than the first. The
            // BATCHUSER entry is passed over even though it is the latest.
            string followUps = "{'createdBy':'nina','followUpTime':'30/12/2025 10:00:00'},{'createdBy':'omar','followUpTime':'02/01/2026 09:00:00'},{'createdBy':'BATCHUSER','followUpTime':'05/01/2026 09:00:00'}";
            string icd = "{'name':'ICD Details','multisetAttribute':[{'attributes':[{'name':'ICD Code','value':'J18'}]}]}";

            response1 mapped = map("200", claim("1", icd, earlier + "," + last, followUps)).Response.Single();

            Assert.Equal(new[] { "Kept" }, mapped.requirementsArrs.Select(r => r.requirementDetail));
            Assert.Equal("02/01/2026 09:00:00", mapped.followUpDate);
            Assert.Equal("J18", mapped.ICD_Code);

            // With only a BATCHUSER follow-up, the follow-up date is empty. A null Date of
            // Admission maps to an empty string rather than null.
            response1 batchOnly = map("200", claim("1", "{'name':'Date of Admission','value':null}", followUps: "{'createdBy':'BATCHUSER','followUpTime':'05/01/2026 09:00:00'}")).Response.Single();
            Assert.Equal("", batchOnly.followUpDate);
            Assert.Equal("", batchOnly.Date_Of_Admission);
        }

        [Fact]
        public void AnAnswerOtherThan200GivesABlankClaimWithItsCode()
        {
            // Even with code 404 and no claimDetail, one blank claim is produced: the code is
            // reported, the claim number is empty and totalSIUtilised stays null.
            ClaimHistoryRes res = map("404", null);

            Assert.Equal("404", res.ResponseObj.Single().Code);
            Assert.Equal("", res.Response.Single().Claim_Number);
            Assert.Null(res.Response.Single().totalSIUtilised);
        }
    }
}
