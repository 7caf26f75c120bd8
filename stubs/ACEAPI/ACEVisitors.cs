// Stand-in for the managed ACE API and its access control server: the server's records are kept in the memory of the running process.
using System;
using System.Data;
using System.Linq;
using static ACEAPI.API_RETURN_CODES_CS;

namespace ACEAPI
{
    public enum ACEVisitorIdentifyT { VI_IDENT, VI_PICTURE }
    public enum ACESexT { NONEXIST_VALUE, SEX_INDETERMINATE }

    public class ACEVisitors : ACERecord<ACEVisitors>
    {
        public string ACTIVITY, ADDITIONALLASTNAME, ARISTOCRAY, ATTENDANT, ATTENDANTID, CENTRALOFFICE, CITY, CITYOFBIRTH,
            CLIENTID, COMPANYID, COSTCENTRE, COUNTRY, DEPARTMATTEND, DEPARTMENT, EMAIL, FAXOFFICE, FAXPRIVATE, FIRSTNAME,
            GRADE, IDENTPAPER, IDNUMBER, JOB, LASTNAME, LAYOUT, LOCATION, MAIDENNAME, NATIONALITY, NUMBERPLATE, PASSPORTNO,
            PERSCODE, PERSNO, PHONEMOBILE, PHONEOFFICE, PHONEOTHER, PHONEPRIVATE, REASON, REASONACTIVITY, REASONSTAY,
            REMARK, REMARKS, RESERVE1, RESERVE2, RESERVE3, RESERVE4, RESERVE5, RESERVE6, RESERVE7, RESERVE8, RESERVE9,
            RESERVE10, STREETHOUSENO, VISITEDPID, WEBPAGEURL, ZIPCODE;
        public DateTime? ARRIVALDATE, ARRIVALEXPECTED, AUTHFROM, AUTHUNTIL, DATELASTCARD, DEPARTDATE, DEPARTEXPECTED;
        public ACEDateT DATEOFBIRTH = new ACEDateT(), FIRSTREGISTRATION = new ACEDateT(), IDVALIDUNTIL = new ACEDateT();
        public ACEBoolT EXTOPENTIME = new ACEBoolT(), GLOBALLYADMINISTERED = new ACEBoolT(), RESEARCH = new ACEBoolT();
        public int HEIGHT;
        public ACEPersonIdentModeT IDENTIFICATIONMODE;
        public ACEVisitorIdentifyT IDENTIFIEDBY;
        public ACEMaritalStateT MARITALSTATUS;
        public ACESexT SEX;
        // A visitor is of the default visitor class until another is set.
        string m_sPersClassId = ACEServer.DefaultVisitorClass;

        public ACEVisitors(AccessEngine eng) : base(eng) { }
        protected override string RequiredField => LASTNAME;
        public string GetVisitorId() => Id;
        public string GetPersonClassId() => m_sPersClassId;

        // Sets the visitor's class for the next Add or Update: a visitor class of PERSCLASSES that is not deleted.
        public API_RETURN_CODES_CS SetPersClassId(string persClassId)
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            DataRow persClass = ACEServer.Tables.Tables["PERSCLASSES"].Rows.Find(persClassId);
            if (persClass == null || (string)persClass["PERSCLASSTYPE"] != "V" || !persClass.IsNull("DATEDELETED"))
                return API_PERSCLASS_NOT_FOUND_CS;
            m_sPersClassId = persClassId;
            return API_SUCCESS_CS;
        }
    }

    public class ACEColumnValue
    {
        public string value;
    }

    public class ACEQuery : IDisposable
    {
        readonly AccessEngine m_eng;
        DataRowCollection m_rows;
        int m_iRow;

        public ACEQuery(AccessEngine eng) { m_eng = eng; }

        // Selects the columns of the rows of the server's table that the where clause matches.
        public API_RETURN_CODES_CS Select(string columns, string table, string where)
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            DataTable source = ACEServer.Tables.Tables[table];
            if (source == null) return API_TABLE_NOT_FOUND_CS;
            string[] names = columns.Split(',').Select(name => name.Trim()).ToArray();
            m_rows = new DataView(source, where, null, DataViewRowState.CurrentRows).ToTable(false, names).Rows;
            m_iRow = -1;
            return API_SUCCESS_CS;
        }

        public bool FetchNextRow() => m_rows != null && ++m_iRow < m_rows.Count;

        public API_RETURN_CODES_CS GetRowData(string column, ACEColumnValue columnValue)
        {
            columnValue.value = m_rows[m_iRow][column].ToString();
            return API_SUCCESS_CS;
        }

        public void Dispose() { }
    }
}
