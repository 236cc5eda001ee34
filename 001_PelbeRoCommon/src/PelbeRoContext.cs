/*
 * Declares the entity model's relationships as assembly attributes and defines the object context
 * that queries and saves the entities. Each relationship pairs a ZeroOrOne end with a Many end.
 * For example, one Animal links to at most one AnimalType or Birth, while either of those can link
 * to many Animals, and one TreatmentProduct links to at most one Medicine. The context opens its
 * connection from the configuration entry named PelbeRoEntities and exposes one lazily created
 * ObjectSet per entity set. Its AddTo helpers put new objects in the Added state until SaveChanges
 * writes them.
 */
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;

[assembly: EdmSchemaAttribute()]
#region EDM Relationship Metadata

[assembly: EdmRelationshipAttribute("PelbeRoModel", "AnimalAnimalType", "AnimalType", RelationshipMultiplicity.ZeroOrOne, typeof(PelbeRo.Common.AnimalType), "Animal", RelationshipMultiplicity.Many, typeof(PelbeRo.Common.Animal))]
[assembly: EdmRelationshipAttribute("PelbeRoModel", "AnimalBirth", "Birth", RelationshipMultiplicity.ZeroOrOne, typeof(PelbeRo.Common.Birth), "Animal", RelationshipMultiplicity.Many, typeof(PelbeRo.Common.Animal))]
[assembly: EdmRelationshipAttribute("PelbeRoModel", "LicenceTagSizeLicenceType", "LicenceType", RelationshipMultiplicity.ZeroOrOne, typeof(PelbeRo.Common.LicenceType), "LicenceTagSize", RelationshipMultiplicity.Many, typeof(PelbeRo.Common.LicenceTagSize))]
[assembly: EdmRelationshipAttribute("PelbeRoModel", "MedicineTreatmentType", "TreatmentType", RelationshipMultiplicity.ZeroOrOne, typeof(PelbeRo.Common.TreatmentType), "Medicine", RelationshipMultiplicity.Many, typeof(PelbeRo.Common.Medicine))]
[assembly: EdmRelationshipAttribute("PelbeRoModel", "TreatmentProductMedicine", "Medicine", RelationshipMultiplicity.ZeroOrOne, typeof(PelbeRo.Common.Medicine), "TreatmentProduct", RelationshipMultiplicity.Many, typeof(PelbeRo.Common.TreatmentProduct))]
[assembly: EdmRelationshipAttribute("PelbeRoModel", "DispatchHistoryMessageOwner", "Owner", RelationshipMultiplicity.ZeroOrOne, typeof(PelbeRo.Common.Owner), "DispatchHistoryMessage", RelationshipMultiplicity.Many, typeof(PelbeRo.Common.DispatchHistoryMessage))]

#endregion

namespace PelbeRo.Common
{
    #region Contexts

    /// <summary>
    /// The model's context: its connection string is the one named PelbeRoEntities in the
    /// application configuration file.
    /// </summary>
    public partial class PelbeRoContext : ObjectContext
    {
        #region Constructors

        /// <summary>
        /// The first argument names a connection string in the application configuration. The
        /// second is the default entity container name, which lets entity set names such as
        /// "Animals" be used without a container prefix.
        /// </summary>
        public PelbeRoContext() : base("name=PelbeRoEntities", "PelbeRoEntities")
        {
            // With lazy loading on, the first read of a navigation property such as
            // TreatmentProduct.Medicine on a tracked entity issues a query if that end is not yet
            // loaded. With it off, such properties stay null unless loaded explicitly or through
            // Include.
            this.ContextOptions.LazyLoadingEnabled = true;
            // Runs after the options are set, so a partial implementation sees lazy loading
            // already enabled. Without an implementation, the call does nothing.
            OnContextCreated();
        }

        #endregion

        #region Partial Methods

        /// <summary>
        /// Extension point for other parts of this partial class. If no part implements it, calls
        /// to it have no effect.
        /// </summary>
        partial void OnContextCreated();

        #endregion

        #region ObjectSet Properties

        /// <summary>
        /// Each set property creates its ObjectSet on first access and caches it in a field, so
        /// repeated reads on one context return the same instance. The string passed to
        /// CreateObjectSet must match an entity set name in the model, or creation throws.
        /// </summary>
        public ObjectSet<Animal> Animals
        {
            get
            {
                if ((_Animals == null))
                {
                    _Animals = base.CreateObjectSet<Animal>("Animals");
                }
                return _Animals;
            }
        }
        /// <summary>
        /// Null until Animals is first read on this context; every set field below follows the same
        /// pattern.
        /// </summary>
        private ObjectSet<Animal> _Animals;

        public ObjectSet<AnimalType> AnimalTypes
        {
            get
            {
                if ((_AnimalTypes == null))
                {
                    _AnimalTypes = base.CreateObjectSet<AnimalType>("AnimalTypes");
                }
                return _AnimalTypes;
            }
        }
        private ObjectSet<AnimalType> _AnimalTypes;

        public ObjectSet<Birth> Births
        {
            get
            {
                if ((_Births == null))
                {
                    _Births = base.CreateObjectSet<Birth>("Births");
                }
                return _Births;
            }
        }
        private ObjectSet<Birth> _Births;

        public ObjectSet<Location> Locations
        {
            get
            {
                if ((_Locations == null))
                {
                    _Locations = base.CreateObjectSet<Location>("Locations");
                }
                return _Locations;
            }
        }
        private ObjectSet<Location> _Locations;

