// Stand-in for org.apache.pdfbox.pdmodel.common of Apache PDFBox 1.x compiled for .NET: only the
// members the PDF documents call, as views on PDFsharp objects.
using org.apache.pdfbox.cos;
using PdfSharp.Pdf;

namespace org.apache.pdfbox.pdmodel.common
{
    public class PDRectangle
    {
        private readonly float width;
        private readonly float height;

        internal PDRectangle(float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public float getWidth()
        {
            return width;
        }

        public float getHeight()
        {
            return height;
        }
    }

    public class PDStream
    {
        private readonly COSStream stream;

        internal PDStream(PdfDictionary dictionary)
        {
            stream = (COSStream)COSBase.From(dictionary);
        }

        public COSStream getStream()
        {
            return stream;
        }

        /// <summary>New data for the stream, stored without filters when the output stream is closed.</summary>
        public java.io.OutputStream createOutputStream()
        {
            return new StreamWriter(stream);
        }

        private class StreamWriter : java.io.ByteArrayOutputStream
        {
            private readonly COSStream target;

            public StreamWriter(COSStream target)
            {
                this.target = target;
            }

            public override void close()
            {
                target.setUnfilteredData(toByteArray());
            }
        }
    }

    /// <summary>The XML metadata stream of the document catalog.</summary>
    public class PDMetadata : PDStream
    {
        internal PDMetadata(PdfDictionary dictionary) : base(dictionary)
        {
        }
    }
}
