// Stand-in for the managed ACE API and its access control server: the server's records are kept in the memory of the running process.
using static ACEAPI.API_RETURN_CODES_CS;

namespace ACEAPI
{
    public enum ACEMaritalStateT { MARITAL_UNSETTLED, MARITAL_MARRIED, MARITAL_COHABITATION }
    public enum ACEPersonIdentModeT { PI_NONE, PI_PHOTO, PI_IRIS }
    public enum ACECardTypeT { CT_LFID, CT_WIEGAND }
    public enum ACECardVariationT { CV_WG26, CV_WG37, CV_WG40 }

    public class ACEPersons : ACERecord<ACEPersons>
    {
        public string LASTNAME, PHONEPRIVATE;
        public ACEMaritalStateT MARITALSTATUS;
        public ACEPersonIdentModeT IDENTIFICATIONMODE;
        public int HEIGHT;
        public System.DateTime? DATELASTCARD;
        public ACEBoolT PERMOPEN = new ACEBoolT(), REMOTECTRL1 = new ACEBoolT(), REMOTECTRL2 = new ACEBoolT();

        public ACEPersons(AccessEngine eng) : base(eng) { }
        protected override string RequiredField => LASTNAME;
        public string GetPersonId() => Id;

        public API_RETURN_CODES_CS AddCard(string cardId)
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            ACECards card = ACECards.Stored(cardId);
            if (card == null || Stored(Id) == null) return API_RECORD_NOT_FOUND_CS;
            card.PERSID = Id;
            return API_SUCCESS_CS;
        }

        public API_RETURN_CODES_CS RemoveCard(string cardId)
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            ACECards card = ACECards.Stored(cardId);
            if (Id == null || card?.PERSID != Id) return API_CARD_NOT_ASSIGNED_CS;
            card.PERSID = null;
            return API_SUCCESS_CS;
        }

        public API_RETURN_CODES_CS RemoveAllCards()
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            foreach (ACECards card in ACECards.AllStored)
                if (card.PERSID == Id)
                    card.PERSID = null;
            return API_SUCCESS_CS;
        }

        // Creates a mobile card for the person persId and gives it to that person; cardId receives the new card's id.
        public API_RETURN_CODES_CS AutoCreateMobileCard(string persId, ref string cardId)
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            if (Stored(persId) == null) return API_RECORD_NOT_FOUND_CS;
            using (ACECards card = new ACECards(m_eng) { CARDNO = "MOBILE-" + persId, PERSID = persId })
            {
                API_RETURN_CODES_CS rc = card.Add();
                cardId = card.GetCardId();
                return rc;
            }
        }
    }

    public class ACECards : ACERecord<ACECards>
    {
        public string CARDNO, CODEDATA, PERSID;
        public ACECardTypeT CODETYPE;
        public int CODELEN, CODELEN2;
        public ACECardVariationT CODEVAR, CODEVAR2;

        public ACECards(AccessEngine eng) : base(eng) { }
        protected override string RequiredField => CARDNO;
        public string GetCardId() => Id;
    }

    public class ACEAuthorizations : ACERecord<ACEAuthorizations>
    {
        public string NAME;

        public ACEAuthorizations(AccessEngine eng) : base(eng) { }
        protected override string RequiredField => NAME;
        public string GetAuthorizationId() => Id;
    }
}
