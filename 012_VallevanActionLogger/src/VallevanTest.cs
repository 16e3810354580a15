using System;
using System.Collections;
using Vallevan.Metadata;
using Jalnora.TemplateEngine;

namespace Vallevan.ActionLogger
{
    [Serializable()]
    public class TestDefinition
    {
        private TestType m_Type = TestType.Default;
        private string m_Name = "";
        private string m_Description = "";
        private ActionArray m_Data = new ActionArray();
        public TestDefinition() { }
        /// <summary>
        /// Name of the test.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// Description of the test.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        /// <summary>
        /// Test type ( does it expect an exception, or no exception? )
        /// </summary>
        public TestType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        /// <summary>
        /// List of actions
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ActionArray Actions
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
        /// <summary>
        /// ActionInformation type ArrayList, primarily for XML templates
        /// </summary>
        public System.Collections.ArrayList ActionsArrayList
        {
            get
            {
                // Builds a new list on every get, so changes to the returned list never reach
                // Actions.
                System.Collections.ArrayList s = new System.Collections.ArrayList(m_Data.Count);
                foreach (Action action in m_Data)
                    s.Add(action.ActionInformation);
                return s;
            }
        }
        /// <summary>
        /// Add the action information.
        /// </summary>
        /// <param name="logInformation">Log Information to add.</param>
        public void Log(ActionInformation logInformation)
        {
            this.Actions.Add(new Action(logInformation));
        }
        /// <summary>
        /// By taking into account the most significant action; try to produce a suggestion for the test name.
        /// </summary>
        /// <returns>A suggestion on the test name.</returns>
        public string GetTestNameSuggestion()
        {
            foreach (Action action in this.Actions)
            {
                // The first action with a non-empty data table name wins, giving for example
                // "CustomerTest" for table "Customer".
                if (action.ActionInformation.GetActionDataTable().Length > 0)
                    return action.ActionInformation.GetActionDataTable() + "Test";
            }
            if (this.Actions.Count > 0)
            {
                ActionInformation ai = this.Actions[0].ActionInformation;
                // Assumes the class name ends in "DataAdapter"; a shorter name makes Substring
                // throw, and a longer one without that suffix just loses its last eleven
                // characters.
                return ai.ClassName.Substring(0, ai.ClassName.Length - "DataAdapter".Length);
            }
            // Returned only when the test has no actions at all.
            return "TestName";
        }
    }
    [Serializable()]
    public class TestDefinitionArray : IList, ICloneable
    {
        /// <summary>
        /// Get the Synchronized instance of the TestDefinitionArray.
        /// </summary>
        /// <param name="list">A TestDefinitionArray.</param>
        /// <returns>A Synchronized instance fo the Collection</returns>
        public static TestDefinitionArray Synchronized(TestDefinitionArray list)
        {
            if (list == null)
                throw new ArgumentNullException("list");
            return new SyncTestDefinitionArray(list);
        }
        /// <summary>
        /// Get the Read Only instance of the TestDefinitionArray.
        /// </summary>
        /// <param name="list">TestDefinitionArray.</param>
        /// <returns>A Read only instance of the Collection.</returns>
        public static TestDefinitionArray ReadOnly(TestDefinitionArray list)
        {
            if (list == null)
                throw new ArgumentNullException("list");
            return new ReadOnlyTestDefinitionArray(list);
        }
        /// <summary>
        /// Slots from Count up to the array length are spare capacity; only the first Count entries
        /// are live.
        /// </summary>
        public TestDefinition[] m_array;	// list
        private int m_count;		// count
        /// <summary>
        /// The version only guards live enumerators, so it is not kept across serialization.
        /// </summary>
        [NonSerialized]
        private int m_version;
        private const int DEFAULT_CAPACITY = 16;

        // constructors
        public TestDefinitionArray()
        {
            m_array = new TestDefinition[DEFAULT_CAPACITY];
        }
        public TestDefinitionArray(int capacity)
        {
            m_array = new TestDefinition[capacity];
        }
        public TestDefinitionArray(TestDefinitionArray c)
        {
            m_array = new TestDefinition[c.Count];
            AddRange(c);
        }
        public TestDefinitionArray(TestDefinition[] a)
        {
            m_array = new TestDefinition[a.Length];
            AddRange(a);
        }
        // support for the Synchronized and ReadOnly method
        protected enum Tag { Default }
        /// <summary>
        /// Wrapper subclasses hold no array of their own and forward every member, so any base
        /// member they do not override would fail on the null array.
        /// </summary>
        protected TestDefinitionArray(Tag t)
        {
            m_array = null;
        }

