using System.Reflection;

using Microsoft.AspNetCore.Mvc;

using MiniExcelLibs;
using MiniExcelLibs.Attributes;

namespace RenneVik.Earthwork;

/// <summary>
/// Rows as an .xlsx download: the [ExcelColumn] members in Index order, headed by their names
/// (MiniExcel alone would head a member with its [DisplayName]).
/// </summary>
public static class ExcelExport
{
    public static async Task<FileResult> ToFileAsync<T>(IEnumerable<T> rows, string fileName, CancellationToken cancellationToken)
    {
        var columns = typeof(T).GetProperties()
            .Select(p => (Property: p, Column: p.GetCustomAttribute<ExcelColumnAttribute>()))
            .Where(c => c.Column != null)
            .OrderBy(c => c.Column.Index)
            .ToList();
        var table = rows.Select(row => columns.ToDictionary(c => c.Column.Name, c => c.Property.GetValue(row))).ToList();
        using var stream = new MemoryStream();
        await stream.SaveAsAsync(table, excelType: ExcelType.XLSX, cancellationToken: cancellationToken);
        return new FileContentResult(stream.ToArray(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet") { FileDownloadName = fileName };
    }
}
