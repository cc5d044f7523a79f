/*
 * Holds the shapes of a claim history reply. ClaimHistoryRes groups a list of code and message
 * pairs, a list of per-claim response1 records and a totalSIUtilised string. Each response1 record
 * holds policy, claimant, hospital, date and amount values as strings, plus a list of
 * RequirementsArr entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DorriRix
{
    /// <summary>
    /// Code and Message default to empty strings, so an instance built without them never returns
    /// null for either.
    /// </summary>
    public class ResponseObj
    {
        public string Code { get; set; } = "";
        public string Message { get; set; } = "";
    }

    /// <summary>
    /// Most fields start as empty strings. requirementsArrs, followUpDate, totalSIUtilised,
    /// healthId, procedures, treatmentType and paidAmount have no initializer and stay null until
    /// set.
    /// </summary>
    public class response1
    {
        public string ICD_Code { get; set; } = "";
        public string Intermediary_Code { get; set; } = "";
        public string Policy_Type { get; set; } = "";
        public string vchPolicyNumber { get; set; } = "";
        public string Policy_Start_Date { get; set; } = "";
        public string Policy_End_Date { get; set; } = "";
        public string Status { get; set; } = "";
        public string Claiment_Name { get; set; } = "";
        public string Intimation_Date { get; set; } = "";
        public string Client_Code { get; set; } = "";
        public string Client_Name { get; set; } = "";
        public string Product { get; set; } = "";
        public string Scheme { get; set; } = "";
        public string Claim_Number { get; set; } = "";
        public string SubStatus { get; set; } = "";
        public string Recommend_Date { get; set; } = "";
        public string Approved_Date { get; set; } = "";
        public string Patient_Name { get; set; } = "";
        public string vchPriority { get; set; } = "";
        public string Hospital_Name { get; set; } = "";
        public string Date_Of_Admission { get; set; } = "";
        public string Date_Of_Discharge { get; set; } = "";
        /// <summary>
        /// Amounts and dates are kept as strings, so any numeric or date parsing happens outside
        /// these types.
        /// </summary>
        public string Claim_Amount { get; set; } = "";
        public string Approved_Amount { get; set; } = "";
        public string mnyDeduction { get; set; } = "";
        public string vchRemarks { get; set; } = "";
        public string Hospital { get; set; } = "";
        public string Hospital_Address { get; set; } = "";
        public string Hospital_City { get; set; } = "";
        public string Diagnosis { get; set; } = "";
        public string ClaimType { get; set; } = "";
        public List<RequirementsArr> requirementsArrs { get; set; }
        public string Document_Flag { get; set; } = "";
        public string DocName { get; set; } = "";
        public string followUpDate { get; set; }
        public string totalSIUtilised { get; set; }
        public string healthId { get; set; }
        public string isChildClaim { get; set; } = "";
        public string procedures { get; set; }
        public string treatmentType { get; set; }
        public string paidAmount { get; set; }
    }
    /// <summary>
    /// Each entry gives one requirement on a claim: its detail, raised date and status, all strings
    /// with no defaults.
    /// </summary>
    public class RequirementsArr
    {
        public string requirementDetail { get; set; }
        public string raisedDate { get; set; }
        public string requirementStatus { get; set; }
    }
    /// <summary>
    /// Both lists lack initializers, so they are null unless filled. This totalSIUtilised sits
    /// beside a field of the same name on each record.
    /// </summary>
    public class ClaimHistoryRes
    {
        public List<ResponseObj> ResponseObj { get; set; }
        public List<response1> Response { get; set; }
        public string totalSIUtilised { get; set; }
    }
}
