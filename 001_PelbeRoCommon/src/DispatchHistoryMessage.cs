/*
 * Maps the PelbeRoModel entity DispatchHistoryMessage: a required string key, three optional
 * strings, a nullable integer, a nullable date and a reference to one Owner through a model
 * association. Scalar setters run hook, change notice, write, change notice, hook. The Owner
 * property keeps no field and reads and writes the relationship held by the entity's
 * RelationshipManager. With IsReference=true, the data contract serialiser writes a shared object
 * once and refers back to it, which lets Owner graphs that point back here serialise without
 * looping.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PelbeRo.Common
{
    #region Entity DispatchHistoryMessage

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="DispatchHistoryMessage")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DispatchHistoryMessage : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Required key: SetValidValue(value, false) throws for null. A change on an entity a
        /// context tracks as Unchanged or Modified is refused at ReportPropertyChanging.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String DispatchHistoryMessage_ID
        {
            get
            {
                return _DispatchHistoryMessage_ID;
            }
            set
            {
                OnDispatchHistoryMessage_IDChanging(value);
                ReportPropertyChanging("DispatchHistoryMessage_ID");
                _DispatchHistoryMessage_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DispatchHistoryMessage_ID");
                OnDispatchHistoryMessage_IDChanged();
            }
        }
        private global::System.String _DispatchHistoryMessage_ID;
        partial void OnDispatchHistoryMessage_IDChanging(global::System.String value);
        partial void OnDispatchHistoryMessage_IDChanged();

        /// <summary>
        /// Optional string: SetValidValue(value, true) lets null through. No length or format check
        /// happens here, so any limit is left to the store when changes are saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String MessageType
        {
            get
            {
                return _MessageType;
            }
            set
            {
                OnMessageTypeChanging(value);
                ReportPropertyChanging("MessageType");
                _MessageType = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("MessageType");
                OnMessageTypeChanged();
            }
        }
        private global::System.String _MessageType;
        partial void OnMessageTypeChanging(global::System.String value);
        partial void OnMessageTypeChanged();

        /// <summary>
        /// Stored as free text exactly as assigned, null included; nothing in this class checks its
        /// format.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String MessageTo
        {
            get
            {
                return _MessageTo;
            }
            set
            {
                OnMessageToChanging(value);
                ReportPropertyChanging("MessageTo");
                _MessageTo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("MessageTo");
                OnMessageToChanged();
            }
        }
        private global::System.String _MessageTo;
        partial void OnMessageToChanging(global::System.String value);
        partial void OnMessageToChanged();

        /// <summary>
        /// Null and the empty string are both accepted and kept apart. Deserialising through the
        /// data contract calls this setter, so the partial hooks also run then.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Message
        {
            get
            {
                return _Message;
            }
            set
            {
                OnMessageChanging(value);
                ReportPropertyChanging("Message");
                _Message = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Message");
                OnMessageChanged();
            }
        }
        private global::System.String _Message;
        partial void OnMessageChanging(global::System.String value);
        partial void OnMessageChanged();

        /// <summary>
        /// Nullable integer, stored as given with no range check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> Replicated
        {
            get
            {
                return _Replicated;
            }
            set
            {
                OnReplicatedChanging(value);
                ReportPropertyChanging("Replicated");
                _Replicated = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Replicated");
                OnReplicatedChanged();
            }
        }
        private Nullable<global::System.Int32> _Replicated;
        partial void OnReplicatedChanging(Nullable<global::System.Int32> value);
        partial void OnReplicatedChanged();

        /// <summary>
        /// Stored exactly as assigned. The setter neither fills it in on change nor alters the
        /// DateTime's Kind, so keeping it current is up to the caller.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> UpdateDate
        {
            get
            {
                return _UpdateDate;
            }
            set
            {
                OnUpdateDateChanging(value);
                ReportPropertyChanging("UpdateDate");
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
                OnUpdateDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _UpdateDate;
        partial void OnUpdateDateChanging(Nullable<global::System.DateTime> value);
        partial void OnUpdateDateChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The attributes keep Owner out of XML and SOAP serialisation while the data contract
        /// serialiser still includes it.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PelbeRoModel", "DispatchHistoryMessageOwner", "Owner")]
        public Owner Owner
        {
            get
            {
                // Reads the EntityReference for role "Owner" of association
                // "PelbeRoModel.DispatchHistoryMessageOwner", and both strings must match the
                // model exactly. Value is null when no Owner is attached to the reference, so
                // callers must allow for null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Owner>("PelbeRoModel.DispatchHistoryMessageOwner", "Owner").Value;
            }
            // Assigning through the reference relates this message to the given Owner, and
            // assigning null removes the relationship. No partial hooks or scalar notices run
            // here; the relationship manager does the tracking.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Owner>("PelbeRoModel.DispatchHistoryMessageOwner", "Owner").Value = value;
            }
        }

        #endregion
    }

    #endregion

}
