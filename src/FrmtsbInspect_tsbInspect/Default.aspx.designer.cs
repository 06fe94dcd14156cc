namespace tsbInspect.Web.FrmtsbInspect_tsbInspect
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.ObjectDataSource ODS_codDepartName;

        protected global::System.Web.UI.WebControls.ObjectDataSource ODS_GridView;

        protected global::System.Web.UI.WebControls.Panel pnlSearch;

        protected global::System.Web.UI.WebControls.TextBox txttsbApplyWordNum;

        protected global::System.Web.UI.WebControls.DropDownList ddltsbWorkUnitNo;

        protected global::System.Web.UI.WebControls.DropDownList ddltsbPlanCode;

        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

        protected global::System.Web.UI.WebControls.TextBox txttsbTrustSubsidyName;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnSearchClear;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfMenuID;

        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::System.Web.UI.WebControls.Panel divPagination;
    }
}