        // --- ICollection implementation
        public virtual int Count
        {
            get { return m_count; }
        }
        public virtual void CopyTo(TestDefinition[] array)
        {
            this.CopyTo(array, 0);
        }
        public virtual void CopyTo(TestDefinition[] array, int start)
        {
            // The destination must have room from start onward for Count items, for example Count
            // 5 into a length-6 array needs start at most 1.
            if (m_count > array.GetUpperBound(0) + 1 - start)
                throw new System.ArgumentException("Destination array was not long enough.");
            Array.Copy(m_array, 0, array, start, m_count);
        }

        public virtual bool IsSynchronized
        {
            get { return m_array.IsSynchronized; }
        }

        public virtual object SyncRoot
        {
            get { return this; }
        }

        // --- IList implementation
        public virtual TestDefinition this[int index]
        {
            get
            {
                ValidateIndex(index); // throws
                return m_array[index];
            }
            set
            {
                ValidateIndex(index); // throws
                // Bumping the version makes any open enumerator throw on its next MoveNext.
                ++m_version;
                m_array[index] = value;
            }
        }
        /// <summary>
        /// Adds an item to the <see cref="IList"/>.
        /// </summary>
        /// <param name="item">
        /// The object to add to the <see cref="TestDefinitionArray"/>. 
        /// </param>
        /// <returns>
        /// The position into which the new element was inserted.
        /// </returns>
        public virtual int Add(TestDefinition item)
        {
            // Growth happens only when the array is full, doubling it, so 16 becomes 32 on the
            // seventeenth Add.
            if (m_count == m_array.Length)
                EnsureCapacity(m_count + 1);
            m_array[m_count] = item;
            m_version++;
            // Returns the index the item took, then advances the count.
            return m_count++;
        }
        /// <summary>
        /// Removes all elements from the <see cref="TestDefinitionArray"/>.
        /// </summary>
        public virtual void Clear()
        {
            ++m_version;
            // Clear drops the old array instead of zeroing it, so capacity falls back to 16.
            m_array = new TestDefinition[DEFAULT_CAPACITY];
            m_count = 0;
        }
        /// <summary>
        /// Creates a shallow copy of the <see cref="TestDefinitionArray"/>.
        /// </summary>
        /// <returns>
        /// A new <see cref="TestDefinitionArray"/> with a shallow copy of the collection data.
        /// </returns>
        public virtual object Clone()
        {
            // The copy has capacity equal to Count exactly, so its first Add doubles it; items are
            // shared, not cloned.
            int count = this.Count;
            TestDefinitionArray newArray = new TestDefinitionArray(count);
            this.CopyTo(newArray.m_array, 0);
            newArray.m_count = count;
            newArray.m_version = m_version;
            return newArray;
        }
        /// <summary>
        /// Determines whether an element is in the <see cref="TestDefinitionArray"/>.
        /// </summary>
        /// <param name="item">
        /// The <see cref="TestDefinition"/> to locate in the <see cref="TestDefinitionArray"/>. 
        /// </param>
        /// <returns>
        /// <c>true</c> if item is found in the <see cref="TestDefinitionArray"/>; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool Contains(TestDefinition item)
        {
            // Calls Equals on each stored item, so a null element in the list throws; comparison
            // is by reference unless TestDefinition overrides Equals.
            for (int i = 0; i != m_count; ++i)
                if (m_array[i].Equals(item))
                    return true;
            return false;
        }
        /// <summary>
        /// Searches for the specified <see cref="TestDefinition"/> and returns the zero-based index of the first occurrence within the entire <see cref="TestDefinitionArray"/>.
        /// </summary>
        /// <param name="item">
        /// <see cref="TestDefinition"/> to locate in the <see cref="TestDefinitionArray"/>. 
        /// </param>
        /// <returns>
        /// The zero-based index of the first occurrence match within the entire <see cref="TestDefinitionArray"/>, if found; otherwise, -1.
        /// </returns>
        public virtual int IndexOf(TestDefinition item)
        {
            for (int i = 0; i != m_count; ++i)
                if (m_array[i].Equals(item))
                    return i;
            return -1;
        }
        /// <summary>
        /// Inserts an element into the <see cref="TestDefinitionArray"/> at the specified index.
        /// </summary>
        /// <param name="index">
        /// The zero-based index at which item should be inserted. 
        /// </param>
        /// <param name="item">
        /// The <see cref="TestDefinition"/> to insert. 
        /// </param>
        public virtual void Insert(int index, TestDefinition item)
        {
            // Index may equal Count here, which appends at the end.
            ValidateIndex(index, true); // throws
            if (m_count == m_array.Length)
                EnsureCapacity(m_count + 1);
            if (index < m_count)
                Array.Copy(m_array, index, m_array, index + 1, m_count - index);
            m_array[index] = item;
            m_count++;
            m_version++;
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="TestDefinitionArray"/>.
        /// </summary>
        /// <param name="item">
        /// The <see cref="TestDefinition"/> to remove from the <see cref="TestDefinitionArray"/>. 
        /// </param>
        /// <exception cref="ArgumentException">
        /// <paramref name="item"/> is not found in the <see cref="TestDefinitionArray"/>.
        /// </exception>
        public virtual void Remove(TestDefinition item)
        {
            int i = IndexOf(item);
            if (i < 0)
                throw new System.ArgumentException("Cannot remove the specified item because it was not found in the specified Collection.");
            // The version is bumped here and again inside RemoveAt; either alone would invalidate
            // enumerators.
            ++m_version;
            this.RemoveAt(i);
        }
        /// <summary>
        /// Removes the element at the specified index of the <see cref="TestDefinitionArray"/>.
        /// </summary>
        /// <param name="index">
        /// The zero-based index of the element to remove. 
        /// </param>
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            --m_count;
            if (index < m_count)
                Array.Copy(m_array, index + 1, m_array, index, m_count - index);
            // Clears the slot vacated at the old end so the array does not keep a reference to the
            // moved-out item.
            TestDefinition[] temp = new TestDefinition[1];
            Array.Copy(temp, 0, m_array, m_count, 1);
            ++m_version;
        }

        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the enumerator on TestDefinition ( traditional enumerator )
        /// </summary>
        /// <returns></returns>
        public virtual ITestDefinitionArrayEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }
        // --- TestDefinitionArray specific methods
        public virtual int Capacity
        {
            get { return m_array.Length; }
            set
            {
                // Capacity is never set below Count, so live items are never cut off.
                if (value < m_count)
                    value = m_count;
                if (value != m_array.Length)
                {
                    // A requested capacity of zero with an empty list resets to the default of 16
                    // rather than an empty array.
                    if (value > 0)
                    {
                        TestDefinition[] temp = new TestDefinition[value];
                        Array.Copy(m_array, temp, m_count);
                        m_array = temp;
                    }
                    else
                    {
                        m_array = new TestDefinition[DEFAULT_CAPACITY];
                    }
                }
            }
        }
        /// <summary>
        /// Adds the elements of another collection to the end of the <see cref="TestDefinitionArray"/>.
        /// </summary>
        /// <param name="x">
        /// The collection whose elements should be added to the end of the <see cref="TestDefinitionArray"/>.
        /// The collection itself cannot be null, but it can contain elements that are null.
        /// </param>
        /// <returns>
        /// <see cref="TestDefinitionArray.Count"/>
        /// </returns>
        public virtual int AddRange(TestDefinitionArray x)
        {
            // Grows even when the items would exactly fill the array, which is harmless but uses
            // >= rather than >.
            if (m_count + x.Count >= m_array.Length)
                EnsureCapacity(m_count + x.Count);
            // Copies through the other list's CopyTo, so a wrapper from Synchronized or ReadOnly
            // passed as x forwards to its wrapped list.
            x.CopyTo(m_array, m_count);
            m_count += x.Count;
            m_version++;
            return m_count;
        }
        /// <summary>
        /// Copies the elements of an array to the end of the <see cref="TestDefinitionArray"/>.
        /// </summary>
        /// <param name="x">
        /// The array whose elements should be added to the end of the <see cref="TestDefinitionArray"/>.
        /// The array itself cannot be null, but it can contain elements that are null.
        /// </param>
        /// <returns>
        /// <see cref="TestDefinitionArray.Count"/>
        /// </returns>
        public virtual int AddRange(TestDefinition[] x)
        {
            if (m_count + x.Length >= m_array.Length)
                EnsureCapacity(m_count + x.Length);
            Array.Copy(x, 0, m_array, m_count, x.Length);
            m_count += x.Length;
            m_version++;
            return m_count;
        }
        /// <summary>
        /// Sets the capacity to the actual number of elements in the <see cref="TestDefinitionArray"/>.
        /// </summary>
        public virtual void TrimToSize()
        {
            // Trimming an empty list gives capacity 16, not zero, because of the zero case in the
            // Capacity setter.
            this.Capacity = m_count;
        }
        // local methods
        private void ValidateIndex(int i)
        {
            ValidateIndex(i, false);
        }
        private void ValidateIndex(int i, bool allowEqualEnd)
        {
            // Normal access allows 0 to Count-1; insertion also allows Count itself.
            int max = (allowEqualEnd) ? (m_count) : (m_count - 1);
            if (i < 0 || i > max)
            {
                throw new ArgumentOutOfRangeException("Index was out of range.  Must be non-negative and less than the size of the collection.", i, "Specified argument was out of the range of valid values.");
            }
        }
        private void EnsureCapacity(int min)
        {
            // An empty array grows to 16; otherwise capacity doubles, or jumps straight to min if
            // doubling is not enough.
            int newCapacity = ((m_array.Length == 0) ? DEFAULT_CAPACITY : m_array.Length * 2);
            if (newCapacity < min)
                newCapacity = min;
            this.Capacity = newCapacity;
        }

