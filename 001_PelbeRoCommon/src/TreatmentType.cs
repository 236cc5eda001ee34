/*
 * Maps the TreatmentType entity: a required string key TreatmentType_ID, plus optional Type,
 * IsActive and UpdateDate values. It is the ZeroOrOne end of MedicineTreatmentType in
 * PelbeRoContext, so many Medicine entities may refer to one TreatmentType, though this class
 * declares no navigation property for them. Each setter wraps the field write in Changing and
 * Changed notices to the change tracker and in partial hooks.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity TreatmentType

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="TreatmentType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class TreatmentType : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String TreatmentType_ID
        {
            get
            {
                return _TreatmentType_ID;
            }
            set
            {
                OnTreatmentType_IDChanging(value);
                ReportPropertyChanging("TreatmentType_ID");
                // A null key throws a ConstraintException. The name passed to
                // ReportPropertyChanging and ReportPropertyChanged must match the property's model
                // name exactly, or the tracker throws.
                _TreatmentType_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TreatmentType_ID");
                OnTreatmentType_IDChanged();
            }
        }
        private global::System.String _TreatmentType_ID;
        partial void OnTreatmentType_IDChanging(global::System.String value);
        partial void OnTreatmentType_IDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Type
        {
            get
            {
                return _Type;
            }
            set
            {
                OnTypeChanging(value);
                ReportPropertyChanging("Type");
                // Passing true lets Type be null, so a row without a type name is saved as NULL.
                _Type = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Type");
                OnTypeChanged();
            }
        }
        private global::System.String _Type;
        partial void OnTypeChanging(global::System.String value);
        partial void OnTypeChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                OnIsActiveChanging(value);
                ReportPropertyChanging("IsActive");
                // For nullable value types SetValidValue returns the value as given, so null, true
                // and false are all accepted.
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }
        private Nullable<global::System.Boolean> _IsActive;
        partial void OnIsActiveChanging(Nullable<global::System.Boolean> value);
        partial void OnIsActiveChanged();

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
                // UpdateDate changes only when a caller sets it. The old date is still in the
                // field when this hook and ReportPropertyChanging run, so both can see it.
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
    }

    #endregion

}
