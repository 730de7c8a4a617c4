// Stand-in for the PdfiumViewer library, which no registry serves: only the members that
// src/Program.cs calls. Pages are rendered by PDFium through the Docnet.Core package.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace PdfiumViewer
{
    public enum PdfRenderFlags
    {
        CorrectFromDpi
    }

    public class PdfDocument : IDisposable
    {
        private readonly string path;
        private double scale = 1.0;
        private IDocReader reader;

        private PdfDocument(string path)
        {
            this.path = path;
            reader = DocLib.Instance.GetDocReader(path, new PageDimensions(scale));
        }

        public int PageCount
        {
            get { return reader.GetPageCount(); }
        }

        public static PdfDocument Load(string path)
        {
            return new PdfDocument(path);
        }

        // PDF pages are measured in points, 72 to the inch, so a page renders at dpi / 72 times its size.
        public Image Render(int page, float dpiX, float dpiY, PdfRenderFlags flags)
        {
            // The reader is opened again only when the scale changes, not for every page.
            double wanted = (double)dpiX / 72;
            if (wanted != scale)
            {
                reader.Dispose();
                scale = wanted;
                reader = DocLib.Instance.GetDocReader(path, new PageDimensions(scale));
            }
            using (var pageReader = reader.GetPageReader(page))
            {
                int width = pageReader.GetPageWidth();
                int height = pageReader.GetPageHeight();
                byte[] bgra = pageReader.GetImage(new NaiveTransparencyRemover(255, 255, 255));
                var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(bgra, y * width * 4, data.Scan0 + y * data.Stride, width * 4);
                }
                bitmap.UnlockBits(data);
                return bitmap;
            }
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
