/*
 * Maps the PelbeRoModel entity AnimalTreatment onto a change-tracked object holding a required
 * string key and a nullable integer. Every setter wraps the field write between
 * ReportPropertyChanging and ReportPropertyChanged. Its partial hooks run first and last, so a
 * throwing Changing hook stops the assignment before anything is notified.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity AnimalTreatment

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="AnimalTreatment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AnimalTreatment : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// The key must be non-null: SetValidValue(value, false) throws for null.
        /// OnTreatment_IDChanging has already run with that null by then, so a hook must not assume
        /// the value is valid.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Treatment_ID
        {
            get
            {
                return _Treatment_ID;
            }
            set
            {
                OnTreatment_IDChanging(value);
                ReportPropertyChanging("Treatment_ID");
                _Treatment_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Treatment_ID");
                OnTreatment_IDChanged();
            }
        }
        private global::System.String _Treatment_ID;
        partial void OnTreatment_IDChanging(global::System.String value);
        partial void OnTreatment_IDChanged();

        /// <summary>
        /// Null is a legal value here. The data contract and binary serialisation both carry it,
        /// the former through this setter and the latter straight through _Replicated.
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

        #endregion
    }

    #endregion

}
