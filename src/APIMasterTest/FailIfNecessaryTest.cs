using Microsoft.VisualStudio.TestTools.UnitTesting;
using ACEAPI;

namespace APIMasterTest
{
    [TestClass]
    public class FailIfNecessaryTest : ACEAPITest
    {
        /// <summary>
        /// A call that the API refuses fails the test, naming the returned code
        /// </summary>
        [TestMethod]
        public void RefusedCallFailsTest()
        {
            using (ACEPersons person = new ACEPersons(CreateAndLoginAccessEngine()))
            {
                // LASTNAME is left unset, so Add must be refused, and the failure message must
                // name API_REQUIRED_FIELD_EMPTY_CS.
                AssertFailedException e = Assert.ThrowsExactly<AssertFailedException>(() => FailIfNecessary(person.Add()));
                Assert.Contains(API_RETURN_CODES_CS.API_REQUIRED_FIELD_EMPTY_CS.ToString(), e.Message);
            }
        }
    }
}
