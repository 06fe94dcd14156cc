/*
 * Static helpers for web pages: DBConver turns loosely typed values such as session entries into
 * numbers, DBFunc builds a DataTable from objects by reflection, DataFunc saves, restores and
 * resets a search panel's controls, and WebPage loads typed settings from XML. The dictionary
 * GetSearchValue returns is what SetSearchValue takes back, matched by control ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

namespace ShareFunc
{
    public static class DBConver
    {
        /// <summary>0 for null, empty or not a number.</summary>
        public static int ToInt(object value)
        {
            // Convert.ToString turns null into "", and a failed parse leaves result at 0, so null,
            // "12a" and out-of-range text such as "3000000000" all give 0.
            int.TryParse(Convert.ToString(value), out int result);
            return result;
        }

        public static short ToShort(object value)
        {
            // Same rule for short: "40000" is beyond the short range, so it gives 0.
            short.TryParse(Convert.ToString(value), out short result);
            return result;
        }
    }

    public static class DBFunc
    {
        /// <summary>A column per property, a row per item.</summary>
        public static DataTable ModelToDT<T>(IEnumerable<T> list)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            var ps = typeof(T).GetProperties();
            // A DataTable column can't hold a Nullable type, so an int? property becomes an int
            // column.
            foreach (var p in ps) dt.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            // Values follow property order, which matches the column order; null becomes DBNull.
            foreach (T item in list) dt.Rows.Add(ps.Select(p => p.GetValue(item) ?? DBNull.Value).ToArray());
            return dt;
        }
    }

    public static class DataFunc
    {
        /// <summary>The search panel's criteria, keyed by control ID.</summary>
        public static Dictionary<string, string> GetSearchValue(Control panel)
        {
            // Only the panel's direct children are read, not controls nested deeper.
            return panel.Controls.OfType<IEditableTextControl>().ToDictionary(c => ((Control)c).ID, c => c.Text);
        }

        /// <summary>Puts saved criteria back into the panel's controls.</summary>
        public static void SetSearchValue(Dictionary<string, string> values, Control panel, string defYear)
        {
            foreach (Control c in panel.Controls)
                if (c is IEditableTextControl t && values.TryGetValue(c.ID, out string v)) t.Text = v;
        }

        /// <summary>Empties text boxes and sets lists back to their first item.</summary>
        public static void ClearCtrlsData(ControlCollection controls, int defYear, string unitNo, string mod)
        {
            // Only direct children are reset, and a list with no items is left as it is.
            foreach (Control c in controls)
                if (c is TextBox t) t.Text = "";
                else if (c is ListControl l && l.Items.Count > 0) l.SelectedIndex = 0;
        }
    }

    public static class WebPage
    {
        /// <summary>The page's settings from App_Data/{name}.xml, else the defaults.</summary>
        public static T GetPageSettingsByModel<T>(string name) where T : new()
        {
            string path = HttpContext.Current.Server.MapPath("~/App_Data/" + name + ".xml");
            if (!File.Exists(path)) return new T();
            using (FileStream fs = File.OpenRead(path)) return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
        }
    }
}
