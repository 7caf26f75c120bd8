/*
 * Exercises the ACEAPI person, card and visitor objects end to end against an engine obtained from
 * CreateAndLoginAccessEngine. Most tests follow one round trip: fill fields on one object, Add it,
 * read the stored record back into a second object with Get using the new id, compare, change
 * fields, Update, read and compare again, and finally Delete. The ids returned by GetPersonId,
 * GetCardId and GetVisitorId exist only after Add, so Add must always come before any Get, Update,
 * card link or Delete. Three visitor helpers work as a set: one fills almost every field, one
 * snapshots fields into a spare object, and one compares two objects field by field.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ACEAPI;

namespace APIMasterTest
{
    /// <summary>
    /// Test class whose engine login, result checking (FailIfNecessary), failure reporting
    /// (FailWithErrorText), SetLastName and AddNAuthorizations are all inherited, since none of
    /// them is declared here; no state is kept between tests, and every test builds its own
    /// objects.
    /// </summary>
    [TestClass]
    public class UnitTest : ACEAPITest  
    {
        /// <summary>
        /// Add and Delete Person with AutoCreateMobileCard
        /// </summary>
        [TestMethod]
        public void ManagedAutoCreateMobileCard()
        {
            // pAdd only aliases the using variable below, so it refers to a disposed object once
            // the using block closes and must not be used after it.
            ACEPersons pAdd = null;
            // Receives the card string produced by the helper; it is the only link to the mobile
            // card needed later to remove it.
            string sCard;

            // The person object is constructed with this engine, so the login must succeed before
            // anything else in the test.
            AccessEngine eng = CreateAndLoginAccessEngine();
            // The using block disposes the person object at its end, after Delete has already run
            // inside the block.
            using (ACEPersons person = new ACEPersons(eng))
            {
                // From here on all calls go through pAdd.
                pAdd = person;
                // SetLastName prepares the record before Add; other tests assign LASTNAME directly
                // instead.
                SetLastName(pAdd);
                // Add has to run first, because GetPersonId on the next line needs the id of the
                // stored person.
                FailIfNecessary(pAdd.Add());
                // The helper asks the engine to create a mobile card for this person id and hands
                // back the card string it reports.
                sCard = PersonsAutoCreateMobileCardManaged(pAdd.GetPersonId());
                // The card is detached using the string from the helper before the person itself
                // is deleted.
                FailIfNecessary(pAdd.RemoveCard(sCard));
                // Deleting the person last means the card removal above still finds an existing
                // person.
                FailIfNecessary(pAdd.Delete());
            }
        }
 


        /// <summary>
        /// Walks the marital status of a person through three values, cohabitation at Add, then
        /// married, then unsettled, reading the record back after each step.
        /// </summary>
        [TestMethod]
        public void PersonsManagedMaritalState()
        {
            // pAdd writes and pGet only reads, so every comparison sets a value held in memory
            // against one freshly loaded from the store.
            ACEPersons pAdd = null;
            ACEPersons pGet = null;
            // Both person objects share this one engine.
            AccessEngine eng = CreateAndLoginAccessEngine();
           
            using (ACEPersons person = new ACEPersons(eng))
                using (ACEPersons personGet = new ACEPersons(eng))
                {
                    // pAdd and pGet alias the two using variables and become unusable once the
                    // block ends.
                    pAdd = person;
                    pGet = personGet;
                    // A fixed last name is given here instead of calling SetLastName.
                    pAdd.LASTNAME = "API Test managed MARITALSTATE";
                    pAdd.MARITALSTATUS = ACEMaritalStateT.MARITAL_COHABITATION;
                    // Add stores the cohabitation value set just above; its id is then used for
                    // every Get in this test.
                    FailIfNecessary(pAdd.Add());
                    // Get loads the stored record into the second object, so the check below sees
                    // what was persisted, not pAdd's own field.
                    FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                    // After Add, the stored value is checked against the literal enum value.
                    if (pGet.MARITALSTATUS != ACEMaritalStateT.MARITAL_COHABITATION)
                        FailWithErrorText("AddPerson:MARITALSTATUS different");

                    // Switching to married tests that Update overwrites a value that was already
                    // stored.
                    pAdd.MARITALSTATUS = ACEMaritalStateT.MARITAL_MARRIED;
                    // The return of Update is not passed to FailIfNecessary here, so the re-read
                    // and comparison that follow are the only check of this step.
                    pAdd.Update();
                    FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                    // The first check compares against the literal value, the second against
                    // pAdd's field, so a change to pAdd caused by Update would also show.
                    if (pGet.MARITALSTATUS != ACEMaritalStateT.MARITAL_MARRIED)
                        FailWithErrorText("UpdatePerson:MARITALSTATUS different");
                    if (pGet.MARITALSTATUS != pAdd.MARITALSTATUS)
                        FailWithErrorText("UpdatePerson:MARITALSTATUS different");
                    // Third value, unsettled, stored through another Update.
                    pAdd.MARITALSTATUS = ACEMaritalStateT.MARITAL_UNSETTLED; ;
                    pAdd.Update();
                    FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                    // The last step compares only the two objects, not a literal value.
                    if (pAdd.MARITALSTATUS != pGet.MARITALSTATUS)
                        FailWithErrorText("UpdatePerson:MARITALSTATUS different");
                    
                    // Delete runs inside the using block, before both objects are disposed.
                    FailIfNecessary(pAdd.Delete());
                }
        }

      
        /// <summary>
        /// Round trip of the private phone string of a person: one value at Add, a different one at
        /// Update, each read back and compared.
        /// </summary>
        [TestMethod]
        public void PersonsManagedPhonePrivate()
        {
            // pAdd writes and pGet reads, as in the other person tests.
            ACEPersons pAdd = null;
            ACEPersons pGet = null;
            AccessEngine eng = CreateAndLoginAccessEngine();
            string sPhonePrivate, sPhonePrivateVar;
            using (ACEPersons person = new ACEPersons(eng))
                using (ACEPersons personGet = new ACEPersons(eng))
                {
                    pAdd = person;
                    pGet = personGet;
                    // The space is part of the value; comparisons use string equality, so it must
                    // come back exactly as written.
                    sPhonePrivate = "0241 12345";
                    pAdd.LASTNAME = "API managed PHONEPRIVATE";
                    pAdd.PHONEPRIVATE = sPhonePrivate;
                    // Add stores the first phone value together with the fixed last name.
                    FailIfNecessary(pAdd.Add());
                    FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                    // Two checks: stored against pAdd's field and stored against the literal, so a
                    // change to either side would be caught.
                    if (pGet.PHONEPRIVATE != pAdd.PHONEPRIVATE)
                        FailWithErrorText("AddPerson:PHONEPRIVATE different");
                    if (pGet.PHONEPRIVATE != sPhonePrivate)
                        FailWithErrorText("AddPerson:PHONEPRIVATE different");

                    // A second, different value makes sure the Update really replaces the stored
                    // string.
                    sPhonePrivateVar = "0241 67890";
                    pAdd.PHONEPRIVATE = sPhonePrivateVar;
                    // The Update result is not checked here; the re-read below decides whether the
                    // change was stored.
                    pAdd.Update();
                    FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                    // Same pair of checks as after Add, now against the updated value.
                    if (pGet.PHONEPRIVATE != pAdd.PHONEPRIVATE)
                        FailWithErrorText("UpdatePerson:PHONEPRIVATE different");
                    if (pGet.PHONEPRIVATE != sPhonePrivateVar)
                        FailWithErrorText("UpdatePerson:PHONEPRIVATE different");
                    // The record is deleted before the objects are disposed.
                    FailIfNecessary(pAdd.Delete());
                }
            
        }


        /// <summary>
        /// Checks the PERMOPEN flag of a person: the initial value after Add, then true, then
        /// false, each compared between writer and reader.
        /// </summary>
        [TestMethod]
        public void PersonsManagedTestPermopen()
        {
            // pAdd writes and pGet reads.
            ACEPersons pAdd = null;
            ACEPersons pGet = null;
            // Both person objects use this engine.
            AccessEngine eng = CreateAndLoginAccessEngine();

            using (ACEPersons person = new ACEPersons(eng))
            using (ACEPersons personGet = new ACEPersons(eng))
            {
                pAdd = person;
                pGet = personGet;
                // No PERMOPEN value is set before Add, so the first comparison covers whatever
                // initial value the new object carries.
                SetLastName(pAdd);
                FailIfNecessary(pAdd.Add());
                // The reader loads the stored record before any flag comparison.
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                // Value() reads the flag as a boolean on both sides; only equality is required,
                // not a particular value.
                if (pAdd.PERMOPEN.Value() != pGet.PERMOPEN.Value())
                    FailWithErrorText("AddPerson:Permopen different");

                // SetValue changes the flag in memory only; the following Update writes it.
                pAdd.PERMOPEN.SetValue(true);
                pAdd.Update();
                // Re-reading after each Update makes sure the comparison sees stored data.
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                if (pAdd.PERMOPEN.Value() != pGet.PERMOPEN.Value())
                    FailWithErrorText("UpdatePerson:Permopen different");

                // Switching back to false makes sure both directions of the change are stored.
                pAdd.PERMOPEN.SetValue(false);
                pAdd.Update();
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                if (pAdd.PERMOPEN.Value() != pGet.PERMOPEN.Value())
                    FailWithErrorText("UpdatePerson:Permopen different");
                // Delete comes last, inside the using block.
                FailIfNecessary(pAdd.Delete());
            }
        }


       
        /// <summary>
        /// Checks REMOTECTRL1: set to true before Add so a non-initial value is stored on creation,
        /// then false through Update.
        /// </summary>
        [TestMethod]
        public void PersonsManagedTestRemoteCtrl1()
        {
            // pAdd writes and pGet reads.
            ACEPersons pAdd = null;
            ACEPersons pGet = null;
            AccessEngine eng = CreateAndLoginAccessEngine();

            using (ACEPersons person = new ACEPersons(eng))
            using (ACEPersons personGet = new ACEPersons(eng))
            {
                pAdd = person;
                pGet = personGet;
                SetLastName(pAdd);
                // The flag is set before Add, so this test covers the value being written on
                // creation rather than only on update.
                pAdd.REMOTECTRL1.SetValue(true);
                FailIfNecessary(pAdd.Add());
                // Reads back the stored record for the first comparison.
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                // Compares the in-memory flag of the writer with the stored flag loaded by the
                // reader.
                if (pAdd.REMOTECTRL1.Value() != pGet.REMOTECTRL1.Value())
                    FailWithErrorText("AddPerson:RemoteCtrl1 different");

                // False is then written with Update, whose result, unlike in the marital and phone
                // tests, is passed to FailIfNecessary.
                pAdd.REMOTECTRL1.SetValue(false);
                FailIfNecessary(pAdd.Update());
                // A second read is needed because pGet still holds the values from the first Get.
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                if (pAdd.REMOTECTRL1.Value() != pGet.REMOTECTRL1.Value())
                    FailWithErrorText("UpdatePerson:RemoteCtrl1 different");
                // The record is removed before disposal.
                FailIfNecessary(pAdd.Delete());
            }
        }

  
        /// <summary>
        /// Same pattern as the REMOTECTRL1 test, applied to REMOTECTRL2: true on Add, false on
        /// Update.
        /// </summary>
        [TestMethod]
        public void PersonsManagedTestRemoteCtrl2()
        {
            // pAdd writes and pGet reads.
            ACEPersons pAdd = null;
            ACEPersons pGet = null;
            AccessEngine eng = CreateAndLoginAccessEngine();

            using (ACEPersons person = new ACEPersons(eng))
            using (ACEPersons personGet = new ACEPersons(eng))
            {
                pAdd = person;
                pGet = personGet;
                SetLastName(pAdd);
                // Set before Add, so a non-initial value is stored when the record is created.
                pAdd.REMOTECTRL2.SetValue(true);
                FailIfNecessary(pAdd.Add());
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                // Writer and reader must agree after Add.
                if (pAdd.REMOTECTRL2.Value() != pGet.REMOTECTRL2.Value())
                    FailWithErrorText("AddPerson:RemoteCtrl2 different");

                // Update stores false and its result is checked.
                pAdd.REMOTECTRL2.SetValue(false);
                FailIfNecessary(pAdd.Update());
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                // Writer and reader must agree again after the re-read.
                if (pAdd.REMOTECTRL2.Value() != pGet.REMOTECTRL2.Value())
                    FailWithErrorText("UpdatePerson:RemoteCtrl2 different");
                // The record is deleted inside the using block.
                FailIfNecessary(pAdd.Delete());
            }
        }


        /// <summary>
        /// Checks the identification mode of a person: the initial mode after Add, then PI_PHOTO
        /// after Update.
        /// </summary>
        [TestMethod]
        public void PersonsManagedTestIdentificationmode()
        {
            // pAdd writes and pGet reads.
            ACEPersons pAdd = null;
            ACEPersons pGet = null;
            AccessEngine eng = CreateAndLoginAccessEngine();

            using (ACEPersons person = new ACEPersons(eng))
            using (ACEPersons personGet = new ACEPersons(eng))
            {
                pAdd = person;
                pGet = personGet;
                SetLastName(pAdd);
                // No mode is set before Add, so the first comparison covers the initial value.
                FailIfNecessary(pAdd.Add());
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                // Only agreement between writer and stored record is required, not a specific
                // mode.
                if (pAdd.IDENTIFICATIONMODE != pGet.IDENTIFICATIONMODE)
                    FailWithErrorText("AddPerson:IdentificationCode different");

                // PI_PHOTO becomes the new mode.
                pAdd.IDENTIFICATIONMODE = ACEPersonIdentModeT.PI_PHOTO;
                // HEIGHT is changed in the same Update but is never compared in this test.
                pAdd.HEIGHT = 180;
                FailIfNecessary(pAdd.Update());
                // The reread is what shows whether the new mode was stored.
                FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                if (pAdd.IDENTIFICATIONMODE != pGet.IDENTIFICATIONMODE)
                    FailWithErrorText("UpdatePerson:IdentificationCode different");
                // Cleanup deletes the person.
                FailIfNecessary(pAdd.Delete());
            }
        }


        /// <summary>
        /// Round trip of DATELASTCARD on a person with a full date and time, including seconds, at
        /// Add and after moving it one year forward.
        /// </summary>
        [TestMethod]
        public void PersonsManagedDateLastcard()
        {
            // pAdd writes and pGet reads.
            ACEPersons pAdd = null;
            ACEPersons pGet = null;
            // dt holds the expected value for each comparison and is moved forward before the
            // Update.
            DateTime dt;
            AccessEngine eng= CreateAndLoginAccessEngine();
            
            using (ACEPersons person = new ACEPersons(eng))
            using (ACEPersons personGet = new ACEPersons(eng))
                    
                        {
                            pAdd = person;
                            pGet = personGet;
                            // 1 December 2018, 09:19:29; DateTime equality compares ticks, so the
                            // stored value has to keep the seconds exactly.
                            dt = new DateTime(2018, 12, 01, 9, 19, 29);
                            pAdd.LASTNAME = "Person API MANAGED dateTime";
                            // The date is set before Add, so it is written on creation.
                            pAdd.DATELASTCARD = dt;
                            FailIfNecessary(pAdd.Add());
                            FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                            // Checks both objects: the reader against the stored value, and pAdd
                            // to confirm Add left its own field at dt.
                            if (!object.Equals(pGet.DATELASTCARD, dt) || !object.Equals(pAdd.DATELASTCARD, dt))
                                FailWithErrorText("AddPerson MANAGED:dateLastCard different");

                            // One year later gives 1 December 2019, 09:19:29, with the time of day
                            // unchanged.
                            dt = dt.AddYears(1);
                            pAdd.DATELASTCARD = dt;
                            // The Update result is not checked; the reread and comparison below
                            // decide whether the change was stored.
                            pAdd.Update();
                            FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                            // Same two-sided check with the shifted date.
                            if (!object.Equals(pGet.DATELASTCARD, dt) || !object.Equals(pAdd.DATELASTCARD, dt))
                                FailWithErrorText("UpdatePerson MANAGED:dateLastCard different");
                            // The person is deleted.
                            FailIfNecessary(pAdd.Delete());

                        }
        }


        /// <summary>
        /// Checks the card code fields: initial values on a card with only number and data set,
        /// explicit values on a second card linked to a person, and changed values after Update.
        /// </summary>
        [TestMethod]
        public void PersonsManagedTestCardCodeVar()
        {
            // card gets explicit code fields, cardDef keeps its initial ones, and cardDB is only
            // used to re-read stored cards.
            ACECards card = null;
            ACECards cardDef = null;
            ACECards cardDB = null;
            // pAdd is the person both cards are linked to; pGet reads it back.
            ACEPersons pAdd = null;
            ACEPersons pGet = null;
            // Holds the person id for comparing with the card's stored PERSID.
            string sPersId;
            AccessEngine eng = CreateAndLoginAccessEngine();
           
            using (ACEPersons person = new ACEPersons(eng))
            using (ACECards cards = new ACECards(eng))
            using (ACECards cardsDef = new ACECards(eng))
            using (ACEPersons personGet = new ACEPersons(eng))
                using (ACECards cardsDB = new ACECards(eng))
                {
                    pAdd = person;
                    cardDef = cardsDef;
                    card = cards;
                    pGet = personGet;
                    cardDB = cardsDB;
                    // Only number and code data are set, so CODETYPE, CODELEN, CODEVAR, CODELEN2
                    // and CODEVAR2 keep whatever values the new object starts with.
                    cardDef.CARDNO = "12345999";
                    cardDef.CODEDATA = "12345999";
                    // cardDef must be added before GetCardId can give an id to read back.
                    FailIfNecessary(cardDef.Add());
                    // The comparisons that follow require that the stored code fields match the
                    // initial values held by the unsaved object.
                    FailIfNecessary(cardDB.Get(cardDef.GetCardId()));
                    if (cardDB.CODETYPE != cardDef.CODETYPE)
                        FailWithErrorText("cardDB.CODETYPE and cardDef.CODETYPE different");
                    if (cardDB.CODELEN != cardDef.CODELEN)
                        FailWithErrorText("cardDB.CODELEN and cardDef.CODELEN different");
                    if (cardDB.CODEVAR != cardDef.CODEVAR)
                        FailWithErrorText("cardDB.CODEVAR and cardDef.CODEVAR different");
                    if (cardDB.CODELEN2 != cardDef.CODELEN2)
                        FailWithErrorText("cardDB.CODELEN and cardDef.CODELEN different");
                    if (cardDB.CODEVAR2 != cardDef.CODEVAR2)
                        FailWithErrorText("cardDB.CODEVAR and cardDef.CODEVAR different");
                    //Add Person
                   
                    SetLastName(pAdd);
                    // The person is added first so that it has an id when the cards are linked to
                    // it.
                    FailIfNecessary(pAdd.Add());
                    // Explicit values for every code field, all different from each other, so a
                    // swap between the first and second set would fail the comparisons.
                    card.CARDNO = "12349999";
                    card.CODEDATA = "12349999";
                    card.CODELEN = 11;
                    card.CODELEN2 = 22;
                    card.CODEVAR = ACECardVariationT.CV_WG26;
                    card.CODEVAR2 = ACECardVariationT.CV_WG40;
                    card.CODETYPE = ACECardTypeT.CT_LFID;
                    // The card must be stored before AddCard can link it by id.
                    FailIfNecessary(card.Add());
                    // Both the explicit card and the initial card are linked to the same person.
                    FailIfNecessary(pAdd.AddCard(card.GetCardId()));
                    FailIfNecessary(pAdd.AddCard(cardDef.GetCardId()));
                    //Get Person
                    FailIfNecessary(pGet.Get(pAdd.GetPersonId()));
                    // Reloads the explicit card to check its person link and code fields.
                    FailIfNecessary(cardDB.Get(card.GetCardId()));
                    // The person id is taken after both links, from pAdd.
                    sPersId = pAdd.GetPersonId();

                   
                    // A stored PERSID equal to the person's id shows that AddCard wrote the link
                    // to the card record.
                    if (cardDB.PERSID != sPersId)
                        FailWithErrorText("card.personid and person.getPetsonId different");
                    // Each code field stored with the card must equal what was set before its Add.
                    if (cardDB.CODETYPE != card.CODETYPE)
                        FailWithErrorText("cardDB.CODETYPE and card.CODETYPE different");
                    if (cardDB.CODELEN != card.CODELEN)
                        FailWithErrorText("cardDB.CODELEN and card.CODELEN different");
                    if (cardDB.CODEVAR != card.CODEVAR)
                        FailWithErrorText("cardDB.CODEVAR and card.CODEVAR different");
                    if (cardDB.CODELEN2 != card.CODELEN2)
                        FailWithErrorText("cardDB.CODELEN and card.CODELEN different");
                    if (cardDB.CODEVAR2 != card.CODEVAR2)
                        FailWithErrorText("cardDB.CODEVAR and card.CODEVAR different");
                    //change codetype
                    FailIfNecessary(card.Get(card.GetCardId()));
                    // After reloading card from the store, every code field is changed: 11 to 19,
                    // 22 to 29, LFID to WIEGAND, WG26 to WG40, and WG40 to WG37.
                    card.CODELEN = 19;
                    card.CODELEN2 = 29;
                    card.CODETYPE = ACECardTypeT.CT_WIEGAND;
                    card.CODEVAR = ACECardVariationT.CV_WG40;
                    card.CODEVAR2 = ACECardVariationT.CV_WG37;
                    // Update writes the changed code fields and its result is checked.
                    FailIfNecessary(card.Update());
                    // cardDB is reused to read the updated card.
                    FailIfNecessary(cardDB.Get(card.GetCardId()));
                    // All five code fields are compared again after the change.
                    if (cardDB.CODETYPE != card.CODETYPE)
                        FailWithErrorText("cardDB.CODETYPE and card.CODETYPE different");
                    if (cardDB.CODELEN != card.CODELEN)
                        FailWithErrorText("cardDB.CODELEN and card.CODELEN different");
                    if (cardDB.CODEVAR != card.CODEVAR)
                        FailWithErrorText("cardDB.CODEVAR and card.CODEVAR different");
                    if (cardDB.CODELEN2 != card.CODELEN2)
                        FailWithErrorText("cardDB.CODELEN and card.CODELEN different");
                    if (cardDB.CODEVAR2 != card.CODEVAR2)
                        FailWithErrorText("cardDB.CODEVAR and card.CODEVAR different");


                    // Both cards are unlinked from the person before any record is deleted.
                    FailIfNecessary(pAdd.RemoveAllCards());
                    // Cards are deleted before the person, each result checked.
                    FailIfNecessary(card.Delete());
                    FailIfNecessary(cardDef.Delete());
                    // The person goes last, once no card is linked to it.
                    FailIfNecessary(pAdd.Delete());
                }
        }

        //visitor with fill everything
        public void visitorManagedFillAllFields(ACEVisitors vis, bool visUpdate)
        {
            // Fills almost every visitor field with recognisable values: strings are the field
            // name, with the suffix -U in update mode, and every date-time is derived from one
            // base value so each field holds a distinct value.
            DateTime dt;
            // Empty in add mode, so string fields hold just their field name there.
            string upd = "";
            // Base date 15 January 2019, 10:30:00; in update mode it moves one year ahead, to 15
            // January 2020, 10:30:00.
            dt = new DateTime(2019, 1, 15, 10, 30, 0);
            // One date-only value, used for date of birth, first registration and ID validity.
            ACEDateT datet = new ACEDateT();
            // Set takes day, month and year in that order, as the copy helper's calls show, so
            // this is 24 December 1991 in both modes.
            datet.Set(24, 12, 1991);
            // In update mode every string gets the -U suffix and the base date moves a year, so an
            // Update changes nearly every field; for example CITY becomes CITY-U.
            if (visUpdate)
            {
                upd = "-U";
                dt = dt.AddYears(1);
            }
            vis.ACTIVITY = "ACTIVITY" + upd;
            vis.ADDITIONALLASTNAME = "ADDITIONALLASTNAME" + upd;
            vis.ARISTOCRAY = "ARISTOCRAY" + upd;
            // Each date-time field gets its own offset from the base: arrival +0, arrival expected
            // +1, authorised from +2, until +3, last card +4, departure +5, departure expected +6
            // days, e.g. departure is 20 January 2019 in add mode.
            DateTime ArrDate = dt.AddDays(0);
            vis.ARRIVALDATE=ArrDate;
            DateTime ArrExpDate = dt.AddDays(1);
            vis.ARRIVALEXPECTED = ArrExpDate;
            vis.ATTENDANT = "ATTENDANT" + upd;
            DateTime authFromDate = dt.AddDays(2);
            vis.AUTHFROM = authFromDate;
            DateTime authUntilDate = dt.AddDays(3);
            vis.AUTHUNTIL = authUntilDate;
            vis.CENTRALOFFICE = "CENTRALOFFICE" + upd;
            vis.CITY = "CITY" + upd;
            vis.CITYOFBIRTH = "CITYOFBIRTH" + upd;
            vis.COSTCENTRE = "COSTCENTRE" + upd;
            vis.COUNTRY = "COUNTRY" + upd;
            DateTime datelastcard = dt.AddDays(4);
            vis.DATELASTCARD=datelastcard;
            // Unlike the date-time fields, the three date-only fields do not depend on the mode.
            vis.DATEOFBIRTH = datet;
            DateTime departDate = dt.AddDays(5);
            vis.DEPARTDATE = departDate;
            DateTime departExpDate = dt.AddDays(6);
            vis.DEPARTEXPECTED = departExpDate;
            vis.DEPARTMATTEND = "DEPARTMATTEND" + upd;
            vis.DEPARTMENT = "DEPARTMENT" + upd;
            // This value is replaced further down, where EXTOPENTIME is set again from visUpdate.
            vis.EXTOPENTIME.SetValue(true);
            vis.EMAIL = "EMAIL" + upd;
            vis.FAXOFFICE = "FAXOFFICE" + upd;
            vis.FAXPRIVATE = "FAXPRIVATE" + upd;
            vis.FIRSTNAME = "FIRSTNAME" + upd;
            vis.FIRSTREGISTRATION = datet;
            // Follows the mode: false in add mode, true in update mode.
            vis.GLOBALLYADMINISTERED.SetValue(visUpdate);
            // Overrides the earlier true, so after a fill EXTOPENTIME is false in add mode and
            // true in update mode.
            vis.EXTOPENTIME.SetValue(visUpdate);
            vis.GRADE = "GRADE" + upd;
            // Each branch sets height, identification mode and identified-by to different values,
            // so an Update changes all three: 190, PI_IRIS and VI_PICTURE on add, then 180,
            // PI_PHOTO and VI_IDENT.
            if (visUpdate)
            {
                vis.HEIGHT=180;
                vis.IDENTIFICATIONMODE=ACEPersonIdentModeT.PI_PHOTO;
                vis.IDENTIFIEDBY=ACEVisitorIdentifyT.VI_IDENT;
            }
            else
            {
                vis.HEIGHT=190;
                vis.IDENTIFICATIONMODE=ACEPersonIdentModeT.PI_IRIS;
                vis.IDENTIFIEDBY=ACEVisitorIdentifyT.VI_PICTURE;
            }
            vis.IDENTPAPER = "IDENTPAPER" + upd;
            vis.IDNUMBER = "IDNUMBER" + upd;
            vis.IDVALIDUNTIL = datet;
            vis.JOB = "JOB" + upd;
            // With the suffix this is "Visitor API managed " on add and "Visitor API managed -U"
            // on update.
            vis.LASTNAME = "Visitor API managed " + upd;
            vis.LAYOUT = "LAYOUT" + upd;
            vis.LOCATION = "LOCATION" + upd;
            vis.MAIDENNAME = "MAIDENNAME" + upd; ;
            // Cohabitation in update mode, unsettled in add mode.
            if (visUpdate)
                vis.MARITALSTATUS = ACEMaritalStateT.MARITAL_COHABITATION;
            else
                vis.MARITALSTATUS = ACEMaritalStateT.MARITAL_UNSETTLED;
            vis.NATIONALITY = "NATIONALITY" + upd;
            vis.NUMBERPLATE = "NUMBERPLATE" + upd;
            vis.PASSPORTNO = "PASSPORTNO" + upd;
            vis.PERSCODE = "PERSCODE" + upd;
            vis.PERSNO = "PERSNO" + upd;
            vis.PHONEMOBILE = "PHONEMOBILE" + upd;
            vis.PHONEOFFICE = "PHONEOFFICE" + upd;
            vis.PHONEOTHER = "PHONEOTHER" + upd;
            vis.PHONEPRIVATE = "PHONEPRIVATE" + upd;
            vis.REASON = "REASON" + upd;
            vis.REASONACTIVITY = "REASONACTIVITY" + upd;
            vis.REASONSTAY = "REASONSTAY" + upd;
            vis.REMARK = "REMARK" + upd;
            vis.REMARKS = "REMARKS" + upd;
            // RESEARCH follows the mode like GLOBALLYADMINISTERED.
            vis.RESEARCH.SetValue(visUpdate);
            // The RESERVE1 to RESERVE10 values are set here but are neither copied by the copy
            // helper nor checked by the compare helper.
            vis.RESERVE1 = "RESERVE1" + upd;
            vis.RESERVE2 = "RESERVE2" + upd;
            vis.RESERVE3 = "RESERVE3" + upd;
            vis.RESERVE4 = "RESERVE4" + upd;
            vis.RESERVE5 = "RESERVE5" + upd;
            vis.RESERVE6 = "RESERVE6" + upd;
            vis.RESERVE7 = "RESERVE7" + upd;
            vis.RESERVE8 = "RESERVE8" + upd;
            vis.RESERVE9 = "RESERVE9" + upd;
            vis.RESERVE10 = "RESERVE10" + upd;
            // SEX_INDETERMINATE in update mode, NONEXIST_VALUE in add mode.
            if (visUpdate)
                vis.SEX = ACESexT.SEX_INDETERMINATE;
            else
                vis.SEX = ACESexT.NONEXIST_VALUE;
            vis.STREETHOUSENO = "STREETHOUSENO" + upd;

            vis.WEBPAGEURL = "WEBPAGEURL" + upd;
            vis.ZIPCODE = "ZIPCODE" + upd;
        }

        //Copies all data from visSource to visCopy
        public void visitorManagedCopyAllFields(ACEVisitors visSource, ACEVisitors visCopy)
        {
            // Snapshots visSource's field values into visCopy one by one, covering nearly all
            // fields the compare helper checks, so the snapshot can later be compared with the
            // source.
            visCopy.ACTIVITY=visSource.ACTIVITY;
            visCopy.ADDITIONALLASTNAME=visSource.ADDITIONALLASTNAME;
            visCopy.ARISTOCRAY=visSource.ARISTOCRAY;
            visCopy.ARRIVALDATE=visSource.ARRIVALDATE;
            visCopy.ARRIVALEXPECTED=visSource.ARRIVALEXPECTED;
            visCopy.ATTENDANT=visSource.ATTENDANT;
            // ATTENDANTID, CLIENTID and COMPANYID are not set by the fill helper, so they copy
            // whatever values the source already holds.
            visCopy.ATTENDANTID=visSource.ATTENDANTID;
            visCopy.AUTHFROM=visSource.AUTHFROM;
            visCopy.AUTHUNTIL=visSource.AUTHUNTIL;
            visCopy.CENTRALOFFICE=visSource.CENTRALOFFICE;
            visCopy.CITY=visSource.CITY;
            visCopy.CITYOFBIRTH=visSource.CITYOFBIRTH;
            visCopy.CLIENTID=visSource.CLIENTID;
            visCopy.COMPANYID=visSource.COMPANYID;
            visCopy.COSTCENTRE=visSource.COSTCENTRE;
            visCopy.COUNTRY=visSource.COUNTRY;
            visCopy.DATELASTCARD=visSource.DATELASTCARD;
            // Date-only values are copied by calling Set with day, month and year read from the
            // source, instead of assigning the object.
            visCopy.DATEOFBIRTH.Set(visSource.DATEOFBIRTH.m_iDay, visSource.DATEOFBIRTH.m_iMonth, visSource.DATEOFBIRTH.m_iYear);
            visCopy.DEPARTDATE=visSource.DEPARTDATE;
            visCopy.DEPARTEXPECTED=visSource.DEPARTEXPECTED;
            visCopy.DEPARTMATTEND=visSource.DEPARTMATTEND;
            visCopy.DEPARTMENT=visSource.DEPARTMENT;
            visCopy.EMAIL=visSource.EMAIL;
            // Flag fields are copied by reading Value() and passing it to SetValue, as for
            // GLOBALLYADMINISTERED and RESEARCH below.
            visCopy.EXTOPENTIME.SetValue(visSource.EXTOPENTIME.Value());
            visCopy.FAXOFFICE=visSource.FAXOFFICE;
            visCopy.FAXPRIVATE=visSource.FAXPRIVATE;
            visCopy.FIRSTNAME=visSource.FIRSTNAME;
            visCopy.FIRSTREGISTRATION.Set(visSource.FIRSTREGISTRATION.m_iDay, visSource.FIRSTREGISTRATION.m_iMonth, visSource.FIRSTREGISTRATION.m_iYear);
            visCopy.GLOBALLYADMINISTERED.SetValue(visSource.GLOBALLYADMINISTERED.Value());
            visCopy.GRADE=visSource.GRADE;
            visCopy.HEIGHT=visSource.HEIGHT;
            visCopy.IDENTIFICATIONMODE=visSource.IDENTIFICATIONMODE;
            visCopy.IDENTIFIEDBY=visSource.IDENTIFIEDBY;
            visCopy.IDENTPAPER=visSource.IDENTPAPER;
            visCopy.IDNUMBER=visSource.IDNUMBER;
            visCopy.IDVALIDUNTIL.Set(visSource.IDVALIDUNTIL.m_iDay, visSource.IDVALIDUNTIL.m_iMonth, visSource.IDVALIDUNTIL.m_iYear);
            visCopy.JOB=visSource.JOB;
            visCopy.LASTNAME=visSource.LASTNAME;
            visCopy.LAYOUT=visSource.LAYOUT;
            visCopy.LOCATION=visSource.LOCATION;
            visCopy.MAIDENNAME=visSource.MAIDENNAME;
            visCopy.MARITALSTATUS=visSource.MARITALSTATUS;
            visCopy.NATIONALITY=visSource.NATIONALITY;
            visCopy.NUMBERPLATE=visSource.NUMBERPLATE;
            visCopy.PASSPORTNO=visSource.PASSPORTNO;
            visCopy.PERSCODE=visSource.PERSCODE;
            visCopy.PERSNO=visSource.PERSNO;
            visCopy.PHONEMOBILE=visSource.PHONEMOBILE;
            visCopy.PHONEOFFICE=visSource.PHONEOFFICE;
            visCopy.PHONEOTHER=visSource.PHONEOTHER;
            visCopy.PHONEPRIVATE=visSource.PHONEPRIVATE;
            visCopy.REASON=visSource.REASON;
            visCopy.REASONACTIVITY=visSource.REASONACTIVITY;
            visCopy.REASONSTAY=visSource.REASONSTAY;
            visCopy.REMARK=visSource.REMARK;
            visCopy.REMARKS=visSource.REMARKS;
            visCopy.RESEARCH.SetValue(visSource.RESEARCH.Value());
            visCopy.SEX=visSource.SEX;
            visCopy.STREETHOUSENO=visSource.STREETHOUSENO;
            // VISITEDPID is not filled either and is copied as it stands.
            visCopy.VISITEDPID=visSource.VISITEDPID;
            visCopy.WEBPAGEURL=visSource.WEBPAGEURL;
            visCopy.ZIPCODE=visSource.ZIPCODE;
               


        }

        //verifies
        public void visitorManagedCompareAllFields(ACEVisitors visSource, ACEVisitors visCopy)
        {
            // Asserts that two visitor objects agree field by field; Assert.IsTrue throws at the
            // first mismatch, so the fields after it are not checked, and the three date-only
            // fields report through FailWithErrorText instead.
            Assert.IsTrue(visCopy.ACTIVITY == visSource.ACTIVITY);
            Assert.IsTrue(visCopy.ADDITIONALLASTNAME == visSource.ADDITIONALLASTNAME);
            Assert.IsTrue(visCopy.ARISTOCRAY == visSource.ARISTOCRAY);
            // Date-time fields are compared with object.Equals on both values, which also counts
            // two nulls as equal.
            Assert.IsTrue(object.Equals(visCopy.ARRIVALDATE,visSource.ARRIVALDATE));
            Assert.IsTrue(object.Equals(visCopy.ARRIVALEXPECTED, visSource.ARRIVALEXPECTED));
            Assert.IsTrue(visCopy.ATTENDANT == visSource.ATTENDANT);
            Assert.IsTrue(visCopy.ATTENDANTID == visSource.ATTENDANTID);
            Assert.IsTrue(object.Equals(visCopy.AUTHFROM, visSource.AUTHFROM));
            Assert.IsTrue(object.Equals(visCopy.AUTHUNTIL, visSource.AUTHUNTIL));
            Assert.IsTrue(visCopy.CENTRALOFFICE == visSource.CENTRALOFFICE);
            Assert.IsTrue(visCopy.CITY == visSource.CITY);
            Assert.IsTrue(visCopy.CITYOFBIRTH == visSource.CITYOFBIRTH);
            Assert.IsTrue(visCopy.COSTCENTRE == visSource.COSTCENTRE);
            Assert.IsTrue(visCopy.COUNTRY == visSource.COUNTRY);
            Assert.IsTrue(object.Equals(visCopy.DATELASTCARD, visSource.DATELASTCARD));
            // A date-only value matches only if day, month and year all match.
            if (visCopy.DATEOFBIRTH.m_iDay != visSource.DATEOFBIRTH.m_iDay ||
                visCopy.DATEOFBIRTH.m_iMonth != visSource.DATEOFBIRTH.m_iMonth ||
                visCopy.DATEOFBIRTH.m_iYear != visSource.DATEOFBIRTH.m_iYear)
                FailWithErrorText(" DateOfBirth different"); 
            Assert.IsTrue(object.Equals(visCopy.DEPARTDATE, visSource.DEPARTDATE));
            Assert.IsTrue(object.Equals(visCopy.DEPARTEXPECTED, visSource.DEPARTEXPECTED));
            Assert.IsTrue(visCopy.DEPARTMATTEND == visSource.DEPARTMATTEND);
            Assert.IsTrue(visCopy.DEPARTMENT == visSource.DEPARTMENT);
            Assert.IsTrue(visCopy.EMAIL == visSource.EMAIL);
            // Flag fields are compared through their Value() booleans.
            Assert.IsTrue(visCopy.EXTOPENTIME.Value() == visSource.EXTOPENTIME.Value());
           
            Assert.IsTrue(visCopy.FAXOFFICE == visSource.FAXOFFICE);
            Assert.IsTrue(visCopy.FAXPRIVATE == visSource.FAXPRIVATE);
            Assert.IsTrue(visCopy.FIRSTNAME == visSource.FIRSTNAME);
            // First registration is checked the same way, part by part.
            if (visCopy.FIRSTREGISTRATION.m_iDay != visSource.FIRSTREGISTRATION.m_iDay ||
                visCopy.FIRSTREGISTRATION.m_iMonth != visSource.FIRSTREGISTRATION.m_iMonth ||
                visCopy.FIRSTREGISTRATION.m_iYear != visSource.FIRSTREGISTRATION.m_iYear)
                FailWithErrorText(" FIRSTREGISTRATION different");
            Assert.IsTrue(visCopy.GLOBALLYADMINISTERED.Value() == visSource.GLOBALLYADMINISTERED.Value());
            Assert.IsTrue(visCopy.GRADE == visSource.GRADE);
            Assert.IsTrue(visCopy.HEIGHT == visSource.HEIGHT);
            Assert.IsTrue(visCopy.IDENTIFICATIONMODE == visSource.IDENTIFICATIONMODE);
            Assert.IsTrue(visCopy.IDENTIFIEDBY == visSource.IDENTIFIEDBY);
            Assert.IsTrue(visCopy.IDENTPAPER == visSource.IDENTPAPER);
            Assert.IsTrue(visCopy.IDNUMBER == visSource.IDNUMBER);
            // ID validity is checked part by part as well.
            if (visCopy.IDVALIDUNTIL.m_iDay != visSource.IDVALIDUNTIL.m_iDay ||
                visCopy.IDVALIDUNTIL.m_iMonth != visSource.IDVALIDUNTIL.m_iMonth ||
                visCopy.IDVALIDUNTIL.m_iYear != visSource.IDVALIDUNTIL.m_iYear)
                FailWithErrorText(" IDVALIDUNTIL different");
            Assert.IsTrue(visCopy.JOB == visSource.JOB);
            Assert.IsTrue(visCopy.LASTNAME == visSource.LASTNAME);
            Assert.IsTrue(visCopy.LAYOUT == visSource.LAYOUT);
            Assert.IsTrue(visCopy.LOCATION == visSource.LOCATION);
            Assert.IsTrue(visCopy.MAIDENNAME == visSource.MAIDENNAME);
            Assert.IsTrue(visCopy.MARITALSTATUS == visSource.MARITALSTATUS);
            Assert.IsTrue(visCopy.NATIONALITY == visSource.NATIONALITY);
            Assert.IsTrue(visCopy.NUMBERPLATE == visSource.NUMBERPLATE);
            Assert.IsTrue(visCopy.PASSPORTNO == visSource.PASSPORTNO);
            Assert.IsTrue(visCopy.PERSCODE == visSource.PERSCODE);
            Assert.IsTrue(visCopy.PERSNO == visSource.PERSNO);
            Assert.IsTrue(visCopy.PHONEMOBILE == visSource.PHONEMOBILE);
            Assert.IsTrue(visCopy.PHONEOFFICE == visSource.PHONEOFFICE);
            Assert.IsTrue(visCopy.PHONEOTHER == visSource.PHONEOTHER);
            Assert.IsTrue(visCopy.PHONEPRIVATE == visSource.PHONEPRIVATE);
            Assert.IsTrue(visCopy.REASON == visSource.REASON);
            Assert.IsTrue(visCopy.REASONACTIVITY == visSource.REASONACTIVITY);
            Assert.IsTrue(visCopy.REASONSTAY == visSource.REASONSTAY);
            Assert.IsTrue(visCopy.REMARK == visSource.REMARK);
            Assert.IsTrue(visCopy.REMARKS == visSource.REMARKS);
            Assert.IsTrue(visCopy.RESEARCH.Value() == visSource.RESEARCH.Value());
            Assert.IsTrue(visCopy.SEX == visSource.SEX);
            Assert.IsTrue(visCopy.STREETHOUSENO == visSource.STREETHOUSENO);
            // VISITEDPID and ATTENDANTID are compared; CLIENTID and COMPANYID are copied but not
            // compared here.
            Assert.IsTrue(visCopy.VISITEDPID == visSource.VISITEDPID);
            Assert.IsTrue(visCopy.WEBPAGEURL == visSource.WEBPAGEURL);
            Assert.IsTrue(visCopy.ZIPCODE == visSource.ZIPCODE);
        }


       /// <summary>
       /// Runs the three visitor helpers through Add and Update: fill, snapshot, store, compare
       /// with the snapshot, read back, compare with the store, plus a person class change and an
       /// EXTOPENTIME update.
       /// </summary>
       [TestMethod]
       public void AddAndUpdateManagedVisitor()
        {
            ACEVisitors visAdd = null;
            // visCopy is never stored; it only holds snapshots of visAdd's fields for comparison.
            ACEVisitors visCopy;
            ACEVisitors visGet = null;
            visCopy = null;
            // Query object used to look up a person class id for the visitor.
            ACEQuery persClass = null;
            AccessEngine eng = CreateAndLoginAccessEngine();
            
            using (ACEVisitors vis = new ACEVisitors(eng))
                 using (ACEVisitors visCop = new ACEVisitors(eng))
                     using (ACEVisitors visget = new ACEVisitors(eng))
                         using (ACEQuery per = new ACEQuery(eng))
                {
                    // The locals alias the using variables and are disposed with them at the end
                    // of the block.
                    visAdd = vis;
                    visCopy = visCop;
                    visGet = visget;
                    persClass = per;
                    //first add
                    visitorManagedFillAllFields(visAdd, false);
                    // The snapshot is taken before Add, so the next comparison shows whether Add
                    // changed any of visAdd's own fields.
                    visitorManagedCopyAllFields(visAdd, visCopy);
                    // Add stores the filled fields; its result is checked.
                    FailIfNecessary(visAdd.Add());
                    // Compares visAdd with the snapshot taken before Add.
                    visitorManagedCompareAllFields(visAdd, visCopy); //si
                    // Reading back into visGet checks what was actually stored for each compared
                    // field.
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // Compares visAdd with the stored record.
                    visitorManagedCompareAllFields(visAdd, visGet); //sg
                    //update
                    visitorManagedFillAllFields(visAdd, true);
                    // A new snapshot after the update-mode fill is taken before Update for the
                    // same reason as before Add.
                    visitorManagedCopyAllFields(visAdd, visCopy);
                    // Update writes the update-mode values and its result is checked.
                    FailIfNecessary(visAdd.Update());
                    // Compares visAdd with the snapshot taken before Update.
                    visitorManagedCompareAllFields(visAdd, visCopy); //su
                    // Selects PERSCLASSID from PERSCLASSES for rows of type V flagged as customer
                    // class.
                    persClass.Select("PERSCLASSID", "PERSCLASSES", "PERSCLASSTYPE ='V' AND ISCUSTOMERCLASS = 1");
                    // Only the first row is used; if there is none, the class change is skipped
                    // and the test goes on without failing.
                    if (persClass.FetchNextRow())
                    {
                        // Receives the column value; its value field carries the class id.
                        ACEColumnValue persClassOut = new ACEColumnValue();
                        persClass.GetRowData("PERSCLASSID", persClassOut);

                        // The class id is set on visAdd and written with a separate Update.
                        FailIfNecessary(visAdd.SetPersClassId(persClassOut.value));
                        FailIfNecessary(visAdd.Update());

                    }
                    //set extopentime true
                    visAdd.EXTOPENTIME.SetValue(true);
                    // EXTOPENTIME is already true after the update-mode fill, so this Update
                    // writes a value that matches the current one.
                    FailIfNecessary(visAdd.Update());
                    // The final read-back and comparison cover the fields written by all the
                    // updates; the class id is not among the compared fields.
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    visitorManagedCompareAllFields(visAdd, visGet); //sg
                    // The visitor is deleted before all four objects are disposed.
                    FailIfNecessary(visAdd.Delete());
                }
        }
    


        /// <summary>
        /// Add a managed visitor with PHONEPRIVATE field
        /// </summary>
        [TestMethod]
        public void AddManagedVisitorWithPHONEPRIVATEField()
        {
            // Stores a visitor with one private phone value, replaces it by Update, and checks
            // only the final value after reading back.
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            // Both visitor objects use this engine.
            AccessEngine eng = CreateAndLoginAccessEngine();
            using (ACEVisitors vis = new ACEVisitors(eng))
                using (ACEVisitors visget = new ACEVisitors(eng))
                {
                    // Only visAdd is needed until after the Update.
                    visAdd = vis;
                   
                    visAdd.LASTNAME = "Visitor API MANAGED with PHONEPRIVATE";
                    // This first value is never read back; the comparison below concerns only the
                    // second one.
                    visAdd.PHONEPRIVATE = "0241 123456789";
                    FailIfNecessary(visAdd.Add());
                    visAdd.PHONEPRIVATE = "0241 987654321";
                    // The Update result is checked before the reading object is used.
                    FailIfNecessary(visAdd.Update());
                    visGet = visget;
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // The stored phone must equal the updated value held in visAdd.
                    Assert.IsTrue(visAdd.PHONEPRIVATE == visGet.PHONEPRIVATE);

                    // The visitor is deleted.
                    FailIfNecessary(visAdd.Delete());
                }
        }


        /// <summary>
        /// Checks the visitor identification mode: PI_NONE given explicitly at Add, then PI_PHOTO
        /// by Update.
        /// </summary>
        [TestMethod]
        public void VisitorsManagedTestIdentificationmode()
        {
            // visAdd writes and visGet reads.
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            AccessEngine eng = CreateAndLoginAccessEngine();
            using (ACEVisitors vis = new ACEVisitors(eng))
                using (ACEVisitors visget = new ACEVisitors(eng))
                {
                    visAdd = vis;
                    visGet = visget;
                    //first add
                    visAdd.LASTNAME = "Visitor API MANAGED with IDENTIFICATIONMODE";
                    visAdd.IDENTIFICATIONMODE = ACEPersonIdentModeT.PI_NONE;
                    // Add stores the PI_NONE value set just above.
                    FailIfNecessary(visAdd.Add());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // Only agreement between writer and stored record is required.
                    if (visAdd.IDENTIFICATIONMODE != visGet.IDENTIFICATIONMODE)
                        FailWithErrorText("Add Visitor API MANAGED:IdentificationCode different");
                    //update
                    visAdd.IDENTIFICATIONMODE = ACEPersonIdentModeT.PI_PHOTO;
                    // Update writes PI_PHOTO and is checked.
                    FailIfNecessary(visAdd.Update());
                    // The reread picks up the stored mode for the second comparison.
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    if (visAdd.IDENTIFICATIONMODE != visGet.IDENTIFICATIONMODE)
                        FailWithErrorText("Update Visitor API MANAGED:IdentificationCode different");

                    // The visitor is deleted.
                    FailIfNecessary(visAdd.Delete());
                }
        }

        /// <summary>
        /// Checks EXTOPENTIME on a visitor: true at Add, false after Update, both times against
        /// fixed values rather than against visAdd.
        /// </summary>
        [TestMethod]
        public void VisitorsManagedTestEXTOPENTIME()
        {
            // Expected stored value after Add.
            bool bExtOpenTime = true;
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            AccessEngine eng = CreateAndLoginAccessEngine();
        
            using (ACEVisitors visPers = new ACEVisitors(eng))
                using (ACEVisitors visPersg = new ACEVisitors(eng))
                {
                    visAdd = visPers;
                    visGet = visPersg;
                    visAdd.LASTNAME = "Visitor API MANAGED with EXTOPENTIME";
                    // The flag is set before Add so that true is stored on creation.
                    visAdd.EXTOPENTIME.SetValue(true);
                    FailIfNecessary(visAdd.Add());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // The stored flag must equal the expected true.
                    if (bExtOpenTime != visGet.EXTOPENTIME.Value())
                        FailWithErrorText("Add Visitor API MANAGED:EXTOPENTIME different");
                    //update
                    visAdd.EXTOPENTIME.SetValue(false);
                    FailIfNecessary(visAdd.Update());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // After the update the stored flag must read false; any true fails.
                    if (visGet.EXTOPENTIME.Value())
                        FailWithErrorText("Update Visitor API MANAGED:EXTOPENTIME different");

                    // The visitor is deleted.
                    FailIfNecessary(visAdd.Delete());
                }
        }
        
        /// <summary>
        /// Checks the separate REMARK and REMARKS fields on a visitor, at Add and after Update,
        /// with different strings so a mix-up between the two fields would fail.
        /// </summary>
        [TestMethod]
        public void VisitorsManagedTestRemarks()
        {
            // visAdd writes and visGet reads.
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            string sRemarkVar, sRemarksVar, sRemark, sRemarks;
            AccessEngine eng = CreateAndLoginAccessEngine();
         
            using (ACEVisitors visPers = new ACEVisitors(eng))
                using (ACEVisitors visPersg = new ACEVisitors(eng))
                {
                    visAdd = visPers;
                    visGet = visPersg;
                    // Different texts for the two fields make sure each lands in its own column.
                    sRemark = "remark for visitor";
                    sRemarks = "remarks with s for visitor";
                    visAdd.LASTNAME = "Visitor API MANAGED with remark and remarks";
                    visAdd.REMARK = sRemark;
                    visAdd.REMARKS = sRemarks;
                    // Both remark fields are stored by Add.
                    FailIfNecessary(visAdd.Add());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // Three-way check: writer against reader, writer against the literal, and
                    // reader against the literal.
                    if (visAdd.REMARK != visGet.REMARK || visAdd.REMARK != sRemark || visGet.REMARK != sRemark)
                        FailWithErrorText("Add Visitor API MANAGED:remark different");
                    if (visAdd.REMARKS != visGet.REMARKS || visAdd.REMARKS != sRemarks || visGet.REMARKS != sRemarks)
                        FailWithErrorText("Add Visitor API MANAGED:remarks different");
                    //update

                    sRemarkVar = "update remark for visitor";
                    // New texts, again different from each other and from the first pair.
                    sRemarksVar = "update remarks with s for visitor";
                    visAdd.REMARK = sRemarkVar;
                    visAdd.REMARKS = sRemarksVar;
                    // Update writes both new texts and is checked.
                    FailIfNecessary(visAdd.Update());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // The same three-way check with the updated texts.
                    if (visAdd.REMARK != visGet.REMARK || visAdd.REMARK != sRemarkVar || visGet.REMARK != sRemarkVar)
                        FailWithErrorText("Update Visitor API MANAGED:remark different");
                    if (visAdd.REMARKS != visGet.REMARKS || visAdd.REMARKS != sRemarksVar || visGet.REMARKS != sRemarksVar)
                        FailWithErrorText("Update Visitor API MANAGED:remarks different");

                    // The visitor is deleted.
                    FailIfNecessary(visAdd.Delete());
                }
        }

        /// <summary>
        /// Same three-step marital status walk as the person test, applied to a visitor:
        /// cohabitation, married, unsettled.
        /// </summary>
        [TestMethod]
        public void VisitorsManagedMaritalState()
        {
            // visAdd writes and visGet reads.
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            AccessEngine eng = CreateAndLoginAccessEngine();
           
            using (ACEVisitors visPers = new ACEVisitors(eng))
                using (ACEVisitors visPersg = new ACEVisitors(eng))
                {
                    visAdd = visPers;
                    visGet = visPersg;
                    visAdd.LASTNAME = "Visitor API MANAGED maritalstate";
                    visAdd.MARITALSTATUS = ACEMaritalStateT.MARITAL_COHABITATION;
                    // Add stores the cohabitation value.
                    FailIfNecessary(visAdd.Add());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // The stored value is checked against the literal enum value.
                    if (visGet.MARITALSTATUS != ACEMaritalStateT.MARITAL_COHABITATION)
                        FailWithErrorText("AddVisitor MANAGED:MARITALSTATUS different");

                    visAdd.MARITALSTATUS = ACEMaritalStateT.MARITAL_MARRIED;
                    // The result of this Update is not checked; the reread below is the only
                    // check.
                    visAdd.Update();
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    if (visGet.MARITALSTATUS != ACEMaritalStateT.MARITAL_MARRIED)
                        FailWithErrorText("UpdateVisitor MANAGED:MARITALSTATUS different");
                    // Also checks the stored value against visAdd's own field.
                    if (visGet.MARITALSTATUS != visAdd.MARITALSTATUS)
                        FailWithErrorText("UpdateVisitor MANAGED:MARITALSTATUS different");
                    visAdd.MARITALSTATUS = ACEMaritalStateT.MARITAL_UNSETTLED; ;
                    // Third value through another unchecked Update.
                    visAdd.Update();
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // Compares only the two objects.
                    if (visAdd.MARITALSTATUS != visGet.MARITALSTATUS)
                        FailWithErrorText("UpdateVisitor MANAGED:MARITALSTATUS different");

                    // The visitor is deleted.
                    FailIfNecessary(visAdd.Delete());
                }
        }

        /// <summary>
        /// Round trip of five date-time fields of a visitor, each set to its own value at Add and
        /// shifted by a different amount before Update.
        /// </summary>
        [TestMethod]
        public void VisitorsManagedDateTime()
        {
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            // Each variable holds the expected value of one field and is shifted before the
            // Update.
            DateTime dtArrExpectedVar, dtArrivalDateVar, dtDepExpectedVar, dtDepDateVar, dtLastSeen;
            AccessEngine eng = CreateAndLoginAccessEngine();
            
            using (ACEVisitors visPers = new ACEVisitors(eng))
                using (ACEVisitors visPersg = new ACEVisitors(eng))
                {
                    visAdd = visPers;
                    visGet = visPersg;
                    // Arrival expected 1 Oct 2018 13:33, arrival 2 Oct 14:44, departure expected 1
                    // Oct 15:55, departure 14 Oct 15:22, last card 1 Dec 09:19; the test requires
                    // no ordering between them.
                    dtArrExpectedVar = new DateTime(2018, 10, 01, 13, 33, 0);
                    dtArrivalDateVar = new DateTime(2018, 10, 02, 14, 44, 0);
                    dtDepExpectedVar = new DateTime(2018, 10, 01, 15, 55, 0);
                    dtDepDateVar = new DateTime(2018, 10, 14, 15, 22, 0);
                    dtLastSeen = new DateTime(2018, 12, 01, 9, 19, 0);
                    visAdd.LASTNAME = "Visitor API MANAGED dateTime";
                    visAdd.ARRIVALEXPECTED = dtArrExpectedVar;
                    visAdd.ARRIVALDATE = dtArrivalDateVar;
                    visAdd.DEPARTEXPECTED = dtDepExpectedVar;
                    visAdd.DEPARTDATE = dtDepDateVar;
                    visAdd.DATELASTCARD = dtLastSeen;
                    // All five values are written on creation.
                    FailIfNecessary(visAdd.Add());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // Every field is checked on both sides: the stored value read by visGet and
                    // visAdd's own value after Add.
                    if (!object.Equals(visGet.ARRIVALEXPECTED, dtArrExpectedVar) || !object.Equals(visAdd.ARRIVALEXPECTED, dtArrExpectedVar))
                        FailWithErrorText("AddVisitor MANAGED:arrivalExpected different");
                    if (!object.Equals(visGet.ARRIVALDATE, dtArrivalDateVar) || !object.Equals(visAdd.ARRIVALDATE, dtArrivalDateVar))
                        FailWithErrorText("AddVisitor MANAGED:arrivalDate different");
                    if (!object.Equals(visGet.DEPARTEXPECTED, dtDepExpectedVar) || !object.Equals(visAdd.DEPARTEXPECTED, dtDepExpectedVar))
                        FailWithErrorText("AddVisitor MANAGED:departExpected different");
                    if (!object.Equals(visGet.DEPARTDATE, dtDepDateVar) || !object.Equals(visAdd.DEPARTDATE, dtDepDateVar))
                        FailWithErrorText("AddVisitor MANAGED:departDate different");
                    if (!object.Equals(visGet.DATELASTCARD, dtLastSeen) || !object.Equals(visAdd.DATELASTCARD, dtLastSeen))
                        FailWithErrorText("AddVisitor MANAGED:dateLastCard different");

                    // New values: arrival expected 11 Oct 2018 13:33, arrival 2 Nov 14:44,
                    // departure expected 11 Oct 15:55, departure 14 Nov 15:22, last card 1 Dec
                    // 2019 09:19.
                    dtArrExpectedVar = dtArrExpectedVar.AddDays(10);
                    dtArrivalDateVar = dtArrivalDateVar.AddMonths(1);
                    dtDepExpectedVar = dtDepExpectedVar.AddDays(10);
                    dtDepDateVar = dtDepDateVar.AddMonths(1);
                    dtLastSeen = dtLastSeen.AddYears(1);
                    visAdd.ARRIVALEXPECTED = dtArrExpectedVar;
                    visAdd.ARRIVALDATE = dtArrivalDateVar;
                    visAdd.DEPARTEXPECTED = dtDepExpectedVar;
                    visAdd.DEPARTDATE = dtDepDateVar;
                    visAdd.DATELASTCARD = dtLastSeen;
                    //visitor Update
                    visAdd.Update();
                    // The reread after the Update is what shows whether the new values were
                    // stored.
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // The same two-sided checks with the shifted values.
                    if (!object.Equals(visGet.ARRIVALEXPECTED, dtArrExpectedVar) || !object.Equals(visAdd.ARRIVALEXPECTED, dtArrExpectedVar))
                        FailWithErrorText("UpdateVisitor MANAGED:arrivalExpected different");
                    if (!object.Equals(visGet.ARRIVALDATE, dtArrivalDateVar) || !object.Equals(visAdd.ARRIVALDATE, dtArrivalDateVar))
                        FailWithErrorText("UpdateVisitor MANAGED:arrivalDate different");
                    if (!object.Equals(visGet.DEPARTEXPECTED, dtDepExpectedVar) || !object.Equals(visAdd.DEPARTEXPECTED, dtDepExpectedVar))
                        FailWithErrorText("UpdateVisitor MANAGED:departExpected different");
                    if (!object.Equals(visGet.DEPARTDATE, dtDepDateVar) || !object.Equals(visAdd.DEPARTDATE, dtDepDateVar))
                        FailWithErrorText("UpdateVisitor MANAGED:departDate different");
                    if (!object.Equals(visGet.DATELASTCARD, dtLastSeen) || !object.Equals(visAdd.DATELASTCARD, dtLastSeen))
                        FailWithErrorText("UpdateVisitor MANAGED:dateLastCard different");
                    // The visitor is deleted.
                    FailIfNecessary(visAdd.Delete());
                }
        }

        /// <summary>
        /// Round trip of the authorised-from and authorised-until times of a visitor, given through
        /// nullable DateTime values.
        /// </summary>
        [TestMethod]
        public void VisitorsManagedAuthFromUntil()
        {
            // visAdd writes and visGet reads.
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            DateTime dtAuthFromVar, dtAuthUntilVar;
            AccessEngine eng = CreateAndLoginAccessEngine();
           
            using (ACEVisitors visPers = new ACEVisitors(eng))
                using (ACEVisitors visPersg = new ACEVisitors(eng))
                {
                    // The properties are assigned from DateTime? locals, while the expected values
                    // stay plain DateTime.
                    DateTime? dtAuthFrom, dtAuthUntil;
                    visAdd = visPers;
                    visGet = visPersg;
                    // From 1 October 2018 13:33 until 2 October 2018 14:44.
                    dtAuthFromVar = new DateTime(2018, 10, 01, 13, 33, 0);
                    dtAuthUntilVar = new DateTime(2018, 10, 02, 14, 44, 0);
                    visAdd.LASTNAME = "Visitor API MANAGED authFrom-Until";
                    dtAuthFrom = dtAuthFromVar;
                    visAdd.AUTHFROM = dtAuthFrom;
                    dtAuthUntil = dtAuthUntilVar;
                    visAdd.AUTHUNTIL = dtAuthUntil;
                    // Both times are written on creation.
                    FailIfNecessary(visAdd.Add());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // object.Equals boxes both sides, so a stored nullable with a value equals the
                    // plain expected DateTime.
                    if (!object.Equals(visGet.AUTHFROM, dtAuthFromVar) || !object.Equals(visAdd.AUTHFROM, dtAuthFromVar))
                        FailWithErrorText("AddVisitor MANAGED:authFrom different");
                    if (!object.Equals(visGet.AUTHUNTIL, dtAuthUntilVar) || !object.Equals(visAdd.AUTHUNTIL, dtAuthUntilVar))
                        FailWithErrorText("AddVisitor MANAGED:authUntil different");

                    // Adding 3 and 6 months gives from 1 January 2019 13:33 and until 2 April 2019
                    // 14:44.
                    dtAuthFromVar = dtAuthFromVar.AddMonths(3);
                    dtAuthUntilVar = dtAuthUntilVar.AddMonths(6);
                    dtAuthFrom = dtAuthFromVar;
                    visAdd.AUTHFROM = dtAuthFrom;
                    dtAuthUntil = dtAuthUntilVar;
                    visAdd.AUTHUNTIL = dtAuthUntil;
                    //visitor Update
                    visAdd.Update();
                    // The reread after the Update provides the values for the comparisons.
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // The same two-sided checks with the shifted times.
                    if (!object.Equals(visGet.AUTHFROM, dtAuthFromVar) || !object.Equals(visAdd.AUTHFROM, dtAuthFromVar))
                        FailWithErrorText("UpdateVisitor MANAGED:authFrom different");
                    if (!object.Equals(visGet.AUTHUNTIL, dtAuthUntilVar) || !object.Equals(visAdd.AUTHUNTIL, dtAuthUntilVar))
                        FailWithErrorText("UpdateVisitor MANAGED:authUntil different");

                    // The visitor is deleted.
                    FailIfNecessary(visAdd.Delete());
                }
        }

        /// <summary>
        /// Checks that a visitor added without a class reports a fixed class id, then that changing
        /// it to a user-defined visitor class is stored.
        /// </summary>
        [TestMethod]
        public void VisitorsManagedSetPersclass()
        {
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            ACEQuery persClass = null;
            // Fixed class id the new visitor must report after Add; the query below excludes ids
            // starting with FF, so the class chosen for the update always differs from it.
            string sPersClass = "FF0000E500000003",sPersClassVar;
            // Receives the class id read by the query.
            ACEColumnValue persClassOut;
            AccessEngine eng = CreateAndLoginAccessEngine();
            using (ACEVisitors visPers = new ACEVisitors(eng))
                using (ACEVisitors visPersg = new ACEVisitors(eng))
                    using (ACEQuery per = new ACEQuery(eng))
                {
                    visAdd = visPers;
                    visGet = visPersg;
                    persClass = per;
                    persClassOut = new ACEColumnValue();

                    // Selects class ids of type V that are not deleted and do not start with FF.
                    persClass.Select("PERSCLASSID", "PERSCLASSES", "PERSCLASSTYPE ='V' and datedeleted is null and PersClassId NOT LIKE 'FF%' ");
                    // Only the first matching row is read; with no row the failure text is
                    // reported.
                    if (persClass.FetchNextRow())
                    {
                        persClass.GetRowData("PERSCLASSID", persClassOut);
                    }
                    else
                        FailWithErrorText("no user defined visitor persclass found");
                    // The id found by the query becomes the target class for the update.
                    sPersClassVar = persClassOut.value;

                    visAdd.LASTNAME = "Visitor API MANAGED Update Persclass";
                    // The visitor is stored without setting a class.
                    FailIfNecessary(visAdd.Add());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // Both the writer and the stored record must report the fixed id; CompareTo
                    // returns 0 only for an equal string.
                    if (visAdd.GetPersonClassId().CompareTo(sPersClass) != 0 || visGet.GetPersonClassId().CompareTo(sPersClass) != 0)
                        FailWithErrorText("Add Visitor API MANAGED: VisPersClass different");

                    // The class is changed in memory first and then written by the Update below.
                    FailIfNecessary(visAdd.SetPersClassId(sPersClassVar)); //update Persclass
                    FailIfNecessary(visAdd.Update());
                    FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                    // Both sides must now report the queried class id.
                    if (visAdd.GetPersonClassId().CompareTo(sPersClassVar) != 0 || visGet.GetPersonClassId().CompareTo(sPersClassVar) != 0)
                        FailWithErrorText("Update Visitor API MANAGED: VisPersClass different");

                    // The visitor is deleted.
                    FailIfNecessary(visAdd.Delete());
                }
        }
        /// <summary>
        /// Checks that a class set before Add is stored with the new visitor, using the same query
        /// for a user-defined visitor class.
        /// </summary>
        [TestMethod]
        public void VisitorsManagedAddWithSetPersclass()
        {
            // visAdd writes and visGet reads.
            ACEVisitors visAdd = null;
            ACEVisitors visGet = null;
            ACEQuery persClass;
            persClass = null;
            string sPersClassVar;
            ACEColumnValue persClassOut;
            AccessEngine eng = CreateAndLoginAccessEngine();

            using (ACEVisitors vis = new ACEVisitors(eng))
                using (ACEVisitors visGet1 = new ACEVisitors(eng))
                    using (ACEQuery per = new ACEQuery(eng))
                    {
                        visAdd = vis;
                        visGet = visGet1;
                        persClass = per;
                        // Receives the class id from the query.
                        persClassOut = new ACEColumnValue();

                        // Same filter as the previous test: type V, not deleted, id not starting
                        // with FF.
                        persClass.Select("PERSCLASSID", "PERSCLASSES", "PERSCLASSTYPE ='V' and datedeleted is null and PersClassId NOT LIKE 'FF%' ");
                        // Only the first row is used; with none, the failure text is reported.
                        if (persClass.FetchNextRow())
                        {
                            persClass.GetRowData("PERSCLASSID", persClassOut);
                        }
                        else
                            FailWithErrorText("no user defined visitor persclass found");
                        // The queried id is applied before Add instead of through Update.
                        sPersClassVar = persClassOut.value;

                        visAdd.LASTNAME = "Visitor API MANAGED create with user defined Persclass";
                        //set Persclass
                        FailIfNecessary(visAdd.SetPersClassId(sPersClassVar));
                        // Add stores the visitor together with the class set just above.
                        FailIfNecessary(visAdd.Add());
                        FailIfNecessary(visGet.Get(visAdd.GetVisitorId()));
                        // Both visAdd and the stored record must report the queried class id.
                        if (visAdd.GetPersonClassId().CompareTo(sPersClassVar) != 0 || visGet.GetPersonClassId().CompareTo(sPersClassVar) != 0)
                            FailWithErrorText("Add Visitor API MANAGED: VisPersClass different (Add Visitor with user defined persclass)");

                        // The visitor is deleted.
                        FailIfNecessary(visAdd.Delete());
                    }

        }
      
        /// <summary>
        /// Delegates all of its work to the inherited AddNAuthorizations.
        /// </summary>
        [TestMethod]
        public void AddAuthorizations()
        {
            // Passes the count 1022 to the inherited helper.
            AddNAuthorizations(1022);
        }

        //person get card mobile
        public string PersonsAutoCreateMobileCardManaged(string persId)
        {
            // Gets a mobile card for an existing person id and returns the card string reported by
            // AutoCreateMobileCard; it takes its engine from CreateAndLoginAccessEngine rather
            // than from the calling test.
            ACEPersons pers;
            ACECards card = null;
            AccessEngine eng = CreateAndLoginAccessEngine();
            pers = null;
            // Stays null unless AutoCreateMobileCard writes a value through the ref argument, so
            // the caller may receive null.
            string sPersCard = null;
            // The card object exists only within this block and is disposed at its end.
            using (ACECards cards =new ACECards(eng))
            {
              card = cards;
             card.PERSID = persId;
                using (ACEPersons person = new ACEPersons(eng))
                {
                    // The person object is disposed when the inner block ends, before the card
                    // string is returned.
                    pers = person;
                    // Loads the person with the given id before asking for the card.
                    pers.Get(persId);
                    // Reset right before the call, so whatever is returned was written by
                    // AutoCreateMobileCard.
                    sPersCard = null;
                    // The person id is passed explicitly and the card string comes back through
                    // the ref parameter.
                    pers.AutoCreateMobileCard(persId, ref sPersCard);
                }
            }
            // Returned after both objects are disposed; the string itself stays valid for the
            // caller.
            return sPersCard;
        }


       

        
       
    }
}
