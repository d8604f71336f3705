/*
 * Declares the fetch-progress handler signature, passing current and maximum progress counts plus
 * a status the handler may change.
 */
namespace ADODB
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void RecordsetEvents_FetchProgressEventHandler([In] int Progress, [In] int MaxProgress, [In, Out] ref EventStatusEnum adStatus, [In, MarshalAs(UnmanagedType.Interface)] Recordset pRecordset);
}
