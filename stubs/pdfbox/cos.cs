// Stand-in for org.apache.pdfbox.cos of Apache PDFBox 1.x compiled for .NET: only the members the PDF
// documents call. The objects are views on the objects of a PDFsharp document.
using System.Text;
using java.util;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace org.apache.pdfbox.cos
{
    /// <summary>
    /// Lets code written against PDFBox's COS objects read a PDFsharp document, wrapping each
    /// PDFsharp item in a COS view when it is asked for.
    /// </summary>
    public abstract class COSBase
    {
        public abstract string toString();

        public override string ToString()
        {
            return toString();
        }

        /// <summary>Wraps a PDFsharp item (following an indirect reference) in its COS view.</summary>
        internal static COSBase From(PdfItem item)
        {
            PdfReference reference = item as PdfReference;
            if (reference != null)
            {
                item = reference.Value;
            }
            if (item == null)
            {
                return null;
            }
            if (item is PdfString)
            {
                return new COSString(Latin1.GetBytes(((PdfString)item).Value));
            }
            PdfDictionary dictionary = item as PdfDictionary;
            if (dictionary != null)
            {
                return dictionary.Stream != null ? new COSStream(dictionary) : new COSDictionary(dictionary);
            }
            return new COSItem(item);
        }

        internal static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
    }

    /// <summary>Any other PDF object (number, name, date, array), shown by its PDF text.</summary>
    internal class COSItem : COSBase
    {
        private readonly PdfItem item;

        public COSItem(PdfItem item)
        {
            this.item = item;
        }

        public override string toString()
        {
            return item.ToString();
        }
    }

    public sealed class COSName : COSBase
    {
        public static readonly COSName ID = new COSName("ID");
        public static readonly COSName INFO = new COSName("Info");

        private readonly string name;

        /// <summary>
        /// Only the ID and Info names exist in this stub, whereas PDFBox can create any name
        /// through COSName.getPDFName.
        /// </summary>
        private COSName(string name)
        {
            this.name = name;
        }

        public string getName()
        {
            return name;
        }

        public override string toString()
        {
            return "COSName{" + name + "}";
        }
    }

    /// <summary>A PDF string held as its bytes (one char per byte as a PDFsharp string).</summary>
    public class COSString : COSBase
    {
        private readonly byte[] bytes;

        public COSString(byte[] value)
        {
            bytes = (byte[])value.Clone();
        }

        public byte[] getBytes()
        {
            return (byte[])bytes.Clone();
        }

        public override string toString()
        {
            return "COSString{" + Latin1.GetString(bytes) + "}";
        }
    }

    public class COSArray : COSBase
    {
        private readonly ArrayList items = new ArrayList();

        public void add(COSBase item)
        {
            items.add(item);
        }

        public COSBase get(int index)
        {
            return (COSBase)items.get(index);
        }

        public int size()
        {
            return items.size();
        }

        public override string toString()
        {
            return "COSArray{" + items.size() + "}";
        }
    }

    public class COSDictionary : COSBase
    {
        internal readonly PdfDictionary dictionary;

        internal COSDictionary(PdfDictionary dictionary)
        {
            this.dictionary = dictionary;
        }

        public virtual COSBase getDictionaryObject(COSName key)
        {
            return From(dictionary.Elements["/" + key.getName()]);
        }

        public virtual void setItem(COSName key, COSBase value)
        {
            // Every dictionary here rejects setItem with NotSupportedException, whereas PDFBox
            // stores the value under the key; only the trailer's ID entry can be set.
            throw new System.NotSupportedException("setItem " + key.getName());
        }

        public virtual Collection getValues()
        {
            ArrayList values = new ArrayList();
            foreach (string key in dictionary.Elements.Keys)
            {
                values.add(From(dictionary.Elements[key]));
            }
            return values;
        }

        public override string toString()
        {
            return "COSDictionary{" + dictionary + "}";
        }
    }

    public class COSStream : COSDictionary
    {
        internal COSStream(PdfDictionary dictionary) : base(dictionary)
        {
        }

        /// <summary>The stream data with its filters undone.</summary>
        public java.io.InputStream getUnfilteredStream()
        {
            return new java.io.ByteArrayInputStream(dictionary.Stream.UnfilteredValue);
        }

        /// <summary>Replaces the stream data, stored without filters.</summary>
        internal void setUnfilteredData(byte[] data)
        {
            dictionary.Elements.Remove(PdfDictionary.PdfStream.Keys.Filter);
            dictionary.Elements.Remove(PdfDictionary.PdfStream.Keys.DecodeParms);
            dictionary.Stream.Value = data;
        }
    }

    /// <summary>The low-level document: its trailer and file identifier.</summary>
    public class COSDocument : COSBase
    {
        private readonly PdfDocument document;

        internal COSDocument(PdfDocument document)
        {
            this.document = document;
        }

        /// <summary>The trailer ID array. PDFsharp gives every document one, so this is never null.</summary>
        public COSArray getDocumentID()
        {
            COSArray id = new COSArray();
            id.add(new COSString(Latin1.GetBytes(document.Internals.FirstDocumentID)));
            id.add(new COSString(Latin1.GetBytes(document.Internals.SecondDocumentID)));
            return id;
        }

        public COSDictionary getTrailer()
        {
            return new Trailer(this);
        }

        public override string toString()
        {
            return "COSDocument{}";
        }

        /// <summary>The trailer entries PDFsharp lets be read and set: Info and ID.</summary>
        private class Trailer : COSDictionary
        {
            private readonly COSDocument owner;

            public Trailer(COSDocument owner) : base(null)
            {
                this.owner = owner;
            }

            public override COSBase getDictionaryObject(COSName key)
            {
                if (key == COSName.INFO)
                {
                    return new COSDictionary(owner.document.Info);
                }
                // Any trailer key other than Info and ID gives null here, whereas a PDFBox trailer
                // also returns entries such as Root and Size.
                return key == COSName.ID ? owner.getDocumentID() : null;
            }

            public override void setItem(COSName key, COSBase value)
            {
                if (key != COSName.ID)
                {
                    base.setItem(key, value);
                }
                COSArray id = (COSArray)value;
                owner.document.Internals.FirstDocumentID = Latin1.GetString(((COSString)id.get(0)).getBytes());
                owner.document.Internals.SecondDocumentID = Latin1.GetString(((COSString)id.get(1)).getBytes());
            }
        }
    }
}
