/*
 * Converts every page of each PDF listed in PdfList.txt into a JPEG. It first deletes old JPEGs
 * from the PDFPIC folder, then renders each listed PDF page by page at 300 dpi. Each page is saved
 * at JPEG quality 100 next to its source file, and any error is printed before moving on.
 */
using PdfiumViewer;
using System;
using System.Linq;
using System.Text;
// Image Formatの参照
using System.Drawing;
// ImageCodecInfo、EncoderParameters、EncoderParameterの参照
using System.Drawing.Imaging;
using System.IO;

namespace PDF2Image4
{
    class Program
    {
        static void Main()
        {
            string data_path = Directory.GetParent(Directory.GetCurrentDirectory()).Parent.FullName;

            String dir = "PDFPIC";

            // Clears JPEGs from PDFPIC, relative to the working directory; a missing folder is
            // ignored so conversion still runs.
            try
            {
                string[] jpgs = Directory.GetFiles(dir, "*.jpg");
                string[] pdfs_t = Directory.GetFiles(dir, "*.pdf");
                // 複数枚の場所を指定して、削除
                foreach (string file in jpgs)
                {
                    File.Delete(file);
                }
            }
            catch(System.IO.DirectoryNotFoundException)
            {

            }


            foreach (string line in System.IO.File.ReadLines(@"PdfList.txt"))
            {
                Console.WriteLine(line);
                // A failure on one PDF prints its message and continues with the next listed path.
                try
                {
                    using (var document = PdfiumViewer.PdfDocument.Load(line))
                    {
                        var pageCount = document.PageCount;
                        for (int i = 0; i < pageCount; i++)
                        {
                            var resolution = 300;
                            // Renders page i at 300 dpi both horizontally and vertically.
                            using (System.Drawing.Image file = document.Render(i, resolution, resolution, PdfiumViewer.PdfRenderFlags.CorrectFromDpi))
                            {
                                //「ICodec形式の取得」
                                ImageCodecInfo jpegEncoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);

                                //パラメータオブジェクトの生成
                                using (EncoderParameters encoderParams = new EncoderParameters(1))
                                {

                                    //パラメータオブジェクトの生成
                                    //品質：100
                                    encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);

                                    // Appends the zero-based page index and .jpg to the full PDF
                                    // path, so docs\a.pdf with two pages yields docs\a.pdf0.jpg
                                    // and docs\a.pdf1.jpg.
                                    file.Save(line + i.ToString() + ".jpg", jpegEncoder, encoderParams );
                                }

                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            // Exits with code 0 even when some PDFs failed, since errors are only printed.
            System.Environment.Exit(0);
        }
    }
}