        #region IList implementation

        void ICollection.CopyTo(Array array, int start)
        {
            // Throws InvalidCastException if the array is not a TestDefinition array.
            this.CopyTo((TestDefinition[])array, start);
        }

        object IList.this[int i]
        {
            get { return this[i]; }
            set { this[i] = (TestDefinition)value; }
        }
        int IList.Add(object x)
        {
            return this.Add((TestDefinition)x);
        }
        bool IList.Contains(object x)
        {
            return Contains((TestDefinition)x);
        }
        int IList.IndexOf(object x)
        {
            return IndexOf((TestDefinition)x);
        }
        void IList.Insert(int pos, object x)
        {
            this.Insert(pos, (TestDefinition)x);
        }
        void IList.Remove(object x)
        {
            Remove((TestDefinition)x);
        }
        void IList.RemoveAt(int pos)
        {
            this.RemoveAt(pos);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)this.GetEnumerator();
        }

        #endregion

        // --- ITestDefinitionArrayEnumerator interface
        /// <summary>
        /// Supports simple iteration over an <see cref="TestDefinitionArray"/>.
        /// </summary>
        public interface ITestDefinitionArrayEnumerator
        {
            /// <summary>
            /// Gets the current element in the collection.
            /// </summary>
            TestDefinition Current { get; }
            /// <summary>
            /// Advances the enumerator to the next element in the collection.
            /// </summary>
            /// <returns>
            /// <c>true</c> if the enumerator was successfully advanced to the next element;
            /// <c>false</c> if the enumerator has passed the end of the collection.
            /// </returns>
            /// <exception cref="InvalidOperationException">
            /// The collection was modified after the enumerator was created.
            /// </exception>
            bool MoveNext();
            /// <summary>
            /// Sets the enumerator to its initial position, which is before the first element in the collection.
            /// </summary>
            void Reset();
        }
        private class Enumerator : IEnumerator, ITestDefinitionArrayEnumerator
        {
            private TestDefinitionArray m_collection;
            private int m_index;
            private int m_version;

            internal Enumerator(TestDefinitionArray tc)
            {
                m_collection = tc;
                m_index = -1;
                // The enumerator captures the version now and fails if the list changes before its
                // next MoveNext.
                m_version = tc.m_version;
            }

            public TestDefinition Current
            {
                // Reading Current before the first MoveNext or after the end throws from index
                // validation.
                get { return m_collection[m_index]; }
            }

            public bool MoveNext()
            {
                if (m_version != m_collection.m_version)
                    throw new InvalidOperationException("Collection was modified; enumeration operation may not execute.");
                ++m_index;
                return (m_index < m_collection.Count) ? true : false;
            }

            object IEnumerator.Current { get { return this.Current; } }

            /// <summary>
            /// Reset does not refresh the captured version, so a modified list still makes MoveNext
            /// throw.
            /// </summary>
            public void Reset()
            {
                m_index = -1;
            }
        }
        // --- Synchronized version of the list
        [Serializable]
        private class SyncTestDefinitionArray : TestDefinitionArray, System.Runtime.Serialization.IDeserializationCallback
        {
            private TestDefinitionArray collection;
            [NonSerialized]
            private System.Threading.ReaderWriterLock rwLock;
            /// <summary>
            /// An infinite timeout means a lock that is held elsewhere is waited for until it is
            /// released.
            /// </summary>
            private const int timeout = System.Threading.Timeout.Infinite;

            internal SyncTestDefinitionArray(TestDefinitionArray list)
                : base(TestDefinitionArray.Tag.Default)
            {
                rwLock = new System.Threading.ReaderWriterLock();
                collection = list;
            }
            #region IDeserializationCallback Members

            void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
            {
                // The lock is not serialized, so it is recreated after deserialization or every
                // call would fail on null.
                rwLock = new System.Threading.ReaderWriterLock();
            }

            #endregion
            #region TestDefinitionArray implementation
            // CopyTo
            public override void CopyTo(TestDefinition[] array)
            {
                rwLock.AcquireReaderLock(timeout);
                try
                {
                    collection.CopyTo(array);
                }
                finally
                {
                    rwLock.ReleaseReaderLock();
                }
            }
            public override void CopyTo(TestDefinition[] array, int start)
            {
                rwLock.AcquireReaderLock(timeout);
                try
                {
                    collection.CopyTo(array, start);
                }
                finally
                {
                    rwLock.ReleaseReaderLock();
                }
            }
            // Count
            public override int Count
            {
                get
                {
                    int len = 0;
                    rwLock.AcquireReaderLock(timeout);
                    try
                    {
                        len = collection.Count;
                    }
                    finally
                    {
                        rwLock.ReleaseReaderLock();
                    }
                    return len;
                }
            }

            public override bool IsSynchronized
            {
                get { return true; }
            }

            public override Object SyncRoot
            {
                // Reports the wrapped list's root so callers locking on it share one lock object
                // with the inner list.
                get { return collection.SyncRoot; }
            }

            public override TestDefinition this[int i]
            {
                get
                {
                    TestDefinition local;
                    rwLock.AcquireReaderLock(timeout);
                    try
                    {
                        local = collection[i];
                    }
                    finally
                    {
                        rwLock.ReleaseReaderLock();
                    }
                    return local;
                }
                set
                {
                    rwLock.AcquireWriterLock(timeout);
                    try
                    {
                        collection[i] = value;
                    }
                    finally
                    {
                        rwLock.ReleaseWriterLock();
                    }
                }
            }
            public override int Add(TestDefinition x)
            {
                int local;
                rwLock.AcquireWriterLock(timeout);
                try
                {
                    local = collection.Add(x);
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }
                return local;
            }
            public override void Clear()
            {
                rwLock.AcquireWriterLock(timeout);
                try
                {
                    collection.Clear();
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }
            }
            public override bool Contains(TestDefinition x)
            {
                bool local;
                rwLock.AcquireReaderLock(timeout);
                try
                {
                    local = collection.Contains(x);
                }
                finally
                {
                    rwLock.ReleaseReaderLock();
                }
                return local;
            }
            public override int IndexOf(TestDefinition x)
            {
                int local;
                rwLock.AcquireReaderLock(timeout);
                try
                {
                    local = collection.IndexOf(x);
                }
                finally
                {
                    rwLock.ReleaseReaderLock();
                }
                return local;
            }
            public override void Insert(int pos, TestDefinition x)
            {
                rwLock.AcquireWriterLock(timeout);
                try
                {
                    collection.Insert(pos, x);
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }
            }
            public override void Remove(TestDefinition x)
            {
                rwLock.AcquireWriterLock(timeout);
                try
                {
                    collection.Remove(x);
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }
            }
            public override void RemoveAt(int pos)
            {
                rwLock.AcquireWriterLock(timeout);
                try
                {
                    collection.RemoveAt(pos);
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }
            }
            // IsFixedSize, IsReadOnly
            public override bool IsFixedSize
            {
                get { return collection.IsFixedSize; }
            }
            public override bool IsReadOnly
            {
                get { return collection.IsReadOnly; }
            }
            // Get Enumerator
            public override ITestDefinitionArrayEnumerator GetEnumerator()
            {
                ITestDefinitionArrayEnumerator local = null;
                rwLock.AcquireReaderLock(timeout);
                try
                {
                    // The lock covers only creating the enumerator; iterating afterwards is
                    // unlocked and relies on the version check.
                    local = collection.GetEnumerator();
                }
                finally
                {
                    rwLock.ReleaseReaderLock();
                }
                return local;
            }
            // Ensure Capacity
            public override int Capacity
            {
                get
                {
                    int local;
                    rwLock.AcquireReaderLock(timeout);
                    try
                    {
                        local = collection.Capacity;
                    }
                    finally
                    {
                        rwLock.ReleaseReaderLock();
                    }
                    return local;
                }
                set
                {
                    rwLock.AcquireWriterLock(timeout);
                    try
                    {
                        collection.Capacity = value;
                    }
                    finally
                    {
                        rwLock.ReleaseWriterLock();
                    }
                }
            }
            // AddRange
            public override int AddRange(TestDefinitionArray x)
            {
                int local;
                rwLock.AcquireWriterLock(timeout);
                try
                {
                    local = collection.AddRange(x);
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }
                return local;
            }
            public override int AddRange(TestDefinition[] x)
            {
                int local;
                rwLock.AcquireWriterLock(timeout);
                try
                {
                    local = collection.AddRange(x);
                }
                finally
                {
                    rwLock.ReleaseWriterLock();
                }
                return local;
            }
            #endregion
        }
        /// <summary>
        /// Implementation of a Read-Only List class.  It just wraps an instance of a list.
        /// </summary>
        private class ReadOnlyTestDefinitionArray : TestDefinitionArray
        {
            private TestDefinitionArray m_collection;
            internal ReadOnlyTestDefinitionArray(TestDefinitionArray list)
                : base(TestDefinitionArray.Tag.Default)
            {
                m_collection = list;
            }

            // CopyTo and Clone usually do not need to be overridden
            // because they are read-only in nature. We just need
            // to redirect to the underlying method
            // CopyTo
            public override void CopyTo(TestDefinition[] array)
            {
                m_collection.CopyTo(array);
            }
            public override void CopyTo(TestDefinition[] array, int start)
            {
                m_collection.CopyTo(array, start);
            }
            // Count
            public override int Count
            {
                get { return m_collection.Count; }
            }
            // IsSynchronized, SyncRoot
            public override bool IsSynchronized
            {
                get { return m_collection.IsSynchronized; }
            }
            public override object SyncRoot
            {
                get { return m_collection.SyncRoot; }
            }

            // --- IList ---
            // Indexer
            public override TestDefinition this[int i]
            {
                get { return m_collection[i]; }
                // Every mutating member throws NotSupportedException, while reads go straight to
                // the wrapped list and see its later changes.
                set { throw new NotSupportedException("This is a Read Only Collection and can not be modified"); }
            }

            // Add
            public override int Add(TestDefinition x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified");
            }
            // Clear
            public override void Clear()
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified");
            }
            // Contains
            public override bool Contains(TestDefinition x)
            {
                return m_collection.Contains(x);
            }
            // IndexOf
            public override int IndexOf(TestDefinition x)
            {
                return m_collection.IndexOf(x);
            }
            // Insert
            public override void Insert(int pos, TestDefinition x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified");
            }
            // Remove
            public override void Remove(TestDefinition x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified");
            }
            // RemoveAt
            public override void RemoveAt(int pos)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified");
            }
            // IsFixedSize, IsReadOnly
            public override bool IsFixedSize
            {
                // Reports fixed size and read-only regardless of the wrapped list.
                get { return true; }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            // Get Enumerator
            public override ITestDefinitionArrayEnumerator GetEnumerator()
            {
                return m_collection.GetEnumerator();
            }
            // Ensure Capacity
            public override int Capacity
            {
                get { return m_collection.Capacity; }
                set { throw new NotSupportedException("This is a Read Only Collection and can not be modified"); }
            }
            // AddRange
            public override int AddRange(TestDefinitionArray x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified");
            }
            // Once again, TrimToSize and Clone need not be overridden
            public override int AddRange(TestDefinition[] x)
            {
                throw new NotSupportedException("This is a Read Only Collection and can not be modified");
            }
        }
        // end of ReadOnlyList implementation
    }
}
