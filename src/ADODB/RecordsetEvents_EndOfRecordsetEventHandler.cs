/*
 * Declares the handler signature for end-of-recordset notifications; both ref parameters let the
 * handler pass values back to the caller.
 */
namespace ADODB
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void RecordsetEvents_EndOfRecordsetEventHandler([In, Out] ref bool fMoreData, [In, Out] ref EventStatusEnum adStatus, [In, MarshalAs(UnmanagedType.Interface)] Recordset pRecordset);
}
