// Stand-in for the host application's API: the project object model that the add-in reads.
using System.Collections;
using System.Collections.Generic;

namespace ABB.Robotics.RobotStudio
{
    public class ProjectObject
    {
        public string Name { get; set; }

        internal ProjectObject Owner { get; set; }

        /// <summary>The Project reached through the owners; null once the object is removed.</summary>
        public Project ContainingProject
        {
            get { return Owner as Project ?? Owner?.ContainingProject; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Project : ProjectObject
    {
        public static Project ActiveProject { get; set; }
    }

    public enum BuiltinQuantity
    {
        Length,
        Time
    }

    /// <summary>Makes its items owned by its owner on Add and unowned on Remove.</summary>
    public class ProjectObjectCollection<T> : IEnumerable<T> where T : ProjectObject
    {
        private readonly List<T> m_items = new List<T>();
        private readonly ProjectObject m_owner;

        internal ProjectObjectCollection(ProjectObject owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public T this[int index]
        {
            get { return m_items[index]; }
        }

        public void Add(T item)
        {
            item.Owner = m_owner;
            m_items.Add(item);
        }

        public bool Remove(T item)
        {
            if (!m_items.Remove(item)) return false;
            item.Owner = null;
            return true;
        }

        public T[] ToArray()
        {
            return m_items.ToArray();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
