/*
 * Shapes work-area statistics for list pages and Excel export. CategoryStatItemResponse holds one
 * category's totals, and WorkAreaStatPageResponse keeps a list of them keyed by WorkAreaCategory
 * beside the area-wide totals. ExportWorkAreaStatSummaryResponse extends the page row with one
 * volume column per soil category, read from that list. ExportWorkAreaStatDetailResponse is a flat
 * row for a single area and category. MiniExcel attributes decide which properties become columns
 * and in what order, and Id, SiftNum and the raw category fields stay out of the sheet.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using MiniExcelLibs.Attributes;
using RenneVik.Enums;

namespace RenneVik.Earthwork.Response;

/// <summary>
/// Totals for one work category. An instance is stored as the Text of a ValueText entry whose Value
/// is the category. The summary export reads TotalVolume from it, and the class carries no Excel
/// attributes of its own.
/// </summary>
public class CategoryStatItemResponse : IResponse
{
    /// <summary>
    /// 台班
    /// </summary>
    [Display(Name = "台班")]
    [DisplayName("台班")]
    public virtual int SiftNum { get; set; }

    /// <summary>
    /// 车次
    /// </summary>
    [Display(Name = "车次")]
    [DisplayName("车次")]
    public virtual int TrainNumber { get; set; }

    /// <summary>
    /// 总里程
    /// </summary>
    [Display(Name = "总里程")]
    [DisplayName("总里程")]
    public virtual decimal TotalMileage { get; set; }

    /// <summary>
    /// 总油耗
    /// </summary>
    [Display(Name = "总油耗")]
    [DisplayName("总油耗")]
    public virtual decimal Totaloil { get; set; }

    /// <summary>
    /// 作业量
    /// </summary>
    [Display(Name = "作业量")]
    [DisplayName("作业量")]
    public virtual decimal TotalVolume { get; set; }

}

/// <summary>
/// Flat export row with columns 0 to 6: area name, region name, category text, trips, mileage, oil
/// and volume. CategoryText shows the enum description, except for WorkAreaCategory.Comprehensive.
/// That value shows the localized text for key Work_Area_Stat_TotalVolume, falling back to 总量, so
/// the row can stand for the area total.
/// </summary>
public class ExportWorkAreaStatDetailResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键")]
    [DisplayName("主键")]
    [ExcelIgnore()]
    public virtual long Id { get; set; }

    /// <summary>
    /// 作业面名称
    /// </summary>
    [Display(Name = "作业面名称")]
    [DisplayName("作业面名称")]
    [ExcelColumn(Name = "作业面名称", Index = 0)]
    public virtual string WorkAreaName { get; set; }

    /// <summary>
    /// 作业大区名称
    /// </summary>
    [Display(Name = "作业大区")]
    [DisplayName("作业大区")]
    [ExcelColumn(Name = "作业大区", Index = 1)]
    public virtual string AreaName { get; set; }

    /// <summary>
    /// 业务类型统计数据
    /// </summary>
    [Display(Name = "业务类型统计数据")]
    [DisplayName("业务类型统计数据")]
    [ExcelIgnore()]
    public virtual WorkAreaCategory Category { get; set; }
    /// <summary>
    /// 作业类型
    /// </summary>
    [Display(Name = "作业类型")]
    [DisplayName("作业类型")]
    [ExcelColumn(Name = "作业类型", Index = 2)]
    public virtual string CategoryText => Category != WorkAreaCategory.Comprehensive
        ? Category.GetDescription()
        : L.Get("Work_Area_Stat_TotalVolume", "总量");
    /// <summary>
    /// 台班
    /// </summary>
    [Display(Name = "台班")]
    [DisplayName("台班")]
    [ExcelIgnore()]
    public virtual int SiftNum { get; set; }

    /// <summary>
    /// 车次
    /// </summary>
    [Display(Name = "车次")]
    [DisplayName("车次")]
    [ExcelColumn(Name = "车次", Index = 3)]
    public virtual int TrainNumber { get; set; }

    /// <summary>
    /// 总里程
    /// </summary>
    [Display(Name = "总里程")]
    [DisplayName("总里程")]
    [ExcelColumn(Name = "总里程（KM）", Index = 4)]
    public virtual decimal TotalMileage { get; set; }
    /// <summary>
    /// 总油耗
    /// </summary>
    [Display(Name = "总油耗")]
    [DisplayName("总油耗")]
    [ExcelColumn(Name = "总油耗（L）", Index = 5)]
    public virtual decimal Totaloil { get; set; }

    /// <summary>
    /// 作业量
    /// </summary>
    [Display(Name = "作业量（m3）")]
    [DisplayName("作业量（m3）")]
    [ExcelColumn(Name = "作业量（m3）", Index = 6)]
    public virtual decimal TotalVolume { get; set; }

}

/// <summary>
/// Adds columns 3 to 5 to the page row, filling the gap between its columns 2 and 6 so the sheet
/// runs from 0 to 8. Each volume is zero when CategoryStatItems.HasVal() is false or no entry has
/// that category. Otherwise it is the TotalVolume of the first matching entry, and later duplicates
/// are ignored. For items 取土 with 120 and 弃土 with 80, the three columns read 120, 0 and 80.
/// </summary>
public class ExportWorkAreaStatSummaryResponse : WorkAreaStatPageResponse
{
    /// <summary>
    /// 作业量
    /// </summary>
    [Display(Name = "挖土作业量（m3）")]
    [DisplayName("挖土作业量（m3）")]
    [ExcelColumn(Name = "挖土作业量（m3）", Index = 3)]
    public virtual decimal ExcavationTotalVolume =>
        !CategoryStatItems.HasVal() || !CategoryStatItems.Any(g => g.Value == WorkAreaCategory.取土) ? decimal.Zero : CategoryStatItems.FirstOrDefault(f => f.Value == WorkAreaCategory.取土).Text.TotalVolume;
    /// <summary>
    /// 作业量
    /// </summary>
    [Display(Name = "填土作业量（m3）")]
    [DisplayName("填土作业量（m3）")]
    [ExcelColumn(Name = "填土作业量（m3）", Index = 4)]
    public virtual decimal BackfillTotalVolume =>
        !CategoryStatItems.HasVal() || !CategoryStatItems.Any(g => g.Value == WorkAreaCategory.填土) ? decimal.Zero : CategoryStatItems.FirstOrDefault(f => f.Value == WorkAreaCategory.填土).Text.TotalVolume;

    /// <summary>
    /// 作业量
    /// </summary>
    [Display(Name = "弃土作业量（m3）")]
    [DisplayName("弃土作业量（m3）")]
    [ExcelColumn(Name = "弃土作业量（m3）", Index = 5)]
    public virtual decimal SpoilTotalVolume =>
        !CategoryStatItems.HasVal() || !CategoryStatItems.Any(g => g.Value == WorkAreaCategory.弃土) ? decimal.Zero : CategoryStatItems.FirstOrDefault(f => f.Value == WorkAreaCategory.弃土).Text.TotalVolume;

}

/// <summary>
/// Row for the paged statistics list and base of the summary export. WorkAreaCategoryText joins the
/// descriptions of CategoryStatItems in list order with a slash, so two entries give their two
/// descriptions separated by "/". It is empty when HasVal() is false. Column indexes 3 to 5 are
/// left free here for the subclass, and AreaName is excluded from the sheet.
/// </summary>
public class WorkAreaStatPageResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键")]
    [DisplayName("主键")]
    [ExcelIgnore()]
    public virtual long Id { get; set; }

    /// <summary>
    /// 作业面名称
    /// </summary>
    [Display(Name = "作业面名称")]
    [DisplayName("作业面名称")]
    [ExcelColumn(Name = "作业面名称", Index = 0)]
    public virtual string WorkAreaName { get; set; }

    /// <summary>
    /// 作业大区名称
    /// </summary>
    [Display(Name = "作业大区名称")]
    [DisplayName("作业大区名称")]
    [ExcelIgnore()]
    public virtual string AreaName { get; set; }
    
    /// <summary>
    /// 台班
    /// </summary>
    [Display(Name = "台班")]
    [DisplayName("台班")]
    [ExcelIgnore()]
    public virtual int SiftNum { get; set; }

    /// <summary>
    /// 车次
    /// </summary>
    [Display(Name = "车次")]
    [DisplayName("车次")]
    [ExcelColumn(Name = "总车次", Index = 6)]
    public virtual int TrainNumber { get; set; }

    /// <summary>
    /// 总里程
    /// </summary>
    [Display(Name = "总里程")]
    [DisplayName("总里程")]
    [ExcelColumn(Name = "总里程（KM）", Index = 7)]
    public virtual decimal TotalMileage { get; set; }
    /// <summary>
    /// 总油耗
    /// </summary>
    [Display(Name = "总油耗")]
    [DisplayName("总油耗")]
    [ExcelColumn(Name = "总油耗（L）", Index = 8)]
    public virtual decimal Totaloil { get; set; }

    /// <summary>
    /// 作业量
    /// </summary>
    [Display(Name = "作业量（m3）")]
    [DisplayName("作业量（m3）")]
    [ExcelColumn(Name = "总作业量（m3）", Index = 2)]
    public virtual decimal TotalVolume { get; set; }

    /// <summary>
    /// 业务类型统计数据
    /// </summary>
    [Display(Name = "业务类型统计数据")]
    [DisplayName("业务类型统计数据")]
    [ExcelIgnore()]
    public virtual List<ValueText<WorkAreaCategory, CategoryStatItemResponse>> CategoryStatItems { get; set; }
    /// <summary>
    /// 作业类型
    /// </summary>
    [Display(Name = "作业类型")]
    [DisplayName("作业类型")]
    [ExcelColumn(Name = "作业类型", Index = 1)]
    public virtual string WorkAreaCategoryText => !CategoryStatItems.HasVal() ? string.Empty : string.Join("/", CategoryStatItems.Select(s => s.Value.GetDescription()));
}
