using System.Data;
using System.Web.UI.WebControls;

namespace MyLibrary
{
    public static class TmbmFunc
    {
        /// <summary>Fills the plan list from codPlanCode rows, with an optional first item.</summary>
        public static void BindPlanDDL(DropDownList ddl, DataTable dt, string emptyText, string emptyValue, bool addEmpty)
        {
            ddl.DataSource = dt;
            ddl.DataTextField = "pcName";
            ddl.DataValueField = "pcCode";
            ddl.DataBind();
            if (addEmpty) ddl.Items.Insert(0, new ListItem(emptyText, emptyValue));
        }
    }
}
