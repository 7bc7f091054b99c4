/*
 * A string list that can be cloned and converted to and from arrays. Clone and ToArray both drop
 * null and empty strings; ToArray does so by removing them from the list itself.
 */
using System;
using System.Collections.Generic;

namespace ixvoTra.Common {
    /// <summary>
    /// Defines a list that allows clone.
    /// </summary>
    public class ClonableStringList : List<String>, ICloneable {
        public ClonableStringList() {
        }

        /// <summary>
        /// The clone holds only the non-empty entries, so it can be shorter than the source.
        /// </summary>
        public Object Clone() {
            ClonableStringList newClonable = new ClonableStringList();

            foreach (string s in this) {
                if (!String.IsNullOrEmpty(s)) {
                    newClonable.Add(s.Clone() as string);
                }
            }

            return (newClonable);
        }
        
        /// <summary>
        /// Copies every element in order, null and empty ones included. A null array makes the
        /// foreach throw.
        /// </summary>
        public static ClonableStringList FromStringArray(string[] asStrings){
            ClonableStringList list = new ClonableStringList();
            foreach (var item in asStrings){
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Afterwards the list itself holds no null or empty entries. For example, ["a","","b"]
        /// becomes ["a","b"] in both the list and the returned array.
        /// </summary>
        public string[] ToArray(){
            //remove empty items
            this.RemoveAll(delegate(string s)
            {
                return string.IsNullOrEmpty(s);
            });
            string[] strings = new string[this.Count];
            for (int i = 0; i < this.Count; i++){
                strings[i] = this[i].Clone() as string;
            }
            return strings;
        }
    }
}
