/*
 * Pairs a value of any type with a bForced flag. The flag is serialized as an attribute next to a
 * Value element, and XmlInclude lets FilenameTemplate values be serialized.
 */
using System;
using System.Xml.Serialization;

namespace ixvoTra.Common
{
   [Serializable, XmlInclude(typeof(FilenameTemplate))]
   public class LockableParameter<T>
   {
      [XmlAttribute]
      public bool bForced;
      [XmlElement(ElementName = "Value")]
      public T Value;

      public LockableParameter()
      {
         bForced = false;
      }

      public LockableParameter(T Default)
      {
         Value = Default;
         bForced = false;
      }

      public override string ToString()
      {
         return (bForced ? "True" : "False") + ", " + this.Value + ", " + typeof(T) + " )";
      }
   }
}
