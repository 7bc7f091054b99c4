/*
 * Describes a drop target as a location key, an optional user reference and a suggestion history,
 * plus a list of these that copies deeply. Two templates are equal when location and reference
 * match, whatever their suggestions, and the hash uses the same two fields. Display text looks the
 * location up in the local configuration, falling back to the raw key with a log entry when it is
 * unknown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace ixvoTra.Common
{
    public class DropTemplate: ICloneable
    {
        #region ctor
        public DropTemplate()
        {
            // Each new template starts with an empty suggestion list, which Clone and the sorter
            // read.
            slSuggestion = new SuggestionList();
        }
        #endregion


        #region Underlying Datas
        /// <summary>
        /// Key passed to Configuration.LocalInstance.Locations.Get when building display text.
        /// </summary>
        public string sLocation;
        public string sUserReference;
		public SuggestionList slSuggestion;
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Deep copy; throws if sLocation is null.
        /// </summary>
        public object Clone()
        {
            return new DropTemplate
            {
                sLocation = ( this.sLocation.Clone() as string ),
                sUserReference = ( this.sUserReference?.Clone() as string ),
                slSuggestion = ( this.slSuggestion.Clone() as SuggestionList ),
            };
        }

        #endregion

        /// <summary>
        /// Uses string equality, so two null locations or references count as equal; a null or
        /// non-DropTemplate argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                if (!(obj is DropTemplate))
                    return false;
                
                DropTemplate other = (DropTemplate)obj;
                return (sLocation == other.sLocation && sUserReference == other.sUserReference);
            }
            catch (Exception) // Just in case.
            {
                return false;
            }
        }

        #region Some polymorphism
        /// <summary>
        /// Built from location and reference, as Equals compares them.
        /// </summary>
        public override int GetHashCode()
        {
            return (sLocation ?? string.Empty).GetHashCode() ^ (sUserReference ?? string.Empty).GetHashCode();
        }
        public override string ToString()
        {
			LocationInfo info = Configuration.LocalInstance.Locations.Get( sLocation );
			if ( info == null ) 
			{
                Tracer.LogInfo( StringResources.GetString(1690491728) + sLocation + StringResources.GetString(1690490801) );
			}
            // The reference is wrapped in two resource strings and appended only when non-empty,
            // so a template without one shows just the location.
            return ( ( info == null ) ? sLocation : info.GetDisplayText() ) + ( string.IsNullOrEmpty( sUserReference ) ? string.Empty : ( StringResources.GetString( 1690490698 ) + sUserReference + StringResources.GetString( 1690490737 ) ) );
        }
        /// <summary>
        /// With Short false this is the full ToString; an unknown location returns the raw key
        /// without the reference.
        /// </summary>
        public string ToString(bool Short)
        {
            if (!Short)
                return ToString();

            LocationInfo Info = Configuration.LocalInstance.Locations.Get(sLocation);
            if (Info == null)
            {
                Tracer.LogInfo(StringResources.GetString(1690491728) + sLocation + StringResources.GetString(1690490801));
                return sLocation;
            }

            return GenTemplateFolderName(Info, sUserReference);
        }
        #endregion
        
        /// <summary>
        /// Uses the location's first tag if it has any, otherwise the last segment of its path; for
        /// example, an untagged path ending in Invoices gives "Invoices". The reference is then
        /// appended as in ToString.
        /// </summary>
        public static string GenTemplateFolderName(LocationInfo Info, string Ref)
        {
            bool bHasTags = Info.cslLocationTags.Count > 0;

            if(!bHasTags)
                Tracer.LogInfo(StringResources.GetString(1690491750) + Info.sPath + StringResources.GetString(1690491581));

            string sTemplName = bHasTags ? Info.cslLocationTags[0] : System.IO.Path.GetFileName(Info.sPath);
            sTemplName += string.IsNullOrEmpty(Ref) ? string.Empty : (StringResources.GetString( 1690490698 ) + Ref + StringResources.GetString( 1690490737 ));
            return sTemplName;
        }
    }
    public class DropTemplateList : List<DropTemplate>, ICloneable
    {
        #region ctor
        public DropTemplateList()
        {
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies each member through DropTemplate.Clone, so a null member or one with a null
        /// sLocation makes the whole copy throw.
        /// </summary>
        public object Clone()
        {
            DropTemplateList Clone = new DropTemplateList();

            foreach (DropTemplate Member in this)
                Clone.Add(Member.Clone() as DropTemplate);

            return Clone;
        }

        #endregion
    }
}
