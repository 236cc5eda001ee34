/*
 * Maps the PelbeRoModel entity AnimalType onto a tracked object whose only property is its
 * required string key. The setter runs the Changing hook, notifies, writes, notifies again and
 * runs the Changed hook, in that order.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity AnimalType

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="AnimalType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AnimalType : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: a null value throws inside SetValidValue, so the field keeps its old
        /// value. A tracked, already saved entity refuses a new key at ReportPropertyChanging.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AnimalType_ID
        {
            get
            {
                return _AnimalType_ID;
            }
            set
            {
                OnAnimalType_IDChanging(value);
                ReportPropertyChanging("AnimalType_ID");
                _AnimalType_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AnimalType_ID");
                OnAnimalType_IDChanged();
            }
        }
        private global::System.String _AnimalType_ID;
        partial void OnAnimalType_IDChanging(global::System.String value);
        partial void OnAnimalType_IDChanged();

        #endregion
    }

    #endregion

}
