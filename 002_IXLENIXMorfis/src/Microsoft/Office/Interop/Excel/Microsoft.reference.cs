/*
 * Declares a trimmed, embedded copy of Excel's COM object model, with enough members to open a
 * workbook, reach a worksheet and read or write cell ranges. TypeIdentifier and the Guid values
 * make each type equivalent to Excel's own interop type, so no separate interop assembly is needed
 * at run time. Each member is dispatched by its DispId, which must match Excel's type library.
 * Control runs from _Application.Workbooks, through Open or the indexer, to a Workbook. Its Sheets
 * collection yields a worksheet as a plain object, which is cast to _Worksheet, whose Range
 * indexer and UsedRange return Range objects for navigation and value access.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
  /// <summary>
  /// This is the root automation object: workbooks are reached through it, and Quit ends the Excel
  /// process it controls.
  /// </summary>
  [ComImport, DefaultMember("_Default"), Guid("000208D5-0000-0000-C000-000000000046"), TypeIdentifier]
  public interface _Application
  {
    [DispId(0)]
    string _Default { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Setting this to false stops Excel from showing modal prompts, such as save confirmations,
    /// while it is being automated.
    /// </summary>
    [DispId(343)]
    bool DisplayAlerts { [MethodImpl(MethodImplOptions.InternalCall), DispId(343), LCIDConversion(0)] get; [MethodImpl(MethodImplOptions.InternalCall), LCIDConversion(0), DispId(343)] [param: In] set; }

    [DispId(572)]
    Workbooks Workbooks { [MethodImpl(MethodImplOptions.InternalCall), DispId(572)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    [MethodImpl(MethodImplOptions.InternalCall), DispId(302)]
    void Quit();
  }

  [TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport, Guid("00020846-0000-0000-C000-000000000046")]
  public interface Range : IEnumerable
  {
    [DispId(240)]
    int Column { [DispId(240), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// Callers see this as the Range indexer, but COM sees it as End. For example,
    /// range[XlDirection.xlUp] returns the edge cell Excel reaches from this range in that
    /// direction.
    /// </summary>
    [IndexerName("End"), DispId(500)]
    Range this[[In] XlDirection Direction] { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(500)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    [DispId(257)]
    int Row { [DispId(257), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// Returns the cells of the given kind. With xlCellTypeLastCell it returns the last used cell,
    /// whose Row and Column give the sheet's extent.
    /// </summary>
    [DispId(410), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Range SpecialCells([In] XlCellType Type, [In] [MarshalAs(UnmanagedType.Struct), Optional] object Value);

    /// <summary>
    /// Value takes a parameter in COM, so it appears as explicit get_ and set_ methods. For a
    /// multi-cell range, the read returns a 1-based two-dimensional object array.
    /// </summary>
    [SpecialName, DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object get_Value([In] [MarshalAs(UnmanagedType.Struct), Optional] object RangeValueDataType);

    /// <summary>
    /// The second argument is the value to write; the first is only the optional data type.
    /// </summary>
    [SpecialName, DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void set_Value([In] [MarshalAs(UnmanagedType.Struct), Optional] object RangeValueDataType, [In] [MarshalAs(UnmanagedType.Struct), Optional] object p1);
  }

  [ComImport, TypeIdentifier, Guid("000208D7-0000-0000-C000-000000000046")]
  public interface Sheets : IEnumerable
  {
    /// <summary>
    /// Accepts a 1-based position or a sheet name and returns an untyped dispatch object, which the
    /// caller casts to _Worksheet.
    /// </summary>
    [IndexerName("_Default"), DispId(0)]
    object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
  }

  [Guid("000208DA-0000-0000-C000-000000000046"), ComImport, TypeIdentifier]
  public interface _Workbook
  {
    /// <summary>
    /// Passing false for SaveChanges closes the workbook without saving edits.
    /// </summary>
    [DispId(277), LCIDConversion(3), MethodImpl(MethodImplOptions.InternalCall)]
    void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);

    [DispId(485)]
    Sheets Sheets { [MethodImpl(MethodImplOptions.InternalCall), DispId(485)] [return: MarshalAs(UnmanagedType.Interface)] get; }
  }

  [Guid("000208DB-0000-0000-C000-000000000046"), ComImport, TypeIdentifier]
  public interface Workbooks : IEnumerable
  {
    /// <summary>
    /// Only Filename is required; any of the other Variant arguments can be omitted or passed as
    /// Type.Missing.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(1923), LCIDConversion(15)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename, [Optional, In, MarshalAs(UnmanagedType.Struct)] object UpdateLinks, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Format, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password, [Optional, MarshalAs(UnmanagedType.Struct), In] object WriteResPassword, [MarshalAs(UnmanagedType.Struct), In, Optional] object IgnoreReadOnlyRecommended, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Origin, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Delimiter, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Editable, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Notify, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Converter, [MarshalAs(UnmanagedType.Struct), In, Optional] object AddToMru, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Local, [MarshalAs(UnmanagedType.Struct), In, Optional] object CorruptLoad);

    [DispId(0), IndexerName("_Default")]
    Workbook this[[MarshalAs(UnmanagedType.Struct), In] object Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
  }

  /// <summary>
  /// Open and the Workbooks indexer return this name, and it carries _Workbook's members unchanged.
  /// </summary>
  public interface Workbook : _Workbook
  {
  }

  /// <summary>
  /// These values are sent to Excel as-is, so each must equal Excel's constant.
  /// </summary>
  [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlCellType")]
  public enum XlCellType
  {
    xlCellTypeAllFormatConditions = -4172,
    xlCellTypeAllValidation = -4174,
    xlCellTypeBlanks = 4,
    xlCellTypeComments = -4144,
    xlCellTypeConstants = 2,
    xlCellTypeSameFormatConditions = -4173,
    xlCellTypeSameValidation = -4175,
    xlCellTypeVisible = 12,
    xlCellTypeFormulas = -4123,
    xlCellTypeLastCell = 11,
  }

  /// <summary>
  /// These are the directions taken by the Range End indexer.
  /// </summary>
  [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlDirection")]
  public enum XlDirection
  {
    xlDown = -4121,
    xlToLeft = -4159,
    xlToRight = -4161,
    xlUp = -4162
  }

  [Guid("000208D8-0000-0000-C000-000000000046"), TypeIdentifier, ComImport]
  public interface _Worksheet
  {
    /// <summary>
    /// Takes one address or two corner cells, as in sheet["A1", "C3"].
    /// </summary>
    [DispId(197), IndexerName("Range")]
    Range this[[In, MarshalAs(UnmanagedType.Struct)] object Cell1, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Cell2] { [MethodImpl(MethodImplOptions.InternalCall), DispId(197)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// This range covers only used cells and can start after A1, so its Row and Column are not
    /// always 1.
    /// </summary>
    [DispId(412)]
    Range UsedRange { [DispId(412), MethodImpl(MethodImplOptions.InternalCall), LCIDConversion(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
  }
}
