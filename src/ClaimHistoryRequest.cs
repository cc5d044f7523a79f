/*
 * Carries five string fields for a claim history lookup; none has a default, so any field left
 * unset stays null.
 */
namespace DorriRix
{
    public class ClaimHistoryRequest
    {

        public string ClientCode
        {
            get;set;
        }

        public string PolicyNumber1
        {
            get; set;
        }

        public string ClaimNumber
        {
            get; set;
        }

        public string FamilyId
        {
            get; set;
        }

        public string MemberCode
        {
            get; set;
        }
       
    }
}
