// Stand-in for the java.util classes of the Java runtime compiled for .NET that PDFBox hands out:
// only the members the PDF documents call, as thin wrappers over .NET collections and DateTime.
using System;
using System.Collections.Generic;

namespace java.util
{
    public interface Iterator
    {
        bool hasNext();
        object next();
    }

    public interface Collection
    {
        Iterator iterator();
        int size();
    }

    public interface Set : Collection
    {
    }

    public interface List : Collection
    {
        object get(int index);
    }

    public interface Map
    {
        Collection values();
    }

    /// <summary>Base of the collections below: a .NET list in insertion order.</summary>
    public abstract class AbstractCollection : Collection
    {
        protected readonly System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();

        public Iterator iterator()
        {
            return new ListIterator(items);
        }

        public int size()
        {
            return items.Count;
        }

        public virtual bool add(object o)
        {
            items.Add(o);
            return true;
        }

        private class ListIterator : Iterator
        {
            private readonly System.Collections.Generic.List<object> list;
            private int pos;

            public ListIterator(System.Collections.Generic.List<object> list)
            {
                this.list = list;
            }

            public bool hasNext()
            {
                return pos < list.Count;
            }

            public object next()
            {
                if (pos >= list.Count)
                {
                    // Java throws NoSuchElementException here; this stub throws
                    // InvalidOperationException with that name as its message.
                    throw new InvalidOperationException("NoSuchElementException");
                }
                return list[pos++];
            }
        }
    }

    public class ArrayList : AbstractCollection, List
    {
        public object get(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException here, where Java throws
            // IndexOutOfBoundsException.
            return items[index];
        }
    }

    public class LinkedHashSet : AbstractCollection, Set
    {
        public override bool add(object o)
        {
            return !items.Contains(o) && base.add(o);
        }
    }

    public class LinkedHashMap : Map
    {
        private readonly ArrayList keys = new ArrayList();
        private readonly ArrayList vals = new ArrayList();

        public void put(object key, object value)
        {
            // A key already present is added again with its new value, unlike Java, which replaces
            // the old value in place and returns it.
            keys.add(key);
            vals.add(value);
        }

        public Collection values()
        {
            return vals;
        }
    }

    /// <summary>An instant, held as milliseconds since 1970-01-01 UTC.</summary>
    public class Date
    {
        private readonly long millis;

        public Date(long millis)
        {
            this.millis = millis;
        }

        public long getTime()
        {
            return millis;
        }
    }

    /// <summary>A point in time in the local time zone (Java's default calendar).</summary>
    public class Calendar
    {
        public const int SECOND = 13;

        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private DateTime utc;

        protected Calendar()
        {
            utc = DateTime.UtcNow;
        }

        public static Calendar getInstance()
        {
            return new Calendar();
        }

        public void setTime(Date date)
        {
            utc = epoch.AddMilliseconds(date.getTime());
        }

        public Date getTime()
        {
            return new Date((long)(utc - epoch).TotalMilliseconds);
        }

        public void add(int field, int amount)
        {
            if (field != SECOND)
            {
                // Only SECOND is supported here; Java's Calendar also adds other fields such as
                // MINUTE.
                throw new NotSupportedException("Calendar field " + field);
            }
            utc = utc.AddSeconds(amount);
        }

        public int compareTo(Calendar other)
        {
            return getTime().getTime().CompareTo(other.getTime().getTime());
        }

        /// <summary>The time as a local .NET DateTime (used when it is written into a PDF).</summary>
        internal DateTime ToDateTime()
        {
            return utc.ToLocalTime();
        }
    }
}
