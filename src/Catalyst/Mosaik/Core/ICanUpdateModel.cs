using System.Collections.Generic;
using System.Linq;


namespace IxvoNo.Catalyst.Mosaik.Core
{
    /// <summary>
    /// Marks a component as capable of updating in-memory models to a new version.
    /// </summary>
    public interface ICanUpdateModel
    {
        /// <summary>
        /// Gets the list of runtime models held by this component.
        /// </summary>
        IList<IModel> GetModelsList();

        /// <summary>
        /// Updates a runtime model instance from the version stored on disk
        /// to the version represented by the newly loaded persistent object.
        /// </summary>
        /// <param name="newModel">
        /// The newly deserialized model object describing the updated on-disk state.
        /// </param>
        /// <param name="modelToBeUpdated">
        /// The runtime model instance that must be upgraded to match <paramref name="newModel"/>.
        /// </param>
        void UpdateModel(StoredObjectInfo newModel, object modelToBeUpdated);

        /// <summary>
        /// Determines whether this component owns or contains a runtime model
        /// corresponding to the specified newly loaded persistent object.
        /// </summary>
        /// <param name="newModel">
        /// The deserialized persistent model to consider for upgrade.
        /// </param>
        /// <returns>
        /// True if this component has a model that should be updated using
        /// <paramref name="newModel"/>; otherwise false.
        /// </returns>
        bool HasModelToUpdate(StoredObjectInfo newModel);
    }
}
