/*
 * Data access for the review page over one SQLite database named by the tsbInspect connection
 * string. BaseDAO opens a fresh connection per call, binds positional arguments and maps result
 * columns onto model properties by name. tsbInspectDAO also acts as a unit of work: getData, Add
 * and Del only record objects in its lists. Nothing reaches the database until Save writes them
 * all in one transaction and then empties the lists.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Mono.Data.Sqlite;
using DBModel;

namespace ShareTable.DAO
{
    /// <summary>Each call opens its own connection; args bind to @p0, @p1, …</summary>
    public abstract class BaseDAO : IDisposable
    {
        protected static SqliteConnection Open()
        {
            SqliteConnection cn = new SqliteConnection(ConfigurationManager.ConnectionStrings["tsbInspect"].ConnectionString);
            cn.Open();
            return cn;
        }

        protected static SqliteCommand Cmd(SqliteConnection cn, string sql, params object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, cn);
            // A null argument still gets its parameter, as DBNull, so the @pN numbering never
            // shifts.
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>
        /// Columns with no property of the same name are ignored, and NULLs leave the property at
        /// its default. Convert.ChangeType bridges SQLite's wider types: a year stored as 115 comes
        /// back as a long and is converted to int before it is set on the int? tsbYear.
        /// </summary>
        protected static List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            List<T> list = new List<T>();
            using (SqliteConnection cn = Open())
            using (SqliteDataReader r = Cmd(cn, sql, args).ExecuteReader())
                while (r.Read())
                {
                    T obj = new T();
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        var p = typeof(T).GetProperty(r.GetName(i));
                        if (p != null && !r.IsDBNull(i))
                            p.SetValue(obj, Convert.ChangeType(r.GetValue(i), Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
                    }
                    list.Add(obj);
                }
            return list;
        }

        public void Dispose() { }
    }

    public class sysMenuBaseDAO : BaseDAO
    {
        /// <summary>
        /// Returns the Mod column of the matching menu row, or null when no row matches.
        /// </summary>
        public string checkMenu(string menuId, short sysNo)
        {
            using (SqliteConnection cn = Open())
                return Cmd(cn, "SELECT Mod FROM sysMenuBase WHERE MenuID=@p0 AND SysNo=@p1", menuId, sysNo).ExecuteScalar() as string;
        }
    }

    public class codPlanCodeDAO : BaseDAO
    {
        public List<codPlanCode> getList(short year)
        {
            return Query<codPlanCode>("SELECT * FROM codPlanCode WHERE pcYear=@p0 ORDER BY pcCode", year);
        }
    }

    public class codDepartNameDAO : BaseDAO
    {
        public codDepartName getData(string unitNo)
        {
            return Query<codDepartName>("SELECT * FROM codDepartName WHERE dptNo=@p0", unitNo).FirstOrDefault();
        }

        public List<codDepartName> getList()
        {
            return Query<codDepartName>("SELECT * FROM codDepartName ORDER BY dptNo");
        }
    }

    public class tsbInspectDAO : BaseDAO
    {
        public class tsbInspectView : vw_InspectData { }

        const string Key = " WHERE tsbYear=@p0 AND tsbApplyNo=@p1 AND tsbApplySeq=@p2 AND tsbDecideNo=@p3 AND tsbDecideSeq=@p4";
        readonly List<DBModel.tsbInspect> tracked = new List<DBModel.tsbInspect>(), adds = new List<DBModel.tsbInspect>(), dels = new List<DBModel.tsbInspect>();

        /// <summary>The stored review, or null; Save writes it back as changed.</summary>
        public DBModel.tsbInspect getData(int year, int applyNo, int applySeq, int decideNo, int decideSeq)
        {
            DBModel.tsbInspect obj = Query<DBModel.tsbInspect>("SELECT * FROM tsbInspect" + Key, year, applyNo, applySeq, decideNo, decideSeq).FirstOrDefault();
            // Only found rows are remembered; Save later rewrites them with whatever values the
            // caller has set on this same instance.
            if (obj != null) tracked.Add(obj);
            return obj;
        }

        public vw_InspectData get_Data(int year, int applyNo, int applySeq, int decideNo, int decideSeq)
        {
            return Query<vw_InspectData>("SELECT * FROM vw_InspectData" + Key, year, applyNo, applySeq, decideNo, decideSeq).FirstOrDefault();
        }

        public void Add(DBModel.tsbInspect obj) { adds.Add(obj); }

        public void Del(DBModel.tsbInspect obj) { dels.Add(obj); }

        /// <summary>Writes the adds, deletes and remembered reviews in one transaction.</summary>
        public void Save()
        {
            var ps = typeof(DBModel.tsbInspect).GetProperties();
            // Column names and @pN placeholders come from the same property array, so column i
            // always pairs with @pi whatever order reflection gives. Inherited key properties are
            // included, and INSERT OR REPLACE serves both new and changed reviews.
            string sql = "INSERT OR REPLACE INTO tsbInspect (" + string.Join(",", ps.Select(p => p.Name)) + ") VALUES (" + string.Join(",", ps.Select((p, i) => "@p" + i)) + ")";
            using (SqliteConnection cn = Open())
            using (SqliteTransaction tr = cn.BeginTransaction())
            {
                // Deletes run before the writes, so an object that is both deleted and re-added
                // under the same key ends up stored.
                foreach (var o in dels)
                    Cmd(cn, "DELETE FROM tsbInspect" + Key, o.tsbYear, o.tsbApplyNo, o.tsbApplySeq, o.tsbDecideNo, o.tsbDecideSeq).ExecuteNonQuery();
                // Except uses the class's default equality, so a tracked review is skipped only
                // when the very instance passed to Del is listed there.
                foreach (var o in adds.Concat(tracked.Except(dels)))
                    Cmd(cn, sql, ps.Select(p => p.GetValue(o)).ToArray()).ExecuteNonQuery();
                tr.Commit();
            }
            // Reached only after a commit; if any statement throws, the lists keep their entries.
            tracked.Clear(); adds.Clear(); dels.Clear();
        }

        /// <summary>The grid's rows: approved items matching the criteria, keyed by control ID.</summary>
        public List<tsbInspectView> getList(Dictionary<string, string> SearchValue)
        {
            // A null map, a missing key or a null value each become '', which switches that filter
            // off in the SQL below.
            Func<string, string> v = k => SearchValue != null && SearchValue.TryGetValue(k, out string s) ? s ?? "" : "";
            // The LEFT JOIN keeps items with no review, and ifnull counts them as 'N'. For
            // example, word "A-" with status "1", where items 2 and 3 carry flag '1', returns only
            // A-003.
            return Query<tsbInspectView>("SELECT v.* FROM vw_InspectData v LEFT JOIN tsbInspect i USING (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq)"
                + " WHERE (@p0='' OR v.tsbApplyWordNum LIKE '%'||@p0||'%') AND (@p1='' OR v.tsbWorkUnitNo=@p1) AND (@p2='' OR v.tsbPlanCode=@p2)"
                + " AND (@p3='' OR ifnull(i.tsbAuditFlag,'N')=@p3) AND (@p4='' OR v.tsbTrustSubsidyName LIKE '%'||@p4||'%')"
                + " ORDER BY 1, 2, 3, 4, 5",
                v("txttsbApplyWordNum"), v("ddltsbWorkUnitNo"), v("ddltsbPlanCode"), v("ddlStatus"), v("txttsbTrustSubsidyName"));
        }
    }
}
