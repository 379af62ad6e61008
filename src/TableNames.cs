/*
 * Defines a fixed set of named table identifiers as static instances and converts them to and from
 * strings. Comparison ignores case, so a name read back from text matches its static instance, and
 * an unknown name still yields a new instance instead of failing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace RenneVik.Earthwork;

public class TableNames : Enum, IEquatable<TableNames>
{
    [Description("土方车")]
    public static readonly TableNames DumpTruck = new("DumpTruck", "土方车");
    [Description("土方运输日志")]
    public static readonly TableNames HaulingLog = new("HaulingLog", "土方运输日志");
    [Description("作业面管理")]
    public static readonly TableNames WorkArea = new("WorkArea", "作业面管理");
    [Description("作业面关联业务类型")]
    public static readonly TableNames WorkAreaCategory = new("WorkAreaCategory", "作业面关联业务类型");
    [Description("区域统计")]
    public static readonly TableNames WorkAreaStats = new("WorkAreaStats", "区域统计");
    public TableNames(string name, string text = "") : base(name, text)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }
        Name = name;
    }
    public string Name { get; private set; }

    public bool Equals([NotNullWhen(true)] TableNames? other)
    {
        return string.Equals(Name, other?.Name, StringComparison.CurrentCultureIgnoreCase);
    }

    public override bool Equals([NotNullWhen(true)] object? obj)
    {
        return Equals(obj as TableNames);
    }
    public override string ToString()
    {
        return Name;
    }

    /// <summary>
    /// Hashes the upper-cased name so that names differing only in case, which Equals treats as
    /// equal, also hash the same.
    /// </summary>
    public override int GetHashCode()
    {
        return Name.ToUpper().GetHashCode();
    }

    /// <summary>
    /// Two nulls are equal, a null left side with a non-null right side is not, and a non-null left
    /// side defers to Equals.
    /// </summary>
    public static bool operator ==(TableNames left, TableNames right)
    => left is null ? right is null : left.Equals(right);
    public static bool operator !=(TableNames left, TableNames right)
    => !(left == right);
    /// <summary>
    /// 隐式转换将表名转换为字符串。
    /// </summary>
    /// <param name="name">表名对象。</param>
    /// <returns>表名的字符串表示。</returns>
    public static implicit operator string(TableNames name)
    {
        if (name == null)
        {
            return string.Empty;
        }
        return name.Name;
    }

    /// <summary>
    /// 隐式转换将字符串转换为表名。
    /// </summary>
    /// <param name="name">表名字符串。</param>
    /// <returns>表名对象。</returns>
    public static implicit operator TableNames(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            // Blank or whitespace input converts to null here, whereas the constructor would throw
            // on the same input.
            return null!;
        }
        // Upper-casing makes the match ignore case, so "haulinglog" returns the shared HaulingLog
        // instance.
        switch (name.ToUpper())
        {
            case "DUMPTRUCK":
                return DumpTruck;
            case "HAULINGLOG":
                return HaulingLog;
            case "WORKAREA":
                return WorkArea;
            case "WORKAREACATEGORY":
                return WorkAreaCategory;
            case "WORKAREASTATS":
                return WorkAreaStats;
            default:
                // Any other name, such as "Custom", gets a fresh instance with empty text, and
                // that instance still compares equal to other instances with the same name.
                return new TableNames(name);
        }

    }
}
