using Microsoft.VisualStudio.TestTools.UnitTesting;
using ACEAPI;

namespace APIMasterTest
{
    /// <summary>
    /// Base class of the API tests: logs in to the access control server and fails the test on a refused call
    /// </summary>
    public class ACEAPITest
    {
        // the test operator's login on the server of this machine
        const string sUser = "APITest";
        const string sPassword = "APITest";
        const string sServer = "localhost";

        /// <summary>
        /// Returns only a logged-in engine: a refused login fails the test here.
        /// </summary>
        public AccessEngine CreateAndLoginAccessEngine()
        {
            AccessEngine eng = new AccessEngine();
            FailIfNecessary(eng.Login(sUser, sPassword, sServer));
            return eng;
        }

        public void SetLastName(ACEPersons pers)
        {
            pers.LASTNAME = "API Test managed person";
        }

        public void FailIfNecessary(API_RETURN_CODES_CS rc)
        {
            // Any code but success fails the test, and the message names the code, e.g. "API call
            // failed: API_REQUIRED_FIELD_EMPTY_CS".
            if (rc != API_RETURN_CODES_CS.API_SUCCESS_CS)
                FailWithErrorText("API call failed: " + rc);
        }

        public void FailWithErrorText(string sText)
        {
            Assert.Fail(sText);
        }

        /// <summary>
        /// Add n authorizations, then get and delete each of them again
        /// </summary>
        public void AddNAuthorizations(int n)
        {
            // A negative n throws here; n = 0 only logs in.
            string[] authIds = new string[n];
            AccessEngine eng = CreateAndLoginAccessEngine();
            using (ACEAuthorizations auth = new ACEAuthorizations(eng))
            {
                for (int i = 0; i < n; i++)
                {
                    auth.NAME = "API Test authorization " + i;
                    FailIfNecessary(auth.Add());
                    authIds[i] = auth.GetAuthorizationId();
                }
                foreach (string sAuthId in authIds)
                {
                    // Get loads the record, so Delete removes that record.
                    FailIfNecessary(auth.Get(sAuthId));
                    FailIfNecessary(auth.Delete());
                }
            }
        }
    }
}
