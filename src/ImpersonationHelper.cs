/*
 * Logs on a Windows account with LogonUser, duplicates the token at impersonation level and starts
 * impersonating it on the calling thread. The caller owns the returned WindowsImpersonationContext
 * and ends the impersonation by calling Undo or disposing it. A null result means logon or
 * duplication failed. The finally block closes both native handles in every path, including
 * success, because WindowsIdentity keeps its own duplicate of the token.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Runtime.InteropServices;

internal sealed class ImpersonationHelper
{
    [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
    public extern static bool CloseHandle(IntPtr handle);

    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    public extern static bool DuplicateToken(IntPtr ExistingTokenHandle,
        int SECURITY_IMPERSONATION_LEVEL, ref IntPtr DuplicateTokenHandle);

    [DllImport("advapi32.dll", SetLastError = true)]
    public static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

    /// <summary>
    /// Impersonate the specified user account.
    /// </summary>
    public static WindowsImpersonationContext ImpersonateUser(string userName, string domainName,
        string pwd)
    {
        IntPtr tokenHandle = new IntPtr(0);
        IntPtr dupeTokenHandle = new IntPtr(0);

        tokenHandle = IntPtr.Zero;
        dupeTokenHandle = IntPtr.Zero;

        // if domain name was blank, assume local machine	
        if (domainName == "")
        {
            domainName = System.Environment.MachineName;
        }

        try
        {
            string retVal = null;
            const int LOGON32_PROVIDER_DEFAULT = 0;
            const int LOGON32_LOGON_INTERACTIVE = 2;

            bool logonSuccessfull = LogonUser(userName, domainName, pwd, LOGON32_LOGON_INTERACTIVE,
                LOGON32_PROVIDER_DEFAULT, ref tokenHandle);

            // A failed logon does not return here; tokenHandle stays zero, so the DuplicateToken
            // call below fails and the method returns null.
            if (false == logonSuccessfull)
            {
                int error = Marshal.GetLastWin32Error();
                retVal = "LogonUser failed with error code : " + error + "\r\n";
            }

            retVal += "Before Impersonation: "
                + WindowsIdentity.GetCurrent().Name + "\r\n";

            // The level 2 value is SecurityImpersonation, the level a token needs to be used with
            // Impersonate.
            bool success = DuplicateToken(tokenHandle, 2, ref dupeTokenHandle);

            if (false == success)
            {
                int error = Marshal.GetLastWin32Error();
                CloseHandle(tokenHandle);
                tokenHandle = IntPtr.Zero;
                retVal = retVal + "DuplicateToken failed with error code : " + error + "\r\n";
                // The handle is zeroed so the finally block does not close it a second time.
                return null;
            }

            WindowsIdentity newId = new WindowsIdentity(dupeTokenHandle);
            WindowsImpersonationContext impersonatedUser = newId.Impersonate();

            retVal = retVal + "After Impersonation: "
                 + WindowsIdentity.GetCurrent().Name + "\r\n";

            return impersonatedUser;
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            // Runs on success as well; the impersonation context no longer depends on these
            // handles.
            if (IntPtr.Zero != tokenHandle)
                CloseHandle(tokenHandle);

            if (IntPtr.Zero != dupeTokenHandle)
                CloseHandle(dupeTokenHandle);
        }
    }  // ImpersonateUser
}
