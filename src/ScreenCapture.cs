/*
 * Captures the pixels of a window or of the desktop window into an Image through GDI calls and can
 * save them to a file. RegisterHotKey hooks a form so that Ctrl+Alt+S saves a PNG of that form
 * into a Screenshots folder under the user's roaming AppData. The capture copies the window's
 * device context into a compatible bitmap and converts that bitmap into a GDI+ image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    public class ScreenCapture
    {
        public static void RegisterHotKey(Form form)
        {
            // KeyPreview lets the form see the key before its focused control, so the hotkey works
            // wherever focus is.
            form.KeyPreview = true;

            form.KeyDown += new KeyEventHandler(Form_KeyDown);
        }

        private static void Form_KeyDown(object? sender, KeyEventArgs e)
        {
            if (e.Control && e.Alt && e.KeyCode == Keys.S)
            {
                try
                {
                    Form? frmSender = (Form?)sender;

                    // File names are the form's Name plus a timestamp to the second, so two
                    // captures of one form within the same second write to the same file.
                    string dumpFolder = System.Environment.ExpandEnvironmentVariables(@"%AppData%\Belveza\Screenshots");

                    if (!Directory.Exists(dumpFolder))
                    {
                        Directory.CreateDirectory(dumpFolder);
                    }

                    ScreenCapture sc = new ScreenCapture();

                    using (Image img = sc.CaptureWindow(frmSender.Handle))
                    {
                        string filename = frmSender.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";

                        filename = Path.Combine(dumpFolder, filename);

                        img.Save(filename, ImageFormat.Png);
                    }
                }
                catch (Exception) { }
            }
        }

        public Image CaptureScreen()
        {
            return CaptureWindow(User32.GetDesktopWindow());
        }

        public Image CaptureWindow(IntPtr handle)
        {
            // The window DC covers the whole window including title bar and borders, matching the
            // outer size that GetWindowRect reports.
            var hdcSrc = User32.GetWindowDC(handle);

            User32.RECT windowRect = new User32.RECT();
            User32.GetWindowRect(handle, ref windowRect);

            int width = windowRect.right - windowRect.left;
            int height = windowRect.bottom - windowRect.top;

            var hdcDest = GDI32.CreateCompatibleDC(hdcSrc);

            var hBitmap = GDI32.CreateCompatibleBitmap(hdcSrc, width, height);

            // The bitmap is selected into the memory DC so BitBlt writes into it, and SRCCOPY
            // copies source pixels unchanged; the previous object is selected back before the DC
            // is deleted.
            var hOld = GDI32.SelectObject(hdcDest, hBitmap);
            GDI32.BitBlt(hdcDest, 0, 0, width, height, hdcSrc, 0, 0, GDI32.SRCCOPY);
            GDI32.SelectObject(hdcDest, hOld);

            GDI32.DeleteDC(hdcDest);

            User32.ReleaseDC(handle, hdcSrc);

            // Image.FromHbitmap builds a separate GDI+ bitmap, so the GDI bitmap handle can be
            // deleted right after.
            Image img = Image.FromHbitmap(hBitmap);

            GDI32.DeleteObject(hBitmap);
            return img;
        }

        public void CaptureWindowToFile(IntPtr handle, string filename, ImageFormat format)
        {
            Image img = CaptureWindow(handle);

            img.Save(filename, format);
        }

        public void CaptureScreenToFile(string filename, ImageFormat format)
        {
            // CaptureScreen passes the desktop window handle, so this saves the desktop window
            // rather than a single application window.
            Image img = CaptureScreen();

            img.Save(filename, format);
        }

        private class GDI32
        {
            public const int SRCCOPY = 0x00CC0020;

            [DllImport("gdi32.dll")]
            public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest,
                int nWidth, int nHeight, IntPtr hObjectSource,
                int nXSrc, int nYSrc, int dwRop);

            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth,
                int nHeight);

            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

            [DllImport("gdi32.dll")]
            public static extern bool DeleteDC(IntPtr hDC);

            [DllImport("gdi32.dll")]
            public static extern bool DeleteObject(IntPtr hObject);

            [DllImport("gdi32.dll")]
            public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
        }

        private class User32
        {
            [DllImport("user32.dll")]
            public static extern IntPtr GetDesktopWindow();

            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowDC(IntPtr hWnd);

            [DllImport("user32.dll")]
            public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);

            /// <summary>
            /// Sequential layout lets the four ints map onto the native RECT in left, top, right,
            /// bottom order.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }

            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowRect(IntPtr hWnd, ref RECT rect);
        }
    }
}
