// Stand-in for the java.io streams of the Java runtime compiled for .NET that PDFBox hands out:
// only the members the PDF documents call, as thin wrappers over .NET memory streams.
using System.IO;

namespace java.io
{
    public abstract class InputStream
    {
        public abstract int available();
        public abstract int read(byte[] b);
        public virtual void close()
        {
        }
    }

    public abstract class OutputStream
    {
        public abstract void write(byte[] b);
        public virtual void close()
        {
        }
    }

    public class ByteArrayInputStream : InputStream
    {
        private readonly MemoryStream stream;

        public ByteArrayInputStream(byte[] buf)
        {
            stream = new MemoryStream(buf, false);
        }

        public override int available()
        {
            return (int)(stream.Length - stream.Position);
        }

        public override int read(byte[] b)
        {
            int n = stream.Read(b, 0, b.Length);
            return n == 0 && b.Length > 0 ? -1 : n;
        }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        private readonly MemoryStream stream = new MemoryStream();

        public override void write(byte[] b)
        {
            stream.Write(b, 0, b.Length);
        }

        public void write(byte[] b, int off, int len)
        {
            stream.Write(b, off, len);
        }

        public byte[] toByteArray()
        {
            return stream.ToArray();
        }
    }
}
