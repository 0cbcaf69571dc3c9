/*
 * Declares Win32 DestroyIcon via P/Invoke to free native icon handles.
 */
using System.Runtime.InteropServices;

namespace ValleTro
{
    public class User32
    {
        [DllImport("User32.dll")]
        public static extern int DestroyIcon(global::System.IntPtr hIcon);
    }
}
