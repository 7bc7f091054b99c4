using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using ixvoTra.Common.Properties;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace ixvoTra.Common
{
   /// <summary>
   /// A list of LocationInfo entries that is saved to and loaded from XML and can be merged into
   /// another list. Contains and Get match paths ignoring case and trailing backslashes.
   /// </summary>
   [Serializable]
   public class LocationCollection : List<LocationInfo>, ICloneable
   {
      /// <summary>
      /// Name of the system-wide event shared by every process that reads or writes the locations
      /// file.
      /// </summary>
      private const string __sLocationsLockName = "ixvoTraLocationsLockHandle";
      private static System.Threading.EventWaitHandle _ewhLock;
      public static object oLocationsLock = new object();


      /// <summary>
      /// Opens the event another process already made, or creates it. Being auto-reset, each Set
      /// lets exactly one WaitOne through.
      /// </summary>
      private static System.Threading.EventWaitHandle GetLock()
      {
         if (_ewhLock == null)
         {

            // Try to open the existing wait handle.
            try
            {
               _ewhLock = EventWaitHandle.OpenExisting(__sLocationsLockName);
            }
            catch (WaitHandleCannotBeOpenedException)
              {
               // Created signaled so the very first WaitOne does not block.
               _ewhLock = new EventWaitHandle(true, EventResetMode.AutoReset, __sLocationsLockName);
            }
         }

         return _ewhLock;
      }

      public  int GetSearchableCount()
      {
         int iCnt = 0;

         foreach (LocationInfo _li in this)
         {
            if (_li.bSearchEnabeled) iCnt++;
         }

         return iCnt;
      }

      /// <summary>
      /// Returns -1 when no entry is search-enabled. GetLastCheckedIndex does the same.
      /// </summary>
      public int GetFirstCheckedIndex()
      {
         int iIdx = -1;

         for (int i = 0; i < this.Count; i++)
         {
            LocationInfo _li = this[i];
            if (_li.bSearchEnabeled)
            {
               iIdx = i;
               break;
            }
         }

         return iIdx;
      }

      public int GetLastCheckedIndex()
      {
         int iIdx = -1;

         for (int i = this.Count - 1; i >=0; i--)
         {
            LocationInfo _li = this[i];
            if (_li.bSearchEnabeled)
            {
               iIdx = i;
               break;
            }
         }

         return iIdx;
      }

      /// <summary>
      /// A null or empty path gives false. Both sides drop trailing backslashes and ignore case, so
      /// "C:\Docs\" matches "c:\docs".
      /// </summary>
      public bool Contains(string sLocationPath)
      {
         if (String.IsNullOrEmpty(sLocationPath))
            return false;

         foreach (LocationInfo _li in this)
         {
            string sP = _li.sPath.TrimEnd('\\');
            if (sP.Equals(sLocationPath.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
               return true;
         }
         return false;
      }

      /// <summary>
      /// Deep copy: each entry is cloned, so the copy shares no LocationInfo with this list. The
      /// clones start with no parent and no children.
      /// </summary>
      public object Clone()
      {
         LocationCollection COut = new LocationCollection();

         foreach (LocationInfo infoI in this)
         {
            COut.Add(infoI.Clone() as LocationInfo);
         }

         return COut;
      }


      /// <summary>
      /// Compruebo si una localizacion esta marcada como inaccesible
      /// </summary>
      /// <param name="sLocation">Localizacion</param>
      /// <returns>Devuelvo la respuesta</returns>
      public bool isNotAvailable(string sLocation)
      {
         // Exact, case-sensitive match, unlike Contains and Get. Returns false when no entry
         // matches.
         foreach (LocationInfo info in this)
         {
            if (info.sPath == sLocation)
            {
               return info.bNotAvailable;
            }
         }
         return false;
      }
      /// <summary>
      /// Marco como "inaccesible" una localizacion
      /// </summary>
      /// <param name="sLocation">Localizacion</param>
      public void SetNotAvailable(String sLocation)
      {
         foreach (LocationInfo info in this)
         {
            // Only the first matching entry is marked.
            if (info.sPath == sLocation)
            {
               info.bNotAvailable = true;
               break;
            }
         }
      }

      /// <summary>
      /// Add the location
      /// </summary>
      /// <param name="liLocation">New location</param>
      public new void Add(LocationInfo liLocation)
      {
         base.Add(liLocation);
      }

      /// <summary>
      /// Remove the location
      /// </summary>
      /// <param name="liLocation">The location to remove</param>
      public new void Remove(LocationInfo liLocation)
      {
         base.Remove(liLocation);
      }

      public new void RemoveAt(int iIndex)
      {
         base.RemoveAt(iIndex);
      }

      /// <summary>
      /// Get the location info of the given location path
      /// </summary>
      /// <param name="sLocationPath">The location path</param>
      /// <returns>The location info, null if location missing</returns>
      public LocationInfo Get(string sLocationPath)
      {
         // sLocationPath must not be null, since TrimEnd is called on it. Returns null when
         // nothing matches.
         foreach (LocationInfo _li in this)
         {
            string sP = _li.sPath.TrimEnd('\\');
            if (sP.Equals(sLocationPath.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
               return _li;
         }
         return null;
      }

      /// <summary>
      /// Get the index of the given location path
      /// </summary>
      /// <param name="LocationPath">The location path</param>
      /// <returns>The index, -1 if location missing</returns>
      public int IndexOf(string LocationPath)
      {
         foreach (LocationInfo _li in this)
         {
            // Ignores case but keeps trailing backslashes, so "C:\Docs\" does not match "C:\Docs".
            if (LocationPath.ToLower() == _li.sPath.ToLower())
               return base.IndexOf(_li);
         }
         return -1;
      }

      /// <summary>
      /// Sets Parent on each entry whose path lies under an earlier entry's path in sorted order. Any
      /// error goes to ProcessException and keeps the links set so far.
      /// </summary>
      public void LinkLocations()
      {
         try
         {
            Sort(new LocationAlphanumericalSorter());

            List<string> lswPaths = new List<string>();
            int i;
            for (i = 0; i < base.Count; i++)
            {
               lswPaths.Add(base[i].sPath.Clone() as string);
            }
            // A shorter path sorts before its extensions, e.g. "C:\A" before "C:\A\B", so a
            // candidate parent is scanned before its children.
            lswPaths.Sort();

            Dictionary<string, List<LocationInfo>> dihParents = new Dictionary<string, List<LocationInfo>>();
            for (i = 0; i < lswPaths.Count; i++)
            {
               // Walks backwards so the nearest preceding containing path is tried first. The
               // break stops after the first new link.
               for (int ii = i - 1; ii >= 0; ii--)
               {
                  if (lswPaths[i].Replace('/', '\\').ToLower().StartsWith(lswPaths[ii].Replace('/', '\\').TrimEnd('\\').ToLower() + "\\"))
                  {
                     if (!dihParents.ContainsKey(lswPaths[ii]))
                     {
                        dihParents.Add(lswPaths[ii], new List<LocationInfo>());
                     }

                     if (!dihParents[lswPaths[ii]].Contains(Get(lswPaths[i])))
                     {
                        dihParents[lswPaths[ii]].Add(Get(lswPaths[i]));
                        break;
                     }
                  }
               }

            }

            for (i = 0; i < this.Count; i++)
            {
               // Keys are the exact sPath text, so this lookup is case-sensitive.
               if (dihParents.ContainsKey(base[i].sPath))
               {
                  foreach (LocationInfo liI in dihParents[base[i].sPath])
                  {
                     liI.Parent = base[i];
                  }
               }
            }
         }
         catch (Exception ex)
         {
            ProcessException.DoProcess(ex);
         }
      }

      /// <summary>
      /// Load locations from disk
      /// </summary>
      /// <param name="Filename">Locations file</param>
      /// <param name="Locations">Locations A out parameter wich holds the loaded Locations</param>
      /// <returns>True if successfull</returns>
      public static bool Load(string Filename, out LocationCollection Locations)
      {
         XmlTextReader reader = null;
         try
         {
            // Waits until no other process or thread holds the file. The finally block releases it
            // even on failure.
            GetLock().WaitOne();

            Locations = new LocationCollection();
            // A missing file is not an error: an empty list is returned with true.
            if (File.Exists(Filename))
            {
               XmlSerializer serializer = new XmlSerializer(typeof(LocationCollection));
               reader = new XmlTextReader(Filename);
               // DTDs are refused and no resolver is set, so the file cannot pull in outside
               // content.
               reader.DtdProcessing = DtdProcessing.Prohibit;
               reader.XmlResolver = null;

               //Just in case someone (todavia no se quien pero nunk se sa...) has been wrong modifying the xml file...
               bool bCanDeserialize = false;
               // An unreadable file is logged and replaced by an empty list instead of failing the
               // load.
               try
               {
                  bCanDeserialize = serializer.CanDeserialize(reader);
               }
               catch (Exception ex)
               {
                  Tracer.LogInfo("WARNING: ERROR DESERIALIZANDO LasLocalizaciones: " + ex.GetType() + ": " + ex.Message + "::" + ex.StackTrace);
               }

               if (bCanDeserialize)
               {
                  // Parent links are not stored in the XML, so they are rebuilt after each load.
                  Locations = serializer.Deserialize(reader) as LocationCollection;
                  if (Locations != null)
                  {
                     Locations.LinkLocations();
                  }
               }
               else
               {
                  //Si no se puede deserializar, lo mejor es crear uno nuevo...
                  Locations = new LocationCollection();
               }

               reader.Close();
            }
            return true;
         }
         catch (System.Exception ex)
         {
            // On any error the caller still gets an empty list, together with false.
            ProcessException.DoProcess(ex);
            Locations = new LocationCollection();
            return false;
         }
         finally
         {
            if (reader != null) reader.Close();
            GetLock().Set();
         }
      }
      /// <summary>
      /// Save locations to disk
      /// </summary>
      /// <param name="Filename">Locations file</param>
      /// <returns>True if successfull</returns>
      public bool Save(string Filename)
      {
         // A null or empty file name returns false without taking the lock.
         if (String.IsNullOrEmpty(Filename)) return false;

         try
         {
            // Same cross-process lock as Load, so Load elsewhere does not read while this writes.
            GetLock().WaitOne();

            XmlSerializer serializer = new XmlSerializer(typeof(LocationCollection));
            IndentedXmlWriter writer = new IndentedXmlWriter(Filename, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            serializer.Serialize(writer, this);
            writer.Flush();
            writer.Close();

            return true;
         }
         catch (System.Exception ex)
         {
            ProcessException.DoProcess(ex);
            return false;
         }
         finally
         {
            GetLock().Set();
         }

      }
      /// <summary>
      /// Merge this to the collection given
      /// </summary>
      /// <param name="Out">The collection to merge to</param>
      /// <param name="ForceKind">Whether the kind of the same locations should be forced to the kind of this or not, default false</param>
      public void MergeTo(LocationCollection Out, bool ForceKind = false)
      {
         // Paths missing from Out are added as clones. For paths already in Out, only Kind
         // changes, and only when ForceKind is true. Out is not relinked here.
         ForEach(delegate(LocationInfo liI)
         {
            if (!Out.Contains(liI.sPath))
            {
               LocationInfo liClone = liI.Clone() as LocationInfo;
               Out.Add(liClone);
            }
            else
            {
               if (ForceKind)
               {
                  Out.Get(liI.sPath).Kind = liI.Kind;
               }
            }
         });
      }
   }

   public class LocationDateComparator : IComparer<LocationInfo>
   {
      public int Compare(LocationInfo li1, LocationInfo li2)
      {
         // Most recently used first. Equal dates fall back to the alphanumerical order.
         int res = DateTime.Compare(li1.dtLastUsed, li2.dtLastUsed) * -1;
         if (res == 0)
         {
            res = new LocationAlphanumericalSorter().Compare(li1, li2);
         }
         return res;
      }
   }
}