        public ObjectSet<Owner> Owners
        {
            get
            {
                if ((_Owners == null))
                {
                    _Owners = base.CreateObjectSet<Owner>("Owners");
                }
                return _Owners;
            }
        }
        private ObjectSet<Owner> _Owners;

        public ObjectSet<DispatchHistory> DispatchHistories
        {
            get
            {
                if ((_DispatchHistories == null))
                {
                    _DispatchHistories = base.CreateObjectSet<DispatchHistory>("DispatchHistories");
                }
                return _DispatchHistories;
            }
        }
        private ObjectSet<DispatchHistory> _DispatchHistories;

        public ObjectSet<DispatchHistoryMessage> DispatchHistoryMessages
        {
            get
            {
                if ((_DispatchHistoryMessages == null))
                {
                    _DispatchHistoryMessages = base.CreateObjectSet<DispatchHistoryMessage>("DispatchHistoryMessages");
                }
                return _DispatchHistoryMessages;
            }
        }
        private ObjectSet<DispatchHistoryMessage> _DispatchHistoryMessages;

        public ObjectSet<AnimalTreatment> AnimalTreatments
        {
            get
            {
                if ((_AnimalTreatments == null))
                {
                    _AnimalTreatments = base.CreateObjectSet<AnimalTreatment>("AnimalTreatments");
                }
                return _AnimalTreatments;
            }
        }
        private ObjectSet<AnimalTreatment> _AnimalTreatments;

        public ObjectSet<AnimalDiseaseHistory> AnimalDiseaseHistories
        {
            get
            {
                if ((_AnimalDiseaseHistories == null))
                {
                    _AnimalDiseaseHistories = base.CreateObjectSet<AnimalDiseaseHistory>("AnimalDiseaseHistories");
                }
                return _AnimalDiseaseHistories;
            }
        }
        private ObjectSet<AnimalDiseaseHistory> _AnimalDiseaseHistories;

        public ObjectSet<Weighing> Weighings
        {
            get
            {
                if ((_Weighings == null))
                {
                    _Weighings = base.CreateObjectSet<Weighing>("Weighings");
                }
                return _Weighings;
            }
        }
        private ObjectSet<Weighing> _Weighings;

        public ObjectSet<TreatmentAdministrator> TreatmentAdministrators
        {
            get
            {
                if ((_TreatmentAdministrators == null))
                {
                    _TreatmentAdministrators = base.CreateObjectSet<TreatmentAdministrator>("TreatmentAdministrators");
                }
                return _TreatmentAdministrators;
            }
        }
        private ObjectSet<TreatmentAdministrator> _TreatmentAdministrators;

        public ObjectSet<TreatmentProcedure> TreatmentProcedures
        {
            get
            {
                if ((_TreatmentProcedures == null))
                {
                    _TreatmentProcedures = base.CreateObjectSet<TreatmentProcedure>("TreatmentProcedures");
                }
                return _TreatmentProcedures;
            }
        }
        private ObjectSet<TreatmentProcedure> _TreatmentProcedures;

        public ObjectSet<TreatmentProduct> TreatmentProducts
        {
            get
            {
                if ((_TreatmentProducts == null))
                {
                    _TreatmentProducts = base.CreateObjectSet<TreatmentProduct>("TreatmentProducts");
                }
                return _TreatmentProducts;
            }
        }
        private ObjectSet<TreatmentProduct> _TreatmentProducts;

        public ObjectSet<Medicine> Medicines
        {
            get
            {
                if ((_Medicines == null))
                {
                    _Medicines = base.CreateObjectSet<Medicine>("Medicines");
                }
                return _Medicines;
            }
        }
        private ObjectSet<Medicine> _Medicines;

        public ObjectSet<TreatmentType> TreatmentTypes
        {
            get
            {
                if ((_TreatmentTypes == null))
                {
                    _TreatmentTypes = base.CreateObjectSet<TreatmentType>("TreatmentTypes");
                }
                return _TreatmentTypes;
            }
        }
        private ObjectSet<TreatmentType> _TreatmentTypes;

        #endregion

        #region AddTo Methods

        /// <summary>
        /// Puts a new object into the named entity set in the Added state. Nothing reaches the
        /// database until SaveChanges is called on this context, and AddObject throws if the
        /// object's type does not belong to that set.
        /// </summary>
        public void AddToAnimals(Animal animal)
        {
            // An object already tracked by a different context instance cannot be added here;
            // AddObject throws instead of moving it between contexts.
            base.AddObject("Animals", animal);
        }

        public void AddToLocations(Location location)
        {
            base.AddObject("Locations", location);
        }

        public void AddToDispatchHistoryMessages(DispatchHistoryMessage dispatchHistoryMessage)
        {
            base.AddObject("DispatchHistoryMessages", dispatchHistoryMessage);
        }

        /// <summary>
        /// Medicine sits on the Many end of MedicineTreatmentType and on the ZeroOrOne end of
        /// TreatmentProductMedicine. So one Medicine has at most one TreatmentType but can serve
        /// many TreatmentProducts.
        /// </summary>
        public void AddToMedicines(Medicine medicine)
        {
            base.AddObject("Medicines", medicine);
        }

        /// <summary>
        /// TreatmentType objects added here become the ZeroOrOne end that Medicine entities can
        /// refer to through MedicineTreatmentType.
        /// </summary>
        public void AddToTreatmentTypes(TreatmentType treatmentType)
        {
            base.AddObject("TreatmentTypes", treatmentType);
        }

        #endregion
    }

    #endregion
}
