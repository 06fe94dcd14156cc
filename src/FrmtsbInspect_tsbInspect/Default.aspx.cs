/*
 * Serves the inspection list page: every request first checks the caller's menu permission and
 * halts if there is none, then loads page settings and, on first load, fills the plan dropdown.
 * Search criteria are saved in session when a search runs and written back into the search panel
 * before each render, so they survive later requests. Each grid row shows its saved audit flag as
 * a yes or no checkbox. Saving walks all rows in one transaction, adding, updating or deleting
 * inspection records to match the ticks.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Data;
using System.Transactions;
using ShareFunc;
using DBModel;
using ToolsFun;
using ShareTable.DAO;
using Core.BaseForm;
using MyLibrary;
using tsbInspect.Web.ViewModels.FrmtsbInspect_tsbInspect;

namespace tsbInspect.Web.FrmtsbInspect_tsbInspect
{
    public partial class Default : basePage
    {
        #region Property
        ///<summary>開放權限</summary>
        public string Mod
        {
            get
            {
                // Null when nothing has been stored yet; kept in ViewState so it travels with
                // postbacks of this page only.
                return ViewState["Mod"] != null ? ViewState["Mod"] as string : null;
            }
            set
            {
                ViewState["Mod"] = value;
            }
        }

        private int Year
        {
            get
            {
                return DBConver.ToInt(Session["default_Year"]);
            }
            set
            {
                Session["default_Year"] = value;
            }
        }

        private Dictionary<string, string> SearchValue
        {
            get
            {
                // Held in session, so the saved criteria outlive the page and are reapplied by
                // Page_PreRender.
                return Session["SearchValue"] != null ? (Dictionary<string, string>)Session["SearchValue"] : null;
            }
            set
            {
                Session["SearchValue"] = value;
            }
        }

        /// <summary>Page Ctrls Setting</summary>
        public DefaultPageSettingViewModel PageSetting { get; set; }
        #endregion Property

        #region Event

        protected void Page_Load(object sender, EventArgs e)
        {
            string menuId = Request.QueryString["MenuID"];
            short sysNo = DBConver.ToShort(Session["default_UserSysNo"]);
            using (sysMenuBaseDAO sysMenuDao = new sysMenuBaseDAO())
            {
                // The permission is resolved again on every request, postbacks included, before
                // any button handler runs.
                this.Mod = sysMenuDao.checkMenu(menuId, sysNo);
            }

            if (string.IsNullOrWhiteSpace(this.Mod))
            {
                WebMsgFun.Show("您沒有權限進入此單元。");
                // An empty or whitespace result means no access; Response.End stops the request so
                // nothing below runs.
                Response.End();
            }
            this.hdfMenuID.Value = menuId;

            if (this.PageSetting == null)
            {
                // Settings are looked up by the name of the runtime type's base type.
                this.PageSetting = WebPage.GetPageSettingsByModel<DefaultPageSettingViewModel>(this.GetType().BaseType.Name);
            }

            if (!IsPostBack)
            {
                using (codPlanCodeDAO codPlanCodeDAO = new codPlanCodeDAO())
                {
                    // Bound only on the first request, using the plan codes for DefYear.
                    DataTable dt = DBFunc.ModelToDT(codPlanCodeDAO.getList(DBConver.ToShort(DefYear)));
                    TmbmFunc.BindPlanDDL(ddltsbPlanCode, dt, "", "", true);
                }
            }

        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Runs after event handlers, so criteria saved by btnSearch_Click, or cleared by
            // btnSearchClear_Click, decide what the panel shows.
            if (this.SearchValue != null) DataFunc.SetSearchValue(this.SearchValue, this.pnlSearch, DefYear.ToString());
        }

        /// <summary>查詢按鈕</summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Criteria are stored before rebinding so the next render, and later visits in the
                // same session, see the same values.
                this.SearchValue = DataFunc.GetSearchValue(this.pnlSearch);
                this.ODS_GridView.DataBind();
                this.GridView1.DataBind();
            }
            catch (Exception ex)
            {
                this.ShowErrorMsg("查詢", ex);
            }
        }

        protected void btnSearchClear_Click(object sender, EventArgs e)
        {
            // Resets the panel's controls using the default year, unit and permission, then drops
            // the stored criteria so Page_PreRender does not put them back.
            DataFunc.ClearCtrlsData(this.pnlSearch.Controls, this.DefYear, this.UnitNo, this.Mod);
            this.SearchValue = null;
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only data rows carry an item; the saved inspection record is fetched by the
                // row's five key values.
                tsbInspectDAO.tsbInspectView view = e.Row.DataItem as tsbInspectDAO.tsbInspectView;

                tsbInspectDAO dao = new tsbInspectDAO();
                DBModel.tsbInspect obj = dao.getData(view.tsbYear.Value, view.tsbApplyNo, view.tsbApplySeq, view.tsbDecideNo, (int)view.tsbDecideSeq);
                if (obj != null)
                {
                    CheckBox chkY = e.Row.FindControl("chk_yes") as CheckBox;
                    CheckBox chkN = e.Row.FindControl("chk_no") as CheckBox;
                    // A flag of "1" ticks yes and any other flag ticks no; a row with no record
                    // keeps both boxes clear.
                    if (obj.tsbAuditFlag == "1")
                        chkY.Checked = true;
                    else
                        chkN.Checked = true;

                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            tsbInspectDAO dao = new tsbInspectDAO();
            // All row changes share one transaction; if anything throws before ts.Complete,
            // disposing the scope rolls everything back.
            using (TransactionScope ts = new TransactionScope())
            {
                try
                {
                    for (int i = 0; i < this.GridView1.Rows.Count; i++)
                    {

                        GridViewRow row = this.GridView1.Rows[i];
                        CheckBox Chk_yes = (CheckBox)row.FindControl("chk_yes");
                        CheckBox Chk_no = (CheckBox)row.FindControl("chk_no");
                        HiddenField hdf_Year = (HiddenField)row.FindControl("hdftsbYear");
                        HiddenField hdf_No = (HiddenField)row.FindControl("hdftsbApplyNo");
                        HiddenField hdf_Seq = (HiddenField)row.FindControl("hdftsbApplySeq");
                        HiddenField hdf_Dno = (HiddenField)row.FindControl("hdftsbDecideNo");
                        Label lb_Dseq = (Label)row.FindControl("lbltsbDecideSeq");

                        int type = 0;
                        // Keys come from the row's hidden fields and decide-seq label, matching
                        // the lookup used when the row was bound.
                        DBModel.tsbInspect obj = dao.getData(DBConver.ToInt(hdf_Year.Value), DBConver.ToInt(hdf_No.Value), DBConver.ToInt(hdf_Seq.Value), DBConver.ToInt(hdf_Dno.Value), DBConver.ToInt(lb_Dseq.Text));

                        // A ticked box means the record should exist; neither ticked means it
                        // should not.
                        if (Chk_yes.Checked || Chk_no.Checked)
                        {

                            if (obj == null)
                            {
                                obj = new DBModel.tsbInspect();
                                // For a new record the field values are copied from the inspection
                                // view, and type marks it for Add below. Example: no record and
                                // only no ticked gives a new record with tsbMoney from 核定金額,
                                // tsbMoney1 0 and flag "0".
                                vw_InspectData data = dao.get_Data(DBConver.ToInt(hdf_Year.Value), DBConver.ToInt(hdf_No.Value), DBConver.ToInt(hdf_Seq.Value), DBConver.ToInt(hdf_Dno.Value), DBConver.ToInt(lb_Dseq.Text));
                                type = 1;
                                obj.tsbYear = data.tsbYear;
                                obj.tsbApplyNo = data.tsbApplyNo;
                                obj.tsbApplySeq = data.tsbApplySeq;
                                obj.tsbDecideNo = data.tsbDecideNo;
                                obj.tsbDecideSeq = data.tsbDecideSeq;
                                obj.tsbBgtKind = data.tsbBgtKind;
                                obj.tsbBgtYear = data.tsbBgtYear;
                                obj.tsbBgtMonth = data.tsbBgtMonth;
                                obj.tsbPayeeNo = data.tsbPayeeNo;
                                obj.tsbPayeeName = data.tsbPayeeName;
                                obj.tsbPlanCode = data.tsbPlanCode;
                                obj.tsbOutlayYear = data.tsbOutlayYear;
                                obj.tsbOutlayCode = data.tsbOutlayCode;
                                obj.tsbBgtSourceCode = data.tsbBgtSourceCode;
                                obj.tsbAccKind = data.tsbAccKind;
                                obj.tsbBizCode = data.tsbBizCode;
                                obj.tsbMoney = data.核定金額;
                                obj.tsbMoney1 = 0;
                                obj.tsbCreateDTime = DateTime.Now;
                                obj.tsbCreateUser = base.UserName;
                                obj.tsbModifyDTime = DateTime.Now;
                                obj.tsbModifyUser = base.UserName;
                                obj.tsbAuditDate = DateTime.Now.Date;
                                obj.tsbAuditUser = base.UserName;

                            }

                            // Yes wins when both boxes are ticked.
                            if (Chk_yes.Checked)
                                obj.tsbAuditFlag = "1";
                            else if (Chk_no.Checked)
                                obj.tsbAuditFlag = "0";

                            // Existing records are not re-added; only their flag is changed before
                            // dao.Save.
                            if (type == 1)
                                dao.Add(obj);

                        }
                        else
                        {

                            // Unticking both boxes deletes a saved record; rows without one are
                            // left alone.
                            if (obj != null)
                                dao.Del(obj);

                        }


                    }


                    // Save runs once after all rows, and Complete only after it succeeds, so a
                    // failed save commits nothing.
                    dao.Save();
                    dao.Dispose();
                    ts.Complete();

                    string sc = "$.unblockUI();";
                    // Removes the blocking overlay on the client before the success alert.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "unblockUI", sc, true);
                    JavaScriptExt.Alert("資料更新成功！");

                }
                catch (Exception ex)
                {

                    // Reports the failure; the scope then ends without Complete.
                    this.ShowErrorMsg("儲存", ex);
                }
            }

        } 
        #endregion Event
        #region Page Functions

        public string FormatDepName(string tsbWorkUnitNo)
        {
            // Returns the department's dptName, or an empty string when no department matches the
            // unit number.
            codDepartName depart = new codDepartNameDAO().getData(tsbWorkUnitNo);
            if (depart == null)
                return "";
            else
                return depart.dptName;
        }


        #endregion Page Functions
    }
}
