/*
 * Defines the JSON-shaped classes for a claim-detail reply and flattens one such reply into a
 * claim-history row, which it appends to a caller-owned result object. Three HTTP helpers send a
 * POST with a JSON body or a plain GET and return the body prefixed with the numeric status and an
 * underscore. The mapper deserializes its input string as JSON as it stands, so a helper's
 * "status_" prefix has to be removed before the body reaches it. The remaining classes describe
 * claim-search and party-claim-list requests and replies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace DorriRix
{
    /// <summary>
    /// One contact record of a party. JavaScriptSerializer fills properties whose names match JSON
    /// keys, so renaming a property leaves it unfilled instead of raising an error.
    /// </summary>
    public class ContactDetails
    {
        public string typeOfContact { get; set; }
        public string effectiveDate { get; set; }
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string addressLine3 { get; set; }
        public string pinCode { get; set; }
        public string districtCode { get; set; }
        public string cityCode { get; set; }
        public string stateCode { get; set; }
        public string countryCode { get; set; }
        public string telephoneNumber { get; set; }
        public string mobileNumber { get; set; }
        public string faxNumber { get; set; }
        public string email1 { get; set; }
        public string email2 { get; set; }
        public string email3 { get; set; }
    }
    /// <summary>
    /// A party inside a relation. Of its fields, the mapper below reads only partyCode, and only
    /// when the caller passes no party code.
    /// </summary>
    public class Party
    {
        public string indvOrOrg { get; set; }
        public string partyCode { get; set; }
        public string initial { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string lastName { get; set; }
        public string otherName { get; set; }
        public string businessName { get; set; }
        public string dateofBirth { get; set; }
        public string citizenshipId { get; set; }
        public string sex { get; set; }
        public string nationality { get; set; }
        public string occupation { get; set; }
        public string parentPartyCode { get; set; }
        public string effectiveDate { get; set; }
        public string company { get; set; }
        public List<ContactDetails> contactDetails { get; set; }
        public List<string> partyDetails { get; set; }

    }
    /// <summary>
    /// Links a role string to a party. The mapper looks only for the role "POLICY-HOL" to pick the
    /// client code.
    /// </summary>
    public class Relations
    {
        public string role { get; set; }
        public Party party { get; set; }
        public List<RelationAttribute> relationAttribute { get; set; }
    }
    public class RelationAttribute
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    public class Notes
    {
        public List<NoteProperty> noteproperty { get; set; }
    }
    public class NoteProperty
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    public class Documents
    {
        public List<Document> document { get; set; }
    }
    public class Document
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    /// <summary>
    /// A named claim attribute. The mapper dispatches on name; multisetAttribute holds nested
    /// attribute sets and is read only for "ICD Details".
    /// </summary>
    public class ClaimdetailAttribute
    {
        public string name { get; set; }
        public string value { get; set; }
        public List<MultisetAttribute> multisetAttribute { get; set; }
    }
    public class MultisetAttribute
    {
        public List<Attributes> attributes { get; set; }
    }
    public class Attributes
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    /// <summary>
    /// Cover sets whose "Expected Amount" entry is the fallback source of the claim amount when no
    /// usable claimed amount is present.
    /// </summary>
    public class ListOfCovers
    {
        public List<CoverSetAttribute> coverSetAttribute { get; set; }
    }
    public class CoverSetAttribute
    {
        public string name { get; set; }
        public string value { get; set; }
    }
    /// <summary>
    /// Has no properties, so each JSON element becomes an empty object and only the number of
    /// payments survives deserialization.
    /// </summary>
    public class ClaimPayment
    {
    }
    /// <summary>
    /// Root of a nested table: rows hold columns, a column may hold child row groups, and those
    /// hold rows again. The mapper reads only one level of nesting, under the last column of each
    /// top-level row.
    /// </summary>
    public class Requirements
    {
        public List<Row> rows { get; set; }
    }
    public class Row
    {
        public List<Column> columns { get; set; }
    }
    public class Column
    {
        public string name { get; set; }
        public string value { get; set; }
        public List<ChildRow> childRows { get; set; }
    }
    public class ChildRow
    {
        public List<Row> rows { get; set; }
    }
    /// <summary>
    /// A follow-up entry. The mapper parses followUpTime with the exact pattern "dd/MM/yyyy
    /// HH:mm:ss", so any other layout throws a FormatException.
    /// </summary>
    public class claimFollowUp
    {
        public string createdBy { get; set; }
        public string followUpTime { get; set; }
    }
    /// <summary>
    /// Claim payload. On a 200 reply the mapper enumerates claimdetailAttribute, listOfCovers (when
    /// the total amount is empty), relations (when no party code is given), claimFollowUp and
    /// requirements without null checks, so a list missing from the JSON ends in a
    /// NullReferenceException.
    /// </summary>
    public class ClaimDetail
    {
        public string claimNumber { get; set; }
        public string status { get; set; }
        public string pol_policy_number { get; set; }
        public string claimIntimationDate { get; set; }
        public string renewalFlag { get; set; }
        public string cancellationDate { get; set; }
        public string reopenIndicator { get; set; }
        public string TotalClaimedAmount { get; set; }
        public List<ClaimdetailAttribute> claimdetailAttribute { get; set; }
        public List<ListOfCovers> listOfCovers { get; set; }
        public List<ClaimPayment> claimPayment { get; set; }
        public List<Notes> notes { get; set; }
        public List<Documents> documents { get; set; }
        public List<Requirements> requirements { get; set; }
        public List<claimFollowUp> claimFollowUp { get; set; }
        public List<Relations> relations { get; set; }


    }
    /// <summary>
    /// Status block of the reply. responseCode is a string and the mapper compares it with "200"
    /// exactly, so "200 " or a numeric variant takes the failure branch.
    /// </summary>
    public class Response
    {
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public string messages { get; set; }
    }
    /// <summary>
    /// Top-level shape passed to JavaScriptSerializer.Deserialize. Both properties stay null if
    /// their keys are absent.
    /// </summary>
    public class getClaimRes
    {
        public ClaimDetail claimDetail { get; set; }
        public Response response { get; set; }

    }
    /// <summary>
    /// Converts one claim-detail reply into a response1 history row.
    /// </summary>
    public class getclaimToClaimHistoryMap
    {
        /// <summary>
        /// Always appends exactly one ResponseObj and one response1 to responseclaimhis and returns
        /// true; any error, such as invalid JSON or a null response block, escapes as an exception
        /// after nothing or only the ResponseObj was added. On code "200" fields come from claim
        /// attributes; otherwise a blank row is added.
        /// </summary>
        public bool mapGetClaimtoClaimHisres(string getresponse1, int i, int count, ref ClaimHistoryRes responseclaimhis, string partyCode)
        {
            // Lifting MaxJsonLength to Int32.MaxValue keeps large claim payloads from exceeding
            // the serializer's default length limit and throwing.
            JavaScriptSerializer js = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
            getClaimRes getvalu = js.Deserialize<getClaimRes>(getresponse1);


            ResponseObj resp = new ResponseObj();
            resp.Message = getvalu.response.responseMessage;
            // ToString on a string returns it unchanged, but it is called on responseCode
            // directly, so a reply without a code throws here.
            resp.Code = getvalu.response.responseCode.ToString();

            // Added before any mapping, so the code and message are recorded for failed replies
            // too, and the nth ResponseObj lines up with the nth Response row.
            responseclaimhis.ResponseObj.Add(resp);

            response1 cchisres = new response1();
            // Holds the admission date for "Type of Claim" = "RI", which copies it into
            // Intimation_Date. Because the attribute scan below repeats, the value is available
            // even when "Type of Claim" comes before "Date of Admission" in the list.
            string admissiondate_value = string.Empty;
            if (resp.Code == "200")
            {




                // Never filled from the reply; always blank on success.
                cchisres.Intermediary_Code = "";

                cchisres.Status = getvalu.claimDetail.status;
                cchisres.Claim_Number = getvalu.claimDetail.claimNumber;
                // SubStatus takes the same value as Status; the reply has no separate sub-status.
                cchisres.SubStatus = getvalu.claimDetail.status;
                // First guess for Claim_Amount: the TotalClaimedAmount property, or when it is
                // null or empty, the "Expected Amount" of the cover sets. With several matching
                // cover entries the last one wins. A "Total Claimed Amount" attribute met later
                // overrides this value.
                if (getvalu.claimDetail.TotalClaimedAmount == "" || getvalu.claimDetail.TotalClaimedAmount == null)
                {
                    foreach (ListOfCovers y in getvalu.claimDetail.listOfCovers)
                    {
                        foreach (CoverSetAttribute z in y.coverSetAttribute)
                        {
                            if (z.name == "Expected Amount")
                            {
                                if (z.value != null && z.value != "")
                                {
                                    cchisres.Claim_Amount = z.value.ToString();
                                }
                                else if (z.value == null || z.value == "")
                                {
                                    cchisres.Claim_Amount = "";
                                }
                            }
                        }
                    }
                }
                else
                {
                    cchisres.Claim_Amount = getvalu.claimDetail.TotalClaimedAmount.ToString();
                }


                // Runs the whole attribute scan, and everything after it up to the follow-up date,
                // Count times; k itself is never read. Each pass rewrites the same fields, so the
                // result equals a single pass except that values found late in one pass, such as
                // the admission date, are seen by earlier attributes in the next. With an empty
                // attribute list nothing in this loop runs, and Client_Code, DocName,
                // requirementsArrs and followUpDate stay unset.
                for (int k = 0; getvalu.claimDetail.claimdetailAttribute.Count > k; k++)
                {
                    // Each attribute name is checked against every branch below independently, so
                    // one name may fill several fields; where a name appears more than once, the
                    // last occurrence wins.
                    foreach (ClaimdetailAttribute x in getvalu.claimDetail.claimdetailAttribute)
                    {

                        // The document number, not a separate policy attribute, fills
                        // vchPolicyNumber.
                        if (x.name == "Document Number")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.vchPolicyNumber = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.vchPolicyNumber = "";
                            }
                        }

                        // This branch and the next three write only non-empty values; an empty or
                        // missing attribute leaves the field as response1 created it, not blank.
                        if (x.name == "exhaustedValue")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.totalSIUtilised = x.value.ToString();
                            }
                        }

                        if (x.name == "Health Card Number")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.healthId = x.value.ToString();
                            }

                        }
                        if(x.name == "PCS Code")
                        {
                            if(x.value != null && x.value != "")
                            {
                                cchisres.procedures = x.value.ToString();
                            }
                        }
                        // Walks all nested sets and keeps the last "ICD Code" found. Its value is
                        // copied without an empty check, so null can be stored; a null
                        // multisetAttribute throws.
                        if(x.name == "ICD Details")
                        {
                            foreach(MultisetAttribute m in x.multisetAttribute)
                            {
                                foreach(Attributes  a in m.attributes)
                                {
                                    if(a.name == "ICD Code")
                                    {
                                        cchisres.ICD_Code = a.value;
                                    }
                                }
                            }
                        }
                        if(x.name =="Proposed Line of Treatment")
                        {
                            if(x.value != null && x.value != "")
                            {
                                cchisres.treatmentType = x.value.ToString();
                            }
                        }
                        if(x.name == "Total Final Payable Amount")
                        {
                            if(x.value != null && x.value != "")
                            {
                                cchisres.paidAmount = x.value.ToString();
                            }
                        }
                        if (x.name == "Priority")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.vchPriority = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.vchPriority = string.Empty;
                            }

                        }
                        if (x.name == "Deduction amount")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.mnyDeduction = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.mnyDeduction = "";
                            }

                        }
                        if (x.name == "Remarks")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.vchRemarks = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.vchRemarks = "";
                            }

                        }
                        if (x.name == "Policy Start Date")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Policy_Start_Date = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Policy_Start_Date = "";
                            }

                        }
                        if (x.name == "Policy Expiry Date")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Policy_End_Date = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Policy_End_Date = "";
                            }

                        }

                        // The same "Patient Name" attribute feeds both Claiment_Name here and
                        // Patient_Name in the next branch.
                        if (x.name == "Patient Name")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Claiment_Name = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Claiment_Name = "";
                            }


                        }
                        if(x.name =="Patient Name")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Patient_Name = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Patient_Name = "";
                            }
                        }
                        // Only null is filtered here, so an empty string is copied and also
                        // becomes the reimbursement intimation date.
                        if(x.name == "Date of Admission" && x.value != null)
                        {
                            cchisres.Date_Of_Admission = x.value.ToString();
                            admissiondate_value = x.value.ToString();
                        }
                        if(x.name == "Date of Discharge")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Date_Of_Discharge = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Date_Of_Discharge = "";
                            }
                        }

                        if (x.name == "Policy Holder Name")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Client_Name = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Client_Name = "";
                            }


                        }
                        // An attribute of this name overrides the amount chosen above. Example:
                        // TotalClaimedAmount "5000" and this attribute "6200" give "6200"; if this
                        // attribute is empty, Claim_Amount falls back to the last cover "Expected
                        // Amount", or "" when that is empty, discarding the "5000".
                        if (x.name == "Total Claimed Amount")
                        {
                            if (x.value == "" || x.value == null)
                            {
                                foreach (ListOfCovers y in getvalu.claimDetail.listOfCovers)
                                {
                                    foreach (CoverSetAttribute z in y.coverSetAttribute)
                                    {
                                        if (z.name == "Expected Amount")
                                        {
                                            if (z.value != null && z.value != "")
                                            {
                                                cchisres.Claim_Amount = z.value.ToString();
                                            }
                                            else if (z.value == null || z.value == "")
                                            {
                                                cchisres.Claim_Amount = "";
                                            }
                                        }
                                        

                                    }
                                   
                                }

                            }
                            else
                            {
                                cchisres.Claim_Amount = x.value.ToString();
                            }


                        }
                        // Hospital_Name and Hospital always receive the same value.
                        if (x.name == "Hospital_Name")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Hospital_Name = x.value.ToString();
                                cchisres.Hospital = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Hospital_Name = "";
                                cchisres.Hospital = "";

                            }


                        }
                        if (x.name == "Hospital Address")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Hospital_Address = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Hospital_Address = "";
                            }


                        }
                        if (x.name == "Hospital City")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Hospital_City = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Hospital_City = "";
                            }


                        }

                        if (x.name == "Product Name")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Product = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Product = "";
                            }


                        }

                        if (x.name == "Plan Name")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Policy_Type = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Policy_Type = "";
                            }


                        }

                        // "CA" means cashless, and the intimation date becomes the last "Probable
                        // DOA" value, null included. "RI" means reimbursement, and the admission
                        // date is used; that date is "" until a "Date of Admission" has been seen,
                        // which the repeated pass resolves. Any other code leaves ClaimType and
                        // Intimation_Date untouched.
                        if (x.name == "Type of Claim")
                        {
                            if (x.value == "CA")
                            {
                                cchisres.ClaimType = "Cashless";
                                foreach (ClaimdetailAttribute ca in getvalu.claimDetail.claimdetailAttribute)
                                {
                                    if (ca.name == "Probable DOA")
                                    {
                                        cchisres.Intimation_Date = ca.value;

                                    }

                                }
                            }
                            if (x.value == "RI")
                            {
                                cchisres.ClaimType = "Reimbursement";
                                cchisres.Intimation_Date = admissiondate_value.ToString();
                            }

                        }
                        if (x.name == "Provisional Diagnosis")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Diagnosis = x.value.ToString();
                            }
                            else if (x.value == null || x.value == "")
                            {
                                cchisres.Diagnosis = "";
                            }

                        }
                        // Unlike most branches, any value that is not a non-empty string, null
                        // included, becomes "".
                        if(x.name == "Total Approved Amount")
                        {
                            if (x.value != null && x.value != "")
                            {
                                cchisres.Approved_Amount = x.value.ToString();
                            }
                            else
                            {
                                cchisres.Approved_Amount = "";
                            }
                        }
                    }
                    // A party code passed by the caller, even an empty string, wins over the
                    // reply. Only null makes the code come from the policyholder relation, where
                    // the last "POLICY-HOL" entry wins and a relation with a null party throws.
                    if (partyCode != null)
                    {
                        cchisres.Client_Code = partyCode;
                    }
                    else
                    {
                        foreach (Relations x in getvalu.claimDetail.relations)
                        {
                            if (x.role == "POLICY-HOL")
                            {
                                if (x.party.partyCode != null && x.party.partyCode != "")
                                {
                                    cchisres.Client_Code = x.party.partyCode.ToString();
                                }
                                else if (x.party.partyCode == null || x.party.partyCode == "")
                                {
                                    cchisres.Client_Code = "";
                                }
                            }
                        }
                    }
                    


                    // Scheme, Recommend_Date, Approved_Date, Document_Flag and isChildClaim are
                    // not mapped from the reply and are always blank on success.
                    cchisres.Scheme = "";




                    cchisres.Recommend_Date = "";




                    cchisres.Approved_Date = "";




                    cchisres.Document_Flag = "";


                    // A fixed document checklist, the same for every claim whatever the reply
                    // holds.
                    cchisres.DocName = "Claim form- duly filled & signed*,Consultations,Discharge summary*,Investigation reports*,Hospital bills*,Pharmacy bills,Indoor case papers & daily Doctors notes,NEFT/Cancelled cheque/bank passbook*,Other,KYC  (This option in case claim amount is equal or more than 1 Lakh)";


                    cchisres.isChildClaim = "";


                    // Follow-up times not created by "BATCHUSER". A null createdBy throws on
                    // Equals, and a null followUpTime throws on ToString.
                    List<string> newlist = new List<string>();

                    foreach (claimFollowUp x in getvalu.claimDetail.claimFollowUp)
                    {
                        if (!x.createdBy.Equals("BATCHUSER"))
                        {
                            newlist.Add(x.followUpTime.ToString());
                        }
                    }

                    // These lists are created anew on every pass of the outer loop, so repeated
                    // passes replace the requirements instead of duplicating them.
                    List<RequirementsArr> reqlists = new List<RequirementsArr>();
                    List<Requirements> reqs = getvalu.claimDetail.requirements;
                    List<Row> rows = new List<Row>();
                    List<Row> newrow = new List<Row>();
                    List<Column> columns = new List<Column>();

                    // Flattens the rows of every requirements block into one list, keeping their
                    // order.
                    foreach (Requirements y in reqs)
                    {
                        rows = y.rows;
                        foreach (Row x in rows)
                        {
                            newrow.Add(x);
                        }
                    }

                    foreach (Row r in newrow)
                    {

                        columns = r.columns;
                        // Only the last column of each row is assumed to carry the child rows. An
                        // empty column list or an empty childRows list gives index -1 and throws
                        // ArgumentOutOfRangeException; a null childRows throws
                        // NullReferenceException.
                        List<ChildRow> childrows = columns[columns.Count - 1].childRows;

                        List<ChildRow> childrows1 = new List<ChildRow>();
                        // Keeps only the last child row group, so the loop below always sees
                        // exactly one group.
                        childrows1.Add(childrows[childrows.Count - 1]);
                        foreach (ChildRow child in childrows1)
                        {
                            List<Row> r2 = child.rows;
                            foreach (Row el in r2)
                            {
                                List<Column> col1 = el.columns;
                                RequirementsArr req = new RequirementsArr();
                                // A requirement is kept only when its columns include a type, a
                                // received date and a status of "NR".
                                bool typeFound = false;
                                bool dateFound = false;
                                bool statusNR = false;
                                foreach (Column cl in col1)
                                {

                                    if (cl.name == "Type of Requirement")
                                    {
                                        req.requirementDetail = cl.value;
                                        typeFound = true;
                                    }
                                    if (cl.name == "Received Date")
                                    {
                                        // The "Received Date" column is stored as raisedDate.
                                        req.raisedDate = cl.value;
                                        dateFound = true;
                                    }
                                    if (cl.name == "Requirement Status")
                                    {
                                        // Only "NR" is stored. If several status columns appear,
                                        // the last one decides: "NR" then "RC" drops the row, "RC"
                                        // then "NR" keeps it.
                                        if (cl.value == "NR")
                                        {
                                            req.requirementStatus = cl.value;
                                            statusNR = true;
                                        }
                                        else
                                        {
                                            statusNR = false;
                                        }


                                    }
                                }

                                if (typeFound == true && statusNR != false && dateFound == true)
                                {
                                    reqlists.Add(req);
                                }


                            }

                        }

                    }
                    cchisres.requirementsArrs = reqlists;

                    cchisres.followUpDate = "";
                    // Parses every collected time with the exact invariant-culture pattern and
                    // keeps the latest as a DateTime, so the order compares real times, not
                    // strings. The result is printed in the same pattern; with no user follow-ups
                    // the field stays "".
                    if (newlist.Count > 0)
                    {
                        DateTime latest = newlist.Select(s => DateTime.ParseExact(s, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)).Max();
                        cchisres.followUpDate = latest.ToString("dd/MM/yyyy HH:mm:ss");
                    }
                }
            }
            else
            {

                // On any code other than "200" the row is blanked field by field so consumers see
                // "" instead of null. Fields not listed here, such as requirementsArrs, healthId,
                // procedures and ICD_Code, are left as response1 created them.
                cchisres.Intermediary_Code = string.Empty;

                cchisres.Policy_Type = string.Empty;

                cchisres.vchPolicyNumber = string.Empty;
                cchisres.Policy_Start_Date = string.Empty;
                cchisres.Policy_End_Date = string.Empty;
                cchisres.Status = string.Empty;
                cchisres.Claiment_Name = string.Empty;

                cchisres.Intimation_Date =string.Empty;
                cchisres.Client_Code =string.Empty;
                cchisres.Client_Name = string.Empty;
                cchisres.Product = string.Empty;
                cchisres.Scheme = string.Empty;
                cchisres.Claim_Number = string.Empty;
                cchisres.SubStatus = string.Empty;
                cchisres.Recommend_Date = string.Empty;
                cchisres.Approved_Date =string.Empty;
                cchisres.Patient_Name = string.Empty;
                cchisres.vchPriority = string.Empty;
                cchisres.Hospital_Name = string.Empty;
                cchisres.Date_Of_Admission = string.Empty;
                cchisres.Date_Of_Discharge =string.Empty;
                cchisres.Claim_Amount = string.Empty;
                cchisres.Approved_Amount = string.Empty;
                cchisres.mnyDeduction = string.Empty;
                cchisres.vchRemarks = string.Empty;
                cchisres.Hospital =string.Empty;
                cchisres.Hospital_Address = string.Empty;
                cchisres.Hospital_City = string.Empty;
                cchisres.Diagnosis = string.Empty;
                cchisres.ClaimType = string.Empty;
                cchisres.Document_Flag = string.Empty;
                cchisres.DocName = string.Empty;
                cchisres.isChildClaim = string.Empty;
                cchisres.followUpDate = string.Empty;
            }
            // Appended on both branches, so every call adds exactly one row.
            responseclaimhis.Response.Add(cchisres);
            return true;
        }
    }

    public class SearchClaimAPIRequest
    {
        /// <summary>
        /// POSTs requestXML as a UTF-8 JSON body to url and sets responseXML to "status_body", for
        /// example "200_{...}", returning true. Any exception returns false and puts only the
        /// exception message in responseXML, without a status prefix.
        /// </summary>
        public bool callsearchclaimApi(string url, string requestXML, ref string responseXML)
        {
            try
            {
                HttpWebRequest searchClaimreq = (HttpWebRequest)WebRequest.Create(url);
                searchClaimreq.Method = "POST";
                searchClaimreq.ProtocolVersion = HttpVersion.Version11;
                searchClaimreq.ContentType = "application/json";
                // ContentLength must equal the encoded byte count, not the character count. For
                // "é" the string length is 1 but UTF-8 uses 2 bytes, and a mismatch makes the
                // write or the request fail.
                searchClaimreq.ContentLength = Encoding.UTF8.GetByteCount(requestXML);
                // Timeout is in milliseconds, so 180000 allows three minutes for the request.
                searchClaimreq.Timeout = 180000;
                // A null Proxy sends the request directly, bypassing any system-configured proxy.
                searchClaimreq.Proxy = null;
                using (var stream = searchClaimreq.GetRequestStream())
                {
                    if (stream == null)
                    {
                        return false;
                    }

                    byte[] byteArray = Encoding.UTF8.GetBytes(requestXML);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();
                }
                // HttpWebRequest.GetResponse throws a WebException for 4xx and 5xx replies, so
                // those end in the catch block, and the prefix built below is normally a success
                // code.
                var searchClaimres = (HttpWebResponse)searchClaimreq.GetResponse();

                int StatusCode = (int)searchClaimres.StatusCode;
                StreamReader sr = new StreamReader(searchClaimres.GetResponseStream(), Encoding.UTF8);
                string strsr = sr.ReadToEnd();
                searchClaimres.Close();
                // The status is joined to the body with "_", so callers split at the first
                // underscore to recover the JSON.
                responseXML = StatusCode + "_" + strsr;
                return true;
            }
            catch (Exception ec)
            {
                responseXML = ec.Message;
                return false;
            }
        }
    }
    public class getClaimAPIRequest
    {
        /// <summary>
        /// GET counterpart of the POST helpers, with no request body; it returns the same
        /// "status_body" string on success and the exception message with false on failure.
        /// </summary>
        public bool callgetApi(string url, ref string responseXML)
        {
            try
            {
                HttpWebRequest getClaimreq = (HttpWebRequest)WebRequest.Create(url);
                getClaimreq.Method = "GET";
                getClaimreq.ProtocolVersion = HttpVersion.Version11;
                getClaimreq.Timeout = 180000;
                getClaimreq.Proxy = null;
                var getClaimres = (HttpWebResponse)getClaimreq.GetResponse();

                int StatusCode = (int)getClaimres.StatusCode;
                StreamReader sr = new StreamReader(getClaimres.GetResponseStream(), Encoding.UTF8);
                string strsr = sr.ReadToEnd();
                getClaimres.Close();
                responseXML = StatusCode + "_" + strsr;
                return true;
            }
            catch (Exception ec)
            {
                responseXML = ec.Message;
                return false;
            }
        }
    }
    public class SearchClaimListAPIRequest
    {
        /// <summary>
        /// Same protocol as callsearchclaimApi: a UTF-8 JSON POST with a three-minute timeout and
        /// no proxy, returning "status_body" on success or the exception message with false.
        /// </summary>
        public bool callsearchclaimlistApi(string url, string requestXML, ref string responseXML)
        {
            try
            {
                HttpWebRequest searchClaimListreq = (HttpWebRequest)WebRequest.Create(url);
                searchClaimListreq.Method = "POST";
                searchClaimListreq.ProtocolVersion = HttpVersion.Version11;
                searchClaimListreq.ContentType = "application/json";
                searchClaimListreq.ContentLength = Encoding.UTF8.GetByteCount(requestXML);
                searchClaimListreq.Proxy = null;
                searchClaimListreq.Timeout = 180000;
                using (var stream = searchClaimListreq.GetRequestStream())
                {
                    if (stream == null)
                    {
                        return false;
                    }

                    byte[] byteArray = Encoding.UTF8.GetBytes(requestXML);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();
                }
                var searchClaimListres = (HttpWebResponse)searchClaimListreq.GetResponse();

                int StatusCode = (int)searchClaimListres.StatusCode;
                StreamReader sr = new StreamReader(searchClaimListres.GetResponseStream(), Encoding.UTF8);
                string strsr = sr.ReadToEnd();
                searchClaimListres.Close();
                responseXML = StatusCode + "_" + strsr;
                return true;
            }
            catch (Exception ec)
            {
                responseXML = ec.Message;
                return false;
            }
        }
    }

    /// <summary>
    /// Separate from Response only by letter case. Here messages is typed object, so the serializer
    /// keeps whatever JSON shape it finds, such as a string, a list or a nested object.
    /// </summary>
    public class response
    {

        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public object messages { get; set; }
    }

    /// <summary>
    /// Search reply. count is an int and fails deserialization if the JSON holds something that is
    /// not a number, while resultCount, typed object, accepts any JSON value.
    /// </summary>
    public class SearchClaimRes
    {
        public List<SearchEntityDetail> searchEntityDetail { get; set; }
        public Response response { get; set; }
        public int count { get; set; }
        public object resultCount { get; set; }
    }

    /// <summary>
    /// One search hit; searchResult carries extra name/value pairs beyond the fixed fields.
    /// </summary>
    public class SearchEntityDetail
    {
        public string policyNumber { get; set; }
        public string proposalNumber { get; set; }
        public string statusCode { get; set; }
        public string statusCodeDescription { get; set; }
       public string inceptionDate { get; set; }
        public string expiryDate { get; set; }
        public string productCode { get; set; }
        public List<SearchResult> searchResult { get; set; }
    }

    public class SearchResult
    {
        public string name { get; set; }
        public string value { get; set; }
    }


    /// <summary>
    /// Request body for listing the claims linked to one party code.
    /// </summary>
    public class SearchPartyClaimListReq
    {
        public String partyCode { get; set; }
    }
    public class SearchClaimListReqMap
    {
        public bool mapsearchClaimList()
        {
            return true;
        }
    }

    /// <summary>
    /// One name/value filter for the advanced claim search.
    /// </summary>
    public class advanceSearch
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// Claim search request body. Every field is optional; null properties still appear in the JSON
    /// that JavaScriptSerializer writes for this object.
    /// </summary>
    public class SearchClaimReq
    {
        public List<advanceSearch> advanceSearch { get; set; }
        public string claimNumber { get; set; }
        public string claimReceivedFromDate { get; set; }
        public string claimReceivedToDate { get; set; }
        public string claimStatus { get; set; }
        public string policyNumber { get; set; }
        public string primaryDiagnosis { get; set; }
        public string product { get; set; }
        public string typeofClaim { get; set; }
    }


    /// <summary>
    /// One entity in the party claim-list reply, pairing an entity number and status with its
    /// product and validity dates.
    /// </summary>
    public class FetchEntityList
    {
        public string entityNumber { get; set; }
        public string relatedStake { get; set; }
        public string entityStatus { get; set; }
        public string productName { get; set; }
        public string commencementDate { get; set; }
        public string expireDate { get; set; }
        public string policyNo { get; set; }
    }

    /// <summary>
    /// Party claim-list reply. It carries its own status fields and an error list instead of the
    /// nested Response block used by the other replies.
    /// </summary>
    public class searchPartyClaimListRes
    {
        public string partyCode { get; set; }
        public string flag { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public List<string> errors { get; set; }
        public List<FetchEntityList> fetchEntityList { get; set; }
    }
}
