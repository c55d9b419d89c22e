using Engage.RecipientForms.Rendering;

namespace Engage.RecipientForms
{
	/// <summary>
	/// Curiously recurring generic: TBuilder is the derived builder, so every chaining call returns
	/// the derived type and its own With methods stay reachable.
	/// </summary>
	public abstract class FormModelBuilderBase<TBuilder, TModel>
		where TBuilder : FormModelBuilderBase<TBuilder, TModel>
		where TModel : RecipientFormModelBase, new()
	{
		/// <summary>
		/// Gets or sets the building being built - should return derived type so all the chaining methods are on the derived type
		/// </summary>
		private TBuilder? builder;
		public TBuilder Builder { get { return GetBuilder(); } set { builder = value; } }

		/// <summary>
		/// Gets the builder object which was set from the derived type, or if not set assumes this instance is the builder
		/// </summary>
		/// <returns>derived type casted or this instance</returns>
		private TBuilder GetBuilder()
		{
			// Falls back to this instance cast to TBuilder; the cast only yields a value when the
			// runtime type derives from TBuilder, otherwise the result is null despite the
			// null-forgiving operator.
			builder ??= this as TBuilder;
			return builder!;
		}

		/// <summary>
		/// Gets or sets the model that the builder will use to create the form
		/// </summary>
		public TModel Model { get; set; } = new TModel();

		/// <summary>
		/// Protected constructor preventing outside instantiation of a builder, use a derived class
		/// </summary>
		protected FormModelBuilderBase() { }

		/// <summary>
		/// Sets the basic properties from the recipient form basic config
		/// </summary>
		/// <param name="config">configuration object with basic data in it</param>
		/// <returns>the builder</returns>
		public TBuilder WithRecipientFormBasicConfig(RecipientFormBasicConfig config)
		{
			// Calls go through Builder so an override on the derived type, if one exists, takes
			// part in the chain.
			Builder
				.WithId(config.FormId)
				.WithApiBaseUrl(config.ApiBaseUrl)
				.WithLocalizations(config.Localizations)
				.WithBuildMode(config.BuildMode);

			return Builder;
		}

		/// <summary>
		/// Sets the ID of the form
		/// </summary>
		/// <param name="id">id of the form</param>
		/// <returns>the builder</returns>
		public TBuilder WithId(Guid id)
		{
			Model.Id = id;
			return Builder;
		}

		/// <summary>
		/// Sets the current build mode (environment of form) - used if you need fetch and render something to a user, a video would need this to know what storage to grab the video from (Test, UAT, Or Production)
		/// </summary>
		/// <param name="mode">mode</param>
		/// <returns>the builder</returns>
		public TBuilder WithBuildMode(Core.Globals.BuildMode mode)
		{
			Model.CurrentBuildMode = mode;
			return Builder;
		}

		/// <summary>
		/// Sets the base url for the form to use when fetching subsequent components to build up the form model (get subsequent components)
		/// </summary>
		/// <param name="baseUrl">base url of the API or a proxy that hits the API</param>
		/// <returns>the builder</returns>
		public TBuilder WithApiBaseUrl(string baseUrl)
		{
			Model.ApiBaseUrl = baseUrl;
			return Builder;
		}

		/// <summary>
		/// Sets the localizations the form is built with
		/// </summary>
		/// <param name="localizations">set of localizations, typically used in your subsequent components' localization-aware methods</param>
		/// <returns>the builder</returns>
		public TBuilder WithLocalizations(Dictionary<string, List<Core.Data.Shared.LocalizationValue>> localizations)
		{
			Model.Localizations = localizations;
			return Builder;
		}

		/// <summary>
		/// Adds a component to the form models components collection
		/// </summary>
		/// <param name="component">component to add to the model</param>
		/// <param name="order">order to add the compoennt, default is -1 meaning no order will be set or assigned</param>
		/// <returns>the builder</returns>
		public TBuilder WithComponent(IRecipientFormComponent component, int order = -1)
		{
			// if order is explicitly set when adding the custom component/ or left default and the component doesnt have order, then set the order
			if (order >= 0 || component.Order <= 0 )
			{
				 // An explicit order of zero or more always wins; with the default -1, an existing
				 // positive Order is kept and only zero or negative Order is replaced by the next
				 // free slot.
				 component.Order = order < 0 ? GetNextComponentOrder() : order;
			}
			// Components are appended, not sorted; Order alone decides rendering sequence, and
			// duplicate orders are not rejected.
			Model.Components.Add(component);
			return Builder;
		}

		/// <summary>
		/// Gets the next component order index when adding components. Typically used to allow custom components to be added via extensions as they will not be aware of the ordering system used by the core form components
		/// </summary>
		/// <returns>the next available component order</returns>
		public int GetNextComponentOrder()
		{
			// Starting at zero means the first component gets 10 on an empty list.
			int maxOrder = 0;
			if (Model.Components.Any())
			{
				// Null entries count as order 0. Example: orders 10, 20 and a null give a max of
				// 20, so the next order is 30.
				maxOrder = Model.Components.Max(m => m?.Order ?? 0);
			}
			return maxOrder + 10;	// size of 10 to allow for other components to b added with space in between
		}
	}

}
