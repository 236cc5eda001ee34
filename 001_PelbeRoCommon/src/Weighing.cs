/*
 * Maps the Weighing entity to a required string key, Weighing_ID, and a nullable integer,
 * Replicated. Each setter notifies the change tracker before and after the field write, so
 * PelbeRoContext can track the change and write it on save.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity Weighing

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="Weighing")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Weighing : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// SetValidValue with false turns a null key into a ConstraintException rather than a
        /// stored null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Weighing_ID
        {
            get
            {
                return _Weighing_ID;
            }
            set
            {
                OnWeighing_IDChanging(value);
                ReportPropertyChanging("Weighing_ID");
                _Weighing_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Weighing_ID");
                OnWeighing_IDChanged();
            }
        }
        private global::System.String _Weighing_ID;
        partial void OnWeighing_IDChanging(global::System.String value);
        partial void OnWeighing_IDChanged();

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
                // Null is stored as given, since Replicated is declared nullable. The Changing
                // hook above saw the new value while the field still held the old one.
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
