namespace Engage.RecipientForms
{
	public abstract class JourneyFormModelBuilderBase<TBuilder, TModel> : FormModelBuilderBase<TBuilder, TModel>
		where TBuilder : JourneyFormModelBuilderBase<TBuilder, TModel>
		where TModel : RecipientJourneyFormModelBase, new()
	{
		/// <summary>
		/// Sets the basic properties from the recipient journey form basic config
		/// </summary>
		/// <param name="config">configuration object with basic data in it</param>
		/// <returns>the builder</returns>
		public TBuilder WithRecipientJourneyFormBasicConfig(RecipientJourneyFormBasicConfig config)
		{
			// The basic config runs first, then the journey-only fields; both write to the same
			// Model.
			Builder
				.WithRecipientFormBasicConfig(config)
				.WithChildJourneyId(config.ChildJourneyId)
				.WithSimluation(config.IsSimulation)
				;

			return Builder;
		}

		/// <summary>
		/// Sets the ID for the child journey being launched from this form
		/// </summary>
		/// <param name="id">child journey id</param>
		/// <returns>the builder</returns>
		public TBuilder WithChildJourneyId(Guid id)
		{
			Model.ChildJourneyId = id;
			return Builder;
		}

		/// <summary>
		/// Sets the simulation flag for the form, which will relay to the child journey to run in a simulated environment
		/// </summary>
		/// <param name="simulation">whether the environment is a simulation or not</param>
		/// <returns>the builder</returns>
		public TBuilder WithSimluation(bool simulation)
		{
			// Only stored on the model; relaying it to the child journey depends on the consumer
			// of Model.
			Model.Simulation = simulation;	
			return Builder;
		}
	}
}
