/*
 * Plain row classes for the review tables and views, which the DAO layer fills and writes by
 * reflection. InspectItem carries the five-part key and the budget fields shared by a stored
 * review and an approved item. Property names must equal column names exactly, because rows are
 * mapped by name and a save writes every tsbInspect property as a column.
 */
using System;

namespace DBModel
{
    /// <summary>核定項目的鍵與預算欄位</summary>
    public abstract class InspectItem
    {
        /// <summary>
        /// tsbYear through tsbDecideSeq form the key that every lookup, delete and join in the DAO
        /// matches on.
        /// </summary>
        public int? tsbYear { get; set; }
        public int tsbApplyNo { get; set; }
        public int tsbApplySeq { get; set; }
        public int tsbDecideNo { get; set; }
        public int? tsbDecideSeq { get; set; }
        public string tsbBgtKind { get; set; }
        public int? tsbBgtYear { get; set; }
        public int? tsbBgtMonth { get; set; }
        public string tsbPayeeNo { get; set; }
        public string tsbPayeeName { get; set; }
        public string tsbPlanCode { get; set; }
        public int? tsbOutlayYear { get; set; }
        public string tsbOutlayCode { get; set; }
        public string tsbBgtSourceCode { get; set; }
        public string tsbAccKind { get; set; }
        public string tsbBizCode { get; set; }
    }

    /// <summary>審查紀錄</summary>
    public class tsbInspect : InspectItem
    {
        public decimal? tsbMoney { get; set; }
        public decimal? tsbMoney1 { get; set; }
        public DateTime? tsbCreateDTime { get; set; }
        public string tsbCreateUser { get; set; }
        public DateTime? tsbModifyDTime { get; set; }
        public string tsbModifyUser { get; set; }
        public DateTime? tsbAuditDate { get; set; }
        public string tsbAuditUser { get; set; }
        /// <summary>
        /// The grid's status filter reads a missing review as 'N'; the tests store '1' and '0'.
        /// </summary>
        public string tsbAuditFlag { get; set; }
    }

    /// <summary>核定項目</summary>
    public class vw_InspectData : InspectItem
    {
        public string tsbApplyWordNum { get; set; }
        public string tsbWorkUnitNo { get; set; }
        public string tsbTrustSubsidyName { get; set; }
        public decimal? 核定金額 { get; set; }
    }

    /// <summary>計畫代碼</summary>
    public class codPlanCode
    {
        public int pcYear { get; set; }
        public string pcCode { get; set; }
        public string pcName { get; set; }
    }

    /// <summary>單位名稱</summary>
    public class codDepartName
    {
        public string dptNo { get; set; }
        public string dptName { get; set; }
    }
}
