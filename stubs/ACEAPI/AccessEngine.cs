// Stand-in for the managed ACE API and its access control server: the server's records are kept in the memory of the running process.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using static ACEAPI.API_RETURN_CODES_CS;

namespace ACEAPI
{
    public enum API_RETURN_CODES_CS
    {
        API_SUCCESS_CS,
        API_LOGIN_FAILED_CS,
        API_NOT_LOGGED_IN_CS,
        API_REQUIRED_FIELD_EMPTY_CS,
        API_RECORD_NOT_FOUND_CS,
        API_CARD_NOT_ASSIGNED_CS,
        API_PERSCLASS_NOT_FOUND_CS,
        API_TABLE_NOT_FOUND_CS
    }

    public class AccessEngine
    {
        internal bool m_bLoggedIn;

        public API_RETURN_CODES_CS Login(string user, string password, string server)
        {
            // This stub ignores the password and server arguments and accepts any non-empty user
            // name; the real engine logs in to the named server and checks the password.
            m_bLoggedIn = !string.IsNullOrEmpty(user);
            return m_bLoggedIn ? API_SUCCESS_CS : API_LOGIN_FAILED_CS;
        }
    }

    // What the server holds beside the records: the ids it gives out and its tables.
    internal static class ACEServer
    {
        internal const string DefaultVisitorClass = "FF0000E500000003";
        static long s_lastId;
        internal static readonly DataSet Tables = CreateTables();

        internal static string NewId() => (++s_lastId).ToString("X16");

        static DataSet CreateTables()
        {
            DataTable persClasses = new DataTable("PERSCLASSES");
            persClasses.Columns.Add("PERSCLASSID", typeof(string));
            persClasses.Columns.Add("PERSCLASSTYPE", typeof(string));
            persClasses.Columns.Add("ISCUSTOMERCLASS", typeof(int));
            persClasses.Columns.Add("DATEDELETED", typeof(DateTime));
            persClasses.PrimaryKey = new[] { persClasses.Columns["PERSCLASSID"] };
            persClasses.Rows.Add(DefaultVisitorClass, "V", 0, null);
            persClasses.Rows.Add("1A0000E500000001", "V", 1, null);
            DataSet tables = new DataSet();
            tables.Tables.Add(persClasses);
            return tables;
        }
    }

    public class ACEBoolT : ICloneable
    {
        bool m_bValue;
        public bool Value() => m_bValue;
        public void SetValue(bool value) => m_bValue = value;
        public object Clone() => MemberwiseClone();
    }

    public class ACEDateT : ICloneable
    {
        public int m_iDay, m_iMonth, m_iYear;

        public void Set(int day, int month, int year)
        {
            m_iDay = day;
            m_iMonth = month;
            m_iYear = year;
        }

        public object Clone() => MemberwiseClone();
    }

    // A record on the server: one store for each kind T, shared by all engines of the process.
    public abstract class ACERecord<T> : IDisposable where T : ACERecord<T>
    {
        static readonly Dictionary<string, T> s_records = new Dictionary<string, T>();
        protected readonly AccessEngine m_eng;
        string m_sId;

        protected ACERecord(AccessEngine eng) { m_eng = eng; }

        // The field without which the server refuses Add.
        protected abstract string RequiredField { get; }
        protected string Id => m_sId;

        internal static T Stored(string id) => id != null && s_records.TryGetValue(id, out T rec) ? rec : null;
        internal static IEnumerable<T> AllStored => s_records.Values;

        public API_RETURN_CODES_CS Add()
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            if (string.IsNullOrEmpty(RequiredField)) return API_REQUIRED_FIELD_EMPTY_CS;
            m_sId = ACEServer.NewId();
            return Store();
        }

        public API_RETURN_CODES_CS Get(string id)
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            T stored = Stored(id);
            if (stored == null) return API_RECORD_NOT_FOUND_CS;
            CopyFields(stored, (T)this);
            m_sId = id;
            return API_SUCCESS_CS;
        }

        public API_RETURN_CODES_CS Update()
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            return Stored(m_sId) == null ? API_RECORD_NOT_FOUND_CS : Store();
        }

        public API_RETURN_CODES_CS Delete()
        {
            if (!m_eng.m_bLoggedIn) return API_NOT_LOGGED_IN_CS;
            return m_sId != null && s_records.Remove(m_sId) ? API_SUCCESS_CS : API_RECORD_NOT_FOUND_CS;
        }

        public void Dispose() { }

        API_RETURN_CODES_CS Store()
        {
            T copy = (T)MemberwiseClone();
            CopyFields((T)this, copy);
            s_records[m_sId] = copy;
            return API_SUCCESS_CS;
        }

        // Copies the fields of the record kind, flags and dates as their own instances, so that source and target share none.
        static void CopyFields(T source, T target)
        {
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object value = field.GetValue(source);
                field.SetValue(target, value is ICloneable cloneable ? cloneable.Clone() : value);
            }
        }
    }
}
