/*
 * Declares the fetch-complete handler signature, which receives an error object, the recordset and
 * a status the handler can overwrite.
 */
namespace ADODB
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void RecordsetEvents_FetchCompleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] ADODB.Error pError, [In, Out] ref EventStatusEnum adStatus, [In, MarshalAs(UnmanagedType.Interface)] Recordset pRecordset);
}
