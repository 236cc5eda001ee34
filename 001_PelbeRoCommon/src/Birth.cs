/*
 * Maps the PelbeRoModel entity Birth onto a change-tracked object with a required string key and
 * three nullable integers. Each setter calls its partial Changing hook, reports the change to the
 * tracker, stores the value through SetValidValue, reports it done and calls its Changed hook. No
 * setter checks ranges or relations between the integers, so any int or null is stored as given.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity Birth

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="Birth")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Birth : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// SetValidValue(value, false) throws on null, matching IsNullable=false on the attribute
        /// above. The key cannot be changed on an entity a context already tracks as Unchanged or
        /// Modified.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Birth_ID
        {
            get
            {
                return _Birth_ID;
            }
            set
            {
                OnBirth_IDChanging(value);
                ReportPropertyChanging("Birth_ID");
                _Birth_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Birth_ID");
                OnBirth_IDChanged();
            }
        }
        private global::System.String _Birth_ID;
        partial void OnBirth_IDChanging(global::System.String value);
        partial void OnBirth_IDChanged();

        /// <summary>
        /// Nullable integer with no range check in the setter: null, zero and negative values are
        /// all stored unchanged.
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
        /// Also a plain nullable integer. Nothing here ties it to Births or checks its sign, so
        /// code reading it must handle null itself.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> Anticipate
        {
            get
            {
                return _Anticipate;
            }
            set
            {
                OnAnticipateChanging(value);
                ReportPropertyChanging("Anticipate");
                _Anticipate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Anticipate");
                OnAnticipateChanged();
            }
        }
        private Nullable<global::System.Int32> _Anticipate;
        partial void OnAnticipateChanging(Nullable<global::System.Int32> value);
        partial void OnAnticipateChanged();

        /// <summary>
        /// Holds the value as given: assigning 0 stores 0 and assigning null stores null, and the
        /// two stay distinct in the field and in serialisation.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> Births
        {
            get
            {
                return _Births;
            }
            set
            {
                OnBirthsChanging(value);
                ReportPropertyChanging("Births");
                _Births = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Births");
                OnBirthsChanged();
            }
        }
        private Nullable<global::System.Int32> _Births;
        partial void OnBirthsChanging(Nullable<global::System.Int32> value);
        partial void OnBirthsChanged();

        #endregion
    }

    #endregion

}
