/*
 * Defines an Entity Framework entity for the LicenceTagSize type of the PelbeRoModel model,
 * derived from EntityObject so that an object context can track its changes. Every scalar setter
 * runs the same steps in order: a partial changing hook, ReportPropertyChanging,
 * StructuralObject.SetValidValue, ReportPropertyChanged, and then a partial changed hook.
 * LicenceTagSizeID is the entity key. The LicenceType property and LicenceTypeReference both read
 * one EntityReference through the RelationshipManager.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PelbeRo.Common
{
    #region Entity LicenceTagSize

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="LicenceTagSize")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class LicenceTagSize : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new LicenceTagSize object.
        /// </summary>
        /// <param name="licenceTagSizeID">Initial value of the LicenceTagSizeID property.</param>
        /// <param name="tagSizeID">Initial value of the TagSizeID property.</param>
        /// <param name="createdUserID">Initial value of the CreatedUserID property.</param>
        /// <param name="createdTMStamp">Initial value of the CreatedTMStamp property.</param>
        public static LicenceTagSize CreateLicenceTagSize(global::System.String licenceTagSizeID, global::System.String tagSizeID, global::System.String createdUserID, global::System.DateTime createdTMStamp)
        {
            // The factory assigns each required value through its public setter, so these values
            // get the same validation and change reporting as any later assignment. A null for any
            // of the three strings is rejected there.
            LicenceTagSize licenceTagSize = new LicenceTagSize();
            licenceTagSize.LicenceTagSizeID = licenceTagSizeID;
            licenceTagSize.TagSizeID = tagSizeID;
            licenceTagSize.CreatedUserID = createdUserID;
            licenceTagSize.CreatedTMStamp = createdTMStamp;
            return licenceTagSize;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String LicenceTagSizeID
        {
            get
            {
                return _LicenceTagSizeID;
            }
            set
            {
                // The changing hook runs while the field still holds the old value, so a partial
                // implementation can compare the incoming value with the current one.
                OnLicenceTagSizeIDChanging(value);
                ReportPropertyChanging("LicenceTagSizeID");
                // With isNullable set to false, SetValidValue throws on a null string, so null
                // never reaches the field. ReportPropertyChanging has already been raised by that
                // point.
                _LicenceTagSizeID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LicenceTagSizeID");
                OnLicenceTagSizeIDChanged();
            }
        }
        /// <summary>
        /// The getter reads this field directly. Assign through the property instead, so the
        /// context hears about the change.
        /// </summary>
        private global::System.String _LicenceTagSizeID;
        /// <summary>
        /// When no other part of this partial class gives these hooks a body, the setter's calls to
        /// them do nothing.
        /// </summary>
        partial void OnLicenceTagSizeIDChanging(global::System.String value);
        partial void OnLicenceTagSizeIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String TagSizeID
        {
            get
            {
                return _TagSizeID;
            }
            set
            {
                OnTagSizeIDChanging(value);
                ReportPropertyChanging("TagSizeID");
                // This uses the same non-null rule as the key, although TagSizeID is an ordinary
                // scalar and not part of the entity key.
                _TagSizeID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TagSizeID");
                OnTagSizeIDChanged();
            }
        }
        private global::System.String _TagSizeID;
        partial void OnTagSizeIDChanging(global::System.String value);
        partial void OnTagSizeIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CreatedUserID
        {
            get
            {
                return _CreatedUserID;
            }
            set
            {
                OnCreatedUserIDChanging(value);
                ReportPropertyChanging("CreatedUserID");
                _CreatedUserID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedUserID");
                OnCreatedUserIDChanged();
            }
        }
        private global::System.String _CreatedUserID;
        partial void OnCreatedUserIDChanging(global::System.String value);
        partial void OnCreatedUserIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CreatedTMStamp
        {
            get
            {
                return _CreatedTMStamp;
            }
            set
            {
                OnCreatedTMStampChanging(value);
                ReportPropertyChanging("CreatedTMStamp");
                // DateTime is a value type, so this overload has no nullability flag, and nothing
                // here rejects a value. A default DateTime is stored as given.
                _CreatedTMStamp = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedTMStamp");
                OnCreatedTMStampChanged();
            }
        }
        private global::System.DateTime _CreatedTMStamp;
        partial void OnCreatedTMStampChanging(global::System.DateTime value);
        partial void OnCreatedTMStampChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PelbeRoModel", "LicenceTagSizeLicenceType", "LicenceType")]
        public LicenceType LicenceType
        {
            get
            {
                // The reference is found by the qualified relationship name and the LicenceType
                // role. Value is null when no LicenceType is attached to this reference, and
                // assigning null in the setter removes the relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicenceType>("PelbeRoModel.LicenceTagSizeLicenceType", "LicenceType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicenceType>("PelbeRoModel.LicenceTagSizeLicenceType", "LicenceType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LicenceType> LicenceTypeReference
        {
            get
            {
                // This returns the same EntityReference that LicenceType reads, which gives access
                // to members such as EntityKey without going through Value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicenceType>("PelbeRoModel.LicenceTagSizeLicenceType", "LicenceType");
            }
            set
            {
                // A null assignment is ignored and does not clear the relationship. A non-null
                // reference is installed through InitializeRelatedReference, as happens when a
                // reference is restored by DataContract deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LicenceType>("PelbeRoModel.LicenceTagSizeLicenceType", "LicenceType", value);
                }
            }
        }

        #endregion
    }

    #endregion

}
