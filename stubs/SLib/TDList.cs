// Stand-in for the maker's SLib library (not to be had): a list of entities with an Id.
using System.Collections.Generic;
using System.Linq;

namespace SLib
{
    public class TDList<T> : List<T>
    {
        public T Last => this.LastOrDefault();

        /// <summary>
        /// The first item whose Id property equals the id, or the default when there is none.
        /// </summary>
        public T GetById(long? id)
        {
            var property = typeof(T).GetProperty("Id");
            return this.FirstOrDefault(x => Equals(property.GetValue(x), id));
        }
    }
}
