/*
 * Maps the PelbeRoModel entity AnimalDiseaseHistory onto an Entity Framework tracked object with a
 * required string key and one nullable integer. Each setter runs its partial Changing hook, tells
 * the change tracker the property is about to change, writes the field, reports the change, and
 * then runs its Changed hook. Listeners therefore see the old value on the first notice and the
 * new value on the second.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity AnimalDiseaseHistory

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="AnimalDiseaseHistory")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AnimalDiseaseHistory : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// This is the entity key. SetValidValue with false throws on null before the field is
        /// written. While a context tracks the entity in any state other than Added, changing the
        /// key is refused at ReportPropertyChanging.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AnimalDisease_ID
        {
            get
            {
                return _AnimalDisease_ID;
            }
            set
            {
                OnAnimalDisease_IDChanging(value);
                ReportPropertyChanging("AnimalDisease_ID");
                _AnimalDisease_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AnimalDisease_ID");
                OnAnimalDisease_IDChanged();
            }
        }
        private global::System.String _AnimalDisease_ID;
        partial void OnAnimalDisease_IDChanging(global::System.String value);
        partial void OnAnimalDisease_IDChanged();

        /// <summary>
        /// Because the property is nullable, null passes SetValidValue unchanged. Assigning any
        /// value, even the same one, still goes through both notifications, so a tracking context
        /// marks the property modified.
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
