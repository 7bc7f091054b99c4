/*
 * Holds one search location: its path, tags, last-used date, flags, kind and ratings, and turns
 * them into display text, an icon and a comment for the UI. XML serialization writes the path,
 * date, default and search flags, tags, kind and ratings. Parent, ChildLocations, bNotAvailable
 * and bLowSpeed are marked XmlIgnore, so they exist only in memory and are rebuilt or reset after
 * loading. Assigning Parent also registers this entry in the parent's ChildLocations, which keeps
 * both links in step. Clone gives a copy with its own tag and rating lists but no parent or
 * children.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using ixvoTra.Common.Properties;
using System.Drawing;

namespace ixvoTra.Common
{
   public class LocationInfo : ITextFormat, ICloneable
   {
      private string _Path;
      [XmlIgnore]
      private LocationInfo _Parent;
      [XmlIgnore]
      public List<LocationInfo> ChildLocations;
      private DateTime _dtLastUsed;
      private bool _bDefault;
      private ClonableStringList _locationTags;
      private bool _bSearchEnabeled;
      private LocationKind _Kind;
      private bool _bNotAvailable;
      private bool _bLowSpeed;
      private SuggestionList _Ratings;

      /// <summary>
      /// Starts with empty ratings, tags and child lists so a new entry can be cloned and displayed
      /// at once. The setters can still store null tags, which is why Clone and GetDisplayText
      /// check the tags again.
      /// </summary>
      public LocationInfo()
      {
         srcRatings = new SuggestionList();
         cslLocationTags = new ClonableStringList();
         ChildLocations = new List<LocationInfo>();
      }

      public string sPath
      {
         get { return _Path; }
         set { _Path = value; }
      }
      public DateTime dtLastUsed
      {
         get { return _dtLastUsed; }
         set { _dtLastUsed = value; }
      }
      public bool bDefault
      {
         get { return _bDefault; }
         set { _bDefault = value; }
      }
      public ClonableStringList cslLocationTags
      {
         get { return _locationTags; }
         set { _locationTags = value; }
      }
      public bool bSearchEnabeled
      {
         get { return _bSearchEnabeled; }
         set { _bSearchEnabeled = value; }
      }
      public LocationKind Kind
      {
         get { return _Kind; }
         set { _Kind = value; }
      }
      [XmlIgnore]
      public bool bNotAvailable
      {
         get { return _bNotAvailable; }
         set { _bNotAvailable = value; }
      }
      [XmlIgnore]
      public bool bLowSpeed
      {
         get { return _bLowSpeed; }
         set { _bLowSpeed = value; }
      }
      [XmlElement]
      public SuggestionList srcRatings
      {
         get { return _Ratings; }
         set { _Ratings = value; }
      }

      /// <summary>
      /// Setting a parent only adds this entry to that parent's ChildLocations, once. It never
      /// removes it from a previous parent's list, and setting null leaves the old parent's list as
      /// it was.
      /// </summary>
      [XmlIgnore]
      public LocationInfo Parent
      {
         get { return _Parent; }
         set
         {
            _Parent = value;
            if (_Parent != null && !_Parent.ChildLocations.Contains(this))
            {
               _Parent.ChildLocations.Add(this);
            }
         }
      }

      public override string ToString()
      {
         // For a default, search-enabled entry at \\srv\a this gives "D;S;\\srv\a"; an entry with
         // neither flag gives just the path.
         return (bDefault ? "D;" : String.Empty) + (bSearchEnabeled ? "S;" : String.Empty) + sPath;
      }

      /// <summary>
      /// Clone this
      /// </summary>
      /// <returns>New independent instance</returns>
      public object Clone()
      {
         // Flags, date and kind are copied, and tags, path and ratings are cloned. Parent and
         // ChildLocations are not copied, so a clone stays unlinked until its collection links it
         // again.
         LocationInfo liOut = new LocationInfo();
         // A null tag list is replaced on this instance before copying, so Clone can change the
         // source.
         if (cslLocationTags == null)
         {
            cslLocationTags = new ClonableStringList();
         }

         liOut.bNotAvailable = this.bNotAvailable;
         liOut.bLowSpeed = this.bLowSpeed;
         liOut.bDefault = this.bDefault;
         liOut.bSearchEnabeled = this.bSearchEnabeled;
         liOut.dtLastUsed = this.dtLastUsed;
         liOut.cslLocationTags = this.cslLocationTags.Clone() as ClonableStringList;
         liOut.sPath = this.sPath.Clone() as string;
         liOut.srcRatings = this.srcRatings.Clone() as SuggestionList;
         liOut.Kind = this.Kind;
         return liOut;
      }

      /// <summary>
      /// With bHideUNC off, a path \\srv\docs with tags A and B shows as "\\srv\docs (A, B)". With
      /// it on, only "A, B" is shown, and the path appears only when there are no tags.
      /// </summary>
      public string GetDisplayText()
      {
         string sOut = Configuration.LocalInstance.bHideUNC ? String.Empty : this.sPath;
         if (cslLocationTags == null)
         {
            cslLocationTags = new ClonableStringList();
         }
         if (cslLocationTags.Count > 0)
         {
            if (!Configuration.LocalInstance.bHideUNC)
            {
               sOut += " (";
            }
            sOut += GetTagsString();
            if (!Configuration.LocalInstance.bHideUNC)
            {
               sOut += ")";
            }
         }
         else if (Configuration.LocalInstance.bHideUNC)
         {
            sOut += this.sPath;
         }

         return sOut;
      }

      /// <summary>
      /// Same layout as GetDisplayText(), but the path is shortened with Ellipsis.Compact to fit
      /// the control and padding. Tags are never shortened.
      /// </summary>
      public string GetDisplayText(Control Ctrl, Padding Padding)
      {
         string sOut = Configuration.LocalInstance.bHideUNC ? String.Empty : Ellipsis.Compact(this.sPath, Ctrl, Padding);
         if (cslLocationTags == null)
         {
            cslLocationTags = new ClonableStringList();
         }
         if (cslLocationTags.Count > 0)
         {
            if (!Configuration.LocalInstance.bHideUNC)
            {
               sOut += " (";
            }
            sOut += GetTagsString();
            if (!Configuration.LocalInstance.bHideUNC)
            {
               sOut += ")";
            }
         }
         else if (Configuration.LocalInstance.bHideUNC)
         {
            sOut += Ellipsis.Compact(this.sPath, Ctrl, Padding);
         }
         return sOut;
      }

      /// <summary>
      /// Get the description
      /// </summary>
      /// <returns>The description</returns>
      public string GetDescription()
      {
         return this.sPath;
      }

      public string GetTagsString()
      {
         // Tags are joined with ", ", so an empty list gives an empty string.
         return String.Join(", ", cslLocationTags.ToArray());
      }

      public Image GetKindIcon()
      {
         // Unavailability takes precedence over Kind. Kinds without an icon return null, so
         // callers must allow for a missing image.
         if (bNotAvailable)
         {
            return Properties.Resources.WrongLocation_x11;
         }

         switch (Kind)
         {
            case LocationKind.UserLocation:
               return Properties.Resources.UserLocation_x11;
            case LocationKind.CommonLocation:
               return Properties.Resources.Lock_x11;
            case LocationKind.SharedLocation:
               return Properties.Resources.SharedLocation_x11;
            default:
               return null;
         }
      }
      public string GetKindComment()
      {
         // Uses the same order as GetKindIcon, with localized text. Unknown kinds give null.
         if (bNotAvailable)
         {
            return Resources.LocationNotAvailable;
         }

         switch (Kind)
         {
            case LocationKind.UserLocation:
               return Resources.UserLocation;
            case LocationKind.CommonLocation:
               return Resources.CommonLocation;
            case LocationKind.SharedLocation:
               return Resources.SharedLocation;
            default:
               return null;
         }
      }
   }
}
